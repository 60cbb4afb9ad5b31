// Stands in for the DevExpress WinForms controls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel { public static UserLookAndFeel Default { get; } = new UserLookAndFeel(); }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Far }
    public class TextOptions { public HorzAlignment HAlignment { get; set; } }
    public class AppearanceOptions { public bool UseTextOptions { get; set; } }
    public class AppearanceObject
    {
        internal Control Owner;
        Color fore;
        public Color ForeColor { get => fore; set { fore = value; if (Owner != null) Owner.ForeColor = value; } }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor }
    public enum ButtonPredefines { Combo }
    public class EditorButton { public EditorButton(ButtonPredefines kind) { } }
    public class ComboBoxItemCollection : IEnumerable
    {
        readonly IList list;
        internal ComboBoxItemCollection(IList list) { this.list = list; }
        public int Count => list.Count;
        public object this[int index] => list[index];
        public void AddRange(ICollection items) { foreach (object o in items) list.Add(o); }
        public void Clear() => list.Clear();
        public bool Contains(object item) => list.Contains(item);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric }
    public class MaskProperties { public string EditMask { get; set; } = ""; public MaskType MaskType { get; set; } }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal Control Owner;
        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get => Owner.Text; set => Owner.Text = value; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        bool readOnly;
        public bool ReadOnly { get => readOnly; set { readOnly = value; if (Owner is TextBox t) t.ReadOnly = value; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public MaskProperties Mask { get; } = new MaskProperties();
        public override void EndInit()
        {
            if (Owner is TextBox t && Appearance.TextOptions.HAlignment == HorzAlignment.Far) t.TextAlign = HorizontalAlignment.Right;
        }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        bool sorted;
        public RepositoryItemComboBox() : this(new ArrayList()) { }
        internal RepositoryItemComboBox(IList items) { Items = new ComboBoxItemCollection(items); }
        public ComboBoxItemCollection Items { get; }
        public bool Sorted { get => sorted; set { sorted = value; if (Owner is ComboBox c) c.Sorted = value; } }
        public int DropDownRows { get; set; } = 7;
        public System.Collections.Generic.List<EditorButton> Buttons { get; } = new System.Collections.Generic.List<EditorButton>();
        public TextEditStyles TextEditStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None }

    public class FormIconOptions
    {
        readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
    }

    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new FormIconOptions(this); }
        public FormIconOptions IconOptions { get; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
    }

    public class SimpleButton : Button { }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode mode;
        public LabelControl() { AutoSize = true; }
        public LabelAutoSizeMode AutoSizeMode { get => mode; set { mode = value; AutoSize = value != LabelAutoSizeMode.None; } }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit { Owner = this }; }
        public RepositoryItemCheckEdit Properties { get; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit { Owner = this }; Properties.Appearance.Owner = this; }
        public RepositoryItemTextEdit Properties { get; }
        public event EventHandler EditValueChanged;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var m = Properties.Mask;
            if (m.MaskType == MaskType.Numeric && !char.IsControl(e.KeyChar) && (!char.IsDigit(e.KeyChar) || TextLength - SelectionLength >= m.EditMask.Length)) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            var m = Properties.Mask;
            if (m.MaskType == MaskType.Numeric)
            {
                string s = new string(Text.Where(char.IsDigit).Take(m.EditMask.Length).ToArray());
                if (s != Text) { Text = s; SelectionStart = s.Length; return; }
            }
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(Items) { Owner = this }; }
        public RepositoryItemComboBox Properties { get; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            base.OnKeyPress(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor) DroppedDown = true;
        }
    }
}

// Stands in for the DevExpress WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, String }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class TreeListColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        internal object[] Values;
        internal int Id;
        TreeList List => (TreeList)TreeView;

        public object GetValue(TreeListColumn column)
        {
            int i = List.Columns.IndexOf(column);
            return i >= 0 && i < Values.Length ? Values[i] : null;
        }

        public void SetValue(TreeListColumn column, object value)
        {
            int i = List.Columns.IndexOf(column);
            if (i >= Values.Length) Array.Resize(ref Values, i + 1);
            Values[i] = value;
            Text = List.Format(this);
        }

        // An expander without child nodes is a placeholder child that BeforeExpand removes.
        public bool HasChildren
        {
            get => Nodes.Count > 0;
            set { if (!value) Nodes.Clear(); else if (Nodes.Count == 0) Nodes.Add(new TreeNode()); }
        }

        public bool Expanded
        {
            get => IsExpanded;
            set
            {
                if (!value) Collapse();
                else if (!IsExpanded) { List.Load(this); List.loading = this; Expand(); List.loading = null; }
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { CellFocus, None }
    public class OptionsView { public bool ShowIndicator { get; set; } = true; public bool ShowRoot { get; set; } = true; public DrawFocusRectStyle FocusRectStyle { get; set; } }
    public class OptionsFind { public bool AllowIncrementalSearch { get; set; } }
    public class OptionsMenu { public bool EnableColumnMenu { get; set; } = true; }
    public class BeforeExpandEventArgs : EventArgs { public BeforeExpandEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class TreeList : TreeView, ISupportInitialize
    {
        int nextId;
        internal TreeListNode loading;
        ContextMenuStrip editMenu;
        TreeListNode focused;

        public TreeList() { HideSelection = false; }
        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsFind OptionsFind { get; } = new OptionsFind();
        public OptionsMenu OptionsMenu { get; } = new OptionsMenu();
        public object RootValue { get; set; } = -1;
        public new event BeforeExpandEventHandler BeforeExpand;

        // Kept apart from SelectedNode, which Mono forgets when the dialog closes.
        public TreeListNode FocusedNode { get => focused?.TreeView == this ? focused : null; set => SelectedNode = focused = value; }
        public void BeginInit() { }
        public void EndInit() { ShowRootLines = OptionsView.ShowRoot; }
        public void BeginUnboundLoad() => BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();

        public TreeListNode AppendNode(object[] nodeData, int parentNodeId) => AppendNode(nodeData, parentNodeId, null);
        public TreeListNode AppendNode(object[] nodeData, int parentNodeId, object tag) =>
            AppendNode(nodeData, All(Nodes).FirstOrDefault(n => n.Id == parentNodeId), tag);

        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode { Values = (object[])nodeData?.Clone() ?? new object[0], Id = nextId++, Tag = tag };
            (parentNode?.Nodes ?? Nodes).Add(node);
            node.Text = Format(node);
            return node;
        }

        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            var column = Columns.FirstOrDefault(c => c.FieldName == fieldName);
            return column == null ? null : All(Nodes).FirstOrDefault(n => Equals(n.GetValue(column), cellValue));
        }

        static IEnumerable<TreeListNode> All(TreeNodeCollection nodes) =>
            nodes.OfType<TreeListNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        IEnumerable<TreeListColumn> Shown => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        internal string Format(TreeListNode node)
        {
            var shown = Shown.ToList();
            if (shown.Count < 2) return shown.Count == 0 ? "" : node.GetValue(shown[0])?.ToString();
            return string.Join("     ", shown.Select(c => c.Caption + ": " + node.GetValue(c)));
        }

        internal void Load(TreeListNode node)
        {
            foreach (TreeNode n in node.Nodes.Cast<TreeNode>().Where(n => !(n is TreeListNode)).ToList()) n.Remove();
            BeforeExpand?.Invoke(this, new BeforeExpandEventArgs(node));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            focused = e.Node as TreeListNode;
            base.OnAfterSelect(e);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            if (e.Node is TreeListNode n && n != loading) Load(n);
            base.OnBeforeExpand(e);
        }

        // Editable combo columns: a click on a row or F4 lists the combo's items to pick from.
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button == MouseButtons.Left && e.Node is TreeListNode n) { SelectedNode = n; Edit(n, e.Location); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F4 && FocusedNode is TreeListNode n) Edit(n, n.Bounds.Location + n.Bounds.Size);
        }

        void Edit(TreeListNode node, System.Drawing.Point at)
        {
            var column = Shown.FirstOrDefault(c => c.ColumnEdit is RepositoryItemComboBox && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly);
            if (column == null) return;
            editMenu = editMenu ?? new ContextMenuStrip();
            editMenu.Items.Clear();
            foreach (object item in ((RepositoryItemComboBox)column.ColumnEdit).Items)
            {
                string text = item?.ToString();
                editMenu.Items.Add(string.IsNullOrEmpty(text) ? "(none)" : text, null, (s, a) => node.SetValue(column, item));
            }
            editMenu.Show(this, at);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) editMenu?.Dispose();
            base.Dispose(disposing);
        }
    }
}

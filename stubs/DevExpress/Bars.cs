// Stands in for the DevExpress WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        IWin32Window shownOn;

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }

        public void ShowHint(string toolTip, Point screenPoint)
        {
            HideHint();
            var form = Form.ActiveForm ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (form == null || string.IsNullOrEmpty(toolTip)) return;
            shownOn = form;
            tip.Show(toolTip, form, form.PointToClient(screenPoint), tip.AutoPopDelay);
        }

        public void HideHint()
        {
            if (shownOn != null) tip.Hide(shownOn);
            shownOn = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink) { Link = link; PrevLink = prevLink; }
        public BarItemLink Link { get; }
        public BarItemLink PrevLink { get; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        BarItemLink highlighted;
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public Form Form { get; set; }
        public Utils.ToolTipController ToolTipController { get; set; }
        public int MaxItemId { get; set; }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;
        public void ForceLinkCreate() { }
        public void BeginInit() { }
        public void EndInit() { }

        internal void Highlight(BarItemLink link)
        {
            if (link == highlighted) return;
            var prev = highlighted;
            highlighted = link;
            HighlightedLinkChanged?.Invoke(this, new HighlightedLinkChangedEventArgs(link, prev));
        }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class BarItem
    {
        public string Caption { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;
        internal void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemLinkCollection : List<BarItemLink> { }

    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public void BeginInit() { }
        public void EndInit() { }

        public BarItemLink AddItem(BarItem item)
        {
            var link = new BarItemLink(item);
            ItemLinks.Add(link);
            return link;
        }

        public void ShowPopup(Point screenPoint)
        {
            if (menu == null)
            {
                menu = new ContextMenuStrip();
                menu.Closed += (s, e) => Manager?.Highlight(null);
            }
            menu.Items.Clear();
            foreach (var link in ItemLinks)
            {
                var entry = new ToolStripMenuItem(link.Item.Caption);
                entry.Click += (s, e) => link.Item.OnClick(link);
                entry.MouseEnter += (s, e) => Manager?.Highlight(link);
                entry.MouseLeave += (s, e) => Manager?.Highlight(null);
                menu.Items.Add(entry);
            }
            menu.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu?.Dispose();
            base.Dispose(disposing);
        }
    }
}

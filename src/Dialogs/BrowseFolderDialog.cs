/*
 * Lets the user pick a destination folder from a tree that is filled lazily through the shared
 * BoxConnector. Load only starts a timer, so the folders are read on the first tick, after the
 * form has been shown. The tick adds the main folder as the root and then walks the '/'-separated
 * path given through the Folder setter, focusing and expanding each matching level. Expanding a
 * node raises BeforeExpand, which fetches that folder's children. The Folder getter reports the
 * Path of whichever node has focus when the dialog closes.
 */
using System;
using System.Drawing;

namespace CB_Box_3._3.Dialogs
{
    /// <summary>
    /// Lets the user select the destination folder.
    /// </summary>
    public class BrowseFolderDialog : DevExpress.XtraEditors.XtraForm
    {
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFolder;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraTreeList.TreeList lstFolders;
        private System.Windows.Forms.Timer timerLoad;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies the main folder and each folder's subfolders; it is used on every expansion, so
        /// it must stay open while the dialog is shown.
        /// </summary>
        private readonly CB_Box.Box.BoxConnector m_Connector;
        
        /// <summary>
        /// Path to preselect, as '/'-separated folder names that start with the root folder's name;
        /// the getter below does not read it.
        /// </summary>
        string m_Folder;
        internal string Folder
        {
            get 
            {
                // With no focused node the result is an empty string, not a path.
                if (lstFolders.FocusedNode != null)
                    return ((CB_Box.Box.Folder)lstFolders.FocusedNode.Tag).Path;
                return string.Empty;
            }
            set { m_Folder = value; }
        }

        internal BrowseFolderDialog(CB_Box.Box.BoxConnector connector)
        {
            m_Connector = connector;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colFolder = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.lstFolders = new DevExpress.XtraTreeList.TreeList();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.timerLoad = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lstFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // colFolder
            // 
            this.colFolder.Caption = "Folder";
            this.colFolder.FieldName = "Folder";
            this.colFolder.Name = "colFolder";
            this.colFolder.OptionsColumn.AllowEdit = false;
            this.colFolder.OptionsColumn.AllowFocus = false;
            this.colFolder.OptionsColumn.AllowMove = false;
            this.colFolder.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colFolder.OptionsColumn.ReadOnly = true;
            this.colFolder.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colFolder.Visible = true;
            this.colFolder.VisibleIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(148, 385);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // lstFolders
            // 
            this.lstFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFolders.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colFolder});
            this.lstFolders.Location = new System.Drawing.Point(12, 12);
            this.lstFolders.Name = "lstFolders";
            this.lstFolders.OptionsView.ShowIndicator = false;
            this.lstFolders.Size = new System.Drawing.Size(292, 361);
            this.lstFolders.TabIndex = 0;
            this.lstFolders.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.lstFolders_BeforeExpand);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 385);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // timerLoad
            // 
            this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
            // 
            // BrowseFolderDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(316, 420);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstFolders);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseRepositoryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select the Destination Folder";
            this.Load += new System.EventHandler(this.BrowseFolderDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lstFolders)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void BrowseFolderDialog_Load(object sender, EventArgs e)
        {
            // The folder lookup is left to the timer so that it runs after the form has appeared.
            timerLoad.Enabled = true;
        }

        private void timerLoad_Tick(object sender, EventArgs e)
        {
            // The timer is switched off first so the load runs only once.
            timerLoad.Enabled = false;

            using (new GALRANIA.Common.WaitCursor(this))
            {
                // The current size becomes the minimum, so the window cannot shrink below its
                // opening size.
                this.MinimumSize = new Size(this.Size.Width, this.Size.Height);
                lstFolders.Nodes.Clear();
                // The node shows the folder name in the single column and keeps the Folder object
                // in Tag, which the other handlers read back.
                var rootNode = lstFolders.AppendNode(new object[] { m_Connector.MainFolder.Name }, (int)lstFolders.RootValue, m_Connector.MainFolder);
                if (0 != m_Connector.GetFolders((CB_Box.Box.Folder)rootNode.Tag).Length)
                {
                    rootNode.HasChildren = true;
                    // Expanding raises BeforeExpand, which fills the root's children before the
                    // path walk below searches them.
                    rootNode.Expanded = true;
                }
                
                DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = null;
                // For a path such as "Root/A/B", "Root" must equal the root's name and "A" must be
                // a child of the root. The walk stops silently at the first segment that does not
                // match, leaving focus on the last match.
                foreach (string name in m_Folder.Split('/'))
                {
                    if (null == parentNode)
                    {
                        if (((CB_Box.Box.Folder)rootNode.Tag).Name != name)
                            return;
                        parentNode = rootNode;
                    }
                    else
                    {
                        bool found = false;
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in parentNode.Nodes)
                        {
                            if (((CB_Box.Box.Folder)node.Tag).Name == name)
                            {
                                parentNode = node;
                                found = true;
                                break;
                            }
                        }
                        if (!found) return;
                    }
                    lstFolders.FocusedNode = parentNode;
                    lstFolders.Update();
                    // Expanding here loads this node's children, so the next segment can be found
                    // among them.
                    parentNode.Expanded = true;
                }
            }
        }

        private void lstFolders_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
        {
            using (new GALRANIA.Common.WaitCursor(this))
            {
                // Clearing first makes each expansion reload the folder's children instead of
                // adding them a second time.
                e.Node.Nodes.Clear();
                foreach (CB_Box.Box.Folder folder in m_Connector.GetFolders((CB_Box.Box.Folder)e.Node.Tag))
                    lstFolders.AppendNode(new object[] { folder.Name }, e.Node, folder).HasChildren = true;
            }
        }
    }
}

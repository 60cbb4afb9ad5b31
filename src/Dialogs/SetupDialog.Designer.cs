namespace CB_Box_3._3.Dialogs
{
    partial class SetupDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpServer = new DevExpress.XtraEditors.GroupControl();
            this.lblSeconds = new DevExpress.XtraEditors.LabelControl();
            this.txtTimeOut = new DevExpress.XtraEditors.TextEdit();
            this.lblTimeOut = new DevExpress.XtraEditors.LabelControl();
            this.chkLog = new DevExpress.XtraEditors.CheckEdit();
            this.btnConnect = new DevExpress.XtraEditors.SimpleButton();
            this.grpFiles = new DevExpress.XtraEditors.GroupControl();
            this.btnDateFormat = new DevExpress.XtraEditors.SimpleButton();
            this.txtDateFormat = new DevExpress.XtraEditors.TextEdit();
            this.lblDateFormat = new DevExpress.XtraEditors.LabelControl();
            this.btnFileName = new DevExpress.XtraEditors.SimpleButton();
            this.btnFolder = new DevExpress.XtraEditors.SimpleButton();
            this.txtFileName = new DevExpress.XtraEditors.TextEdit();
            this.txtFolder = new DevExpress.XtraEditors.TextEdit();
            this.lblTemplate = new DevExpress.XtraEditors.LabelControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.txtSampleFileName = new DevExpress.XtraEditors.LabelControl();
            this.lstMapping = new DevExpress.XtraTreeList.TreeList();
            this.colBackend = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colExpress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lstExpressIndexField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnFileType = new DevExpress.XtraEditors.SimpleButton();
            this.lblMapping = new DevExpress.XtraEditors.LabelControl();
            this.lstTemplate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFileType = new DevExpress.XtraEditors.LabelControl();
            this.lblFileName = new DevExpress.XtraEditors.LabelControl();
            this.lblFolder = new DevExpress.XtraEditors.LabelControl();
            this.lstDescription = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lstFileType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnActivate = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenuFileName = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManagerForPopupMenu = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.toolTipControllerForPopupMenu = new DevExpress.Utils.ToolTipController(this.components);
            this.popupMenuDateFormat = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.timerLoad = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpServer)).BeginInit();
            this.grpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFiles)).BeginInit();
            this.grpFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstExpressIndexField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstFileType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerForPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuDateFormat)).BeginInit();
            this.SuspendLayout();
            // 
            // grpServer
            // 
            this.grpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpServer.Controls.Add(this.lblSeconds);
            this.grpServer.Controls.Add(this.txtTimeOut);
            this.grpServer.Controls.Add(this.lblTimeOut);
            this.grpServer.Controls.Add(this.chkLog);
            this.grpServer.Controls.Add(this.btnConnect);
            this.grpServer.Location = new System.Drawing.Point(12, 1);
            this.grpServer.Name = "grpServer";
            this.grpServer.Size = new System.Drawing.Size(590, 58);
            this.grpServer.TabIndex = 0;
            this.grpServer.Text = "Connection";
            // 
            // lblSeconds
            // 
            this.lblSeconds.Location = new System.Drawing.Point(175, 31);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(39, 13);
            this.lblSeconds.TabIndex = 11;
            this.lblSeconds.Text = "seconds";
            // 
            // txtTimeOut
            // 
            this.txtTimeOut.Location = new System.Drawing.Point(119, 28);
            this.txtTimeOut.Name = "txtTimeOut";
            this.txtTimeOut.Properties.Appearance.Options.UseTextOptions = true;
            this.txtTimeOut.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtTimeOut.Properties.Mask.EditMask = "#####";
            this.txtTimeOut.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtTimeOut.Size = new System.Drawing.Size(50, 20);
            this.txtTimeOut.TabIndex = 10;
            // 
            // lblTimeOut
            // 
            this.lblTimeOut.Location = new System.Drawing.Point(9, 31);
            this.lblTimeOut.Name = "lblTimeOut";
            this.lblTimeOut.Size = new System.Drawing.Size(42, 13);
            this.lblTimeOut.TabIndex = 9;
            this.lblTimeOut.Text = "T&imeout:";
            // 
            // chkLog
            // 
            this.chkLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkLog.Enabled = false;
            this.chkLog.Location = new System.Drawing.Point(366, 28);
            this.chkLog.Name = "chkLog";
            this.chkLog.Properties.Caption = "&Log communication";
            this.chkLog.Size = new System.Drawing.Size(130, 19);
            this.chkLog.TabIndex = 12;
            this.chkLog.Visible = false;
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.Location = new System.Drawing.Point(503, 26);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 13;
            this.btnConnect.Text = "Login...";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // grpFiles
            // 
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFiles.Controls.Add(this.btnDateFormat);
            this.grpFiles.Controls.Add(this.txtDateFormat);
            this.grpFiles.Controls.Add(this.lblDateFormat);
            this.grpFiles.Controls.Add(this.btnFileName);
            this.grpFiles.Controls.Add(this.btnFolder);
            this.grpFiles.Controls.Add(this.txtFileName);
            this.grpFiles.Controls.Add(this.txtFolder);
            this.grpFiles.Controls.Add(this.lblTemplate);
            this.grpFiles.Controls.Add(this.lblDescription);
            this.grpFiles.Controls.Add(this.txtSampleFileName);
            this.grpFiles.Controls.Add(this.lstMapping);
            this.grpFiles.Controls.Add(this.btnFileType);
            this.grpFiles.Controls.Add(this.lblMapping);
            this.grpFiles.Controls.Add(this.lstTemplate);
            this.grpFiles.Controls.Add(this.lblFileType);
            this.grpFiles.Controls.Add(this.lblFileName);
            this.grpFiles.Controls.Add(this.lblFolder);
            this.grpFiles.Controls.Add(this.lstDescription);
            this.grpFiles.Controls.Add(this.lstFileType);
            this.grpFiles.Location = new System.Drawing.Point(12, 68);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(590, 425);
            this.grpFiles.TabIndex = 1;
            this.grpFiles.Text = "Files";
            // 
            // btnDateFormat
            // 
            this.btnDateFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDateFormat.Location = new System.Drawing.Point(503, 394);
            this.btnDateFormat.Name = "btnDateFormat";
            this.btnDateFormat.Size = new System.Drawing.Size(75, 23);
            this.btnDateFormat.TabIndex = 18;
            this.btnDateFormat.Text = "Setup...";
            this.btnDateFormat.Click += new System.EventHandler(this.btnDateFormat_Click);
            // 
            // txtDateFormat
            // 
            this.txtDateFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDateFormat.Location = new System.Drawing.Point(119, 396);
            this.txtDateFormat.Name = "txtDateFormat";
            this.txtDateFormat.Size = new System.Drawing.Size(370, 20);
            this.txtDateFormat.TabIndex = 17;
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDateFormat.Location = new System.Drawing.Point(9, 399);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Size = new System.Drawing.Size(62, 13);
            this.lblDateFormat.TabIndex = 16;
            this.lblDateFormat.Text = "D&ate format:";
            // 
            // btnFileName
            // 
            this.btnFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileName.Location = new System.Drawing.Point(503, 79);
            this.btnFileName.Name = "btnFileName";
            this.btnFileName.Size = new System.Drawing.Size(75, 23);
            this.btnFileName.TabIndex = 8;
            this.btnFileName.Text = "&Setup...";
            this.btnFileName.Click += new System.EventHandler(this.btnFileName_Click);
            // 
            // btnFolder
            // 
            this.btnFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolder.Location = new System.Drawing.Point(503, 53);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(75, 23);
            this.btnFolder.TabIndex = 5;
            this.btnFolder.Text = "&Browse...";
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(119, 80);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(370, 20);
            this.txtFileName.TabIndex = 7;
            this.txtFileName.EditValueChanged += new System.EventHandler(this.txtFileName_EditValueChanged);
            // 
            // txtFolder
            // 
            this.txtFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolder.Location = new System.Drawing.Point(119, 54);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Properties.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(370, 20);
            this.txtFolder.TabIndex = 4;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Location = new System.Drawing.Point(9, 152);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(48, 13);
            this.lblTemplate.TabIndex = 12;
            this.lblTemplate.Text = "&Template:";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(9, 126);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(57, 13);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "D&escription:";
            // 
            // txtSampleFileName
            // 
            this.txtSampleFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSampleFileName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.txtSampleFileName.Location = new System.Drawing.Point(121, 103);
            this.txtSampleFileName.Name = "txtSampleFileName";
            this.txtSampleFileName.Size = new System.Drawing.Size(459, 13);
            this.txtSampleFileName.TabIndex = 9;
            // 
            // lstMapping
            // 
            this.lstMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstMapping.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colBackend,
            this.colExpress});
            this.lstMapping.Location = new System.Drawing.Point(119, 174);
            this.lstMapping.Name = "lstMapping";
            this.lstMapping.BeginUnboundLoad();
            this.lstMapping.AppendNode(new object[] {
            null,
            null}, -1);
            this.lstMapping.AppendNode(new object[] {
            null,
            null}, 0);
            this.lstMapping.EndUnboundLoad();
            this.lstMapping.OptionsFind.AllowIncrementalSearch = true;
            this.lstMapping.OptionsMenu.EnableColumnMenu = false;
            this.lstMapping.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.lstMapping.OptionsView.ShowIndicator = false;
            this.lstMapping.OptionsView.ShowRoot = false;
            this.lstMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.lstExpressIndexField});
            this.lstMapping.Size = new System.Drawing.Size(459, 216);
            this.lstMapping.TabIndex = 15;
            // 
            // colBackend
            // 
            this.colBackend.Caption = "Box";
            this.colBackend.FieldName = "Box";
            this.colBackend.MinWidth = 38;
            this.colBackend.Name = "colBackend";
            this.colBackend.OptionsColumn.AllowEdit = false;
            this.colBackend.OptionsColumn.AllowMove = false;
            this.colBackend.OptionsColumn.ReadOnly = true;
            this.colBackend.Visible = true;
            this.colBackend.VisibleIndex = 0;
            this.colBackend.Width = 212;
            // 
            // colExpress
            // 
            this.colExpress.Caption = "Kofax Express";
            this.colExpress.ColumnEdit = this.lstExpressIndexField;
            this.colExpress.FieldName = "Kofax Express";
            this.colExpress.Name = "colExpress";
            this.colExpress.Visible = true;
            this.colExpress.VisibleIndex = 1;
            this.colExpress.Width = 208;
            // 
            // lstExpressIndexField
            // 
            this.lstExpressIndexField.AutoHeight = false;
            this.lstExpressIndexField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstExpressIndexField.DropDownRows = 10;
            this.lstExpressIndexField.Name = "lstExpressIndexField";
            this.lstExpressIndexField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnFileType
            // 
            this.btnFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileType.Location = new System.Drawing.Point(503, 27);
            this.btnFileType.Name = "btnFileType";
            this.btnFileType.Size = new System.Drawing.Size(75, 23);
            this.btnFileType.TabIndex = 2;
            this.btnFileType.Text = "Set&up...";
            this.btnFileType.Click += new System.EventHandler(this.btnFileType_Click);
            // 
            // lblMapping
            // 
            this.lblMapping.Location = new System.Drawing.Point(9, 178);
            this.lblMapping.Name = "lblMapping";
            this.lblMapping.Size = new System.Drawing.Size(46, 13);
            this.lblMapping.TabIndex = 14;
            this.lblMapping.Text = "&Metadata";
            // 
            // lstTemplate
            // 
            this.lstTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTemplate.Location = new System.Drawing.Point(119, 149);
            this.lstTemplate.Name = "lstTemplate";
            this.lstTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstTemplate.Properties.DropDownRows = 15;
            this.lstTemplate.Properties.Sorted = true;
            this.lstTemplate.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.lstTemplate.Size = new System.Drawing.Size(459, 20);
            this.lstTemplate.TabIndex = 13;
            this.lstTemplate.SelectedIndexChanged += new System.EventHandler(this.lstTemplate_SelectedIndexChanged);
            // 
            // lblFileType
            // 
            this.lblFileType.Location = new System.Drawing.Point(9, 31);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new System.Drawing.Size(45, 13);
            this.lblFileType.TabIndex = 0;
            this.lblFileType.Text = "&File type:";
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(9, 83);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(49, 13);
            this.lblFileName.TabIndex = 6;
            this.lblFileName.Text = "File &name:";
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(9, 57);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(34, 13);
            this.lblFolder.TabIndex = 3;
            this.lblFolder.Text = "F&older:";
            // 
            // lstDescription
            // 
            this.lstDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstDescription.Location = new System.Drawing.Point(119, 123);
            this.lstDescription.Name = "lstDescription";
            this.lstDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstDescription.Properties.DropDownRows = 15;
            this.lstDescription.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.lstDescription.Size = new System.Drawing.Size(459, 20);
            this.lstDescription.TabIndex = 11;
            // 
            // lstFileType
            // 
            this.lstFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFileType.Location = new System.Drawing.Point(119, 28);
            this.lstFileType.Name = "lstFileType";
            this.lstFileType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lstFileType.Properties.DropDownRows = 15;
            this.lstFileType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.lstFileType.Size = new System.Drawing.Size(370, 20);
            this.lstFileType.TabIndex = 1;
            this.lstFileType.SelectedIndexChanged += new System.EventHandler(this.lstFileType_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(438, 503);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActivate.Enabled = false;
            this.btnActivate.Location = new System.Drawing.Point(228, 503);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(107, 23);
            this.btnActivate.TabIndex = 2;
            this.btnActivate.Text = "Acti&vate...";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(527, 503);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // popupMenuFileName
            // 
            this.popupMenuFileName.Manager = this.barManagerForPopupMenu;
            this.popupMenuFileName.Name = "popupMenuFileName";
            // 
            // barManagerForPopupMenu
            // 
            this.barManagerForPopupMenu.DockControls.Add(this.barDockControlTop);
            this.barManagerForPopupMenu.DockControls.Add(this.barDockControlBottom);
            this.barManagerForPopupMenu.DockControls.Add(this.barDockControlLeft);
            this.barManagerForPopupMenu.DockControls.Add(this.barDockControlRight);
            this.barManagerForPopupMenu.Form = this;
            this.barManagerForPopupMenu.MaxItemId = 7;
            this.barManagerForPopupMenu.ToolTipController = this.toolTipControllerForPopupMenu;
            this.barManagerForPopupMenu.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.barManagerForPopupMenu_HighlightedLinkChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerForPopupMenu;
            this.barDockControlTop.Size = new System.Drawing.Size(614, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 538);
            this.barDockControlBottom.Manager = this.barManagerForPopupMenu;
            this.barDockControlBottom.Size = new System.Drawing.Size(614, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManagerForPopupMenu;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(614, 0);
            this.barDockControlRight.Manager = this.barManagerForPopupMenu;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);
            // 
            // toolTipControllerForPopupMenu
            // 
            this.toolTipControllerForPopupMenu.AutoPopDelay = 20000;
            // 
            // popupMenuDateFormat
            // 
            this.popupMenuDateFormat.Manager = this.barManagerForPopupMenu;
            this.popupMenuDateFormat.Name = "popupMenuDateFormat";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(349, 503);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "&Help...";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // timerLoad
            // 
            this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
            // 
            // SetupDialog
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(614, 538);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpServer);
            this.Controls.Add(this.grpFiles);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export to Box - {0} - Setup{1}";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupDialog_FormClosing);
            this.Load += new System.EventHandler(this.SetupDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpServer)).EndInit();
            this.grpServer.ResumeLayout(false);
            this.grpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFiles)).EndInit();
            this.grpFiles.ResumeLayout(false);
            this.grpFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstExpressIndexField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstFileType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerForPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuDateFormat)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpServer;
        private DevExpress.XtraEditors.SimpleButton btnConnect;
        private DevExpress.XtraEditors.CheckEdit chkLog;
        private DevExpress.XtraEditors.GroupControl grpFiles;
        private DevExpress.XtraEditors.LabelControl lblMapping;
        private DevExpress.XtraEditors.ComboBoxEdit lstTemplate;
        private DevExpress.XtraEditors.LabelControl lblFileType;
        private DevExpress.XtraEditors.LabelControl lblFileName;
        private DevExpress.XtraEditors.LabelControl lblFolder;
        private DevExpress.XtraEditors.ComboBoxEdit lstDescription;
        private DevExpress.XtraEditors.ComboBoxEdit lstFileType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox lstExpressIndexField;
        private DevExpress.XtraEditors.SimpleButton btnFileType;
        private DevExpress.XtraTreeList.TreeList lstMapping;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBackend;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colExpress;
        private DevExpress.XtraEditors.SimpleButton btnFileName;
        private DevExpress.XtraEditors.SimpleButton btnFolder;
        private DevExpress.XtraEditors.TextEdit txtFileName;
        private DevExpress.XtraEditors.TextEdit txtFolder;
        private DevExpress.XtraEditors.LabelControl lblTemplate;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.LabelControl txtSampleFileName;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnActivate;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraBars.PopupMenu popupMenuFileName;
        private DevExpress.XtraBars.BarManager barManagerForPopupMenu;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ToolTipController toolTipControllerForPopupMenu;
        private DevExpress.XtraEditors.LabelControl lblSeconds;
        private DevExpress.XtraEditors.TextEdit txtTimeOut;
        private DevExpress.XtraEditors.LabelControl lblTimeOut;
        private DevExpress.XtraEditors.SimpleButton btnDateFormat;
        private DevExpress.XtraEditors.TextEdit txtDateFormat;
        private DevExpress.XtraEditors.LabelControl lblDateFormat;
        private DevExpress.XtraBars.PopupMenu popupMenuDateFormat;
        private DevExpress.XtraEditors.SimpleButton btnHelp;
        private System.Windows.Forms.Timer timerLoad;
    }
}

/*
 * Setup dialog for exporting a job to Box. The constructor gathers the job's index-field labels,
 * builds the file-name and date-format popup menus, and lists as file types only the exporters
 * that are document output converters. Load hides the form and starts a timer. The tick connects,
 * retrying once after clearing saved tokens, and then either shows the form or closes it. Callers
 * assign the setting properties. A saved mapping assigned through IndexFieldMapping is applied
 * only when UpdateIndexFieldMapping rebuilds the tree for a template. OK validates the folder, the
 * file name and the mapping before setting DialogResult.OK, and closing unsubscribes from license
 * events and disconnects.
 */
using GALRANIA.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Kofax.Eclipse.Base;

namespace CB_Box_3._3.Dialogs
{
    public partial class SetupDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the designer caption with its {0} version and {1} license placeholders, captured
        /// once after connecting, so each InitExportConnectorSettings call formats from the
        /// original pattern instead of an already formatted caption.
        /// </summary>
        string m_CaptionFormat;
        readonly CB_Box.Box.BoxConnector m_Box = new CB_Box.Box.BoxConnector();
        /// <summary>
        /// Saved mapping from a backend field Id to a job index-field label, as assigned through
        /// IndexFieldMapping; UpdateIndexFieldMapping reads it to prefill the second column, and
        /// edits in the tree are never written back here.
        /// </summary>
        Dictionary<string, string> m_IndexFieldMapping;
        /// <summary>
        /// Job index-field labels in job order, shared by both popup menus and both combo lists.
        /// </summary>
        readonly List<string> m_IndexFieldNames;
        readonly List<string> m_IndexFieldValues;
        readonly string m_JobName;
        readonly IApplication m_LicenseData;
        /// <summary>
        /// Fixed at construction so every preview and validation in one dialog session uses the
        /// same start time.
        /// </summary>
        readonly DateTime m_SetupStart;
        readonly List<FileType> m_FileType;

        /// <summary>
        /// InitializeComponent must run first because the ConnectionSettings setter writes into
        /// txtTimeOut.
        /// </summary>
        internal SetupDialog(string logDirectory, bool log, CB_Box.Box.ConnectionSettings connectionSettings, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            InitializeComponent();

            // Server
            ConnectionSettings = connectionSettings;
            // Template
            m_IndexFieldMapping = new Dictionary<string, string>();

            m_IndexFieldNames = new List<string>();
            m_IndexFieldValues = new List<string>();

            // With no index fields both lists stay empty, so the menus get no field entries and
            // the combos offer only the empty choice.
            if (job.IndexFields != null)
            {
                foreach (IIndexField indexField in job.IndexFields)
                {
                    m_IndexFieldNames.Add(indexField.Label);
                    m_IndexFieldValues.Add("@" + indexField.Label);
                }
            }

            barManagerForPopupMenu.ForceLinkCreate();
            // Clicks in either menu insert the chosen item's text into the matching text box
            // through EvaluateText.UpdateText.
            EvaluateFileName.Instance.UpdateMenu(popupMenuFileName, popupMenuFileName_ItemClick, m_IndexFieldNames);
            EvaluateDateFormat.Instance.UpdateMenu(popupMenuDateFormat, popupMenuDateFormat_ItemClick, m_IndexFieldNames);

            // The job name is the key under which tokens are saved and is passed to every Open
            // call.
            m_JobName = (string)Utilities.GetProperty(job, "Name");
            m_LicenseData = licenseData;

            m_SetupStart = DateTime.Now;

            // File type
            m_FileType = new List<FileType>();

            foreach (IExporter exporter in exporters)
            {
                if (exporter is IDocumentOutputConverter)
                {
                    // Exporters that are not document output converters are skipped, so they never
                    // appear as file types.
                    m_FileType.Add(new FileType(exporter, job, releaseData));
                }
            }
            // The items are FileType objects, which is why SelectedItem is cast back to FileType
            // everywhere.
            lstFileType.Properties.Items.AddRange(m_FileType);

            // Index fields
            var indexFieldNamesAndEmpty = new List<string> { string.Empty };
            // The leading empty string lets a user pick no field; btnOK_Click treats this same
            // list, read from lstDescription, as the set of valid mapping values.
            indexFieldNamesAndEmpty.AddRange(m_IndexFieldNames);
            lstDescription.Properties.Items.AddRange(indexFieldNamesAndEmpty);
            lstExpressIndexField.Items.AddRange(indexFieldNamesAndEmpty);
        }

        #region public properties

        internal CB_Box.Box.ConnectionSettings ConnectionSettings
        {
            get
            {
                return m_ConnectionSettings;
            }
            private set
            {
                m_ConnectionSettings = value;
                // Timeout flows into the text box here and is read back from the text only in
                // btnOK_Click.
                txtTimeOut.Text = value.Timeout.ToString();
            }
        }
        CB_Box.Box.ConnectionSettings m_ConnectionSettings;

        internal Guid FileType
        {
            get
            {
                // Needs a selected file type, since the selected item is cast and its Id is read
                // directly.
                return ((FileType)lstFileType.SelectedItem).Id;
            }
            set
            {
                // Clearing first means an Id that matches no file type leaves nothing selected;
                // otherwise the first match is selected.
                lstFileType.SelectedIndex = -1;
                foreach (FileType fileType in m_FileType)
                {
                    if (value == fileType.Id)
                    {
                        lstFileType.SelectedItem = fileType;
                        return;
                    }
                }
            }
        }

        internal string Folder
        {
            get { return txtFolder.Text; }
            set { txtFolder.Text = value; }
        }

        internal string FileName
        {
            get
            {
                // The stored form and the displayed form differ: Normalize converts the text on
                // the way out and Localize converts the value on the way in.
                return EvaluateFileName.Instance.Normalize(txtFileName.Text);
            }
            set
            {
                txtFileName.Text = EvaluateFileName.Instance.Localize(value);
            }
        }

        internal string Description
        {
            get
            {
                return lstDescription.Text;
            }
            set
            {
                lstDescription.Text = value;
            }
        }

        internal string TemplateName
        {
            get
            {
                return lstTemplate.Text;
            }
            set
            {
                lstTemplate.Text = value;
            }
        }

        internal Dictionary<string, string> IndexFieldMapping
        {
            get
            {
                var result = new Dictionary<string, string>();
                // Only top-level nodes are read. Each is keyed by its backend IndexField Id, the
                // first node wins for a repeated Id, and the value is the second column's text,
                // which may be empty.
                foreach (TreeListNode node in lstMapping.Nodes)
                {
                    if (!result.ContainsKey(((CB_Box.Box.IndexField)node.GetValue(colBackend)).Id))
                    {
                        result.Add(((CB_Box.Box.IndexField)node.GetValue(colBackend)).Id, (string)node.GetValue(colExpress));
                    }
                }
                return result;
            }
            set 
            { 
                // Assigning only clears the tree and stores the dictionary; the rows reappear when
                // UpdateIndexFieldMapping runs after connecting or after a template change.
                lstMapping.Nodes.Clear(); 
                m_IndexFieldMapping = value; 
            }
        }

        internal string DateFormat
        {
            get
            {
                return txtDateFormat.Text;
            }
            set
            {
                txtDateFormat.Text = value;
            }
        }
        #endregion

        #region event handlers
        private void SetupDialog_Load(object sender, EventArgs e)
        {
            // Static license events are subscribed here and removed in SetupDialog_FormClosing.
            ExportConnectorSettings.Activated += OnActivated;
            ExportConnectorSettings.Expired += OnExpired;

            // Let the form be invisible until connecting to the server
            this.Visible = false;
            // The form stays hidden and fully transparent so that the connection attempt, run from
            // the timer after Load returns, happens before anything is shown.
            this.Opacity = 0;
            timerLoad.Start();
        }

        private void timerLoad_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick run only once.
            timerLoad.Stop();
            try
            {
                Connect();
            }
            // The following error may occur:
            // The grant type is not supported: null. Supported values: password, private_key_jwt, refresh_token, client_credentials
            catch (Exception)
            {
                // Clearing the stored tokens forces the retry to start a fresh sign-in. If this
                // second Connect also throws, the error is shown and the dialog closes below.
                m_ConnectionSettings.SaveTokens(m_JobName, string.Empty, string.Empty);
                try
                {
                    Connect();
                }
                catch (Exception ex)
                {
                    // The caption is still the designer's format here.
                    XtraMessageBox.Show(ex.Message, string.Format(Text, GALRANIA.Common.Utilities.GetAssemblyVersion(this.GetType()), string.Empty));
                }
            }
            // The outcome is read from the connection settings after both attempts. A failed
            // dialog is moved off-screen before closing so it does not flash into view.
            if (!m_ConnectionSettings.Connected)
            {
                // Hide the form before closing in case of error
                this.Location = new Point(-5000, -5000);
                this.Close();
            }
            else
            {
                // Show the form after connecting to the server
                this.Visible = true;
                this.Opacity = 100;
                // The form may grow up to the primary screen's size but cannot shrink below its
                // designed size.
                this.MaximumSize = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                this.MinimumSize = new Size(this.Size.Width, this.Size.Height);
                // The caption still holds its placeholders at this point and is captured before
                // InitExportConnectorSettings formats it.
                m_CaptionFormat = this.Text;
                InitExportConnectorSettings();
            }
        }

        private void SetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            ExportConnectorSettings.Activated -= OnActivated;
            ExportConnectorSettings.Expired -= OnExpired;
            // Closing the form always closes the Box connection, whatever the dialog result.
            Disconnect();
        }

        /// <summary>
        /// Any exception thrown by Open passes to timerLoad_Tick, which handles the retry. On
        /// success the template list is reloaded and the mapping tree is rebuilt for whichever
        /// template is already chosen; grpFiles is left as it is.
        /// </summary>
        private void Connect()
        {
            m_Box.Open(string.Empty, m_JobName, m_ConnectionSettings, true);
            if (m_ConnectionSettings.Connected)
            {
                btnOK.Enabled = true;
                lstTemplate.Properties.Items.Clear();
                lstTemplate.Properties.Items.AddRange(m_Box.GetTemplates());

                UpdateIndexFieldMapping();

                AcceptButton = btnOK;
                btnOK.Enabled = true;
                txtFileName.SelectionStart = txtFileName.Text.Length;
                txtFileName.SelectionLength = 0;
            }
            else
            {
                AcceptButton = btnCancel;
                btnOK.Enabled = false;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // A new sign-in: the connection is closed and the saved tokens are cleared before
            // Open. An error is shown but does not return, so the Connected check below still sets
            // the enabled state of the controls.
            using (WaitCursor wc = new WaitCursor(this))
            {
                try
                {
                    Disconnect();

                    Cursor.Current = Cursors.WaitCursor;
                    string otDate = string.Empty;
                    m_ConnectionSettings.SaveTokens(m_JobName, string.Empty, string.Empty);
                    m_Box.Open(otDate, m_JobName, m_ConnectionSettings, true);
                }
                catch (Exception ex)
                {
                    // The wait cursor is closed before the message box so the box is not shown
                    // under a busy cursor.
                    wc.Close();
                    XtraMessageBox.Show(ex.Message, Text);
                }

                if (m_Box.Connected)
                {
                    lstTemplate.Properties.Items.Clear();
                    lstTemplate.Properties.Items.AddRange(m_Box.GetTemplates());

                    UpdateIndexFieldMapping();

                    AcceptButton = btnOK;
                    grpFiles.Enabled = true;
                    btnOK.Enabled = true;
                    txtFileName.SelectionStart = txtFileName.Text.Length;
                    txtFileName.SelectionLength = 0;
                }
                else
                {
                    AcceptButton = btnCancel;
                    grpFiles.Enabled = false;
                    btnOK.Enabled = false;
                }
            }
        }

        private void lstFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Setup button is enabled only for customizable file types, and the preview is
            // refreshed because its extension comes from the file type.
            btnFileType.Enabled = ((FileType)lstFileType.SelectedItem).IsCustomizable;
            RefreshSampleFileName();
        }

        private void btnFileType_Click(object sender, EventArgs e)
        {
            ((FileType)lstFileType.SelectedItem).Setup();
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // The browser works over the live Box connection, and the folder changes only when it
            // returns OK; txtFolder is read-only, so only this and the Folder property change it.
            using (BrowseFolderDialog dlg = new BrowseFolderDialog(m_Box))
            {
                dlg.Folder = txtFolder.Text;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    txtFolder.Text = dlg.Folder;
                }
            }
        }


        private void txtFileName_EditValueChanged(object sender, EventArgs e)
        {
            RefreshSampleFileName();
        }

        private void btnFileName_Click(object sender, EventArgs e)
        {
            // Button locations are relative to grpFiles, so the group's offset is added before
            // converting to screen coordinates: a button at (503,79) with height 23 inside a group
            // at (12,68) opens the menu at client point (515,170).
            Point point = btnFileName.Location;
            point.Offset(0, btnFileName.Height);
            point.Offset(grpFiles.Location);
            popupMenuFileName.ShowPopup(PointToScreen(point));
        }

        private void popupMenuFileName_ItemClick(object sender, ItemClickEventArgs e)
        {
            EvaluateText.UpdateText(txtFileName, e.Item);
        }

        private void lstTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any failure here is reported without closing the dialog.
                UpdateIndexFieldMapping();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, this.Text);
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Activation is offered only when the express product is activated and the license is
            // not activated or is expiring, the same condition that controls the button's
            // visibility.
            if (ExportConnectorSettings.Instance.ExpressActivated)
            {
                if (!ExportConnectorSettings.Instance.IsActivated || ExportConnectorSettings.Instance.IsExpiring)
                {
                    new ActivationDialog(m_LicenseData) { ActivationCode = ExportConnectorSettings.Instance.ActivationCode }.ShowDialog();
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Set to None first so the form stays open whenever a check below throws. Each check
            // focuses the offending control, and its message is shown by the catch.
            DialogResult = DialogResult.None;
            try
            {
                if (string.IsNullOrEmpty(Folder))
                {
                    txtFolder.Focus();
                    throw new Exception("Please Browse to select a destination folder.");
                }
                try
                {
                    // The file name is validated by evaluating it with the same sample values as
                    // the preview; any exception counts as an invalid name.
                    EvaluateFileName.Instance.Evaluate(EvaluateFileName.Instance.Normalize(txtFileName.Text), "Batch001", m_SetupStart, 12345, 456, DateTime.Now, m_IndexFieldValues);
                }
                catch (Exception)
                {
                    txtFileName.Focus();
                    throw new Exception("Invalid File name.");
                }

                foreach (TreeListNode node in lstMapping.Nodes)
                {
                    string expressField = (string)node.GetValue(colExpress);
                    // An empty value means the row is left unmapped. Any other value must be one
                    // of the lstDescription items, which are the empty string plus the job labels.
                    if (!string.IsNullOrEmpty(expressField) && !lstDescription.Properties.Items.Contains(expressField))
                    {
                        lstMapping.Focus();
                        throw new Exception(string.Format("Express index field '{0}' does not exist.", expressField));
                    }
                }

                // An empty timeout cannot be converted; the exception is caught below and shown
                // like any other validation error, and the dialog stays open.
                m_ConnectionSettings.Timeout = Convert.ToInt32(txtTimeOut.Text);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, this.Text);
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            // Activation and expiry both trigger a full refresh of the button and the caption.
            InitExportConnectorSettings();
        }

        private void OnExpired(object sender, EventArgs e)
        {
            InitExportConnectorSettings();
        }

        private void InitExportConnectorSettings()
        {
            // The button is shown when the license is not activated or is expiring, and is
            // clickable only when the express product is also activated.
            btnActivate.Visible = !ExportConnectorSettings.Instance.IsActivated || ExportConnectorSettings.Instance.IsExpiring;
            btnActivate.Enabled = ExportConnectorSettings.Instance.ExpressActivated && btnActivate.Visible;
            // The caption suffix is chosen in order: expiring gives " - Trial mode", with "
            // (Expired)" added if expired; otherwise activated gives nothing; otherwise " -
            // Demonstration mode".
            this.Text = string.Format(m_CaptionFormat, GALRANIA.Common.Utilities.GetAssemblyVersion(this.GetType()),
                ExportConnectorSettings.Instance.IsExpiring ? " - Trial mode" + (ExportConnectorSettings.Instance.IsExpired ? " (Expired)" : "")
                : ExportConnectorSettings.Instance.IsActivated ? "" : " - Demonstration mode");
        }

        #endregion

        private void UpdateIndexFieldMapping()
        {
            try
            {
                // The tree is rebuilt from scratch. If a call fails partway, the rows added so far
                // remain and the error is shown.
                lstMapping.Nodes.Clear();
                CB_Box.Box.Template template = null;
                if (-1 != lstTemplate.SelectedIndex)
                {
                    template = (CB_Box.Box.Template)lstTemplate.SelectedItem;
                }
                else if (string.Empty != lstTemplate.Text)
                {
                    foreach (CB_Box.Box.Template item in lstTemplate.Properties.Items)
                    {
                        if (lstTemplate.Text == item.ToString())
                        {
                            template = item;
                            break;
                        }
                    }
                }
                if (null != template)
                {
                    foreach (CB_Box.Box.IndexField field in m_Box.GetIndexFields(template))
                    {
                        // A backend field already in the tree is skipped, so repeated fields from
                        // the template produce one row.
                        if (null == lstMapping.FindNodeByFieldValue(colBackend.FieldName, field))
                        {
                            TreeListNode node = lstMapping.AppendNode(new object[] { field, string.Empty }, -1);
                            foreach (var indexField in m_IndexFieldMapping)
                            {
                                // The match is exact and culture-aware; because dictionary keys
                                // are unique, at most one saved value applies per row.
                                if (string.Compare(field.Id, indexField.Key, StringComparison.CurrentCulture) == 0)
                                {
                                    node.SetValue(colExpress, indexField.Value);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, this.Text);
            }
        }

        private void Disconnect()
        {
            m_Box.Close();
            // Enter falls back to Cancel when the Login button is disabled, and the Files group
            // and OK stay disabled until a connection succeeds.
            AcceptButton = (btnConnect.Enabled ? (IButtonControl)btnConnect : btnCancel);
            grpFiles.Enabled = false;
            btnOK.Enabled = false;
        }

        private void RefreshSampleFileName()
        {
            try
            {
                // Evaluates the normalized name with sample values and appends "." plus the file
                // type's default extension; an evaluated name "X" with extension "pdf" previews as
                // "X.pdf".
                txtSampleFileName.Text = EvaluateFileName.Instance.Evaluate(EvaluateFileName.Instance.Normalize(txtFileName.Text), "Batch001", m_SetupStart, 12345, 456, DateTime.Now, m_IndexFieldValues) + "." + ((FileType)lstFileType.SelectedItem).DefaultExtension;
                // On success the name's normal color is restored by copying it from txtDateFormat.
                txtFileName.Properties.Appearance.ForeColor = txtDateFormat.Properties.Appearance.ForeColor;
            }
            catch (Exception)
            {
                // Any failure, including having no file type selected, clears the preview and
                // turns the name red.
                txtSampleFileName.Text = string.Empty;
                txtFileName.Properties.Appearance.ForeColor = Color.Red;
            }
        }

        private void barManagerForPopupMenu_HighlightedLinkChanged(object sender, HighlightedLinkChangedEventArgs e)
        {
            // Tooltips for both popup menus come from EvaluateText for the highlighted link.
            EvaluateText.ToolTip(barManagerForPopupMenu, e.Link);
        }

        private void btnDateFormat_Click(object sender, EventArgs e)
        {
            // Positioned the same way as the file-name menu, just below the button.
            Point point = btnDateFormat.Location;
            point.Offset(0, btnDateFormat.Height);
            point.Offset(grpFiles.Location);
            popupMenuDateFormat.ShowPopup(PointToScreen(point));
        }

        private void popupMenuDateFormat_ItemClick(object sender, ItemClickEventArgs e)
        {
            EvaluateText.UpdateText(txtDateFormat, e.Item);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Hands the help address to the shell so it opens in the default handler.
            System.Diagnostics.Process.Start(@"http://vendor.example/box/box-help");
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using CB_Box.Box;
using CB_Box.Example;
using CB_Box.StandIn;
using CB_Box_3._3;
using CB_Box_3._3.Dialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using GALRANIA.Common;
using Xunit;

namespace Tests
{
    /// <summary>Setup and export through ExportConnector, joined as the example joins it, against the stand-in.</summary>
    public class EndToEndTests : ServerTest
    {
        static readonly Guid Pdf = new PdfFileType().Id;
        readonly FolderBatch m_Batch = new FolderBatch(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../example/Batch001"));

        public EndToEndTests() => StoreTokens();

        Job NewJob() => new Job { Name = m_Job, IndexFields = new[] { "Customer", "Amount", "InvoiceDate" }.Select(l => new CB_Box.Example.IndexField { Label = l }).ToArray() };

        void Export(byte[] settings)
        {
            string file = Path.Combine(m_Data, "job.settings");
            File.WriteAllBytes(file, settings);
            Program.Export(new ExportConnector(), file, NewJob(), m_Batch);
        }

        [Fact]
        public void ExportUploadsStampedDocumentsWithDescriptionAndMetadata()
        {
            Export(ConnectorTests.Settings(0, Pdf, "All Files/Scans", "Invoice", "vendor", "Customer", "invoiceDate", "InvoiceDate", "amount", "Amount"));

            var files = Items.Properties().Where(p => "file" == (string)p.Value["type"]).ToArray();
            Assert.Equal(new[] { "All Files/Scans/Batch001/00000001.pdf", "All Files/Scans/Batch001/00000002.pdf" }, files.Select(p => (string)p.Value["path"]));
            Assert.Equal(new[] { "ACME Corp", "Globex" }, files.Select(p => (string)p.Value["description"]));
            var metadata = files[0].Value["metadata"]["invoice"];
            Assert.Equal(new object[] { "ACME Corp", "2026-12-01T00:00:00Z", 125.5 }, new object[] { (string)metadata["vendor"], (string)metadata["invoiceDate"], (double)metadata["amount"] });

            // Demonstration mode: the uploaded file is not the plain conversion of the document.
            string plain = Path.Combine(m_Data, "plain.pdf");
            new PdfFileType().Convert(m_Batch.GetDocument(0), plain);
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(Path.Combine(m_Data, "files", files[0].Name)));
        }

        [Theory]
        [InlineData("", "vendor", "No destination folder selected in the export setup dialog box.")]
        [InlineData("All Files", "customer", "Invalid 'Index Fields' mapping. See in the export setup dialog box.")]
        public void StartReleaseChecksTheSettings(string folder, string field, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => Export(ConnectorTests.Settings(0, Pdf, folder, "Invoice", field, "Customer"))).Message);
            Assert.DoesNotContain(Items.Properties(), p => "file" == (string)p.Value["type"]);
        }

        static T Wait<T>(Func<T> find) where T : class
        {
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
                try
                {
                    T found = find();
                    if (null != found)
                        return found;
                }
                catch (InvalidOperationException)
                {
                    // The list of forms changed while it was read.
                }
            throw new TimeoutException();
        }

        static Form Shown(Func<Form, bool> match) => Wait(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f)));

        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static void Click(Form form, string button) => form.BeginInvoke((Action)(() => ((Button)Find(form, button)).PerformClick()));

        /// <summary>The text of a message box that Mono's MessageBox shows.</summary>
        static string Message(out Form box)
        {
            box = Shown(f => "MessageBoxForm" == f.GetType().Name);
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        Exception m_SetupError;

        Thread StartSetup(string file)
        {
            var ui = new Thread(() => { try { Program.Setup(new ExportConnector(), file, NewJob()); } catch (Exception ex) { m_SetupError = ex; } });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return ui;
        }

        [Fact]
        public void SetupDialogClosesWhenBoxCannotBeReached()
        {
            // The stored tokens can't be refreshed, and after the sign-in Box is gone again.
            m_Server.Dispose();
            Thread ui = StartSetup(Path.Combine(m_Data, "setup.settings"));
            try
            {
                Form signIn = Shown(f => f is SignInDialog);
                signIn.Invoke((Action)(() =>
                {
                    var fields = signIn.Controls.OfType<TextBox>().ToArray();
                    fields[0].Text = Login;
                    fields[1].Text = Password;
                    using (new StandInServer(new Uri(m_Server.BaseUrl).Port, m_Data, Login, Password))
                        ((Button)signIn.AcceptButton).PerformClick();
                }));
                Assert.NotEmpty(Message(out Form box));
                box.Invoke((Action)box.Close);
                Assert.True(ui.Join(30000));
            }
            finally
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    form.BeginInvoke((Action)form.Close);
            }
            Assert.Null(m_SetupError);
        }

        [Fact]
        public void SetupDialogKeepsWhatWasChosen()
        {
            var box = new BoxConnector();
            box.Open(string.Empty, m_Job, m_Settings, false);
            box.UploadFile(m_Batch.GetDocument(0).GetType().Assembly.Location, "All Files/Scans/Example.exe", "application/octet-stream", "", new Dictionary<string, string>(), "");
            box.Close();

            string file = Path.Combine(m_Data, "setup.settings");
            Thread ui = StartSetup(file);
            try
            {
                Form setup = Shown(f => f is SetupDialog && f.Opacity > 0);
                Assert.EndsWith(" - Demonstration mode", (string)setup.Invoke((Func<string>)(() => setup.Text)));

                void Refused(string message)
                {
                    Click(setup, "btnOK");
                    Assert.Equal(message, Message(out Form box));
                    box.Invoke((Action)box.Close);
                }
                Refused("Please Browse to select a destination folder.");

                Click(setup, "btnFolder");
                Form browse = Shown(f => f is BrowseFolderDialog);
                var tree = (TreeList)Find(browse, "lstFolders");
                TreeListNode scans = Wait(() => (TreeListNode)browse.Invoke((Func<TreeListNode>)(() =>
                    tree.Nodes.Count == 0 ? null : tree.Nodes[0].Nodes.Cast<TreeListNode>().FirstOrDefault(n => "Scans" == ((Folder)n.Tag).Name))));
                browse.Invoke((Action)(() => tree.FocusedNode = scans));
                Click(browse, "btnOK");
                Assert.Equal("All Files/Scans", Wait(() => (string)setup.Invoke((Func<string>)(() => Find(setup, "txtFolder").Text)) is string folder && folder.Length > 0 ? folder : null));

                // Browsing again starts on the chosen folder.
                Click(setup, "btnFolder");
                browse = Shown(f => f is BrowseFolderDialog);
                tree = (TreeList)Find(browse, "lstFolders");
                Assert.Equal("Scans", Wait(() => (string)browse.Invoke((Func<string>)(() => (tree.FocusedNode?.Tag as Folder)?.Name))));
                Click(browse, "btnCancel");

                string pattern = (string)setup.Invoke((Func<string>)(() => Find(setup, "txtFileName").Text));
                setup.Invoke((Action)(() => Find(setup, "txtFileName").Text = "<Batch name><Unknown>"));
                Refused("Invalid File name.");
                setup.Invoke((Action)(() => Find(setup, "txtFileName").Text = pattern));

                setup.Invoke((Action)(() =>
                {
                    ((ComboBoxEdit)Find(setup, "lstTemplate")).SelectedIndex = 0;
                    var mapping = (TreeList)Find(setup, "lstMapping");
                    mapping.Nodes.Cast<TreeListNode>().Single(n => "amount" == ((CB_Box.Box.IndexField)n.GetValue(mapping.Columns[0])).Id).SetValue(mapping.Columns[1], "Amount");
                    Find(setup, "txtTimeOut").Text = "60";
                }));
                Click(setup, "btnOK");
                Assert.True(ui.Join(30000));
            }
            finally
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    form.BeginInvoke((Action)form.Close);
            }
            Assert.Null(m_SetupError);

            using (var r = new Deserializer(File.OpenRead(file)))
            {
                Assert.Equal(new[] { 0, 0, 60 }, new[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
                r.ReadBoolean();
                Assert.Equal(Pdf, r.ReadGuid());
                Assert.Equal(new[] { "All Files/Scans", @"<BatchName>""/""<DocNumberWithZero[8]><FileTypeExtension>", "", "Invoice" }, new[] { r.ReadString(), r.ReadString(), r.ReadString(), r.ReadString() });
                var mapping = Enumerable.Range(0, r.ReadInt32()).ToDictionary(i => r.ReadString(), i => r.ReadString());
                Assert.Equal(new[] { "", "", "Amount" }, new[] { mapping["vendor"], mapping["invoiceDate"], mapping["amount"] });
            }
        }
    }
}

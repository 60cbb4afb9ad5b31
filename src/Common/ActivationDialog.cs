using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kofax.Eclipse.Base;
using Newtonsoft.Json.Linq;

namespace GALRANIA.Common
{
    /// <summary>
    /// Sends the host's serial number and an activation code to the activation service, whose
    /// address is the environment variable CB_ACTIVATION_URL, and stores the code when it is accepted.
    /// </summary>
    public class ActivationDialog : XtraForm
    {
        readonly TextEdit txtCode = new TextEdit { Location = new Point(12, 50), Width = 316 };

        public ActivationDialog(IApplication licenseData)
        {
            var btnOK = new SimpleButton { Text = "OK", Location = new Point(172, 84) };
            var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 84) };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { new LabelControl { Text = "Serial number: " + licenseData?.SerialNumber, Location = new Point(12, 9) },
                new LabelControl { Text = "Activation code:", Location = new Point(12, 30) }, txtCode, btnOK, btnCancel });
            Text = "Activation";
            ClientSize = new Size(340, 119);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            IconOptions.ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string ActivationCode { get => txtCode.Text; set => txtCode.Text = value; }

        /// <summary>
        /// Throws when CB_ACTIVATION_URL is not set or the service cannot be reached.
        /// </summary>
        internal static (bool Activated, string Message) Request(string code)
        {
            string url = Environment.GetEnvironmentVariable("CB_ACTIVATION_URL");
            if (string.IsNullOrEmpty(url))
                throw new Exception("The activation service address (CB_ACTIVATION_URL) is not set.");
            using (var client = new WebClient())
            {
                JObject answer = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(url, new NameValueCollection { { "id", ExportConnectorSettings.Instance.ExpressId }, { "code", code } })));
                return ((bool?)answer["activated"] == true, (string)answer["message"] ?? string.Empty);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string code = txtCode.Text.Trim();
                var answer = Request(code);
                if (answer.Activated)
                    ExportConnectorSettings.Instance.Store(code);
                XtraMessageBox.Show(answer.Message, Text);
                if (answer.Activated)
                    DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Activation failed: " + ex.Message, Text);
            }
        }
    }
}

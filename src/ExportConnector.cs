/*
 * Exports documents to Box as a multipage export connector. StartRelease checks activation, opens
 * a temporary directory, validates the settings, picks the file type converter and opens the Box
 * connection. StartBatch records the batch and enforces demonstration-mode limits. Release
 * converts each document to a temporary file, builds its destination name and uploads it with
 * mapped metadata. EndRelease closes Box and the temporary directory. m_Settings is only assigned
 * by DeserializeSettings, so that call must come before Setup, SerializeSettings or StartRelease.
 * Release relies on the state set by StartRelease and StartBatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALRANIA.Common;
using CB_ProductInfo;
using Kofax.Eclipse.Base;

namespace CB_Box_3._3
{
    public class ExportConnector : IReleaseScript2, IReleaseScript, ICbProductInfo
    {
        internal static string StringId => "Box";
        /// <summary>
        /// The identifier comes from the assembly-level GuidAttribute, so it is the same for every
        /// instance loaded from this assembly.
        /// </summary>
        public Guid Id => new Guid(((GuidAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(GetType()), typeof(GuidAttribute), false)).Value);
        public string Name => StringId;
        public string Description => "Export to Box";
        /// <summary>
        /// Because only MultiPage is supported, the single-page methods further down throw.
        /// </summary>
        public ReleaseMode WorkingMode => ReleaseMode.MultiPage;

        /// <summary>
        /// Limits for unactivated use, checked in StartBatch. A batch with 11 documents is refused,
        /// and so is one with 10 documents holding 101 images.
        /// </summary>
        const int MaxiDocuments = 10;
        const int MaxiPages = 100;
        /// <summary>
        /// Set by StartRelease; it decides both the batch limits and whether pages are stamped.
        /// </summary>
        bool m_Activated;

        BoxSettings m_Settings;
        IDocumentOutputConverter m_FileTypeConverter;

        string m_JobName;
        IBatch m_Batch;
        DateTime m_ExportStart;
        /// <summary>
        /// Rebuilt for each document in index order and passed to the file name evaluator.
        /// </summary>
        List<string> m_IndexFieldValues;
        readonly CB_Box.Box.BoxConnector m_Box = new CB_Box.Box.BoxConnector();
        IIndexField[] m_IndexFields;

        #region IReleaseScript2, Export V2.0 API

        public bool IsSupported(ReleaseMode mode) => mode == WorkingMode;
        public void DeserializeSettings(Stream input) => m_Settings = BoxSettings.Deserialize(StringId, input);
        public void SerializeSettings(Stream output) => m_Settings.Serialize(StringId, output);
        public object StartBatch(IBatch batch)
        {
            m_Batch = batch;
            // One start time per batch, shared by every document's name evaluation.
            m_ExportStart = DateTime.Now;

            if (!m_Activated)
            {
                // The expiry notice is prepended to both the refusal and the confirmation text.
                string msgExpired = GALRANIA.Common.ExportConnectorSettings.Instance.IsExpired ? "Your Activation Code has expired. " : "";

                // check batch size
                if ((MaxiDocuments < batch.DocumentCount) || (MaxiPages < Utilities.BatchPageCount(batch)))
                {
                    string msg1 = $"You are currently running in demonstration mode, only batches containing up to {MaxiDocuments} documents or a total of {MaxiPages} images can be exported." + Environment.NewLine +
                                 "Please delete some documents or images and try again.";
                    // The hint about activating is added only when an ExpressId is set.
                    string msg2 = string.IsNullOrEmpty(GALRANIA.Common.ExportConnectorSettings.Instance.ExpressId) ? "" : Environment.NewLine + "To switch the selected export connector to production mode, click 'Activate...' in the export setup dialog.";

                    throw new Exception(msgExpired + msg1 + msg2);
                }

                string msg = $"Do you want to export batch {batch.Name}?";
                // The confirmation appears only when an activation code is present. Any answer
                // other than Yes aborts the batch by throwing. With no activation code, the export
                // goes ahead without a prompt.
                if (!string.IsNullOrEmpty(GALRANIA.Common.ExportConnectorSettings.Instance.ActivationCode) && (DialogResult.Yes != SupraMessageBox.Show(DevExpress.LookAndFeel.UserLookAndFeel.Default,
                    msgExpired + "You are currently running in demonstration mode, a stamp may be applied to some or all images." + Environment.NewLine + Environment.NewLine + msg, Name)))
                    throw new Exception("Export cancelled by user.");
            }

            // No per-batch handle is used.
            return null;
        }

        public void Release(IDocument nullFieldDocument)
        {
            IDocument document = new NoNullFieldDocument(nullFieldDocument);
            // Unactivated exports wrap the document so that conversion works on the stamped
            // version.
            IDocument doc = m_Activated ? document : new StampedDocument(document);
            // The temporary file takes the converter's default extension, which also selects the
            // MIME type at upload.
            string filename = GALRANIA.Common.TempDirectory.NewShortFileName("." + m_FileTypeConverter.DefaultExtension);
            m_FileTypeConverter.Convert(doc, filename);

            string description = string.Empty;
            string destFileName;
            try
            {
                m_IndexFieldValues = new List<string>();
                for (int i = 0; i < doc.IndexDataCount; i++)
                {
                    string value = doc.GetIndexDataValue(i);
                    // If several fields carry the label named in Description, the last one wins.
                    if (m_Settings.Description == doc.GetIndexDataLabel(i))
                        description = value;
                    m_IndexFieldValues.Add(value);
                }

                // For example, Folder "All Files/Scans", an evaluated name "Doc1" and extension
                // "pdf" give "All Files/Scans/Doc1.pdf".
                destFileName = $"{m_Settings.Folder}/{EvaluateFileName.Instance.Evaluate(m_Settings.FileName, m_Batch.Name, m_ExportStart,
                                                                                         doc.Number, doc.PageCount, DateTime.Now, m_IndexFieldValues)}.{m_FileTypeConverter.DefaultExtension}";
            }
            catch (Exception)
            {
                // Any failure while reading index data or evaluating the name is reported as this
                // single message.
                throw new Exception("Invalid document name.");
            }

            var dictionary = new Dictionary<string, string>();
            // Each mapping pairs a Box field id (key) with a document index field label (value).
            // Mappings with no label, and fields whose value is null, are left out of the upload
            // metadata.
            foreach (var pair in m_Settings.IndexFieldMapping)
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    string fieldVal = doc.GetIndexDataValue(pair.Value);
                    if (null != fieldVal) dictionary.Add(pair.Key, fieldVal);
                }
            }
            m_Box.UploadFile(filename, destFileName, GALRANIA.Common.Mime.Type(Path.GetExtension(filename)), description, dictionary, m_Settings.DateFormat);
        }
        #endregion

        #region IReleaseScript 1.0 API

        public object StartDocument(IDocument doc) => throw new Exception("Multipage connector is called like a single-page one: " + Name);
        public void Release(IPage page) => throw new Exception("Multipage connector is called like a single-page one: " + Name);
        public void EndDocument(IDocument doc, object handle, ReleaseResult result) => throw new Exception("Multipage connector is called like a single-page one: " + Name);
        public void EndBatch(IBatch batch, object handle, ReleaseResult result) { }
        public void EndRelease(object handle, ReleaseResult result)
        {
            try
            {
                m_Box.Close();
            }
            finally
            {
                // The temporary directory is closed even when closing Box throws.
                GALRANIA.Common.TempDirectory.Close();
            }
        }
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            m_Settings.Setup(StringId, exporters, job, releaseData, licenseData);
        }
        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
            // Any open Box connection is dropped and the converter is cleared, so StartRelease has
            // to look it up again. The job name is kept for opening Box.
            m_Box.Close();
            m_JobName = (string)GALRANIA.Common.Utilities.GetProperty(job, "Name");
            m_FileTypeConverter = null;
        }
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            GALRANIA.Common.ExportConnectorSettings.CreateInstance(StringId, licenseData.SerialNumber, GALRANIA.Common.Utilities.LicenseLevel(licenseData));
            // This must follow CreateInstance, which sets up the Instance it reads.
            m_Activated = GALRANIA.Common.ExportConnectorSettings.Instance.CheckActivated();

            m_IndexFields = indexFields;

            // The directory opened here holds the converted files and is closed in EndRelease.
            GALRANIA.Common.TempDirectory.Open(StringId, 689999999);

            // These checks run before Box is opened, so a setup that is missing its folder or file
            // name fails without connecting.
            if (string.Empty == m_Settings.Folder)
                throw new Exception("No destination folder selected in the export setup dialog box.");
            if (string.Empty == m_Settings.FileName)
                throw new Exception("No file name defined in the export setup dialog box.");

            string defaultFolder = string.Empty;

            // Find file type converter
            foreach (var exporter in exporters)
                if (exporter.Id == m_Settings.FileType) { m_FileTypeConverter = exporter as IDocumentOutputConverter; break; }
            if (null == m_FileTypeConverter)
                throw new Exception("Cannot find file type converter.");

            // Open Box repository
            m_Box.Open(defaultFolder, m_JobName, m_Settings.ConnectionSettings, false);

            // Check mapping of template index fields
            CB_Box.Box.IndexField[] boxIndexFields = m_Box.GetIndexFields(m_Settings.TemplateName);
            // Every non-empty mapping must name a field of the chosen template and a label among
            // the supplied index fields. Labels are compared case-sensitively under the current
            // culture, so "Invoice" and "invoice" do not match.
            foreach (var pair in m_Settings.IndexFieldMapping)
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    bool found = false;
                    foreach (var field in boxIndexFields)
                    {
                        if (pair.Key == field.Id)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        throw new Exception("Invalid 'Index Fields' mapping. See in the export setup dialog box.");

                    found = false;
                    foreach (var indexField in m_IndexFields)
                    {
                        if (String.Compare(indexField.Label, pair.Value, StringComparison.CurrentCulture) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        throw new Exception($"Express index field '{pair.Value}', as defined in the export setup dialog box, does not exist.");
                }
            }

            // This non-null value is what StartRelease returns as its handle.
            return true;
        }

        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            throw new Exception("Obsolete method is called: Setup() v1.0");
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            throw new Exception("Obsolete method is called: StartRelease() v1.0");
        }

        #endregion

        #region ICbProductInfo

        public IDictionary<string, string[]> ProductInfos(IDictionary<string, string[]> parameters)
        {
            IDictionary<string, string[]> infos = new Dictionary<string, string[]>();

            // Array fields: "0", the assembly GUID, Name, StringId, the assembly version and two
            // category strings.
            infos.Add("GALRANIA.Id", new string[] { "0", Id.ToString(), Name, StringId, Assembly.GetAssembly(GetType()).GetName().Version.ToString(), "Kofax Express,Export Connectors", "Kofax Express,3.3" });
            // Names of the dependency files shipped with the connector, stored under this key as
            // relative paths.
            infos.Add("GALRANIA.Exp.Bin.DelIfLast", new string[] { "Newtonsoft.Json.dll",
                                                             "Microsoft.Web.WebView2.Core.dll",
                                                             "Microsoft.Web.WebView2.WinForms.dll",
                                                             @"runtimes\win-x86\native\WebView2Loader.dll",
                                                             "CB_ProductInfo.dll" });

            return infos;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using CB_Box.Box;
using CB_Box_3._3.Dialogs;



namespace CB_Box_3._3
{
    class BoxSettings
    {
        internal bool Log;
        internal ConnectionSettings ConnectionSettings = new ConnectionSettings();
        internal Guid FileType = Guid.Empty;
        internal string Folder = String.Empty;
        internal string FileName = String.Empty;
        internal string Description = String.Empty;
        internal string TemplateName = String.Empty;
        internal Dictionary<string, string> IndexFieldMapping = new Dictionary<string, string>();
        internal string DateFormat = String.Empty;

        BoxSettings(string stringId, Stream input)
        {
            // Any failure while reading, including a short or corrupt stream, an unknown version
            // or a duplicate mapping key, drops every field read so far and falls back to the
            // defaults in the catch block.
            using (Deserializer reader = new Deserializer(input))
            {
                this.IndexFieldMapping = new Dictionary<string, string>();
                try
                {
                    int version = reader.ReadInt32();
                    if (version == 0)
                    {
                        this.ConnectionSettings = ConnectionSettings.Deserialize(reader);
                        this.Log = reader.ReadBoolean();
                        this.FileType = reader.ReadGuid();
                        this.Folder = reader.ReadString();
                        this.FileName = reader.ReadString();
                        this.Description = reader.ReadString();
                        this.TemplateName = reader.ReadString();
                        int count = reader.ReadInt32();
                        // A count of zero or below adds no entries; each entry consumes two
                        // strings, key then value, matching the order Serialize writes them.
                        while (--count >= 0)
                        {
                            // Add throws on a repeated key, which sends the whole load to the
                            // defaults.
                            this.IndexFieldMapping.Add(reader.ReadString(), reader.ReadString());
                        }
                        this.DateFormat = reader.ReadString();
                    }
                    else
                    {
                        // Only version 0 is understood; any other value restores the defaults
                        // instead of reading on in an unknown layout.
                        throw new Exception(stringId + ": Deserialization: Unexpected version.");
                    }
                }
                catch (Exception)
                {
                    //WARNING, to many different environment to consider errors as bad
                    this.ConnectionSettings = new ConnectionSettings();
                    this.Log = false;
                    this.FileType = new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
                    this.Folder = String.Empty;
                    this.FileName = @"<BatchName>""/""<DocNumberWithZero[8]><FileTypeExtension>";
                    this.Description = String.Empty;
                    this.TemplateName = string.Empty;
                    this.IndexFieldMapping = new Dictionary<string, string>();
                    this.DateFormat = "YYYYMMDD";
                }
            }
        }

        internal static BoxSettings Deserialize(string stringId, Stream input)
        {
            return new BoxSettings(stringId, input);
        }

        internal void Serialize(string stringId, Stream output)
        {
            using (Serializer writer = new Serializer(output))
            {
                // Field order here must stay identical to the read order in the constructor, since
                // nothing but position marks each field; a layout change needs a new version
                // number there as well.
                writer.Write(0);
                ConnectionSettings.Serialize(writer);
                writer.Write(this.Log);
                writer.Write(this.FileType);
                writer.Write(this.Folder);
                writer.Write(this.FileName);
                writer.Write(this.Description);
                writer.Write(this.TemplateName);
                // The count is written before the pairs so the reader knows how many key/value
                // string pairs follow.
                writer.Write(this.IndexFieldMapping.Count);
                foreach (KeyValuePair<string, string> pair in this.IndexFieldMapping)
                {
                    writer.Write(pair.Key);
                    writer.Write(pair.Value);
                }
                writer.Write(this.DateFormat);
            }
        }

        internal void Setup(string stringId, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            //Create the export connector settings instance.
            ExportConnectorSettings.CreateInstance(stringId, licenseData.SerialNumber, Utilities.LicenseLevel(licenseData));
            // The connector settings instance is created and saved before the dialog opens, so the
            // dialog works against a stored instance.
            ExportConnectorSettings.Instance.Save();

            SetupDialog dialog = new SetupDialog(Utilities.GetSpecialName(Utilities.SpecialName.ExportLogDirectory, stringId), this.Log, this.ConnectionSettings, exporters, job, releaseData, licenseData);
            dialog.FileType = this.FileType;
            dialog.Folder = this.Folder;
            dialog.FileName = this.FileName;
            dialog.Description = this.Description;
            dialog.TemplateName = this.TemplateName;
            // The dialog receives the same dictionary instance, so edits it makes to that
            // dictionary can reach these settings even when it is cancelled.
            dialog.IndexFieldMapping = this.IndexFieldMapping;
            dialog.DateFormat = this.DateFormat;

            // Fields are copied back only on OK; Log is passed to the dialog but never read back
            // here.
            if (DialogResult.OK == dialog.ShowDialog())
            {
                this.ConnectionSettings = dialog.ConnectionSettings;
                this.FileType = dialog.FileType;
                this.Folder = dialog.Folder;
                this.FileName = dialog.FileName;
                this.Description = dialog.Description;
                this.TemplateName = dialog.TemplateName;
                this.IndexFieldMapping = dialog.IndexFieldMapping;
                this.DateFormat = dialog.DateFormat;
            }
        }
    }
}

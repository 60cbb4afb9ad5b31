using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
    public static class Utilities
    {
        public enum SpecialName { ExportLogDirectory }

        /// <summary>The host's licence level (its LicenseLevel property), 0 when it has none.</summary>
        public static int LicenseLevel(IApplication application) => GetProperty(application, "LicenseLevel") is int level ? level : 0;

        /// <summary>The connector's log folder under the common application data folder.</summary>
        public static string GetSpecialName(SpecialName name, string id) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GALRANIA", id, "Log");

        public static int BatchPageCount(IBatch batch)
        {
            int count = 0;
            for (int i = 0; i < batch.DocumentCount; i++) count += batch.GetDocument(i).PageCount;
            return count;
        }

        /// <summary>A public instance property's value, null when the object has no such property.</summary>
        public static object GetProperty(object target, string name) =>
            target?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(target);

        public static string GetAssemblyVersion(Type type) => type.Assembly.GetName().Version.ToString();
    }

    /// <summary>
    /// The export's temporary folder: a fresh one per Open, deleted with its files by Close.
    /// </summary>
    public static class TempDirectory
    {
        static string s_Directory;
        static int s_Count;

        /// <summary>Creates %TEMP%\name_r, r a random number below n not used yet.</summary>
        public static void Open(string name, int n)
        {
            Close();
            var random = new Random();
            string directory;
            do directory = Path.Combine(Path.GetTempPath(), name + "_" + random.Next(n));
            while (Directory.Exists(directory) || File.Exists(directory));
            Directory.CreateDirectory(directory);
            s_Directory = directory;
            s_Count = 0;
        }

        /// <summary>A new file path in the folder, named by an 8-digit hexadecimal counter.</summary>
        public static string NewShortFileName(string extension)
        {
            if (s_Directory == null) throw new InvalidOperationException("The temporary folder is not open.");
            return Path.Combine(s_Directory, (++s_Count).ToString("X8") + extension);
        }

        /// <summary>Deletes the folder; a file still in use leaves it behind.</summary>
        public static void Close()
        {
            string directory = s_Directory;
            s_Directory = null;
            try
            {
                if (directory != null) Directory.Delete(directory, true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }

    public static class Mime
    {
        static readonly Dictionary<string, string> s_Types = (
            "pdf application/pdf|tif image/tiff|tiff image/tiff|jpg image/jpeg|jpeg image/jpeg|jp2 image/jp2|png image/png|" +
            "gif image/gif|bmp image/bmp|txt text/plain|csv text/csv|htm text/html|html text/html|xml application/xml|" +
            "rtf application/rtf|zip application/zip|doc application/msword|xls application/vnd.ms-excel|" +
            "docx application/vnd.openxmlformats-officedocument.wordprocessingml.document|" +
            "xlsx application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")
            .Split('|').Select(s => s.Split(' ')).ToDictionary(s => s[0], s => s[1], StringComparer.OrdinalIgnoreCase);

        /// <summary>The MIME type of an extension like ".pdf", application/octet-stream when unknown.</summary>
        public static string Type(string extension) =>
            s_Types.TryGetValue((extension ?? string.Empty).TrimStart('.'), out string type) ? type : "application/octet-stream";
    }

    /// <summary>The wait cursor on a control until Close or Dispose.</summary>
    public class WaitCursor : IDisposable
    {
        Control m_Control;

        public WaitCursor(Control control)
        {
            m_Control = control;
            control.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Close()
        {
            if (m_Control == null) return;
            m_Control.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
            m_Control = null;
        }

        public void Dispose() => Close();
    }

    public static class SupraMessageBox
    {
        /// <summary>A Yes/No question; returns the answer.</summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption) =>
            XtraMessageBox.Show(lookAndFeel, text, caption, MessageBoxButtons.YesNo);
    }
}

// Does the host's part for the connector: setup of a job, export of a batch, product info.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using CB_Box_3._3;
using Kofax.Eclipse.Base;

namespace CB_Box.Example
{
    public class IndexField : IIndexField { public string Label { get; set; } }

    public class Job : IJob
    {
        public string Name { get; set; }
        public IIndexField[] IndexFields { get; set; }
    }

    /// <summary>The host's licence object: the host itself is licensed.</summary>
    public class Licence : IApplication
    {
        public string SerialNumber => "EXAMPLE-0001";
        public int LicenseLevel => 1;
    }

    public class FilePage : IPage
    {
        readonly string m_Path;
        public FilePage(string path) { m_Path = path; }
        public Image GetImage() => Image.FromStream(new MemoryStream(File.ReadAllBytes(m_Path)));
    }

    /// <summary>A document folder: its page images, and index.txt with one "Label=Value" line each.</summary>
    public class FolderDocument : IDocument
    {
        readonly string[] m_Pages;
        readonly List<KeyValuePair<string, string>> m_Index = new List<KeyValuePair<string, string>>();
        public FolderDocument(string folder, int number)
        {
            Number = number;
            m_Pages = Directory.GetFiles(folder).Where(f => new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" }.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f).ToArray();
            string index = Path.Combine(folder, "index.txt");
            if (File.Exists(index))
                foreach (string line in File.ReadAllLines(index).Where(l => l.Contains("=")))
                    m_Index.Add(new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1)));
        }
        public int Number { get; }
        public int PageCount => m_Pages.Length;
        public IPage GetPage(int index) => new FilePage(m_Pages[index]);
        public int IndexDataCount => m_Index.Count;
        public string GetIndexDataLabel(int index) => m_Index[index].Key;
        public string GetIndexDataValue(int index) => m_Index[index].Value;
        public string GetIndexDataValue(string label) => m_Index.Where(p => p.Key == label).Select(p => p.Value).FirstOrDefault();
    }

    /// <summary>A batch folder, named as the batch, with one folder per document.</summary>
    public class FolderBatch : IBatch
    {
        readonly IDocument[] m_Documents;
        public FolderBatch(string folder)
        {
            Name = Path.GetFileName(Path.GetFullPath(folder).TrimEnd('/'));
            m_Documents = Directory.GetDirectories(folder).OrderBy(d => d).Select((d, i) => new FolderDocument(d, i + 1)).ToArray();
        }
        public string Name { get; }
        public int DocumentCount => m_Documents.Length;
        public IDocument GetDocument(int index) => m_Documents[index];
    }

    /// <summary>The file type: all pages of a document in one PDF, one JPEG image a page.</summary>
    public class PdfFileType : IDocumentOutputConverter
    {
        public Guid Id => new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
        public string Name => "PDF (image only)";
        public bool IsCustomizable => false;
        public string DefaultExtension => "pdf";
        public void Setup(IJob job, IDictionary<string, string> releaseData) { }

        public void Convert(IDocument document, string fileName)
        {
            using (var pdf = new FileStream(fileName, FileMode.Create))
            {
                var offsets = new List<long>();
                void Write(string text) { byte[] b = Encoding.ASCII.GetBytes(text); pdf.Write(b, 0, b.Length); }
                void Begin() { offsets.Add(pdf.Position); Write($"{offsets.Count} 0 obj\n"); }
                int n = document.PageCount;
                Write("%PDF-1.4\n");
                Begin(); Write("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                Begin(); Write("<< /Type /Pages /Count " + n + " /Kids [" + string.Join(" ", Enumerable.Range(0, n).Select(i => $"{3 + 3 * i} 0 R")) + "] >>\nendobj\n");
                for (int i = 0; i < n; i++)
                {
                    var jpeg = new MemoryStream();
                    int w, h;
                    float dpi;
                    using (Image image = document.GetPage(i).GetImage())
                    {
                        w = image.Width; h = image.Height;
                        dpi = image.HorizontalResolution > 1 ? image.HorizontalResolution : 96;
                        using (var bitmap = new Bitmap(image)) bitmap.Save(jpeg, ImageFormat.Jpeg);
                    }
                    string content = $"q {w * 72 / dpi:0.##} 0 0 {h * 72 / dpi:0.##} 0 0 cm /Im Do Q";
                    Begin(); Write($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {w * 72 / dpi:0.##} {h * 72 / dpi:0.##}] /Resources << /XObject << /Im {5 + 3 * i} 0 R >> >> /Contents {4 + 3 * i} 0 R >>\nendobj\n");
                    Begin(); Write($"<< /Length {content.Length} >>\nstream\n{content}\nendstream\nendobj\n");
                    Begin(); Write($"<< /Type /XObject /Subtype /Image /Width {w} /Height {h} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpeg.Length} >>\nstream\n");
                    jpeg.WriteTo(pdf);
                    Write("\nendstream\nendobj\n");
                }
                long xref = pdf.Position;
                Write($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
                Write($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            }
        }
    }

    public static class Program
    {
        public static readonly IList<IExporter> Exporters = new List<IExporter> { new PdfFileType() };

        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                var connector = new ExportConnector();
                if (args.Length == 1 && args[0] == "info")
                {
                    Console.WriteLine($"Id: {connector.Id}\nName: {connector.Name}\nDescription: {connector.Description}\nMultiPage: {connector.IsSupported(ReleaseMode.MultiPage)}");
                    foreach (var info in connector.ProductInfos(new Dictionary<string, string[]>()))
                        Console.WriteLine($"{info.Key}: {string.Join(" | ", info.Value)}");
                }
                else if (args.Length >= 3 && args[0] == "setup")
                {
                    var job = new Job { Name = args[2], IndexFields = args.Skip(3).Select(l => new IndexField { Label = l }).ToArray() };
                    Setup(connector, args[1], job);
                }
                else if (args.Length == 4 && args[0] == "export")
                {
                    var batch = new FolderBatch(args[3]);
                    var labels = Enumerable.Range(0, batch.DocumentCount).Select(batch.GetDocument)
                        .SelectMany(d => Enumerable.Range(0, d.IndexDataCount).Select(d.GetIndexDataLabel)).Distinct();
                    Export(connector, args[1], new Job { Name = args[2], IndexFields = labels.Select(l => new IndexField { Label = l }).ToArray() }, batch);
                }
                else
                {
                    Console.Error.WriteLine("Usage: Example.exe setup <settings file> <job name> <index field labels...>\n" +
                                            "       Example.exe export <settings file> <job name> <batch folder>\n       Example.exe info");
                    return 2;
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        static void Load(ExportConnector connector, string settingsFile)
        {
            using (Stream input = File.Exists(settingsFile) ? (Stream)File.OpenRead(settingsFile) : new MemoryStream())
                connector.DeserializeSettings(input);
        }

        public static void Setup(ExportConnector connector, string settingsFile, Job job)
        {
            Load(connector, settingsFile);
            connector.Setup(Exporters, job, new Dictionary<string, string>(), new Licence());
            using (var output = File.Create(settingsFile))
                connector.SerializeSettings(output);
        }

        public static void Export(ExportConnector connector, string settingsFile, Job job, IBatch batch)
        {
            Load(connector, settingsFile);
            connector.CustomizeSettings(Exporters, job, new Licence());
            var result = ReleaseResult.Failed;
            object release = null;
            try
            {
                release = connector.StartRelease(Exporters, job.IndexFields, new Dictionary<string, string>(), new Licence());
                object handle = connector.StartBatch(batch);
                for (int i = 0; i < batch.DocumentCount; i++)
                    connector.Release(batch.GetDocument(i));
                result = ReleaseResult.Succeeded;
                connector.EndBatch(batch, handle, result);
                Console.WriteLine($"Exported {batch.DocumentCount} document(s) of batch {batch.Name}.");
            }
            finally
            {
                connector.EndRelease(release, result);
            }
        }
    }
}

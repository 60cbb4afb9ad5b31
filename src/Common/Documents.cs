using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
    /// <summary>
    /// A file type of the setup dialog's list: an exporter that converts documents, set up for the job.
    /// </summary>
    public class FileType
    {
        readonly IExporter m_Exporter;
        readonly IJob m_Job;
        readonly IDictionary<string, string> m_ReleaseData;

        public FileType(IExporter exporter, IJob job, IDictionary<string, string> releaseData)
        {
            m_Exporter = exporter;
            m_Job = job;
            m_ReleaseData = releaseData;
        }
        public Guid Id => m_Exporter.Id;
        public string DefaultExtension => ((IDocumentOutputConverter)m_Exporter).DefaultExtension;
        public bool IsCustomizable => m_Exporter.IsCustomizable;
        public void Setup() => m_Exporter.Setup(m_Job, m_ReleaseData);
        public override string ToString() => m_Exporter.Name;
    }

    /// <summary>
    /// The host's document, where a null index value reads as an empty string; a label the document
    /// doesn't have still reads as null.
    /// </summary>
    public class NoNullFieldDocument : IDocument
    {
        readonly IDocument m_Document;

        public NoNullFieldDocument(IDocument document) { m_Document = document; }
        public int Number => m_Document.Number;
        public int PageCount => m_Document.PageCount;
        public virtual IPage GetPage(int index) => m_Document.GetPage(index);
        public int IndexDataCount => m_Document.IndexDataCount;
        public string GetIndexDataLabel(int index) => m_Document.GetIndexDataLabel(index);
        public string GetIndexDataValue(int index) => m_Document.GetIndexDataValue(index) ?? string.Empty;
        public string GetIndexDataValue(string label)
        {
            string value = m_Document.GetIndexDataValue(label);
            if (value != null) return value;
            for (int i = 0; i < IndexDataCount; i++)
                if (GetIndexDataLabel(i) == label) return string.Empty;
            return null;
        }
    }

    /// <summary>
    /// The document whose page images carry a demonstration stamp in their middle.
    /// </summary>
    public class StampedDocument : NoNullFieldDocument
    {
        public StampedDocument(IDocument document) : base(document) { }
        public override IPage GetPage(int index) => new StampedPage(base.GetPage(index));

        class StampedPage : IPage
        {
            readonly IPage m_Page;
            public StampedPage(IPage page) { m_Page = page; }

            /// <summary>A 24-bit copy of the page (indexed images can't be drawn on) with the stamp.</summary>
            public Image GetImage()
            {
                using (Image image = m_Page.GetImage())
                {
                    var bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
                    if (image.HorizontalResolution > 0 && image.VerticalResolution > 0) bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, image.Width / 14), FontStyle.Bold, GraphicsUnit.Pixel))
                    using (var brush = new SolidBrush(Color.FromArgb(160, Color.Red)))
                    using (var pen = new Pen(brush, Math.Max(2, font.Size / 8)))
                    {
                        g.DrawImage(image, 0, 0, image.Width, image.Height);
                        const string stamp = "DEMONSTRATION";
                        SizeF size = g.MeasureString(stamp, font);
                        var box = new RectangleF((image.Width - size.Width) / 2, (image.Height - size.Height) / 2, size.Width, size.Height);
                        g.DrawString(stamp, font, brush, box.Location);
                        g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                    }
                    return bitmap;
                }
            }
        }
    }
}

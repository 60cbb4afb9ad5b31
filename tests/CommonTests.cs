using System;
using System.Collections.Generic;
using System.Drawing;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 5, 7, 8, 9), Now = new DateTime(2025, 12, 31, 23, 59, 58);

        static string Evaluate(string pattern) =>
            EvaluateFileName.Instance.Evaluate(pattern, "Batch001", Start, 42, 7, Now, new List<string> { "A", "B" });

        [Theory]
        [InlineData(@"<BatchName>""/""<DocNumberWithZero[8]><FileTypeExtension>", "Batch001/00000042")]
        [InlineData("<BatchDate><BatchTime>", "20240305070809")]
        [InlineData("<Date>_<Time>", null)]
        [InlineData(@"<Date>""_""<Time>", "20251231_235958")]
        [InlineData("<DocNumber><DocNumberWithZero[1]><DocNumberWithZero[3]>", "4242042")]
        [InlineData(@"<PageCount>"" pages""", "7 pages")]
        [InlineData("<IndexField[2]><IndexField[1]>", "BA")]
        [InlineData(@"""a<b>c""", "a<b>c")]
        [InlineData("<Unknown>", null)]
        [InlineData("<DocNumberWithZero>", null)]
        [InlineData("<BatchName[2]>", null)]
        [InlineData("<IndexField[3]>", null)]
        [InlineData("<BatchName", null)]
        [InlineData(@"<BatchName>""/", null)]
        [InlineData("<FileTypeExtension>", null)]
        public void Evaluate_GivesNameOrThrows(string pattern, string expected)
        {
            if (expected == null) Assert.ThrowsAny<Exception>(() => Evaluate(pattern));
            else Assert.Equal(expected, Evaluate(pattern));
        }

        [Theory]
        [InlineData(@"<BatchName>""/""<DocNumberWithZero[8]><FileTypeExtension>", @"<Batch name>""/""<Document number with zeros[8]><File type extension>")]
        [InlineData(@"<IndexField[2]>""<BatchName>""<Date>", @"<Index field[2]>""<BatchName>""<Date>")]
        [InlineData(@"<Other>""x", @"<Other>""x")]
        public void LocalizeAndNormalize_RoundTrip(string pattern, string shown)
        {
            Assert.Equal(shown, EvaluateFileName.Instance.Localize(pattern));
            Assert.Equal(pattern, EvaluateFileName.Instance.Normalize(shown));
        }

        [Theory]
        [InlineData("20240305", "YYYYMMDD", true)]
        [InlineData(" 05.03.24 ", "DD.MM.YY", true)]
        [InlineData("2024-03-05", "YYYYMMDD", false)]
        [InlineData("20241305", "YYYYMMDD", false)]
        public void DateFormat_Parse(string value, string format, bool valid)
        {
            if (valid) Assert.Equal(new DateTime(2024, 3, 5), EvaluateDateFormat.Instance.Parse(value, format));
            else Assert.Throws<FormatException>(() => EvaluateDateFormat.Instance.Parse(value, format));
        }

        [Fact]
        public void NoNullFieldDocument_NullValueIsEmptyMissingLabelIsNull()
        {
            var document = new NoNullFieldDocument(new Document());
            Assert.Equal(string.Empty, document.GetIndexDataValue(0));
            Assert.Equal(string.Empty, document.GetIndexDataValue("Empty"));
            Assert.Equal("v", document.GetIndexDataValue("Full"));
            Assert.Null(document.GetIndexDataValue("Missing"));
        }

        [Fact]
        public void StampedDocument_ChangesPixels()
        {
            using (var plain = (Bitmap)new Document().GetPage(0).GetImage())
            using (var stamped = (Bitmap)new StampedDocument(new Document()).GetPage(0).GetImage())
            {
                Assert.Equal(plain.Size, stamped.Size);
                int changed = 0;
                for (int y = 0; y < plain.Height; y += 2)
                    for (int x = 0; x < plain.Width; x += 2)
                        if (plain.GetPixel(x, y).ToArgb() != stamped.GetPixel(x, y).ToArgb()) changed++;
                Assert.True(changed > 100, $"{changed} pixels changed");
            }
        }

        /// <summary>One white page; index field Empty has a null value, Full has "v".</summary>
        class Document : IDocument, IPage
        {
            static readonly string[] Labels = { "Empty", "Full" }, Values = { null, "v" };
            public int Number => 1;
            public int PageCount => 1;
            public IPage GetPage(int index) => this;
            public int IndexDataCount => Labels.Length;
            public string GetIndexDataLabel(int index) => Labels[index];
            public string GetIndexDataValue(int index) => Values[index];
            public string GetIndexDataValue(string label) => Array.IndexOf(Labels, label) is int i && i >= 0 ? Values[i] : null;
            public Image GetImage()
            {
                var bitmap = new Bitmap(400, 300);
                using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                return bitmap;
            }
        }
    }
}

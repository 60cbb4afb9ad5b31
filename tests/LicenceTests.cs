using System;
using CB_Box_3._3;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;

namespace Tests
{
    public class LicenceTests : ServerTest
    {
        class Doc : IDocument
        {
            public int Number { get; set; }
            public int PageCount { get; set; }
            public IPage GetPage(int index) => null;
            public int IndexDataCount => 0;
            public string GetIndexDataLabel(int index) => null;
            public string GetIndexDataValue(int index) => null;
            public string GetIndexDataValue(string label) => null;
        }

        class Batch : IBatch
        {
            readonly int m_Pages;
            public Batch(int documents, int pagesPerDocument) { DocumentCount = documents; m_Pages = pagesPerDocument; }
            public string Name => "Batch001";
            public int DocumentCount { get; }
            public IDocument GetDocument(int index) => new Doc { Number = index + 1, PageCount = m_Pages };
        }

        static ExportConnector NewConnector()
        {
            ExportConnectorSettings.CreateInstance("Box", "SN", 1);
            return new ExportConnector();
        }

        [Fact]
        public void FreshConnectorIsNotActivated()
        {
            NewConnector();
            Assert.False(ExportConnectorSettings.Instance.IsActivated);
            Assert.False(ExportConnectorSettings.Instance.IsExpiring);
            Assert.False(ExportConnectorSettings.Instance.CheckActivated());
        }

        [Theory]
        [InlineData(11, 1)]
        [InlineData(1, 101)]
        public void DemonstrationLimitsRejectBatch(int documents, int pages)
        {
            var ex = Assert.Throws<Exception>(() => NewConnector().StartBatch(new Batch(documents, pages)));
            Assert.Contains("demonstration mode, only batches containing up to 10 documents or a total of 100 images", ex.Message);
            Assert.Contains("'Activate...'", ex.Message);
        }

        [Fact]
        public void DemonstrationLimitsPassTenDocumentsWithHundredPages()
        {
            var connector = NewConnector();
            // A stored code would make StartBatch ask for confirmation.
            Assert.Equal("", ExportConnectorSettings.Instance.ActivationCode);
            Assert.Null(connector.StartBatch(new Batch(10, 10)));
        }

        [Fact]
        public void StandInRefusesActivation()
        {
            NewConnector();
            var answer = ActivationDialog.Request("CODE-1234");
            Assert.False(answer.Activated);
            Assert.Equal("This activation code is not valid.", answer.Message);
            Assert.False(ExportConnectorSettings.Instance.CheckActivated());
            Assert.False(ExportConnectorSettings.Instance.IsActivated);
            Environment.SetEnvironmentVariable("CB_ACTIVATION_URL", null);
            Assert.Throws<Exception>(() => ActivationDialog.Request("CODE-1234"));
        }
    }
}

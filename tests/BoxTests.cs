using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CB_Box.Box;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>BoxConnector against the stand-in server.</summary>
    public sealed class BoxTests : ServerTest
    {
        BoxConnector Connect()
        {
            StoreTokens();
            var box = new BoxConnector();
            box.Open(string.Empty, m_Job, m_Settings, false);
            return box;
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Equal("Invalid user credentials", Assert.ThrowsAny<Exception>(() => BoxConnector.SignIn(Login, "wrong", 10)).Message);
        }

        [Fact]
        public void WithoutTokensNonInteractiveOpenThrows()
        {
            Assert.Contains("export setup dialog", Assert.Throws<Exception>(() => new BoxConnector().Open(string.Empty, m_Job, m_Settings, false)).Message);
            Assert.False(m_Settings.Connected);
        }

        [Fact]
        public void StoredTokensConnect()
        {
            var box = Connect();
            Assert.True(box.Connected && m_Settings.Connected);
            Assert.Equal("0", box.MainFolder.Id);
            Assert.Equal("All Files", box.MainFolder.Path);
            // Open used the refresh token once and stored the new pair, which connects again.
            box.Open(string.Empty, m_Job, m_Settings, false);
            Assert.True(box.Connected);
            box.Close();
            box.Close();
            Assert.False(box.Connected);
        }

        [Fact]
        public void UploadCreatesFoldersDescriptionAndMetadata()
        {
            var box = Connect();
            Assert.Equal("Invoice", box.GetTemplates().Single().ToString());
            Assert.Empty(box.GetIndexFields("Unknown"));
            Assert.Equal(new[] { "Vendor (string)", "Invoice Date (date)", "Amount (float)" }, box.GetIndexFields("Invoice").Select(f => f.ToString()));
            string local = Path.Combine(m_Data, "local.pdf"), dest = "All Files/Scans/Batch001/Doc_1.pdf";
            File.WriteAllText(local, "%PDF-1.4 test");
            var fields = new Dictionary<string, string> { ["vendor"] = "ACME", ["invoiceDate"] = "20260131", ["amount"] = "12.5" };
            box.UploadFile(local, dest, "application/pdf", "First invoice", fields, "YYYYMMDD");
            Assert.Contains("same name", Assert.ThrowsAny<Exception>(() => box.UploadFile(local, dest, "application/pdf", "", fields, "YYYYMMDD")).Message);

            Folder scans = Assert.Single(box.GetFolders(box.MainFolder));
            Assert.Equal("All Files/Scans", scans.Path);
            Assert.Equal("All Files/Scans/Batch001", Assert.Single(box.GetFolders(scans)).Path);

            JProperty file = Items.Properties().Single(p => (string)p.Value["path"] == dest);
            Assert.Equal("First invoice", (string)file.Value["description"]);
            JToken metadata = file.Value["metadata"]["invoice"];
            Assert.Equal("ACME", (string)metadata["vendor"]);
            Assert.Equal("2026-01-31T00:00:00Z", (string)metadata["invoiceDate"]);
            Assert.Equal(JTokenType.Float, metadata["amount"].Type);
            Assert.Equal(12.5, (double)metadata["amount"]);
            Assert.Equal("%PDF-1.4 test", File.ReadAllText(Path.Combine(m_Data, "files", file.Name)));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CB_Box_3._3;
using GALRANIA.Common;
using Kofax.Eclipse.Base;
using Xunit;

namespace Tests;

public class ConnectorTests
{
    static byte[] Save(ExportConnector connector)
    {
        var output = new MemoryStream();
        connector.SerializeSettings(output);
        return output.ToArray();
    }

    static byte[] Load(byte[] input)
    {
        var connector = new ExportConnector();
        connector.DeserializeSettings(new MemoryStream(input));
        return Save(connector);
    }

    /// <summary>A settings stream of the given version, in the layout BoxSettings reads; mapping is key, value, ...</summary>
    internal static byte[] Settings(int version, Guid fileType, string folder, string template, params string[] mapping)
    {
        var stream = new MemoryStream();
        using (var w = new Serializer(stream))
        {
            w.Write(version); w.Write(0); w.Write(45); w.Write(true); w.Write(fileType);
            w.Write(folder); w.Write(@"<BatchName>""/""<DocNumberWithZero[8]>"); w.Write("Customer"); w.Write(template);
            w.Write(mapping.Length / 2);
            foreach (string text in mapping)
                w.Write(text);
            w.Write("YYYYMMDD");
        }
        return stream.ToArray();
    }

    [Fact]
    public void SettingsKeepEveryFieldAndFallBackToDefaults()
    {
        var fileType = new Guid("{0F3A47D5-8F1E-4C52-9F0B-1A2B3C4D5E6F}");
        byte[] saved = Settings(0, fileType, "All Files/Scans", "Invoice", "amount", "Amount", "date", "");
        Assert.Equal(saved, Load(saved));

        byte[] defaults = Load(new byte[0]);
        using (var r = new Deserializer(new MemoryStream(defaults)))
        {
            Assert.Equal(0, r.ReadInt32());
            Assert.Equal(0, r.ReadInt32());
            Assert.Equal(30, r.ReadInt32());
            Assert.False(r.ReadBoolean());
            Assert.Equal(new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}"), r.ReadGuid());
            Assert.Equal("", r.ReadString());
            Assert.Equal(@"<BatchName>""/""<DocNumberWithZero[8]><FileTypeExtension>", r.ReadString());
            r.ReadString(); r.ReadString();
            Assert.Equal(0, r.ReadInt32());
            Assert.Equal("YYYYMMDD", r.ReadString());
        }
        // Short, corrupt (repeated mapping key) and unknown-version streams all give the defaults.
        Assert.Equal(defaults, Load(saved.Take(saved.Length - 3).ToArray()));
        Assert.Equal(defaults, Load(Settings(0, fileType, "All Files/Scans", "Invoice", "amount", "Amount", "amount", "")));
        Assert.Equal(defaults, Load(Settings(1, fileType, "All Files/Scans", "Invoice")));
    }

    [Fact]
    public void IdentityComesFromTheAssembly()
    {
        var connector = new ExportConnector();
        var guid = (System.Runtime.InteropServices.GuidAttribute)Attribute.GetCustomAttribute(typeof(ExportConnector).Assembly, typeof(System.Runtime.InteropServices.GuidAttribute));
        Assert.Equal(new Guid(guid.Value), connector.Id);
        Assert.Equal("Box", connector.Name);
        Assert.True(connector.IsSupported(ReleaseMode.MultiPage));
        Assert.False(connector.IsSupported(ReleaseMode.SinglePage));
        string[] id = connector.ProductInfos(new Dictionary<string, string[]>())["GALRANIA.Id"];
        Assert.Equal(new[] { connector.Id.ToString(), "Box", "Box", "3.3.0.0" }, new[] { id[1], id[2], id[3], id[4] });
        Assert.Throws<Exception>(() => connector.StartRelease(null, null, null));
        Assert.Throws<Exception>(() => connector.StartDocument(null));
    }
}

using System;
using System.IO;
using System.Text;

namespace GALRANIA.Common
{
    /// <summary>
    /// Writes settings as binary values over the host's stream, which stays open.
    /// </summary>
    public class Serializer : IDisposable
    {
        readonly BinaryWriter m_Writer;
        public Serializer(Stream output) { m_Writer = new BinaryWriter(output, Encoding.UTF8, true); }
        public void Write(int value) => m_Writer.Write(value);
        public void Write(bool value) => m_Writer.Write(value);
        public void Write(string value) => m_Writer.Write(value ?? string.Empty);
        public void Write(Guid value) => m_Writer.Write(value.ToByteArray());
        public void Dispose() => m_Writer.Dispose();
    }

    /// <summary>
    /// Reads what Serializer wrote; a short stream throws EndOfStreamException.
    /// </summary>
    public class Deserializer : IDisposable
    {
        readonly BinaryReader m_Reader;
        public Deserializer(Stream input) { m_Reader = new BinaryReader(input, Encoding.UTF8, true); }
        public int ReadInt32() => m_Reader.ReadInt32();
        public bool ReadBoolean() => m_Reader.ReadBoolean();
        public string ReadString() => m_Reader.ReadString();
        public Guid ReadGuid()
        {
            byte[] bytes = m_Reader.ReadBytes(16);
            if (bytes.Length != 16) throw new EndOfStreamException();
            return new Guid(bytes);
        }
        public void Dispose() => m_Reader.Dispose();
    }
}

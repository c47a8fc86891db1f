using System;
using System.IO;
using System.Text;

namespace CB.Common
{
    /// <summary>
    /// Writes settings to the host's stream, which stays open when this is disposed.
    /// </summary>
    public sealed class Serializer : IDisposable
    {
        private readonly BinaryWriter m_Writer;

        public Serializer(Stream output)
        {
            m_Writer = new BinaryWriter(output, Encoding.UTF8, true);
        }

        public void Write(int value)
        {
            m_Writer.Write(value);
        }

        public void Write(string value)
        {
            m_Writer.Write(value);
        }

        public void Write(Guid value)
        {
            m_Writer.Write(value.ToByteArray());
        }

        public void Write(bool value)
        {
            m_Writer.Write(value);
        }

        public void Dispose()
        {
            m_Writer.Dispose();
        }
    }

    /// <summary>
    /// Reads what Serializer wrote; a short or foreign stream throws. The host's stream stays open
    /// when this is disposed.
    /// </summary>
    public sealed class Deserializer : IDisposable
    {
        private readonly BinaryReader m_Reader;

        public Deserializer(Stream input)
        {
            m_Reader = new BinaryReader(input, Encoding.UTF8, true);
        }

        public int ReadInt32()
        {
            return m_Reader.ReadInt32();
        }

        public string ReadString()
        {
            return m_Reader.ReadString();
        }

        public Guid ReadGuid()
        {
            return new Guid(m_Reader.ReadBytes(16));
        }

        public bool ReadBoolean()
        {
            return m_Reader.ReadBoolean();
        }

        public void Dispose()
        {
            m_Reader.Dispose();
        }
    }
}

using System.Collections.Generic;
using System.IO;

namespace GameEngine.NetWork.TCP
{
    /// <summary>
    /// Reused memory stream for reading a received shell RPC: bytes are copied in, then read back
    /// as little-endian values.
    /// </summary>
    public class CSReadStream
    {
        private static Stack<CSReadStream> ms_stackStream = new Stack<CSReadStream>();

        private MemoryStream m_stream = new MemoryStream();
        private BinaryReader m_reader;

        private CSReadStream()
        {
            m_reader = new BinaryReader(m_stream);
        }

        /// <summary>
        /// An empty stream from the pool.
        /// </summary>
        public static CSReadStream Pop()
        {
            lock (ms_stackStream)
            {
                if (ms_stackStream.Count > 0)
                {
                    return ms_stackStream.Pop();
                }
            }
            return new CSReadStream();
        }

        /// <summary>
        /// Empties the stream and returns it to the pool.
        /// </summary>
        public static void Push(CSReadStream stream)
        {
            stream.m_stream.SetLength(0);
            stream.m_stream.Position = 0;
            lock (ms_stackStream)
            {
                ms_stackStream.Push(stream);
            }
        }

        /// <summary>
        /// Writes bytes at the current position.
        /// </summary>
        public void WriteToMemory(byte[] buffer, int offset, int count)
        {
            m_stream.Write(buffer, offset, count);
        }

        public void SetStreamPosition(long position)
        {
            m_stream.Position = position;
        }

        public ushort ReadUShort()
        {
            return m_reader.ReadUInt16();
        }

        /// <summary>
        /// Throws when fewer than count bytes are left.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            byte[] bytes = m_reader.ReadBytes(count);
            if (bytes.Length != count)
            {
                throw new EndOfStreamException();
            }
            return bytes;
        }
    }
}

using System;
using System.IO;

namespace MSBurningEngine
{
    /// <summary>
    /// CRC-32 (the zip polynomial) of one file read in chunks: Begin opens it, each Next reads one
    /// chunk and returns 0 with the chunk's byte count, Final closes it and gives the sum.
    /// </summary>
    class CRC32Sum
    {
        public const int MAX_BUFFER_SIZE = 1024 * 1024;
        /// <summary>Files opened by Begin in this process, for the verifier's log.</summary>
        public static int nReadFileCount = 0;

        private static uint[] m_Table;
        private FileStream m_Stream;
        private byte[] m_Buffer;
        private uint m_Crc;

        public CRC32Sum()
        {
            if (m_Table == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
                    }
                    table[n] = c;
                }
                m_Table = table;
            }
        }

        /// <summary>
        /// Returns 0 and the file's size, or 1 when it cannot be opened (Next then fails too).
        /// </summary>
        public ulong CRC32Begin(string szFilename, ref ulong ulTotalSize)
        {
            m_Crc = 0xFFFFFFFF;
            try
            {
                m_Stream = new FileStream(szFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                ulTotalSize = (ulong)m_Stream.Length;
                nReadFileCount++;
                return 0;
            }
            catch (Exception)
            {
                m_Stream = null;
                ulTotalSize = 0;
                return 1;
            }
        }

        /// <summary>
        /// Returns 0 when at least one byte was read, ulHandledSize being the count; 1 at the end of
        /// the file or on a read error, so a caller waiting for more bytes stops.
        /// </summary>
        public ulong CRC32Next(ref ulong ulHandledSize)
        {
            ulHandledSize = 0;
            if (m_Stream == null)
            {
                return 1;
            }
            if (m_Buffer == null)
            {
                m_Buffer = new byte[MAX_BUFFER_SIZE];
            }
            int nRead;
            try
            {
                nRead = m_Stream.Read(m_Buffer, 0, MAX_BUFFER_SIZE);
            }
            catch (Exception)
            {
                return 1;
            }
            if (nRead <= 0)
            {
                return 1;
            }
            uint crc = m_Crc;
            for (int i = 0; i < nRead; i++)
            {
                crc = m_Table[(crc ^ m_Buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            m_Crc = crc;
            ulHandledSize = (ulong)nRead;
            return 0;
        }

        public ulong CRC32Final()
        {
            if (m_Stream != null)
            {
                m_Stream.Close();
                m_Stream = null;
            }
            return (ulong)(m_Crc ^ 0xFFFFFFFF);
        }

        public bool GetFileSize(string szFilename, ref ulong ulSize)
        {
            // Measured on the opened file, which gives the size of the file a link points to.
            try
            {
                using (FileStream fs = new FileStream(szFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    ulSize = (ulong)fs.Length;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

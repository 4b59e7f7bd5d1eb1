using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MSBurningEngine
{
    /// <summary>
    /// A source file handed to the file system image as a COM stream (read only). The file is
    /// opened at the first read, so queuing many files holds no handles until the image is written,
    /// and it is not locked: others may still write it (the verification then finds it changed).
    /// </summary>
    class FileDataStream : IMAPI2FS.FsiStream
    {
        private string m_szPath;
        private Stream m_Stream;

        public FileDataStream(string szPath)
        {
            m_szPath = szPath;
        }

        private Stream Data
        {
            get
            {
                if (m_Stream == null)
                {
                    m_Stream = new FileStream(m_szPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                }
                return m_Stream;
            }
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int nTotal = 0;
            // A COM reader expects a full buffer except at the end, so keep reading until cb bytes.
            while (nTotal < cb)
            {
                int n = Data.Read(pv, nTotal, cb - nTotal);
                if (n <= 0)
                {
                    break;
                }
                nTotal += n;
            }
            if (pcbRead != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcbRead, nTotal);
            }
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            throw new COMException("read only", unchecked((int)0x80030005));
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long pos = Data.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
            {
                Marshal.WriteInt64(plibNewPosition, pos);
            }
        }

        public void SetSize(long libNewSize)
        {
            throw new COMException("read only", unchecked((int)0x80030005));
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            byte[] buffer = new byte[64 * 1024];
            long nDone = 0;
            while (nDone < cb)
            {
                int n = Data.Read(buffer, 0, (int)Math.Min(buffer.Length, cb - nDone));
                if (n <= 0)
                {
                    break;
                }
                pstm.Write(n == buffer.Length ? buffer : SubArray(buffer, n), n, IntPtr.Zero);
                nDone += n;
            }
            if (pcbRead != IntPtr.Zero)
            {
                Marshal.WriteInt64(pcbRead, nDone);
            }
            if (pcbWritten != IntPtr.Zero)
            {
                Marshal.WriteInt64(pcbWritten, nDone);
            }
        }

        private static byte[] SubArray(byte[] buffer, int n)
        {
            byte[] part = new byte[n];
            Array.Copy(buffer, part, n);
            return part;
        }

        public void Commit(int grfCommitFlags)
        {
        }

        public void Revert()
        {
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            FileInfo fi = new FileInfo(m_szPath);
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
            pstatstg.type = 2; // STGTY_STREAM
            pstatstg.cbSize = fi.Length;
            pstatstg.grfMode = 0; // STGM_READ
            // STATFLAG_NONAME (1) asks for no name.
            if ((grfStatFlag & 1) == 0)
            {
                pstatstg.pwcsName = fi.Name;
            }
        }

        public void Clone(out IStream ppstm)
        {
            ppstm = new FileDataStream(m_szPath);
        }

        /// <summary>
        /// Closes the file, if it was opened; a later read opens it again.
        /// </summary>
        public void Close()
        {
            if (m_Stream != null)
            {
                m_Stream.Close();
                m_Stream = null;
            }
        }
    }
}

/*
 * Bundles one CRC32Sum and one ListDisk so VerificationProcedure can checksum files and list
 * folders through a single object, and compares two checksum lists as multisets. The CRC32
 * wrappers must run Begin, then Next until the file is read, then Final, all on the same instance,
 * because the running checksum lives in its one crc32sum field; ComputeCRC32 drives that sequence
 * and treats a 0 from Next as success.
 */
using System;
namespace MSBurningEngine
{
    class CVerify
    {
        private CRC32Sum crc32sum;
        public ListDisk listdisk;

        public CVerify()
        {
            crc32sum = new CRC32Sum();
            listdisk = new ListDisk();
        }

        public UInt64 CRC32FileBegin(string szFilename, ref UInt64 ulTotalSize)
        {
            return crc32sum.CRC32Begin(szFilename, ref ulTotalSize);
        }

        public UInt64 CRC32FileNext(ref UInt64 ulHandledSize)
        {
            return crc32sum.CRC32Next(ref ulHandledSize);
        }

        public UInt64 CRC32FileFinal()
        {
            return crc32sum.CRC32Final();
        }

        public bool GetFileSize(string szFilename, ref UInt64 ulSize)
        {
            return crc32sum.GetFileSize(szFilename, ref ulSize);
        }

        public bool QualifyPath(ref string str)
        {
            return listdisk.QualifyPath(ref str);
        }

        private int GetCRC32BufferLen()
        {
            return CRC32Sum.MAX_BUFFER_SIZE;
        }

        public bool EnumAllFiles(ref string sourceDirectory, ref System.Collections.Specialized.StringCollection files, int mode)
        {
            return listdisk.EnumAllFiles(ref sourceDirectory, ref files, mode);
        }
        /// <summary>
        /// Returns va.Count when every value in va pairs with its own value in vb, the index of the
        /// first that does not, -1 for different counts, and -2 on an exception. Each value of vb
        /// pairs once, so {1,1} does not match {1,2}.
        /// </summary>
        public int IsMatch2(ref System.Collections.Generic.List<ulong> va, ref System.Collections.Generic.List<ulong> vb)
        {
            try
            {
                if (va.Count != vb.Count)
                    return -1;

                // Marks which vb entries are already taken, so each value in vb can pair with only
                // one value in va.
                bool[] paired = new bool[vb.Count];
                for (int j = 0; j < va.Count; j++)
                {
                    for (int i = 0; i < vb.Count; i++)
                    {
                        ulong a = va[j];
                        ulong b = vb[i];
                        // Trace for va {5,7} and vb {7,5}: 5 skips i=0 and pairs with i=1, then 7
                        // pairs with i=0, and the method returns 2, so order does not matter.
                        if (a == b && !paired[i])
                        {
                            paired[i] = true;
                            break;
                        }
                        else if (i == vb.Count - 1)
                        {
                            // Reached only when the final vb slot fails too, so va[j] has no
                            // unpaired equal and j becomes the result.
                            return j;
                        }
                    }
                }
                return va.Count;
            }
            catch (Exception e)
            {
                VerificationProcedure.LogMessage("CVerify.IsMatch2", e.Message);
                return -2;
            }
        }
      

    }
}

// Stand-in for the IMAPI2 disc master (ProgID IMAPI2.MsftDiscMaster2): lists the drives of IMAPI2_STUB_DRIVES.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IMAPI2Stub
{
    [ProgId("IMAPI2.MsftDiscMaster2")]
    [ComVisible(true)]
    public class MsftDiscMaster2 : IMAPI2.Interop.IDiscMaster2
    {
        private readonly List<StubDrive> m_Drives = StubDrive.All();

        public IEnumerator GetEnumerator()
        {
            List<string> ids = new List<string>();
            foreach (StubDrive drive in m_Drives)
            {
                ids.Add(drive.UniqueId);
            }
            return ids.GetEnumerator();
        }

        public string this[int index]
        {
            get { return m_Drives[index].UniqueId; }
        }

        public int Count
        {
            get { return m_Drives.Count; }
        }

        public bool IsSupportedEnvironment
        {
            get { return m_Drives.Count > 0; }
        }
    }
}

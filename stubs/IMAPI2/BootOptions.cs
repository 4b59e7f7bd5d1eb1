// Stand-in for the IMAPI2FS boot options (ProgID IMAPI2FS.BootOptions): the El Torito boot image of an image.
using System;
using System.Runtime.InteropServices;

namespace IMAPI2Stub
{
    /// <summary>
    /// Holds the boot image; as with the Windows defaults it boots without emulation.
    /// </summary>
    [ProgId("IMAPI2FS.BootOptions")]
    [ComVisible(true)]
    public class BootOptions : IMAPI2FS.BootOptions
    {
        public IMAPI2FS.FsiStream BootImage;

        public void AssignBootImage(IMAPI2FS.FsiStream newVal)
        {
            BootImage = newVal;
        }
    }
}

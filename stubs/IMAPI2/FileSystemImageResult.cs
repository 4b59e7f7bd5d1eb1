// Stand-in for the IMAPI2FS image result: the finished ISO image as a COM stream.
using System;
using System.Runtime.InteropServices;

namespace IMAPI2Stub
{
    [ComVisible(true)]
    public class FileSystemImageResult : IMAPI2FS.FileSystemImageResult
    {
        private readonly IMAPI2FS.FsiStream m_Image;

        public FileSystemImageResult(IMAPI2FS.FsiStream image)
        {
            m_Image = image;
        }

        public IMAPI2FS.FsiStream ImageStream
        {
            get { return m_Image; }
        }
    }
}

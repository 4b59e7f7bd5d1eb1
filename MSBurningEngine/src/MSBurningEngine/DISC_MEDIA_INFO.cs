namespace MSBurningEngine
{
    /// <summary>
    /// The disc in a drive as BM_GetDiscInfo fills it. nDiscType uses the kernel's DISC_TYPE
    /// numbers: 0 unknown, 1 CD, 2 DVD, 3 DVD DL, 4 HD DVD, 5 BD, 10 not supported (DVD-R DL).
    /// Sizes are bytes.
    /// </summary>
    public class DISC_MEDIA_INFO
    {
        public bool bBlankDisc;
        public int nDiscType;
        public bool bBurnable;
        public long nTotalDiscSpace;
        public long nAvailableDiscSpace;

        public DISC_MEDIA_INFO()
        {
            bBlankDisc = false;
            nDiscType = 0;
            bBurnable = false;
            nTotalDiscSpace = 0;
            nAvailableDiscSpace = 0;
        }
    }
}

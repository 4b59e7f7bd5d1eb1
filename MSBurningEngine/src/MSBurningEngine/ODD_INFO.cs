namespace MSBurningEngine
{
    /// <summary>
    /// One optical drive as BM_GetODDInfo fills it.
    /// </summary>
    public class ODD_INFO
    {
        public string szDeviceName;
        public string szDescription;
        /// <summary>Drive letter with colon, for example "E:"; empty when the drive has none.</summary>
        public string szDriverLetter;
        public bool bBurnable;
        public ODD_ABILITY nODDType;

        public ODD_INFO()
        {
            szDeviceName = "";
            szDescription = "";
            szDriverLetter = "";
            bBurnable = false;
            nODDType = ODD_ABILITY.UNKNOWN;
        }
    }
}

namespace AlririoLib.ENUM
{
    /// <summary>
    /// Drivers and applications (software disc) status, the LParam of the engine's
    /// SYSTEMINFO_MSG / WP_GET_SOFTWARE_DISC_INFORMATION reply (its CheckSWCDFiles codes).
    /// </summary>
    public enum SWCD_STATUS
    {
        SWCD_MISSING = 4,       //no application files to burn
        SWCD_IMPMPLETED = 5     //the ini lists more entries than there are files
    }
}

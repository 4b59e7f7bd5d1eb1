namespace AlririoLib.ENUM
{
    /// <summary>
    /// wParam sent with SYSTEMINFO_MSG before a factory-default backup.
    /// </summary>
    public enum CHECK_RESTORE_DISC_STATUS
    {
        CHECK_DISC_STATUS = 60023   //WP_RECEIVE_HIDPART_INFO, 0 = hidden partition invalid
    }
}

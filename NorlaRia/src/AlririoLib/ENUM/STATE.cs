namespace AlririoLib.ENUM
{
    /// <summary>
    /// Screen states of the main window.
    /// </summary>
    public enum STATE
    {
        STATE_BACKUP_DVD = 0,
        BACKUP_SELECT_ODD = 1,
        BURN_DISC_PROCESSING = 2,
        STATE_RESTORE_DVD = 3,
        STATE_RESTORE_EXTRACT = 4,
        STATE_SETTINGS = 5,
        STATE_WINRE_FUNC = 6
    }
}

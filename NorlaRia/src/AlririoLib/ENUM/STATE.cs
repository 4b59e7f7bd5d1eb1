namespace AlririoLib.ENUM
{
    /// <summary>
    /// Screen states of the main window. The older flow names (BACKUP ... SYSTEM_TESTING) carry the
    /// value of the state MainForm stores for that step, so both name sets test the same states.
    /// </summary>
    public enum STATE
    {
        STATE_BACKUP_DVD = 0,
        BACKUP_SELECT_ODD = 1,
        BURN_DISC_PROCESSING = 2,
        STATE_RESTORE_DVD = 3,
        STATE_RESTORE_EXTRACT = 4,
        STATE_SETTINGS = 5,
        STATE_WINRE_FUNC = 6,

        BACKUP = STATE_BACKUP_DVD,
        BACKUPTORAW = BACKUP_SELECT_ODD,
        SAVEHDAUDIO = BURN_DISC_PROCESSING,
        RESTORE = STATE_RESTORE_DVD,
        RESTORETOFD = STATE_RESTORE_EXTRACT,
        SETTINGS = STATE_SETTINGS,
        SYSTEM_TESTING = STATE_WINRE_FUNC
    }
}

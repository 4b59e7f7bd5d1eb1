namespace AlririoLib.ENUM
{
    /// <summary>
    /// LParam step codes of the UI's own WM_USER_UISELF / 70000 message.
    /// </summary>
    public enum FINISH_STATUS
    {
        BACKUP_2_SELECT_ODD = 0,    //drive selection, factory-default backup
        BACKUP_2_PROGRESSBAR = 2,   //burn progress, backup
        RESTORE_2_PROGRESSBAR = 3,  //burn progress, drivers and applications disc
        DIALOG_CANCEL = 5           //back to the Backup panel
    }
}

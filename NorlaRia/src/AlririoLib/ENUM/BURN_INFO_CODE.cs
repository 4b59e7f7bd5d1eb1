namespace AlririoLib.ENUM
{
    /// <summary>
    /// wParam codes of the burn flow. Codes sent with BURN_MSG or SYSTEMINFO_MSG carry the
    /// engine's eRyMsg wParam that does what the UI asks. Requests the
    /// engine has no handler for carry numbers outside every engine switch (60100 ...), which the
    /// engine answers with 0.
    /// </summary>
    public enum BURN_INFO_CODE
    {
        //BURN_MSG
        OPEN_BURNING_WIZARD = 60201,        //WP_BURN_FACTORY, lParam 1 = LP_BURN_FACTORY_FULL
        OPEN_RESTORE_WIZARD = 60202,        //WP_BURN_APPLICATION
        BURNED_DISC_NUMBER = 60208,         //WP_GET_BURNED_DISC_NUM
        BACKUP_HAS_TWOLAYER = 60210,        //WP_GET_BURN_FLOW_STATUS, 1 = LP_BURN_FLOW_FINISH
        SET_UISELF_UP = 60212,              //WP_BURN_CLEAR, the burn flow is over
        SET_BURNING_RESTART = 60216,        //WP_BURN_PREVIOUS_DISC, burn the failed disc again
        BACKUP_DVD_REMIND_TIMES = 60213,    //WP_DVD_NEED, discs of the opened set (packed: DVD count * 10 + DVD+R count when they differ)
        MOUNT_HIDE_PARTITION = 60215,       //WP_MOUNT_CONTROL, lParam 1 = LP_MOUNT, 0 unmounts (factory set)
        GET_PARTITION_NUMBER = 60101,       //no engine handler
        RESTORE_DVD_REMIND_TIMES = 60103,   //no engine handler
        SET_BURN_FLAG_MAJOR = 60104,        //no engine handler
        SET_USE_FORMAT = 60105,             //no engine handler
        SET_BURN_OPTICAL = 60106,           //no engine handler

        //SYSTEMINFO_MSG
        QUERY_AC_POWER = 60005,             //WP_SYSTEM_POWERSTATUS, 1 = AC, 0 = battery
        CHECK_EFI_PARTITION = 60107,        //no engine handler
        GET_HIDE_PARTITION = 60108          //no engine handler
    }
}

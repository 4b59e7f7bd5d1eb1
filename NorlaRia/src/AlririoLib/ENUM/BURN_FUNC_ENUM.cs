namespace AlririoLib.ENUM
{
    /// <summary>
    /// Start mode of the UI and the kind of disc set being burned. The spellings of one meaning
    /// share its value.
    /// </summary>
    public enum BURN_FUNC_ENUM
    {
        BASE_FUNC = 0,

        // "/BurnFD": open the factory-default disc burn as soon as the engine is found
        BURN_FD_FUNC = 1,
        SILENCE_BURN_IMME = BURN_FD_FUNC,

        // factory-default (recovery) disc set
        BURN_FUNC_RECOVERY = 2,
        BACKUP_WIZARD_START = BURN_FUNC_RECOVERY,
        BURN_BACKUP = BURN_FUNC_RECOVERY,
        BURN_FUNC_RECOVERY_BURN_TO_DISC = 3,

        // user backup disc set
        BURN_FUNC_MYBACKUP_UPDATE = 4,
        BURN_FUNC_MYBACKUP_REBURN = 5,
        BURN_FUNC_MYBACKUP_BURN = 6,

        // drivers and applications disc set
        BURN_FUNC_APPDRV = 7,
        RESTORE_WIZARD_START = BURN_FUNC_APPDRV
    }
}

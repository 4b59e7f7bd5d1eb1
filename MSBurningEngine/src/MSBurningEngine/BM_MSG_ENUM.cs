namespace MSBurningEngine
{
    /// <summary>
    /// The window message the engine posts to the kernel's window and its wParams; the numbers are
    /// the kernel's (BURN_MODULE_MSG and WP_DISC_* of eRyMsg) and must stay equal to them.
    /// </summary>
    public enum BM_MSG_ENUM
    {
        BURN_MODULE_MSG = 1530,

        WP_DISC_BURN_PROGRESS = 60401,
        WP_DISC_VERIFY_PROGRESS = 60402,
        WP_DISC_BURN_REMAINING_TIME = 60403,
        WP_DISC_BURN_ERROR = 60404,
        WP_DISC_VERIFY_ERROR = 60405,
        WP_DISC_BURN_MACHINE_FINISH = 60406
    }
}

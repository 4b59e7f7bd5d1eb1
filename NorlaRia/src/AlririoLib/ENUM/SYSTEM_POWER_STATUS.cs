namespace AlririoLib.ENUM
{
    /// <summary>
    /// uiParam of SPI_SETSCREENSAVEACTIVE: 0 deactivates the screen saver, 1 activates it.
    /// </summary>
    public enum SYSTEM_POWER_STATUS
    {
        SPMODE_NONE = 0
    }
}

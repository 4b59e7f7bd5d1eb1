namespace AlririoLib.ENUM
{
    /// <summary>
    /// uiAction values of SystemParametersInfo (Win32).
    /// </summary>
    public enum SYSTEM_POWER_WAY
    {
        SPI_SETSCREENSAVEACTIVE = 0x0011
    }
}

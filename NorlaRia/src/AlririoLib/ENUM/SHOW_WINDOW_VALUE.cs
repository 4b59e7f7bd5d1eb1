namespace AlririoLib.ENUM
{
    /// <summary>
    /// nCmdShow values of ShowWindow (Win32).
    /// </summary>
    public enum SHOW_WINDOW_VALUE
    {
        SW_RESTORE = 9
    }
}

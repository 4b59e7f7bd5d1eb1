namespace AlririoLib.ENUM
{
    /// <summary>
    /// Window messages the UI sends, posts to itself or handles. The engine messages carry the
    /// numbers of the engine's eRyMsg (eRecoveryKernel/src/eRyMsg.cs).
    /// </summary>
    public enum SYSCOMMAND
    {
        //Win32 messages
        WM_DESTROY = 0x0002,
        WM_QUIT = 0x0012,
        // Posted to the engine window when the UI closes; the engine form's default window
        // procedure turns it into closing the engine.
        WM_CLOSE = 0x0010,

        //engine messages (eRyMsg)
        SYSTEMINFO_MSG = 1524,
        BURN_MSG = 1528,

        //UI messages
        WM_USER_UISELF = 1529,      //the UI's own message (70000 step codes ...)
        WM_USER_TEST = 1533         //test tool message (61300 / 61301)
    }
}

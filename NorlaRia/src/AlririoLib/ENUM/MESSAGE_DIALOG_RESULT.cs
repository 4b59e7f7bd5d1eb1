namespace AlririoLib.ENUM
{
    /// <summary>
    /// The button the user clicked in the UI's message box.
    /// </summary>
    public enum MESSAGE_DIALOG_RESULT
    {
        MB_OUT_OK = 1,
        MB_OUT_CANCEL = 2,
        MB_OUT_RETRY = 4,
        RESULT_YES = 6,
        No = 7
    }
}

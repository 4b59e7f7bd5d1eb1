namespace AlririoLib.ENUM
{
    /// <summary>
    /// Buttons of the UI's message box. The spellings of one button set share its value.
    /// </summary>
    public enum MESSAGEBOX_BUTTON
    {
        MB_OK = 0,
        OK = MB_OK,
        MB_OKCANCEL = 1,
        MB_YESNOCANCEL = 3,
        MB_YESNO = 4,
        BTN_YESNO = MB_YESNO,
        MB_RETRYCANCEL = 5
    }
}

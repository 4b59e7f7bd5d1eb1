namespace AlririoLib.ENUM
{
    /// <summary>
    /// Icon of the UI's message box. The spellings of one icon share its value.
    /// </summary>
    public enum MESSAGEBOX_ICON
    {
        NONE = 0,

        MB_ERROR = 1,
        WIN_ERROR = MB_ERROR,
        Error = MB_ERROR,

        MB_ICON_EXCLAMATION = 2,
        MB_ICONWARNING = MB_ICON_EXCLAMATION,
        WARNING = MB_ICON_EXCLAMATION,
        ICON_WARNING = MB_ICON_EXCLAMATION,

        MB_ICON_INFORMATION = 3,
        INFORMATION = MB_ICON_INFORMATION,

        QUESTION = 4
    }
}

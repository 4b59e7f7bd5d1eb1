namespace AlririoLib.ENUM
{
    /// <summary>
    /// Size of the UI's message box.
    /// </summary>
    public enum MESSAGEBOX_SIZE
    {
        NORMAL = 0,
        LARGE = 1
    }
}

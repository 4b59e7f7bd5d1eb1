namespace AlririoLib.ENUM
{
    /// <summary>
    /// Brand of the machine. The spellings of one brand share its value.
    /// </summary>
    public enum PLATFORM_BRAND
    {
        UNKNOWN = 0,

        Alririo = 1,
        PLATFORM_BRAND_TELMETIX = Alririo,

        quadeLio = 2,
        PLATFORM_BRAND_PELRAVO = quadeLio,

        Gateway = 3,
        PLATFORM_BRAND_GATE = Gateway,

        CalmelixBell = 4,
        PLATFORM_BRAND_TELMETIX_OL = CalmelixBell
    }
}

namespace MSBurningEngine
{
    /// <summary>
    /// What a drive can do with media: its best burner kind, else its best reader kind. The member
    /// names travel to the UI as text (ToString), so they must not be renamed.
    /// </summary>
    public enum ODD_ABILITY
    {
        UNKNOWN = 0,
        CD_ROM = 1,
        CD_BURNER = 2,
        DVD_ROM = 3,
        DVD_BURNER = 4,
        BD_ROM = 5,
        BD_BURNER = 6
    }
}

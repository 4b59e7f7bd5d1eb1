namespace AlririoLib.ENUM
{
    /// <summary>
    /// What the selected optical drive can do: its best burner kind, else its best reader kind.
    /// The names and values are those of MSBurningEngine.ODD_ABILITY, whose names the engine
    /// sends to the UI.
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

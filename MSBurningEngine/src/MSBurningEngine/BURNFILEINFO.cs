namespace MSBurningEngine
{
    /// <summary>
    /// One queued entry: source path and destination on the disc. A class, because list items are
    /// changed in place. bFile tells a file (true) from a folder.
    /// </summary>
    class BURNFILEINFO
    {
        public string src;
        public string dst;
        public bool bFile;
    }
}

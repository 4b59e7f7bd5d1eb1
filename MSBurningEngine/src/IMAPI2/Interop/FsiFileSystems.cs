/*
 * File systems of an image as bit flags; ISO9660 plus Joliet is 3.
 */
namespace IMAPI2.Interop
{
    public enum FsiFileSystems
    {
        FsiFileSystemNone = 0,
        FsiFileSystemISO9660 = 1,
        FsiFileSystemJoliet = 2,
        FsiFileSystemUDF = 4,
        FsiFileSystemUnknown = 0x40000000
    }
}

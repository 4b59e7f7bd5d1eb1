/*
 * El Torito boot emulation: none, three floppy sizes or hard disk.
 */
namespace IMAPI2.Interop
{
    public enum EmulationType
    {
        EmulationNone = 0,
        Emulation12MFloppy = 1,
        Emulation144MFloppy = 2,
        Emulation288MFloppy = 3,
        EmulationHardDisk = 4
    }
}

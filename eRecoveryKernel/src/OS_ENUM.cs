/*
 * Windows versions a recovery flow can report, with UNKNOWN as the zero value.
 */
namespace eRecoveryKernel
{
    public enum OS_ENUM
    {
        UNKNOWN,
        XP,
        VISTA,
        WIN7
    }
}

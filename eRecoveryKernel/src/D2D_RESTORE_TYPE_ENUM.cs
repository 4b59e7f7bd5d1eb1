/*
 * Restore modes that D2DRestore maps to a Restore.dat source and scenario number.
 */
namespace eRecoveryKernel
{
    public enum D2D_RESTORE_TYPE_ENUM
    {
        UNKNOWN,
        FACTORY_DEFAULT,
        USER_BACKUP,
        PARTIAL_RESTORE,
        DUAL_LOAD_FIRST_OS,
        DUAL_LOAD_SECOND_OS
    }
}

/*
 * Sources for a user-backup burn: a saved user backup or the current system.
 */
namespace eRecoveryKernel
{
    public enum BURN_UBK_TYPE
    {
        UNKNOWN,
        USER_BACKUP,
        CURRENT_SYSTEM
    }
}

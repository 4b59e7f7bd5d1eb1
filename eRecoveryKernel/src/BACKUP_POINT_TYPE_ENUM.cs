/*
 * Kinds of backup point: a full backup, an incremental backup or the current system.
 */
namespace eRecoveryKernel
{
    public enum BACKUP_POINT_TYPE_ENUM
    {
        UNKNOWN,
        FULL_BACKUP,
        INCREMENTAL_BACKUP,
        CURRENT_SYSTEM
    }
}

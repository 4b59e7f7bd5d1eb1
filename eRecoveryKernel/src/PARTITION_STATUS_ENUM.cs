/*
 * Partition states: hidden, OS, removable, or whether a user backup exists.
 */
namespace eRecoveryKernel
{
    public enum PARTITION_STATUS_ENUM
    {
        UNKNOWN,
        HIDDEN_PARTITION,
        OS_PARTITION,
        REMOVABLE,
        UBK_EXIST,
        UBK_NONE
    }
}

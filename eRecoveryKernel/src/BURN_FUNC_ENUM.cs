/*
 * What a burn job produces: factory media, user backup media or application media.
 */
namespace eRecoveryKernel
{
    public enum BURN_FUNC_ENUM
    {
        UNKNOWN,
        FACTORY,
        USERBACKUP,
        APPLICATION
    }
}

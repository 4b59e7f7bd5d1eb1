/*
 * Two disc media enums; DISC_TYPE pins NOT_SUPPORT at 10, apart from its sequential 0 to 5 values.
 */
namespace eRecoveryKernel
{
    public enum DISC_TYPE
    {
        UNKOWN,
        CD,
        DVD,
        DVD_DL,
        HD,
        BD,
        NOT_SUPPORT = 10
    }

    public enum DISC_TYPE_ENUM
    {
        UNKNOWN,
        CD,
        DVD,
        DVD_DL,
        HD_DVD,
        BLU_RAY,       
    };
}

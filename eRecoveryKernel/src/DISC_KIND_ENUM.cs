/*
 * Disc roles as distinct bit values, so several can be OR-ed together; UNKNOWN is zero.
 */
namespace eRecoveryKernel
{
    public enum DISC_KIND_ENUM
    {
        UNKNOWN = 0,
        TOOL_DISC = 1,  
        IMAGE_DISC = 2,
        PATCH_DISC = 4,
        APP_DISC = 8,   
    }
}

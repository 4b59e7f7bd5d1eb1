/*
 * Kinds of factory burn: a tool, image and patch set, or an image and patch set.
 */
namespace eRecoveryKernel
{
    public enum BURN_FACTORY_TYPE
    {
        UNKNOWN,
        DISC_TOOL_IMAGE_PATCH,
        DISC_IMAGE_PATCH
    }
}

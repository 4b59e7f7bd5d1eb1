/*
 * Platform brands a RestoreClass can be built with; UNKNOWN is the zero value.
 */
namespace eRecoveryKernel
{
    public enum PLATFORM_BRAND
    {
        UNKNOWN, 
        ALRIRIO,
        GATEWAY,
        PELRAVO,
        TELMETIX,
        CALMELIXBELL
    }
}

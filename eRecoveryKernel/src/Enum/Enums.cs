/*
 * Registry root hives, and log severity levels ordered from debug (0) to fatal (4).
 */
using System;



namespace eRecoveryKernel.Enum
{
    public enum RegistryRoot
    {
        CLASSESROOT,
        CURRENTCONFIG,
        LOCALMACHINE,
        CURRENTUSER
    }

    public enum LogSeverityLevel
    {
        LOGDEBUG,
        LOGINFO,
        LOGWARN,
        LOGERROR,
        LOGFATAL
    };
}

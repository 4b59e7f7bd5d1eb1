using System;
using System.Threading;
using System.Windows.Forms;

namespace eRecoveryKernel
{
    static class Program
    {
        /// <summary>
        /// One kernel only: a second start leaves at once. The brand is the Framework key's Brand
        /// value (ALRIRIO, PELRAVO, GATEWAY, CALMELIXBELL, ...); anything else is UNKNOWN.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool bCreatedNew;
            using (Mutex SingleInstance = new Mutex(true, eRyConstants.SINGLE_INSTANCE_MUTEX_NAME, out bCreatedNew))
            {
                if (!bCreatedNew)
                    return;
                PLATFORM_BRAND Brand;
                System.Enum.TryParse(Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + eRyConstants.REG_PATH_ETF_FRAMEWORK, eRyConstants.REG_KEY_NAME_BRAND, null)), true, out Brand);
                try
                {
                    Application.Run(new eRecoveryKernelACR(Brand));
                }
                catch (Exception ex)
                {
                    // Mono lets an exception of a timer tick (the start-up) leave Application.Run,
                    // where Windows reports it and goes on. Print it and go on with the hidden
                    // window; the kernel then reports itself as not initialised.
                    Console.Error.WriteLine("eRecoveryMain start-up failed: " + ex);
                    Application.Run();
                }
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace MSBurningEngine
{
    /// <summary>
    /// Native calls of the engine: posting to the kernel's window and the timer frequency.
    /// </summary>
    static class BurnImport
    {
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern bool QueryPerformanceFrequency(ref long lpFrequency);
    }
}

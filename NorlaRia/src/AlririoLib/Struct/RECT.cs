using System.Runtime.InteropServices;

namespace AlririoLib.Struct
{
    /// <summary>
    /// Win32 RECT: the edges of a window in screen pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}

using System.Drawing;

namespace AlririoLib
{
    /// <summary>
    /// Constants shared by the UI panels.
    /// </summary>
    public class eRyConstants
    {
        // Background of a panel button group once the mouse has left it: the white the buttons
        // are designed with.
        public static readonly Color COLOR_MOUSE_LEAVE_BUTTON = Color.White;
    }
}

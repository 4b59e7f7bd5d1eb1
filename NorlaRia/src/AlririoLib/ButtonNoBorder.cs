/*
 * Draws a flat button whose system border is turned off. After the base painting it adds a
 * one-pixel frame in BorderColor and single corner pixels in CornerColor. Each colour setter
 * invalidates the button so the change repaints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlririoLib
{
    /// <summary>
    /// A flat Button without the system border. BorderColor frames it and CornerColor fills its
    /// four corner pixels, so the frame looks rounded against the background.
    /// </summary>
    public class ButtonNoBorder : Button
    {
        private Color m_BorderColor = Color.Transparent;
        private Color m_CornerColor = Color.Transparent;

        public ButtonNoBorder()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                m_BorderColor = value;
                Invalidate();
            }
        }

        public Color CornerColor
        {
            get { return m_CornerColor; }
            set
            {
                m_CornerColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The last pixel is Width - 1 because DrawRectangle with a one-pixel pen covers width
            // + 1 pixels, so a 100-pixel-wide button is framed from 0 to 99.
            int nRight = Width - 1;
            int nBottom = Height - 1;
            // A colour with alpha 0, such as the Transparent default, draws nothing.
            if (m_BorderColor.A != 0)
            {
                using (Pen pen = new Pen(m_BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, nRight, nBottom);
                }
            }
            if (m_CornerColor.A != 0)
            {
                using (Brush brush = new SolidBrush(m_CornerColor))
                {
                    // These fills come after the frame, so they overwrite its four corner pixels.
                    e.Graphics.FillRectangle(brush, 0, 0, 1, 1);
                    e.Graphics.FillRectangle(brush, nRight, 0, 1, 1);
                    e.Graphics.FillRectangle(brush, 0, nBottom, 1, 1);
                    e.Graphics.FillRectangle(brush, nRight, nBottom, 1, 1);
                }
            }
        }
    }
}

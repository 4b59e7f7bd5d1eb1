/*
 * Draws a Label's text in a chosen colour while the label is disabled, and paints it as usual
 * while enabled. OnPaint checks Enabled. When disabled, it paints the background, then the image
 * in the bounds from CalcImageRenderBounds, then the text through TextRenderer, using flags that
 * GetTextFormatFlags builds from TextAlign and UseMnemonic. Setting DisabledColor repaints the
 * label at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlririoLib
{
    /// <summary>
    /// A Label that draws its text in DisabledColor while disabled, instead of the system's grey.
    /// </summary>
    public class LabelChangeDisableColor : Label
    {
        /// <summary>
        /// Until DisabledColor is set, disabled text uses the system grey-text colour.
        /// </summary>
        private Color m_DisabledColor = SystemColors.GrayText;

        public Color DisabledColor
        {
            get { return m_DisabledColor; }
            set
            {
                m_DisabledColor = value;
                // Invalidate queues a repaint, so a new colour shows even when nothing else
                // changes.
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled)
            {
                base.OnPaint(e);
                return;
            }

            // Background and image as an enabled label, then the text in DisabledColor.
            OnPaintBackground(e);
            if (Image != null)
            {
                Rectangle rcImage = CalcImageRenderBounds(Image, ClientRectangle, ImageAlign);
                e.Graphics.DrawImage(Image, rcImage);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, m_DisabledColor, GetTextFormatFlags());
        }

        private TextFormatFlags GetTextFormatFlags()
        {
            // TextFormatFlags.Left and Top are both zero, so TopLeft needs only WordBreak and has
            // no case. For example, MiddleRight gives WordBreak | VerticalCenter | Right.
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            switch (TextAlign)
            {
                case ContentAlignment.TopCenter: flags |= TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.TopRight: flags |= TextFormatFlags.Right; break;
                case ContentAlignment.MiddleLeft: flags |= TextFormatFlags.VerticalCenter; break;
                case ContentAlignment.MiddleCenter: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.MiddleRight: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right; break;
                case ContentAlignment.BottomLeft: flags |= TextFormatFlags.Bottom; break;
                case ContentAlignment.BottomCenter: flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.BottomRight: flags |= TextFormatFlags.Bottom | TextFormatFlags.Right; break;
            }
            // Without NoPrefix, "&Save" is drawn as "Save" with an underlined S. With UseMnemonic
            // false, the ampersand is drawn as written.
            if (!UseMnemonic)
                flags |= TextFormatFlags.NoPrefix;
            return flags;
        }
    }
}

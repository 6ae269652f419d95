using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Miscellaneous
{
    /// <summary>
    /// A caption bar: a panel painted with a vertical gradient between two colours, with its text on it.
    /// </summary>
    public class PaneCaption : Panel
    {
        private Color inactiveGradientHighColor = Color.FromArgb(175, 200, 245);
        private Color inactiveGradientLowColor = Color.FromArgb(205, 225, 250);

        public PaneCaption()
        {
            // Double buffering stops flicker, and ResizeRedraw repaints the whole gradient when
            // the height changes.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Color InactiveGradientHighColor
        {
            get { return inactiveGradientHighColor; }
            set { inactiveGradientHighColor = value; Invalidate(); }
        }

        public Color InactiveGradientLowColor
        {
            get { return inactiveGradientLowColor; }
            set { inactiveGradientLowColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // LinearGradientBrush throws on an empty rectangle, so a zero-sized caption paints
            // only its text.
            if (Width > 0 && Height > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, inactiveGradientHighColor, inactiveGradientLowColor, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            // Calling the base last raises Paint after the caption is drawn, so Paint handlers
            // draw on top of it.
            base.OnPaint(e);
        }
    }
}

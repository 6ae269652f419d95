/*
 * A Splitter that paints itself as a four-pixel-wide vertical strip. Each paint fills a light
 * background, draws four one-pixel lines in columns 0 to 3, and then scales two handle images,
 * loaded from embedded resources, onto the top and bottom ends. Line lengths and the bottom image
 * position come from Height, so a resize forces a repaint.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Splitter
{
    public class ThinLineSplitter : System.Windows.Forms.Splitter
    {
        public ThinLineSplitter()
            : base()
        {
            
        }      

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repaint on every resize because the line end points and the bottom image position
            // are computed from Height during painting.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Every paint forces the width to 4, matching the four one-pixel columns x = 0..3
            // drawn below.
            this.Width = 4;

            using (Pen penLight = new Pen(Color.White))
            {
                using (Pen penOutline = new Pen(Color.FromArgb(170, 168, 153)))
                {
                    using (Pen penDark = new Pen(Color.FromArgb(240, 240, 240)))
                    {
                        using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(240, 240, 240))) pe.Graphics.FillRectangle(backBrush, 0, 0, this.Width, this.Height);

                        // Each of the four lines runs from y = 6 to Height - 33; for Height 200
                        // that is 6 to 167. The top handle image covers that starting point.
                        pe.Graphics.DrawLine(penDark, 0, 6, 0, this.Height - 33);

                        pe.Graphics.DrawLine(penLight, 1, 6, 1, this.Height - 33);

                        pe.Graphics.DrawLine(penOutline, 2, 6, 2, this.Height - 33);

                        pe.Graphics.DrawLine(penLight, 3, 6, 3, this.Height - 33);

                        // The handle images are read from the assembly's manifest resources on
                        // every paint, not cached.
                        Stream topStream = Assembly.GetAssembly(typeof(ThinLineSplitter)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.topsplitterHandler.gif");
                        Stream buttomStream = Assembly.GetAssembly(typeof(ThinLineSplitter)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.bottomsplitterHandler.gif");
                        Image topMyImage = Image.FromStream(topStream);
                        Image buttomMyImage = Image.FromStream(buttomStream);

                        GraphicsUnit unitSource = GraphicsUnit.Pixel;

                        int rectDestX = 0;
                        int rectDestY = 6;

                        RectangleF rectF = topMyImage.GetBounds(ref unitSource);
                        Rectangle rectDest = new Rectangle(rectDestX, rectDestY, 4, 10);
                        // The whole source image, measured in pixels by GetBounds, is scaled into
                        // a 4 by 10 box at y = 6.
                        pe.Graphics.DrawImage(topMyImage, rectDest, (int)rectF.Left, (int)rectF.Top, (int)rectF.Width, (int)rectF.Height, unitSource);

                        rectF = buttomMyImage.GetBounds(ref unitSource);
                        // The bottom image is scaled into a 4 by 41 box starting at Height - 39.
                        // For Height 200 it spans 161 to 202, so its last two rows fall outside
                        // the control and are clipped.
                        rectDest = new Rectangle(rectDestX, this.Height - 39, 4, 41);
                        pe.Graphics.DrawImage(buttomMyImage, rectDest, (int)rectF.Left, (int)rectF.Top, (int)rectF.Width, (int)rectF.Height, unitSource);
                        // The images are disposed before their streams because an Image created
                        // with Image.FromStream needs its stream open for its whole lifetime.
                        topMyImage.Dispose(); buttomMyImage.Dispose(); topStream.Dispose(); buttomStream.Dispose();
                    }
                }
            }
        }
    }
}

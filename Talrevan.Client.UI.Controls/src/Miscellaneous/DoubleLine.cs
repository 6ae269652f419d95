/*
 * Draws a separator made of two adjacent one-pixel lines, either horizontal or vertical. Changing
 * Direction reshapes the control to 2 pixels thick and 50 long. Changing a colour invalidates the
 * control so that OnPaint redraws it. OnPaint draws the first colour at offset 0 and the second at
 * offset 1.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Miscellaneous
{
	////<summary>
	////Creates two parallel single lines used as separator
	////</summary>
	public class DoubleLine : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private DirectionType direction;
		private Color firstLineColor = Color.White;
		private Color secondLineColor = Color.FromArgb(194, 212, 252);

		public DoubleLine()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			direction = DirectionType.Horizontal;
			// The height of 2 fits exactly the two rows that OnPaint draws at y 0 and y 1.
			base.Height = 2;
		}
        
		[DefaultValue(typeof(DirectionType), "Horizontal")]
		public DirectionType Direction
		{
			get { return direction; }
			set
			{
				// Only a real change resizes the control, so setting the same direction again
				// keeps any size chosen since. Switching to Vertical, for example, turns a 300x2
				// line into a 2x50 one.
				if (value != direction)
				{
					direction = value;

					if (direction == DirectionType.Horizontal)
					{
						base.Height = 2;
						base.Width = 50;
					}
					else 
					{
						base.Width = 2;
						base.Height = 50;
					}

				}
			}
		}

		[DefaultValue(typeof(Color), "White")]
		public Color FirstLineColor
		{
			get { return firstLineColor; }
			set
			{
				if (value != firstLineColor)
				{
					firstLineColor = value;
					base.Invalidate();
				}
			}
		}

		/// <summary>
		/// The default string gives the same colour as the field initializer, so the designer
		/// treats the initial value as unchanged.
		/// </summary>
		[DefaultValue(typeof(Color), "194,212,252")]
		public Color SecondLineColor
		{
			get { return secondLineColor; }
			set
			{
				if (value != secondLineColor)
				{
					secondLineColor = value;
					base.Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{

			// Horisontal
			if (this.direction == DirectionType.Horizontal)
			{
				using (Pen firstPen = new Pen(this.firstLineColor))
				{
					using (Pen secondPen = new Pen(this.secondLineColor))
					{
						// Pixels beyond the first two rows are not drawn by this method.
						e.Graphics.DrawLine(firstPen, 0, 0, base.Width, 0);
						e.Graphics.DrawLine(secondPen, 0, 1, base.Width, 1);
					}
				}

			}
			// Vertical 
			else
			{
				using (Pen firstPen = new Pen(this.firstLineColor))
				{
					using (Pen secondPen = new Pen(this.secondLineColor))
					{
						e.Graphics.DrawLine(firstPen, 0, 0, 0, base.Height);
						e.Graphics.DrawLine(secondPen, 1, 0, 1, base.Height);
					}
				}
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		// Required method for Designer support - do not modify
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public enum DirectionType
		{
			Horizontal,
			Vertical
		}

	}
}

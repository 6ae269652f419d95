/*
 * Draws a custom flat check box on top of the standard control. WndProc lets the base paint first
 * and then calls Draw, which clears the left 13 pixels and draws a 9-pixel frame with either a
 * tick image or a filled square. OnMouseEnter and OnMouseLeave keep isHover, which picks the
 * colours used on the next paint.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Talrevan.Client.UI.Controls.CheckBox
{
	public class ThinCheckBox : CheckBoxBase
	{
		bool isHover = false;
		const int CHECK_MARK_SIZE	= 9;
		const int CHECK_IMAGE_SIZE  = 7;

		Color darkColor;
		Color hoverColor;
		Color disabledColor;
		/// <summary>
		/// Loaded from embedded resources on the first paint and reused after that; the gray image
		/// is used when the control is disabled.
		/// </summary>
		Image checkedImage = null;
		Image grayCheckedImage = null;

		public ThinCheckBox()
		{
			darkColor = Color.Black;
			hoverColor = Color.FromArgb(28,81,128);
			disabledColor = Color.FromArgb(97,93,82);

			FlatStyle = FlatStyle.Flat;
		}

		[
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultValue( FlatStyle.Flat ),
		]
		new public FlatStyle FlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			set
			{
				// Any style other than Flat throws ArgumentException, so the style stays Flat
				// after construction.
				if (value != FlatStyle.Flat)
				{
					string msg = "FlatStyle needs to be set to Flat for this class";
					ArgumentException exc = new ArgumentException("FlatStyle", msg);
					throw exc;
				}
				base.FlatStyle = value;
			}
		}

		void Draw()
		{
			DrawCheckMark();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			// Hover is only recorded while the control is enabled.
			if (this.Enabled)
			{
				this.isHover = true;
				this.Cursor = Cursors.Hand;
			}
			else
				this.isHover = false;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			this.isHover = false;
		}

		void DrawCheckMark()
		{
			// The height is forced to 18 on every paint, and the box position below depends on it.
			this.Height = 18;

			Rectangle cRect = this.ClientRectangle;

			Rectangle tRect = new Rectangle(cRect.Left, cRect.Top, 13, cRect.Height);

			Graphics gr = this.CreateGraphics();
			using (SolidBrush backBrush = new SolidBrush(this.BackColor)) gr.FillRectangle(backBrush,tRect);

			// Integer division with Height 18 gives (18 - 9) / 2 - 1 = 3, so the frame is drawn at
			// (1, 3) and is 9 by 9.
			float delta_x = (this.Height - CHECK_MARK_SIZE)/2-1;
			float x = 1;

			Rectangle boxRect = new Rectangle((int)x, (int)delta_x, CHECK_MARK_SIZE, CHECK_MARK_SIZE);

			Pen p = null;

			if (this.Enabled)
				if (!isHover)
					p = new Pen(darkColor);
				else
					p = new Pen(hoverColor);
			else
				p = new Pen(disabledColor);

			gr.DrawRectangle(p, boxRect);
			p.Dispose();

			if (checkedImage == null)
				checkedImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetAssembly(typeof(ThinCheckBox)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.checked.gif" ));
			if (grayCheckedImage == null)
				grayCheckedImage = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetAssembly(typeof(ThinCheckBox)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.graychecked.gif" ));
			
			// The tick goes at (2, 5) and is 7 by 7; the source bounds of checkedImage are used
			// for both images.
			Rectangle innerBoxRect = new Rectangle((int)x+1, (int)delta_x+2, CHECK_IMAGE_SIZE, CHECK_IMAGE_SIZE);
			GraphicsUnit gu = GraphicsUnit.Pixel;
			RectangleF srcBounds = checkedImage.GetBounds(ref gu);

			if (this.Checked)
				if (this.Enabled)
					gr.DrawImage(checkedImage, innerBoxRect, (int)srcBounds.Left, (int)srcBounds.Top, (int)srcBounds.Width, (int)srcBounds.Height, gu);
				else
					gr.DrawImage(grayCheckedImage, innerBoxRect, (int)srcBounds.Left, (int)srcBounds.Top, (int)srcBounds.Width, (int)srcBounds.Height, gu);
			else
			{			
				// When unchecked, a 5 by 5 square at (2, 4) is filled with the back colour, the
				// window colour on hover, or the control colour when disabled.
				innerBoxRect = new Rectangle((int)x+1, (int)delta_x+1, 5, 5);
				
				if (this.Enabled)
					if (!isHover)
						using (SolidBrush backBrush = new SolidBrush(this.BackColor)) gr.FillRectangle(backBrush, innerBoxRect);
					else
						gr.FillRectangle(SystemBrushes.Window, innerBoxRect);
				else
					gr.FillRectangle(SystemBrushes.Control, innerBoxRect);
			}
			gr.Dispose();
		}

		protected override void WndProc (ref Message m)
		{
			bool callBase = true;
			const int WM_PAINT = 0x000F;

			switch(m.Msg)
			{
				case WM_PAINT:
					// The base paints first so that the custom drawing ends up on top, and base is
					// not called a second time for this message.
					base.WndProc (ref m);
					Draw();
					callBase = false;
					break;
			}

			if (callBase)
				base.WndProc (ref m);

		}
	}
}

/*
 * A label that highlights itself while the pointer is over it or while Selected is true. Mouse
 * enter and leave set a hover flag and invalidate the control. OnPaint then calls Draw, which
 * fills and outlines the client area in the system highlight colour whenever either flag is set.
 * CommandText is a write-only shortcut that sets Text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Win32;


namespace Talrevan.Client.UI.Controls.Label
{
	/// <summary>
	/// Summary description for CommandLabel.
	/// </summary>
	public class CommandLabel : System.Windows.Forms.Label
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool isSelected = false;
		/// <summary>
		/// isTracked is true between OnMouseEnter and OnMouseLeave; Draw reads it together with
		/// isSelected.
		/// </summary>
		private	bool isTracked = false;

		public CommandLabel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public string CommandText
		{
			set{ this.Text = value; }
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			isTracked = false;
			// Repaints the control so the hover highlight goes away, unless Selected still keeps
			// it.
			this.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			isTracked = true;
			if(Enabled)
				Cursor = Cursors.Hand;
			this.Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// The highlight is drawn before base.OnPaint, so the label text is painted on top of
			// it and not hidden by the fill.
			Draw(e.Graphics);
			base.OnPaint(e);
		}

		public bool Selected
		{
			get{ return isSelected; }
			set{ if(value != isSelected)
				 {
					 isSelected = value;
					 Invalidate();
				 }
			}
		}
		private void Draw(Graphics g)
		{
			// One pixel is taken from each size because DrawRectangle draws its right and bottom
			// edges at x + width and y + height, which would otherwise fall outside the client
			// area.
			Rectangle rect = new Rectangle(0, 0, Size.Width -1, Size.Height -1);
			if(isTracked || isSelected == true)
			{
				Pen p = new Pen(SystemColors.Highlight);
				try
				{
					SolidBrush b = new SolidBrush(Color.White);
					try
					{
						g.FillRectangle(b, rect);
					}
					finally
					{
						if(b != null) b.Dispose();
					}
					// An alpha of 70 over the white fill gives a light tint of the highlight
					// colour, whatever the parent behind it looks like.
					SolidBrush sb = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight));
					try
					{
						g.FillRectangle(sb, rect);
						g.DrawRectangle(p, rect);
					}
					finally
					{
						if(sb != null) sb.Dispose();
					}
				}
				finally
				{
					if(p != null) p.Dispose();
				}
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = Color.Transparent;
			TextAlign = ContentAlignment.MiddleCenter;
			this.Name = "CommandLabel";
			this.Size = new System.Drawing.Size(48, 20);

		}
		#endregion
	}
}

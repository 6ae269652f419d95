/*
 * Adds required-field checking to a combo box that only allows picking from the list. CheckValid
 * shows or clears an error icon and runs whenever the control loses focus and whenever IsValid is
 * read. On each paint a required control gets a wider left margin, and a marker image is drawn in
 * that space after the base paint. Pressing Enter sends a key-down to the owning form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Talrevan.Client.Win32;


namespace Talrevan.Client.UI.Controls.ComboBox
{
	public class ComboBoxBase : System.Windows.Forms.ComboBox
	{
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private bool     m_isRequired = false;
		private int      m_leftMargin = 11;
		private bool     m_isValid    = false;
		private string   m_RequiredDescription = string.Empty;

		public ComboBoxBase()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink; 
		}

		public bool IsRequired
		{
			get
			{
				return m_isRequired;
			}
			set
			{
				m_isRequired = value;
			}
		}

		public string RequiredDescription
		{
			get
			{
				return m_RequiredDescription;
			}
			set
			{
				m_RequiredDescription = value;
			}
		}

		public bool IsValid
		{
			get
			{
				// Reading IsValid has a side effect: it checks the value again and updates the
				// error icon.
				CheckValid();
				return m_isValid;
			}
		}

		public void CheckValid()
		{
			if (m_isRequired)
			{
				if (DataSource != null)
				{
					// A bound control counts as empty when SelectedValue is null or its string
					// form is empty; an unbound one is checked by its Text.
					if (SelectedValue == null || SelectedValue.ToString().Length == 0)
					{
						errorProvider1.SetError(this, m_RequiredDescription);
						m_isValid = false;
						return;
					}
				}
				else
				{
					if (Text.Length == 0)
					{
						errorProvider1.SetError(this, m_RequiredDescription);
						m_isValid = false;
						return;
					}
				}
			}
			// This line is reached when the control is not required or when a value is present.
			errorProvider1.SetError(this, "");
			m_isValid = true;
		}

		protected override void OnLeave(EventArgs e)
		{
			CheckValid();
			base.OnLeave (e);
		}

		protected override void WndProc (ref Message m)
		{
			const int WM_PAINT = 0x000F;
			switch(m.Msg)
			{
				case WM_PAINT:
					// The 11-pixel margin leaves room for the 9-pixel marker drawn at x = 2. It is
					// set again on every paint so that changes to IsRequired take effect.
					if (IsRequired)
						SetMargin(m_leftMargin);
					else
						SetMargin(1);
					base.WndProc (ref m);

					DrawRequiredImage();

					return;
			}
			base.WndProc (ref m);
		}

		private void DrawRequiredImage()
		{
			if (IsRequired)
			{
				Graphics g = Graphics.FromHwnd(this.Handle);
				// The image is read from the resource stream and then disposed on every paint.
				Image img = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetAssembly(typeof(Talrevan.Client.UI.Controls.TextBox.RegExTextBox)).GetManifestResourceStream("Talrevan.Client.UI.Controls.Resources.Required.gif" ));
				Rectangle innerBoxRect = new Rectangle(2, 5, 9, 9);
				GraphicsUnit gu = GraphicsUnit.Pixel;
				RectangleF srcBounds = img.GetBounds(ref gu);
				g.DrawImage(img, innerBoxRect, (int)srcBounds.Left, (int)srcBounds.Top, (int)srcBounds.Width, (int)srcBounds.Height, gu);
				img.Dispose();
				g.Dispose();
			}
		}

		private void SetMargin(int margin)
		{
			int leftMargin = 0;
			int rightMargin = 0;

			if (RightToLeft == RightToLeft.No)
			{
				leftMargin = margin;
				// For EM_SETMARGINS, wParam 1 sets the left margin from the low word of lParam and
				// wParam 2 sets the right margin from the high word. No margin is set for
				// right-to-left layout.
				Talrevan.Client.Win32.User32.SendMessage(this.Handle, (int)User32.WindowsMessage.EM_SETMARGINS, 1, leftMargin);
				Talrevan.Client.Win32.User32.SendMessage(this.Handle, (int)User32.WindowsMessage.EM_SETMARGINS, 2, rightMargin*65536);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				const int WM_KEYDOWN = 0x100;
				const int wParam = 9;
				const int lParam = 0;
				// wParam 9 is the Win32 virtual-key code for Tab, so Enter is forwarded to the
				// form as a Tab key-down without waiting for it to be handled.
				User32.SendNotifyMessage(this.FindForm().Handle.ToInt32(), WM_KEYDOWN, wParam, lParam);
				e.Handled = true;
			}
			base.OnKeyDown (e);
		}
	}


	public class ComboBoxItem
	{
		protected string m_name = string.Empty;
		protected string m_value = string.Empty;
		protected object m_tag = null;

		public ComboBoxItem()
		{
		}

		public string Name
		{
			get	{return m_name;}
			set	{m_name = value;}
		}

		public string Value
		{
			get{return m_value;}
			set{m_value = value;}
		}

		public Object Tag
		{
			get{return m_tag;}
			set{m_tag = value;}
		}

		/// <summary>
		/// The combo box shows each item through ToString, so the list displays Name.
		/// </summary>
		public override string ToString()
		{
			return m_name;
		}

	}
}

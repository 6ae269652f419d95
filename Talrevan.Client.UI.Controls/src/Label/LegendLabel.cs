/*
 * A composite control that shows a caption label with a value field (an EllipsisLabel) to its
 * right. When the caption changes size, the value field is moved and resized to fill the remaining
 * width. In Content width mode, changes to the caption's text or font measure the text again and
 * resize the caption. When IsLink is set, the value is styled as an underlined blue hyperlink, and
 * a click either opens href through ShellExecute or raises Visit, depending on UrlType. Right
 * mouse-up on either child is sent on to the parent as a right-button-up message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Shell;

namespace Talrevan.Client.UI.Controls.Label
{
	/// <summary>
	/// Summary description for LegendLabel.
	/// </summary>
	public class LegendLabel : System.Windows.Forms.UserControl
	{
		#region 标签宽度显示方式
		/// <summary>
		/// Fixed keeps whatever width LabelWidth was given; Content sizes the caption to its
		/// measured text plus 8 pixels.
		/// </summary>
		public enum LabelWidthTypeEnum {Fixed,Content};
		#endregion

		#region 私有成员
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Label m_label;
		private EllipsisLabel m_ellipsisLabel;

		private string m_labelText = string.Empty;
		private string m_valueText = string.Empty;
		private string m_href = string.Empty;
		private string m_format = string.Empty;
		private bool m_isLink = false;
		protected UrlType urlType = UrlType.Unknown;
		private LabelWidthTypeEnum m_labelWidthType = LabelWidthTypeEnum.Fixed;
		#endregion
		#region 属性
		[
		Category("Legend Properties"),
		Description("标签的文本颜色")
		]
		public Color LabelTextColor
		{
			set
			{
				m_label.ForeColor = value;
			}
			get
			{
				return m_label.ForeColor;
			}
		}
		[
		Category("Legend Properties"),
		DefaultValue(typeof(LabelWidthTypeEnum),"Fixed"),
		Description("标签的宽度类型")
		]
		public int LabelWidth
		{
			set
			{
				m_label.Width = value;
			}
			get
			{
				return m_label.Width;
			}			
		}
		[
		Category("Legend Properties"),
		DefaultValue(typeof(LabelWidthTypeEnum),"Fixed"),
		Description("标签的宽度类型")
		]
		public LabelWidthTypeEnum LabelWidthType
		{
			set
			{
				m_labelWidthType = value;
				// Switching to Fixed does not change the current width. Switching to Content
				// measures the text once here, and the text and font handlers keep the width
				// current after that.
				if(value==LabelWidthTypeEnum.Content)
					this.LabelWidth = this.CalculateLabelWidth() + 8;
			}
			get
			{
				return m_labelWidthType;
			}
		}
		[
		Category("Legend Properties"),
		Description("标签的文本字体")
		]
		public Font LabelTextFont
		{
			set
			{
				m_label.Font = value;
			}
			get
			{
				return m_label.Font;
			}		
		}

		[
		Category("Legend Properties"),
		Description("值域的文本颜色")
		]
		public Color ValueTextColor
		{
			set
			{
				m_ellipsisLabel.ForeColor = value;
			}
			get
			{
				return m_ellipsisLabel.ForeColor;
			}
		}

		[
		Category("Legend Properties"),
		Description("值域的文本字体")
		]
		public Font ValueTextFont
		{
			set
			{
				m_ellipsisLabel.Font = value;
			}
			get
			{
				return m_ellipsisLabel.Font;
			}
		}
		[
		Category("Legend Properties"),
		Description("标签的文本")
		]
		public string LabelText
		{
			set
			{
				if(value != m_labelText)
				{
					m_labelText = value;
					m_label.Text = m_labelText;
				}
			}
			get
			{
				return m_labelText;
			}
		}
		[
		Category("Legend Properties"),
		Description("值域的文本")
		]
		public string ValueText
		{
			set
			{
				if(value != m_valueText)
				{
					m_valueText = value;
					m_ellipsisLabel.Text = value;
				}
			}
			get
			{
				return m_valueText;
			}
		}

		[
		Category("Legend Properties"),
		DefaultValue(false), 
		Description("数值文本链接到的地址")
		]
		public string href
		{
			set
			{
				if(value != m_href)
				{
					m_href = value;
				}
			}
			get
			{
				return m_href;
			}
		}
		[
		Category("Legend Properties"),
		DefaultValue(false), 
		Description("值域是否为链接")
		]
		public bool IsLink
		{
			set
			{
				if(value != m_isLink)
					m_isLink = value;
				// Only the true state adds the hand cursor, the link style and the FontChanged
				// handler. Turning IsLink off restores the cursor but does not change the colour
				// or font.
				if(m_isLink)
				{
					m_ellipsisLabel.Cursor = Cursors.Hand;
					SetFontStyle();
					this.m_ellipsisLabel.FontChanged +=new EventHandler(m_ellipsisLabel_FontChanged);
				}
				else
					m_ellipsisLabel.Cursor = Cursors.Default;
			}
			get
			{
				return m_isLink;
			}
		}

		[
		Category("MfiLink Properties"),
		DefaultValue(typeof(UrlType),"Unknown"),
		SRDescription("URLTypeDescr"), 
		]
		public UrlType UrlType
		{								
			get {return urlType;}
			set	{	urlType = value;}
		}
		#endregion
		/// <summary>
		/// Builds a new Font with the existing family, size and style, adding Underline, and sets
		/// the value text to blue.
		/// </summary>
		private void SetFontStyle()
		{
			this.m_ellipsisLabel.ForeColor =Color.Blue;
			Font oFont = new Font(this.m_ellipsisLabel.Font.FontFamily,m_ellipsisLabel.Font.Size, m_ellipsisLabel.Font.Style | FontStyle.Underline);
			this.m_ellipsisLabel.Font = oFont;
		}
		private int CalculateLabelWidth()
		{
			Graphics drawingSurface;
			StringFormat stringFormat;
			// Measures the caption text with a generic typographic format and a 500-pixel layout
			// width, so longer text wraps and the result does not grow much past 500. The
			// fractional width is then truncated to int. Reading Handle creates the label's window
			// if it does not exist yet.
			using (drawingSurface = Graphics.FromHwnd(this.m_label.Handle))
			using (stringFormat = new StringFormat(StringFormat.GenericTypographic))
			return (int)drawingSurface.MeasureString(this.m_label.Text,m_label.Font, 500, stringFormat).Width;
		}
		/// <summary>
		/// 只读属性,获取文本内容宽度
		/// </summary>
		public int LabelContentWidth
		{
			get
			{
				return CalculateLabelWidth();
			}
		}
		public LegendLabel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// A change to the caption's width goes through SizeChanged to place the value field.
			// Text and font changes re-measure the caption in Content mode, and that resizing in
			// turn fires SizeChanged.
			m_label.SizeChanged +=new EventHandler(m_label_SizeChanged);
			m_label.FontChanged +=new EventHandler(m_label_FontChanged);
			m_label.TextChanged +=new EventHandler(m_label_TextChanged);
			m_ellipsisLabel.Click +=new EventHandler(m_ellipsisLabel_Click);
			m_label.MouseUp += new MouseEventHandler(m_label_MouseUp);
			m_ellipsisLabel.MouseUp += new MouseEventHandler(m_label_MouseUp);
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
			this.m_label = new System.Windows.Forms.Label();
			this.m_ellipsisLabel = new EllipsisLabel();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Location = new System.Drawing.Point(0, 0);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(79, 23);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "LabelText：";
			this.m_label.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_ellipsisLabel
			// 
			this.m_ellipsisLabel.Alignment = ContentAlignment.MiddleLeft;
			this.m_ellipsisLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.m_ellipsisLabel.Location = new System.Drawing.Point(80, 0);
			this.m_ellipsisLabel.Name = "m_ellipsisLabel";
			this.m_ellipsisLabel.Size = new System.Drawing.Size(110, 23);
			this.m_ellipsisLabel.TabIndex = 1;
			this.m_ellipsisLabel.Text = "";
			this.Controls.Add(this.m_ellipsisLabel);
			this.Controls.Add(this.m_label);
			this.Name = "LegendLabel";
			this.RightToLeft = RightToLeft.No;
			this.Size = new System.Drawing.Size(193, 23);
			this.ResumeLayout(false);
		}
		#endregion

		#region 事件处理
		private void m_ellipsisLabel_FontChanged(object sender, EventArgs e)
		{
			// If the value's font is replaced while it is a link, the underline and blue colour
			// are applied again so the link style survives the change.
			if(m_isLink)
				SetFontStyle();
		}
		private void m_ellipsisLabel_Click(object sender, EventArgs e)
		{
			// Clicks do nothing unless href is non-empty and IsLink is true.
			if(m_href != string.Empty && m_isLink)
			{
				if(this.UrlType == UrlType.Unknown || this.UrlType == UrlType.Http)
				{
					try
					{
						Cursor = Cursors.WaitCursor;
						ShellExecute se = new ShellExecute();
						se.Path = m_href;
						se.Execute();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					finally
					{
						Cursor = Cursors.Default;
					}
				}
				else
				{
					// For any other UrlType the control does not launch anything; it leaves the
					// navigation to Visit subscribers.
					OnVisit(EventArgs.Empty);
				}

			}

		}
		private void m_label_SizeChanged(object sender, EventArgs e)
		{
			// With the designer sizes (control 193, caption 79), the value field starts at x 80
			// and is 193 - 79 - 3 = 111 pixels wide.
			this.m_ellipsisLabel.Location = new Point(m_label.Width + 1,0);
			this.m_ellipsisLabel.Width = Width - m_label.Width -3;			
		}

		private void m_label_FontChanged(object sender, EventArgs e)
		{
			if(LabelWidthType == LabelWidthTypeEnum.Content)
				LabelWidth = CalculateLabelWidth() + 8;
		}
		private void m_label_TextChanged(object sender, EventArgs e)
		{
			if(LabelWidthType == LabelWidthTypeEnum.Content)
				LabelWidth = CalculateLabelWidth() + 8;
		}

		private void m_label_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				int WM_RBUTTONUP = 0x205;
				int HTCLIENT = 2;

				// Converts the click point from the child's client coordinates to screen
				// coordinates and then to the parent's client coordinates, so the parent gets the
				// position in its own terms. Parent must be non-null here.
				Point ptClient = this.Parent.PointToClient(((Control)sender).PointToScreen(new Point(e.X, e.Y)));
				int lParam = ptClient.Y;
				lParam <<=16;
				// Packs the point as Y in the high 16 bits and X in the low bits; for example (10,
				// 20) becomes (20 << 16) + 10 = 1310730.
				lParam +=ptClient.X;
				User32.SendMessage(this.Parent.Handle, WM_RBUTTONUP, HTCLIENT, lParam);
			}
		}
		#endregion
		#region 内部事件定义
		protected virtual void OnVisit(EventArgs e)
		{
			if(Visit != null) Visit(this, e);
		}

		public event EventHandler Visit;
		#endregion
	}
}

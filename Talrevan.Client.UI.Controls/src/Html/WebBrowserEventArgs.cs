/*
 * Event-argument types that carry an mshtml IHTMLEventObj alongside data from the embedded
 * browser. The key and mouse variants extend the Windows Forms KeyEventArgs and MouseEventArgs, so
 * handlers get the usual key or button data and can also read the raw HTML event through
 * HtmlEventObj.
 */
using System.Windows.Forms;
using mshtml;

namespace Talrevan.Client.UI.Controls.Html
{
	/// <summary>
	/// Summary description for WebBrowserEventArgs.
	/// </summary>
	public class WebBrowserEventArgs
	{
		private IHTMLEventObj _htmlEventObj;
		public WebBrowserEventArgs(IHTMLEventObj htmlEventObj)
		{
			this.HtmlEventObj = htmlEventObj;
		}

		public IHTMLEventObj HtmlEventObj
		{
			set{_htmlEventObj = value;}
			get{return _htmlEventObj;}
		}
	}

	/// <summary>
	/// Summary description for WebBrowserKeyEventArgs.
	/// </summary>
	public class WebBrowserKeyEventArgs : KeyEventArgs
	{
		private IHTMLEventObj _htmlEventObj;
		/// <summary>
		/// Leaves HtmlEventObj null; a caller can assign the HTML event later through the property
		/// setter.
		/// </summary>
		public WebBrowserKeyEventArgs(Keys keyData)
			: base(keyData)
		{}
		public WebBrowserKeyEventArgs(Keys keyData, IHTMLEventObj htmlEventObj)
			: base(keyData)
		{
			this.HtmlEventObj = htmlEventObj;
		}

		public IHTMLEventObj HtmlEventObj
		{
			set{_htmlEventObj = value;}
			get{return _htmlEventObj;}
		}
	}

	/// <summary>
	/// Summary description for WebBrowserMouseEventArgs.
	/// </summary>
	public class WebBrowserMouseEventArgs : MouseEventArgs
	{
		private IHTMLEventObj _htmlEventObj;
		/// <summary>
		/// The base mouse data is set, but HtmlEventObj stays null until it is assigned.
		/// </summary>
		public WebBrowserMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
			: base(button, clicks, x, y, delta)
		{}
		public WebBrowserMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta, IHTMLEventObj htmlEventObj)
			: base(button, clicks, x, y, delta)
		{
			this.HtmlEventObj = htmlEventObj;
		}

		public IHTMLEventObj HtmlEventObj
		{
			set{_htmlEventObj = value;}
			get{return _htmlEventObj;}
		}
	}
}

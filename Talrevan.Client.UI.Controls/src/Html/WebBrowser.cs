// Stand-in for the Internet Explorer ActiveX browser control, which can't be had here: the page is
// loaded into the mshtml replacement's document (so its forms can be filled and submitted) and shown as
// plain text; web addresses and the answers to submitted forms are handed to the desktop's browser.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Html
{
    [Flags]
    public enum BrowserOptions
    {
        None = 0,
        Flat_3D_Border = 1,
        NoBrowserExt = 2,
        FlatScrollbar = 4,
        AllowImageResize = 8,
        Synchronous = 16,
        UseDirtyFlag = 32
    }

    public class WebBrowser : UserControl
    {
        private System.Windows.Forms.TextBox m_text = new System.Windows.Forms.TextBox();
        private mshtml.IHTMLDocument2 m_document = null;
        private string m_url = null;

        public WebBrowser()
        {
            m_text.Multiline = true;
            m_text.ReadOnly = true;
            m_text.BackColor = System.Drawing.Color.White;
            m_text.Dock = DockStyle.Fill;
            m_text.MouseUp += delegate(object sender, MouseEventArgs e) { OnMouseUp(e); };
            this.Controls.Add(m_text);
        }

        public bool AddressBar, Border3D, DisableBackSpace, DisableCtrlF, DisableCtrlN, DisableCtrlP,
            EnableHtmlDocumentEventHandling, FlatScrollBar, FullScreen, Offline, OpenInNewWindow,
            RegisterAsBrowser, RegisterAsDropTarget, ShowContextMenu, ShowWebsiteInDesigner, Silent,
            TheaterMode, XPThemed;

        public BrowserOptions Options;

        public bool ScrollBarsVisible
        {
            get { return m_text.ScrollBars != ScrollBars.None; }
            set { m_text.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
        }

        /// <summary>
        /// A local page (a file, or res://dir/htmlResource.dll/name served from dir/htmlResource/name)
        /// is loaded here; a web address opens in the desktop's browser and leaves an empty page.
        /// </summary>
        public string Url
        {
            get { return m_url; }
            set
            {
                m_url = value;
                if (value == null)
                    return;
                string file = value;
                Match res = Regex.Match(value, @"^res://(.*)[\\/]htmlResource\.dll/(.+)$", RegexOptions.IgnoreCase);
                if (res.Success)
                    file = Path.Combine(Path.Combine(res.Groups[1].Value, "htmlResource"), res.Groups[2].Value);
                string html = string.Empty;
                if (File.Exists(file))
                    html = File.ReadAllText(file, Encoding.UTF8);
                else if (Regex.IsMatch(value, "^(https?|ftp)://", RegexOptions.IgnoreCase))
                    Process.Start(value);
                mshtml.HTMLDocumentClass document = new mshtml.HTMLDocumentClass();
                document.Submit += new mshtml.HTMLFormSubmitEventHandler(document_Submit);
                document.write(html);
                m_document = document;
                m_text.Text = HtmlToText(html);
            }
        }

        public mshtml.IHTMLDocument2 CurrentDocument
        {
            get { return m_document; }
        }

        /// <summary>
        /// Carries out a form submitted in the page: a GET address opens in the desktop's browser; a
        /// POST is sent here and the answer is saved and opened in the desktop's browser.
        /// </summary>
        private void document_Submit(mshtml.HTMLFormElementClass form, string body)
        {
            if (string.Compare(form.method, "POST", true) != 0)
            {
                Process.Start(body.Length == 0 ? form.action : form.action + "?" + body);
                return;
            }
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                byte[] page = client.UploadData(form.action, "POST", Encoding.ASCII.GetBytes(body));
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
                File.WriteAllBytes(file, page);
                Process.Start(file);
            }
        }

        /// <summary>
        /// 把HTML转成可读的纯文本：去掉标签，按段落、表格行换行。
        /// </summary>
        public static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|tr|div|h\d|li)>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</t[dh]>", "  ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", "");
            text = Regex.Replace(text, @"[ \t]*\r?\n\s*", "\r\n");
            return System.Net.WebUtility.HtmlDecode(text).Trim();
        }
    }
}

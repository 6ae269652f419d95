using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 以HTML模板显示实体内容的页面；模板中的 {字段名} 由GetData()第一张表第一行的同名字段替换。
    /// </summary>
    public abstract class AbstractContentPagePanel : AbstractPagePanel
    {
        protected string m_htmlPage = string.Empty;
        protected string menuPath = null;
        protected Talrevan.Client.UI.Controls.Html.WebBrowser m_browser;
        private string m_text = string.Empty;
        /// <summary>
        /// Each panel owns one temporary file; it is rewritten on every Reload and deleted on
        /// Dispose.
        /// </summary>
        private string m_file = Path.GetTempFileName();

        public AbstractContentPagePanel()
        {
            m_browser = new Talrevan.Client.UI.Controls.Html.WebBrowser();
            m_browser.Dock = DockStyle.Fill;
            m_browser.MouseUp += new MouseEventHandler(m_browser_MouseUp);
            this.Controls.Add(m_browser);
            this.Size = new Size(600, 400);
        }

        public abstract DataSet GetData();

        public override void Reload()
        {
            string html = RenderPage(m_htmlPage, GetData());
            // Print and PrintPreview send this plain-text copy to the printer, not the rendered
            // HTML.
            m_text = Talrevan.Client.UI.Controls.Html.WebBrowser.HtmlToText(html);
            File.WriteAllText(m_file, html, Encoding.UTF8);
            // The browser loads the page from the file, so the file must be written before Url is
            // set.
            m_browser.Url = m_file;
        }

        public void Print()
        {
            PrintPages(new string[] { m_text }, false);
        }

        public void PrintPreview()
        {
            PrintPages(new string[] { m_text }, true);
        }

        /// <summary>
        /// 读取程序目录下的模板并填入数据
        /// </summary>
        public static string RenderPage(string htmlPage, DataSet data)
        {
            // The template path is relative to the application directory.
            string html = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, htmlPage), Encoding.UTF8);
            if (data == null || data.Tables.Count == 0 || data.Tables[0].Rows.Count == 0)
                return html;
            DataRow row = data.Tables[0].Rows[0];
            foreach (DataColumn column in data.Tables[0].Columns)
            {
                // Values are HTML-encoded before they are substituted, e.g. {Name} with Name "A&B"
                // becomes A&amp;B. Placeholders with no matching column stay in the page
                // unchanged.
                html = html.Replace("{" + column.ColumnName + "}", System.Web.HttpUtility.HtmlEncode(row[column].ToString()));
            }
            return html;
        }

        /// <summary>
        /// 打印（或预览）若干页文本，每项内容从新的一页开始
        /// </summary>
        public static void PrintPages(string[] pages, bool preview)
        {
            PrintDocument document = new PrintDocument();
            int page = 0;
            string rest = null;
            Font font = new Font("宋体", 10);
            // The counters are reset at BeginPrint, so every printing run or preview render starts
            // again from the first item.
            document.BeginPrint += delegate { page = 0; rest = null; };
            document.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                // rest holds the unprinted remainder of the current item; null means the next item
                // starts on a fresh page.
                if (rest == null)
                    rest = pages[page];
                int chars, lines;
                // chars is the number of characters that fit inside the margin bounds; only that
                // many are drawn on this page.
                e.Graphics.MeasureString(rest, font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
                e.Graphics.DrawString(rest.Substring(0, chars), font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
                rest = rest.Substring(chars);
                if (rest.Length == 0)
                {
                    rest = null;
                    page++;
                }
                e.HasMorePages = page < pages.Length;
            };
            if (preview)
            {
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = document;
                    dialog.ShowDialog();
                }
            }
            else
            {
                try
                {
                    document.Print();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("打印失败：" + ex.Message, "打印", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void m_browser_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || menuPath == null)
                return;
            MenuService menuService = (MenuService)ServiceManager.Services.GetService(typeof(MenuService));
            menuService.ShowContextMenu(this, m_entityId, menuPath, m_browser, e.X, e.Y);
        }

        protected override void Dispose(bool disposing)
        {
            File.Delete(m_file);
            base.Dispose(disposing);
        }
    }
}

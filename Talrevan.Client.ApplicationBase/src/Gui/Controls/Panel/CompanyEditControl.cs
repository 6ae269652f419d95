using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using TabPage = Talrevan.Client.UI.MagicLibrary.Controls.TabPage;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    /// <summary>
    /// 企业资料编辑页：公司表的每个文字字段一行（标签＋文本框，文本框的Tag为字段名）。
    /// </summary>
    public class CompanyEditControl : UserControl
    {
        /// <summary>
        /// The single page holds every row, so callers get a one-element array.
        /// </summary>
        private TabPage[] m_tabPages;

        /// <summary>
        /// Columns that locate the record or its source page; they are kept as loaded.
        /// </summary>
        private static readonly string[] HiddenFields = { "Url", "PostData", "Method", "FromWeb" };

        public CompanyEditControl()
        {
            TabPage page = new TabPage();
            page.Title = "基本信息";
            int y = 8;
            // Only string columns of the company table get a row; HiddenFields are skipped. Each
            // box's Tag holds the column name so values can be matched back to their columns.
            foreach (DataColumn column in new CompanyData().Companys.Columns)
            {
                if (column.DataType != typeof(string) || Array.IndexOf(HiddenFields, column.ColumnName) >= 0)
                    continue;
                Label label = new Label();
                DataRow legend = CustomizeManager.Instance.GetFieldLegendRow(column.ColumnName);
                // The customized legend name is used when one exists, otherwise the raw column
                // name.
                label.Text = (legend == null ? column.ColumnName : legend["LegendName"]) + "：";
                label.TextAlign = ContentAlignment.MiddleRight;
                label.Location = new Point(8, y);
                label.Size = new Size(90, 21);
                TextBox text = new TextBox();
                text.Tag = column.ColumnName;
                text.Location = new Point(100, y);
                text.Size = new Size(400, 21);
                text.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                page.Controls.Add(label);
                page.Controls.Add(text);
                // Rows are 26 pixels apart: a 21-pixel box plus a 5-pixel gap.
                y += 26;
            }
            page.AutoScroll = true;
            m_tabPages = new TabPage[] { page };
            // Height grows with the rows and is capped at 520. For example, 10 rows end at y =
            // 268, giving 308. From 19 rows on, the cap applies and the page's AutoScroll shows
            // the rest.
            this.Size = new Size(520, Math.Min(y + 40, 520));
        }

        public TabPage[] TabPages
        {
            get { return m_tabPages; }
        }
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Client.Pattern;
using Talrevan.Client.Shell;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.UI.Controls.ListView;
using Talrevan.Client.UI.Controls.ListView.Sorting;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.ListView
{
    /// <summary>
    /// 客户资料列表：显示Subject当前页，勾选、查看来源网页、打印勾选的客户。
    /// </summary>
    public class CompanyListView : SmartListView, IObserver
    {
        private ISubject m_subject = null;
        private bool m_selecting = false;

        public CompanyListView()
        {
            this.CheckBoxes = true;
            this.HideSelection = false;
            this.MultiSelect = false;
            this.CreateColumnsHeader();
            this.SelectedIndexChanged += new EventHandler(CompanyListView_SelectedIndexChanged);
            this.MouseUp += new MouseEventHandler(CompanyListView_MouseUp);
        }

        /// <summary>
        /// 列与搜索结果列表相同：序号、定制的列表字段、来源网站
        /// </summary>
        private void CreateColumnsHeader()
        {
            // The first column shows the row number, not a field; Renumber fills it in.
            SmartListViewColumnHeader header = SmartListView.GetSmartListViewColumnHeader(typeof(int));
            header.Text = "序号";
            header.Width = 50;
            this.Columns.Add(header);
            DataView dataView = CustomizeManager.Instance.GetCustomizeView("ListViews");
            // Columns follow the configured PositionOrder. Each column's Tag holds its field name,
            // which m_subject_DataChanged uses to fill the cells.
            dataView.Sort = " PositionOrder  ASC";
            for (int i = 0; i < dataView.Count; i++)
            {
                DataRow row = CustomizeManager.Instance.GetFieldLegendRow(dataView[i]["headerField"].ToString());
                header = SmartListView.GetSmartListViewColumnHeader(typeof(string));
                header.Text = row["LegendName"].ToString();
                header.Width = 120;
                // TextAlign is parsed case-insensitively; a value that is not a
                // HorizontalAlignment name throws.
                header.TextAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), dataView[i]["TextAlign"].ToString(), true);
                header.Tag = dataView[i]["headerField"].ToString();
                this.Columns.Add(header);
            }
            header = SmartListView.GetSmartListViewColumnHeader(typeof(string));
            header.Text = "来源网站";
            header.Width = 120;
            header.Tag = "FromWeb";
            this.Columns.Add(header);
        }

        public ISubject Subject
        {
            get { return m_subject; }
            set
            {
                if (m_subject != null)
                {
                    m_subject.DataChanged -= new EventHandler(m_subject_DataChanged);
                    m_subject.ItemChanged -= new EventHandler(m_subject_ItemChanged);
                    if (m_subject is PageableSubject)
                        ((PageableSubject)m_subject).PageIndexChanged -= new EventHandler(Renumber);
                }
                m_subject = value;
                if (m_subject != null)
                {
                    m_subject.DataChanged += new EventHandler(m_subject_DataChanged);
                    m_subject.ItemChanged += new EventHandler(m_subject_ItemChanged);
                    if (m_subject is PageableSubject)
                        ((PageableSubject)m_subject).PageIndexChanged += new EventHandler(Renumber);
                }
                // The list is rebuilt at once, so setting Subject to null empties it.
                m_subject_DataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 勾选或选中的第一个客户的编号
        /// </summary>
        public Guid SelectedCompanyId
        {
            get
            {
                // Only the selected item counts; when nothing is selected the result is
                // Guid.Empty.
                if (this.SelectedItems.Count == 0)
                    return Guid.Empty;
                return (Guid)((DataRowView)this.SelectedItems[0].Tag)["CompanyId"];
            }
        }

        private void m_subject_DataChanged(object sender, EventArgs e)
        {
            this.BeginUpdate();
            this.Items.Clear();
            if (m_subject != null && m_subject.CurrentView != null)
            {
                foreach (DataRowView rowView in m_subject.CurrentView)
                {
                    string[] subItems = new string[this.Columns.Count];
                    subItems[0] = string.Empty;
                    for (int i = 1; i < this.Columns.Count; i++)
                    {
                        string field = (string)this.Columns[i].Tag;
                        // A column whose field is absent from the current view gets an empty cell.
                        subItems[i] = rowView.Row.Table.Columns.Contains(field) ? rowView[field].ToString() : string.Empty;
                    }
                    ListViewItem item = new ListViewItem(subItems);
                    item.Tag = rowView;
                    this.Items.Add(item);
                }
            }
            this.EndUpdate();
            Renumber(this, EventArgs.Empty);
        }

        /// <summary>
        /// The page index changes after the page's rows arrive, so the numbers follow it here.
        /// </summary>
        private void Renumber(object sender, EventArgs e)
        {
            PageableSubject subject = m_subject as PageableSubject;
            // Numbering continues across pages. For example, page index 2 with a page size of 20
            // starts at 41. A negative page index counts as page 0.
            int start = subject == null ? 0 : Math.Max(subject.CurrentPageIndex, 0) * subject.PageSize;
            for (int i = 0; i < this.Items.Count; i++)
                this.Items[i].Text = (start + i + 1).ToString();
        }

        private void m_subject_ItemChanged(object sender, EventArgs e)
        {
            // m_selecting breaks the loop between list selection and the subject's current item,
            // so each side skips the change the other has just made.
            if (m_selecting || m_subject.CurrentItem == null)
                return;
            foreach (ListViewItem item in this.Items)
            {
                // Rows are matched by the underlying DataRow, not by the DataRowView instance.
                if (((DataRowView)item.Tag).Row == m_subject.CurrentItem.Row)
                {
                    m_selecting = true;
                    item.Selected = true;
                    item.EnsureVisible();
                    m_selecting = false;
                    return;
                }
            }
        }

        private void CompanyListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_selecting || m_subject == null || this.SelectedItems.Count == 0)
                return;
            m_selecting = true;
            m_subject.CurrentItem = (DataRowView)this.SelectedItems[0].Tag;
            m_selecting = false;
        }

        private void CompanyListView_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.GetItemAt(e.X, e.Y);
            if (e.Button != MouseButtons.Right || item == null)
                return;
            // A right-click first selects the row under the cursor, so the context menu acts on
            // that row.
            item.Selected = true;
            // The commands get this list as Owner and the selected company's id as Tag.
            MenuService menuService = (MenuService)ServiceManager.Services.GetService(typeof(MenuService));
            menuService.ShowContextMenu(this, SelectedCompanyId, "/System/ContextMenu/CompanyListView", this, e.X, e.Y);
        }

        /// <summary>
        /// 打开选中客户的来源网页：GET 交给桌面浏览器，POST 由搜索列表的隐藏表单提交。
        /// </summary>
        public void Navigate()
        {
            if (this.SelectedItems.Count == 0)
                return;
            DataRowView row = (DataRowView)this.SelectedItems[0].Tag;
            string url = row["Url"].ToString();
            string postData = row["PostData"].ToString();
            // Method is compared case-insensitively. Anything other than Post opens in the desktop
            // browser, with PostData appended as a query string when present; e.g. "a" and "b=1"
            // give "a?b=1".
            if (string.Compare(row["Method"].ToString(), "Post", true) == 0)
            {
                SearchListPanel.Instance.Navigate(url, postData);
                return;
            }
            ShellExecute shell = new ShellExecute();
            shell.Path = postData.Length == 0 ? url : url + "?" + postData;
            shell.Execute();
        }

        /// <summary>
        /// 打印勾选的客户，每个客户一页；计入体验版的打印计数。
        /// </summary>
        public void PrintAllCheckedCompany()
        {
            if (this.CheckedItems.Count == 0)
            {
                MessageBox.Show("请在要打印的客户前打勾！");
                return;
            }
            PropertyService service = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            int count = service.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0);
            // The stored counter caps the total printed across sessions at 300. For example, 290
            // already printed plus 11 checked is refused.
            if (count + this.CheckedItems.Count > 300)
            {
                MessageBox.Show("体验版用户最多只能打印300条信息！");
                return;
            }
            // The counter is raised before printing starts, so a print that fails still counts.
            service.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", count + this.CheckedItems.Count);
            string[] pages = new string[this.CheckedItems.Count];
            for (int i = 0; i < pages.Length; i++)
            {
                Guid id = (Guid)((DataRowView)this.CheckedItems[i].Tag)["CompanyId"];
                // Each checked company is fetched again and rendered from Company.htm as plain
                // text, one entry per company, so each company starts on a new page.
                pages[i] = Talrevan.Client.UI.Controls.Html.WebBrowser.HtmlToText(AbstractContentPagePanel.RenderPage("Company.htm", ServiceInterfaces.Company.GetCompanyById(id)));
            }
            AbstractContentPagePanel.PrintPages(pages, false);
        }
    }
}

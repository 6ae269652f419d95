/*
 * A check-box list dialog for browsing the available target sites, searching them by keyword or
 * category, and opening one in the shell. Loading the form and every search run Initialize.
 * Initialize refills the list from Configuration.GetAllAvailableTargetWeb. It then ticks the rows
 * whose TargetWebId matches one of the current user's sites. An unfiltered result also rebuilds
 * the keyword box's shell autocomplete from site names and addresses. Each list item carries its
 * data row in Tag, which the ticking, opening and select-all code reads or acts on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrevan.Business.Application.Entities;
using Talrevan.Client.Shell;
using static Talrevan.Business.ServiceInterfaces;
using Talrevan.Client.UI.Controls.ListView;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// Dialog listing the available target sites with check boxes. The current user's sites are
    /// ticked again on every load and search.
    /// </summary>
    public class TargetWebListViewDialog : Form
    {
        private Button btnCancel;
        private Button btnOK;
        private Label label1;
        private TextBox txtKeyword;
        private Label label2;
        private ComboBox cboCategory;
        private Button btnSearch;
        private System.ComponentModel.Container components = null;

        public TargetWebListViewDialog()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which fills the items. Index 0 is the empty entry,
            // so the first load applies no category filter.
            this.cboCategory.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires every handler. The list uses check boxes and details
        /// view. The category combo's items begin with an empty entry, which the constructor
        /// selects after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            lsvTargetWeb = new SmartListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            btnCancel = new Button();
            btnOK = new Button();
            label1 = new Label();
            txtKeyword = new TextBox();
            label2 = new Label();
            cboCategory = new ComboBox();
            btnSearch = new Button();
            label3 = new Label();
            btnNavigate = new Button();
            chkAll = new CheckBox();
            SuspendLayout();

            // 
            // lsvTargetWeb
            // 
            lsvTargetWeb.CheckBoxes = true;
            lsvTargetWeb.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5 });
            lsvTargetWeb.FullRowSelect = true;
            lsvTargetWeb.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lsvTargetWeb.Location = new Point(12, 64);
            lsvTargetWeb.Name = "lsvTargetWeb";
            lsvTargetWeb.Size = new Size(560, 296);
            lsvTargetWeb.TabIndex = 0;
            lsvTargetWeb.View = System.Windows.Forms.View.Details;
            lsvTargetWeb.ItemActivate += new EventHandler(lsvTargetWeb_ItemActivate);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "编号";
            columnHeader1.Width = 51;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "网站名称";
            columnHeader2.Width = 188;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "网址";
            columnHeader3.Width = 121;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "类别";
            columnHeader4.Width = 64;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "加入时间";
            columnHeader5.Width = 132;
            // 
            // btnCancel
            // 
            btnCancel.FlatStyle = FlatStyle.Popup;
            btnCancel.Location = new Point(488, 368);
            btnCancel.Name = "btnCancel";
            btnCancel.TabIndex = 1;
            btnCancel.Text = "取消";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOK
            // 
            btnOK.FlatStyle = FlatStyle.Popup;
            btnOK.Location = new Point(400, 368);
            btnOK.Name = "btnOK";
            btnOK.TabIndex = 2;
            btnOK.Text = "保存";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // label1
            // 
            label1.Location = new Point(12, 32);
            label1.Name = "label1";
            label1.TabIndex = 3;
            label1.Text = "网站名称或域名:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtKeyword
            // 
            txtKeyword.Location = new Point(120, 32);
            txtKeyword.Name = "txtKeyword";
            txtKeyword.Size = new Size(184, 21);
            txtKeyword.TabIndex = 4;
            txtKeyword.Text = "";
            // 
            // label2
            // 
            label2.Location = new Point(312, 32);
            label2.Name = "label2";
            label2.Size = new Size(40, 23);
            label2.TabIndex = 5;
            label2.Text = "类别:";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cboCategory
            // 
            cboCategory.Items.AddRange(new object[] { "", "B2B", "B2C", "IT", "电子、电力、电源/电气、电器、开关", "服装/鞋帽/纺织/皮具", "化工/化学", "黄页", "机械、设备", "建筑/建材", "金属、材料", "旅游网", "农林牧渔/食品", "人才网", "仪器仪表", "印刷/纸业/包装", "运输/物流", "展览" });
            cboCategory.Location = new Point(352, 32);
            cboCategory.Name = "cboCategory";
            cboCategory.Size = new Size(136, 20);
            cboCategory.TabIndex = 6;
            // 
            // btnSearch
            // 
            btnSearch.FlatStyle = FlatStyle.Popup;
            btnSearch.Location = new Point(496, 32);
            btnSearch.Name = "btnSearch";
            btnSearch.TabIndex = 7;
            btnSearch.Text = "查找";
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // 
            // label3
            // 
            label3.ForeColor = Color.Blue;
            label3.Location = new Point(12, 0);
            label3.Name = "label3";
            label3.Size = new Size(540, 23);
            label3.TabIndex = 9;
            label3.Text = "请在下面的列表中选择对您有用的网站并打勾保存，这样可以避免不必要的干扰";
            label3.TextAlign = ContentAlignment.TopRight;
            // 
            // btnNavigate
            // 
            btnNavigate.FlatStyle = FlatStyle.Popup;
            btnNavigate.Location = new Point(192, 368);
            btnNavigate.Name = "btnNavigate";
            btnNavigate.Size = new Size(172, 23);
            btnNavigate.TabIndex = 10;
            btnNavigate.Text = "打开当前选定的选中的网站";
            btnNavigate.Click += new EventHandler(btnNavigate_Click);
            // 
            // chkAll
            // 
            chkAll.FlatStyle = FlatStyle.Popup;
            chkAll.Location = new Point(24, 367);
            chkAll.Name = "chkAll";
            chkAll.TabIndex = 11;
            chkAll.Text = "全选";
            chkAll.CheckedChanged += new EventHandler(chkAll_CheckedChanged);
            // 
            // TargetWebListViewDialog
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(584, 400);
            Controls.Add(chkAll);
            Controls.Add(btnNavigate);
            Controls.Add(label3);
            Controls.Add(btnSearch);
            Controls.Add(cboCategory);
            Controls.Add(label2);
            Controls.Add(txtKeyword);
            Controls.Add(label1);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(lsvTargetWeb);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TargetWebListViewDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "目标网站清单";
            Load += new EventHandler(TargetWebListViewDialog_Load);
            ResumeLayout(false);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Trimming turns a keyword of only spaces into an empty string. With an empty
            // category, that search counts as unfiltered in Initialize and rebuilds the
            // autocomplete list.
            string keyword = this.txtKeyword.Text.Trim();
            // The combo box text is read, not the selected item, so typed text also filters. "全部"
            // is stripped so that choice means no category.
            string category = this.cboCategory.Text.Replace("全部", "");
            this.Initialize(keyword, category);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Passing this form as owner keeps the notice in front of the dialog.
            MessageBox.Show(this, "体验帐号为公用帐号,为避免影响其他体验用户使用,您的设置不会被保存", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Nothing is persisted here. Setting DialogResult closes the dialog when it is shown
            // modally.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each call creates a new ShellAutoComplete bound to the keyword box. Reading Handle
        /// creates the text box's window if it does not exist yet.
        /// </summary>
        public void SetAutoComplete(TargetWebData data)
        {
            ShellAutoComplete autoComplete = new ShellAutoComplete();
            autoComplete.EditHandle = this.txtKeyword.Handle;
            autoComplete.ACOptions = ShellAutoComplete.AutoCompleteOptions.SHACF_DEFAULT;
            // Each assignment ORs more flags into the previous value. The final set is the default
            // flags plus the file-system, URL-history, directory and file-system-only flags.
            autoComplete.ACOptions = autoComplete.ACOptions |
                                     ShellAutoComplete.AutoCompleteOptions.SHACF_FILESYSTEM |
                                     ShellAutoComplete.AutoCompleteOptions.SHACF_URLHISTORY;
            autoComplete.ACOptions = autoComplete.ACOptions |
                                     ShellAutoComplete.AutoCompleteOptions.SHACF_FILESYS_DIRS |
                                     ShellAutoComplete.AutoCompleteOptions.SHACF_FILESYS_ONLY;

            // ListSource is cast back to SourceCustomList to set its strings, which are the site
            // names followed by the addresses.
            autoComplete.ListSource = new SourceCustomList();
            ((SourceCustomList)autoComplete.ListSource).StringList = GetCustomList(data);

            // Any failure to attach the shell autocomplete is ignored, and the text box then works
            // without suggestions.
            try
            {
                autoComplete.SetAutoComplete(true);
            }
            catch
            {
            }
        }

        private string[] GetCustomList(TargetWebData data)
        {
            // The counter is shared by both loops and is not reset between them, so addresses
            // start at index Rows.Count. An empty table yields an empty array.
            int i = 0;
            // The array is twice the row count: names fill the first half and addresses the
            // second. Three rows give six entries, names at 0 to 2 and addresses at 3 to 5.
            string[] strArr = new string[data.TargetWebs.Rows.Count * 2];
            foreach (TargetWebData.TargetWebsRow targetWeb in data.TargetWebs.Rows)
            {
                strArr[i] = targetWeb.Name;
                i++;
            }

            foreach (TargetWebData.TargetWebsRow targetWeb in data.TargetWebs.Rows)
            {
                strArr[i] = targetWeb.Url;
                i++;
            }

            return strArr;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes a modal dialog as OK does, but without the notice.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Rebuilds the list from the search result. Rows are numbered from 1 in the first column,
        /// and each item's Tag holds its row for ticking and opening.
        /// </summary>
        private void Initialize(string keyword, string category)
        {
            // Clearing first means a search replaces the previous result. Ticks the user set by
            // hand are lost, and only the user's saved sites are ticked again afterwards.
            lsvTargetWeb.Items.Clear();
            TargetWebData tempData = Configuration.GetAllAvailableTargetWeb(keyword, category);
            int i = 0;
            foreach (TargetWebData.TargetWebsRow row in tempData.TargetWebs)
            {
                ++i;
                // The array is sized by the column count, which is five from InitializeComponent.
                // Indexes 0 to 4 follow the column order. An added column would stay blank, and
                // with fewer than five columns the writes below throw IndexOutOfRangeException.
                string[] strArr = new string[this.lsvTargetWeb.Columns.Count];
                strArr[0] = i.ToString();
                strArr[1] = row.Name;
                strArr[2] = row.Url;
                strArr[3] = row.Category;
                // The date is formatted in the current culture's short form, without the time.
                strArr[4] = row.CreationTime.ToShortDateString();
                ListViewItem listViewItem = new ListViewItem(strArr);
                listViewItem.Tag = row;
                lsvTargetWeb.Items.Add(listViewItem);
            }

            // Must run after the items are added, since it matches their Tags.
            InitializeUserWeb();
            lsvTargetWeb.AutoSize();
            // Suggestions are built only from an unfiltered result, so they cover every available
            // site.
            if (keyword.Length == 0 && category.Length == 0)
            {
                SetAutoComplete(tempData);
            }
        }

        /// <summary>
        /// Ticks every listed site whose TargetWebId is among the current user's sites. Other items
        /// keep their checked state.
        /// </summary>
        protected void InitializeUserWeb()
        {
            // The user's sites are fetched once per call and then scanned for each list item.
            TargetWebData tempData = Configuration.GetAvailableTargetWebByUserId();
            foreach (ListViewItem listViewItem in this.lsvTargetWeb.Items)
            {
                // The scan stops at the first match. With 50 items and 10 user sites, there are at
                // most 500 comparisons.
                foreach (TargetWebData.TargetWebsRow userWeb in tempData.TargetWebs)
                {
                    if (((TargetWebData.TargetWebsRow)listViewItem.Tag).TargetWebId == userWeb.TargetWebId)
                    {
                        listViewItem.Checked = true;
                        break;
                    }
                }
            }
        }

        private void TargetWebListViewDialog_Load(object sender, EventArgs e)
        {
            // Empty keyword and category make the first fill unfiltered, so it also sets up the
            // autocomplete.
            this.Initialize(String.Empty, String.Empty);
        }

        private SmartListView lsvTargetWeb;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private Label label3;
        private Button btnNavigate;
        private CheckBox chkAll;

        /// <summary>
        /// Raised when an item is activated, which is a double-click by default. It opens the site
        /// the same way the open button does.
        /// </summary>
        private void lsvTargetWeb_ItemActivate(object sender, EventArgs e)
        {
            this.Navigate();
        }

        private void Navigate()
        {
            // The message box has no owner, unlike the OK notice.
            if (lsvTargetWeb.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择要查看的站点！");
                return;
            }
            // With several rows selected, only the first is opened.
            ListViewItem item = lsvTargetWeb.SelectedItems[0];
            TargetWebData.TargetWebsRow row = (TargetWebData.TargetWebsRow)item.Tag;
            string url = row.Url;
            // The row's Url is given to ShellExecute as its path and launched. The dialog itself
            // does not check the address.
            ShellExecute shellExecute = new ShellExecute();
            shellExecute.Path = url;
            shellExecute.Execute();
        }

        private void btnNavigate_Click(object sender, EventArgs e)
        {
            this.Navigate();
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Overrides the pre-ticked user sites in both directions.
            foreach (ListViewItem item in this.lsvTargetWeb.Items)
            {
                item.Checked = chkAll.Checked;
            }
        }
    }
}

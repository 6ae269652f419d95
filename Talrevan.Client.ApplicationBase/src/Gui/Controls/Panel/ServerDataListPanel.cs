/*
 * Builds a company search panel on the inherited tab page: a row of filters (keyword, source
 * website, province, city, start and end date) above a company list view with a select-all box at
 * the bottom. The combo boxes are filled from lookup tables and from the cached target-website
 * list. Choosing a province rebuilds the city list, and a change in the website cache rebuilds the
 * source list. Search copies the filter values into the panel's subject, cast as CompanySubject,
 * then resets it and fetches the first page.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Talrevan.Client.Pattern;
using Talrevan.Client.UI.Controls.ComboBox;
using Talrevan.Client.UI.Controls.CheckBox;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Gui;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    /// <summary>
    /// 客户资料列表面板
    /// </summary>
    public class ServerDataListPanel : AbstractListPanel
    {
        private Label lblKeyword;
        private ThinCheckBox chkAll;
        private ComboBox cboCity;
        private ComboBox cboProvince;
        private ComboBox cboFromWeb;
        private Label lblTo;
        private TextBox txtKeyword;
        private Button btnSearch;
        private TextBox txtStartDate;
        private TextBox txtEndDate;
        private PictureBox picStartDate;
        private PictureBox picEndDate;
        private ToolTip toolTip;

        /// <summary>
        /// Field initializers run before the constructor body, so this is looked up from the global
        /// service manager before InitializeComponent2 runs.
        /// </summary>
        PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
        
        public ServerDataListPanel()
        {
            // The controls must exist before the binding calls below, and the province
            // SelectedIndexChanged handler has to be attached before SelectedIndex is set.
            InitializeComponent2();

            // Selecting index 0 moves the selection from -1 to the "all provinces" entry and
            // raises cboProvince_SelectedIndexChanged. That handler fills cboCity, so the city box
            // already has a selection when Search first runs.
            BindComboBox("Provinces", cboProvince, "全部省份");
            if (cboProvince.Items.Count > 0) cboProvince.SelectedIndex = 0;
            BindFromWeb();
            if (cboFromWeb.Items.Count > 0) cboFromWeb.SelectedIndex = 0;

            // Any DataChanged raised by the cache rebuilds the source list. The rebuild resets the
            // selection to the first entry, so the user's chosen source is lost.
            TargetWebDataCacher.Instance.DataChanged += new EventHandler(Instance_DataChanged);

            this.Load += new EventHandler(ServerDataListPanel_Load);
        }

        /// <summary>
        /// 绑定信息来源
        /// </summary>
        private void BindFromWeb()
        {
            // The first entry carries an empty Value, which Search passes on as "no source
            // filter". Its null Tag marks it as the placeholder.
            cboFromWeb.Items.Clear();
            ComboBoxItem item0 = new ComboBoxItem();
            item0.Name = "全部来源";
            item0.Value = "";
            item0.Tag = null;
            cboFromWeb.Items.Add(item0);

            TargetWebData data = TargetWebDataCacher.Instance.TargetWebData;
            foreach (TargetWebData.TargetWebsRow row in data.TargetWebs)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Name = row.Name;
                item.Value = row.Url.ToLower().Replace("http://", "");
                // The full TargetWebs row is kept in Tag; the filter itself uses only Value.
                item.Tag = row;
                cboFromWeb.Items.Add(item);
            }

            if (cboFromWeb.Items.Count > 0) cboFromWeb.SelectedIndex = 0;
        }

        /// <summary>
        /// 绑定下拉列表
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="ctl"></param>
        /// <param name="blankTip"></param>
        private void BindComboBox(string tableName, ComboBox ctl, string blankTip)
        {
            // Fills any combo box from a named lookup table. It adds a placeholder with an empty
            // Value, then one entry per view row, with the row's Name as both display text and
            // filter value.
            DataView dv = LookUpManager.Instance.GetLookUp(tableName);
            // Only the province list is sorted, on its PyCode column; other tables keep the order
            // in which the view returns them.
            if (tableName == "Provinces")
                dv.Sort = "PyCode ";
            ctl.Items.Clear();
            ComboBoxItem item0 = new ComboBoxItem();
            item0.Name = blankTip;
            item0.Value = "";
            item0.Tag = null;
            ctl.Items.Add(item0);
            for (int i = 0; i < dv.Count; i++)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Name = dv[i]["Name"].ToString();
                item.Value = dv[i]["Name"].ToString();
                // The DataRow is kept in Tag because the province handler reads its ReferenceId to
                // load that province's cities.
                item.Tag = dv[i].Row;
                ctl.Items.Add(item);
            }
        }

        /// <summary>
        /// Creates the list control lazily as a CompanyListView the first time it is read.
        /// chkAll_CheckedChanged casts m_listControl to that type.
        /// </summary>
        protected override System.Windows.Forms.Control ListControl
        {
             get
             {
                if (m_listControl == null)
                    m_listControl = new CompanyListView();
                return m_listControl;
            }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent2()
        {
            // Creates the filter controls and adds them to the inherited tab page. They are laid
            // out left to right on one row near y=10, with the select-all box anchored to the
            // bottom.
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblKeyword = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtKeyword = new System.Windows.Forms.TextBox();
            this.txtEndDate = new System.Windows.Forms.TextBox();
            this.txtStartDate = new System.Windows.Forms.TextBox();
            this.chkAll = new Talrevan.Client.UI.Controls.CheckBox.ThinCheckBox();
            this.picEndDate = new System.Windows.Forms.PictureBox();
            this.picStartDate = new System.Windows.Forms.PictureBox();
            this.cboCity = new System.Windows.Forms.ComboBox();
            this.cboFromWeb = new System.Windows.Forms.ComboBox();
            this.cboProvince = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip();

            m_tabPage.Controls.Add(this.btnSearch);
            m_tabPage.Controls.Add(this.lblKeyword);
            m_tabPage.Controls.Add(this.lblTo);
            m_tabPage.Controls.Add(this.txtKeyword);
            m_tabPage.Controls.Add(this.cboCity);
            m_tabPage.Controls.Add(this.cboFromWeb);
            m_tabPage.Controls.Add(this.cboProvince);
            m_tabPage.Controls.Add(this.txtStartDate);
            m_tabPage.Controls.Add(this.picEndDate);
            m_tabPage.Controls.Add(this.picStartDate);
            m_tabPage.Controls.Add(this.chkAll);
            m_tabPage.Controls.Add(this.txtEndDate);

            // m_listControl is read directly here, not through ListControl, so it must already be
            // assigned. The list is moved down to y=38 and made 30 pixels shorter to leave room
            // for the filter row.
            m_listControl.Location = new Point(8, 38);
            m_listControl.Size = new Size(m_listControl.Size.Width, m_listControl.Size.Height - 30);

            //
            // lblKeyword
            //
            this.lblKeyword.Text = "关键字：";
            this.lblKeyword.TextAlign = ContentAlignment.MiddleLeft;
            this.lblKeyword.Size = new System.Drawing.Size(60, 21);
            this.lblKeyword.Location = new System.Drawing.Point(8, 10);
            this.lblKeyword.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            //
            // chkAll
            //
            this.chkAll.Size = new System.Drawing.Size(60, 23);
            this.chkAll.Text = "全选";
            this.chkAll.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            // Anchored left and bottom, so the box stays below the list when the panel is resized.
            this.chkAll.Location = new System.Drawing.Point(70, 305);
            this.chkAll.CheckedChanged += new EventHandler(chkAll_CheckedChanged);
            //
            // txtKeyword
            //
            this.txtKeyword.Text = "";
            this.txtKeyword.Location = new System.Drawing.Point(68, 10);
            this.txtKeyword.Size = new System.Drawing.Size(80, 21);
            this.txtKeyword.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Pressing Enter in the keyword box runs the same Search as the button.
            this.txtKeyword.KeyDown += new KeyEventHandler(txtKeyword_KeyDown);
            //
            // cboFromWeb
            //
            this.cboFromWeb.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboFromWeb.Location = new System.Drawing.Point(151, 10);
            this.cboFromWeb.Size = new System.Drawing.Size(152, 21);
            this.cboFromWeb.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // This later assignment overrides the DropDown set above, so the user can only pick
            // listed entries and SelectedItem always holds a ComboBoxItem.
            this.cboFromWeb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFromWeb.MaxDropDownItems = 20;
            //
            // cboProvince
            //
            this.cboProvince.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboProvince.Location = new System.Drawing.Point(306, 10);
            this.cboProvince.Size = new System.Drawing.Size(70, 21);
            this.cboProvince.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.cboProvince.MaxDropDownItems = 20;
            // As with the source box, DropDownList is the style that takes effect.
            this.cboProvince.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboProvince.SelectedIndexChanged += new EventHandler(cboProvince_SelectedIndexChanged);
            //
            // cboCity
            //
            this.cboCity.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboCity.Location = new System.Drawing.Point(379, 10);
            this.cboCity.Size = new System.Drawing.Size(70, 21);
            this.cboCity.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.cboCity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCity.MaxDropDownItems = 20;
            //
            // txtStartDate
            //
            this.txtStartDate.Location = new System.Drawing.Point(452, 10);
            this.txtStartDate.Size = new System.Drawing.Size(60, 21);
            this.txtStartDate.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // 19 characters leaves room for a short date plus the 9-character time that the
            // calendar pickers append.
            this.txtStartDate.MaxLength = 19;
            this.txtStartDate.BackColor = System.Drawing.Color.White;
            //
            // picStartDate
            //
            this.picStartDate.Location = new System.Drawing.Point(515, 12);
            this.picStartDate.Size = new System.Drawing.Size(16, 15);
            this.picStartDate.Name = "picStartDate";
            this.picStartDate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picStartDate.Click += new EventHandler(picStartDate_Click);
            this.picStartDate.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // One resource service lookup supplies the calendar icon for both date pickers.
            ResourceService resourceService = (ResourceService)ServiceManager.Services.GetService(typeof(ResourceService));
            this.picStartDate.Image = resourceService.GetBitmap("Icons.16x16.Calendar");
            //
            // lblTo
            //
            this.lblTo.Text = "-";
            this.lblTo.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTo.Size = new System.Drawing.Size(15, 21);
            this.lblTo.Location = new System.Drawing.Point(533, 10);
            this.lblTo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            //
            // txtEndDate
            //
            this.txtEndDate.Location = new System.Drawing.Point(550, 10);
            this.txtEndDate.Size = new System.Drawing.Size(60, 21);
            this.txtEndDate.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.txtEndDate.MaxLength = 19;
            this.txtEndDate.BackColor = System.Drawing.Color.White;
            //
            // picEndDate
            //
            this.picEndDate.Location = new System.Drawing.Point(613, 12);
            this.picEndDate.Size = new System.Drawing.Size(16, 15);
            this.picEndDate.Name = "picEndDate";
            this.picEndDate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picEndDate.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.picEndDate.Image = resourceService.GetBitmap("Icons.16x16.Calendar");
            this.picEndDate.Click += new EventHandler(picEndDate_Click);
            //
            // btnSearch
            //
            this.btnSearch.FlatStyle = FlatStyle.System;
            this.btnSearch.Text = "查找";
            this.btnSearch.Size = new System.Drawing.Size(50, 23);
            this.btnSearch.Location = new System.Drawing.Point(635, 8);
            this.btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.btnSearch.Click += new EventHandler(btnSearch_Click);
        }

        /// <summary>
        /// Runs the search with whatever values the filter controls currently hold.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Search();
        }

        private void txtKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.Search();
        }

        /// <summary>
        /// 查找
        /// </summary>
        private void Search()
        {
            // The dates are parsed only to validate them, and an empty box skips the check. On a
            // parse failure the user sees a message, the box gets focus, and the method returns
            // before the subject is changed.
            try
            {
                if (this.txtStartDate.Text.Length > 0)
                    DateTime.Parse(this.txtStartDate.Text);
            }
            catch
            {
                MessageBox.Show("日期格式不正确！");
                this.txtStartDate.Focus();
                return;
            }
            try
            {
                if (this.txtEndDate.Text.Length > 0)
                    DateTime.Parse(this.txtEndDate.Text);
            }
            catch
            {
                MessageBox.Show("日期格式不正确！");
                this.txtEndDate.Focus();
                return;
            }

            // After validation, the filters are copied onto the subject as the raw text and combo
            // values, not as parsed dates. The subject is then reset before the first page is
            // fetched, so paging starts over with the new criteria.
            CompanySubject companysubject = (CompanySubject)this.Subject;
            companysubject.Keyword = this.txtKeyword.Text;
            companysubject.Province = ((ComboBoxItem)cboProvince.SelectedItem).Value;
            // Any exception while reading the city selection is swallowed, and City is left
            // holding its previous value.
            try { companysubject.City = ((ComboBoxItem)cboCity.SelectedItem).Value; }
            catch { }
            companysubject.StartDate = this.txtStartDate.Text;
            companysubject.EndDate = this.txtEndDate.Text;
            // An empty Value from the placeholder entry means no source filter.
            companysubject.FromWeb = ((ComboBoxItem)cboFromWeb.SelectedItem).Value;
            ((PageableSubject)this.Subject).Reset();
            ((PageableSubject)this.Subject).GetFirstPage();
        }

        /// <summary>
        /// 起始日期点击时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picStartDate_Click(object sender, EventArgs e)
        {
            // The dialog is disposed when the block ends. If the user cancels, the date box keeps
            // its current text.
            using (MonthCalendarDialog dlg = new MonthCalendarDialog())
            {
                // Appending midnight makes the range start at the beginning of the chosen day.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    this.txtStartDate.Text = dlg.SelectedDate.ToShortDateString() + " 00:00:00";
            }
        }


        /// <summary>
        /// 截止日期点击时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picEndDate_Click(object sender, EventArgs e)
        {
            using (MonthCalendarDialog dlg = new MonthCalendarDialog())
            {
                // Appending 23:59:59 makes the whole chosen end day fall within the range.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    this.txtEndDate.Text = dlg.SelectedDate.ToShortDateString() + " 23:59:59";
            }
        }

        /// <summary>
        /// Sets every row's check state to match the select-all box, then gives focus back to the
        /// list.
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in ((CompanyListView)this.m_listControl).Items)
            {
                item.Checked = chkAll.Checked;
            }
            this.m_listControl.Focus();
        }

        /// <summary>
        /// 面板加载时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerDataListPanel_Load(object sender, EventArgs e)
        {
            // Shown each time Load fires, owned by the workbench window cast to a Form.
            MessageBox.Show((Form)WorkbenchSingleton.Workbench, "体验版帐号为公用帐号，您当前要看到的数据是很多用户共同收集的数据!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Rebuilds the city list for the newly selected province, always starting with an "all
        /// cities" entry that has an empty Value.
        /// </summary>
        private void cboProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            //重绑定城市
            cboCity.Items.Clear();
            ComboBoxItem item0 = new ComboBoxItem();
            item0.Name = "全部城市";
            item0.Value = "";
            item0.Tag = null;
            cboCity.Items.Add(item0);

            ComboBoxItem item = (ComboBoxItem)cboProvince.SelectedItem;
            // The "all provinces" placeholder has a null Tag, so in that case the city box holds
            // only the placeholder. Otherwise the ReferenceId Guid from the province row selects
            // which cities to load.
            if (item.Tag != null)
            {
                DataRow row = (DataRow)item.Tag;
                Guid provinceId = (Guid)row["ReferenceId"];
                DataView dv = LookUpManager.Instance.GetCitiesByProvinceId(provinceId);
                for (int i = 0; i < dv.Count; i++)
                {
                    ComboBoxItem cityItem = new ComboBoxItem();
                    cityItem.Name = dv[i]["Name"].ToString();
                    cityItem.Value = dv[i]["Name"].ToString();
                    cityItem.Tag = dv[i].Row;
                    cboCity.Items.Add(cityItem);
                }
            }
            // Selecting the first entry resets the city filter to "all cities" whenever the
            // province changes.
            if (cboCity.Items.Count > 0)
                cboCity.SelectedIndex = 0;
        }
        #region Instance_DataChanged(sender,e)

        /// <summary>
        /// Rebuilds the source list from the cache's current data each time the cache reports a
        /// change.
        /// </summary>
        private void Instance_DataChanged(object sender, EventArgs e)
        {
            this.BindFromWeb();
        }
        #endregion
    }
}

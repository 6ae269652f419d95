/*
 * Builds the brief search side panel. It has three tabs, and the instant-search tab holds a
 * target-site combo box, a condition area filled by the engine, six "not empty" filter check boxes
 * and start/stop buttons. Choosing a site loads that site's search engine host, caching it under
 * the site's lowercased URL, hands it to SearchListPanel and shows its condition panel.
 * SetFilterBox then disables the filters the site cannot serve. The filter boxes are kept through
 * PropertyService keys, and engine Starting/Finished events lock and unlock the controls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Net;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Base;
using Talrevan.Client.Pattern;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Core.Properties;
using Talrevan.Client.UI.MagicLibrary.Controls;
using Talrevan.Client.UI.Controls;
using Talrevan.SearchEngine.Core;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.UI.Controls.ComboBox;
using Talrevan.Client.Shell;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    public class SearchBriefContentPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Shared property store used to remember the six filter check boxes across sessions; the
        /// same key strings are read in the constructor and written by SetFilterBox and the
        /// CheckedChanged handlers.
        /// </summary>
        private PropertyService ps = 
            (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));        
        private Talrevan.Client.UI.MagicLibrary.Controls.TabControl BriefTab;
        private Talrevan.Client.UI.MagicLibrary.Controls.TabPage tabInTime;
        private Talrevan.Client.UI.MagicLibrary.Controls.TabPage tabShortCut;
        private Talrevan.Client.UI.MagicLibrary.Controls.TabPage tabOneKey;
        private ShortCutPanel shortCutPanel;
        private OneKeyPanel oneKeyPanel;
        private Talrevan.Client.UI.Controls.Miscellaneous.DoubleLine doubleLine1;
        private System.Windows.Forms.Panel panelCondition;
        private System.Windows.Forms.Label lblTargetWeb;
        private System.Windows.Forms.LinkLabel lblEditTargetWeb;
        private System.Windows.Forms.ComboBox cboTargetWeb;
        private System.Windows.Forms.LinkLabel lblTip;
        private System.Windows.Forms.LinkLabel lblMore;

        private System.Windows.Forms.CheckBox rdoPerson;
        private System.Windows.Forms.CheckBox rdoPhone;
        private System.Windows.Forms.CheckBox rdoFax;
        private System.Windows.Forms.CheckBox rdoMobilePhone;
        private System.Windows.Forms.CheckBox rdoWeb;
        private System.Windows.Forms.CheckBox rdoEmailAddress;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblCopyRight;
        protected System.Windows.Forms.Button btnStart;
        protected System.Windows.Forms.Button btnStop;
        /// <summary>
        /// Host of the site that is selected now; null until a site's engine has loaded. The Start,
        /// Stop and Closing handlers all act on this one host.
        /// </summary>
        private ISearchEngineHost searchEngineHost = null;        
        /// <summary>
        /// Cache of loaded hosts keyed by the lowercased site URL, so reselecting a site reuses its
        /// host instead of creating a new one and subscribing its events again.
        /// </summary>
        protected Hashtable searchEngineHosts = new Hashtable();

        /// <summary>
        /// Natural height of the current engine panel, recorded before any clamping, so
        /// tabInTime_SizeChanged can recompute the layout from the unclamped value.
        /// </summary>
        private int searchPanelHeight = 0;       
        private System.Windows.Forms.Label label1;



        /// <summary>
        /// Order matters here: the buttons are created before Initialize because selecting the
        /// first site positions them, and the filter boxes are loaded before their CheckedChanged
        /// handlers are attached, so loading does not write the values straight back.
        /// </summary>
        public SearchBriefContentPanel()
        {
            InitializeComponent();

            // Start and stop buttons are built in code rather than in InitializeComponent; they
            // are placed on tabInTime and moved later by the selection and resize handlers.
            btnStart = new Button();
            btnStart.FlatStyle = FlatStyle.System;
            btnStart.Name = "btnStart";
            btnStart.Height = 24;  // 23 pixels draw no text with the tab's 12-pixel font under Mono
            btnStart.Text = "开始搜索";
            btnStart.Click +=new EventHandler(btnStart_Click);

            btnStop = new Button();
            btnStop.FlatStyle = FlatStyle.System;
            btnStop.Name = "btnStop";
            btnStop.Height = 24;
            btnStop.Text = "停止搜索";
            // Stop stays disabled until the engine raises Starting.
            btnStop.Enabled = false;
            btnStop.Click +=new EventHandler(btnStop_Click);

            tabInTime.Controls.Add(btnStart);
            tabInTime.Controls.Add(btnStop);

            lblCopyRight.Text = "©2005 - 2008 " + ConfigurationSettings.AppSettings["Talrevan.Product.Company"];
            ((Form)WorkbenchSingleton.Workbench).Closing += new CancelEventHandler(SearchBriefContentPanel_Closing);
            
            // Each box starts from its stored value, or unchecked when no value is stored.
            rdoPerson.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.Person", false);
            rdoPhone.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.Phone", false);
            rdoFax.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.Fax", false);
            rdoEmailAddress.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.EmailAddress", false);
            rdoWeb.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.Web", false);
            rdoMobilePhone.Checked = ps.GetProperty("Talrevan.SearchEngine.Core.Filter.MobilePhone", false);            
            
            // Initialize selects the first site, which runs cboTargetWeb_SelectedIndexChanged and
            // SetFilterBox before the handlers below exist, so SetFilterBox writes any cleared
            // filter to the store itself.
            Initialize();                 
            rdoPerson.CheckedChanged += new EventHandler(rdoPerson_CheckedChanged);
            rdoFax.CheckedChanged += new EventHandler(rdoFax_CheckedChanged);
            rdoPhone.CheckedChanged += new EventHandler(rdoPhone_CheckedChanged);
            rdoEmailAddress.CheckedChanged += new EventHandler(rdoEmailAddress_CheckedChanged);
            rdoMobilePhone.CheckedChanged += new EventHandler(rdoMobilePhone_CheckedChanged);
            rdoWeb.CheckedChanged += new EventHandler(rdoWeb_CheckedChanged);
            // Enter in the combo and leaving the combo both resolve the typed text to a site
            // through FindTargetWeb.
            cboTargetWeb.KeyUp += new KeyEventHandler(cboTargetWeb_KeyUp);
            cboTargetWeb.Validated += new EventHandler(cboTargetWeb_Validated);
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attaches shell autocomplete to the edit box inside the combo, suggesting site names and
        /// URLs from GetCustomList.
        /// </summary>
        private void SetAutoComplete()
        {
            ShellAutoComplete auto = new ShellAutoComplete();
            ShellApi.ComboBoxInfo pcbi = new ShellApi.ComboBoxInfo();
            pcbi.cbSize = Marshal.SizeOf(pcbi);
            // Reading Handle makes the combo create its window, so its edit child can be queried.
            bool ret = ShellApi.GetComboBoxInfo(cboTargetWeb.Handle, ref pcbi);

            if (ret)
            {
                if(pcbi.hwndEdit != IntPtr.Zero) {
                    auto.EditHandle = pcbi.hwndEdit;
                } 
                else {
                    // A DropDownList combo has no edit child, so autocomplete cannot attach;
                    // InitializeComponent sets the DropDown style.
                    throw( new Exception("ComboBox must have the DropDown style!") );
                }
            }

            // Flags are combined from zero: suggest, append, search, filter prefixes, Tab to
            // accept and the arrow keys to drop the list.
            auto.ACOptions = 0;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_AUTOSUGGEST;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_AUTOAPPEND;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_SEARCH;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_FILTERPREFIXES;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_USETAB;
            auto.ACOptions |= ShellAutoComplete.AutoCompleteOptions.ACO_UPDOWNKEYDROPSLIST;

            SourceCustomList source = new SourceCustomList();
            source.StringList = GetCustomList();
            auto.ListSource = source;
            auto.SetAutoComplete(true);
        }

        /// <summary>
        /// Returns every available site name followed by every URL. For example, 3 rows give 6
        /// entries: names at indices 0 to 2 and URLs at 3 to 5.
        /// </summary>
        private string[] GetCustomList()
        {
            // Suggestions come from AllAvailableTargetWeb, not from the TargetWebData table that
            // fills the combo, so a typed site missing from the list can still be suggested and is
            // then added by FindTargetWeb.
            TargetWebData targetWebs = TargetWebDataCacher.Instance.AllAvailableTargetWeb;
            string[] list = new string[targetWebs.TargetWebs.Rows.Count * 2];
            int index = 0;

            foreach(TargetWebData.TargetWebsRow targetWeb in targetWebs.TargetWebs.Rows){
                list[index] = targetWeb.Name;
                index ++;
            }

            foreach (TargetWebData.TargetWebsRow targetWeb in targetWebs.TargetWebs.Rows)
            {
                list[index] = targetWeb.Url;
                index ++;
            }
            return list;
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.BriefTab = new Talrevan.Client.UI.MagicLibrary.Controls.TabControl();
            this.tabInTime = new Talrevan.Client.UI.MagicLibrary.Controls.TabPage();
            this.tabShortCut = new Talrevan.Client.UI.MagicLibrary.Controls.TabPage();
            this.tabOneKey = new Talrevan.Client.UI.MagicLibrary.Controls.TabPage();
            this.shortCutPanel = new ShortCutPanel();
            this.oneKeyPanel = new OneKeyPanel();
            this.doubleLine1 = new Talrevan.Client.UI.Controls.Miscellaneous.DoubleLine();
            this.panelCondition = new System.Windows.Forms.Panel();      
            this.lblTargetWeb = new System.Windows.Forms.Label();
            this.lblEditTargetWeb = new System.Windows.Forms.LinkLabel();
            this.cboTargetWeb = new System.Windows.Forms.ComboBox();
            this.lblTip = new System.Windows.Forms.LinkLabel();
            this.lblMore = new System.Windows.Forms.LinkLabel();
            this.lblCopyRight = new System.Windows.Forms.Label();

            this.rdoPerson = new System.Windows.Forms.CheckBox();
            this.rdoEmailAddress = new System.Windows.Forms.CheckBox();
            this.rdoFax = new System.Windows.Forms.CheckBox();
            this.rdoPhone = new System.Windows.Forms.CheckBox();
            this.rdoMobilePhone = new System.Windows.Forms.CheckBox();
            this.rdoWeb = new System.Windows.Forms.CheckBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.BriefTab.Appearance = Talrevan.Client.UI.MagicLibrary.Controls.TabControl.VisualAppearance.IDE;
            this.BriefTab.BackColor = System.Drawing.Color.DodgerBlue;
            this.BriefTab.Location = new System.Drawing.Point(3, 8);
            this.BriefTab.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.BriefTab.ForeColor = System.Drawing.SystemColors.Window;
            this.BriefTab.Name = "BriefTab";
            this.BriefTab.PositionTop = true;
            this.BriefTab.IDEPixelArea = false;
            this.BriefTab.SelectedIndex = 0;
            this.BriefTab.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right;
            this.BriefTab.SelectedTab = this.tabInTime;
            this.BriefTab.Size = new System.Drawing.Size(276, 378);
            this.BriefTab.TabIndex = 0;
            this.BriefTab.TabPages.AddRange(new Talrevan.Client.UI.MagicLibrary.Controls.TabPage[] {
                                                                                                   this.tabInTime,
                                                                                                   this.tabShortCut,
                                                                                                   this.tabOneKey});            
            this.tabInTime.BackColor = Color.FromArgb(240, 240, 240);
            this.tabInTime.Location = new System.Drawing.Point(0, 0);
            this.tabInTime.Name = "tabInTime";
            this.tabInTime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tabInTime.Size = new System.Drawing.Size(276, 378);
            this.tabInTime.TabControl = this.BriefTab;
            this.tabInTime.SizeChanged += new EventHandler(tabInTime_SizeChanged);
            this.tabInTime.TabIndex = 0;
            this.tabInTime.Title = "即时搜索";

            this.tabShortCut.BackColor = Color.FromArgb(240, 240, 240);
            this.tabShortCut.Location = new System.Drawing.Point(0, 0);
            this.tabShortCut.Name = "tabShortCut";
            this.tabShortCut.Selected = false;
            this.tabShortCut.Size = new System.Drawing.Size(276, 378);
            this.tabShortCut.TabControl = this.BriefTab;
            this.tabShortCut.TabIndex = 1;
            this.tabShortCut.Title = "快捷搜索";

            this.tabOneKey.BackColor = Color.FromArgb(240, 240, 240);
            this.tabOneKey.Location = new System.Drawing.Point(0, 0);
            this.tabOneKey.Name = "tabOneKey";
            this.tabOneKey.Selected = false;
            this.tabOneKey.Size = new System.Drawing.Size(276, 378);
            this.tabOneKey.TabControl = this.BriefTab;
            this.tabOneKey.TabIndex = 1;
            this.tabOneKey.Title = "一键搜索";

            this.shortCutPanel.Dock = DockStyle.Fill;
            this.oneKeyPanel.Dock = DockStyle.Fill;

            this.doubleLine1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.doubleLine1.Location = new System.Drawing.Point(15, 387);
            this.doubleLine1.Name = "doubleLine1";
            this.doubleLine1.Size = new System.Drawing.Size(250, 6);
            this.doubleLine1.TabIndex = 7;

            this.panelCondition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelCondition.Location = new System.Drawing.Point(8, 165);
            this.panelCondition.Name = "panelCondition";
            this.panelCondition.Size = new System.Drawing.Size(264, 179);
            this.panelCondition.TabIndex = 32;

            this.lblTargetWeb.Location = new System.Drawing.Point(8, 8);
            this.lblTargetWeb.Name = "lblTargetWeb";
            this.lblTargetWeb.Size = new System.Drawing.Size(168, 23);
            this.lblTargetWeb.TabIndex = 33;
            this.lblTargetWeb.Text = "选择您要搜索的目标网站：";
            this.lblTargetWeb.TextAlign = ContentAlignment.MiddleLeft;

            this.lblEditTargetWeb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblEditTargetWeb.Location = new System.Drawing.Point(228, 32);
            this.lblEditTargetWeb.Name = "lblEditTargetWeb";
            this.lblEditTargetWeb.Size = new System.Drawing.Size(50, 23);
            this.lblEditTargetWeb.TabIndex = 33;
            this.lblEditTargetWeb.TabStop = true;
            this.lblEditTargetWeb.Text = "更多>>";
            this.lblEditTargetWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEditTargetWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEditTargetWeb_LinkClicked);
            
            this.cboTargetWeb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboTargetWeb.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboTargetWeb.Location = new System.Drawing.Point(8, 32);
            this.cboTargetWeb.MaxDropDownItems = 20;
            this.cboTargetWeb.Name = "cboTargetWeb";
            this.cboTargetWeb.Size = new System.Drawing.Size(215, 20);
            this.cboTargetWeb.TabIndex = 34;
            this.cboTargetWeb.SelectedIndexChanged += new System.EventHandler(this.cboTargetWeb_SelectedIndexChanged);
            
            this.lblTip.Location = new System.Drawing.Point(160, 8);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(40, 23);
            this.lblTip.TabIndex = 35;
            this.lblTip.TabStop = true;
            this.lblTip.Text = "提示";
            this.lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblTip_LinkClicked);
            
            this.lblMore.Location = new System.Drawing.Point(200, 8);
            this.lblMore.Name = "lblMore";
            this.lblMore.Size = new System.Drawing.Size(92, 23);
            this.lblMore.TabIndex = 35;
            this.lblMore.TabStop = true;
            this.lblMore.Text = "更多...";
            this.lblMore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMore.Visible = false;
            this.lblMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMore_LinkClicked);
           
            this.lblCopyRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblCopyRight.Font = new System.Drawing.Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))); 
            this.lblCopyRight.Location = new System.Drawing.Point(6, 394);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCopyRight.Size = new System.Drawing.Size(253, 18);
            this.lblCopyRight.TabIndex = 36;
            this.lblCopyRight.Text = "©2006 " + ConfigurationSettings.AppSettings["Talrevan.Product.Company"];
                                                                                            
            this.rdoPerson.FlatStyle = FlatStyle.System;
            this.rdoPerson.Location = new System.Drawing.Point(8, 101);
            this.rdoPerson.Name = "rdoPerson";
            this.rdoPerson.Size = new System.Drawing.Size(100, 21);
            this.rdoPerson.TabIndex = 37;
            this.rdoPerson.Text = "联系人不为空";
            
            this.rdoEmailAddress.FlatStyle = FlatStyle.System;
            this.rdoEmailAddress.Location = new System.Drawing.Point(120, 101);
            this.rdoEmailAddress.Name = "rdoEmailAddress";
            this.rdoEmailAddress.Size = new System.Drawing.Size(120, 21);
            this.rdoEmailAddress.TabIndex = 40;
            this.rdoEmailAddress.Text = "电子邮件不为空";
            
            this.rdoFax.FlatStyle = FlatStyle.System;
            this.rdoFax.Location = new System.Drawing.Point(120, 80);
            this.rdoFax.Name = "rdoFax";
            this.rdoFax.Size = new System.Drawing.Size(100, 21);
            this.rdoFax.TabIndex = 39;
            this.rdoFax.Text = "传真不为空";
            
            this.rdoPhone.FlatStyle = FlatStyle.System;
            this.rdoPhone.Location = new System.Drawing.Point(8, 80);
            this.rdoPhone.Name = "rdoPhone";
            this.rdoPhone.Size = new System.Drawing.Size(100, 21);
            this.rdoPhone.TabIndex = 38;
            this.rdoPhone.Text = "电话不为空";

            this.rdoMobilePhone.FlatStyle = FlatStyle.System;
            this.rdoMobilePhone.Location = new System.Drawing.Point(8, 122);
            this.rdoMobilePhone.Name = "rdoMobilePhone";
            this.rdoMobilePhone.Size = new System.Drawing.Size(100, 21);
            this.rdoMobilePhone.TabIndex = 43;
            this.rdoMobilePhone.Text = "手机不为空";            

            this.rdoWeb.FlatStyle = FlatStyle.System;
            this.rdoWeb.Location = new System.Drawing.Point(120, 122);
            this.rdoWeb.Name = "rdoWeb";
            this.rdoWeb.Size = new System.Drawing.Size(120, 21);
            this.rdoWeb.TabIndex = 42;
            this.rdoWeb.Text = "企业网址不为空";

            this.lblFilter.Location = new System.Drawing.Point(8, 60);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(270, 21);
            this.lblFilter.TabIndex = 41;
            this.lblFilter.Text = "设定筛选条件:(网站不提供的字段不能打勾)";

            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(8, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(270, 23);
            this.label1.TabIndex = 44;
            this.label1.Text = "同时勾选多项,可能搜不到数据或数据量极少";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.tabInTime.Controls.Add(this.label1);                        
            this.tabInTime.Controls.Add(this.lblCopyRight);
            this.tabInTime.Controls.Add(this.lblMore);
            this.tabInTime.Controls.Add(this.lblTip);
            this.tabInTime.Controls.Add(this.lblEditTargetWeb);
            this.tabInTime.Controls.Add(this.cboTargetWeb);
            this.tabInTime.Controls.Add(this.lblTargetWeb);
            this.tabInTime.Controls.Add(this.panelCondition);
            this.tabInTime.Controls.Add(this.rdoPerson);
            this.tabInTime.Controls.Add(this.rdoPhone);
            this.tabInTime.Controls.Add(this.rdoFax);
            this.tabInTime.Controls.Add(this.rdoEmailAddress);
            this.tabInTime.Controls.Add(this.lblFilter);
            this.tabInTime.Controls.Add(this.rdoWeb);
            this.tabInTime.Controls.Add(this.rdoMobilePhone);

            this.tabShortCut.Controls.Add(this.shortCutPanel);

            this.tabOneKey.Controls.Add(this.oneKeyPanel);

            this.Controls.Add(this.doubleLine1);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.BriefTab);

            this.Name = "SearchBriefContentPanel";
            this.AutoScroll = true;
            this.Size = new System.Drawing.Size(280, 416);
            this.ResumeLayout(false);

        }
        #endregion
        
        /// <summary>
        /// Refills the combo from the synchronized site table, keeping each row in Tag and its
        /// Block in Value for ObjectFactory. It also runs again after the site-edit dialog closes
        /// with OK; the host cache is kept.
        /// </summary>
        private void Initialize() 
        {            
            cboTargetWeb.Items.Clear();
            TargetWebDataCacher.Instance.Synchronize();
            TargetWebData targetWebs = TargetWebDataCacher.Instance.TargetWebData;            
            
            foreach(TargetWebData.TargetWebsRow targetWeb in targetWebs.TargetWebs.Rows){
                ComboBoxItem item = new ComboBoxItem();
                item.Name = targetWeb.Name;
                item.Value = targetWeb.Block;
                item.Tag = targetWeb;
                cboTargetWeb.Items.Add(item);               
            }
            
            // Selecting index 0 raises SelectedIndexChanged, which loads the first site's engine;
            // with an empty table the combo stays unselected.
            cboTargetWeb.SelectedIndex = -1;
            if(cboTargetWeb.Items.Count > 0){
                cboTargetWeb.SelectedIndex = 0;
            }
            // Autocomplete is attached again after each refill.
            SetAutoComplete();
        }

        private void cboTargetWeb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The condition panel is cleared first. If loading fails below and the method returns
            // early, the panel stays empty, and searchEngineHost stays the host the result list
            // holds (none before the first site loads).
            panelCondition.Controls.Clear();
            ComboBoxItem item = (ComboBoxItem)cboTargetWeb.SelectedItem;
            // The cache key is the lowercased URL, so URLs that differ only in case share one
            // host.
            string url = ((TargetWebData.TargetWebsRow)item.Tag).Url.ToLower();
            if(searchEngineHosts.ContainsKey(url)) {
                // A cached host already had its engine events subscribed and BindEvent called, so
                // only the current host on SearchListPanel is switched.
                searchEngineHost = (AbstractSearchEngineHost)searchEngineHosts[url];
                SearchListPanel.Instance.SearchEngineHost = searchEngineHost;
            }
            else {
                try {
                // The row's Block value selects which host type ObjectFactory creates.
                searchEngineHost = (ISearchEngineHost)ObjectFactory.CreateInstanceByBlock(item.Value);                
                }
                catch(Exception) {   
                    MessageBox.Show("搜索引擎加载失败，可能您不是使用的最新版本或该目标站点引擎正在测试中！", "失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Subscribed once per newly created host; cached hosts are reused, so the handlers
                // are not attached twice.
                searchEngineHost.SearchEngine.Starting += new EventHandler(SearchEngine_Starting);                
                searchEngineHost.SearchEngine.Finished += new FinishedEventHandler(SearchEngine_Finished);
                try {
                    searchEngineHost.SearchEngine.Load(((TargetWebData.TargetWebsRow)item.Tag).TargetWebId);
                }
                catch(WebException) {
                    MessageBox.Show("无法连接到服务器！", "连接失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On a connection failure the new host is not cached, and the field reverts to
                    // the host SearchListPanel still shows; selecting this site again retries
                    // creation.
                    searchEngineHost = SearchListPanel.Instance.SearchEngineHost;
                    return;
                }

                searchEngineHosts.Add(url, searchEngineHost);
                SearchListPanel.Instance.SearchEngineHost = searchEngineHost;
                // BindEvent is called only for a newly created host, after it becomes
                // SearchListPanel's host.
                SearchListPanel.Instance.BindEvent();
            }
            
            // Reset runs on every selection, cached or new, before the engine's panel is fetched.
            searchEngineHost.SearchEngine.Reset();
            System.Windows.Forms.Panel panelSearch = searchEngineHost.GetPanel();
            this.searchPanelHeight = panelSearch.Height;
            // Clamp example: a tab 378 high with the condition area at 165 leaves 213; a 250-high
            // engine panel exceeds that, so the area gets 378 - 165 - 30 = 183, while a 150-high
            // panel keeps 150.
            if(panelSearch.Height > (tabInTime.Height - panelCondition.Location.Y)) {
                panelCondition.Height = tabInTime.Height - panelCondition.Location.Y - 30;
            }
            else {
                panelCondition.Height = panelSearch.Height;
            }
            // 将panelSearch放入已选择搜索工具的容器中。
            panelSearch.Dock = System.Windows.Forms.DockStyle.Fill;           
            panelCondition.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                panelSearch});
            // Docked to fill, the search panel has just taken the clamped height above, so the
            // size and the buttons, 15 pixels below it, keep within the tab.
            panelCondition.Size = new System.Drawing.Size(panelSearch.Width, panelSearch.Height);
            btnStart.Location = new Point(panelCondition.Location.X + 4, panelCondition.Location.Y + panelSearch.Height + 15);
            btnStop.Location = new Point(panelCondition.Location.X + 96, panelCondition.Location.Y + panelSearch.Height + 15);

            // The filter boxes are refreshed only after the panel is in place, and only when
            // loading succeeded.
            SetFilterBox(((TargetWebData.TargetWebsRow)item.Tag).TargetWebId);
        }

        /// <summary>
        /// Enables each filter whose field name occurs in the host's available-field string; for
        /// any other filter it unchecks the box, stores false and disables it. Enabled boxes keep
        /// their current check.
        /// </summary>
        private void SetFilterBox(Guid targetWebId)
        {
            string field = searchEngineHost.GetAvailableField(targetWebId);
            // The test is a substring match, so a field string containing "MobilePhone" also
            // passes the "Phone" test.
            if(field.IndexOf("Phone") == -1) {
                rdoPhone.Checked = false;
                // Stored directly because the CheckedChanged handlers are not yet attached when
                // this runs from the constructor.
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Phone", false);
                rdoPhone.Enabled = false;
            }
            else { 
                rdoPhone.Enabled = true;
            }

            if(field.IndexOf("Person") == -1) {
                rdoPerson.Checked = false;
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Person", false);
                rdoPerson.Enabled = false;
            }
            else {
                rdoPerson.Enabled = true;
            }

            if(field.IndexOf("MobilePhone") == -1) {
                rdoMobilePhone.Checked = false;
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.MobilePhone", false);
                rdoMobilePhone.Enabled = false;
            }
            else {
                rdoMobilePhone.Enabled = true;
            }

            if(field.IndexOf("Fax") == -1) {
                rdoFax.Checked = false;
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Fax", false);
                rdoFax.Enabled = false;
            }
            else {
                rdoFax.Enabled = true;
            }

            if(field.IndexOf("Web") == -1) {
                rdoWeb.Checked = false;
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Web", false);
                rdoWeb.Enabled = false;
            }
            else {
                rdoWeb.Enabled = true;
            }

            if(field.IndexOf("EmailAddress") == -1) {
                rdoEmailAddress.Checked = false;
                ps.SetProperty("Talrevan.SearchEngine.Core.Filter.EmailAddress", false);
                rdoEmailAddress.Enabled = false;
            }
            else {
                rdoEmailAddress.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the tip dialog without blocking, owned by the containing form.
        /// </summary>
        private void lblTip_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) //显示提示
        {
            TipEditDialog dialog = new TipEditDialog();            
            dialog.Owner = this.FindForm();
            dialog.Show();
        }

        /// <summary>
        /// This link starts hidden, but when shown it opens the site list as a modal dialog that is
        /// disposed on return.
        /// </summary>
        private void lblMore_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (TargetWebListDialog dialog = new TargetWebListDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Starting locks the site choice, the site-edit link and Start, and enables Stop, so the
        /// host cannot change while a search runs.
        /// </summary>
        private void SearchEngine_Starting(object sender, EventArgs e)
        {
            // Raised on the engine's thread; the controls are set on the window's thread.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                cboTargetWeb.Enabled = false;
                lblEditTargetWeb.Enabled = false;
                btnStart.Enabled = false;
                btnStop.Enabled = true;
            }));
        }

        /// <summary>
        /// Finished reverses every setting made in SearchEngine_Starting, again queued to the
        /// window's thread.
        /// </summary>
        private void SearchEngine_Finished(object sender, FinishedEventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                cboTargetWeb.Enabled = true;
                lblEditTargetWeb.Enabled = true;
                btnStart.Enabled = true;
                btnStop.Enabled = false;
            }));
        }     
     
        /// <summary>
        /// When the workbench form closes, only the current host is stopped: the stop is flagged as
        /// a user stop, the engine is stopped, and any worker thread still held is aborted.
        /// </summary>
        private void SearchBriefContentPanel_Closing(object sender, CancelEventArgs e)
        {
            if(searchEngineHost != null) {
                searchEngineHost.SearchEngine.IsStopByUser = true;
                searchEngineHost.SearchEngine.Stop();
                if(searchEngineHost.CurrentThread != null) {
                    searchEngineHost.CurrentThread.Abort();
                }
            }
        }

        /// <summary>
        /// Each filter handler writes its box's new state under the same key the constructor reads.
        /// </summary>
        private void rdoPerson_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Person", rdoPerson.Checked);
        }

        private void rdoFax_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Fax", rdoFax.Checked);
        }

        private void rdoPhone_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Phone", rdoPhone.Checked);
        }

        private void rdoEmailAddress_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.EmailAddress", rdoEmailAddress.Checked);
        }
        private void rdoMobilePhone_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.MobilePhone", rdoMobilePhone.Checked);
        }
        private void rdoWeb_CheckedChanged(object sender, System.EventArgs e)
        {
            ps.SetProperty("Talrevan.SearchEngine.Core.Filter.Web", rdoWeb.Checked);    
        }

        /// <summary>
        /// After the site-edit dialog returns OK, the combo is rebuilt and the first site selected
        /// again.
        /// </summary>
        private void lblEditTargetWeb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            using (TargetWebListViewDialog dialog = new TargetWebListViewDialog())
            {
                if ( dialog.ShowDialog(this) == DialogResult.OK )
                {
                    Initialize();                    
                }
            }
        }

        /// <summary>
        /// Recomputes the condition height when the tab resizes. With searchPanelHeight 250, a tab
        /// 378 high and the area at 165, the first branch gives 378 - 165 - 40 = 173.
        /// </summary>
        private void tabInTime_SizeChanged(object sender, System.EventArgs e)
        {
            if(this.searchPanelHeight > (tabInTime.Height - panelCondition.Location.Y)) {
                panelCondition.Height = tabInTime.Height - panelCondition.Location.Y - 40;
            }
            else if(this.searchPanelHeight + panelCondition.Location.Y + btnStart.Height + 40 > doubleLine1.Location.Y) {
                panelCondition.Height = searchPanelHeight - 40;
            }
            else {
                panelCondition.Height = searchPanelHeight;
            }

            // Here the buttons sit 10 pixels below the condition area, measured from its current
            // height.
            btnStart.Location = new Point(panelCondition.Location.X + 4, panelCondition.Location.Y + panelCondition.Height + 10);
            btnStop.Location = new Point(panelCondition.Location.X + 96, panelCondition.Location.Y + panelCondition.Height + 10);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // No site loaded yet: nothing to start.
            if(searchEngineHost == null)
                return;
            for(int i = 0; i < cboTargetWeb.Items.Count; i ++) {
                ComboBoxItem item = (ComboBoxItem)cboTargetWeb.Items[i];
                if(((DataRow)item.Tag)["Url"].ToString().ToLower() == "http://" + searchEngineHost.SearchEngine.TargetWeb.Name) {
                    cboTargetWeb.SelectedIndex = i;
                    break;
                }
            }
            ((AbstractSearchEngineHost)searchEngineHost).Start();
        }
        
        private void btnStop_Click(object sender, EventArgs e)
        {
            // The user-stop flag is set before Stop is asked of the host.
            searchEngineHost.SearchEngine.IsStopByUser = true;
            ((AbstractSearchEngineHost)searchEngineHost).Stop();
        }

        private void cboTargetWeb_Validated(object sender, System.EventArgs e)
        {
            FindTargetWeb();
        }

        /// <summary>
        /// Resolves the combo text to a site in three passes. First it looks for a listed item
        /// whose name or URL matches exactly, case included. Next it looks through all available
        /// sites and appends and selects a match. If neither matches, it shows a message and
        /// returns focus to the combo.
        /// </summary>
        private void FindTargetWeb()
        {
            bool found = false;
            for(int i = 0; i < cboTargetWeb.Items.Count; i ++) 
            {
                ComboBoxItem item = (ComboBoxItem)cboTargetWeb.Items[i];
                if(item.Name == cboTargetWeb.Text || ((DataRow)item.Tag)["Url"].ToString() == cboTargetWeb.Text) {
                    // Selecting an item raises SelectedIndexChanged, which loads that site's
                    // engine.
                    cboTargetWeb.SelectedIndex = i;
                    found = true;
                    break;
                }
            }
            // The second pass runs only when no listed item matched, so a site already in the
            // combo is not appended twice.
            if(!found) 
            {
                int authorisedCount = TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs.Rows.Count;
                for(int i = 0; i < authorisedCount; i ++)
                {
                    if(TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs[i].Url == cboTargetWeb.Text
                        || TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs[i].Name == cboTargetWeb.Text)
                    {
                        ComboBoxItem newItem = new ComboBoxItem();
                        newItem.Name = TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs[i].Name;
                        newItem.Value = TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs[i].Block;
                        newItem.Tag = TargetWebDataCacher.Instance.AllAvailableTargetWeb.TargetWebs[i];
                        cboTargetWeb.Items.Add(newItem);
                        // The appended row is selected, which loads its engine like any other
                        // choice.
                        cboTargetWeb.SelectedIndex = cboTargetWeb.Items.Count - 1;
                        found = true;
                        break;
                    }
                }
            }
            if(!found) 
            {
                MessageBox.Show("在系统中没有找到您要搜索的目标网站，只有加入到系统中的目标网站才可以搜索，请重新选择目标网站！",
                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboTargetWeb.Focus();
            }
        }

        /// <summary>
        /// Only the Enter key triggers the lookup; other keys are left to typing and autocomplete.
        /// </summary>
        private void cboTargetWeb_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode != Keys.Enter)
                return;
            FindTargetWeb();
        }
    }
}

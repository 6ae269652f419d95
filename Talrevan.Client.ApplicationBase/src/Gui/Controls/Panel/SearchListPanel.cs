/*
 * Shows the search engine's results as a list and reports the engine's progress in the status bar.
 * The static Instance is created when the type is first used. The caller sets SearchEngineHost and
 * then calls BindEvent, so the engine's events reach this panel's handlers. A two-second timer,
 * run on the control's thread, drains the engine's result queue into the list. It numbers rows
 * across pages of 100 and stops the host once a run has collected more than 1000 rows.
 * Double-clicking a row opens its source page, through the shell for GET or by submitting a form
 * in the embedded browser page for POST.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Web;
using System.Threading;
using Talrevan.Client.Core.Properties;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.Controls.ListView.Sorting;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.UI.Controls.ListView;
using Talrevan.Client.UI.Controls.Miscellaneous;
using Talrevan.Client.UI.Controls.Html;
using Talrevan.Client.UI.Controls.Tab;
using Talrevan.SearchEngine.Core;
using System.Data.OleDb;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.Shell;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.SearchEngine.Core.Components;


namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    /// <summary>
    /// 搜索结果列表面板
    /// </summary>
    public class SearchListPanel : System.Windows.Forms.UserControl
    {        
        #region  成员变量

        /// <summary>
        /// 单例对象
        /// </summary>
        public static readonly SearchListPanel Instance = new SearchListPanel();

        /// <summary>
        /// 搜索引擎主机
        /// </summary>
        private ISearchEngineHost searchEngineHost = null;

        /// <summary>
        /// 结果列表的Tab页面
        /// </summary>
        public ShadowTabControl m_TabControlList;
        /// <summary>
        /// 结果列表
        /// </summary>
        protected SmartListView m_listView;
        /// <summary>
        /// 双环线（位于结果列表下方
        /// </summary>
        private DoubleLine doubleLine;
        /// <summary>
        /// 结果列表Tab页面
        /// </summary>
        protected ShadowTabPage m_tabPage;

        /// <summary>
        /// 公司名称列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chCompanyName;
        /// <summary>
        /// 联系人列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chPerson;
        /// <summary>
        /// 电话列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chPhone;
        /// <summary>
        /// 传真列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chFax;
        /// <summary>
        /// 地址列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chAddress;
        /// <summary>
        /// 序号列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chReference;
        /// <summary>
        /// 电子邮件列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chEmailAddress;
        /// <summary>
        /// Web列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chWeb;
        /// <summary>
        /// 邮编列头
        /// </summary>
        private System.Windows.Forms.ColumnHeader chPostalCode;
        /// <summary>
        /// 底部信息Label
        /// </summary>
        private System.Windows.Forms.Label lblOK;
        /// <summary>
        /// WEB浏览器
        /// </summary>
        private Talrevan.Client.UI.Controls.Html.WebBrowser browser;

        /// <summary>
        /// 定时器（用于定时刷新结果列表
        /// </summary>
        protected System.Timers.Timer timer;

        /// <summary>
        /// Never read or assigned in this class.
        /// </summary>
        protected System.Windows.Forms.Control m_listControl = null;

        /// <summary>
        /// 状态显示服务
        /// </summary>
        private DefaultStatusBarService statusBarService = (DefaultStatusBarService)ServiceManager.Services.GetService(typeof(DefaultStatusBarService));

        /// <summary>
        /// Number of rows taken from the result queue since the last Starting event. timer_Elapsed
        /// compares it with 1000 to decide when to stop the host.
        /// </summary>
        protected int CollectedCounter = 0;

        #endregion  成员变量

        #region  属性

        /// <summary>
        /// 搜索引擎主机
        /// </summary>
        public ISearchEngineHost SearchEngineHost
        {
            // Returns the stored host, which is null until a caller assigns one.
            get
            {
                return searchEngineHost;
            }
            // Comparing against the current host means that assigning the same host again keeps
            // the rows already collected.
            set
            {
                //如果新的搜索引擎主机和原有的主机不同，则清除结果列表
                if (value != SearchEngineHost)
                {
                    // The list is only cleared once the designer controls exist. Otherwise the new
                    // host is simply stored.
                    if (m_listView != null)
                    {
                        m_listView.Items.Clear();
                        // Tag holds the page number that timer_Elapsed uses for row numbering, so
                        // resetting it to 0 restarts numbering at 1.
                        m_listView.Tag = 0;
                        // Both URL queues are reset so the new host does not skip URLs already
                        // visited, or inherit URLs queued, under the previous host. The new host's
                        // SearchEngine is dereferenced here.
                        VisitedTargetUrlQueue.SingletonInstance.Reset();
                        value.SearchEngine.TargetUrlHelper.AvailableTargetUrl.Reset();
                    }
                }            
                // The field is stored last, so the clearing above runs against the list before the
                // new host takes over.
                searchEngineHost = value;
            }
        }

        #endregion  属性

        #region  构造函数

        /// <summary>
        /// Protected, so the panel is reached through Instance. The order matters: columns must
        /// exist before the timer can fill rows, and the browser page must finish loading before
        /// Navigate can look up its form.
        /// </summary>
        protected SearchListPanel()
        {
            // Builds the controls, including the designer's column headers. CreateColumnsHeader
            // then replaces those headers.
            InitializeComponent();         
            //--显示客服热线
            lblOK.Text = ConfigurationSettings.AppSettings["ContactInformation"];
            //--创建表头
            CreateColumnsHeader();
            //--创建属性集
            PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            //--设置搜索完毕后关机属性标记为FALSE（默认情况下）
            ((DefaultProperties)properties).SetProperty("Talrevan.Client.Options.ShutDown", false);
            //--创建状态提示图片列表
            imageList = new ImageList();
            // The three icons added below take indexes 0, 1 and 2, and timer_Elapsed uses a row's
            // status code directly as its image index. For example, status 1 shows the second icon
            // added.
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            //--获得资源服务
            ResourceService resourceService = (ResourceService)ServiceManager.Services.GetService(typeof(ResourceService));
            //--向图片列表中添加状态提示图片资源
            imageList.Images.Add(resourceService.GetIcon("Icons.16x16.NewCompany"));
            imageList.Images.Add(resourceService.GetIcon("Icons.16x16.Merge"));
            imageList.Images.Add(resourceService.GetIcon("Icons.16x16.Repeat"));
            //--关联列表视图的图片列表
            m_listView.SmallImageList = imageList;
            //--重置列表视图的TAG属性
            m_listView.Tag = 0;
            //--绑定列表视图的项目变活事件
            m_listView.ItemActivate += new EventHandler(m_listView_ItemActivate);
            //--绑定列表视图的消息浮动显示事件
            m_listView.MouseHover += new EventHandler(m_listView_MouseHover);
            //--设置网站浏览器URL
            browser.Url = "res://" + Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "htmlResource.dll/Post.html";
            // Pumps messages until the resource page reports "complete". Navigate relies on the
            // form named thisForm in this page being available.
            while (browser.CurrentDocument.readyState.ToLower() != "complete")
            {
                Application.DoEvents();
            }
            //--设置定时器Tick事件执行间隔
            timer = new System.Timers.Timer();
            // Elapsed fires every 2000 ms. Because SynchronizingObject is set, each call is
            // marshalled to this control's thread.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.SynchronizingObject = this;  // the list is updated on the window's thread (X11 takes no calls from two threads)
            timer.Interval = 2000;
            //--启动定时器
            timer.Start();
        }

        #endregion  构造函数

        #region  外置函数方法
        /// <summary>
        /// Thin wrapper that passes the window handle and invert flag to the Win32 helper.
        /// searchEngineHost_Finished uses it to flash the workbench window.
        /// </summary>
        public static int FlashWindow(int hwnd, int bInvert) { return Talrevan.Client.Win32.User32.FlashWindow(hwnd, bInvert); }
        #endregion

        #region  公共方法

        /// <summary>
        /// 绑定相应的事件
        /// </summary>
        public void BindEvent()
        {
            //--绑定相应的事件
            //绑定[开始解析一个链接]事件的处理方法
            searchEngineHost.SearchEngine.BeforeParseTargetUrl +=new Talrevan.SearchEngine.Core.BeforeParseTargetUrlEventHandler(this.searchEngineHost_BeforeParseTargetUrl);
            //绑定搜索引擎的[结束]事件的处理方法
            searchEngineHost.SearchEngine.Finished += new Talrevan.SearchEngine.Core.FinishedEventHandler(this.searchEngineHost_Finished);
            //绑定搜索引擎的[开始]事件的处理方法
            searchEngineHost.SearchEngine.Starting += new System.EventHandler(this.SearchEngine_Starting);
            //绑定搜索引擎的[开始停止线程]事件的处理方法
            searchEngineHost.SearchEngine.StopingThread += new System.EventHandler(this.SearchEngine_StopingThread);
            //绑定开始推算查询字符串事件的的处理方法
            searchEngineHost.SearchEngine.QueryHelper.Querying += new QueryEventHandler(this.SearchEngine_Querying);
            //绑定开始推算页码索引事件的的处理方法
            searchEngineHost.SearchEngine.NavigateHelper.PageIndexChanged += new PageIndexChangedEventHandler(searchEngineHost_PageIndexChanged);
        }
        #endregion  公共方法    

        #region  内部私有表头列头创建函数方法

        /// <summary>
        ///  根据模型列表视图库创建结果列表的表头
        /// </summary>
        protected void CreateColumnsHeader()
        {
            // Columns are built in three parts, and timer_Elapsed depends on this order. Column 0
            // is the row number, the middle columns come from the customised view, and the last
            // column has the tag "FromWeb".
            try
            {
                m_listView.Columns.Clear();
                DataView dataView = Talrevan.Business.CustomizeManager.Instance.GetCustomizeView("ListViews");
                // Rows are ordered by PositionOrder ascending, so a view ordered 1, 2, 3 gives
                // columns 1, 2, 3 after the number column.
                dataView.Sort = " PositionOrder  ASC";
                
                // The number column has a null Tag. timer_Elapsed never reads Tag or Format for
                // index 0.
                SmartListViewColumnHeader header = SmartListView.GetSmartListViewColumnHeader(typeof(int));
                header.Text = "序号";
                header.Width = 100;
                header.TextAlign = HorizontalAlignment.Left;
                header.Tag = null;
                m_listView.Columns.Add(header);
                
                for (int i = 0; i < dataView.Count; i++)
                {
                    // The legend row supplies the header text and the number format. The view row
                    // supplies the field name and the alignment.
                    DataRow row = Talrevan.Business.CustomizeManager.Instance.GetFieldLegendRow(dataView[i]["headerField"].ToString());
                    header = SmartListView.GetSmartListViewColumnHeader(typeof(string));
                    header.Text = row["LegendName"].ToString();
                    // Alignment text is parsed case-insensitively, so "left" and "Left" both work.
                    header.TextAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), dataView[i]["TextAlign"].ToString(), true);
                    // Tag stores the field name that timer_Elapsed uses as the column name in each
                    // result's DataRow.
                    header.Tag = dataView[i]["headerField"].ToString();
                    // A non-empty Format makes timer_Elapsed parse the field as a double and
                    // format it with this string.
                    header.Format = row["Format"].ToString();
                    m_listView.Columns.Add(header);
                }

                header = SmartListView.GetSmartListViewColumnHeader(typeof(string));
                header.Text = "来源网站";
                header.TextAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), "left", true);
                header.Tag = "FromWeb";
                m_listView.Columns.Add(header);
            }
            catch (SqlException exp)
            {
                MessageBox.Show("系统遇到关键性错误,请退出重试!错误信息如下：\r\n" + exp.Message);
                // A SqlException while reading the view is treated as fatal: the message is shown
                // and the application exits. Other exceptions are not caught here.
                Application.Exit();
            }
        }
        #endregion  内置私有表头创建函数方法

        #region  内部搜索引擎事件处理函数方法

        /// <summary>
        /// 搜索和下载结束事件方法
        /// </summary>
        private void searchEngineHost_Finished(object sender, FinishedEventArgs e)
        {           
            // Runs when the engine finishes. It sets the status, flashes the workbench window and
            // queues the shutdown check.
            string message = "搜索结束！";
            this.SetStatusText(message);
            // The workbench is cast to a Form to get its handle, and the handle is narrowed to int
            // for FlashWindow.
            int hwnd = (int) (((Form) Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench).Handle);
            FlashWindow(hwnd, 1);
            // The shutdown check is posted to the window's thread so the Finished handler returns
            // without waiting on the modal ShutDownDialog.
            this.BeginInvoke(new MethodInvoker(ShutDown));

        }

        /// <summary>
        /// 搜索和下载结束时的关机处理
        /// </summary>
        private void ShutDown()
        {
            // Called through BeginInvoke from searchEngineHost_Finished, so it runs on the
            // control's thread.
            PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            //--获得关机属性标志
            bool isShutdown = ((DefaultProperties)properties).GetProperty("Talrevan.Client.Options.ShutDown", false);
            // The dialog is shown only when the shutdown option is set and the engine was not
            // stopped by the user. The constructor resets the option to false.
            if (isShutdown && this.searchEngineHost.SearchEngine.IsStopByUser == false)
            {              
                    ShutDownDialog dlg = new ShutDownDialog();
                    dlg.ShowDialog(this);                
             }
        }



        /// <summary>
        ///  开始解析一个链接时的处理方法
        /// </summary>
        private void searchEngineHost_BeforeParseTargetUrl(object sender, BeforeParseTargetUrlEventArgs e)
        {
            // Only the first entry of TargetUrls is reported.
            string message = "正在分析页面："+e.Url.TargetUrls[0].Path;
            // Post data is added to the message only when it is non-empty, followed by an
            // ellipsis.
            if (e.Url.TargetUrls[0].PostData.Length > 0)
                message += ",参数:" + e.Url.TargetUrls[0].PostData + "...";
            this.SetStatusText(message);
        }


        /// <summary>
        /// 开始推算页码时的处理方法
        /// </summary>
        private void searchEngineHost_PageIndexChanged(object sender, PageIndexChangedEventArgs e)
        {
            // Shown whenever the navigate helper reports a page index change. The index itself is
            // shown later by the timer.
            string message = "查询结果可能有多个分页，正在分析下一页...";
            this.SetStatusText(message);
        }

        /// <summary>
        /// 在状态栏显示文本
        /// </summary>
        /// <param name="text">文本</param>
        public void SetStatusText(string text)
        {
            // Writes to the main message area of the status bar service obtained when the field
            // was initialised.
            this.statusBarService.SetMessage(text); 
        }


        /// <summary>
        /// 在状态栏显示文本(状态栏的右侧）
        /// </summary>
        /// <param name="text">文本</param>
        private void SetProgressText(string text)
        {
            // Writes to the progress area. timer_Elapsed uses it for the queue and thread
            // counters.
            this.statusBarService.SetProgress(text); 
        }
        #endregion  内部搜索引擎事件处理函数方法

        #region  内部结果列表视图事件处理函数方法

        /// <summary>
        /// 双击项目激活事件处理函数方法
        /// </summary>
        private void m_listView_ItemActivate(object sender, EventArgs e)
        {
            //--获得PostData
            ListViewItem item = this.m_listView.SelectedItems[0];
            // The Tag holds the TargetUrl that timer_Elapsed built from the result's Url, PostData
            // and Method fields.
            TargetUrl url = (TargetUrl)item.Tag;
            // GET targets open through the shell. Post data is appended after "?" only when there
            // is some, so a path with empty data opens unchanged.
            if (url.Method == HttpMethod.Get)
            {
                ShellExecute shell = new ShellExecute();
                if (url.PostData.Length == 0)
                    shell.Path = url.Path;
                else
                    shell.Path = url.Path + "?" + url.PostData;
                shell.Execute();
                return;
            }
            // Any method other than GET is replayed as a form POST in the embedded page.
            this.Navigate(url.Path, url.PostData);
        }

        /// <summary>
        /// 通过POST模拟HTML Form提交模拟查看来源页面
        /// </summary>
        /// <param name="action">URL</param>
        /// <param name="postData">PostData</param>
        public void Navigate(string action, string postData)
        {

            // Uses the page loaded in the constructor. The form named thisForm must exist there.
            mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)browser.CurrentDocument;

            mshtml.IHTMLFormElement formElement = (mshtml.IHTMLFormElement)doc.forms.item("thisForm", 0);
            mshtml.HTMLFormElementClass form = (mshtml.HTMLFormElementClass)formElement.elements;
            // Submitting to "_blank" opens the result in a new window, leaving the embedded page
            // and its form in place for later calls.
            form.target = "_blank";
            form.method = "POST";
            form.action = action;
            // Post data is split into pairs on '&'. The flat array keeps pair i's name at 2*i and
            // its value at 2*i+1.
            string[] lineArr = postData.Split('&');
            string[] lineArrItem = new string[lineArr.Length * 2];
            for (int ii = 0; ii < lineArr.Length; ii++)
            {
                // A piece without '=' gets an empty value. Only the text up to a second '=' is
                // kept as the value. For example, "a=1&b" gives a, 1, b and an empty string.
                string[] sArr = lineArr[ii].Split('=');
                if (sArr.Length == 1)
                {
                    lineArrItem[2 * ii] = sArr[0];
                    lineArrItem[2 * ii + 1] = string.Empty;
                }
                else
                {
                    lineArrItem[2 * ii] = sArr[0];
                    lineArrItem[2 * ii + 1] = sArr[1];
                }
            }

            // 根据参数列表设置表单元素
            System.Collections.IEnumerator elems = form.IHTMLFormElement_GetEnumerator();
            // Form elements are matched to pairs by position. The loop ends when either the
            // elements or the pairs run out, so the form's input count limits how many pairs are
            // sent.
            for (int i = 0; elems.MoveNext() && elems.Current != null && i < lineArr.Length; i++)
            {
                mshtml.IHTMLElement elem = (mshtml.IHTMLElement)elems.Current;
                // Only input elements receive a name and value. Other elements still use up a pair
                // index, because i increases on every pass.
                if (elem is mshtml.IHTMLInputElement)
                {
                    ((mshtml.IHTMLInputElement)elem).name = lineArrItem[2 * i];
                    ((mshtml.IHTMLInputElement)elem).value = lineArrItem[2 * i + 1];
                }
            }

            // Values are written exactly as they appear in the post data string before the form is
            // submitted.
            form.submit();
        }

        /// <summary>
        /// 鼠标停留在结果列表的处理方法(效果：文字浮动)
        /// </summary>
        private void m_listView_MouseHover(object sender, EventArgs e)
        {          
             // The tooltip is only attached once the list has rows. Each hover with rows creates a
             // new ToolTip.
             if (this.m_listView.Items.Count > 0)
             {
                 ToolTip tip = new ToolTip();
                 tip.SetToolTip(this.m_listView, "双击查看来源网页...");
             }
        }

        #endregion  内部结果列表视图事件处理函数方法 

        #region  内部私有搜索引擎事件处理函数方法

        /// <summary>
        /// 开始解析查询字符串时的处理方法
        /// </summary>
        private void SearchEngine_Querying(object sender, QueryEventArgs e)
        {
            // Reports the query string the engine's query helper is about to run.
            string message = "正在查询:" + e.QueryString + "...";
            this.SetStatusText(message);
        }

        /// <summary>
        /// 开始停止线程时的处理方法
        /// </summary>
        private void SearchEngine_StopingThread(object sender, EventArgs e)
        {
            // Stopping the timer here means no more rows are drained from the queue while threads
            // are being stopped.
            string message = "正在中止线程,请稍候...";
            this.SetStatusText(message);
            this.timer.Stop();
        }

        /// <summary>
        /// 开始采集数据时复位的相应变量
        /// </summary>
        private void SearchEngine_Starting(object sender, EventArgs e)
        {
            // Each run starts its 1000-row count from zero and restarts the timer stopped by
            // SearchEngine_StopingThread.
            CollectedCounter = 0;
            this.timer.Start();
        }

        #endregion  内部私有搜索引擎事件处理函数方法

        /// <summary>
        /// 每次定时器Tick事件发生后更新结果列表（这里用的是显示数据）
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            //--显示浏览的次数
            string status = "数据缓存队列:" + this.searchEngineHost.SearchEngine.SearchedDataQueue.Count.ToString() + ";" +
                "线程数:" + searchEngineHost.SearchEngine.ThreadList.Count.ToString() + ";" +
                "失败线程数:" + searchEngineHost.SearchEngine.BadThreadCounter.ToString() + ";" +
                "待分析链接数:" + searchEngineHost.SearchEngine.TargetUrlHelper.AvailableTargetUrl.Count.ToString() + ";" +
                "当前页数:" + searchEngineHost.SearchEngine.NavigateHelper.CurrentPageIndex.ToString() + ";" +
                "已分析链接数:" + VisitedTargetUrlQueue.SingletonInstance.Count.ToString();
            // The counters are reported on every tick, even when the list update below is skipped.
            SetProgressText(status);
            //--更新结果列表
            #region 添加URL队列显示
            //--检查是否正在更新UI，如果是则直接返回函数
            if (isUpdateUI) return;
            // isUpdateUI stops a nested tick from filling the list while a tick is still running.
            // A nested tick can happen while the message box below pumps messages.
            try
            {
                this.isUpdateUI = true;

                //--搜索结果队列中的项目个数
                int count = searchEngineHost.SearchEngine.SearchedDataQueue.Count;
                // Only the count read here is drained. Results queued during this tick wait for
                // the next one.
                if (count == 0)
                    return;
                //--停止列表的自动重绘
                this.m_listView.BeginUpdate();
                //--创建列表视图的项目数组
                ListViewItem[] items = new ListViewItem[count];
                //--遍历搜索结果队列中的所有项目
                for (int i = 0; i < count; i++)
                {
                    //--从搜索结果队列中去除项目，也即[出队列]
                    CompanyData data = (CompanyData)this.searchEngineHost.SearchEngine.SearchedDataQueue.Dequeue();
                    //--获得该项目的搜索状态（以便显示相应的状态图片）
                    int searchStatus = (int)data.ExtendedProperties["Status"];
                    //--根据列表视图的列头创建一个子项目数组变量
                    string[] subItems = new string[this.m_listView.Columns.Count];
                    //--获得该搜索结果数据相应的原始数据行
                    DataRow row = data.Tables[0].Rows[0];
                    //--获得显示的序号
                    int counter = (int)m_listView.Tag * 100 + m_listView.Items.Count + 1;
                    // Tag is the page number and the list holds at most 100 rows. Example: with
                    // Tag 0 and 100 rows, counter is 101. 101 % 100 is 1, so the list is cleared
                    // and Tag becomes 1, and this row shows 101. The next row gives 1*100 + 1 + 1
                    // = 102.
                    if (counter > 100)
                    {
                        if (counter % 100 == 1)
                        {
                            m_listView.Items.Clear();
                            m_listView.Tag = (int)m_listView.Tag + 1;
                        }
                    }
                    //--为子项目数组变量赋值（第一列为序号，其余按列头对应的字段取值）
                    int index = 0;
                    // The loop relies on the column order from CreateColumnsHeader: index 0 gets
                    // the row number, and every other column reads the DataRow field named by its
                    // Tag.
                    foreach (SmartListViewColumnHeader header in m_listView.Columns)
                    {
                        if (index == 0)
                        {
                            subItems[index] = counter.ToString();
                        }
                        else
                        {
                            if (header.Format.Length > 0)
                            {
                                // The field text is parsed as a double and re-formatted. For
                                // example, with format "0.00", the text 3.5 becomes 3.50.
                                subItems[index] = Double.Parse(row[header.Tag.ToString()].ToString()).ToString(header.Format);
                            }
                            else
                            {
                                subItems[index] = row[header.Tag.ToString()].ToString();
                            }
                        }
                        index++;
                    }

                    //--创建列表视图的一个项
                    ListViewItem listViewItem = new ListViewItem(subItems);
                    //--创建TargetUrl对象
                    TargetUrl url = new TargetUrl();
                    // The Url, PostData and Method fields of the result row become the row's
                    // TargetUrl, which m_listView_ItemActivate opens. Method is parsed
                    // case-insensitively.
                    url.Path = row["Url"].ToString();
                    url.PostData = row["PostData"].ToString();
                    url.Method = (HttpMethod)Enum.Parse(typeof(HttpMethod), row["Method"].ToString(), true);

                    //--关联列表视图的项与TargetUrl
                    listViewItem.Tag = url;
                    //--设置状态图片的按状态码为列表视图项目的图片索引
                    listViewItem.ImageIndex = searchStatus;
                    CollectedCounter++;
                    // isAlert is false while the host is being stopped and the message box is
                    // open, and it is restored afterwards. CollectedCounter is cleared so the next
                    // run counts from zero.
                    lock (this)
                    {
                        // The limit check runs after the increment. The 1001st row of a run stops
                        // the host, is not added, and ends the loop, leaving any later rows in the
                        // queue.
                        if (CollectedCounter > 1000 && isAlert)
                        {
                            isAlert = false;
                            ((AbstractSearchEngineHost)this.searchEngineHost).Stop();
                            MessageBox.Show("体验版每次只能搜索1000条数据，如需收集更多数据，请购买正式版本!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            isAlert = true;
                            CollectedCounter = 0;
                            break;
                        }
                        else
                        {
                            //--将列表视图的项添加到结果列表中
                            this.m_listView.Items.Add(listViewItem);
                        }
                    }
                    //--调整列宽（目前这种调整方法占用系统资源较多，所以实际开发中不建议返回里面启用）
                    this.m_listView.AutoSize();
                    //--调整元素完成
                }
                // After the batch, the last row is scrolled into view so the newest result stays
                // visible.
                if (this.m_listView.Items.Count > 0)
                {
                    ListViewItem activeItem = m_listView.Items[this.m_listView.Items.Count - 1];
                    activeItem.EnsureVisible();
                }
            }
            finally
            {
                //--启用自动重绘
                this.m_listView.EndUpdate();
                // Cleared in finally so that a failed tick does not block every later tick.
                this.isUpdateUI = false;
            }
            #endregion
        }


        #region Designer 生成的代码
        /// <summary>
        /// Holds the three status icons loaded in the constructor, in the order the status codes
        /// use.
        /// </summary>
        private ImageList imageList;
        /// <summary>
        /// Gates the 1000-row stop in timer_Elapsed and is false only while that stop is in
        /// progress.
        /// </summary>
        protected bool isAlert = true;
        /// <summary>
        /// Set for the duration of one list update in timer_Elapsed, so a nested tick returns
        /// early.
        /// </summary>
        private bool isUpdateUI = false;
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOK = new System.Windows.Forms.Label();
            this.browser = new Talrevan.Client.UI.Controls.Html.WebBrowser();
            this.chCompanyName = new System.Windows.Forms.ColumnHeader();
            this.chPerson = new System.Windows.Forms.ColumnHeader();
            this.chPhone = new System.Windows.Forms.ColumnHeader();
            this.chFax = new System.Windows.Forms.ColumnHeader();
            this.chAddress = new System.Windows.Forms.ColumnHeader();
            this.chReference = new System.Windows.Forms.ColumnHeader();
            this.chEmailAddress = new System.Windows.Forms.ColumnHeader();
            this.chWeb = new System.Windows.Forms.ColumnHeader();
            this.chPostalCode = new System.Windows.Forms.ColumnHeader();
            this.m_listView = new Talrevan.Client.UI.Controls.ListView.SmartListView();
            this.doubleLine = new Talrevan.Client.UI.Controls.Miscellaneous.DoubleLine();
            this.m_TabControlList = new Talrevan.Client.UI.Controls.Tab.ShadowTabControl();
            this.m_tabPage = new Talrevan.Client.UI.Controls.Tab.ShadowTabPage();
            this.m_tabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblOK
            // 
            this.lblOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOK.Location = new System.Drawing.Point(40, 292);
            this.lblOK.Name = "lblOK";
            this.lblOK.Size = new System.Drawing.Size(336, 18);
            this.lblOK.TabIndex = 4;
            this.lblOK.Text = "客户服务热线：(000)00000000;Email&MSN(support@vendor.example),QQ(10000)";
            this.lblOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOK.UseMnemonic = false;
            // 
            // browser
            // 
            this.browser.AddressBar = true;
            this.browser.Border3D = false;
            this.browser.DisableBackSpace = false;
            this.browser.DisableCtrlF = false;
            this.browser.DisableCtrlN = false;
            this.browser.DisableCtrlP = false;
            this.browser.EnableHtmlDocumentEventHandling = false;
            this.browser.FlatScrollBar = false;
            this.browser.FullScreen = false;
            this.browser.Location = new System.Drawing.Point(40, 56);
            this.browser.Name = "browser";
            this.browser.Offline = false;
            this.browser.OpenInNewWindow = false;
            this.browser.Options = Talrevan.Client.UI.Controls.Html.BrowserOptions.NoBrowserExt;
            this.browser.RegisterAsBrowser = false;
            this.browser.RegisterAsDropTarget = true;
            this.browser.ScrollBarsVisible = false;
            this.browser.ShowContextMenu = true;
            this.browser.ShowWebsiteInDesigner = false;
            this.browser.Silent = false;
            this.browser.Size = new System.Drawing.Size(300, 150);
            this.browser.TabIndex = 0;
            this.browser.TheaterMode = false;
            this.browser.Url = null;
            this.browser.XPThemed = false;
            // 
            // chCompanyName
            // 
            this.chCompanyName.Text = "公司名称(双击查看来源网页)";
            this.chCompanyName.Width = 214;
            // 
            // chPerson
            // 
            this.chPerson.Text = "联系人";
            this.chPerson.Width = 83;
            // 
            // chPhone
            // 
            this.chPhone.Text = "电话";
            this.chPhone.Width = 91;
            // 
            // chFax
            // 
            this.chFax.Text = "传真";
            this.chFax.Width = 89;
            // 
            // chAddress
            // 
            this.chAddress.Text = "地址";
            this.chAddress.Width = 200;
            // 
            // chReference
            // 
            this.chReference.Text = "序号";
            // 
            // chEmailAddress
            // 
            this.chEmailAddress.Text = "电子邮件地址";
            this.chEmailAddress.Width = 100;
            // 
            // chWeb
            // 
            this.chWeb.Text = "公司网站";
            this.chWeb.Width = 100;
            // 
            // chPostalCode
            // 
            this.chPostalCode.Text = "邮编";
            this.chPostalCode.Width = 36;
            // 
            // m_listView
            // 
            this.m_listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listView.BackColor = System.Drawing.Color.FromArgb(((byte)(240)), ((byte)(240)), ((byte)(240)));
            this.m_listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chReference,
            this.chCompanyName,
            this.chPerson,
            this.chPhone,
            this.chFax,
            this.chEmailAddress,
            this.chWeb,
            this.chAddress,
            this.chPostalCode});
            this.m_listView.FullRowSelect = true;
            this.m_listView.Location = new System.Drawing.Point(8, 8);
            this.m_listView.Name = "m_listView";
            this.m_listView.Size = new System.Drawing.Size(395, 268);
            this.m_listView.TabIndex = 3;
            this.m_listView.View = System.Windows.Forms.View.Details;
            // 
            // doubleLine
            // 
            this.doubleLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleLine.BackColor = System.Drawing.Color.FromArgb(((byte)(240)), ((byte)(240)), ((byte)(240)));
            this.doubleLine.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.doubleLine.Location = new System.Drawing.Point(18, 282);
            this.doubleLine.Name = "doubleLine";
            this.doubleLine.Size = new System.Drawing.Size(386, 8);
            this.doubleLine.TabIndex = 1;
            // 
            // m_TabControlList
            // 
            this.m_TabControlList.BackColor = System.Drawing.Color.FromArgb(((byte)(215)), ((byte)(233)), ((byte)(237)));
            this.m_TabControlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabControlList.IsShowBottomLeftImage = true;
            this.m_TabControlList.Location = new System.Drawing.Point(0, 0);
            this.m_TabControlList.Name = "m_TabControlList";
            this.m_TabControlList.SelectedIndex = 0;
            this.m_TabControlList.HideTabsMode = Talrevan.Client.UI.MagicLibrary.Controls.TabControl.HideTabsModes.HideAlways;
            this.m_TabControlList.SelectedTab = this.m_tabPage;
            this.m_TabControlList.Size = new System.Drawing.Size(416, 336);
            this.m_TabControlList.TabIndex = 0;
            this.m_TabControlList.TabPages.AddRange(new Talrevan.Client.UI.MagicLibrary.Controls.TabPage[] {
            this.m_tabPage});
            // 
            // m_tabPage
            // 
            this.m_tabPage.BackColor = System.Drawing.Color.FromArgb(((byte)(240)), ((byte)(240)), ((byte)(240)));
            this.m_tabPage.Controls.Add(this.doubleLine);
            this.m_tabPage.Controls.Add(this.m_listView);
            this.m_tabPage.Controls.Add(this.lblOK);
            this.m_tabPage.Location = new System.Drawing.Point(0, 0);
            this.m_tabPage.Name = "m_tabPage";
            this.m_tabPage.Size = new System.Drawing.Size(411, 310);
            this.m_tabPage.TabControl = this.m_TabControlList;
            this.m_tabPage.TabIndex = 0;
            // 
            // SearchListPanel
            // 
            this.Controls.Add(this.m_TabControlList);
            this.Controls.Add(this.browser);
            this.Name = "SearchListPanel";
            this.Size = new System.Drawing.Size(416, 336);
            this.m_tabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

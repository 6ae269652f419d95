/*
 * Builds a company search from a keyword and a set of "not empty" filters, then pages through the
 * results on a worker thread. A click on the query button starts Query on a new thread. Query
 * reads the form through PrepareQueryString on the window's thread, locks the inputs and requests
 * pages until one comes back empty. Each returned row is merged through Company.Merge and handed
 * to the search list's engine together with its merge status. The stop button aborts the thread
 * and restores the controls itself; a normal end or a caught error restores them in Query and may
 * offer the shutdown dialog.
 */
namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	using System;
	using System.Drawing;
	using Talrevan.Client.UI.Controls;
	using System.IO;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Talrevan.Client.UI.Controls.Html;
	using Talrevan.Client.UI;
	using Talrevan.Client.Base.Gui;
	/// <summary>
	/// Summary description for OneKeyPanel.
	/// </summary>
	public class OneKeyPanel:System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelShortCut;
		private System.Windows.Forms.Panel panelCondition;
		private System.Windows.Forms.Label lblFullName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnQuery;
		private System.Windows.Forms.Label lblShortCutTip;
		private System.Windows.Forms.CheckBox rdoPerson;
		private System.Windows.Forms.CheckBox rdoPhone;
		private System.Windows.Forms.CheckBox rdoFax;
		private System.Windows.Forms.CheckBox rdoEmailAddress;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.CheckBox rdoWeb;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox rdoMobilePhone;
		private Talrevan.Client.UI.Controls.Html.WebBrowser txtTip;
		private System.Windows.Forms.TextBox txtKeyword;

		/// <summary>
		/// Holds the most recently started search thread. btnQuery_Click replaces it on each click,
		/// and btnCancel_Click and Dispose abort it while it is alive.
		/// </summary>
		private System.Threading.Thread queryThread;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OneKeyPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The tip page is read from htmlResource.dll in the entry assembly's folder.
			txtTip.Url = "res://" + Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "htmlResource.dll/OneKeyTip.html";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose() rather than from a finalizer, so only then are
			// managed objects such as the thread and components touched.
			if( disposing )
			{
				// A search still running stops with the panel, as the stop button stops it.
				if(queryThread != null && queryThread.IsAlive)
					queryThread.Abort();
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
			this.panelShortCut = new System.Windows.Forms.Panel();
			this.txtTip = new Talrevan.Client.UI.Controls.Html.WebBrowser();
			this.panelCondition = new System.Windows.Forms.Panel();
			this.txtKeyword = new System.Windows.Forms.TextBox();
			this.lblFullName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnQuery = new System.Windows.Forms.Button();
			this.lblShortCutTip = new System.Windows.Forms.Label();
			this.rdoPerson = new System.Windows.Forms.CheckBox();
			this.rdoPhone = new System.Windows.Forms.CheckBox();
			this.rdoFax = new System.Windows.Forms.CheckBox();
			this.rdoEmailAddress = new System.Windows.Forms.CheckBox();
			this.lblFilter = new System.Windows.Forms.Label();
			this.rdoWeb = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.rdoMobilePhone = new System.Windows.Forms.CheckBox();
			this.panelShortCut.SuspendLayout();
			this.panelCondition.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelShortCut
			// 
			this.panelShortCut.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.panelShortCut.Controls.Add(this.txtTip);
			this.panelShortCut.Controls.Add(this.panelCondition);
			this.panelShortCut.Controls.Add(this.btnCancel);
			this.panelShortCut.Controls.Add(this.btnQuery);
			this.panelShortCut.Controls.Add(this.lblShortCutTip);
			this.panelShortCut.Controls.Add(this.rdoPerson);
			this.panelShortCut.Controls.Add(this.rdoPhone);
			this.panelShortCut.Controls.Add(this.rdoFax);
			this.panelShortCut.Controls.Add(this.rdoEmailAddress);
			this.panelShortCut.Controls.Add(this.lblFilter);
			this.panelShortCut.Controls.Add(this.rdoWeb);
            this.panelShortCut.Controls.Add(this.label1);
			this.panelShortCut.Controls.Add(this.rdoMobilePhone);
			this.panelShortCut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelShortCut.ForeColor = System.Drawing.SystemColors.WindowText;
			this.panelShortCut.Location = new System.Drawing.Point(0, 0);
			this.panelShortCut.Name = "panelShortCut";
			this.panelShortCut.Size = new System.Drawing.Size(328, 672);
			this.panelShortCut.TabIndex = 2;
			// 
			// txtTip
			// 
			this.txtTip.AddressBar = false;
			this.txtTip.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtTip.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.txtTip.Border3D = false;
			this.txtTip.DisableBackSpace = true;
			this.txtTip.DisableCtrlF = true;
			this.txtTip.DisableCtrlN = true;
			this.txtTip.DisableCtrlP = true;
			this.txtTip.EnableHtmlDocumentEventHandling = false;
			this.txtTip.FlatScrollBar = true;
			this.txtTip.FullScreen = false;
			this.txtTip.Location = new System.Drawing.Point(4, 240);
			this.txtTip.Name = "txtTip";
			this.txtTip.Offline = true;
			this.txtTip.OpenInNewWindow = false;
			this.txtTip.Options = ((Talrevan.Client.UI.Controls.Html.BrowserOptions)(((((Talrevan.Client.UI.Controls.Html.BrowserOptions.FlatScrollbar | Talrevan.Client.UI.Controls.Html.BrowserOptions.AllowImageResize) 
				| Talrevan.Client.UI.Controls.Html.BrowserOptions.Synchronous) 
				| Talrevan.Client.UI.Controls.Html.BrowserOptions.UseDirtyFlag) 
				| Talrevan.Client.UI.Controls.Html.BrowserOptions.AllowImageResize)));
			this.txtTip.RegisterAsBrowser = false;
			this.txtTip.RegisterAsDropTarget = true;
			this.txtTip.ScrollBarsVisible = true;
			this.txtTip.ShowContextMenu = false;
			this.txtTip.ShowWebsiteInDesigner = false;
			this.txtTip.Silent = true;
			this.txtTip.Size = new System.Drawing.Size(320, 424);
			this.txtTip.TabIndex = 0;
			this.txtTip.TheaterMode = false;
			this.txtTip.Url = "about:blank";
			this.txtTip.XPThemed = true;
			// 
			// panelCondition
			// 
			this.panelCondition.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.panelCondition.AutoScroll = true;
			this.panelCondition.Controls.Add(this.txtKeyword);
			this.panelCondition.Controls.Add(this.lblFullName);
			this.panelCondition.Location = new System.Drawing.Point(4, 144);
			this.panelCondition.Name = "panelCondition";
			this.panelCondition.Size = new System.Drawing.Size(320, 56);
			this.panelCondition.TabIndex = 72;
			// 
			// txtKeyword
			// 
			this.txtKeyword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtKeyword.Location = new System.Drawing.Point(0, 28);
			this.txtKeyword.Name = "txtKeyword";
			this.txtKeyword.Size = new System.Drawing.Size(316, 21);
			this.txtKeyword.TabIndex = 81;
			this.txtKeyword.Text = "";
			// 
			// lblFullName
			// 
			this.lblFullName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.lblFullName.Location = new System.Drawing.Point(0, 8);
			this.lblFullName.Name = "lblFullName";
			this.lblFullName.Size = new System.Drawing.Size(312, 20);
			this.lblFullName.TabIndex = 80;
			this.lblFullName.Text = "请输入搜索关键字：";
			this.lblFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(104, 208);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 70;
			this.btnCancel.Text = "停止搜索";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnQuery
			// 
			this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnQuery.Location = new System.Drawing.Point(8, 208);
			this.btnQuery.Name = "btnQuery";
			this.btnQuery.Size = new System.Drawing.Size(75, 24);
			this.btnQuery.TabIndex = 69;
			this.btnQuery.Text = "开始搜索";
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			// 
			// lblShortCutTip
			// 
			this.lblShortCutTip.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.lblShortCutTip.BackColor = System.Drawing.Color.Transparent;
			this.lblShortCutTip.Location = new System.Drawing.Point(4, 8);
			this.lblShortCutTip.Name = "lblShortCutTip";
			this.lblShortCutTip.Size = new System.Drawing.Size(320, 20);
			this.lblShortCutTip.TabIndex = 68;
			this.lblShortCutTip.Text = "请在如下表单中设置您要搜索的目标客户的条件：";
			this.lblShortCutTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoPerson
			// 
			this.rdoPerson.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPerson.Location = new System.Drawing.Point(6, 77);
			this.rdoPerson.Name = "rdoPerson";
			this.rdoPerson.Size = new System.Drawing.Size(100, 21);
			this.rdoPerson.TabIndex = 46;
			this.rdoPerson.Text = "联系人不为空";
			// 
			// rdoPhone
			// 
			this.rdoPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoPhone.Location = new System.Drawing.Point(6, 56);
			this.rdoPhone.Name = "rdoPhone";
			this.rdoPhone.Size = new System.Drawing.Size(100, 21);
			this.rdoPhone.TabIndex = 47;
			this.rdoPhone.Text = "电话不为空";
			// 
			// rdoFax
			// 
			this.rdoFax.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoFax.Location = new System.Drawing.Point(124, 56);
			this.rdoFax.Name = "rdoFax";
			this.rdoFax.Size = new System.Drawing.Size(100, 21);
			this.rdoFax.TabIndex = 48;
			this.rdoFax.Text = "传真不为空";
			// 
			// rdoEmailAddress
			// 
			this.rdoEmailAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoEmailAddress.Location = new System.Drawing.Point(124, 77);
			this.rdoEmailAddress.Name = "rdoEmailAddress";
			this.rdoEmailAddress.Size = new System.Drawing.Size(120, 21);
			this.rdoEmailAddress.TabIndex = 49;
			this.rdoEmailAddress.Text = "电子邮件不为空";
			// 
			// lblFilter
			// 
			this.lblFilter.Location = new System.Drawing.Point(8, 32);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(270, 21);
			this.lblFilter.TabIndex = 50;
			this.lblFilter.Text = "设定客户资料字段的筛选条件:";
			this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoWeb
			// 
			this.rdoWeb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoWeb.Location = new System.Drawing.Point(124, 98);
			this.rdoWeb.Name = "rdoWeb";
			this.rdoWeb.Size = new System.Drawing.Size(120, 21);
			this.rdoWeb.TabIndex = 51;
			this.rdoWeb.Text = "企业网址不为空";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(4, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(270, 20);
			this.label1.TabIndex = 53;
			this.label1.Text = "同时勾选多项,可能搜不到数据或数据量极少";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoMobilePhone
			// 
			this.rdoMobilePhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoMobilePhone.Location = new System.Drawing.Point(6, 98);
			this.rdoMobilePhone.Name = "rdoMobilePhone";
			this.rdoMobilePhone.Size = new System.Drawing.Size(100, 21);
			this.rdoMobilePhone.TabIndex = 52;
			this.rdoMobilePhone.Text = "手机不为空";
			// 
			// OneKeyPanel
			// 
			this.Controls.Add(this.panelShortCut);
			this.Name = "OneKeyPanel";
			this.Size = new System.Drawing.Size(328, 672);
			this.panelShortCut.ResumeLayout(false);
			this.panelCondition.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The search runs on its own thread so the window keeps painting and can take the stop
		/// click. The buttons are swapped only once Query's first Invoke runs.
		/// </summary>
		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			queryThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.Query));
			queryThread.Start();
		}


		/// <summary>
		/// Builds name=value pairs joined by "&amp;", with the keyword first and then the ticked
		/// boxes in a fixed order: email, fax, mobile, person, phone, web. An empty or all-blank
		/// keyword with no box ticked gives an empty string.
		/// </summary>
		private string PrepareQueryString()
		{
			string s = string.Empty;
			if(this.txtKeyword.Text.Trim().Length > 0)
			{
				string keyword = this.txtKeyword.Text.Trim();
				// Full-width punctuation is turned into ASCII first so it gets the same and/or
				// handling. For example, "a，b；c" becomes "a and b or c".
				keyword = keyword.Replace("，", ",").Replace("；", ";").Replace("（", "(").Replace("）", ")");
				// Semicolons become " or " and commas become " and ", so "a;b,c" turns into "a or
				// b and c".
				keyword = keyword.Replace(";", " or ").Replace(",", " and ");
				if(s.Length == 0)
				{
					s = s + "Keyword=" + keyword;
				}
				else
				{
					s = s + "&Keyword=" + keyword;
				}
			}
			//email
			if(this.rdoEmailAddress.Checked == true)
			{
				// "&" is added only when something precedes it. For example, keyword "abc" with
				// fax ticked gives "Keyword=abc&IsFax=1".
				if(s.Length == 0)
				{
					s = s + "IsEmailAddress=1";					
				}
				else
				{
					s = s + "&IsEmailAddress=1";
				}
			}
			if(this.rdoFax.Checked == true)
			{
				if(s.Length == 0)
				{
					s = s + "IsFax=1";					
				}
				else
				{
					s = s + "&IsFax=1";
				}
			}
			if(this.rdoMobilePhone.Checked == true)
			{
				if(s.Length == 0)
				{
					s = s + "IsMobilePhone=1";					
				}
				else
				{
					s = s + "&IsMobilePhone=1";
				}
			}
			if(this.rdoPerson.Checked == true)
			{
				if(s.Length == 0)
				{
					s = s + "IsPerson=1";					
				}
				else
				{
					s = s + "&IsPerson=1";
				}
			}
			if(this.rdoPhone.Checked == true)
			{
				if(s.Length == 0)
				{
					s = s + "IsPhone=1";					
				}
				else
				{
					s = s + "&IsPhone=1";
				}
			}
			if(this.rdoWeb.Checked == true)
			{
				if(s.Length == 0)
				{
					s = s + "IsWeb=1";					
				}
				else
				{
					s = s + "&IsWeb=1";
				}
			}
			return s;
		}
		

		
		private void Query()
		{
			SearchListPanel.Instance.SetStatusText("正在按您指定的搜索条件搜索数据,查询可能需要数分钟,请耐心等候...");

			int totalCount = 0;
			int totalCollected = 0;

			// Query runs on a worker thread: the controls are read, set and shown on the window's thread.
			string queryStr = (string)this.Invoke(new Func<string>(this.PrepareQueryString));
			
			try
			{
				this.Invoke(new MethodInvoker(delegate
				{
					this.EnableControl(false);
					this.btnQuery.Enabled = false;
					// EnableControl(false) also disables both buttons, since they sit in
					// panelShortCut, so this step and the one above must follow it.
					this.btnCancel.Enabled = true;
				}));

				int pageIndex = 0;
				// Pages are requested from 0 upward until the service returns an empty page.
				while (true)
				{
					// The page number is appended to the same filter string on every request, and
					// totalCount is passed by ref so the call can update it between pages.
					Talrevan.Business.Application.Entities.CompanyData results = Talrevan.Business.ServiceInterfaces.Authentication.GetCompanys(queryStr + "&PageIndex=" + pageIndex.ToString(),ref totalCount);
					if (results.Companys.Count == 0)
					{
						break;
					}
					// This is a running total across pages. For example, pages of 20 and 15 rows
					// give 35, and then the next empty page ends the loop.
					totalCollected += results.Companys.Count;
					int percent = totalCollected * 100 / totalCount;
					string message = "正在查询数据库,已采集" + totalCollected.ToString() + "条";
					SearchListPanel.Instance.SetStatusText(message);
                    //保存数据
					foreach (System.Data.DataRow row in results.Companys.Rows)
					{
						// Each directory row is copied into its own CompanyData, so Merge and
						// AddSearchedData see one company at a time. The status Merge returns
						// travels with it under "Status".
						Talrevan.Business.Application.Entities.CompanyData company = new Talrevan.Business.Application.Entities.CompanyData();
						System.Data.DataRow newRow = company.Tables[0].NewRow();
						newRow.ItemArray = row.ItemArray;
						company.Tables[0].Rows.Add(newRow);
						// Merge gets the single-row CompanyData, and its integer result is kept on
						// that same object rather than on the source row.
						int status = Talrevan.Business.ServiceInterfaces.Company.Merge(company);
						company.ExtendedProperties.Add("Status", status);

						SearchListPanel.Instance.SearchEngineHost.SearchEngine.AddSearchedData(company);
					}
					pageIndex++;
				}
			}
			catch (Talrevan.Business.Application.Exceptions.RecordExceedLimiteException ex)
			{
				// Message boxes are raised through Invoke because this code runs off the window's
				// thread. The workbench form is used as their owner.
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show(WorkbenchSingleton.Workbench as Form, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); }));
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show(WorkbenchSingleton.Workbench as Form, "查询时发生错误,可能输入关键字的格式不正确！错误信息参考如下" + "\r\n" + ex.Message, "查询出错", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
			}
			catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
			{
				// The when filter lets ThreadAbortException pass, so stopping a search never shows
				// this error box.
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show(WorkbenchSingleton.Workbench as Form, "查询时发生错误！错误信息参考如下" + "\r\n" + ex.Message, "查询出错", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
			}

			// This reset runs when the loop ends on an empty page or an exception above is
			// caught. When the search is stopped, the ThreadAbortException passes every catch
			// clause, so btnCancel_Click does the reset itself and ShutDown is not reached.
			SearchListPanel.Instance.SetStatusText("");
			// The control reset and ShutDown run together on the window's thread. ShutDown
			// therefore sees the controls already re-enabled.
			this.Invoke(new MethodInvoker(delegate
			{
				this.EnableControl(true);
				this.btnCancel.Enabled = false;
				this.btnQuery.Enabled = true;

				ShutDown();
			}));
		}
		/// <summary>
		/// Looks up PropertyService through ServiceManager and, when the option is true, shows
		/// ShutDownDialog modally with this panel as its owner. Query calls it only after a search
		/// ends without being stopped.
		/// </summary>
		private void ShutDown()
		{
			Talrevan.Client.Core.Services.PropertyService propertyService = (Talrevan.Client.Core.Services.PropertyService)Talrevan.Client.Core.Services.ServiceManager.Services.GetService(typeof(Talrevan.Client.Core.Services.PropertyService));
			// The prompt is off unless this option is set, since false is passed as the default.
			bool isShutdown = propertyService.GetProperty("Talrevan.Client.Options.ShutDown", false);
			if (isShutdown == true)
			{
				Talrevan.Client.ApplicationBase.Gui.Dialogs.ShutDownDialog shutDown = new Talrevan.Client.ApplicationBase.Gui.Dialogs.ShutDownDialog();
				shutDown.ShowDialog(this);
			}
		}

		/// <summary>
		/// Runs on the window's thread, so it can reset the controls directly. This reset is needed
		/// because an aborted Query never reaches its own reset block.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//为取消搜索而强制执行挂产
			if (queryThread != null)
			{
				if (queryThread.IsAlive == true)
				{
					// Abort stops the search wherever it is, possibly partway through a page.
					queryThread.Abort();
				}
			}
			this.EnableControl(true);
			this.btnCancel.Enabled = false;
			this.btnQuery.Enabled = true;
		}

		/// <summary>
		/// Every non-Label direct child is toggled, including txtTip and both buttons, so callers
		/// set the button states after this call.
		/// </summary>
		private void EnableControl(bool enable)
		{
			// Labels stay enabled so they do not gray out. Only direct children of panelShortCut
			// are visited, and the keyword box is covered through panelCondition.
			foreach(Control c in this.panelShortCut.Controls)
			{
				if(! (c is Label))
				{
					c.Enabled = enable;
				}
			}
		}

	}
}

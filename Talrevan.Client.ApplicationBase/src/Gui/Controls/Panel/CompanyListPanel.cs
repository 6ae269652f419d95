/*
 * Lists companies under a filter row of keyword, source website, province, city and a start/end
 * date range. Province and city combos are filled from LookUpManager, and choosing a province
 * rebuilds the city list from that province's ReferenceId. The source combo is filled from the
 * TargetWebDataCacher singleton and rebuilt whenever it raises DataChanged. Search, run by the
 * button or by Enter in the keyword box, checks that both date texts parse, copies every filter
 * into the shared CompanySubject, then resets it and fetches the first page for the
 * CompanyListView. A select-all box checks or unchecks every row.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Talrevan.Client.Pattern;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.Services;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.UI.Controls.CheckBox;
using Talrevan.Client.UI.Controls.ComboBox;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	/// <summary>
	/// Summary description for CompanyListPanel.
	/// </summary>
	public class CompanyListPanel : AbstractListPanel
	{
		private Label  lblKeyword;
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
		private PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));

		public CompanyListPanel()
		{
			// InitializeComponent2 must run first because it creates the combos and wires
			// cboProvince's SelectedIndexChanged; setting the province index to 0 afterwards fires
			// that handler, which fills cboCity with its blank entry.
			InitializeComponent2();
			BindComboBox("Provinces",cboProvince,"全部省份");
			if(cboProvince.Items.Count > 0)
			{
				cboProvince.SelectedIndex = 0;
			}
			BindFromWeb();
			if(cboFromWeb.Items.Count > 0)
			{
				cboFromWeb.SelectedIndex = 0;
			}
			// Keeps this panel subscribed to the singleton cache; each DataChanged rebinds the
			// source list and drops its selection back to the blank entry.
			TargetWebDataCacher.Instance.DataChanged+=new EventHandler(Instance_DataChanged);
			this.Load += new EventHandler(CompanyListPanel_Load);
		}

		/// <summary>
		/// Rebuilds the source combo: a blank entry with empty Value stands for every source, then
		/// one entry per TargetWebs row, with the row kept in Tag.
		/// </summary>
		private void BindFromWeb()
		{
			cboFromWeb.Items.Clear();
			ComboBoxItem item0 = new ComboBoxItem();
			item0.Name = "全部来源";
			item0.Value  = "";
			item0.Tag = null;
			cboFromWeb.Items.Add(item0);
			TargetWebData ds = TargetWebDataCacher.Instance.TargetWebData;
			foreach(TargetWebData.TargetWebsRow row in ds.TargetWebs)
			{
				ComboBoxItem item = new ComboBoxItem();
				item.Name = row.Name;
				item.Value = row.Url.ToLower().Replace("http://","");
				item.Tag = row;
				cboFromWeb.Items.Add(item);
			}
			if(cboFromWeb.Items.Count > 0)
			{
				cboFromWeb.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Fills ctl from the lookup table tableName: index 0 is blankTip with an empty Value, and
		/// every other entry uses the Name column for both text and Value and keeps its DataRow in
		/// Tag so later handlers can read other columns such as ReferenceId.
		/// </summary>
		private void BindComboBox(string tableName,System.Windows.Forms.ComboBox ctl,string blankTip)
		{
			DataView view = LookUpManager.Instance.GetLookUp(tableName);
			if(tableName == "Provinces")
			{
				// Only the Provinces view is sorted, by its PyCode column; other tables keep the
				// lookup's order. Sort is set on the returned view itself.
				view.Sort = "PyCode ";
			}
			ctl.Items.Clear();
			ComboBoxItem item0 = new ComboBoxItem();
			item0.Name = blankTip;
			item0.Value  = "";
			item0.Tag = null;
			ctl.Items.Add(item0);
			for(int i = 0;i < view.Count;i ++)
			{
				ComboBoxItem item = new ComboBoxItem();
				item.Name = view[i]["Name"].ToString();
				item.Value = view[i]["Name"].ToString();
				item.Tag = view[i].Row;
				ctl.Items.Add(item);
			}
		}

		#region overrides

		protected override System.Windows.Forms.Control ListControl
		{
			get
			{
				// Created on first access and cached in m_listControl; InitializeComponent2 and
				// chkAll_CheckedChanged use the field directly.
				if(m_listControl == null)
				{
					m_listControl = new CompanyListView();
				}
				return m_listControl;
			}
		}
		#endregion

		private void InitializeComponent2()
		{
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

			this.m_tabPage.Controls.Add(this.btnSearch);
			this.m_tabPage.Controls.Add(this.lblKeyword);
			this.m_tabPage.Controls.Add(this.lblTo);
			this.m_tabPage.Controls.Add(this.txtKeyword);
			this.m_tabPage.Controls.Add(this.cboCity);
			this.m_tabPage.Controls.Add(this.cboFromWeb);
			this.m_tabPage.Controls.Add(this.cboProvince);
			this.m_tabPage.Controls.Add(this.txtStartDate);
			this.m_tabPage.Controls.Add(this.picEndDate);
			this.m_tabPage.Controls.Add(this.picStartDate);
			this.m_tabPage.Controls.Add(this.chkAll);
			this.m_tabPage.Controls.Add(this.txtEndDate);

			// The list sits at y=38, below the filter row at y=10 that is 21 pixels high, and
			// gives up 30 pixels of height for it.
			this.m_listControl.Location = new System.Drawing.Point(8,38);
			this.m_listControl.Size = new System.Drawing.Size(this.m_listControl.Size.Width,this.m_listControl.Size.Height - 30);

			// lblKeyword
			// 
			this.lblKeyword.Text = "关键字：";
			this.lblKeyword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblKeyword.Size = new Size(60,21);
			this.lblKeyword.Location = new Point(8,10);
			this.lblKeyword.Anchor = (AnchorStyles.Left | AnchorStyles.Top);

			// chkAll
			// 
			this.chkAll.Size = new Size(60,23);
			this.chkAll.Text = "全选";
			// Bottom-left anchoring keeps the box under the list when the panel is resized.
			this.chkAll.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom);
			this.chkAll.Location = new Point(70,305);
			this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);

			// txtKeyword
			// 
			this.txtKeyword.Text = "";
			this.txtKeyword.Location = new Point(68,10);
			this.txtKeyword.Size = new Size(80,21);
			this.txtKeyword.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			// Enter in the keyword box runs the same Search as the button.
			this.txtKeyword.KeyDown+= new KeyEventHandler(txtKeyword_KeyDown);

			// cboFromWeb
			//
			this.cboFromWeb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cboFromWeb.Location = new Point(151,10);
			this.cboFromWeb.Size = new Size(152,21);
			this.cboFromWeb.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.cboFromWeb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFromWeb.MaxDropDownItems = 20;

			// cboProvince
			//
			this.cboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cboProvince.Location = new Point(306,10);
			this.cboProvince.Size = new Size(70,21);
			this.cboProvince.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.cboProvince.MaxDropDownItems = 20;
			this.cboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboProvince.SelectedIndexChanged += new EventHandler(cboProvince_SelectedIndexChanged);

			// cboCity
			//
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.cboCity.Location = new Point(379,10);
			this.cboCity.Size = new Size(70,21);
			this.cboCity.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.MaxDropDownItems = 20;
			// txtStartDate
			// 
			this.txtStartDate.Location = new Point(452,10);
			this.txtStartDate.Size = new Size(60,21);
			this.txtStartDate.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			// 19 characters fit a ten-character date, a space and an eight-character time, the
			// form the calendar pickers append.
			this.txtStartDate.MaxLength = 19;
			this.txtStartDate.BackColor = Color.White;
			// picStartDate
			//
			this.picStartDate.Location = new Point(515,12);
			this.picStartDate.Size = new Size(16,15);
			this.picStartDate.Name = "picStartDate";
			this.picStartDate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picStartDate.Click += new EventHandler(picStartDate_Click);
			this.picStartDate.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.picStartDate.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap("Icons.16x16.Calendar");

			// lblTo
			// 
			this.lblTo.Text= "-";
			this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTo.Size = new Size(15,21);
			this.lblTo.Location = new Point(533,10);
			this.lblTo.Anchor = (AnchorStyles.Left | AnchorStyles.Top);

			// txtEndDate
			// 
			this.txtEndDate.Location = new Point(550,10);
			this.txtEndDate.Size = new Size(60,21);
			this.txtEndDate.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.txtEndDate.MaxLength = 19;
			this.txtEndDate.BackColor = Color.White;
			// picEndDate
			//
			this.picEndDate.Location = new Point(613,12);
			this.picEndDate.Size = new Size(16,15);
			this.picEndDate.Name = "picEndDate";
			this.picEndDate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picEndDate.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.picEndDate.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap("Icons.16x16.Calendar");
			this.picEndDate.Click += new EventHandler(picEndDate_Click);
		

			// btnSearch
			// 
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSearch.Text = "查找";
			this.btnSearch.Size = new Size(50,23);
			this.btnSearch.Location = new Point(635,8);
			this.btnSearch.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			this.btnSearch.Click += new EventHandler(btnSearch_Click);
		}


		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			Search();
		}

		private void txtKeyword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				Search();
			}
		}

		/// <summary>
		/// Either date box may be empty; a non-empty one must pass DateTime.Parse, otherwise a
		/// message box appears, focus moves to that box and no search is made. The parsed value is
		/// discarded and the raw text goes to the subject.
		/// </summary>
		private void Search()
		{
			try
			{
				if(this.txtStartDate.Text.Length > 0)
				{
					DateTime.Parse(this.txtStartDate.Text);
				}
			}
			catch
			{
				MessageBox.Show("日期格式不正确！");
				this.txtStartDate.Focus();
				return;
			}
			try
			{
				if(this.txtEndDate.Text.Length > 0)
				{
					DateTime.Parse(this.txtEndDate.Text);
				}
			}
			catch
			{
				MessageBox.Show("日期格式不正确！");
				this.txtEndDate.Focus();
				return;
			}

			// firstly ,get a CompanySubject,and set it's properties.
			CompanySubject subject = (CompanySubject)this.Subject;
			subject.Keyword = this.txtKeyword.Text;
			// Index 0 of each combo carries an empty Value, so choosing the blank entry sends an
			// empty filter.
			subject.Province = ((ComboBoxItem)cboProvince.SelectedItem).Value;
			try
			{
				// With no selected city the cast gives null and reading Value throws; the empty
				// catch then leaves subject.City at whatever it held before.
				subject.City = ((ComboBoxItem)cboCity.SelectedItem).Value;
			}
			catch
			{}
			subject.StartDate = this.txtStartDate.Text;
			subject.EndDate = this.txtEndDate.Text;
			subject.FromWeb = ((ComboBoxItem)cboFromWeb.SelectedItem).Value;
	
			((PageableSubject)Subject).Reset();
			((PageableSubject)Subject).GetFirstPage();
		}

		private void picStartDate_Click(object sender, System.EventArgs e)
		{
			using(MonthCalendarDialog frm = new MonthCalendarDialog())
			{
				if(frm.ShowDialog(this) == DialogResult.OK)
				{
					// The start text gets the first second of the chosen day.
					this.txtStartDate.Text = frm.SelectedDate.ToShortDateString() + " 00:00:00";
				}
			}
		}

		private void picEndDate_Click(object sender, System.EventArgs e)
		{
			using(MonthCalendarDialog frm = new MonthCalendarDialog())
			{
				if(frm.ShowDialog(this) == DialogResult.OK)
				{
					// The end text gets the last second of the chosen day, so picking the same day
					// for both covers that whole day.
					this.txtEndDate.Text = frm.SelectedDate.ToShortDateString() + " 23:59:59";
				}
			}
		}

		private void chkAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Every item's Checked follows the box, then focus goes back to the list.
			CompanyListView view = (CompanyListView)m_listControl;
			foreach(ListViewItem item in view.Items)
			{
				item.Checked = this.chkAll.Checked;
			}
			m_listControl.Focus();
		}

		private void cboProvince_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The city list is rebuilt from scratch on each province change, starting with the
			// blank all-cities entry.
			this.cboCity.Items.Clear();
			ComboBoxItem item0 = new ComboBoxItem();
			item0.Name = "全部城市";
			item0.Value  = "";
			item0.Tag = null;
			this.cboCity.Items.Add(item0);
			ComboBoxItem item = (ComboBoxItem)this.cboProvince.SelectedItem;
			// A null Tag marks the blank province entry, which leaves only the all-cities item.
			if(item.Tag != null)
			{
				DataRow row = (DataRow)item.Tag;
				// The province row's ReferenceId Guid is the key used to fetch its cities.
				Guid provinceId = (Guid)row["ReferenceId"];
				DataView view = LookUpManager.Instance.GetCitiesByProvinceId(provinceId);
				for(int i = 0;i < view.Count;i ++)
				{
					ComboBoxItem cityItem = new ComboBoxItem();
					cityItem.Name = view[i]["Name"].ToString();
					cityItem.Value = view[i]["Name"].ToString();
					cityItem.Tag = view[i].Row;
					this.cboCity.Items.Add(cityItem);
				}
			}
			// Always true once the blank item is added, so the city combo returns to the blank
			// entry whenever the province changes.
			if(this.cboCity.Items.Count > 0)
			{
				this.cboCity.SelectedIndex = 0;
			}
		}

		private void Instance_DataChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the source list from the cache's current TargetWebData.
			this.BindFromWeb();
		}

		private void CompanyListPanel_Load(object sender, System.EventArgs e)
		{
			// Runs on every Load and shows an information box owned by the workbench window.
			MessageBox.Show(Talrevan.Client.Base.Gui.WorkbenchSingleton.Workbench,"体验版帐号为公用帐号，您当前要看到的数据是很多用户共同收集的数据!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
	}

}

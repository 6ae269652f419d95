/*
 * Collects company search filters from text boxes, combo boxes and check boxes. It turns them into
 * an ampersand-joined key=value string and runs the search on a worker thread that pages through
 * the results. Initialize fills the lists from the target-website cache, fixed day and
 * business-mode arrays, the province lookup and the industry service, and only then attaches the
 * handlers that cascade province to city and industry across three levels. btnQuery_Click starts
 * Query on a new thread held in queryThread. Query reads and updates the controls through Invoke,
 * merges each returned row through the company service and hands it to the search list panel.
 * Cancel and Dispose abort that same thread, and RedrawPanel keeps the buttons just under the
 * condition panel whenever the control resizes or paints.
 */
namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel 
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;
	using System.Data;
	using System.ComponentModel;
	using System.Windows.Forms.Design;
	using System.Resources;
	using System.Threading;

	using Talrevan.Client.Core.Properties;
	using Talrevan.Client.Core.Services;
	using Talrevan.Client.Base.Gui;
	using Talrevan.Client.ApplicationBase.Gui.Dialogs;
	using Talrevan.Client.ApplicationBase.Gui;

    using Talrevan.Business;
    using Talrevan.Business.Application.Entities;
	using Talrevan.Business.Application.Exceptions;


	/// <summary>
	/// Panel for setting the search conditions of target customers.
	/// </summary>
	public class ShortCutPanel : System.Windows.Forms.UserControl
	{
        #region Local Member Variables
		/// <summary>
		/// Fills the whole control and is the parent whose direct children EnableControl toggles,
		/// including panelCondition and both buttons.
		/// </summary>
		private System.Windows.Forms.Panel panelShortCut;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnQuery;
		private System.Windows.Forms.Label lblShortCutTip;
		/// <summary>
		/// The six check boxes act independently, despite their names, and each one adds its own
		/// Is...=1 key when checked.
		/// </summary>
		private System.Windows.Forms.CheckBox rdoPerson;
		private System.Windows.Forms.CheckBox rdoPhone;
		private System.Windows.Forms.CheckBox rdoFax;
		private System.Windows.Forms.CheckBox rdoEmailAddress;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.CheckBox rdoWeb;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox rdoMobilePhone;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Filled by BindCity from the selected province's ReferenceId; it holds only the "全部"
		/// entry until a province is chosen.
		/// </summary>
		private System.Windows.Forms.ComboBox cboCity;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Third industry level, loaded by BindIndustryType2 with level 3 from GetIndustrys under
		/// the second-level choice.
		/// </summary>
		private System.Windows.Forms.ComboBox cboIndustryType2;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Second industry level, loaded by BindIndustryType1 with level 2 under the first-level
		/// choice; its selection drives cboIndustryType2.
		/// </summary>
		private System.Windows.Forms.ComboBox cboIndustryType1;
		private System.Windows.Forms.Label label4;
        /// <summary>
        /// Each item's Value is a day count as a string, or empty for the unlimited entry, and
        /// PrepareQueryString turns it into the Days key.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDays;
        private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboFromWeb;
		private System.Windows.Forms.Label lblTargetWeb;
		private System.Windows.Forms.ComboBox cboBusinessType;
		private System.Windows.Forms.Label lblBusinessType;
		private System.Windows.Forms.ComboBox cboProvince;
		private System.Windows.Forms.Label lblArea;
		private System.Windows.Forms.ComboBox cboIndustryType;
		private System.Windows.Forms.Label lblIndustryType;
		private System.Windows.Forms.TextBox txtPerson;
		private System.Windows.Forms.Label lblPerson;
		private System.Windows.Forms.TextBox txtFullName;
		private System.Windows.Forms.Label lblFullName;
		/// <summary>
		/// Scrollable holder of the text and combo filters; RedrawPanel resizes its height and both
		/// button positions are computed from its bottom edge.
		/// </summary>
		private System.Windows.Forms.Panel panelCondition;
		private System.Windows.Forms.TextBox txtBusinessScope;
		private Label label7;

        /// <summary>
        /// Null until the first query click, then always the most recently started search thread,
        /// even after that thread has ended.
        /// </summary>
        private Thread queryThread;
		#endregion

		#region Local Memeber Colleciton
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

        #region Constructors and Destructors
		public ShortCutPanel() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The buttons sit just below panelCondition, with Cancel 92 pixels to the right of
			// Query. RedrawPanel recomputes the same layout later with a 10-pixel gap instead of
			// 8.
			btnQuery.Location = new System.Drawing.Point(this.panelCondition.Location.X + 4, this.panelCondition.Location.Y +  this.panelCondition.Height + 8);
			// With the designer values (panelCondition at Y 160, height 468), both buttons land at
			// Y 160 + 468 + 8 = 636, Query at X 8 and Cancel at X 100, replacing the designer's Y
			// of 556.
			btnCancel.Location = new System.Drawing.Point(this.panelCondition.Location.X + 96, this.panelCondition.Location.Y + this.panelCondition.Height + 8);
			// Must follow InitializeComponent because it fills combo boxes created there; its
			// lookups and service calls run synchronously, so construction waits for them.
			this.Initialize();
		}

		protected override void Dispose( bool disposing ) 
		{
            // A search still running is stopped before the designer components are disposed.
            if (queryThread != null)
            {
                if (queryThread.IsAlive)
                {
                    queryThread.Abort();
                }
            }
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose( disposing );
        }
		#endregion

		/// <summary>
		/// Creates every control with fixed pixel positions, nests the filters inside
		/// panelCondition, and starts Cancel disabled. It also wires the two button Click handlers
		/// and SizeChanged; the combo SelectedIndexChanged handlers are wired later in Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelShortCut = new System.Windows.Forms.Panel();this.label2 = new System.Windows.Forms.Label();this.panelCondition = new System.Windows.Forms.Panel();this.txtBusinessScope = new System.Windows.Forms.TextBox();this.label7 = new System.Windows.Forms.Label();this.cboCity = new System.Windows.Forms.ComboBox();this.label6 = new System.Windows.Forms.Label();this.cboIndustryType2 = new System.Windows.Forms.ComboBox();this.label5 = new System.Windows.Forms.Label();this.cboIndustryType1 = new System.Windows.Forms.ComboBox();this.label4 = new System.Windows.Forms.Label();this.cboDays = new System.Windows.Forms.ComboBox();this.label3 = new System.Windows.Forms.Label();this.cboFromWeb = new System.Windows.Forms.ComboBox();this.lblTargetWeb = new System.Windows.Forms.Label();this.cboBusinessType = new System.Windows.Forms.ComboBox();this.lblBusinessType = new System.Windows.Forms.Label();this.cboProvince = new System.Windows.Forms.ComboBox();this.lblArea = new System.Windows.Forms.Label();this.cboIndustryType = new System.Windows.Forms.ComboBox();this.lblIndustryType = new System.Windows.Forms.Label();this.txtPerson = new System.Windows.Forms.TextBox();this.lblPerson = new System.Windows.Forms.Label();this.txtFullName = new System.Windows.Forms.TextBox();this.lblFullName = new System.Windows.Forms.Label();this.btnCancel = new System.Windows.Forms.Button();this.btnQuery = new System.Windows.Forms.Button();this.lblShortCutTip = new System.Windows.Forms.Label();this.rdoPerson = new System.Windows.Forms.CheckBox();this.rdoPhone = new System.Windows.Forms.CheckBox();this.rdoFax = new System.Windows.Forms.CheckBox();this.rdoEmailAddress = new System.Windows.Forms.CheckBox();this.lblFilter = new System.Windows.Forms.Label();this.rdoWeb = new System.Windows.Forms.CheckBox();this.label1 = new System.Windows.Forms.Label();this.rdoMobilePhone = new System.Windows.Forms.CheckBox();this.panelShortCut.SuspendLayout();
            this.panelCondition.SuspendLayout();
            this.SuspendLayout();// 
			// panelShortCut
			// 
			this.panelShortCut.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
			this.panelShortCut.Controls.Add(this.label2);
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
			this.panelShortCut.Size = new System.Drawing.Size(296, 628);
			this.panelShortCut.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label2.Location = new System.Drawing.Point(8, 140);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(270, 20);
			this.label2.TabIndex = 71;
			this.label2.Text = "如下条件必须至少选择一项";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelCondition
			// 
			this.panelCondition.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panelCondition.AutoScroll = true;
			this.panelCondition.Controls.Add(this.txtBusinessScope);
			this.panelCondition.Controls.Add(this.label7);
			this.panelCondition.Controls.Add(this.cboCity);
			this.panelCondition.Controls.Add(this.label6);
			this.panelCondition.Controls.Add(this.cboIndustryType2);
			this.panelCondition.Controls.Add(this.label5);
			this.panelCondition.Controls.Add(this.cboIndustryType1);
			this.panelCondition.Controls.Add(this.label4);
			this.panelCondition.Controls.Add(this.cboDays);
			this.panelCondition.Controls.Add(this.label3);
			this.panelCondition.Controls.Add(this.cboFromWeb);
			this.panelCondition.Controls.Add(this.lblTargetWeb);
			this.panelCondition.Controls.Add(this.cboBusinessType);
			this.panelCondition.Controls.Add(this.lblBusinessType);
			this.panelCondition.Controls.Add(this.cboProvince);
			this.panelCondition.Controls.Add(this.lblArea);
			this.panelCondition.Controls.Add(this.cboIndustryType);
			this.panelCondition.Controls.Add(this.lblIndustryType);
			this.panelCondition.Controls.Add(this.txtPerson);
			this.panelCondition.Controls.Add(this.lblPerson);
			this.panelCondition.Controls.Add(this.txtFullName);
			this.panelCondition.Controls.Add(this.lblFullName);
			this.panelCondition.Location = new System.Drawing.Point(4, 160);
			this.panelCondition.Name = "panelCondition";
			this.panelCondition.Size = new System.Drawing.Size(288, 468);
			this.panelCondition.TabIndex = 72;
			// 
			// txtBusinessScope
			// 
			this.txtBusinessScope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBusinessScope.Location = new System.Drawing.Point(2, 110);
			this.txtBusinessScope.Name = "txtBusinessScope";
			this.txtBusinessScope.Size = new System.Drawing.Size(284, 21);
			this.txtBusinessScope.TabIndex = 101;
			this.txtBusinessScope.Text = "";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label7.Location = new System.Drawing.Point(2, 90);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(280, 20);
			this.label7.TabIndex = 100;
			this.label7.Text = "请输入产品或经营范围关键字：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboCity
			// 
			this.cboCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCity.Location = new System.Drawing.Point(0, 315);
			this.cboCity.Name = "cboCity";
			this.cboCity.Size = new System.Drawing.Size(284, 20);
			this.cboCity.TabIndex = 99;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label6.Location = new System.Drawing.Point(0, 295);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(280, 20);
			this.label6.TabIndex = 98;
			this.label6.Text = "请选择城市：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboIndustryType2
			// 
			this.cboIndustryType2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboIndustryType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIndustryType2.Location = new System.Drawing.Point(0, 233);
			this.cboIndustryType2.Name = "cboIndustryType2";
			this.cboIndustryType2.Size = new System.Drawing.Size(284, 20);
			this.cboIndustryType2.TabIndex = 97;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label5.Location = new System.Drawing.Point(0, 213);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(280, 20);
			this.label5.TabIndex = 96;
			this.label5.Text = "请选择三级行业：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboIndustryType1
			// 
			this.cboIndustryType1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboIndustryType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIndustryType1.Location = new System.Drawing.Point(0, 192);
			this.cboIndustryType1.Name = "cboIndustryType1";
			this.cboIndustryType1.Size = new System.Drawing.Size(284, 20);
			this.cboIndustryType1.TabIndex = 95;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label4.Location = new System.Drawing.Point(0, 172);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(280, 20);
			this.label4.TabIndex = 94;
			this.label4.Text = "请选择二级行业：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboDays
			// 
			this.cboDays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDays.Location = new System.Drawing.Point(0, 438);
			this.cboDays.Name = "cboDays";
			this.cboDays.Size = new System.Drawing.Size(284, 20);
			this.cboDays.TabIndex = 93;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label3.Location = new System.Drawing.Point(0, 418);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(280, 20);
			this.label3.TabIndex = 92;
			this.label3.Text = "搜索最近几日内数据：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboFromWeb
			// 
			this.cboFromWeb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboFromWeb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFromWeb.Location = new System.Drawing.Point(0, 397);
			this.cboFromWeb.Name = "cboFromWeb";
			this.cboFromWeb.Size = new System.Drawing.Size(284, 20);
			this.cboFromWeb.TabIndex = 91;
			// 
			// lblTargetWeb
			// 
			this.lblTargetWeb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTargetWeb.Location = new System.Drawing.Point(0, 377);
			this.lblTargetWeb.Name = "lblTargetWeb";
			this.lblTargetWeb.Size = new System.Drawing.Size(280, 20);
			this.lblTargetWeb.TabIndex = 90;
			this.lblTargetWeb.Text = "请设置来源网站：";
			this.lblTargetWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboBusinessType
			// 
			this.cboBusinessType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboBusinessType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBusinessType.Location = new System.Drawing.Point(0, 356);
			this.cboBusinessType.Name = "cboBusinessType";
			this.cboBusinessType.Size = new System.Drawing.Size(284, 20);
			this.cboBusinessType.TabIndex = 89;
			// 
			// lblBusinessType
			// 
			this.lblBusinessType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblBusinessType.Location = new System.Drawing.Point(0, 336);
			this.lblBusinessType.Name = "lblBusinessType";
			this.lblBusinessType.Size = new System.Drawing.Size(280, 20);
			this.lblBusinessType.TabIndex = 88;
			this.lblBusinessType.Text = "请选择经营模式：";
			this.lblBusinessType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboProvince
			// 
			this.cboProvince.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboProvince.Location = new System.Drawing.Point(0, 274);
			this.cboProvince.Name = "cboProvince";
			this.cboProvince.Size = new System.Drawing.Size(284, 20);
			this.cboProvince.TabIndex = 87;
			// 
			// lblArea
			// 
			this.lblArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblArea.Location = new System.Drawing.Point(0, 254);
			this.lblArea.Name = "lblArea";
			this.lblArea.Size = new System.Drawing.Size(280, 20);
			this.lblArea.TabIndex = 86;
			this.lblArea.Text = "请选择省份/直辖市：";
			this.lblArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboIndustryType
			// 
			this.cboIndustryType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboIndustryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIndustryType.Location = new System.Drawing.Point(0, 151);
			this.cboIndustryType.Name = "cboIndustryType";
			this.cboIndustryType.Size = new System.Drawing.Size(284, 20);
			this.cboIndustryType.TabIndex = 85;
			// 
			// lblIndustryType
			// 
			this.lblIndustryType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblIndustryType.Location = new System.Drawing.Point(0, 131);
			this.lblIndustryType.Name = "lblIndustryType";
			this.lblIndustryType.Size = new System.Drawing.Size(280, 20);
			this.lblIndustryType.TabIndex = 84;
			this.lblIndustryType.Text = "请选择一级行业：";
			this.lblIndustryType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPerson
			// 
			this.txtPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPerson.Location = new System.Drawing.Point(0, 69);
			this.txtPerson.Name = "txtPerson";
			this.txtPerson.Size = new System.Drawing.Size(284, 21);
			this.txtPerson.TabIndex = 83;
			this.txtPerson.Text = "";
			// 
			// lblPerson
			// 
			this.lblPerson.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblPerson.Location = new System.Drawing.Point(0, 49);
			this.lblPerson.Name = "lblPerson";
			this.lblPerson.Size = new System.Drawing.Size(280, 20);
			this.lblPerson.TabIndex = 82;
			this.lblPerson.Text = "请输入联系人关键字(包括部门或职务)：";
			this.lblPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtFullName
			// 
			this.txtFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFullName.Location = new System.Drawing.Point(0, 28);
			this.txtFullName.Name = "txtFullName";
			this.txtFullName.Size = new System.Drawing.Size(284, 21);
			this.txtFullName.TabIndex = 81;
			this.txtFullName.Text = "";
			// 
			// lblFullName
			// 
			this.lblFullName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lblFullName.Location = new System.Drawing.Point(0, 8);
			this.lblFullName.Name = "lblFullName";
			this.lblFullName.Size = new System.Drawing.Size(280, 20);
			this.lblFullName.TabIndex = 80;
			this.lblFullName.Text = "请输入客户企业名称关键字：";
			this.lblFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(104, 556);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 70;
			this.btnCancel.Text = "停止搜索";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnQuery
			// 
			this.btnQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnQuery.Location = new System.Drawing.Point(8, 556);
			this.btnQuery.Name = "btnQuery";
			this.btnQuery.Size = new System.Drawing.Size(75, 24);
			this.btnQuery.TabIndex = 69;
			this.btnQuery.Text = "开始搜索";
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			// 
			// lblShortCutTip
			// 
			this.lblShortCutTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblShortCutTip.BackColor = System.Drawing.Color.Transparent;
			this.lblShortCutTip.Location = new System.Drawing.Point(4, 8);
			this.lblShortCutTip.Name = "lblShortCutTip";
			this.lblShortCutTip.Size = new System.Drawing.Size(288, 20);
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
			this.label1.Location = new System.Drawing.Point(8, 120);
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
			// ShortCutPanel
			// 
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.Controls.Add(this.panelShortCut);
			this.Name = "ShortCutPanel";
			this.Size = new System.Drawing.Size(296, 628);
			this.SizeChanged += new System.EventHandler(this.ShortCutPanel_SizeChanged);
			this.panelShortCut.ResumeLayout(false);
			this.panelCondition.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
        /// <summary>
        /// Initilialize of the search combinations.
        /// </summary>
        private void Initialize()
        {
            // bind the source web site collection
            Talrevan.Business.TargetWebDataCacher.Instance.Synchronize();

            // The cached website data is read only after Synchronize has been called on the same
            // cache instance.
            Talrevan.Business.Application.Entities.TargetWebData targetWebData = Talrevan.Business.TargetWebDataCacher.Instance.TargetWebData;
            // The first entry carries an empty Value and sits at index 0, which PrepareQueryString
            // treats as "no website filter".
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem cbi = new UI.Controls.ComboBox.ComboBoxItem();
            cbi.Name = "全部";
            cbi.Value = String.Empty;
            this.cboFromWeb.Items.Add(cbi);
            foreach (Talrevan.Business.Application.Entities.TargetWebData.TargetWebsRow row in targetWebData.TargetWebs.Rows)
            {
                cbi = new UI.Controls.ComboBox.ComboBoxItem();
                cbi.Name = row.Name;
                cbi.Value = row.Url.ToLower().Replace("http://", "");
                this.cboFromWeb.Items.Add(cbi);
            }
            // Selecting index 0 here fires no query-related handler, because none is attached to
            // cboFromWeb.
            this.cboFromWeb.SelectedIndex = 0;
            
            // bind the days selected
            string[] arrayKeys = {"", "1","2","3","4","5","6","7","10","12","15","30","40","50", "60","90","180","360"};
            // Parallel to arrayKeys, with 18 entries each; index 0 pairs the unlimited text with
            // an empty key, and for example index 7 pairs "一周内" with "7".
            string[] arrayText = {"不限", "1天内", "2天内", "3天内", "4天内", "5天内", "6天内","一周内", "10天内","12天内", "半月内", "一月内", "40天内", "50天内","两月内", "三月内", "半年内", "一年内"};
            // The loop is bounded by arrayKeys, so arrayText must have at least as many entries or
            // indexing it throws.
            for (int i = 0; i < arrayKeys.Length; i ++)
            {
                cbi = new UI.Controls.ComboBox.ComboBoxItem();
                cbi.Name = arrayText[i];
                cbi.Value = arrayKeys[i];
                this.cboDays.Items.Add(cbi);
            }
            // Index 0 is the unlimited entry, so a fresh form sends "Days=" with an empty value.
            this.cboDays.SelectedIndex = 0;

            // bind busness 
            string[] arrBusinessText = { "不限", "生产型", "贸易型", "服务型", "政府或其他机构" };
            // This array is parallel to arrBusinessText, and both hold five entries. The loop runs
            // over the text array and reads the value array at the same index.
            string[] arrBusinessValue = { "", "生产", "贸易", "服务", "政府" };
            for (int i = 0; i < arrBusinessText.Length; i++)
            {
                cbi = new UI.Controls.ComboBox.ComboBoxItem();
                cbi.Name = arrBusinessText[i];
                cbi.Value = arrBusinessValue[i];
                this.cboBusinessType.Items.Add(cbi);
            }
            // Index 0 is the unlimited entry, which PrepareQueryString skips.
            this.cboBusinessType.SelectedIndex = 0;


            // Binding happens before the SelectedIndexChanged handlers are attached. Setting
            // SelectedIndex to 0 during binding therefore does not load cities or sub-industries.
            // Those combo boxes stay disabled until the user changes a selection.
            this.BindProvince();
            // Runs before the handlers below are attached, so its own SelectedIndex = 0 does not
            // call BindIndustryType1.
            this.BindIndustryType();
            this.cboCity.Enabled = false;
            this.cboIndustryType1.Enabled = false;
            this.cboIndustryType2.Enabled = false;

            cboProvince.SelectedIndexChanged += new EventHandler(cboProvince_SelectedIndexChanged);
            cboIndustryType.SelectedIndexChanged += new EventHandler(cboIndustryType_SelectedIndexChanged);
            // No handler is attached to cboIndustryType2, so the cascade stops at the third level.
            cboIndustryType1.SelectedIndexChanged += new EventHandler(cboIndustryType1_SelectedIndexChanged);
        }
        
        /// <summary>
        /// Loads every province from the lookup service into cboProvince, after a leading "全部"
        /// entry.
        /// </summary>
        private void BindProvince()
        {
            // The returned view must have Name, PyCode and ReferenceId columns; BindCity reads
            // ReferenceId from the row stored in each item's Tag.
            DataView dataView = LookUpManager.Instance.GetLookUp("Provinces");
            // Provinces are listed in PyCode order.
            dataView.Sort = "PyCode ";
            // Clearing first keeps repeated calls from duplicating entries.
            this.cboProvince.Items.Clear();
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem all = new UI.Controls.ComboBox.ComboBoxItem();
            all.Name = "全部";
            all.Value = "";
            // A null Tag marks "全部". BindCity loads cities only when the Tag holds a province row.
            all.Tag = null;
            this.cboProvince.Items.Add(all);
            for (int i = 0; i < dataView.Count; i ++)
            {
                Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem comboBoxItem = new UI.Controls.ComboBox.ComboBoxItem();
                comboBoxItem.Name = dataView[i]["Name"].ToString();
                // Name and Value are both the province name, and that name is what the province
                // key sends.
                comboBoxItem.Value = dataView[i]["Name"].ToString();
                comboBoxItem.Tag = dataView[i].Row;
                this.cboProvince.Items.Add(comboBoxItem);
            }
            // The "全部" entry was just added, so the count is at least one and index 0 is always
            // selected.
            if (cboProvince.Items.Count > 0)
            {
                cboProvince.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Rebuilds cboCity from the province currently selected; it runs from
        /// cboProvince_SelectedIndexChanged on the UI thread.
        /// </summary>
        private void BindCity()
        {
            // Clearing first drops the previous province's cities before the new list is built.
            this.cboCity.Items.Clear();
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem all = new UI.Controls.ComboBox.ComboBoxItem();
            all.Name = "全部";
            all.Value = "";
            all.Tag = null;
            this.cboCity.Items.Add(all);

            // BindCity assumes a province item is selected. The "全部" entry keeps that true after
            // BindProvince.
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem selectedItem = (Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboProvince.SelectedItem;
            if (selectedItem.Tag != null)
            {
                DataRow provinceRow = (DataRow)selectedItem.Tag;
                // ReferenceId must hold a Guid, or this cast throws.
                Guid provinceId = (Guid)provinceRow["ReferenceId"];
                // Each returned row needs a Name column, which becomes both the display text and
                // the value sent as the city key.
                DataView cityRows  = LookUpManager.Instance.GetCitiesByProvinceId(provinceId);
                for (int i = 0; i < cityRows.Count; i ++)
                {
                    Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem comboBoxItem = new UI.Controls.ComboBox.ComboBoxItem();
                    comboBoxItem.Name = cityRows[i]["Name"].ToString();
                    comboBoxItem.Value = cityRows[i]["Name"].ToString();
                    comboBoxItem.Tag = cityRows[i].Row;
                    this.cboCity.Items.Add(comboBoxItem);
                }
            }

            if (cboCity.Items.Count > 0)
            {
                // The "全部" entry is always present, so this always selects it and resets any
                // earlier city choice.
                cboCity.SelectedIndex = 0;
            }
            // The city box is enabled even for "全部", where it holds only its own "全部" entry.
            this.cboCity.Enabled = true;

        }
        
        /// <summary>
        /// Loads the top industry level, passing parent "0" and level 1; the lower boxes later pass
        /// the selected Id with levels 2 and 3.
        /// </summary>
        private void BindIndustryType()
        {
            Talrevan.Business.Application.Entities.IndustryData industryData 
                = Talrevan.Business.ServiceInterfaces.Authentication.GetIndustrys("0", 1);
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem industryItem = new UI.Controls.ComboBox.ComboBoxItem();
            industryItem.Name = "全部";
            industryItem.Value = "";
            // The "全部" Tag is an empty string rather than null. BindIndustryType1 calls
            // Tag.ToString() and treats length zero as "no parent industry".
            industryItem.Tag = string.Empty;
            this.cboIndustryType.Items.Add(industryItem);
            foreach (Talrevan.Business.Application.Entities.IndustryData.IndustrysRow row in industryData.Industrys.Rows)
            {
                industryItem = new UI.Controls.ComboBox.ComboBoxItem();
                industryItem.Name = row.Industry;
                industryItem.Value = row.Industry;
                // The row Id becomes the parent argument for the next level once BindIndustryType1
                // turns it into a string.
                industryItem.Tag = row.Id;
                this.cboIndustryType.Items.Add(industryItem);
            }
            if (cboIndustryType.Items.Count > 0)
            {
                // The "全部" entry was just added, so this always runs; no handler is attached yet,
                // so nothing cascades.
                cboIndustryType.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Rebuilds the second industry level from the first-level selection and, through its own
        /// selection change, the third level.
        /// </summary>
        private void BindIndustryType1()
        {
            // Choosing "全部" at level one clears and disables both lower levels, so no stale
            // sub-industry remains selectable.
            string selectedTag = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboIndustryType.SelectedItem).Tag.ToString();
            // Both lower levels are cleared before any early return, so no list from an earlier
            // parent survives.
            this.cboIndustryType1.Items.Clear();
            this.cboIndustryType2.Items.Clear();

            if (selectedTag.Length == 0)
            {
                this.cboIndustryType1.Enabled = false;
                this.cboIndustryType2.Enabled = false;
                return;
            }
            this.cboIndustryType1.Enabled = true;
            this.cboIndustryType2.Enabled = true;
            Talrevan.Business.Application.Entities.IndustryData industryData 
                = Talrevan.Business.ServiceInterfaces.Authentication.GetIndustrys(selectedTag, 2);
            // When the chosen industry has no children, both lower boxes stay empty and disabled.
            if (industryData.Industrys.Count == 0)
            {
                this.cboIndustryType1.Enabled = false;
                this.cboIndustryType2.Enabled = false;
                return;
            }
            this.cboIndustryType1.Enabled = true;
            this.cboIndustryType2.Enabled = true;
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem industryItem = new UI.Controls.ComboBox.ComboBoxItem();
            industryItem.Name = "全部";
            industryItem.Value = "";
            // The empty-string Tag lets BindIndustryType2 recognise "全部" in the same way.
            industryItem.Tag = string.Empty;
            // The "全部" entry goes in only after children are confirmed, so an empty result leaves
            // the box with no items at all.
            this.cboIndustryType1.Items.Add(industryItem);
            foreach (Talrevan.Business.Application.Entities.IndustryData.IndustrysRow row in industryData.Industrys.Rows)
            {
                industryItem = new UI.Controls.ComboBox.ComboBoxItem();
                industryItem.Name = row.Industry;
                industryItem.Value = row.Industry;
                // The Id here is the parent that BindIndustryType2 passes for level three.
                industryItem.Tag =  row.Id;
                this.cboIndustryType1.Items.Add(industryItem);
            }
            if (cboIndustryType1.Items.Count > 0)
            {
                // Selecting index 0 here fires cboIndustryType1_SelectedIndexChanged, which
                // rebuilds level three. The levels therefore cascade from one change at the top.
                cboIndustryType1.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Rebuilds the third industry level from the second-level selection; it runs from
        /// cboIndustryType1_SelectedIndexChanged.
        /// </summary>
        private void BindIndustryType2()
        {
            string selectedTag = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboIndustryType1.SelectedItem).Tag.ToString();
            // Clearing first removes the previous parent's third-level entries, even when the
            // method returns early.
            this.cboIndustryType2.Items.Clear();
            if (selectedTag.Length == 0)
            {
                this.cboIndustryType2.Enabled = false;
                return;
            }
            this.cboIndustryType2.Enabled = true;
            Talrevan.Business.Application.Entities.IndustryData industryData 
                = Talrevan.Business.ServiceInterfaces.Authentication.GetIndustrys(selectedTag, 3);
            // When the chosen level-two industry has no children, level three stays empty and
            // disabled.
            if (industryData.Industrys.Count == 0)
            {
                this.cboIndustryType2.Enabled = false;
                return;
            }
            this.cboIndustryType2.Enabled = true;
            Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem industryItem = new UI.Controls.ComboBox.ComboBoxItem();
            industryItem.Name = "全部";
            industryItem.Value = "";
            // This "全部" entry gets no Tag, since no further level reads the third box's Tags.
            this.cboIndustryType2.Items.Add(industryItem);
            foreach (Talrevan.Business.Application.Entities.IndustryData.IndustrysRow row in industryData.Industrys.Rows)
            {
                industryItem = new UI.Controls.ComboBox.ComboBoxItem();
                industryItem.Name = row.Industry;
                industryItem.Value = row.Industry;
                industryItem.Tag = row.Id;
                this.cboIndustryType2.Items.Add(industryItem);
            }
            if (cboIndustryType2.Items.Count > 0)
            {
                // No handler is attached to cboIndustryType2, so this selection ends the cascade.
                cboIndustryType2.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Process the user clicke event of query, and invoke query function to update
        /// current search result pane.
        /// </summary>
        private void btnQuery_Click(object sender, System.EventArgs e)
        {
            // Every click starts a new thread, and queryThread keeps only the latest one. That field is what
            // Cancel and Dispose act on.
            queryThread = new Thread(new ThreadStart(this.Query));
            // The new thread reads the form only through Invoke in Query, so the click handler
            // returns at once and the UI stays responsive.
            queryThread.Start();
        }

        /// <summary>
        /// Builds the filter string from the current control values; Query calls it through Invoke,
        /// so it runs on the UI thread.
        /// </summary>
        private string PrepareQueryString()
        {
            // Keys are joined with "&", and the first key gets no prefix. For example, a name of
            // "abc" and a chosen city give "FullName=abc&city=" followed by the city name. Values
            // are appended as typed, with only surrounding spaces trimmed.
            string queryString = string.Empty;
            
            if (this.txtFullName.Text.Trim().Length > 0)
            {
                if (queryString.Length == 0)
                {
                    queryString += "FullName=" + this.txtFullName.Text.Trim();
                }
                else
                {
                    queryString += "&FullName=" + this.txtFullName.Text.Trim();
                }                
            }

            if (this.txtPerson.Text.Trim().Length > 0)
            {
                if (queryString.Length == 0)
                {
                    queryString += "Person=" + this.txtPerson.Text.Trim();
                }
                else
                {
                    queryString += "&Person=" + this.txtPerson.Text.Trim();
                }
            }

            // Reused by the industry and location branches; each branch assigns it before
            // appending.
            string selectedValue = string.Empty;
            // Only the most specific industry level selected is sent. Level three wins over level
            // two, and level two over level one, so at most one industrytype key appears.
            if (this.cboIndustryType2.SelectedIndex > 0)
            {
                // Value is the industry name, not its Id, so the string carries names only.
                selectedValue = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboIndustryType2.SelectedItem).Value;
                if (queryString.Length == 0)
                {
                    queryString += "industrytype2=" + selectedValue;
                }
                else
                {
                    queryString += "&industrytype2=" + selectedValue;
                }
            }
            else
            {
                if (this.cboIndustryType1.SelectedIndex > 0)
                {
                    selectedValue = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboIndustryType1.SelectedItem).Value;
                    if (queryString.Length == 0)
                    {
                        queryString += "industrytype1=" + selectedValue;
                    }
                    else
                    {
                        queryString += "&industrytype1=" + selectedValue;
                    }
                }
                else
                {
                    if (this.cboIndustryType.SelectedIndex > 0)
                    {
                        selectedValue = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboIndustryType.SelectedItem).Value;
                        if (queryString.Length == 0)
                        {
                            queryString += "industrytype=" + selectedValue;
                        }
                        else
                        {
                            queryString += "&industrytype=" + selectedValue;
                        }
                    }
                }
            }

            // City wins over province, so at most one of city or province is sent.
            if (this.cboCity.SelectedIndex > 0)
            {
                // The city value is the city name taken from the lookup row.
                selectedValue = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboCity.SelectedItem).Value;
                if (queryString.Length == 0)
                {
                    queryString += "city=" + selectedValue;
                }
                else
                {
                    queryString += "&city=" + selectedValue;
                }
            }
            else
            {
                if (this.cboProvince.SelectedIndex > 0)
                {
                    selectedValue = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboProvince.SelectedItem).Value;
                    if (queryString.Length == 0)
                    {
                        queryString += "province=" + selectedValue;
                    }
                    else
                    {
                        queryString += "&province=" + selectedValue;
                    }
                }
            }

            // Index 0 is the "全部" entry, so no FromWeb key is sent for it. The same index-0 rule
            // applies to every combo box below.
            if (cboFromWeb.SelectedIndex > 0)
            {
                // The value is the lowercased, scheme-stripped URL built in Initialize.
                string fromWeb = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboFromWeb.SelectedItem).Value;
                if (queryString.Length == 0)
                {
                    queryString += "FromWeb=" + fromWeb;
                }
                else
                {
                    queryString += "&FromWeb=" + fromWeb;
                }
            }

            if (cboBusinessType.SelectedIndex > 0)
            {
                // The business value is the short term from arrBusinessValue, not the displayed
                // label.
                string businessType = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboBusinessType.SelectedItem).Value;
                if (queryString.Length == 0)
                {
                    queryString += "BusinessType=" + businessType;
                }
                else
                {
                    queryString += "&BusinessType=" + businessType;
                }
            }

            if (this.txtBusinessScope.Text.Trim().Length > 0)
            {
                if (queryString.Length == 0)
                {
                    queryString += "BusinessScope=" + this.txtBusinessScope.Text.Trim();
                }
                else
                {
                    queryString += "&BusinessScope=" + this.txtBusinessScope.Text.Trim();
                }
            }

            // A DropDownList box always shows the text of a selected item, so this branch runs
            // whenever an item is selected.
            if (cboDays.Text.Length > 0)
            {
                try
                {
                    // If the displayed text parses as a whole number, that number is sent.
                    // Otherwise the selected item's Value is sent. For the "不限" entry that Value
                    // is empty, so "Days=" goes out with no number.
                    int days = int.Parse(cboDays.Text);
                    
                    // For example, if the displayed text were "30", this would append "Days=30".
                    if (queryString.Length == 0)
                    {
                        queryString += "Days=" + days.ToString();
                    }
                    else
                    {
                        queryString += "&Days=" + days.ToString();
                    }
                }
                catch
                {
                    // For example, "一周内" does not parse as an integer, so its Value "7" is used
                    // and "Days=7" is appended.
                    string days = ((Talrevan.Client.UI.Controls.ComboBox.ComboBoxItem)this.cboDays.SelectedItem).Value;
                    if (queryString.Length == 0)
                    {
                        queryString += "Days=" + days;
                    }
                    else
                    {
                        queryString += "&Days=" + days;
                    }
                }
            }
            
            // The flags are appended in a fixed order: email, fax, mobile, person, phone, web; for
            // example, checking phone and web gives "...&IsPhone=1&IsWeb=1".
            if (rdoEmailAddress.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsEmailAddress=1";
                }
                else
                {
                    queryString += "&IsEmailAddress=1";
                }
            }

            if (rdoFax.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsFax=1";
                }
                else
                {
                    queryString += "&IsFax=1";
                }
            }

            if (rdoMobilePhone.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsMobilePhone=1";
                }
                else
                {
                    queryString += "&IsMobilePhone=1";
                }
            }

            if (rdoPerson.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsPerson=1";
                }
                else
                {
                    queryString += "&IsPerson=1";
                }
            }
            if (rdoPhone.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsPhone=1";
                }
                else
                {
                    queryString += "&IsPhone=1";
                }
            }
            
            if (rdoWeb.Checked)
            {
                if (queryString.Length == 0)
                {
                    queryString += "IsWeb=1";
                }
                else
                {
                    queryString += "&IsWeb=1";
                }
            }

            // The result is empty when no filter is set and the days entry has empty text;
            // otherwise it has no leading "&".
            return queryString;
        }
        #region Query

        /// <summary>
        /// Query the webservice and update the status text.
        /// </summary>
        private void Query()
        {
            // Called directly from the worker thread, before the form is read.
            SearchListPanel.Instance.SetStatusText("正在按您指定的搜索条件搜索数据,查询可能需要数分钟,请耐心等候...");
            // The service sets this through the ref argument on each page call; it stays 0 until
            // the first call returns.
            int totalCount = 0;
            // Running total across pages, reset to 0 for each search.
            int processedCount = 0;

            // Query runs on a worker thread: the controls are read, set and shown on the window's thread.
            string queryString = (string)this.Invoke(new Func<string>(this.PrepareQueryString));

            try
            {
                // Invoke blocks the worker until the UI thread has run the delegate, so the
                // controls are locked before the first page is requested.
                this.Invoke(new MethodInvoker(delegate
                {
                    this.EnableControl(false);
                    // These two lines must follow EnableControl. Both buttons are children of
                    // panelShortCut, so EnableControl(false) has just disabled Cancel as well. This
                    // line turns Cancel back on so a running search can be stopped.
                    this.btnQuery.Enabled = false;
                    this.btnCancel.Enabled = true;
                }));
                // Zero-based page number, sent as PageIndex and raised by one after each non-empty
                // page.
                int index = 0;
                while (true)
                {
                    // Pages are requested from PageIndex 0 upward, and the loop ends on the first
                    // page that returns no companies. The "&PageIndex=" suffix is always appended,
                    // even when the filter string is empty. totalCount is filled by the service
                    // through the ref argument.
                    Talrevan.Business.Application.Entities.CompanyData results = Talrevan.Business.ServiceInterfaces.Authentication.GetCompanys(queryString + "&PageIndex=" + index.ToString(), ref totalCount);
                    // An empty page is the only normal exit from the loop.
                    if (results.Companys.Count == 0)
                    {
                        break;
                    }
                    // processedCount adds up rows across all pages, so the status message shows a
                    // running total rather than the size of the current page.
                    processedCount += results.Companys.Count;

                    // This is the integer share of processed records out of the reported total.
                    // For example, 250 processed of 1000 gives 25.
                    int percentage = ((processedCount * 100) / totalCount);
                    // For example, after pages of 20 and 15 rows the message reports 35.
                    string message = "正在查询数据库,已采集" + processedCount.ToString() + "条";
                    SearchListPanel.Instance.SetStatusText(message);
                    // Rows are merged and handed on one at a time on the worker thread, so the
                    // result list grows while later pages are still being fetched.
                    foreach (System.Data.DataRow row in results.Companys.Rows)
                    {
                        Talrevan.Business.Application.Entities.CompanyData companyData = new CompanyData();
                        // Each result row is copied into its own new CompanyData so that Merge
                        // receives exactly one record. The values go across through ItemArray
                        // because ADO.NET will not add a DataRow that already belongs to another
                        // table. The copy only works while both tables share the CompanyData
                        // column layout.
                        System.Data.DataRow rowToAdd = companyData.Tables[0].NewRow();
                        rowToAdd.ItemArray = row.ItemArray;
                        companyData.Tables[0].Rows.Add(rowToAdd);

                        // Each record goes to the company service's Merge on its own, so a search
                        // of N rows makes N Merge calls.
                        int status = Talrevan.Business.ServiceInterfaces.Company.Merge(companyData);
                        // The merge result is attached under "Status" so the result list can read
                        // it with the record. Each CompanyData here is new, so the key cannot
                        // already exist.
                        companyData.ExtendedProperties.Add("Status", status);
                        // Added on the worker thread, not through Invoke.
                        SearchListPanel.Instance.SearchEngineHost.SearchEngine.AddSearchedData(companyData);
                    }
                    index ++;
                }
            }
            catch (RecordExceedLimiteException re)
            {
                // A record-limit exception is shown to the user as information, any other
                // exception (but the stop's) as an error. In both cases the reset below still runs.
                this.Invoke(new MethodInvoker(delegate { System.Windows.Forms.MessageBox.Show((System.Windows.Forms.Form)WorkbenchSingleton.Workbench, re.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); }));
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                // The filter lets ThreadAbortException pass uncaught, so a stopped search shows no
                // error box.
                this.Invoke(new MethodInvoker(delegate { System.Windows.Forms.MessageBox.Show((System.Windows.Forms.Form)WorkbenchSingleton.Workbench, "查询时发生错误！错误信息参考如下" + "\r\n" + ex.Message, "查询出错", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
            }

            // This reset runs whether the paging loop ended normally or through one of the
            // catches. It clears the status, re-enables the filters and swaps the button states
            // back.
            SearchListPanel.Instance.SetStatusText("");
            // After an Abort the exception leaves the method without reaching this point, so a
            // stopped search is reset by btnCancel_Click instead.
            this.Invoke(new MethodInvoker(delegate
            {
                EnableControl(true);
                // These two lines must follow EnableControl(true), which has just enabled Cancel
                // along with the other children.
                this.btnCancel.Enabled = false;
                this.btnQuery.Enabled = true;
                // The shutdown offer comes only after the search has finished or failed, never while
                // pages are still being fetched.
                ShutDown();
            }));
        }

        /// <summary>
        /// Shows the shutdown dialog when the option is on; Query calls it inside Invoke, so it
        /// runs on the UI thread.
        /// </summary>
        private void ShutDown()
        {        
            // The cast assumes the service manager has a PropertyService registered under that
            // type.
            PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // The shutdown dialog appears only when the option is set. If the property is absent,
            // the default false applies.
            if (propertyService.GetProperty("Talrevan.Client.Options.ShutDown", false))
            {
                ShutDownDialog shutDownDialog = new ShutDownDialog();
                // Modal with this control as owner, so the UI thread waits until the dialog
                // closes.
                shutDownDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Runs on the UI thread and stops the latest search thread held in queryThread.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (queryThread != null)
            {
                if (queryThread.IsAlive)
                {
                    // Abort raises ThreadAbortException inside Query, which skips Query's own
                    // reset code.
                    queryThread.Abort();
                }
            }
            // As in Query, EnableControl(true) would leave Cancel enabled, so the button states
            // are set explicitly afterwards.
            this.EnableControl(true);
            this.btnCancel.Enabled = false;
            this.btnQuery.Enabled = true;
        }
        #endregion

        private void EnableControl(bool enable)
        {
            // Only direct children of panelShortCut are walked. panelCondition is one of them, and
            // its Enabled state also governs every filter control inside it. Labels are skipped so
            // their text keeps its normal look.
            foreach (Control ctl in panelShortCut.Controls)
            {
                if (ctl is Label)
                {
                    continue;
                }
                // Disabling panelCondition also blocks its child filters while a search runs.
                ctl.Enabled = enable;
            }
        }

        /// <summary>
        /// First step of the industry cascade, attached in Initialize after the initial binding.
        /// </summary>
        private void cboIndustryType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // This rebuilds level two, whose own selection then rebuilds level three.
            this.BindIndustryType1();
        }
        private void cboIndustryType1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindIndustryType2();
        }
        /// <summary>
        /// Attached in Initialize, so choosing a province refreshes and enables the city list.
        /// </summary>
        private void cboProvince_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindCity();
        }

        protected override void OnPaint(PaintEventArgs e)
        {            
            // The layout is recomputed on every paint as well as on resize, so the buttons follow
            // the panel after any change in height.
            this.RedrawPanel();            
            // The base call runs after the layout has been updated.
            base.OnPaint (e);
        }

        /// <summary>
        /// Sizes panelCondition to the control's height and places both buttons under it; it is
        /// called from SizeChanged and OnPaint.
        /// </summary>
        private void RedrawPanel()
        {
            try
            {
                // REDRAW THE PANEL AS WELL
                this.panelCondition.Height = this.Height - this.panelCondition.Location.Y - 40;
                // The height is capped at 468, the panel's designed height, so the buttons never
                // drift further down than that.
                if (this.panelCondition.Height >= 468)
                {
                    // For example, a control 700 high would give 500, which is cut to 468, so the
                    // buttons stay at Y 160 + 468 + 10 = 638.
                    this.panelCondition.Height = 468;
                }
                btnQuery.Location = new System.Drawing.Point(this.panelCondition.Location.X + 4, this.panelCondition.Location.Y + this.panelCondition.Height + 10);
                // Cancel sits 92 pixels right of Query (X 100 versus X 8), the same gap the
                // constructor uses.
                btnCancel.Location = new System.Drawing.Point(this.panelCondition.Location.X + 96, this.panelCondition.Location.Y + this.panelCondition.Height + 10);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wired in InitializeComponent, so every resize re-runs the layout in RedrawPanel.
        /// </summary>
        private void ShortCutPanel_SizeChanged(object sender, EventArgs e)
        {
            RedrawPanel();
        }
    }
}

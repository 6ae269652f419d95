/*
 * Edits one lookup dictionary table through a checkbox list. Setting TableName loads a DataView
 * from LookUpManager and fills the list. Each confirmed add, edit or delete, and each move,
 * changes the DataRows held in the item tags. Synchronize then sends the table's pending changes
 * to SaveLookUp, merges the result back and rebuilds the list. currentEditId carries the
 * ReferenceId of the last added or edited row across that rebuild so the row is selected again,
 * and setting a new default clears IsDefault on the other rows.
 */
using System;
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Gui.Components;
using System.Data;
using Talrevan.Client.ApplicationBase;

using Talrevan.Client.Core.Services;
using Talrevan.Client.Core;
using Talrevan.Business;
using Talrevan.Client.UI.Controls.ListView;
namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
	/// <summary>
	/// 对数据字典进行定制。
	/// </summary>
	public class DictionaryCustomizeDialog : AbstractDivideDialog
	{
		private System.Windows.Forms.Label lblTable;
		private System.Windows.Forms.Label lblDelete;
		private System.Windows.Forms.PictureBox picDelete;
		private System.Windows.Forms.Label lblEdit;
		private System.Windows.Forms.PictureBox picEdit;
		private System.Windows.Forms.Label lblAdd;
		private System.Windows.Forms.PictureBox picAdd;
		private System.Windows.Forms.Label label1;
		private SmartListView lstItem;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chIsDefault;
		private Button btnOK;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 当前正在编辑的字典表名字。
		/// </summary>
		protected string tableName = string.Empty;

		/// <summary>
		/// 当前正在编辑的字典表的数据视图 。
		/// </summary>
		private DataView currentEditView;

		/// <summary>
		/// 当前正在编辑的字典表值 。
		/// </summary>
		protected Guid currentEditId = Guid.Empty;
		private System.Windows.Forms.PictureBox picDownload;
		private System.Windows.Forms.PictureBox picUp;
		private System.Windows.Forms.ColumnHeader chOrder;
		


		public DictionaryCustomizeDialog()
		{
			InitializeComponent();

			this.Image = "Icons.64x64.Configure";

			this.BoldText = "请设置当前选定的数据字典表";

			// Overrides the designer's AllowColumnReorder = true so the order, name and default
			// columns stay in place.
			this.lstItem.AllowColumnReorder = false;

			// The add, edit and delete icons come from the ResourceService at run time; the up and
			// down arrows load from the form's resources in InitializeComponent.
			picAdd.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap("Icons.16x16.New");
			picEdit.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap("Icons.16x16.Edit");
			picDelete.Image = ((ResourceService)ServiceManager.Services.GetService(typeof(ResourceService))).GetBitmap("Icons.16x16.Delete");
		}

		/// <summary>
		/// 获取或设置当前为编辑数据字典表名字。
		/// </summary>
		public string TableName
		{
			// Setting the name reloads everything, and InitializeUI then rewrites tableName, so
			// the getter returns the derived lookup name rather than the assigned value.
			set
			{
				this.tableName = value;
				this.InitializeUI();
			}

			get
			{
				return this.tableName;
			}
		}

		/// <summary>
		/// 初始化编辑数据字典表界面上的显示内容。
		/// </summary>
		private void InitializeUI()
		{	
			// 取到要编辑的数据视图对象。
			tableName = TableName.Substring(2) + "s";
			// The lookup name is the assigned name minus its first two characters plus "s", e.g.
			// "abColor" becomes "Colors"; a name shorter than two characters makes Substring
			// throw.
			this.currentEditView = LookUpManager.Instance.GetLookUp(tableName);
			
			// 设置界面上的显示内容。
			this.SetItemListView();
		}

		/// <summary>
		/// 设置项列表视图的显示内容。
		/// </summary>
		private void SetItemListView()
		{
			// Rebuilds the whole list from the current view; each item's Tag holds its DataRow,
			// which the edit, delete and move handlers write to directly.
			lstItem.Items.Clear();

			DataView dv = this.currentEditView;
			for(int i = 0; i < dv.Count; ++ i)
			{
				string[] value = new string[7];
				int index  = lstItem.Items.Count+1;

				// Renumbers PositionOrder to the item's 1-based position in view order, e.g. rows
				// stored as 1, 3, 4 become 1, 2, 3; these writes become pending changes that the
				// next Synchronize saves.
				if((int)dv[i]["PositionOrder"]!=index)dv[i]["PositionOrder"] =index;
				value[0] = dv[i]["PositionOrder"].ToString();

				value[1] = dv[i]["Name"].ToString();
				value[2] = ((bool)dv[i]["IsDefault"]) ? "是" : "否";
				
				
				ListViewItem item = new ListViewItem(value);
				item.Tag = dv[i].Row;

				// 如果是设置当前项目为选中项目。
				if((Guid)dv[i]["ReferenceId"] == this.currentEditId)
				{
					item.Selected = true;
				}

				lstItem.Items.Add(item);
			}

			// Falls back to the first item when no row's ReferenceId matches currentEditId.
			if(lstItem.Items.Count > 0 && lstItem.SelectedItems.Count == 0)
			{
				lstItem.Items[0].Selected = true;
			}
			this.lstItem.AutoSize();
			if(lstItem.SelectedItems.Count>0)
				lstItem.SelectedItems[0].EnsureVisible();
		}

		/// <summary>
		/// 将对数据字典表做的改变反馈到数据库中去。
		/// </summary>
		private void Synchronize()
		{	
			// GetChanges returns null when the table has no added, modified or deleted rows, so
			// nothing is sent.
			DataTable dt = currentEditView.Table.GetChanges();

			if(dt == null)
				return;
		
			dt = currentEditView.Table.GetChanges();
			// GetChanges returns a copy holding only the changed rows, not attached to any
			// DataSet, so it can be wrapped in a new DataSet for SaveLookUp.
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
		
			DataSet savedData = ServiceInterfaces.Company.SaveLookUp(ds);
			// Merging the saved rows into the shared lookup data and reloading the view by the
			// change table's name makes the list show what the service returned.
			LookUpManager.Instance.LookUpData.Merge(savedData); 
			this.currentEditView = LookUpManager.Instance.GetLookUp(dt.TableName);
			this.SetItemListView();
		}
	

		/// <summary>
		/// 编辑数据字典项
		/// </summary>
		private void lblEdit_Click(object sender, System.EventArgs e)
		{
			this.Edit();
		}

		private void lstItem_ItemActivate(object sender, System.EventArgs e)
		{
			this.Edit();
		}

		/// <summary>
		/// 编辑。
		/// </summary>
		private void Edit()
		{
			if(lstItem.SelectedItems.Count == 0)
			{
				base.MessageService.ShowInformation("请选择要编辑的项！");
				return;
			}

			using(DictionaryItemEditDialog dialog = new DictionaryItemEditDialog())
			{
				ListViewItem item = lstItem.SelectedItems[0];
				DataRow row = (DataRow)item.Tag;

				dialog.ItemName = row["Name"].ToString();
				dialog.IsDefault = (bool)row["IsDefault"];

				if( dialog.ShowDialog(this) == DialogResult.OK)
				{	
					// Recorded before Synchronize so the rebuilt list selects this row again.
					this.currentEditId = (Guid)row["ReferenceId"];
					row["Name"] = dialog.ItemName;
					row["IsDefault"] = dialog.IsDefault;
					// Only one row stays default: making this row default clears IsDefault on the
					// other rows in the view, and all these changes are saved together.
					if(dialog.IsDefault)
					{
						foreach(DataRowView dv in this.currentEditView)
						{
							if( dv.Row["ReferenceId"] !=  row["ReferenceId"] && (bool)dv.Row["IsDefault"])
							{
								dv.Row["IsDefault"] = false;
							}
						}
					}
					this.Synchronize();
					
				}
			}
		}

		/// <summary>
		/// Adds a row with a fresh ReferenceId and blank defaults straight into the table, so
		/// GetChanges reports it as added; callers then overwrite its fields.
		/// </summary>
		private DataRow CreateNewRow()
		{
			DataRow dr = this.currentEditView.Table.NewRow();
			dr["Name"] = string.Empty;
			dr["ReferenceId"] = Guid.NewGuid();
			dr["IsDefault"] = false;
			dr["PositionOrder"] = 0;

			this.currentEditView.Table.Rows.Add(dr);
			return dr;
		}

		/// <summary>
		/// 删除数据字典项。
		/// </summary>
		private void lblDelete_Click(object sender, System.EventArgs e)
		{
			// Deletion works on ticked checkboxes, not on the selected row.
			if(lstItem.CheckedItems.Count == 0)
			{
				base.MessageService.ShowInformation("请在要删除的项前打勾！");
				return;
			}
	
			if( base.MessageService.AskQuestion("确实要删除当前勾选的这些项吗？") )
			{
				foreach(ListViewItem item in lstItem.CheckedItems)
				{
					((DataRow)item.Tag).Delete();
				}
				// Rebuilding the list before Synchronize lets its PositionOrder renumbering be
				// saved in the same change set as the deletions.
				this.SetItemListView();
				this.Synchronize();
			}
		}

		/// <summary>
		/// 生成新项目。
		/// </summary>
		private void lblAdd_Click(object sender, System.EventArgs e)
		{
			using(DictionaryItemEditDialog dialog = new DictionaryItemEditDialog())
			{
				if( dialog.ShowDialog(this) == DialogResult.OK)
				{
					DataRow dr = this.CreateNewRow();
					dr["Name"] = dialog.ItemName;
					this.currentEditId = (Guid)dr["ReferenceId"];
					dr["IsDefault"] = dialog.IsDefault;
					// Appends at the end: with 4 items listed, the new row gets PositionOrder 5.
					dr["PositionOrder"] = this.lstItem.Items.Count+1;
					if(dialog.IsDefault)
					{
						foreach(DataRowView dv in this.currentEditView)
						{
							if( dv.Row["ReferenceId"] !=  dr["ReferenceId"] && (bool)dv.Row["IsDefault"])
							{
								dv.Row["IsDefault"] = false;
							}
						}
					}
					this.Synchronize();
				}
			}
		}

		/// <summary>
		/// Moves the selected item up by swapping PositionOrder with the item above: positions 3
		/// and 2 become 2 and 3, and both rows are saved before the list is rebuilt.
		/// </summary>
		private void picUp_Click(object sender, System.EventArgs e)
		{
			if(lstItem.SelectedItems.Count>0)
			{
				int index = lstItem.SelectedItems[0].Index;
			    
				// The first item cannot move up; in that case the handler only scrolls it into
				// view.
				if(index>0)
				{
					DataRow dr1 = (DataRow)lstItem.SelectedItems[0].Tag;
					dr1["PositionOrder"] = (int)dr1["PositionOrder"]-1;

					DataRow dr2 = (DataRow)lstItem.Items[index-1].Tag;
					dr2["PositionOrder"] = (int)dr2["PositionOrder"]+1;
					
					Synchronize();
					
					// 设置选中项。
					this.lstItem.Items[index-1].Selected = true;

				}
				// 确保当前处于选中项显示区域的可视方位。
				this.lstItem.SelectedItems[0].EnsureVisible();
			}
			else
				base.MessageService.ShowInformation("请选择要上移的项。");
		}

		/// <summary>
		/// Mirrors picUp_Click: swaps PositionOrder with the item below, and leaves the order
		/// unchanged when the last item is selected.
		/// </summary>
		private void picDownload_Click(object sender, System.EventArgs e)
		{
			if(lstItem.SelectedItems.Count>0)
			{
				int index = lstItem.SelectedItems[0].Index;
			    
				if(index<lstItem.Items.Count-1)
				{
					DataRow dr1 = (DataRow)lstItem.SelectedItems[0].Tag;
					dr1["PositionOrder"] = (int)dr1["PositionOrder"]+1;

					DataRow dr2 = (DataRow)lstItem.Items[index+1].Tag;
					dr2["PositionOrder"] = (int)dr2["PositionOrder"]-1;
					
					Synchronize();
					
					// 设置选中项。
					this.lstItem.Items[index+1].Selected = true;

				}
				// 确保当前处于选中项显示区域的可视方位。
				this.lstItem.SelectedItems[0].EnsureVisible();
			}
			else
				base.MessageService.ShowInformation("请选择要下移的项。");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码
		/// <summary>
		/// Each picture box shares its label's Click handler, the list shows checkboxes for
		/// deletion and allows only single selection, and btnOK closes the dialog with
		/// DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DictionaryCustomizeDialog));
			this.lblTable = new System.Windows.Forms.Label();
			this.lblDelete = new System.Windows.Forms.Label();
			this.picDelete = new System.Windows.Forms.PictureBox();
			this.lblEdit = new System.Windows.Forms.Label();
			this.picEdit = new System.Windows.Forms.PictureBox();
			this.lblAdd = new System.Windows.Forms.Label();
			this.picAdd = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lstItem = new Talrevan.Client.UI.Controls.ListView.SmartListView();
			this.chOrder = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chIsDefault = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.picDownload = new System.Windows.Forms.PictureBox();
			this.picUp = new System.Windows.Forms.PictureBox();
			this.bottomPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();

			this.bottomPanel.Controls.Add(this.btnOK);
			this.bottomPanel.Name = "bottomPanel";

			this.contentPanel.Controls.Add(this.picDownload);
			this.contentPanel.Controls.Add(this.picUp);
			this.contentPanel.Controls.Add(this.lblTable);
			this.contentPanel.Controls.Add(this.lblDelete);
			this.contentPanel.Controls.Add(this.picDelete);
			this.contentPanel.Controls.Add(this.lblEdit);
			this.contentPanel.Controls.Add(this.picEdit);
			this.contentPanel.Controls.Add(this.lblAdd);
			this.contentPanel.Controls.Add(this.picAdd);
			this.contentPanel.Controls.Add(this.label1);
			this.contentPanel.Controls.Add(this.lstItem);
			this.contentPanel.Name = "contentPanel";

			this.pictureBox1.Name = "pictureBox1";

			this.lblBoldText.Name = "lblBoldText";

			this.lblTips.Name = "lblTips";

			this.lblTable.ForeColor = System.Drawing.Color.Blue;
			this.lblTable.Location = new System.Drawing.Point(62, 8);
			this.lblTable.Name = "lblTable";
			this.lblTable.Size = new System.Drawing.Size(136, 23);
			this.lblTable.TabIndex = 28;
			this.lblTable.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

			this.lblDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblDelete.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblDelete.Location = new System.Drawing.Point(502, 8);
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size(40, 23);
			this.lblDelete.TabIndex = 27;
			this.lblDelete.Text = " 删除";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblDelete.Click += new System.EventHandler(this.lblDelete_Click);

			this.picDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picDelete.Location = new System.Drawing.Point(486, 11);
			this.picDelete.Name = "picDelete";
			this.picDelete.Size = new System.Drawing.Size(16, 16);
			this.picDelete.TabIndex = 26;
			this.picDelete.TabStop = false;
			this.picDelete.Click += new System.EventHandler(this.lblDelete_Click);

			this.lblEdit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblEdit.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblEdit.Location = new System.Drawing.Point(422, 8);
			this.lblEdit.Name = "lblEdit";
			this.lblEdit.Size = new System.Drawing.Size(40, 23);
			this.lblEdit.TabIndex = 25;
			this.lblEdit.Text = " 修改";
			this.lblEdit.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblEdit.Click += new System.EventHandler(this.lblEdit_Click);

			this.picEdit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picEdit.Location = new System.Drawing.Point(406, 11);
			this.picEdit.Name = "picEdit";
			this.picEdit.Size = new System.Drawing.Size(16, 16);
			this.picEdit.TabIndex = 24;
			this.picEdit.TabStop = false;
			this.picEdit.Click += new System.EventHandler(this.lblEdit_Click);

			this.lblAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblAdd.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lblAdd.Location = new System.Drawing.Point(326, 8);
			this.lblAdd.Name = "lblAdd";
			this.lblAdd.Size = new System.Drawing.Size(64, 23);
			this.lblAdd.TabIndex = 23;
			this.lblAdd.Text = " 添加新项";
			this.lblAdd.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblAdd.Click += new System.EventHandler(this.lblAdd_Click);

			this.picAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picAdd.Location = new System.Drawing.Point(310, 11);
			this.picAdd.Name = "picAdd";
			this.picAdd.Size = new System.Drawing.Size(16, 16);
			this.picAdd.TabIndex = 22;
			this.picAdd.TabStop = false;
			this.picAdd.Click += new System.EventHandler(this.lblAdd_Click);

			this.label1.Location = new System.Drawing.Point(6, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 21;
			this.label1.Text = "字典表:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

			this.lstItem.AllowColumnReorder = true;
			this.lstItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lstItem.CheckBoxes = true;
			this.lstItem.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chOrder,
																					  this.chName,
																					  this.chIsDefault});
			this.lstItem.FullRowSelect = true;
			this.lstItem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstItem.HideSelection = false;
			this.lstItem.Location = new System.Drawing.Point(7, 32);
			this.lstItem.MultiSelect = false;
			this.lstItem.Name = "lstItem";
			this.lstItem.Size = new System.Drawing.Size(537, 224);
			this.lstItem.TabIndex = 20;
			this.lstItem.View = System.Windows.Forms.View.Details;
			this.lstItem.ItemActivate += new System.EventHandler(this.lstItem_ItemActivate);

			this.chOrder.Text = "顺序";
			this.chOrder.Width = 84;

			this.chName.Text = "值";
			this.chName.Width = 160;

			this.chIsDefault.Text = "是否默认值";
			this.chIsDefault.Width = 90;

			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(464, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "完成";

			this.picDownload.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picDownload.Image = ((System.Drawing.Image)(resources.GetObject("picDownload.Image")));
			this.picDownload.Location = new System.Drawing.Point(552, 64);
			this.picDownload.Name = "picDownload";
			this.picDownload.Size = new System.Drawing.Size(16, 16);
			this.picDownload.TabIndex = 30;
			this.picDownload.TabStop = false;
			this.picDownload.Click += new System.EventHandler(this.picDownload_Click);

			this.picUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picUp.Image = ((System.Drawing.Image)(resources.GetObject("picUp.Image")));
			this.picUp.Location = new System.Drawing.Point(552, 32);
			this.picUp.Name = "picUp";
			this.picUp.Size = new System.Drawing.Size(16, 16);
			this.picUp.TabIndex = 29;
			this.picUp.TabStop = false;
			this.picUp.Click += new System.EventHandler(this.picUp_Click);

			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(574, 388);
			this.Name = "DictionaryCustomizeDialog";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数据字典设置对话框";
			this.bottomPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

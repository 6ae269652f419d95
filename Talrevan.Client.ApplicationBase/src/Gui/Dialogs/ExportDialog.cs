using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 导出设置：勾选要导出的字段、选择文件（.xls 或 .txt）和每个文件的最大记录数。
    /// </summary>
    public class ExportDialog : AbstractForm
    {
        private System.Windows.Forms.ListView lstField = new System.Windows.Forms.ListView();
        private TextBox txtFile = new TextBox();
        private NumericUpDown numMaxSize = new NumericUpDown();

        public ExportDialog()
        {
            lstField.View = System.Windows.Forms.View.Details;
            lstField.CheckBoxes = true;
            lstField.FullRowSelect = true;
            lstField.Columns.Add("序号", 50, HorizontalAlignment.Left);
            lstField.Columns.Add("字段", 200, HorizontalAlignment.Left);
            lstField.Location = new Point(10, 10);
            lstField.Size = new Size(380, 260);
            // Only fields of the company table are offered, since the export reads them from its rows.
            DataColumnCollection columns = new CompanyData().Companys.Columns;
            DataView view = CustomizeManager.Instance.GetCustomizeView("FieldLegendNames");
            // The list follows the customized field order, not the column order of the company
            // table.
            view.Sort = "PositionOrder ASC";
            foreach (DataRowView row in view)
            {
                // Legend rows whose Field is not a company column are skipped, so numbering counts
                // only listed fields.
                if (!columns.Contains(row["Field"].ToString()))
                    continue;
                // The first column is a 1-based running count of listed items, not the
                // PositionOrder value.
                ListViewItem item = new ListViewItem(new string[] { (lstField.Items.Count + 1).ToString(), row["LegendName"].ToString() });
                // Tag keeps the whole legend row for callers to read its Field. Every field starts
                // checked.
                item.Tag = row.Row;
                item.Checked = true;
                lstField.Items.Add(item);
            }

            this.Controls.Add(lstField);
            DialogLayout.AddRow(this, "导出文件：", txtFile, 280);
            // The box ends at x 305, leaving room for the browse button at x 310.
            txtFile.Width = 200;
            Button btnBrowse = new Button();
            btnBrowse.Text = "...";
            btnBrowse.Location = new Point(310, 279);
            btnBrowse.Size = new Size(80, 23);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            this.Controls.Add(btnBrowse);
            // One to 1,000,000 records per file, 5000 by default. A MaxSize outside this range
            // makes NumericUpDown throw ArgumentOutOfRangeException.
            numMaxSize.Minimum = 1;
            numMaxSize.Maximum = 1000000;
            numMaxSize.Value = 5000;
            DialogLayout.AddRow(this, "每个文件最多：", numMaxSize, 310);
            DialogLayout.AddButton(this, "导出", 234, 345, new EventHandler(btnOK_Click));
            DialogLayout.AddButton(this, "取消", 315, 345, null);
            DialogLayout.Finish(this, 400, 380, "导出数据");
        }

        public string File
        {
            get { return txtFile.Text.Trim(); }
            set { txtFile.Text = value; }
        }

        /// <summary>
        /// 字段列表：勾选项的 SubItems[1] 为字段名称，Tag 为带 Field 列的字段行。
        /// </summary>
        public System.Windows.Forms.ListView ListView
        {
            get { return lstField; }
        }

        public int MaxSize
        {
            get { return (int)numMaxSize.Value; }
            set { numMaxSize.Value = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel文件(*.xls)|*.xls|文本文件(*.txt)|*.txt";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstField.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, "请至少勾选一个要导出的字段！");
                return;
            }
            // Only emptiness is checked; the path itself is not validated here.
            if (File.Length == 0)
            {
                MessageBox.Show(this, "请选择导出文件！");
                return;
            }
            // The caller reads File, ListView and MaxSize after the dialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}

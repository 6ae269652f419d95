using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 编辑一个数据字典项的名称和是否默认
    /// </summary>
    public class DictionaryItemEditDialog : AbstractForm
    {
        private TextBox txtName = new TextBox();
        private CheckBox chkDefault = new CheckBox();

        public DictionaryItemEditDialog()
        {
            Label lblName = new Label();
            lblName.Text = "名称：";
            lblName.Location = new Point(10, 16);
            lblName.Size = new Size(50, 21);
            txtName.Location = new Point(65, 14);
            txtName.Size = new Size(220, 21);
            chkDefault.Text = "默认值";
            chkDefault.Location = new Point(65, 42);
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.Location = new Point(129, 76);
            btnOK.Click += delegate
            {
                if (txtName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "请输入名称！");
                    return;
                }
                this.DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.Location = new Point(210, 76);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { lblName, txtName, chkDefault, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, 112);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "字典项";
        }

        public string ItemName
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public bool IsDefault
        {
            get { return chkDefault.Checked; }
            set { chkDefault.Checked = value; }
        }
    }
}

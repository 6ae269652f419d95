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
            chkDefault.Text = "默认值";
            DialogLayout.AddRow(this, "名称：", txtName, 14);
            // The empty caption keeps the check box aligned with the name box at x 105.
            DialogLayout.AddRow(this, string.Empty, chkDefault, 42);
            DialogLayout.AddButton(this, "确定", 149, 76, delegate
            {
                // A blank or whitespace-only name keeps the dialog open. Setting DialogResult
                // closes it only when shown modally.
                if (txtName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "请输入名称！");
                    return;
                }
                this.DialogResult = DialogResult.OK;
            });
            DialogLayout.AddButton(this, "取消", 230, 76, null);
            DialogLayout.Finish(this, 320, 112, "字典项");
        }

        public string ItemName
        {
            // Returns the trimmed text, so a value read back can differ from the value set.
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

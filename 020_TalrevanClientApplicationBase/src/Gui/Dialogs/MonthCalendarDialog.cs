using System;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 选择一个日期
    /// </summary>
    public class MonthCalendarDialog : AbstractForm
    {
        private MonthCalendar calendar = new MonthCalendar();

        public MonthCalendarDialog()
        {
            calendar.MaxSelectionCount = 1;
            calendar.Location = new Point(8, 8);
            calendar.DateSelected += delegate { this.DialogResult = DialogResult.OK; };
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(calendar);
            btnOK.Location = new Point(calendar.Right - 160, calendar.Bottom + 8);
            btnCancel.Location = new Point(calendar.Right - 75, calendar.Bottom + 8);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(calendar.Right + 8, btnOK.Bottom + 8);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择日期";
        }

        public DateTime SelectedDate
        {
            get { return calendar.SelectionStart; }
        }
    }
}

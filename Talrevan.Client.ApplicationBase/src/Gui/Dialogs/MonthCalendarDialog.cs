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
        /// <summary>
        /// Clicking a date closes the modal dialog with OK at once. The OK button accepts the date
        /// already selected.
        /// </summary>
        private MonthCalendar calendar = new MonthCalendar();

        public MonthCalendarDialog()
        {
            // Only one date can be selected, so SelectionStart alone is the chosen date.
            calendar.MaxSelectionCount = 1;
            calendar.Location = new Point(8, 8);
            calendar.DateSelected += delegate { this.DialogResult = DialogResult.OK; };
            this.Controls.Add(calendar);
            Button btnOK = DialogLayout.AddButton(this, "确定", calendar.Right - 160, calendar.Bottom + 8, delegate { this.DialogResult = DialogResult.OK; });
            DialogLayout.AddButton(this, "取消", calendar.Right - 75, calendar.Bottom + 8, null);
            DialogLayout.Finish(this, calendar.Right + 8, btnOK.Bottom + 8, "选择日期");
        }

        public DateTime SelectedDate
        {
            get { return calendar.SelectionStart; }
        }
    }
}

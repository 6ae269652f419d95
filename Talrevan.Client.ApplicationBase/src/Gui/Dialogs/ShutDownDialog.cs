using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 搜索结束后倒计时关机，可取消
    /// </summary>
    public class ShutDownDialog : AbstractForm
    {
        /// <summary>
        /// The count drops before each display, so ticks show 59 down to 0. The shutdown starts on
        /// the 60th tick, about 60 seconds after Load.
        /// </summary>
        private int m_seconds = 60;
        private Label lblTip = new Label();
        private Timer timer = new Timer();

        public ShutDownDialog()
        {
            lblTip.Location = new Point(16, 16);
            lblTip.Size = new Size(268, 40);
            this.Controls.Add(lblTip);
            DialogLayout.AddButton(this, "取消关机", 199, 64, null);
            DialogLayout.Finish(this, 300, 100, "关机");
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            this.Load += delegate { ShowTip(); timer.Start(); };
            // Closing the dialog in any way stops the timer, and the timer is the only path to the
            // shutdown call.
            this.Closed += delegate { timer.Stop(); };
        }

        private void ShowTip()
        {
            lblTip.Text = "搜索已经结束，计算机将在 " + m_seconds + " 秒后关闭。";
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            m_seconds--;
            ShowTip();
            if (m_seconds > 0)
                return;
            // The timer stops first so that no further tick can start a second shutdown.
            timer.Stop();
            this.DialogResult = DialogResult.OK;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start("shutdown", "-s -t 0");
            else
                Process.Start("shutdown", "-h now");
        }
    }
}

using System;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 关于：产品版本、公司与联系方式
    /// </summary>
    public class AboutDialog : AbstractForm
    {
        public AboutDialog()
        {
            // Falls back to this assembly when there is no managed entry assembly.
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            Label lblInfo = new Label();
            lblInfo.Location = new Point(16, 16);
            lblInfo.Size = new Size(368, 110);
            // A missing appSettings key adds no text, leaving an empty line in its place.
            lblInfo.Text = "版本：" + assembly.GetName().Version + "（体验版）\r\n\r\n"
                + ConfigurationSettings.AppSettings["Talrevan.Product.Company"] + "\r\n"
                + ConfigurationSettings.AppSettings["Talrevan.Product.Company.Web"] + "\r\n"
                + ConfigurationSettings.AppSettings["ContactInformation"];
            this.Controls.Add(lblInfo);
            // The button has no handler, so it is also the cancel button; both Enter and Esc close
            // the dialog.
            this.AcceptButton = DialogLayout.AddButton(this, "确定", 309, 132, null);
            DialogLayout.Finish(this, 400, 170, "关于");
        }
    }
}

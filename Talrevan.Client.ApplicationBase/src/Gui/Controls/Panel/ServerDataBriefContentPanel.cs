using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    /// <summary>
    /// 特色数据的简介面板：说明这些数据的来源与用法。
    /// </summary>
    public class ServerDataBriefContentPanel : UserControl
    {
        public ServerDataBriefContentPanel()
        {
            Label lblTip = new Label();
            // Docked to fill, so the text wraps within the panel, 8 pixels from each edge.
            lblTip.Dock = DockStyle.Fill;
            lblTip.Padding = new Padding(8);
            lblTip.Text = "特色数据是保存在服务器上、由众多用户共同收集的企业资料。\r\n\r\n"
                + "在左侧按关键字、来源网站、省份、城市和日期查找；选中一条后可在“详细”页查看，"
                + "右键菜单可打印、查看来源网页或联系该企业。";
            this.Controls.Add(lblTip);
            this.Size = new Size(320, 332);
        }
    }
}

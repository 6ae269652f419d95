/*
 * Detail panel for a company that only supplies a fixed title to the base panel.
 */
using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.Pattern;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
    public class CompanyDetailPanel : AbstractDetailPanel
    {
        public CompanyDetailPanel():base()
        {
        }

        public override string Title
        {
            get { return "公司信息"; }
        }
    }
}

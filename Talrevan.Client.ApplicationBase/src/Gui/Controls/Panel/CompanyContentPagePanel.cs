/*
 * Company detail page: names its HTML template and context menu path, and fetches the company's
 * DataSet by entity id.
 */
using System.Data;
using Talrevan.Client.ApplicationBase.Gui.Components;
using static Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{

    public class CompanyContentPagePanel : AbstractContentPagePanel
    {
        public CompanyContentPagePanel()
            : base()
        {
            // Both values are set in the constructor, so they are in place before the base panel
            // uses them.
            m_htmlPage = "Company.htm";
            this.menuPath = "/System/ContextMenu/CompanyContentPagePanel";
        }

        public override DataSet GetData()
        {
            return Company.GetCompanyById(m_entityId);
        }
    }
}

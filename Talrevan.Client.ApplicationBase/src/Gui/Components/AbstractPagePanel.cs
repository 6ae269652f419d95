using System;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// Content of one AbstractTabPage of a detail panel: shows the entity whose id it is given.
    /// </summary>
    public abstract class AbstractPagePanel : UserControl
    {
        protected Guid m_entityId = Guid.Empty;

        public Guid EntityId
        {
            get { return m_entityId; }
            set { m_entityId = value; }
        }

        /// <summary>
        /// 按当前实体重新显示本页面
        /// </summary>
        public abstract void Reload();
    }
}

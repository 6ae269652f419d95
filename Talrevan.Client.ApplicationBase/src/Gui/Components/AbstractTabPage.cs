/*
 * A tab page base that records which entity it shows by Guid and keeps a dirty flag, which is set
 * when that Guid changes and can be cleared by callers. It exposes its hosted control as an
 * AbstractPagePanel and copies its own back color onto that control.
 */
using System;
using Talrevan.Client.UI.Controls.Tab;
using Talrevan.Client.Pattern;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    public class AbstractTabPage : ShadowTabPage
    {
        protected Guid m_entityIdentity = Guid.Empty;
        protected bool m_isDirty = false;
        public AbstractTabPage()
            : base()
        {
            // Subscribing here means every later back color change on the page is copied to the
            // hosted control.
            this.BackColorChanged += new EventHandler(AbstractTabPage_BackColorChanged);
        }

        public Guid EntityIdentity
        {
            set
            {
                // Assigning the Guid the page already holds leaves the dirty flag untouched, so
                // setting Guid.Empty on a new page does not mark it dirty.
                if (m_entityIdentity != value)
                {
                    m_entityIdentity = value;
                    m_isDirty = true;
                }
            }
            get
            {
                return m_entityIdentity;
            }
        }

        public bool IsDirty
        {
            set
            {
                m_isDirty = value;               
            }
            get
            {
                return m_isDirty;
            }
        }

        public virtual AbstractPagePanel ContentPanel
        {
            get
            {
                // The cast throws InvalidCastException if the hosted control is of another type.
                return (AbstractPagePanel)this.Control;
            }
            set
            {
                this.Control = value;
            }
        }

        private void AbstractTabPage_BackColorChanged(object sender, EventArgs e)
        {
            this.Control.BackColor = this.BackColor;
        }
    }
}

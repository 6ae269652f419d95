/*
 * Single-instance view content for the panel named 整理面板, backed by a lazily built
 * CompanyWorkbenchWindow. The first read of Content creates the instance and hands it to the
 * workbench to display.
 */
#region Using directives

using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.View.WorkbenchWindow;
#endregion

namespace Talrevan.Client.ApplicationBase.View.Content
{
    /// <summary>
    /// Description of WorkbenchWindowContent.
    /// </summary>
    public class CompanyWorkbenchWindowContent : AbstractSplitterWorkbenchWindowContent
    {
        protected static AbstractViewContent m_content = null;

        protected CompanyWorkbenchWindowContent()
        {
        }

        public static CompanyWorkbenchWindowContent Content
        {
            get
            {
                // Once m_content is set, later reads return the same instance without calling
                // ShowView again.
                if (m_content == null)
                {
                    m_content = new CompanyWorkbenchWindowContent();
                    WorkbenchSingleton.Workbench.ShowView(m_content);
                }
                return (CompanyWorkbenchWindowContent)m_content;
            }
        }

        public override Control Control
        {
            get
            {
                // This fills the base class field, so the base's Reload, Query, Print and Dispose
                // act on this same window.
                if (m_workbenchWindow == null)
                {
                    m_workbenchWindow = new CompanyWorkbenchWindow();
                }
                return m_workbenchWindow;
            }
        }

        public override string ContentName
        {
            get
            {
                // The name is a constant; the setter stores a value in the base, but this getter
                // never reads it back.
                return "整理面板";
            }

            set
            {
                base.ContentName = value;
            }
        }
    }
}

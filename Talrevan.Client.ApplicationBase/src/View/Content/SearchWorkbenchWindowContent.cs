/*
 * Single-instance view content for the search panel, whose control is a SearchWorkbenchWindow. The
 * first read of Content constructs the instance and asks the workbench to show it.
 * ShowWorkbenchWindow selects its window when another content is active.
 */
#region Using directives

using System.Windows.Forms;
using Talrevan.Client.Win32;
using Talrevan.Client.Pattern;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.View.WorkbenchWindow;
#endregion

namespace Talrevan.Client.ApplicationBase.View.Content
{
    public class SearchWorkbenchWindowContent : AbstractViewContent
    {
        protected static AbstractViewContent m_content = null;
        /// <summary>
        /// This field is static, so the window is shared by every instance of this class and is
        /// built on the first Control read of any of them.
        /// </summary>
        protected static Control m_workbenchWindow = null;

        protected SearchWorkbenchWindowContent()
        {
        }

        public static SearchWorkbenchWindowContent Content
        {
            get
            {
                if (m_content == null)
                {
                    m_content = new SearchWorkbenchWindowContent();
                    // ShowView runs only when the instance is first created; later reads return
                    // the stored instance.
                    WorkbenchSingleton.Workbench.ShowView(m_content);
                }
                return (SearchWorkbenchWindowContent)m_content;
            }
        }

        /// <summary>
        /// 将本内容的工作台窗体显示到屏幕上。
        /// </summary>
        public void ShowWorkbenchWindow()
        {
            if(WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent != this)
            {
                WorkbenchWindow.SelectWindow();
            }
        }

        public override Control Control
        {
            get
            {
                if (m_workbenchWindow == null)
                {
                    m_workbenchWindow = new SearchWorkbenchWindow();
                }
                return m_workbenchWindow;
            }
        }

        public override string ContentName
        {
            get
            {
                // The getter returns the same constant whatever is assigned; the setter only
                // forwards the value to the base.
                return "搜索面板";
            }

            set
            {
                base.ContentName = value;
            }
        }
    }
}

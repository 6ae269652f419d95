/*
 * Single-instance view content for the 特色数据 panel, backed by a lazily created
 * ServerDataWorkbenchWindow. The static Content property builds the instance on first read and
 * shows it in the workbench. ShowWorkbenchWindow selects its window when a different content is
 * active.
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
    /// Description of ServerDataWorkbenchWindowContent.
    /// </summary>
    public class ServerDataWorkbenchWindowContent : AbstractViewContent
    {
        protected static AbstractViewContent m_content = null;
        /// <summary>
        /// Unlike the static window field in SearchWorkbenchWindowContent, this field belongs to
        /// each instance, so every instance builds its own window on first Control read.
        /// </summary>
        protected Control m_workbenchWindow = null;

        protected ServerDataWorkbenchWindowContent()
        {
        }

        public static ServerDataWorkbenchWindowContent Content
        {
            get
            {
                if (m_content == null)
                {
                    m_content = new ServerDataWorkbenchWindowContent();
                    WorkbenchSingleton.Workbench.ShowView(m_content);
                }
                return (ServerDataWorkbenchWindowContent)m_content;
            }
        }

        /// <summary>
        /// 将本内容的工作台窗体显示到屏幕上。
        /// </summary>
        public void ShowWorkbenchWindow()
        {
            // This compares against the active window's content, so the call does nothing when
            // this panel is already in front.
            if (WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent != this)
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
                    m_workbenchWindow = new ServerDataWorkbenchWindow();
                }
                return m_workbenchWindow;
            }
        }

        public override string ContentName
        {
            get
            {
                // The name matches the Title that ServerDataWorkbenchWindow sets on itself; the
                // setter forwards to the base without changing this value.
                return "特色数据";
            }

            set
            {
                base.ContentName = value;
            }
        }
    }
}

/*
 * Abstract base for view content whose control is an AbstractSplitterWorkbenchWindow. The
 * constructor reads the subclass's Control, gives it this content's name as title, links it back
 * to this content and docks it to fill. Reload, Query and Print are passed straight to the window
 * in m_workbenchWindow, which a subclass's Control getter is expected to fill. Dispose disposes
 * that window before the base.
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
    /// <summary>
    /// Description of SplitterWorkbenchWindowContent.
    /// </summary>
    public abstract class AbstractSplitterWorkbenchWindowContent : AbstractViewContent, IQuery, IRefresh,IPrint
    {
        #region member variables

        protected AbstractSplitterWorkbenchWindow m_workbenchWindow;
        protected ISubject m_subject;

        #endregion member variables

        #region override member functions

        public abstract override Control Control { get; }

        #endregion override member functions
        /// <summary>
        /// This calls the abstract Control during construction, so the subclass getter runs before
        /// the subclass constructor body; in CompanyWorkbenchWindowContent, this call is what
        /// creates m_workbenchWindow.
        /// </summary>
        protected AbstractSplitterWorkbenchWindowContent()
        {
            ((AbstractSplitterWorkbenchWindow)Control).Title = ContentName;
            ((AbstractSplitterWorkbenchWindow)Control).Content = this;
            ((AbstractSplitterWorkbenchWindow)Control).Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 将本内容的工作台窗体显示到屏幕上。
        /// </summary>
        public void ShowWorkbenchWindow()
        {
            // The window is selected only when a different content is active, so a window already
            // in front is not selected again.
            if (WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContent != this)
            {
                WorkbenchWindow.SelectWindow();
            }
        }

        #region IRefresh成员
        /// <summary>
        /// 重新加载数据
        /// </summary>
        public void Reload()
        {
            m_workbenchWindow.Reload();
        }

        #endregion IRefresh成员

        #region IQuery 成员
        public void Query()
        {
            m_workbenchWindow.Query();
        }

        #endregion IQuery 成员
        #region IPrint 成员

        public void Print()
        {
            m_workbenchWindow.Print();
        }

        #endregion IPrint 成员

        public override void Dispose()
        {
            m_workbenchWindow.Dispose();
            base.Dispose();
        }
    }
}

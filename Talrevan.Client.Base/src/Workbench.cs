using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.UI;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Talrevan.Client.UI.UtilityLibrary.CommandBars;

namespace Talrevan.Client.Base.Gui
{
    public interface IWorkbenchWindow
    {
        AbstractViewContent ViewContent { get; }

        void SelectWindow();
    }

    public interface IWorkbench : IWin32Window
    {
        IWorkbenchWindow ActiveWorkbenchWindow { get; }

        void ShowView(AbstractViewContent content);
    }

    /// <summary>
    /// Holds the main window. It is null until InitializeWorkbenchCommand runs.
    /// </summary>
    public class WorkbenchSingleton
    {
        private static IWorkbench workbench;

        public static IWorkbench Workbench
        {
            get { return workbench; }
            set { workbench = value; }
        }
    }

    /// <summary>
    /// What a workbench window shows: a control with a name.
    /// </summary>
    public abstract class AbstractViewContent : IDisposable
    {
        private string contentName = String.Empty;
        /// <summary>
        /// Set by ShowView. It is null until the content has been shown.
        /// </summary>
        private IWorkbenchWindow workbenchWindow;

        public abstract Control Control { get; }

        public virtual string ContentName
        {
            get { return contentName; }
            set { contentName = value; }
        }

        public IWorkbenchWindow WorkbenchWindow
        {
            get { return workbenchWindow; }
            set { workbenchWindow = value; }
        }

        public virtual void Dispose()
        {
        }
    }
}

namespace Talrevan.Client.GuiBase.Gui
{
    /// <summary>
    /// The main window: the menu of /Workbench/MainMenu, the toolbars of /Workbench/ToolBar, the
    /// status bar service's bar, and the view contents, one shown at a time.
    /// </summary>
    public class DefaultWorkbench : AbstractForm, IWorkbench
    {
        public const string MainMenuPath = "/Workbench/MainMenu";
        public const string ToolBarPath = "/Workbench/ToolBar";

        private readonly Panel contentPanel = new Panel();
        private readonly ArrayList windows = new ArrayList();
        private WorkbenchWindow activeWindow;

        public DefaultWorkbench()
        {
            Text = "Talrevan";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = ResourceService.GetIcon("Icons.32x32.Talrevan");
            // WinForms docks controls from the last added to the first. This fill panel is added
            // first, so it gets only the space the status bar, toolbars and menu leave. The menu,
            // added last, sits topmost.
            contentPanel.Dock = DockStyle.Fill;
            Controls.Add(contentPanel);

            // Without a registered status bar service the workbench has no status bar.
            DefaultStatusBarService statusBar = (DefaultStatusBarService)ServiceManager.Services.GetService(typeof(DefaultStatusBarService));
            if (statusBar != null)
                Controls.Add(statusBar.Control);

            ReBar reBar = new ReBar();
            // One rebar band is made per node under ToolBarPath, in the order the nodes were first
            // named.
            foreach (ToolBarEx toolBar in new ToolbarService(ToolBarPath).CreateToolbars())
                reBar.Bands.Add(toolBar);
            Controls.Add(reBar);

            MenuControl menu = new MenuControl();
            menu.Dock = DockStyle.Top;
            // Conditions are checked against the workbench as owner. GetTreeNode throws if no
            // .addin file defines MainMenuPath. Every item built there must be a MenuCommand, or
            // the array conversion throws.
            menu.MenuCommands.AddRange((MenuCommand[])AddInTreeSingleton.AddInTree.GetTreeNode(MainMenuPath).BuildChildItems(this).ToArray(typeof(MenuCommand)));
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        public IWorkbenchWindow ActiveWorkbenchWindow
        {
            get { return activeWindow; }
        }

        /// <summary>
        /// Each call adds a new window, even for content already shown, and windows are never
        /// removed. The new window becomes active and hides the rest.
        /// </summary>
        public void ShowView(AbstractViewContent content)
        {
            WorkbenchWindow window = new WorkbenchWindow(this, content);
            content.WorkbenchWindow = window;
            windows.Add(window);
            contentPanel.Controls.Add(window.Panel);
            window.SelectWindow();
        }

        private class WorkbenchWindow : IWorkbenchWindow
        {
            private readonly DefaultWorkbench workbench;
            private readonly AbstractViewContent content;
            public readonly Panel Panel = new Panel();

            public WorkbenchWindow(DefaultWorkbench workbench, AbstractViewContent content)
            {
                this.workbench = workbench;
                this.content = content;
                Panel.Dock = DockStyle.Fill;
                content.Control.Dock = DockStyle.Fill;
                Panel.Controls.Add(content.Control);
            }

            public AbstractViewContent ViewContent
            {
                get { return content; }
            }

            public void SelectWindow()
            {
                // All panels stay in contentPanel; only this one is visible.
                foreach (WorkbenchWindow window in workbench.windows)
                    window.Panel.Visible = window == this;
                workbench.activeWindow = this;
            }
        }
    }

    /// <summary>Autostart: creates the workbench.</summary>
    public class InitializeWorkbenchCommand : AbstractCommand
    {
        public override bool Run()
        {
            WorkbenchSingleton.Workbench = new DefaultWorkbench();
            return true;
        }
    }

    /// <summary>Autostart: runs the message loop on the workbench until it is closed.</summary>
    public class RunWorkbenchCommand : AbstractCommand
    {
        public override bool Run()
        {
            // Blocks until the workbench closes. The cast needs the workbench to be a Form, so
            // InitializeWorkbenchCommand must run first.
            Application.Run((Form)WorkbenchSingleton.Workbench);
            return true;
        }
    }
}

namespace Talrevan.Client.GuiBase.Services
{
    /// <summary>
    /// The workbench's status bar: a message panel and a progress panel. Safe to call from any thread.
    /// </summary>
    public class DefaultStatusBarService : AbstractService
    {
        private readonly StatusBar statusBar = new StatusBar();
        private readonly StatusBarPanel message = new StatusBarPanel();
        private readonly StatusBarPanel progress = new StatusBarPanel();

        public DefaultStatusBarService()
        {
            // The message panel takes all the width that the progress panel, sized to its text,
            // leaves.
            message.AutoSize = StatusBarPanelAutoSize.Spring;
            progress.AutoSize = StatusBarPanelAutoSize.Contents;
            statusBar.Panels.AddRange(new StatusBarPanel[] { message, progress });
            statusBar.ShowPanels = true;
            statusBar.Dock = DockStyle.Bottom;
        }

        public Control Control
        {
            get { return statusBar; }
        }

        public void SetMessage(string text)
        {
            SetText(message, text);
        }

        public void SetProgress(string text)
        {
            SetText(progress, text);
        }

        private void SetText(StatusBarPanel panel, string text)
        {
            // Before the bar has a handle there is nothing to marshal to, so the text is set
            // directly. BeginInvoke does not wait, so text from other threads appears later, in
            // the order posted.
            if (statusBar.IsHandleCreated && statusBar.InvokeRequired)
                statusBar.BeginInvoke(new MethodInvoker(delegate { panel.Text = text; }));
            else
                panel.Text = text;
        }
    }

    /// <summary>
    /// Builds one toolbar for each node below the path, with a button for each of its codons.
    /// </summary>
    public class ToolbarService
    {
        private readonly string path;

        public ToolbarService(string path)
        {
            this.path = path;
        }

        public ToolBarEx[] CreateToolbars()
        {
            ArrayList toolBars = new ArrayList();
            // GetTreeNode throws if the path is missing. Toolbars come in the order their nodes
            // were first named.
            foreach (AddInTreeNode node in AddInTreeSingleton.AddInTree.GetTreeNode(path).ChildNodes)
            {
                ToolBarEx toolBar = new ToolBarEx();
                // Items are built with a null owner, so conditions see no owner. Each item must be
                // a ToolBarItem.
                foreach (ToolBarItem item in node.BuildChildItems(null))
                    toolBar.AddItem(item);
                toolBars.Add(toolBar);
            }
            return (ToolBarEx[])toolBars.ToArray(typeof(ToolBarEx));
        }
    }
}

namespace Talrevan.Client.GuiBase.Services
{
    /// <summary>
    /// Context menus from add-in tree paths: the commands get the owner and tag they are shown for.
    /// </summary>
    public class MenuService : AbstractService
    {
        public ContextMenuStrip CreateContextMenu(object owner, object tag, string path)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // The owner goes to conditions and commands; the tag goes only to menu commands.
            menu.Items.AddRange((MenuCommand[])AddInTreeSingleton.AddInTree.GetTreeNode(path).BuildChildItems(owner, tag).ToArray(typeof(MenuCommand)));
            return menu;
        }

        public void ShowContextMenu(object owner, object tag, string path, Control parent, int x, int y)
        {
            // A new menu is built on every show, so conditions are checked afresh each time.
            CreateContextMenu(owner, tag, path).Show(parent, new Point(x, y));
        }
    }
}

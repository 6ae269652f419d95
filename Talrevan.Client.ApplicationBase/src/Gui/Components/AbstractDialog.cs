/*
 * A Windows Forms dialog base that builds its menu, toolbars and status bar from add-in tree paths
 * supplied by subclasses. The constructor marks the instance as the current dialog, sets the icon,
 * runs the form defaults and then InitializeComponent2, which adds each part only when its path is
 * non-null. After that it sizes the client area to fit them all. While a top menu item is
 * highlighted, its description replaces the first status panel's text, and the old text comes back
 * when it is deselected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Talrevan.Client.UI;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Talrevan.Client.GuiBase.Services;
using Talrevan.Client.UI.UtilityLibrary.CommandBars;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.MagicLibrary.Common;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
	/// <summary>
	/// 固定格式Dialog
	/// </summary>
	public  abstract class AbstractDialog: AbstractForm
	{
		public abstract string IconImage
		{
			get;
		}

		protected abstract string  ToolBarPath
		{
			get;
		}

		protected abstract string  StatusBarPath
		{
			get;
		}

		protected abstract string  MenuPath
		{
			get;
		}

		protected abstract Control Control
		{
			get;
		}

		public abstract string Title
		{
			get;
		}

		/// <summary>
		/// Holds the dialog most recently constructed or activated, which CurrentDialog returns.
		/// </summary>
		protected static AbstractDialog m_currentDialog = null;

		protected string m_toolBarPath = String.Empty;

		protected string m_menuPath = String.Empty;

		protected Control m_control = null;

		protected MenuControl m_topMenu = null;

		protected ToolBarEx[] m_toolBars = null;

		protected StatusBar m_statusBar = null;

		protected ReBar m_reBar = null;

		protected string m_oldStatusText = String .Empty ;

		/// <summary>
		/// A field initializer runs before the constructor body, so the service is ready when the
		/// constructor writes to it.
		/// </summary>
		protected PropertyService ps = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));

		/// <summary>
		/// The abstract properties are read from here, before a subclass constructor body runs, so
		/// they must not depend on state that body sets.
		/// </summary>
		public AbstractDialog()
		{
			m_currentDialog = this;
			Activated += new EventHandler(AbstractDialog_Activated);
			Icon = ResourceService.GetIcon(IconImage);
			ps.SetProperty("Talrevan.Client.ApplicationBase.EditDialog.MainMenu.Save.Enable", "false");
			InitializeComponent();
			InitializeComponent2();
		}

		public static AbstractDialog CurrentDialog
		{
			get
			{
				return m_currentDialog;
			}
		}

		public virtual void ShowHelp() {}

		public virtual void SetStatusText(string message)
		{
			// Requires a status bar built by CreateStatusBar with at least one panel.
			m_statusBar.Panels[0].Text = message;
		}

		protected void OnTopMenuSelected(MenuCommand mc)
		{
			// Only one level of text is kept, so Deselected restores whatever was showing before
			// this selection.
			m_oldStatusText = m_statusBar.Panels[0].Text;
			SetStatusText(mc.Description);
		}

		protected void OnTopMenuDeselected(MenuCommand mc)
		{
			SetStatusText(m_oldStatusText);
		}

		protected virtual void UpdateMenu()
		{
			m_topMenu = new MenuControl();
			PropertyService ps = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			VisualStyle vsStyleTheme = (VisualStyle)ps.GetProperty("Talrevan.Client.UI.MagicLibrary.Common.VisualStyle",VisualStyle.IDE);
			m_topMenu.Style = vsStyleTheme;
			MenuCommand[] topMenu =(MenuCommand[])AddInTreeSingleton.AddInTree.GetTreeNode(MenuPath).BuildChildItems(this).ToArray(typeof(MenuCommand));
			m_topMenu.BackColor = Color.FromArgb(177, 204, 247);
			m_topMenu.HighlightBackColor = Color.FromArgb(255, 238, 194);
			m_topMenu.MenuCommands.Clear();
			m_topMenu.MenuCommands.AddRange(topMenu);
		}

		protected virtual void CreateToolBars()
		{
			ToolbarService toolBarService = new ToolbarService(ToolBarPath);
			ToolBarEx[] newToolbars = toolBarService.CreateToolbars();
			// The first call keeps the new toolbars. Later calls copy Enabled and ToolTip by index
			// onto the existing items, which are already in the rebar, so both sets must have the
			// same shape.
			if(m_toolBars == null)
			{
				m_toolBars = newToolbars;
			}
			else
			{
				for(int i=0;i<newToolbars.Length;i++)
				{
					for(int j=0;j<newToolbars[i].Items.Count;j++)
					{
						m_toolBars[i].Items[j].Enabled = newToolbars[i].Items[j].Enabled;
						m_toolBars[i].Items[j].ToolTip = newToolbars[i].Items[j].ToolTip;
					}
				}
			}
		}

		protected virtual void CreateStatusBar()
		{
			StatusbarItemCodon[] statusItems = (StatusbarItemCodon[])AddInTreeSingleton.AddInTree.GetTreeNode(StatusBarPath).BuildChildItems(this).ToArray(typeof(StatusbarItemCodon));
			StatusBarPanel [] panels = new StatusBarPanel[statusItems.Length];
			ResourceService res = (ResourceService)ServiceManager.Services.GetService (typeof (ResourceService));

			for(int i=0;i<statusItems.Length;i++)
			{
				StatusBarPanel sbp = new StatusBarPanel();
				sbp.Text = statusItems[i].Text;
				// AutoSize must name a StatusBarPanelAutoSize member, matched case-insensitively,
				// and Width must be an integer string.
				sbp.AutoSize = (StatusBarPanelAutoSize)Enum.Parse(typeof(StatusBarPanelAutoSize),statusItems[i].AutoSize,true);
				sbp.Width = int.Parse(statusItems[i].Width);

				if (statusItems[i].Icon != null)
				{
					sbp.Icon = res.GetIcon (statusItems[i].Icon);
				}

				panels[i] = sbp;
			}

			m_statusBar = new System.Windows.Forms.StatusBar();
// m_statusBar
			m_statusBar.Location = new System.Drawing.Point(0, 410);
			m_statusBar.Name = "m_statusBar";
			m_statusBar.Panels.AddRange(panels);
			m_statusBar.ShowPanels = true;
			m_statusBar.Size = new System.Drawing.Size(538, 22);
			m_statusBar.SizingGrip = false;
			m_statusBar.TabIndex = 0;
		}

		protected virtual void InitializeComponent2()
		{
			// Clears any standard main menu so the docked MenuControl is the only menu.
			Menu = null;
			if(Control != null)
				Controls.Add(Control);
			if(ToolBarPath != null)
			{
				CreateToolBars();
				m_reBar = new ReBar();
				foreach(ToolBarEx et in m_toolBars)
				{
					m_reBar.Bands.Add(et);
				}
				Controls.Add(m_reBar);
			}
			if(MenuPath != null)
			{
				UpdateMenu();
				m_topMenu.Selected += new CommandHandler(OnTopMenuSelected);
				m_topMenu.Deselected += new CommandHandler(OnTopMenuDeselected);
				m_topMenu.Dock = System.Windows.Forms.DockStyle.Top;
				Controls.Add(m_topMenu);
			}
			if(StatusBarPath != null)
			{
				CreateStatusBar();
				Controls.Add(m_statusBar);
			}
			// For example, a 400x300 control with a 22-pixel status bar and a 24-pixel menu gives
			// a client size of 400x346. With no control, the current client size is the starting
			// point.
			int mHeight = ClientSize.Height, mWidth=ClientSize.Width;
			if(Control != null)
			{
				mHeight = Control.Height;
				mWidth = Control.Width;
				// Size is read before Fill docking so the control's own size decides the dialog
				// size.
				Control.Dock = DockStyle.Fill;
			}
			if(m_statusBar != null)
			{
				mHeight += m_statusBar.Height;
			}
			if(m_topMenu != null)
			{
				mHeight += m_topMenu.Height;
			}
			if(m_reBar != null)
				mHeight += m_reBar.Height;
			ClientSize = new Size(mWidth, mHeight);

			// Runs after InitializeComponent, so Title replaces its placeholder text.
			Text = Title;
		}

		protected virtual void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(AbstractEditDialog));
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = true;
			this.Name = "AbstractDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AbstractDialog";
		}

		private void AbstractDialog_Activated(object sender, EventArgs e)
		{
			// Keeps CurrentDialog pointing at the dialog the user last brought to the front.
			m_currentDialog = this;
		}
	}
}

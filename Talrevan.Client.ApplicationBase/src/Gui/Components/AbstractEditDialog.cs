using System;
using System.Windows.Forms;
using Talrevan.Client.Pattern;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.UI.MagicLibrary.Menus;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 承载一个编辑面板的对话框；菜单命令 EditDialogSaveAndExit 调用 SaveAndExit。
    /// </summary>
    public abstract class AbstractEditDialog : AbstractDialog
    {
        protected AbstractEditPanel m_editPanel = null;

        /// <summary>
        /// Read by the base constructor, so the panel is created lazily by EditPanel.
        /// </summary>
        protected abstract AbstractEditPanel EditPanel
        {
            get;
        }

        protected override Control Control
        {
            get { return EditPanel; }
        }

        public AbstractEditDialog()
        {
            EditPanel.DataChanged += new EventHandler(EditPanel_DataChanged);
        }

        public void LoadData(Guid id)
        {
            EditPanel.LoadData(id);
        }

        public void SaveAndExit()
        {
            try
            {
                EditPanel.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "保存失败！\r\n" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void EditPanel_DataChanged(object sender, EventArgs e)
        {
            // Toolbar and menu are rebuilt so that items whose condition reads the Save.Enable property follow it.
            if (ToolBarPath != null)
                CreateToolBars();
            if (MenuPath != null)
            {
                m_topMenu.MenuCommands.Clear();
                m_topMenu.MenuCommands.AddRange((MenuCommand[])AddInTreeSingleton.AddInTree.GetTreeNode(MenuPath).BuildChildItems(this).ToArray(typeof(MenuCommand)));
            }
        }
    }
}

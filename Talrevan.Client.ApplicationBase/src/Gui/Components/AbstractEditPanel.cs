using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Pattern;
using Talrevan.Client.Core.Services;
using TabControl = Talrevan.Client.UI.MagicLibrary.Controls.TabControl;
using TabPage = Talrevan.Client.UI.MagicLibrary.Controls.TabPage;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 编辑面板：页面上Tag为字段名的控件与数据集第一张表第一行的同名字段对应。
    /// </summary>
    public abstract class AbstractEditPanel : UserControl
    {
        protected Label lblTitle;
        protected TabControl m_tabControl;
        protected AbstractSubject m_subject = null;
        protected DataSet m_data = null;
        private bool m_loading = false;

        public event EventHandler DataChanged;

        public AbstractEditPanel()
        {
            this.lblTitle = new Label();
            this.m_tabControl = new TabControl();
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 28;
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.m_tabControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.lblTitle);
        }

        protected abstract DataSet NewData();

        protected abstract AbstractSubject Subject
        {
            get;
        }

        /// <summary>
        /// 读取指定记录（Guid.Empty 时为新记录）并显示到编辑控件
        /// </summary>
        public void LoadData(Guid id)
        {
            // Guid.Empty means a new record built by NewData; otherwise the subject loads the
            // stored record.
            m_data = id == Guid.Empty ? NewData() : Subject.LoadData(id);
            DataTable table = m_data.Tables[0];
            // An empty first table gets one blank row, so binding and Save always have Rows[0] to
            // work with.
            if (table.Rows.Count == 0)
                table.Rows.Add(table.NewRow());
            // m_loading mutes control_TextChanged while values are written into the controls, so
            // loading does not mark the record as changed.
            m_loading = true;
            foreach (TabPage page in this.m_tabControl.TabPages)
                Bind(page, table.Rows[0], false);
            m_loading = false;
        }

        /// <summary>
        /// 把编辑控件的内容写回数据集并保存
        /// </summary>
        public void Save()
        {
            foreach (TabPage page in this.m_tabControl.TabPages)
                Bind(page, m_data.Tables[0].Rows[0], true);
            Subject.Save(m_data);
        }

        private void Bind(Control parent, DataRow row, bool save)
        {
            foreach (Control control in parent.Controls)
            {
                string field = control.Tag as string;
                if (field != null && row.Table.Columns.Contains(field))
                {
                    if (save)
                    {
                        // Only texts that differ are written back; unchanged fields keep their
                        // original row values.
                        if (control.Text != row[field].ToString())
                            row[field] = control.Text;
                    }
                    else
                    {
                        control.Text = row[field].ToString();
                        // Removing the handler first keeps exactly one handler per control when
                        // LoadData runs more than once.
                        control.TextChanged -= new EventHandler(control_TextChanged);
                        control.TextChanged += new EventHandler(control_TextChanged);
                    }
                }
                // This recurses into every control, so tagged fields nested in panels or group
                // boxes are bound too.
                Bind(control, row, save);
            }
        }

        private void control_TextChanged(object sender, EventArgs e)
        {
            if (m_loading)
                return;
            PropertyService ps = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // Any user edit enables the edit dialog's Save command through this shared property.
            ps.SetProperty("Talrevan.Client.ApplicationBase.EditDialog.MainMenu.Save.Enable", "true");
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}

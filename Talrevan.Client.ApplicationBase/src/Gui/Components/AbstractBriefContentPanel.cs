using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Gui.Components
{
    /// <summary>
    /// 简介面板：显示Subject当前记录的各字段，并提供编辑、删除。
    /// </summary>
    public abstract class AbstractBriefContentPanel : UserControl, IObserver
    {
        protected AbstractSubject m_subject = null;
        private TextBox txtContent;
        private System.Windows.Forms.LinkLabel lblEdit;
        private System.Windows.Forms.LinkLabel lblDelete;

        public AbstractBriefContentPanel()
        {
            this.txtContent = new TextBox();
            this.lblEdit = new System.Windows.Forms.LinkLabel();
            this.lblDelete = new System.Windows.Forms.LinkLabel();

            this.txtContent.Multiline = true;
            this.txtContent.ReadOnly = true;
            this.txtContent.BackColor = Color.White;
            this.txtContent.ScrollBars = ScrollBars.Vertical;
            this.txtContent.Location = new Point(4, 28);
            this.txtContent.Size = new Size(312, 300);
            this.txtContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.lblEdit.Text = "编辑";
            this.lblEdit.Location = new Point(4, 4);
            this.lblEdit.Size = new Size(40, 20);
            this.lblEdit.LinkClicked += new LinkLabelLinkClickedEventHandler(lblEdit_LinkClicked);

            this.lblDelete.Text = "删除";
            this.lblDelete.Location = new Point(48, 4);
            this.lblDelete.Size = new Size(40, 20);
            this.lblDelete.LinkClicked += new LinkLabelLinkClickedEventHandler(lblDelete_LinkClicked);

            this.Controls.Add(this.txtContent);
            this.Controls.Add(this.lblEdit);
            this.Controls.Add(this.lblDelete);
            this.Size = new Size(320, 332);
        }

        public ISubject Subject
        {
            get { return m_subject; }
            set
            {
                // Unhook from the old subject before switching, so a replaced subject no longer
                // triggers Reload on this panel.
                if (m_subject != null)
                    m_subject.ItemChanged -= new EventHandler(m_subject_ItemChanged);
                // The value must be an AbstractSubject or null; any other ISubject makes this cast
                // throw.
                m_subject = (AbstractSubject)value;
                if (m_subject != null)
                    m_subject.ItemChanged += new EventHandler(m_subject_ItemChanged);
                // The text is rebuilt at once, so setting Subject to null clears the panel.
                Reload();
            }
        }

        public abstract void Delete();

        protected abstract void EditCurrentItem();

        /// <summary>
        /// 重新显示当前记录
        /// </summary>
        public virtual void Reload()
        {
            StringBuilder text = new StringBuilder();
            if (m_subject != null && m_subject.CurrentItem != null)
            {
                DataRowView item = m_subject.CurrentItem;
                foreach (DataColumn column in item.Row.Table.Columns)
                {
                    // Guid columns and null fields are left out of the text.
                    if (column.DataType == typeof(Guid) || item[column.ColumnName] == DBNull.Value)
                        continue;
                    // The field's legend name labels the line; when there is no legend row the raw
                    // column name is used instead.
                    DataRow legend = Talrevan.Business.CustomizeManager.Instance.GetFieldLegendRow(column.ColumnName);
                    text.Append(legend == null ? column.ColumnName : legend["LegendName"]).Append("：").Append(item[column.ColumnName]).Append("\r\n");
                }
            }
            this.txtContent.Text = text.ToString();
            // Edit and Delete are enabled only when at least one field was shown, so a missing
            // record or an all-null record disables both.
            this.lblEdit.Enabled = this.lblDelete.Enabled = text.Length > 0;
        }

        private void m_subject_ItemChanged(object sender, EventArgs e)
        {
            Reload();
        }

        private void lblEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EditCurrentItem();
        }

        private void lblDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Delete();
        }
    }
}

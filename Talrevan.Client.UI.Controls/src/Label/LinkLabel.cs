/*
 * A Windows Forms LinkLabel that opens its href through ShellExecute when the control's Click
 * event fires. A cursor is used as a busy sign: it is set to the wait cursor while the launch runs
 * and to the default cursor afterwards. Any exception from the launch is shown in a message box,
 * not passed on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.Shell;

namespace Talrevan.Client.UI.Controls.Label
{
    public class LinkLabel : System.Windows.Forms.LinkLabel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        protected string m_href = string.Empty;
        public LinkLabel()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            Click += new EventHandler(LinkLabel_Click);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        
        #region 事件处理
        /// <summary>
        /// The value is stored as given and is only read when the control is clicked.
        /// </summary>
        [
        System.ComponentModel.Category("MfiLink Properties"), 
        DefaultValue(false), 
        Description("数值文本链接到的地址")
        ]
        public virtual string href
        {
            set{m_href = value;}
            get{return m_href;}
        }
        private void LinkLabel_Click(object sender, System.EventArgs e)
        {
            // An empty href makes a click do nothing.
            if(m_href != string.Empty)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    ShellExecute se = new ShellExecute();
                    se.Path = m_href;
                    se.Execute();
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion
    }
}

/*
 * Shows a fixed-size window centred on the screen, with no control box and no taskbar entry,
 * holding a single centred label with a wait message. Tip replaces that label's text.
 */
using System.Drawing;
using System.Windows.Forms;
using Talrevan.Client.UI.Controls;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    public class ExportProgressDialog : System.Windows.Forms.Form
    {
    

    
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Label lblTip;

    /// <summary>
    /// ExportProgressDialog构造函数
    /// </summary>
    public ExportProgressDialog()
    {
        InitializeComponent();
    }
    /// <summary>
    /// 设置文件导出进度提示语句
    /// </summary>
    public string Tip
    {
        set
        {
            lblTip.Text = value;
        }
    }
    /// <summary>
    /// 手动释放资源
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            // Components are disposed only when disposing explicitly and when a container was
            // created.
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        this.lblTip = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // lblTip
        // 
        this.lblTip.Location = new System.Drawing.Point(21, 16);
        this.lblTip.Name = "lblTip";
        this.lblTip.Size = new System.Drawing.Size(400, 23);
        this.lblTip.TabIndex = 0;
        this.lblTip.Text = "正在导出数据，请稍候...";
        this.lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // ExportProgressDialog
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        this.ClientSize = new System.Drawing.Size(442, 50);
        this.ControlBox = false;
        this.Controls.Add(this.lblTip);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ExportProgressDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.ResumeLayout(false);

    }
    }
}

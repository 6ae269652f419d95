using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.UI
{
    /// <summary>
    /// Asks for the sign-in form's verification code: shows each parameter's picture (Src) and takes what
    /// the user reads from it as the parameter's value.
    /// </summary>
    public class SignInDialog : Form
    {
        public AbstractSearchEngine SearchEngine;
        public SignInForm SignInForm;

        public SignInDialog()
        {
            Text = "请输入验证码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Width = 300;
        }

        protected override void OnLoad(EventArgs e)
        {
            int y = 10;
            foreach (Parameter parameter in SignInForm.Parameters)
            {
                if (parameter.Src.Length == 0) continue;
                PictureBox picture = new PictureBox();
                picture.Location = new Point(10, y);
                picture.Size = new Size(120, 30);
                try
                {
                    using (WebClient client = new WebClient())
                        picture.Image = Image.FromStream(new System.IO.MemoryStream(client.DownloadData(parameter.Src)));
                }
                catch (Exception)
                {
                }
                TextBox code = new TextBox();
                code.Location = new Point(140, y + 5);
                code.Tag = parameter;
                code.TextChanged += delegate { ((Parameter)code.Tag).Value = code.Text; };
                Controls.Add(picture);
                Controls.Add(code);
                y += 40;
            }
            Button ok = new Button();
            ok.Text = "确定";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(10, y);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(100, y);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Height = y + 80;
            base.OnLoad(e);
        }
    }
}

using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core.UI
{
    /// <summary>
    /// Asks for the sign-in form's verification code: shows each parameter's picture (Src) and takes what
    /// the user reads from it as the parameter's value; the user name and password (type text or password)
    /// are shown with their configured values to change.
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
                Control picture;
                if (parameter.Src.Length > 0)
                {
                    picture = new PictureBox();
                    try
                    {
                        // Through the engine's catcher (its site and session); ISO-8859-1 keeps each byte one character.
                        string data = SearchEngine.WebCatcher.GetPage(parameter.Src, HttpMethod.Get, string.Empty, "iso-8859-1");
                        ((PictureBox)picture).Image = Image.FromStream(new System.IO.MemoryStream(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(data)));
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (parameter.Type == "text" || parameter.Type == "password")
                    picture = new Label() { Text = parameter.Text };
                else
                    continue;
                picture.Location = new Point(10, y);
                picture.Size = new Size(120, 30);
                TextBox code = new TextBox();
                code.Location = new Point(140, y + 5);
                code.Text = parameter.Src.Length > 0 ? string.Empty : parameter.Value;
                code.UseSystemPasswordChar = parameter.Type == "password";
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

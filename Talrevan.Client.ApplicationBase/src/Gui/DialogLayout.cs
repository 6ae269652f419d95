using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrevan.Client.ApplicationBase.Gui
{
    /// <summary>
    /// 小对话框的布局：标签加输入框的行、按钮、固定边框。
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Puts a right-aligned 90-pixel caption at x 10 and the box at x 105 on row y. The label
        /// is returned so callers can hide it with its box.
        /// </summary>
        public static Label AddRow(Form form, string caption, Control box, int y)
        {
            Label label = new Label();
            label.Text = caption;
            label.TextAlign = ContentAlignment.MiddleRight;
            label.Location = new Point(10, y);
            label.Size = new Size(90, 21);
            box.Location = new Point(105, y);
            // Text boxes become 200 pixels wide; other controls keep their own width. All keep
            // their height.
            box.Size = new Size(box is TextBox ? 200 : box.Width, box.Height);
            form.Controls.Add(label);
            form.Controls.Add(box);
            return label;
        }

        /// <summary>
        /// A button without a click handler closes the dialog as its cancel button.
        /// </summary>
        public static Button AddButton(Form form, string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(x, y);
            // Each call reassigns CancelButton or AcceptButton, so the last button of each kind is
            // the one Esc or Enter triggers.
            if (click == null)
            {
                button.DialogResult = DialogResult.Cancel;
                form.CancelButton = button;
            }
            else
            {
                button.Click += click;
                form.AcceptButton = button;
            }
            form.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Callers that want a taskbar entry or another start position set it after this call.
        /// </summary>
        public static void Finish(Form form, int width, int height, string title)
        {
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Text = title;
        }
    }
}

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Talrevan.Client.UI;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 文件去重：把一个文本文件中重复的行去掉后另存。
    /// </summary>
    public class FileUniqueRowProcessDialog : AbstractForm
    {
        private TextBox txtSource = new TextBox();
        private TextBox txtTarget = new TextBox();
        private Label lblResult = new Label();

        public FileUniqueRowProcessDialog()
        {
            AddFileRow("源文件：", txtSource, 14, false);
            AddFileRow("保存为：", txtTarget, 44, true);
            lblResult.Location = new Point(10, 78);
            lblResult.Size = new Size(360, 21);
            this.Controls.Add(lblResult);
            DialogLayout.AddButton(this, "处理", 229, 104, new EventHandler(btnProcess_Click));
            DialogLayout.AddButton(this, "关闭", 310, 104, null);
            DialogLayout.Finish(this, 395, 140, "文件去重");
        }

        private void AddFileRow(string caption, TextBox box, int y, bool save)
        {
            DialogLayout.AddRow(this, caption, box, y);
            Button btnBrowse = new Button();
            btnBrowse.Text = "...";
            // One pixel above the row, so the 23-pixel button lines up with the 21-pixel box.
            btnBrowse.Location = new Point(310, y - 1);
            btnBrowse.Size = new Size(75, 23);
            btnBrowse.Click += delegate
            {
                // Each row captures its own box and save flag: the target row opens a save dialog,
                // the source row an open dialog.
                using (FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
                {
                    dialog.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        box.Text = dialog.FileName;
                }
            };
            this.Controls.Add(btnBrowse);
        }

        /// <summary>
        /// 去掉重复行（比较时忽略首尾空白，空行丢弃），返回保留的行数。
        /// </summary>
        public static int Process(string source, string target, out int total)
        {
            // Used as a set of trimmed lines. "a" and " a " count as duplicates, but case still
            // differs. The first occurrence is kept in its original order.
            Hashtable seen = new Hashtable();
            StringBuilder text = new StringBuilder();
            // The whole file is read into memory. Reading and writing both use the system ANSI
            // code page.
            string[] lines = File.ReadAllLines(source, Encoding.Default);
            // Counts every line, including blank and duplicate ones. For example, "a", "", " a",
            // "b" give total 4 and return 2.
            total = lines.Length;
            foreach (string line in lines)
            {
                string key = line.Trim();
                if (key.Length == 0 || seen.ContainsKey(key))
                    continue;
                seen[key] = null;
                // Lines are written trimmed, each ending in CRLF, including the last.
                text.Append(key).Append("\r\n");
            }
            File.WriteAllText(target, text.ToString(), Encoding.Default);
            return seen.Count;
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            // The source must exist. The target only needs to be non-blank; an existing file is
            // overwritten.
            if (!File.Exists(txtSource.Text) || txtTarget.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "请选择源文件和保存文件！");
                return;
            }
            try
            {
                int total;
                int kept = Process(txtSource.Text, txtTarget.Text.Trim(), out total);
                lblResult.Text = "共 " + total + " 行，去重后保留 " + kept + " 行。";
            }
            catch (Exception ex)
            {
                // On failure the result label keeps the previous run's text.
                MessageBox.Show(this, "处理失败：" + ex.Message);
            }
        }
    }
}

using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MiroRex.Mail;
using Talrevan.Client.ApplicationBase.Gui.Components;

namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    /// <summary>
    /// 群发邮件：导入地址、经配置的SMTP服务器逐个发送、停止、导出成功或失败的地址、重发失败的地址。
    /// </summary>
    public class GroupSendEmailDialog : AbstractDialog
    {
        private static GroupSendEmailDialog m_instance = null;
        private System.Windows.Forms.Panel m_panel;
        private TextBox txtFrom;
        private TextBox txtSubject;
        private TextBox txtBody;
        private System.Windows.Forms.ListView lstAddress;
        private Thread m_sendThread = null;
        /// <summary>
        /// Stop sets this on the UI thread while the send thread reads it between addresses.
        /// </summary>
        private volatile bool m_stop = false;

        /// <summary>
        /// The status texts double as states. GetPendingItems, Export and ReSendFailure compare
        /// against these exact strings.
        /// </summary>
        private const string Pending = "待发送";
        private const string Success = "成功";
        private const string Failure = "失败";

        /// <summary>
        /// 唯一实例；关闭后再次取得时重新创建。
        /// </summary>
        public static GroupSendEmailDialog Instance
        {
            get
            {
                if (m_instance == null || m_instance.IsDisposed)
                    m_instance = new GroupSendEmailDialog();
                return m_instance;
            }
        }

        public override string IconImage
        {
            get { return "Icons.16x16.Email"; }
        }

        public override string Title
        {
            get { return "邮件群发"; }
        }

        protected override string MenuPath
        {
            get { return "/Dialogs/GroupSendEmailDialog/MainMenu"; }
        }

        protected override string ToolBarPath
        {
            get { return "/Dialogs/GroupSendEmailDialog/ToolBar"; }
        }

        protected override string StatusBarPath
        {
            get { return "/Dialogs/GroupSendEmailDialog/StatusBar"; }
        }

        /// <summary>
        /// Built on first read, which the base constructor does.
        /// </summary>
        protected override Control Control
        {
            get
            {
                if (m_panel == null)
                    CreatePanel();
                return m_panel;
            }
        }

        /// <summary>
        /// 从用户选择的文本文件导入邮件地址
        /// </summary>
        public void ImportEmailAddress()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ImportEmailAddress(dialog.FileName);
            }
        }

        /// <summary>
        /// 导入文件中出现的每个邮件地址（不区分大小写去重），返回新加入的个数。
        /// </summary>
        public int ImportEmailAddress(string file)
        {
            // Existing addresses are keyed in lower case. Re-importing a file, or the same address
            // in another case, adds nothing, and the first spelling seen is kept.
            Hashtable known = new Hashtable();
            foreach (ListViewItem item in lstAddress.Items)
                known[item.Text.ToLower()] = null;
            int added = 0;
            foreach (Match match in Regex.Matches(File.ReadAllText(file, Encoding.Default), @"[\w.+-]+@[\w-]+(\.[\w-]+)+"))
            {
                if (known.ContainsKey(match.Value.ToLower()))
                    continue;
                known[match.Value.ToLower()] = null;
                // Three sub-items are needed because SetResult writes SubItems[1] and SubItems[2].
                lstAddress.Items.Add(new ListViewItem(new string[] { match.Value, Pending, string.Empty }));
                added++;
            }
            SetStatusText("共 " + lstAddress.Items.Count + " 个地址");
            return added;
        }

        /// <summary>
        /// 在后台线程中发送所有待发送的地址
        /// </summary>
        public void Send()
        {
            // Only one send thread runs at a time; a second call while sending is ignored.
            if (m_sendThread != null && m_sendThread.IsAlive)
                return;
            // The body may be empty.
            if (txtFrom.Text.Trim().Length == 0 || txtSubject.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "请填写发件人地址和邮件主题！");
                return;
            }
            m_sendThread = new Thread(new ThreadStart(SendPending));
            // A background thread, so an unfinished run does not keep the process alive after the
            // application exits.
            m_sendThread.IsBackground = true;
            m_sendThread.Start();
        }

        /// <summary>
        /// 逐个发送状态为待发送的地址，直到发完或被停止。
        /// </summary>
        public void SendPending()
        {
            // Cleared at the start of every run, so Stop affects only the run in progress.
            m_stop = false;
            string server = ConfigurationSettings.AppSettings["Talrevan.Client.Smtp.Server"] ?? "127.0.0.1";
            int port = int.Parse(ConfigurationSettings.AppSettings["Talrevan.Client.Smtp.Port"] ?? "25");
            // The text boxes are read once, on the UI thread; every message of this run uses these
            // values.
            string[] mail = (string[])Invoke((Func<string[]>)(() => new string[] { txtFrom.Text.Trim(), txtSubject.Text, txtBody.Text }));
            // A snapshot of pending items taken on the UI thread. Addresses imported during the
            // run wait for the next run.
            foreach (ListViewItem item in (ListViewItem[])Invoke(new ItemsHandler(GetPendingItems)))
            {
                // Checked between messages, so the message being sent finishes first.
                if (m_stop)
                    break;
                string error = null;
                try
                {
                    SmtpClient smtp = new SmtpClient();
                    smtp.Server = server;
                    smtp.Port = port;
                    EmailMessage message = new EmailMessage();
                    message.FromAddress = mail[0];
                    message.ToAddress = item.Text;
                    message.Subject = mail[1];
                    message.Body = mail[2];
                    message.BodyEncoding = Encoding.UTF8;
                    smtp.Send(message);
                }
                catch (Exception ex)
                {
                    // Any failure is recorded with its message, and sending continues with the
                    // next address.
                    error = ex.Message;
                }
                // Invoke blocks until the row is updated on the UI thread, so status counts follow
                // the order of sending.
                Invoke(new ResultHandler(SetResult), new object[] { item, error });
            }
            // A null item only recounts and switches the status to finished; this also runs after
            // Stop.
            Invoke(new ResultHandler(SetResult), new object[] { null, null });
        }

        public void Stop()
        {
            m_stop = true;
        }

        /// <summary>
        /// 把发送成功（true）或失败（false）的地址导出到用户选择的文件
        /// </summary>
        public void Export(bool success)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "文本文件(*.txt)|*.txt";
                dialog.FileName = success ? "成功地址.txt" : "失败地址.txt";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Export(success, dialog.FileName);
            }
        }

        public void Export(bool success, string file)
        {
            StringBuilder text = new StringBuilder();
            foreach (ListViewItem item in lstAddress.Items)
            {
                // Rows still pending are never exported.
                if (item.SubItems[1].Text == (success ? Success : Failure))
                    text.Append(item.Text).Append("\r\n");
            }
            // Overwrites the file, one address per CRLF-terminated line, in the system ANSI code
            // page.
            File.WriteAllText(file, text.ToString(), Encoding.Default);
        }

        /// <summary>
        /// 把失败的地址重新置为待发送并发送
        /// </summary>
        public void ReSendFailure()
        {
            // The error note stays until the address is sent again.
            foreach (ListViewItem item in lstAddress.Items)
            {
                if (item.SubItems[1].Text == Failure)
                    item.SubItems[1].Text = Pending;
            }
            // Send may return without sending, when a run is active or From or Subject is blank.
            // The reset rows then stay pending for the next Send.
            Send();
        }

        private delegate ListViewItem[] ItemsHandler();

        private delegate void ResultHandler(ListViewItem item, string error);

        private ListViewItem[] GetPendingItems()
        {
            ArrayList items = new ArrayList();
            foreach (ListViewItem item in lstAddress.Items)
            {
                if (item.SubItems[1].Text == Pending)
                    items.Add(item);
            }
            return (ListViewItem[])items.ToArray(typeof(ListViewItem));
        }

        private void SetResult(ListViewItem item, string error)
        {
            if (item != null)
            {
                // A null error means success, and the note is cleared.
                item.SubItems[1].Text = error == null ? Success : Failure;
                item.SubItems[2].Text = error == null ? string.Empty : error;
            }
            // Recounted over all rows, so totals include results of earlier runs.
            int success = 0, failure = 0;
            foreach (ListViewItem i in lstAddress.Items)
            {
                if (i.SubItems[1].Text == Success) success++;
                if (i.SubItems[1].Text == Failure) failure++;
            }
            SetStatusText((item == null ? "发送结束：" : "正在发送：") + "成功 " + success + " 个，失败 " + failure + " 个");
        }

        private void CreatePanel()
        {
            m_panel = new System.Windows.Forms.Panel();
            txtFrom = new TextBox();
            txtSubject = new TextBox();
            txtBody = new TextBox();
            lstAddress = new System.Windows.Forms.ListView();
            Label lblFrom = new Label();
            Label lblSubject = new Label();

            lblFrom.Text = "发件人：";
            lblFrom.Location = new Point(8, 10);
            lblFrom.Size = new Size(60, 21);
            txtFrom.Location = new Point(70, 10);
            txtFrom.Size = new Size(240, 21);
            lblSubject.Text = "主题：";
            lblSubject.Location = new Point(8, 38);
            lblSubject.Size = new Size(60, 21);
            txtSubject.Location = new Point(70, 38);
            txtSubject.Size = new Size(240, 21);
            txtBody.Multiline = true;
            txtBody.ScrollBars = ScrollBars.Vertical;
            txtBody.Location = new Point(8, 66);
            txtBody.Size = new Size(302, 330);
            txtBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

            lstAddress.View = System.Windows.Forms.View.Details;
            lstAddress.FullRowSelect = true;
            lstAddress.Columns.Add("邮件地址", 160, HorizontalAlignment.Left);
            lstAddress.Columns.Add("状态", 50, HorizontalAlignment.Left);
            lstAddress.Columns.Add("说明", 200, HorizontalAlignment.Left);
            lstAddress.Location = new Point(318, 10);
            lstAddress.Size = new Size(212, 386);
            // The list is anchored on all four sides and the body on top, bottom and left, so
            // resizing widens only the list.
            lstAddress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            m_panel.Controls.AddRange(new Control[] { lblFrom, txtFrom, lblSubject, txtSubject, txtBody, lstAddress });
            m_panel.Size = new Size(538, 410);
        }
    }
}

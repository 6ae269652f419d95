using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.ApplicationBase.Gui.Controls.Panel;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.Services;
using Xunit;

namespace Talrevan.Tests.Screens
{
    /// <summary>
    /// Tests in one collection never run in parallel, which these need as they share static
    /// services and the add-in tree.
    /// </summary>
    [Collection("Client")]
    public class ScreenTests : IDisposable
    {
        private const string PrinterCounter = "Talrevan.Client.ApplicationBase.PrinterCounter";
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own directory.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "talrevan-screens-" + Guid.NewGuid().ToString("N"));
        private readonly PropertyService properties;

        public ScreenTests()
        {
            Directory.CreateDirectory(dir);
            // Services are static and outlive the instance; each is added once, so the property
            // service keeps the directory of the first instance to add it.
            if (ServiceManager.Services.GetService(typeof(PropertyService)) == null)
                ServiceManager.Services.AddService(new PropertyService(dir));
            if (ServiceManager.Services.GetService(typeof(MessageService)) == null)
                ServiceManager.Services.AddService(new MessageService());
            if (ServiceManager.Services.GetService(typeof(ResourceService)) == null)
                ServiceManager.Services.AddService(new ResourceService());
            if (ServiceManager.Services.GetService(typeof(StringParserService)) == null)
                ServiceManager.Services.AddService(new StringParserService());
            properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // A fresh add-in tree per test, cleared again in Dispose.
            AddInTreeSingleton.AddInTree = new AddInTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrevan.Client.addin"));
        }

        public void Dispose()
        {
            AddInTreeSingleton.AddInTree = null;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PrintCounterRefusesPastItsLimit()
        {
            // A count of 300 is already refused: one dialog is shown and the counter is not
            // incremented.
            properties.SetProperty(PrinterCounter, 300);
            PrintCurrentCompanyInDialog inDialog = new PrintCurrentCompanyInDialog();
            inDialog.Owner = new CompanyContentPagePanel();
            Assert.Equal(1, Modal.Dismissing(() => inDialog.Run()));
            Assert.Equal(300, properties.GetProperty(PrinterCounter, 0));

            properties.SetProperty(PrinterCounter, 301);
            PrintCurrentCompany print = new PrintCurrentCompany();
            print.Owner = new Label();
            print.Tag = Guid.NewGuid();
            Assert.Equal(1, Modal.Dismissing(() => print.Run()));
            Assert.Equal(301, properties.GetProperty(PrinterCounter, 0));
        }

        /// <summary>An SMTP server on 127.0.0.1 (the port the test App.config names) that refuses one recipient.</summary>
        private sealed class SmtpListener : IDisposable
        {
            /// <summary>
            /// Fixed port, so only one listener can be started at a time.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 18025);
            private readonly string refused;
            public readonly List<string> Delivered = new List<string>();

            public SmtpListener(string refused)
            {
                this.refused = refused;
                listener.Start();
                // Background, so a thread blocked in accept does not keep the process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            StreamReader reader = new StreamReader(client.GetStream());
                            StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                            writer.WriteLine("220 ready");
                            string line, to = null;
                            while ((line = reader.ReadLine()) != null && line != "QUIT")
                            {
                                if (line.StartsWith("RCPT TO:"))
                                {
                                    to = line.Substring(8).Trim('<', '>', ' ');
                                    writer.WriteLine(to == refused ? "550 no such user" : "250 ok");
                                }
                                else if (line == "DATA")
                                {
                                    writer.WriteLine("354 go on");
                                    // Skips the message up to the lone "." line that ends DATA.
                                    while (reader.ReadLine() != ".") { }
                                    // Records the session's last RCPT TO address, under a lock
                                    // because the test reads the list from another thread.
                                    lock (Delivered) Delivered.Add(to);
                                    writer.WriteLine("250 queued");
                                }
                                else
                                    writer.WriteLine("250 ok");
                            }
                            writer.WriteLine("221 bye");
                        }
                    }
                }
                catch (Exception) { }
            }

            public void Dispose()
            {
                // Stopping the listener makes the blocked accept throw, and the catch in Serve
                // ends the thread.
                listener.Stop();
            }
        }

        [Fact]
        public void GroupSendImportsAddressesAndListsFailures()
        {
            string addresses = Path.Combine(dir, "addresses.txt");
            File.WriteAllText(addresses, "a@example.com; 客户 <bad@example.com>\r\nA@example.com, c@example.com\r\nnot an address\r\n");
            using (SmtpListener smtp = new SmtpListener("bad@example.com"))
            using (GroupSendEmailDialog dialog = GroupSendEmailDialog.Instance)
            {
                // Reading Handle creates the window handle without showing the dialog.
                IntPtr handle = dialog.Handle;
                Assert.Equal(3, dialog.ImportEmailAddress(addresses));
                foreach (Control control in dialog.Controls)
                    SetMailFields(control);
                dialog.SendPending();

                string success = Path.Combine(dir, "success.txt"), failure = Path.Combine(dir, "failure.txt");
                dialog.Export(true, success);
                dialog.Export(false, failure);
                Assert.Equal(new[] { "a@example.com", "c@example.com" }, File.ReadAllLines(success));
                Assert.Equal(new[] { "bad@example.com" }, File.ReadAllLines(failure));
                // The refused recipient never reaches DATA, so only the two accepted ones are
                // delivered.
                Assert.Equal(new[] { "a@example.com", "c@example.com" }, smtp.Delivered.ToArray());
            }
        }

        private static void SetMailFields(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // Only empty boxes are filled, so fields that already hold text keep it; the
                // recursion reaches boxes inside nested containers.
                if (control is TextBox && control.Text.Length == 0)
                    control.Text = "sender@example.com";
                SetMailFields(control);
            }
        }
    }
}

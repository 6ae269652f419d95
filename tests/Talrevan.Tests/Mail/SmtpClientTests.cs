using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MiroRex.Mail;
using Xunit;
using SmtpClient = MiroRex.Mail.SmtpClient;

namespace Talrevan.Tests.Mail
{
    public class SmtpClientTests
    {
        /// <summary>A one-session SMTP server on 127.0.0.1 that records what it is sent.</summary>
        private sealed class SmtpListener : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port; Port reads it back once started.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Thread thread;
            private readonly string refused;
            public readonly List<string> Commands = new List<string>();
            public string Data;

            public SmtpListener(string refused = null)
            {
                this.refused = refused;
                listener.Start();
                // A background thread cannot keep the test process alive if no client ever
                // connects.
                thread = new Thread(Serve) { IsBackground = true };
                thread.Start();
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private void Serve()
            {
                // Only one connection is accepted; a second session would never be answered.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 test ready");
                    int authSteps = 0;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Commands.Add(line);
                        // The multi-line EHLO reply advertises AUTH LOGIN, so the client goes on
                        // to authenticate.
                        if (line.StartsWith("EHLO")) writer.Write("250-test\r\n250 AUTH LOGIN\r\n");
                        else if (line == "AUTH LOGIN") { authSteps = 2; writer.WriteLine("334 VXNlcm5hbWU6"); }
                        else if (authSteps > 0) writer.WriteLine(--authSteps > 0 ? "334 UGFzc3dvcmQ6" : "235 ok");
                        else if (refused != null && line == "RCPT TO:<" + refused + ">") writer.WriteLine("550 no such user");
                        else if (line == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            var data = new StringBuilder();
                            // A line made of a single dot ends the data, and one leading dot is
                            // dropped from other lines, so the client's dot-stuffed "..a" is
                            // recorded as ".a".
                            while ((line = reader.ReadLine()) != ".")
                                data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                            Data = data.ToString();
                            writer.WriteLine("250 queued");
                        }
                        else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            }

            public void Dispose()
            {
                // Waits for the session to end so Commands and Data are complete; the 5 second cap
                // stops a stalled client from hanging the run.
                thread.Join(5000);
                listener.Stop();
            }
        }

        private static SmtpClient Client(int port)
        {
            var client = new SmtpClient { Server = "127.0.0.1", Port = port, FromAddress = "from@example.test", FromName = "Talrevan" };
            client.ToAddress = "ann@example.test";
            client.ToName = "Ann";
            client.Recipients.Add(new EmailAddress(String.Empty, "bob@example.test"));
            return client;
        }

        [Fact]
        public void Sends_the_mime_message_to_every_recipient_after_auth()
        {
            string file = Path.Combine(Path.GetTempPath(), "note.txt");
            File.WriteAllText(file, "attached words");
            using (var server = new SmtpListener())
            {
                SmtpClient client = Client(server.Port);
                client.UserName = "user";
                client.Password = "secret";
                client.Subject = "Greetings";
                client.Body = "Hello\r\n.a line that starts with a dot";
                client.BodyTransferEncoding = TransferEncoding.QuotedPrintable;
                client.Attachments.Add(new MiroRex.Mail.Attachment(file, "text/plain"));
                client.Send();
                // Disposed before asserting so the server has finished writing Commands and Data.
                server.Dispose();

                Assert.StartsWith("EHLO ", server.Commands[0]);
                // After AUTH LOGIN come the base64 user name and password, then MAIL FROM, then
                // one RCPT for the To address before each added recipient, and QUIT last.
                Assert.Equal(new[] { "AUTH LOGIN", "dXNlcg==", "c2VjcmV0", "MAIL FROM:<from@example.test>",
                    "RCPT TO:<ann@example.test>", "RCPT TO:<bob@example.test>", "DATA", "QUIT" }, server.Commands.Skip(1));
                // A recipient with an empty name is written as a bare address in angle brackets.
                Assert.StartsWith("From: \"Talrevan\" <from@example.test>\r\nTo: \"Ann\" <ann@example.test>\r\nTo: <bob@example.test>\r\nSubject: Greetings\r\n", server.Data);
                Assert.Matches("\r\nContent-Type: multipart/mixed; boundary=\"[^\"]+\"\r\n\r\nThis is a multi-part", server.Data);
                // The dot-led body line arrives intact once the listener undoes the stuffing.
                Assert.Contains("Content-Transfer-Encoding: quoted-printable\r\n\r\nHello\r\n.a line that starts with a dot", server.Data);
                // Attachment content is the base64 of its UTF-8 bytes.
                Assert.Contains("Content-Disposition: attachment; filename=\"note.txt\"\r\n\r\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes("attached words")), server.Data);
            }
        }

        [Fact]
        public void An_encrypted_body_is_sent_as_base64_lines_whatever_encoding_is_asked()
        {
            var message = new EmailMessage { FromAddress = "from@example.test", ToAddress = "ann@example.test", EncryptMessage = true, EncryptionKey = "12345678" };
            // 200 characters make the encoded body span several lines.
            message.Body = new string('x', 200);
            message.BodyTransferEncoding = TransferEncoding.QuotedPrintable;
            string mime = MimeMessage.GenerateMimeMessage(message);

            Assert.DoesNotContain("quoted-printable", mime);
            // The body lies between the base64 header and the next boundary line; each line must
            // be non-empty and within the MIME limit of 76 characters.
            string body = mime.Split(new[] { "Content-Transfer-Encoding: base64\r\n\r\n", "\r\n\r\n--" }, StringSplitOptions.None)[1];
            Assert.All(body.Trim().Split(new[] { "\r\n" }, StringSplitOptions.None), line => Assert.InRange(line.Length, 1, 76));
        }

        [Fact]
        public void An_empty_header_collection_sorts_to_nothing()
        {
            // Both Sort overloads must accept an empty collection.
            var headers = new HeaderCollection();
            headers.Sort();
            headers.Sort(Comparer<Header>.Default);
            Assert.Equal(0, headers.Count);
        }

        [Fact]
        public void A_refused_recipient_fails_the_send_before_data()
        {
            using (var server = new SmtpListener(refused: "bob@example.test"))
            {
                // A 550 reply to RCPT surfaces as a failed-recipient exception naming that
                // address, and DATA is never sent.
                var failure = Assert.Throws<SmtpFailedRecipientException>(() => Client(server.Port).Send());
                server.Dispose();

                Assert.Equal("bob@example.test", failure.FailedRecipient);
                Assert.Equal(SmtpStatusCode.MailboxUnavailable, failure.StatusCode);
                Assert.DoesNotContain("DATA", server.Commands);
            }
        }

        [Fact]
        public void A_closed_server_is_reported_as_service_not_available()
        {
            // Starting and stopping a listener yields a port with nothing listening, so the
            // connection is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            var failure = Assert.Throws<SmtpException>(() => Client(port).Send());
            Assert.Equal(SmtpStatusCode.ServiceNotAvailable, failure.StatusCode);
        }
    }
}

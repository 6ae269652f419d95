// Stand-in for the paid SMS / phone-call gateway (an outside HTTP service) that
// Talrevan.Business.Application.Logic.CommunicationBC calls with
//   ?query_type=3&adcall_no=<service id>&sms_msg=<url-encoded text>&sms_mobile=<number>   (SMS)
//   ?query_type=2&adcall_no=<service id>&initiative_phone=<number>&passive_phone=<number> (phone call)
// The text is read as UTF-8 (what CommunicationBC's Encoding.Default is under a UTF-8 locale).
// It listens on 127.0.0.1 only, checks each request and appends what it would send or dial as one
// tab-separated line to its outbox file; GET /outbox answers that file.
// Usage: SmsGateway.exe [--port 18081] [--outbox file]
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SmsGateway
{
	public static class Gateway
	{
		public static void Main(string[] args)
		{
			string port = "18081", outbox = "sms-outbox.txt";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = args[i + 1];
				if (args[i] == "--outbox") outbox = args[i + 1];
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("SMS/phone gateway stand-in at http://127.0.0.1:{0}/, outbox {1}", port, Path.GetFullPath(outbox));
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				byte[] reply;
				if (context.Request.Url.AbsolutePath == "/outbox")
				{
					lock (listener)
						reply = File.Exists(outbox) ? File.ReadAllBytes(outbox) : new byte[0];
				}
				else
				{
					// Mono sends the query unescaped (Uri with dontEscape) and HttpListener reads each byte as a char.
					string raw = Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(context.Request.RawUrl));
					string line = Check(HttpUtility.ParseQueryString(raw.Substring(raw.IndexOf('?') + 1), Encoding.UTF8));
					if (line != null)
						lock (listener)
							File.AppendAllText(outbox, line + "\n", new UTF8Encoding(false));
					context.Response.StatusCode = line != null ? 200 : 400;
					reply = Encoding.ASCII.GetBytes(line != null ? "0" : "-1");
				}
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// The outbox line for a well-formed request, or null.
		/// </summary>
		private static string Check(NameValueCollection query)
		{
			Regex number = new Regex(@"^\+?[0-9-]{3,20}$");
			string service = query["adcall_no"];
			if (String.IsNullOrEmpty(service))
				return null;
			if (query["query_type"] == "3" && number.IsMatch(query["sms_mobile"] ?? "") && !String.IsNullOrEmpty(query["sms_msg"]))
				return "SMS\t" + service + "\t" + query["sms_mobile"] + "\t" + query["sms_msg"];
			if (query["query_type"] == "2" && number.IsMatch(query["initiative_phone"] ?? "") && number.IsMatch(query["passive_phone"] ?? ""))
				return "CALL\t" + service + "\t" + query["initiative_phone"] + "\t" + query["passive_phone"];
			return null;
		}
	}
}

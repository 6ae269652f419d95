using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Talrevan.WebHost
{
	/// <summary>
	/// Starts the web services: the web root runs as an ASP.NET application, and every request that
	/// reaches http://127.0.0.1:port/ is handed to it.
	/// </summary>
	public static class Program
	{
		private static Host host;

		public static int Main(string[] args)
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			// The Port setting, else 18080; exactly "--port N" overrides it, and a value that is
			// not a number throws here.
			int port = Convert.ToInt32(ConfigurationManager.AppSettings["Port"] ?? "18080");
			if (args.Length == 2 && args[0] == "--port")
				port = Convert.ToInt32(args[1]);
			string root = Path.GetFullPath(Path.Combine(directory, ConfigurationManager.AppSettings["WebRoot"]));

			// Host runs in a new application domain rooted at the web root, so its assembly must
			// be found from that root's bin folder or the GAC.
			host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Talrevan web services at http://127.0.0.1:{0}/ from {1}", port, root);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(delegate { Answer(context, root); });
			}
		}

		private static void Answer(HttpListenerContext context, string root)
		{
			HttpListenerRequest request = context.Request;
			Request call = new Request();
			call.Verb = request.HttpMethod;
			call.Path = request.Url.AbsolutePath;
			// Uri.Query starts with '?', which the query string given to ASP.NET must not include.
			call.Query = request.Url.Query.TrimStart('?');
			call.RemoteAddress = request.RemoteEndPoint.Address.ToString();
			call.Headers = new Dictionary<string, string>();
			foreach (string name in request.Headers.AllKeys)
				call.Headers[name] = request.Headers[name];
			// The body is read whole here because Request crosses into the web domain by
			// serialization, which a stream cannot do.
			using (MemoryStream body = new MemoryStream())
			{
				request.InputStream.CopyTo(body);
				call.Body = body.ToArray();
			}

			Response answer;
			try
			{
				answer = host.Process(call);
			}
			catch (AppDomainUnloadedException)
			{
				// ASP.NET restarts the application when web.config or bin/ changes.
				host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
				answer = host.Process(call);
			}
			HttpListenerResponse response = context.Response;
			response.StatusCode = answer.Status;
			foreach (KeyValuePair<string, string> header in answer.Headers)
			{
				// HttpListener writes the length, chunking and connection headers itself, so the
				// application's values for these are dropped.
				if (header.Key == "Content-Type")
					response.ContentType = header.Value;
				else if (header.Key != "Content-Length" && header.Key != "Transfer-Encoding" && header.Key != "Connection")
					response.Headers[header.Key] = header.Value;
			}
			response.ContentLength64 = answer.Body.Length;
			response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
			response.Close();
		}
	}

	[Serializable]
	public class Request
	{
		public string Verb, Path, Query, RemoteAddress;
		public Dictionary<string, string> Headers;
		public byte[] Body;
	}

	[Serializable]
	public class Response
	{
		public int Status = 200;
		public Dictionary<string, string> Headers = new Dictionary<string, string>();
		public byte[] Body;
	}

	/// <summary>
	/// Lives in the web application's domain and runs each request there.
	/// </summary>
	public class Host : MarshalByRefObject
	{
		public Response Process(Request request)
		{
			WorkerRequest worker = new WorkerRequest(request);
			HttpRuntime.ProcessRequest(worker);
			// ProcessRequest can return before an asynchronous handler finishes, so the answer is
			// read only once EndOfRequest has set Done.
			worker.Done.WaitOne();
			worker.Response.Body = worker.Output.ToArray();
			return worker.Response;
		}

		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoting proxy held by Program alive for good; under the
			// default lease it expires after idle time and later calls fail.
			return null;
		}
	}

	/// <summary>
	/// Passes the verb, the headers (Content-Type, SOAPAction, ...) and the body to ASP.NET and
	/// collects the status, headers and body of its answer.
	/// </summary>
	public class WorkerRequest : SimpleWorkerRequest
	{
		private readonly Request request;
		public readonly Response Response = new Response();
		public readonly MemoryStream Output = new MemoryStream();
		public readonly ManualResetEvent Done = new ManualResetEvent(false);

		/// <summary>
		/// ASP.NET takes the page path relative to the application root "/", hence no leading
		/// slash.
		/// </summary>
		public WorkerRequest(Request request)
			: base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
		{
			this.request = request;
		}

		public override string GetHttpVerbName()
		{
			return request.Verb;
		}

		public override string GetRemoteAddress()
		{
			return request.RemoteAddress;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name)
		{
			foreach (KeyValuePair<string, string> header in request.Headers)
				if (String.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase))
					return header.Value;
			return null;
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			List<string[]> headers = new List<string[]>();
			foreach (KeyValuePair<string, string> header in request.Headers)
				if (GetKnownRequestHeaderIndex(header.Key) < 0)
					headers.Add(new string[] { header.Key, header.Value });
			return headers.ToArray();
		}

		public override byte[] GetPreloadedEntityBody()
		{
			return request.Body;
		}

		public override bool IsEntireEntityBodyIsPreloaded()
		{
			return true;
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Response.Status = statusCode;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			Response.Headers[GetKnownResponseHeaderName(index)] = value;
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			// A header sent twice keeps only its last value.
			Response.Headers[name] = value;
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Output.Write(data, 0, length);
		}

		public override void EndOfRequest()
		{
			Done.Set();
		}
	}
}

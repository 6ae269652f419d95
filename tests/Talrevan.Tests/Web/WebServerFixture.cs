using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Talrevan.Tests.Web
{
	/// <summary>
	/// Starts the web host (Talrevan.WebHost) on a free port of 127.0.0.1 and the SMS/phone gateway stand-in on 18081 (the port
	/// the web root's settings name), and gives the tests a client AppDomain whose settings (Web/remote.config)
	/// map every I*Service to its Talrevan.Business adapter. The database must be up (Talrevan.Business.Application/Database/start-db.sh).
	/// </summary>
	public sealed class WebServerFixture : IDisposable
	{
		public readonly int Port = FreePort();
		/// <summary>
		/// Shared by every run's stand-in: Mono lets two of them listen on 18081 at once, and either may answer.
		/// </summary>
		private static readonly string Outbox = Path.Combine(Path.GetTempPath(), "talrevan-sms-outbox.txt");
		private readonly Process host, gateway;
		private readonly AppDomain client;
		private readonly RemoteRunner runner;

		public WebServerFixture()
		{
			string bin = Path.Combine(FindRoot(), "bin");
			gateway = Start(Path.Combine(bin, "SmsGateway.exe"), "--port 18081 --outbox " + Outbox);
			host = Start(Path.Combine(bin, "Talrevan.WebHost.exe"), "--port " + Port);
			WaitFor("http://127.0.0.1:18081/");
			WaitFor("http://127.0.0.1:" + Port + "/AuthenticationWebService.asmx");

			string directory = AppDomain.CurrentDomain.BaseDirectory;
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = directory;
			setup.ConfigurationFile = Path.Combine(directory, "Web", "remote.config");
			client = AppDomain.CreateDomain("Talrevan client", null, setup);
			runner = (RemoteRunner)client.CreateInstanceAndUnwrap(typeof(RemoteRunner).Assembly.FullName, typeof(RemoteRunner).FullName);
			runner.UseServer("http://127.0.0.1:" + Port);
		}

		/// <summary>
		/// Runs a test body (a lambda capturing nothing) in the client domain; its failure comes back
		/// as an exception carrying the original's text.
		/// </summary>
		public void Run(Action body)
		{
			runner.Run(body);
		}

		/// <summary>
		/// A value for the next body (AppDomain.CurrentDomain.GetData(name) there).
		/// </summary>
		public void SetData(string name, object value)
		{
			client.SetData(name, value);
		}

		private static string FindRoot()
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(directory, "Talrevan.slnx")))
				directory = Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar));
			return directory;
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static Process Start(string program, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\" " + arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.EnvironmentVariables["LANG"] = "C.UTF-8";
			return Process.Start(info);
		}

		/// <summary>
		/// The first request also starts the ASP.NET application, so allow it time.
		/// </summary>
		private static void WaitFor(string url)
		{
			DateTime deadline = DateTime.Now.AddSeconds(90);
			while (true)
			{
				try
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
					request.Timeout = 60000;
					using (request.GetResponse())
						return;
				}
				catch (WebException e)
				{
					// Any answer means it runs (the description page of a DataSet service is an error under Mono).
					if (e.Response != null)
						return;
					if (DateTime.Now > deadline)
						throw;
					Thread.Sleep(500);
				}
			}
		}

		public void Dispose()
		{
			foreach (Process process in new Process[] { host, gateway })
				if (!process.HasExited)
					process.Kill();
			// The client domain stays loaded: its Windows Forms set Xlib's process-wide error handler, which
			// after an unload points into freed code, and the next X error ends the test host.
		}
	}

	public sealed class RemoteRunner : MarshalByRefObject
	{
		/// <summary>
		/// Under Mono the first web service proxy of a domain that is not the process's first hands
		/// that domain's settings over to System.Web's configuration, which reads no appSettings
		/// there; the domain's own configuration is put back after one proxy has been made.
		/// </summary>
		public RemoteRunner()
		{
			FieldInfo manager = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
			FieldInfo settings = typeof(ConfigurationSettings).GetField("config", BindingFlags.Static | BindingFlags.NonPublic);
			object managerSystem = manager.GetValue(null), settingsSystem = settings.GetValue(null);
			new Talrevan.Business.Company.CompanyWebService();
			manager.SetValue(null, managerSystem);
			settings.SetValue(null, settingsSystem);
		}

		public void UseServer(string server)
		{
			Talrevan.Business.Security.UserSettings.Instance.Server = server;
		}

		public void Run(Action body)
		{
			try
			{
				body();
			}
			catch (Exception e)
			{
				throw new Exception(e.ToString());
			}
		}
	}
}

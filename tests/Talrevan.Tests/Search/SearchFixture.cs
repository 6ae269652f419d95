using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SiteStandIn;
using Talrevan.Tests.Web;

namespace Talrevan.Tests.Search
{
	/// <summary>
	/// The web host (through WebServerFixture), the site stand-in on a free port of 127.0.0.1, and a client
	/// AppDomain whose settings (Search/search.config with that port) reach both as the client does.
	/// </summary>
	public sealed class SearchFixture : IDisposable
	{
		private readonly WebServerFixture server = new WebServerFixture();
		private readonly Site site;
		private readonly AppDomain client;
		private readonly RemoteRunner runner;
		private readonly string settings;

		public SearchFixture()
		{
			// The stand-in listens on a free port, which the client's settings name.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = settings = Path.Combine(Path.GetTempPath(), "talrevan-search-" + port + ".config");
			File.WriteAllText(settings, File.ReadAllText(Path.Combine(setup.ApplicationBase, "Search", "search.config")).Replace("18085", port.ToString()));
			client = AppDomain.CreateDomain("Talrevan search client", null, setup);
			runner = (RemoteRunner)client.CreateInstanceAndUnwrap(typeof(RemoteRunner).Assembly.FullName, typeof(RemoteRunner).FullName);
			runner.UseServer("http://127.0.0.1:" + server.Port);
			// In the client domain: under Mono, System.Web would take over the settings of this one.
			site = (Site)client.CreateInstanceAndUnwrap(typeof(Site).Assembly.FullName, typeof(Site).FullName);
			site.Start(port);
		}

		public void Run(Action body)
		{
			runner.Run(body);
		}

		public void Dispose()
		{
			site.Stop();
			AppDomain.Unload(client);
			File.Delete(settings);
			server.Dispose();
		}
	}
}

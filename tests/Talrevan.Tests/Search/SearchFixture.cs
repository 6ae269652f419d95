using System;
using System.IO;
using SiteStandIn;
using Talrevan.Tests.Web;

namespace Talrevan.Tests.Search
{
	/// <summary>
	/// The web host (through WebServerFixture), the site stand-in on 127.0.0.1:18085, and a client AppDomain
	/// whose settings (Search/search.config) reach both as the client does.
	/// </summary>
	public sealed class SearchFixture : IDisposable
	{
		private readonly WebServerFixture server = new WebServerFixture();
		private readonly Site site;
		private readonly AppDomain client;
		private readonly RemoteRunner runner;

		public SearchFixture()
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "Search", "search.config");
			client = AppDomain.CreateDomain("Talrevan search client", null, setup);
			runner = (RemoteRunner)client.CreateInstanceAndUnwrap(typeof(RemoteRunner).Assembly.FullName, typeof(RemoteRunner).FullName);
			runner.UseServer("http://127.0.0.1:" + server.Port);
			// In the client domain: under Mono, System.Web would take over the settings of this one.
			site = (Site)client.CreateInstanceAndUnwrap(typeof(Site).Assembly.FullName, typeof(Site).FullName);
			site.Start(18085);
		}

		public void Run(Action body)
		{
			runner.Run(body);
		}

		public void Dispose()
		{
			site.Stop();
			AppDomain.Unload(client);
			server.Dispose();
		}
	}
}

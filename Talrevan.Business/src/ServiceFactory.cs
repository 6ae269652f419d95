/*
 * Builds service objects by interface type and holds the caller credentials they are prepared
 * with. The ClientEnvironment app setting decides where credentials live. For Asp they live in the
 * current ASP.NET session under a fixed key; for WindowsForms they live in one static field shared
 * by the whole process. Create asks ObjectFactory for an instance by the type's full name. If the
 * instance is a WebServiceAdapter, Create rebases its URL onto the configured server, attaches a
 * proxy when one is configured, and prepares the adapter with the given or current credentials.
 * Credentials are cloned whenever they are stored or returned.
 */
using System;
using System.Configuration;
using System.Net;
using System.Web;
using System.Web.Services;
using Talrevan.Business.Security;
using Talrevan.Security;
using Talrevan.Utils;

namespace Talrevan.Business
{
	/// <summary>
	/// Service Interfaces Factory.
	/// </summary>
	public sealed class ServiceFactory
	{
		#region Private Constructor

		private ServiceFactory()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The setting is read from configuration on every access. Any value other than exactly
		/// "Asp" or "WindowsForms", including an absent key, throws ConfigurationException, and
		/// every CallerCredentials get and set passes through here.
		/// </summary>
		public static ClientEnvironmentOptions ClientEnvironment
		{
			get
			{
				switch (ConfigurationSettings.AppSettings["ClientEnvironment"])
				{
					case "Asp":
						return ClientEnvironmentOptions.Asp;
					case "WindowsForms":
						return ClientEnvironmentOptions.WindowsForms;
					default:
						throw new ConfigurationException("Missing or incorrect ClientEnvironment Setting in configuration file.");
				}
			}
		}

		public static CallerCredentials WindowsFormsCallerCredentials
		{
			get
			{
				// Returns a clone rather than the stored object, under the same lock the setter
				// uses.
				lock (typeof (ServiceFactory))
					return callerCredentials == null ? null : callerCredentials.Clone();
			}
			set
			{
				lock (typeof (ServiceFactory))
					callerCredentials = value == null ? null : value.Clone();
			}
		}

		public static CallerCredentials AspCallerCredentials
		{
            get
            {
                lock (typeof(ServiceFactory))
                {
                    HttpContext context = HttpContext.Current;
                    // Returns null when there is no current request, no session state, or nothing
                    // stored under the key.
                    if (context != null && context.Session != null && context.Session[CallerCredentialsSessionKeyName] != null)
                        return (context.Session[CallerCredentialsSessionKeyName] as CallerCredentials).Clone();

                    return null;
                }
            }
			set
			{
				lock (typeof (ServiceFactory))
				{
					HttpContext context = HttpContext.Current;
					// With no current request or session the assignment is dropped; a null value
					// clears the session entry.
					if (context != null && context.Session != null)
						if (value != null)
							context.Session[CallerCredentialsSessionKeyName] = value.Clone();
						else
							context.Session[CallerCredentialsSessionKeyName] = null;
				}
			}
		}


		public static CallerCredentials CallerCredentials
		{
			get
			{
				switch (ClientEnvironment)
				{
					case ClientEnvironmentOptions.Asp:
						return AspCallerCredentials;
					case ClientEnvironmentOptions.WindowsForms:
						return WindowsFormsCallerCredentials;
					default:
						throw new ConfigurationException("Incorrect Configuration");
				}
			}
			set
			{
				switch (ClientEnvironment)
				{
					case ClientEnvironmentOptions.Asp:
						AspCallerCredentials = value;
						break;
					case ClientEnvironmentOptions.WindowsForms:
						WindowsFormsCallerCredentials = value;
						break;
					default:
						throw new ConfigurationException("Incorrect Configuration");
				}
			}
		}
		#endregion

        #region Public Methods

        public static IServiceInterface Create(Type type)
        {
            return Create(type, null);
        }

        /// <summary>
        /// A non-null credentials argument is used for this adapter only; null falls back to the
        /// environment's CallerCredentials.
        /// </summary>
        public static IServiceInterface Create(Type type, CallerCredentials credentials)
        {
            CodingUtils.Ensure(type != null, "type cannot be null.");
            // The lookup key is the type's full name string, for example
            // Talrevan.Business.Application.Services.ICompanyService.
            object service = ObjectFactory.CreateInstance(type.ToString());
            if (service is WebServiceAdapter)
            {
                WebServiceAdapter adapter = service as WebServiceAdapter;
                // Only the path of the adapter's built-in URL is kept, and the query is dropped.
                // Because AbsolutePath starts with "/", a path of /CompanyWebService.asmx with
                // Server set to S becomes S + "/CompanyWebService.asmx". Server must therefore
                // carry the scheme and host without a trailing slash.
                Uri uri = new Uri(adapter.WebService.Url);
                adapter.WebService.Url = UserSettings.Instance.Server + uri.AbsolutePath;
                if (UserSettings.Instance.IsProxy)
                {
                    // int.Parse throws if ProxyServerPort is not a whole number. Local addresses
                    // bypass the proxy, and the proxy is authenticated with the configured user
                    // name and password.
                    WebProxy proxy = new WebProxy(UserSettings.Instance.ProxyServer, int.Parse(UserSettings.Instance.ProxyServerPort));
                    proxy.BypassProxyOnLocal = true;
                    proxy.Credentials = new NetworkCredential(UserSettings.Instance.ProxyUserName, UserSettings.Instance.ProxyPassword);
                    adapter.WebService.Proxy = proxy;
                }
                // Preparation happens after the URL and proxy are set, so the adapter is prepared
                // with its final endpoint.
                adapter.PrepareAdapter(credentials != null ? credentials : CallerCredentials);
            }
            CodingUtils.Require(service != null, "Object Factory should return an instance");
            CodingUtils.Require(service as IServiceInterface != null, "Requested instance should implement IService.");
            return service as IServiceInterface;
        }

        #endregion

        #region fields

        /// <summary>
        /// Session key for Asp credentials.
        /// </summary>
        private const string CallerCredentialsSessionKeyName = "CALLER-CREDENTIALS";

        /// <summary>
        /// Credentials used only in the WindowsForms environment, shared by all threads and guarded
        /// by the typeof(ServiceFactory) lock.
        /// </summary>
        private static CallerCredentials callerCredentials = null;

        #endregion
    }
}

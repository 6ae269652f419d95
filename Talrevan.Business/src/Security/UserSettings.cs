using System.Configuration;

namespace Talrevan.Business.Security
{
	/// <summary>
	/// The user's connection settings; defaults come from the application's appSettings
	/// ("UserSettings.Server", "UserSettings.IsProxy", ...).
	/// </summary>
	public class UserSettings
	{
		public static readonly UserSettings Instance = new UserSettings();

		public string Server = Setting("Server", "http://127.0.0.1:18080");
		/// <summary>
		/// bool.Parse accepts only "true" or "false" in any letter case; any other configured value
		/// throws while Instance is being created.
		/// </summary>
		public bool IsProxy = bool.Parse(Setting("IsProxy", "false"));
		public string ProxyServer = Setting("ProxyServer", string.Empty);
		public string ProxyServerPort = Setting("ProxyServerPort", string.Empty);
		public string ProxyUserName = Setting("ProxyUserName", string.Empty);
		public string ProxyPassword = Setting("ProxyPassword", string.Empty);
		public bool IsOnline = bool.Parse(Setting("IsOnline", "true"));

		private static string Setting(string name, string defaultValue)
		{
			// A missing key falls back to the default value.
			return ConfigurationSettings.AppSettings["UserSettings." + name] ?? defaultValue;
		}
	}
}

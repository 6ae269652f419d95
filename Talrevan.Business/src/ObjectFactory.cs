using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Talrevan.Business
{
	/// <summary>
	/// Creates the class that appSettings maps a key to ("Namespace.Class, Assembly").
	/// </summary>
	public sealed class ObjectFactory
	{
		private ObjectFactory()
		{
		}

		/// <summary>
		/// Null when the key has no mapping.
		/// </summary>
		public static object CreateInstance(string key)
		{
			string typeName = ConfigurationSettings.AppSettings[key];
			if (typeName == null)
				return null;
			return Activator.CreateInstance(Type.GetType(typeName, true));
		}

		/// <summary>
		/// Creates the search engine host of a site's Block. The Block is the engine's name, e.g. "AquaFind":
		/// the plug-in Talrevan.SearchEngine.AquaFind.dll in the application's folder, whose host is
		/// Talrevan.SearchEngine.AquaFind.SearchEngineHost.
		/// </summary>
		public static object CreateInstanceByBlock(string block)
		{
			string name = "Talrevan.SearchEngine." + block;
			Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll"));
			return Activator.CreateInstance(assembly.GetType(name + ".SearchEngineHost", true));
		}
	}
}

using System;
using System.Configuration;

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
	}
}

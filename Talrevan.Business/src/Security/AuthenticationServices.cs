using System;
using System.Configuration;
using System.Security.Permissions;

namespace Talrevan.Business.Security
{
	/// <summary>
	/// Whether this code may call unmanaged code (full trust).
	/// </summary>
	public sealed class SandBox
	{
		public static readonly bool UnmanagedCode = CanCallUnmanagedCode();

		private static bool CanCallUnmanagedCode()
		{
			try
			{
				new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();
				return true;
			}
			catch (System.Security.SecurityException)
			{
				return false;
			}
		}
	}

	/// <summary>
	/// The authentication model the service adapters use: appSettings "AuthenticationModel", Custom by default.
	/// </summary>
	public sealed class AuthenticationServices
	{
		public static AuthenticationModelOptions AuthenticationModel
		{
			get
			{
				string model = ConfigurationSettings.AppSettings["AuthenticationModel"];
				return model == null ? AuthenticationModelOptions.Custom : (AuthenticationModelOptions)Enum.Parse(typeof(AuthenticationModelOptions), model);
			}
		}
	}
}

/*
 * Wraps a Guid ticket. Its string form is the Guid's text, DES-encrypted and Base64-encoded by
 * SecurityUtils.Encrypt with the static key and vector.
 */
using System;

namespace Talrevan.Server.Security
{
	[Serializable]
	public class AuthenticationTicket
	{
		// DES key and vector, 8 characters each, from the server's settings (web.config).
		private static string KEY=System.Configuration.ConfigurationSettings.AppSettings["Talrevan.Server.Security.AuthenticationTicket.Key"];
		private static string VECTOR=System.Configuration.ConfigurationSettings.AppSettings["Talrevan.Server.Security.AuthenticationTicket.Vector"];

		private Guid ticket = Guid.Empty;

		public AuthenticationTicket(Guid ticket)
		{
			this.ticket = ticket;
		}

		public Guid Ticket
		{
			get{return ticket;}
		}

		public override string ToString()
		{
			return SecurityUtils.Encrypt(this.Ticket.ToString(), KEY, VECTOR);
		}
	}
}

using System;

namespace Talrevan.Server.Security
{
	[Serializable]
	public class AuthenticationTicket
	{
		private static string KEY="CHANGEME";
		private static string VECTOR="CHANGEIV";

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

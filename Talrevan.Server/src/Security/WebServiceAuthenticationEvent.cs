/*
 * Holds a caller's name, password, organization code and ticket as read-only values in an event
 * argument. The class is marked serializable, so its fields can be serialized, including the
 * password.
 */
using System;

namespace Talrevan.Server.Security
{
	[Serializable]
	public class WebServiceAuthenticationEvent : EventArgs 
	{
		private string	name;
		private string  password;
		private string	organizationCode;
		private string	ticket;

		/// <summary>
		/// Values are stored exactly as passed, with no null or empty checks.
		/// </summary>
		public WebServiceAuthenticationEvent(string name,string password,string organizationCode,string ticket)
		{
			this.ticket	= ticket;
			this.name	= name;
			this.password	= password;
			this.organizationCode	= organizationCode;
		}

		public string Name 
		{ 
			get { return this.name; }
		}
			
		public string Password 
		{ 
			get { return this.password; }
		}

		public string OrganizationCode 		
		{ 
			get { return this.organizationCode; }
		}

		public string Ticket
		{
			get { return this.ticket; }
		}


	}
}

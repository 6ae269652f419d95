// Replaces Web Services Enhancements 1.0 (Microsoft.Web.Services): only the members WebServiceAdapter's
// WSE model calls. The security context is held for the request; no WS-Security header is written.
using System.Collections;
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		public SoapContext RequestSoapContext { get; } = new SoapContext();
	}

	public class SoapContext
	{
		public Security.Security Security { get; } = new Security.Security();
		public Timestamp.Timestamp Timestamp { get; } = new Timestamp.Timestamp();
	}
}

namespace Microsoft.Web.Services.Timestamp
{
	public class Timestamp
	{
		public long Ttl { get; set; }
	}
}

namespace Microsoft.Web.Services.Security
{
	public enum PasswordOption { SendNone, SendHashed, SendPlainText }

	public class Security
	{
		public ArrayList Tokens { get; } = new ArrayList();
		public ArrayList Elements { get; } = new ArrayList();
	}

	public class UsernameToken
	{
		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			Username = username;
			Password = password;
			PasswordOption = passwordOption;
		}

		public string Username { get; }
		public string Password { get; }
		public PasswordOption PasswordOption { get; }
	}

	public class Signature
	{
		public Signature(UsernameToken token)
		{
			SecurityToken = token;
		}

		public UsernameToken SecurityToken { get; }
	}
}

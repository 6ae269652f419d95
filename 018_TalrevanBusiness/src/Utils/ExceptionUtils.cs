using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Talrevan.Utils
{
	public sealed class ExceptionUtils
	{
		/// <summary>
		/// Rebuilds the server's exception from a SOAP fault whose detail holds
		/// &lt;ExceptionType&gt;assembly-qualified type name&lt;/ExceptionType&gt;&lt;Message&gt;message&lt;/Message&gt;;
		/// any other fault is returned as it is.
		/// </summary>
		public static Exception DeserializeSoapException(SoapException exception)
		{
			XmlNode typeNode = exception.Detail == null ? null : exception.Detail.SelectSingleNode("descendant-or-self::*[local-name()='ExceptionType']");
			Type type = typeNode == null ? null : Type.GetType(typeNode.InnerText.Trim(), false);
			if (type == null || !typeof(Exception).IsAssignableFrom(type))
				return exception;

			XmlNode messageNode = exception.Detail.SelectSingleNode("descendant-or-self::*[local-name()='Message']");
			if (messageNode != null && type.GetConstructor(new Type[] { typeof(string) }) != null)
				return (Exception)Activator.CreateInstance(type, messageNode.InnerText);
			if (type.GetConstructor(Type.EmptyTypes) != null)
				return (Exception)Activator.CreateInstance(type);
			return exception;
		}
	}
}

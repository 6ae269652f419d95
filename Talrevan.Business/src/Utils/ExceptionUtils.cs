using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Services.Protocols;
using System.Xml;

namespace Talrevan.Utils
{
	public sealed class ExceptionUtils
	{
		/// <summary>
		/// Rebuilds the server's exception from a SOAP fault whose detail holds
		/// &lt;ExceptionType&gt;assembly-qualified type name&lt;/ExceptionType&gt;&lt;Message&gt;message&lt;/Message&gt;;
		/// any other fault is returned as it is. A type with no public constructor to take them (SqlException)
		/// is rebuilt with its message through its serialization contract.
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
			if (messageNode != null)
				return SerializedException.Create(type, messageNode.InnerText);
			return exception;
		}

		/// <summary>
		/// Serializes as an exception of the given type with the given message (and no errors, for SqlException).
		/// </summary>
		[Serializable]
		private sealed class SerializedException : ISerializable
		{
			private readonly Type type;
			private readonly string message;

			private SerializedException(Type type, string message)
			{
				this.type = type;
				this.message = message;
			}

			public static Exception Create(Type type, string message)
			{
				BinaryFormatter formatter = new BinaryFormatter();
				using (MemoryStream stream = new MemoryStream())
				{
					formatter.Serialize(stream, new SerializedException(type, message));
					stream.Position = 0;
					return (Exception)formatter.Deserialize(stream);
				}
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				new Exception(message).GetObjectData(info, context);
				info.SetType(type);
				info.AddValue("Errors", null);
			}
		}
	}
}

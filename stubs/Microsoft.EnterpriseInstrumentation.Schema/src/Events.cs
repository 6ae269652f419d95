// Replaces the Enterprise Instrumentation Framework events (Microsoft.EnterpriseInstrumentation.Schema) that
// TracingContext raises: each event is written to System.Diagnostics.Trace.
using System.Diagnostics;

namespace Microsoft.EnterpriseInstrumentation.Schema
{
	public class ErrorMessageEvent
	{
		public static void Raise(string message, int severity, string errorCode)
		{
			Trace.TraceError("{0} (severity {1}, code {2})", message, severity, errorCode);
		}
	}

	public class TraceMessageEvent
	{
		public static void Raise(string message)
		{
			Trace.WriteLine(message);
		}
	}

	public class AuditMessageEvent
	{
		public static void Raise(string message)
		{
			Trace.TraceInformation(message);
		}
	}
}

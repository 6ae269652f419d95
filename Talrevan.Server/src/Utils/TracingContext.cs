/*
 * Writes "Entering" and "Leaving" trace messages around a method's scope when the AutoTracing app
 * setting is true. The constructor emits the entry message and Dispose() emits the exit message,
 * so an instance is created at the start of a method and disposed at its end, for example by a
 * using block. Each message names the method by stepping a fixed number of frames up the call
 * stack. The static Raise methods forward messages to the error, trace and audit event types.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Configuration;
using Microsoft.ApplicationBlocks.Data;
using Microsoft.EnterpriseInstrumentation.Schema;

namespace Talrevan.Server.Utils
{
	[DebuggerStepThrough()]
	public class TracingContext:IDisposable
	{
		#region constant declarations

		private const string AutoTracingKey	= "AutoTracing";
		
		#endregion

		#region member declaration
		
		private bool disposed = false; 
		
		#endregion 
		

		#region member accessor proprty
		protected bool IsDisposed
		{
			get
			{
				#region implmentation
				return disposed;
				#endregion
			}
		}
  
		private bool AutoTrace
		{
			get
			{
				#region implmentation
				// The setting is read on every check, and a missing key means tracing is off. A
				// value that is not a boolean string makes Convert.ToBoolean throw.
				if(ConfigurationSettings.AppSettings[AutoTracingKey] != null)
					return Convert.ToBoolean(ConfigurationSettings.AppSettings[AutoTracingKey]);

				return false;
				#endregion
			}

		}

		#endregion

		#region constructors
		public TracingContext()
		{
			#region implementation
			// log tracing message
			StartTracing();
			#endregion

		}

		#region destructor
		/// <summary>
		/// The finalizer passes false, so no "Leaving" message is written when the object is
		/// collected without being disposed.
		/// </summary>
		~TracingContext()
		{
    			#region implementation
				Dispose(false);    			
				#endregion

		}
		#endregion
		#endregion

		#region methods

		
		#region Dispose(bool) method
		private void Dispose(bool disposing) 
		{ 
			#region implementation
			// The flag stops a second Dispose() call from logging "Leaving" twice.
			if(!IsDisposed) 
			{ 
				if (disposing) 
				{ 
					// log tracing message
					EndTracing();
				} 
        
				// set flag
				this.disposed = true; 
			} 
			#endregion

		}
		#endregion

		#region Dispose() method
		public void Dispose()
		{
			#region implementation
			// perform cleanup
			Dispose(true);

			// suppress destructor
			GC.SuppressFinalize(this);
			#endregion
	
		}
		#endregion

		#region RaiseErrorEvent method
		public static void RaiseErrorEvent(string message,int severity,string errorCode)
		{
			#region implmentation

			// Produce an error event.
			ErrorMessageEvent.Raise(message, severity, errorCode);
			#endregion

		}
		#endregion

		#region RaiseTraceEvent method
		public static void RaiseTraceEvent(string message)
		{
			#region implementation

			// Produce a trace event.
			TraceMessageEvent.Raise(message);
			#endregion
		}

		#endregion

		#region RaiseAuditEvent method
		public static void RaiseAuditEvent(string message)
		{
			#region implementation

			// Produce an audit event.
			AuditMessageEvent.Raise(message);
			#endregion
		}
		#endregion

		#region StartTracing method
		private void StartTracing()
		{
			#region implementation
			if(AutoTrace)
			{
				// set stack trace
				StackTrace stackTrace	= new StackTrace(2,false);
				// set stack frame
				StackFrame stackFrame = stackTrace.GetFrame(0);
				// set method
				MethodBase methodBase = stackFrame.GetMethod();

				string	sep = ".";

				// Instance methods are written as Type::Method and static ones as Type.Method.
				if(!methodBase.IsStatic)
					sep	= "::";

				TracingContext.RaiseTraceEvent("Entering " + methodBase.ReflectedType.Name + sep + methodBase.Name );
			}
			#endregion
		}
		#endregion

		#region EndTracing method
		private void EndTracing()
		{
			#region implmentation
			if(AutoTrace)
			{
				// set stack trace
				StackTrace stackTrace	= new StackTrace(3,false);
				// set stack frame
				StackFrame stackFrame = stackTrace.GetFrame(0);
				// set method
				MethodBase methodBase = stackFrame.GetMethod();

				string	sep = ".";

				if(!methodBase.IsStatic)
					sep	= "::";

				TracingContext.RaiseTraceEvent("Leaving " + methodBase.ReflectedType.Name + sep + methodBase.Name);
			}
			#endregion
		}
		#endregion

		#endregion
	}
}

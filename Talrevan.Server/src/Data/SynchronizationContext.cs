/*
 * Holds a fixed set of values describing a synchronization against a DataSet: a name, command
 * type, flags, key count, a start and count window, and parameter arrays. Values are set once
 * through the protected constructor, so instances come only from derived classes. Every property
 * is a read-only getter over its field. Arrays are returned as the same references that were
 * passed in, so callers can still change their contents.
 */
using System;
using System.Data;

namespace Talrevan.Server.Data
{
	/// <summary>
	/// Serialization copies every field, so the DataSet and the objects inside each parameter array
	/// must also be serializable.
	/// </summary>
	[Serializable]
	public class SynchronizationContext
	{
		private int keyCount = 1;
		private string name = null;
		private DataSet target = null;
		private CommandType commandType = CommandType.StoredProcedure;
		private object[] parameters = null;
		private SynchronizationFlags flags = SynchronizationFlags.None;
		private int start = 0;
		private int count = 1;
		private object[] createParameters = null;
		private object[] readParameters = null;
		private object[] updateParameters = null;
		private object[] deleteParameters = null;

		/// <summary>
		/// Arguments are stored as given with no null or range checks, so a null target or a
		/// negative start or count reaches whatever reads these properties.
		/// </summary>
		protected SynchronizationContext(string name, DataSet target, CommandType commandType, object[] parameters, SynchronizationFlags flags, int keyCount, int start, int count, object[] createParameters, object[] readParameters, object[] updateParameters, object[] deleteParameters)
		{
			this.keyCount = keyCount;
			this.target = target;
			this.name = name;
			this.parameters = parameters;
			this.flags = flags;
			this.commandType = commandType;
			this.start = start;
			this.count = count;
			this.createParameters = createParameters;
			this.readParameters = readParameters;
			this.updateParameters = updateParameters;
			this.deleteParameters = deleteParameters;
		}

		public int KeyCount{
			get{return(keyCount);}
		}

		public string Name{
			get{return(name);}
		}

		public int Start{
			get{return(start);}
		}

		public int Count{
			get{return(count);}
		}

		public CommandType CommandType{
			get{return(commandType);}
		}

		public DataSet Target{
			get{return(target);}
		}

		public object[] Parameters{
			get{return(parameters);}
		}

		public SynchronizationFlags Flags{
			get{return(flags);}
		}

		/// <summary>
		/// The create, read, update and delete arrays are kept apart from Parameters, and any of
		/// them may be null.
		/// </summary>
		public object[] CreateParameters{
			get{return(createParameters);}
		}

		public object[] ReadParameters{
			get{return(readParameters);}
		}

		public object[] UpdateParameters{
			get{return(updateParameters);}
		}

		public object[] DeleteParameters{
			get{return(deleteParameters);}
		}
	}
}

using System;

namespace Talrevan.Server.Data
{
	/// <summary>
	/// Which changes a synchronization writes back; Insert is another name for Create.
	/// </summary>
	[Flags]
	public enum SynchronizationFlags
	{
		None = 0x00,
		Create = 0x01,
		Insert = Create,
		Update = 0x02,
		Delete = 0x04,
		UnDelete = 0x08,
		IgnoreRowState = 0x10,
		Batch = 0x20,
	}
}

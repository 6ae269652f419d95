using System;

namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IObserver 的摘要说明。
	/// </summary>
	public interface IObserver
	{
		/// <summary>
		/// Subject whose DataChanged and ItemChanged events this observer can follow.
		/// </summary>
		ISubject Subject{get;set;}

	}
}

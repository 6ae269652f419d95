/*
 * Contract for a shared data source that exposes a current view and row, tracks lazy
 * initialization, and notifies observers of view and row changes.
 */
using System;
using System.Data;

namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// ISubject 的摘要说明。
	/// </summary>
	public interface ISubject
	{
		void UnloadSubject();
		
		void InitializeSubject();

		DataRowView CurrentItem
		{get;set;}

		DataView CurrentView
		{get;set;}

		bool IsInitialized
		{get;set;}

		void InitializeData();//初始化数据时使用的函数

		#region 事件

		event EventHandler DataChanged;

		event EventHandler ItemChanged;

		#endregion
	}
}

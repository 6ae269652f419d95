namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IAddNew 的摘要说明。
	/// </summary>
	public interface IAddNew
	{
		/// <summary>
		/// Screen command that starts entering a new record on the screen.
		/// </summary>
		void AddNew();
	}
}

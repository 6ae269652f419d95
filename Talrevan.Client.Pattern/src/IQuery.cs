namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IQuery 的摘要说明。
	/// </summary>
	public interface IQuery
	{
		/// <summary>
		/// Screen command that runs a query on the implementing screen.
		/// </summary>
		void Query();
	}
}

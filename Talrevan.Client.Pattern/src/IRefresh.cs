namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IRefresh 的摘要说明。
	/// </summary>
	public interface IRefresh
	{
		/// <summary>
		/// Screen command that reloads the data shown on the screen.
		/// </summary>
		void Reload();
	}
}

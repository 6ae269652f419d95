namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IDelete 的摘要说明。
	/// </summary>
	public interface IDelete
	{
		/// <summary>
		/// Screen command that deletes on the implementing screen.
		/// </summary>
		void Delete();
	}
}

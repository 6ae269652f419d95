namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IPrint 的摘要说明。
	/// </summary>
	public interface IPrint
	{
		/// <summary>
		/// Screen command that prints the content of the implementing screen.
		/// </summary>
		void Print();
	}
}

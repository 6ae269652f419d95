namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// ITip 的摘要说明。
	/// </summary>
	public interface ITip
	{
		/// <summary>
		/// Screen command that displays tips for the implementing screen.
		/// </summary>
		void ShowTips();
	}
}

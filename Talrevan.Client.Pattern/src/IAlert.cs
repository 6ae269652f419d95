namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IAlert 的摘要说明。
	/// </summary>
	public interface IAlert
	{
		/// <summary>
		/// Screen command that displays alerts for the current screen.
		/// </summary>
		void ShowAlert();
	}
}

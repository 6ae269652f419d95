namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// IAttachment 的摘要说明。
	/// </summary>
	public interface IAttachment
	{
		/// <summary>
		/// Screen command that displays the attachments of the screen.
		/// </summary>
		void ShowsAttachments();
	}
}

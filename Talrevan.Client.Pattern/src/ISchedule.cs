namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// ISchedule 的摘要说明。
	/// </summary>
	public interface ISchedule
	{
		/// <summary>
		/// Screen command that displays schedules for the implementing screen.
		/// </summary>
		void ShowSchedules();
	}
}

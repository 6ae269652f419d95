namespace Talrevan.Business
{
	/// <summary>
	/// Kind of client the services are consumed from.
	/// </summary>
	public enum ClientEnvironmentOptions
	{
		/// <summary>
		/// None is never returned by ServiceFactory.ClientEnvironment.
		/// </summary>
		None = 0,
		Asp = 1,
		WindowsForms = 2,
	}
}

namespace Talrevan.Business.Security
{
	/// <summary>
	/// Kind of authentication used against the services.
	/// </summary>
	public enum AuthenticationModelOptions
	{
		/// <summary>
		/// Explicit values, so the numbers stay fixed if members are reordered.
		/// </summary>
		None = 0,
		Custom = 1,
		Windows = 2,
		WSE = 3,
	}
}

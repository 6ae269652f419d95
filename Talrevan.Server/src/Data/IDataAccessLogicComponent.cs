namespace Talrevan.Server.Data
{
	/// <summary>
	/// Marks the data access logic components that DataAccessLogicComponent.Create hands out.
	/// </summary>
	public interface IDataAccessLogicComponent
	{
	}
}

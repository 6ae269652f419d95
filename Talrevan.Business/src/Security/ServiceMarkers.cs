namespace Talrevan.Security
{
	/// <summary>
	/// Marks the service interfaces that ServiceFactory creates.
	/// </summary>
	public interface IServiceInterface
	{
	}

	/// <summary>
	/// Marks the facades that FacadeFactory creates.
	/// </summary>
	public interface IFacade
	{
	}
}

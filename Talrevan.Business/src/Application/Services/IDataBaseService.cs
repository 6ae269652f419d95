/*
 * Declares database maintenance: restoring from or backing up to a file, rebuilding indexes, and
 * clearing.
 */
namespace Talrevan.Business.Application.Services
{
	using Talrevan.Business.Application.Entities;
	using Talrevan.Security;

	/// <summary>
	/// Summary description for IDataBaseService.
	/// </summary>
	public interface IDataBaseService : IServiceInterface
	{
		void Restore(string file);
		void BackUp(string file);
		void ReBuildIndex();
		void Clear();
	}
}

/*
 * Outcomes a data save can report, numbered zero through three.
 */
namespace Talrevan.Business.Application.Entities {
	public enum DataSaveResult {
		Success = 0,
		Merge = 1,
		Repeat = 2,
		Invalid = 3,
	}
}

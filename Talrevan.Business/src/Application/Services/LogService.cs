using log4net;

namespace Talrevan.Business.Application.Services
{
    /// <summary>
    /// Serviço de LOG da aplição
    /// </summary>
    public class LogService
    {   
	    /// <summary>
	    /// Runs in LogService's type initializer, so every caller logs under LogService's full
	    /// name.
	    /// </summary>
	    public static ILog Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
    }
}

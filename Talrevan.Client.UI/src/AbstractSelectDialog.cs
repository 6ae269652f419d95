/*
 * Empty class with only a parameterless constructor and no state.
 */
namespace Talrevan.Client.UI
{
    public class AbstractSelectDialog
    {
        public AbstractSelectDialog()
        {
        }
    }
}

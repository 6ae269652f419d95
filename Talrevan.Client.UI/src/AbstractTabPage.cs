/*
 * Plain class, not derived from TabPage, with no state or behaviour.
 */
namespace Talrevan.Client.UI
{
    public class AbstractTabPage
    {
        public AbstractTabPage()
        {
        }
    }
}

/*
 * Windows Forms base form that gives subclasses the message and resource services; each property
 * read looks the service up again in the shared service manager, so nothing is cached on the form.
 */
using System.Windows.Forms;
using Talrevan.Client.Core.Services;

namespace Talrevan.Client.UI
{
    public class AbstractForm : Form
    {
        public AbstractForm()
        {
        }

        public MessageService MessageService {
            get {
                return (MessageService)Talrevan.Client.Core.Services.ServiceManager.Services.GetService(typeof(MessageService));
            }
        }
        public ResourceService ResourceService {
            get {
                return (ResourceService)Talrevan.Client.Core.Services.ServiceManager.Services.GetService(typeof(ResourceService));
            }
        }
    }
}

/*
 * Adds nothing to CompanySubject, so it queries, pages and saves companies exactly as that class
 * does.
 */
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;

using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Business
{
    public class ServerDataSubject : CompanySubject
    {
    }
}

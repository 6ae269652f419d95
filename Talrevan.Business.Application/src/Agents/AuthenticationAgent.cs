/*
 * Provides static account operations: lookup by user name and organization code, credential
 * checks, password change, sign-in counting and activation. Each method forwards its arguments
 * unchanged to a configuration facade that is obtained from FacadeFactory on every call.
 */
using Configuration = Talrevan.Business.Configuration.Entities;
using Talrevan.Server.Agents;
using Talrevan.Business.Configuration;

namespace Talrevan.Business.Application.Agents
{
    public class AuthenticationAgent:Talrevan.Server.Agents.ServiceAgent
    {
        /// <summary>
        /// FacadeFactory.Create runs on every property read, so each static method below makes its
        /// own Create call. The "as" cast yields null for a result that is not an
        /// IConfigurationFacade, and the forwarding call then throws NullReferenceException.
        /// </summary>
        private static Talrevan.Business.Configuration.IConfigurationFacade ConfigurationFacade
        {
            get
            {
                return FacadeFactory.Create(typeof(IConfigurationFacade)) as IConfigurationFacade;
            }
        }
        public static Talrevan.Business.Configuration.Entities.AuthenticationData GetAuthenticationDataByName(string userName,string organizationCode)
        {
            return ConfigurationFacade.GetAuthenticateDataByName(userName, organizationCode);
        }

        public static Talrevan.Business.Configuration.Entities.AuthenticationData AuthenticateUser(string userName, string password, string organizationCode)
        {
            return ConfigurationFacade.AuthenticateUser(userName, password, organizationCode);
        }
        /// <summary>
        /// Only the new password is passed, so which account it applies to is left to the facade.
        /// </summary>
        public static bool ChangePassword(string password)
        {
            return ConfigurationFacade.ChangePassword(password);
        }
        public static void UpdateSignInCounter()
        {
            ConfigurationFacade.UpdateSignInCounter();
        }

        public static bool GetActivateStatus(string userName)
        {
            return ConfigurationFacade.GetActivateStatus(userName);
        }

        public static void Activate(string userName, string newPassword, string activateCode)
        {
            ConfigurationFacade.Activate(userName, newPassword, activateCode);
        }
    }
}

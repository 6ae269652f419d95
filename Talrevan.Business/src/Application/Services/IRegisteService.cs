/*
 * Declares one operation that registers a new user from RegisterUserData.
 */
using Talrevan.Security;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Services
{
    public interface IRegisteService:IServiceInterface
    {
        void RegisteNewUser(RegisterUserData users);
    }
}

/*
 * Registers a new user together with a validation code, and returns a validation image as raw
 * bytes.
 */
using Talrevan.Security;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Services
{
    public interface IRegisteWebService : IServiceInterface
    {
        void RegisteNewUser(RegisterUserData users, string validateCode);
        byte[] GetValidateImage();    
    }
}

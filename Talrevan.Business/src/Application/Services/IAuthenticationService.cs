/*
 * Declares the authentication contract. It looks up and authenticates a user by name within an
 * organization code, changes or activates a password, counts sign-ins, and queries companies and
 * industries.
 */
namespace Talrevan.Business.Application.Services
{
	using Talrevan.Business.Application.Entities;
	using Talrevan.Business.Configuration.Entities;
	using Talrevan.Security;

	/// <summary>
	/// Authentication service description
	/// </summary>
	public interface IAuthenticationService: IServiceInterface
	{
		Talrevan.Business.Configuration.Entities.AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode);
		bool ChangePassword(string password);
		bool GetActivateStatus(string userName);
		void Activate(string userName, string newPassword, string activateCode);
		void UpdateSignInCounter();
        Talrevan.Business.Configuration.Entities.AuthenticationData AuthenticateUser(string userName, string password, string organizationCode);

        CompanyData GetCompanyByUrl(string url);
        /// <summary>
        /// recordCount is passed by reference, so an implementation can return a count along with
        /// the company data.
        /// </summary>
        CompanyData GetCompanys(string queryString, ref int recordCount); 

        IndustryData GetIndustrys(string parentId, int depth);
    }
}

/*
 * Declares the target-web configuration contract. It lists webs by user id, more webs, or all webs
 * filtered by keyword and category. It also buys a web by id, saves a user's web choice, and reads
 * a web's configuration as XML.
 */
namespace Talrevan.Business.Application.Services
{
	using System;
    using System.Xml;
	using Talrevan.Business.Application.Entities;
	using Talrevan.Security;

	/// <summary>
	/// Summary description for IConfigurationService.
	/// </summary>
	public interface IConfigurationService : IServiceInterface
	{
		TargetWebData GetAvailableTargetWebByUserId();
		TargetWebData GetMoreTargetWeb();
		void SaveUserWeb(UserWebData data);
		TargetWebData GetAllAvailableTargetWeb(string keyword, string category);
		void BuyTargetWeb(Guid webId);
        XmlNode GetConfigurationByTargetWebId(Guid id);
	}
}

/*
 * Data-access contract for target websites: list available ones, list more, list all filtered by
 * keyword and category, buy one by id, and save user-to-website links.
 */
using System;
using Talrevan.Server.Data;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data
{
	/// <summary>
	/// IConfigurationDalc 的摘要说明。
	/// </summary>
	public interface IConfigurationDalc : IDataAccessLogicComponent
	{
		TargetWebData GetAvailableTargetWebByUserId();
		
		TargetWebData GetMoreTargetWeb();

		void SaveUserWeb(UserWebData data);

		TargetWebData  GetAllAvailableTargetWeb(string keyword, string category);

		void BuyTargetWeb(Guid webId);
		


	}
}

/*
 * Forwards every call unchanged to the shared ConfigurationBC instance: website queries reach the
 * data-access layer, and configuration lookups go through that class's static cache.
 */
using BusinessExceptions=Talrevan.Business.Application.Exceptions;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;
using System;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// ConfigurationService 的摘要说明。
	/// </summary>
	public class ConfigurationService : IConfigurationService
	{
		public ConfigurationService()
		{
		}

		public TargetWebData GetAvailableTargetWebByUserId()
		{
			return ConfigurationBC.Instance.GetAvailableTargetWebByUserId();
		}

		public TargetWebData GetMoreTargetWeb()
		{
			return ConfigurationBC.Instance.GetMoreTargetWeb();
		}


		public TargetWebData  GetAllAvailableTargetWeb(string keyword, string category)
		{
			return ConfigurationBC.Instance.GetAllAvailableTargetWeb(keyword,category);
		}

		public void SaveUserWeb(UserWebData data)
		{
			 ConfigurationBC.Instance.SaveUserWeb(data);
		}

		public void BuyTargetWeb(Guid webId)
		{
			ConfigurationBC.Instance.BuyTargetWeb(webId);
		
		}

		#region IConfigurationService 成员

		public System.Xml.XmlNode GetConfigurationByTargetWebId(System.Guid id)
		{
			// The first call for an id reads the website's XML file; later calls return the cached
			// node, even a cached null.
			return ConfigurationBC.Instance.GetConfigurationByTargetWebId(id);
		}

		#endregion



	}
}

/*
 * Passes target-website queries to the configuration data-access component and caches each
 * website's XML configuration for the whole process. GetConfigurationByTargetWebId first has
 * LoadXmlDocument read the file, then returns the cached node; one shared instance is exposed
 * through Instance.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Web;
using System.Collections;
using BusinessExceptions=Talrevan.Business.Application.Exceptions;
using Talrevan.Business.Application.Data;
using Talrevan.Business.Application.Entities;
using Talrevan.Security;
using Talrevan.Business.Security;

namespace Talrevan.Business.Application.Logic
{
	/// <summary>
	/// ConfigurationBC 的摘要说明。
	/// </summary>
	public class ConfigurationBC
	{
        public static readonly ConfigurationBC Instance = new ConfigurationBC();

        /// <summary>
		/// 得到目标网站的配置节点
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public XmlNode GetConfigurationByTargetWebId(Guid id)
        {
            LoadXmlDocument(id);
            return configurationTable[id] as XmlNode;
        }

		public TargetWebData GetAvailableTargetWebByUserId()
		{
			return Dalcs.ConfigurationDalc.GetAvailableTargetWebByUserId();
		}

		public TargetWebData GetMoreTargetWeb()
		{
			return Dalcs.ConfigurationDalc.GetMoreTargetWeb();
		}

		public void SaveUserWeb(UserWebData data)
		{
			 Dalcs.ConfigurationDalc.SaveUserWeb(data);
		}

		public TargetWebData  GetAllAvailableTargetWeb(string keyword, string category)
		{
			return Dalcs.ConfigurationDalc.GetAllAvailableTargetWeb(keyword,category);
		}

		public void BuyTargetWeb(Guid webId)
		{
			Dalcs.ConfigurationDalc.BuyTargetWeb(webId);
		}



        #region 属性

        #region XmlDocument

        /// <summary>
        /// Static cache from website Guid to the first targetWeb element of its file; entries are
        /// never removed, so a changed file is reread only after a restart.
        /// </summary>
        protected static Hashtable configurationTable = new Hashtable();
        #region LoadXmlDocument
        protected void LoadXmlDocument(Guid id)
        {
            lock (this)
            {
                // Loads only on a miss; if reading the file throws, nothing is added and the next
                // call tries again.
                if (!configurationTable.ContainsKey(id))
                {

                    // The AppSettings key is the Guid in its default hyphenated form.
                    string path = System.Configuration.ConfigurationSettings.AppSettings[id.ToString()];

                    if (!Path.IsPathRooted(path))
                    {
                        // A relative setting is resolved against a TargetWebConfig folder one
                        // level above the site root, so "a.xml" becomes the mapped root,
                        // "../TargetWebConfig/", a separator, then "a.xml".
                        path = HttpContext.Current.Server.MapPath("/") + "../TargetWebConfig/" + Path.DirectorySeparatorChar + path;
                    }
                    XmlDocument document = new XmlDocument();
                    document.Load(path);

                    // If the file has no targetWeb element the indexer yields null, and that null
                    // is cached and returned.
                    XmlNode node = document.GetElementsByTagName("targetWeb")[0];
                    configurationTable.Add(id, node);
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #region Persistence Method
        #region protected ConfigurationBC()

        protected ConfigurationBC()
        {
        }
        #endregion
        #endregion
    }
}

/*
 * Loads named SQL statements from an XML file once and serves them by id. The constructor runs
 * when the static Instance is created. It resolves the path from the XMLSqlStatements setting,
 * joining a relative path to the web root under ASP or to the executing assembly's folder
 * otherwise, and parses each Statement element into an XMLSqlStatement.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Xml;
using Talrevan.Business;

namespace Talrevan.Server.Data.Sql
{
	public class XMLSqlHelper
	{
		public static readonly XMLSqlHelper Instance = new XMLSqlHelper();
		private XMLSqlStatementCollection statements = new XMLSqlStatementCollection();

		protected XMLSqlHelper()
		{
			string filePath = System.Configuration.ConfigurationSettings.AppSettings["XMLSqlStatements"];

			if (ServiceFactory.ClientEnvironment == ClientEnvironmentOptions.Asp)
			{
				if (!Path.IsPathRooted(filePath))
				{
					filePath = HttpContext.Current.Server.MapPath("/") + Path.DirectorySeparatorChar + filePath;
				}
			}
			else
			{
				if (!Path.IsPathRooted(filePath))
				{
					filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + filePath;
				}
			}

			this.Initialize(filePath);
		}

		public XMLSqlStatement GetStatementById(string Id)
		{
			// An unknown id gives null instead of an exception.
			if (statements.Contains(Id))
				return statements[Id];
			return null;

		}

		private void Initialize(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);

			XmlNodeList nodes = doc.GetElementsByTagName("Statement");

			foreach (XmlNode node in nodes)
			{
				XMLSqlStatement stmt = new XMLSqlStatement();
				stmt.Load(node);
				statements.Add(stmt);
			}
		}
	}
}

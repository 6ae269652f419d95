using System;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Web;
using Talrevan.Business.Application.Entities;
using Talrevan.Security;
using Xunit;

namespace Talrevan.Tests.Server
{
	/// <summary>
	/// Tests that use the PostgreSQL database run one at a time (join this collection).
	/// </summary>
	[CollectionDefinition("Database", DisableParallelization = true)]
	public class DatabaseCollection
	{
	}

	internal static class ServerContext
	{
		/// <summary>
		/// The server code reads the signed-in user from HttpContext.Current.User, as the web services set it.
		/// The context carries only the user: a full one would switch Mono's configuration to web.config.
		/// </summary>
		public static void SignIn(Guid userId, params string[] roles)
		{
			HttpContext.Current = (HttpContext)FormatterServices.GetUninitializedObject(typeof(HttpContext));
			HttpContext.Current.User = new GenericPrincipal(new UserIdentity(userId, Guid.Empty, "test", "test", "", ""), roles);
		}

		public static CompanyData NewCompany(string fullName, string person, string province)
		{
			CompanyData data = new CompanyData();
			CompanyData.CompanysRow row = (CompanyData.CompanysRow)data.Companys.NewRow();
			row.CompanyId = Guid.NewGuid();
			row.FullName = fullName;
			row.Person = person;
			row.Province = province;
			row.FromWeb = "127.0.0.1";
			row.CreationTime = DateTime.Now;
			row.LastModificationTime = DateTime.Now;
			data.Companys.Rows.Add(row);
			return data;
		}
	}
}

	using System;
	using System.Data;
	using Talrevan.Business.Application.Entities;
	using Talrevan.Business.Application.Data;
	
	namespace Talrevan.Business.Application.Logic
	{
		/// <summary>
		/// CompanyBC 的摘要说明。
		/// </summary>
		public class CompanyBC
		{
		
			public CompanyBC()
			{
			}

			/// <summary>
			/// Returns the data layer's answer about whether the URL is already in use.
			/// </summary>
			public static bool CheckUrl(string url)
			{
				return Dalcs.CompanyDalc.CheckUrl(url);
			}
			/// <summary>
			/// 根据类型得到业务数据集
			/// </summary>
			/// <param name="tableName"></param>
			/// <returns></returns>
			public static DataSet GetLookUp(string tableName)
			{
				return Dalcs.CompanyDalc.GetLookUp(tableName);
			}

			/// <summary>
			/// 保存页面的业务数据
			/// </summary>
			/// <param name="data"></param>
			/// <returns></returns>
			public static DataSet SaveLookUp(DataSet data)
			{
				return Dalcs.CompanyDalc.SaveLookUp(data);
			}

			/// <summary>
			/// 得到替换字
			/// </summary>
			/// <param name="tableName"></param>
			/// <returns></returns>
			public static CustomizeData GetCustomize(string tableName)
			{
				return Dalcs.CompanyDalc.GetCustomize(tableName);
			}

			/// <summary>
			/// 根据ID查询公司信息
			/// </summary>
			/// <param name="companyId"></param>
			/// <returns></returns>
			public static CompanyData GetCompanyById(Guid companyId)
			{				
				return Dalcs.CompanyDalc.GetCompanyById(companyId);                
			}

			/// <summary>
			/// 根据Url查询公司
			/// </summary>
			/// <param name="url"></param>
			/// <returns></returns>
			public static CompanyData GetCompanyByUrl(string url)
			{
				return Dalcs.CompanyDalc.GetCompanyByUrl(url);                
			}

			
			/// <summary>
			/// 根据ParentID得到行业Tree
			/// </summary>
			/// <param name="parentId"></param>
			/// <param name="depth"></param>
			/// <returns></returns>
			public static IndustryData GetIndustrys(string parentId,int depth)
			{
				return Dalcs.CompanyDalc.GetIndustrys(parentId,depth);
			}
		
			/// <summary>
			/// 查询公司名,全部
			/// </summary>
			/// <returns></returns>
			public static CompanyData  GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb)
			{                
				return Dalcs.CompanyDalc.GetAllCompany(Keyword, StartDate, EndDate, Category, Province, City, FromWeb);
			}

			/// <summary>
			/// 查询公司名,分组
			/// </summary>
			/// <returns></returns>
			public static CompanyData  GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex,ref int recordCounter)
			{                
				return Dalcs.CompanyDalc.GetCompanys(Keyword, StartDate, EndDate, Category, Province, City, FromWeb,pageSize,currentPageIndex,ref recordCounter);
			}

			/// <summary>
			/// 查询公司名,分组
			/// </summary>
			/// <param name="queryString"></param>
			/// <param name="recordCount"></param>
			/// <returns></returns>
			public static CompanyData  GetCompanys(string queryString,ref int recordCount)
			{                
				return Dalcs.CompanyDalc.GetCompanys(queryString,ref recordCount);
			}
		    
			/// <summary>
			/// 插入或修改
			/// </summary>
			/// <param name="data"></param>
			/// <returns></returns>
			public static int Merge(CompanyData data)
			{
				return Dalcs.CompanyDalc.Merge(data);
			}
		    
			/// <summary>
			/// 更新
			/// </summary>
			/// <param name="data"></param>
			public static void Update(CompanyData data)
			{
				Dalcs.CompanyDalc.Update(data);
			}
		    
			/// <summary>
			/// 根据ID删除公司
			/// </summary>
			/// <param name="companyId"></param>
			public static void DeleteCompanyById(Guid companyId)
			{
				Dalcs.CompanyDalc.DeleteCompanyById(companyId);
			}
		}
	}

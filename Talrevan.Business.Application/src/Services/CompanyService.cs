using System;
using System.Data;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Application.Logic;

namespace Talrevan.Business.Application.Services
{
	/// <summary>
	/// CompanyService 的摘要说明。
	/// </summary>
	public class CompanyService : ICompanyService 
	{
		public CompanyService()
		{
		}

		#region ICompanyService 成员

		/// <summary>
		/// Removes the company with this id.
		/// </summary>
		public void DeleteCompanyById(Guid companyId)
		{
			CompanyBC.DeleteCompanyById(companyId);
		}

		#endregion
		/// <summary>
		/// 根据类型得到权限业务数据集
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public DataSet GetLookUp(string tableName)
		{
			// tableName chooses which lookup data set comes back.
			return CompanyBC.GetLookUp(tableName);
		}

		/// <summary>
		/// 检查是否Url存在
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool CheckUrl(string url)
		{
			return CompanyBC.CheckUrl(url);
		}

		/// <summary>
		/// 保存权限业务数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public DataSet SaveLookUp(DataSet data)
		{
			// Returns the data set given back by the data layer after saving.
			return CompanyBC.SaveLookUp(data);
		}

		/// <summary>
		/// 得到替换字
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public CustomizeData GetCustomize(string tableName)
		{
			return CompanyBC.GetCustomize(tableName);
		}

		/// <summary>
		/// 根据ID查询公司信息
		/// </summary>
		/// <param name="companyId"></param>
		/// <returns></returns>
		public CompanyData GetCompanyById(Guid companyId)
		{				
			return CompanyBC.GetCompanyById(companyId);                
		}


		/// <summary>
		/// 查询公司名,全部
		/// </summary>
		/// <returns></returns>
		public CompanyData  GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb)
		{                
			return CompanyBC.GetAllCompany( Keyword,  StartDate,  EndDate,  Category,  Province,  City,  FromWeb);                
		} 

		/// <summary>
		/// 查询公司名,分组
		/// </summary>
		/// <returns></returns>
		public CompanyData  GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex,ref int recordCounter)
		{                
			// Paged search; recordCounter returns the total number of matches.
			return CompanyBC.GetCompanys( Keyword,  StartDate,  EndDate,  Category,  Province,  City,  FromWeb,  pageSize,  currentPageIndex, ref recordCounter);                
		} 

		/// <summary>
		/// 插入或修改
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public int Merge(CompanyData data)
		{
			// Inserts the company if it is new and updates it otherwise.
			return CompanyBC.Merge(data);
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="data"></param>		
		public void Update(CompanyData data)
		{
			CompanyBC.Update(data);
		}

	}

}

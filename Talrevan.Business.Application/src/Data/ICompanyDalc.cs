using System;
using System.Data;

using Talrevan.Server.Data;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data
{
	/// <summary>
	/// ICompanyDalc 公司数据访问接口 
	/// </summary>
	public interface ICompanyDalc : IDataAccessLogicComponent
	{
		/// <summary>
		/// 删除公司
		/// </summary>
		/// <param name="companyId"></param>
		void DeleteCompanyById(Guid companyId);

		/// <summary>
		/// 根据类型得到业务数据集
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		DataSet GetLookUp(string  tableName);

		/// <summary>
		/// 保存页面的业务数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		DataSet SaveLookUp(DataSet  data);

		/// <summary>
		/// 得到替换字
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		CustomizeData GetCustomize(string tableName);

		/// <summary>
		/// 根据ID查询公司信息
		/// </summary>
		/// <param name="companyId"></param>
		/// <returns></returns>
		CompanyData GetCompanyById(Guid companyId);

		/// <summary>
		/// 根据URL查询公司信息
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		CompanyData GetCompanyByUrl(string url);

		/// <summary>
		/// 查询公司名
		/// </summary>
		/// <param name="queryString"></param>
		/// <param name="recordCount"></param>
		/// <returns></returns>
		CompanyData GetCompanys(string queryString, ref int recordCount);
		    
		/// <summary>
		/// 查询公司名,全部
		/// </summary>
		/// <returns></returns>
		CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb);


		/// <summary>
		/// 查询公司名,分组
		/// </summary>
		/// <returns></returns>
		CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb,  int pageSize, int currentPageIndex, ref int recordCounter);

		/// <summary>
		/// 插入或修改
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		int Merge(CompanyData data);
		    
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="data"></param>
		void Update(CompanyData data);
		    
		/// <summary>
		/// 检查是否存在Url
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		bool CheckUrl(string url);

		/// <summary>
		/// 根据ParentID得到行业Tree
		/// </summary>
		/// <param name="parentId"></param>
		/// <param name="depth"></param>
		/// <returns></returns>
		IndustryData GetIndustrys(string parentId,int depth);
	}
}

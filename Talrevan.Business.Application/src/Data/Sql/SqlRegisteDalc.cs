/*
 * Stores registrations in SQL Server. Each method takes a named statement from XMLSqlHelper, turns
 * its parameter definitions into a SqlParameterCollection, copies them to an array and executes
 * through the base class.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Talrevan.Server.Data.Sql;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data.Sql
{
	/// <summary>
	/// SqlRegisteDalc 的摘要说明。
	/// </summary>
	public class SqlRegisteDalc : SqlDataAccessLogicComponent, IRegisteDalc
	{
		/// <summary>
		/// 注册新用户
		/// </summary>
		/// <param name="customers"></param>
		public void RegisteNewUser(EditCustomerData customers)
		{
			XMLSqlStatement stm=XMLSqlHelper.Instance.GetStatementById("Synchronize_Customers");
			SqlParameterCollection coll=stm.Parameters.GetValuedParameters(customers);			
			SqlParameter[] parameters=new SqlParameter[coll.Count];			
			coll.CopyTo(parameters,0);
			// Clearing after the copy detaches the parameters from coll, because a SqlParameter
			// can belong to only one SqlParameterCollection and the array is executed next.
			coll.Clear();			
			this.ExecuteNonQuery(stm.CommandType,stm.CommandText,parameters);
		}
		/// <summary>
		/// 保存用户权限
		/// </summary>
		/// <param name="userWebs"></param>
		public void SaveUserWeb(UserWebData userWebs)
		{
			foreach(UserWebData.UserWebsRow row in userWebs.UserWebs)
			{
				// The statement and parameters are fetched again for every row, so each execution
				// gets its own parameter objects; the row's UserId and WebId then overwrite values
				// taken from the whole data set.
				XMLSqlStatement stm=XMLSqlHelper.Instance.GetStatementById("Synchronize_UserWebs");
				SqlParameterCollection coll=stm.Parameters.GetValuedParameters(userWebs);			
				coll["@UserId"].Value =row.UserId;
				coll["@WebId"].Value =row.WebId;
				SqlParameter[] parameters=new SqlParameter[coll.Count];			
				coll.CopyTo(parameters,0);
				coll.Clear();			
				this.ExecuteNonQuery(stm.CommandType,stm.CommandText,parameters);
			}
			
		}
		/// <summary>
		/// 检查唯一用户名
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		public bool CheckUniqueUserName(string username)
		{
			XMLSqlStatement stm=XMLSqlHelper.Instance.GetStatementById("CheckUniqueUserName");
			SqlParameterCollection coll=stm.Parameters.GetValuedParameters(null);
			coll["@UserName"].Value=username;
			SqlParameter[] parameters=new SqlParameter[coll.Count];			
			coll.CopyTo(parameters,0);
			coll.Clear();
			object found =this.ExecuteScalar(stm.CommandType,stm.CommandText,parameters);
			// Any non-null result, including DBNull.Value, means a matching row exists and the
			// name is taken.
			if(found!=null)
				return false;
			return true;
		}
	}
}

/*
 * Reads and saves target-website lists and each user's chosen sites, using statements looked up by
 * id from XMLSqlHelper. Each method fetches a statement, fills its named parameters, copies them
 * into an array and clears the collection before it runs. Reads load the first result set into the
 * "TargetWebs" table of a TargetWebData dataset, and writes run as non-queries. SaveUserWeb calls
 * ClearUserWebByUserId before it inserts anything. GetAllAvailableTargetWeb is the only method
 * that adds to the statement text, and it escapes quotes in what it adds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Talrevan.Security;
using Talrevan.Business.Application.Data;
using Talrevan.Server.Data;
using Talrevan.Server.Data.Sql;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data.Sql
{
	/// <summary>
	/// Data access for target websites and per-user site lists.
	/// </summary>
	public class SqlConfigurationDalc:SqlDataAccessLogicComponent,IConfigurationDalc{

        public TargetWebData GetAvailableTargetWebByUserId()
        {
            TargetWebData dataToLoad = new TargetWebData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetAvailableTargetWebByUserId");
            // No parameter value is set here, so the statement runs with whatever
            // GetValuedParameters(null) supplies. No user id is passed in by this method.
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
            parameters.CopyTo(paramArray, 0);
            parameters.Clear();

            // The load fills the typed dataset through this table name, so it has to match
            // TargetWebData's table.
            string[] includingTables = { "TargetWebs" };

            return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray) as TargetWebData;
        }

        public TargetWebData GetMoreTargetWeb()
        {
            TargetWebData dataToLoad = new TargetWebData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetMoreTargetWeb");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
            parameters.CopyTo(paramArray, 0);
            parameters.Clear();

            string[] includingTables = { "TargetWebs" };

            return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray) as TargetWebData;

        }

        public void ClearUserWebByUserId(System.Guid userId)
        {
  			XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("ClearUserWebByUserId");
			SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			// This is the one value bound. Every row stored for this user is removed in a single
			// non-query.
			parameters["@UserId"].Value = userId;
			SqlParameter[] paramArray = new SqlParameter[parameters.Count];
			parameters.CopyTo(paramArray, 0);
			parameters.Clear();
            this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
        }

        public void SaveUserWeb(UserWebData userWebs)
        {
            // Saving replaces the whole list: all existing rows for the first row's user (for an
            // empty list, the signed-in user) are removed before the rows are reinserted.
            ClearUserWebByUserId(userWebs.UserWebs.Count > 0 ? userWebs.UserWebs[0].UserId : ((UserIdentity)HttpContext.Current.User.Identity).UserId);
            foreach (UserWebData.UserWebsRow row in userWebs.UserWebs)
            {
                // The statement is fetched again for each row because its parameter collection is
                // cleared after every copy.
                XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Synchronize_UserWebs");
                // The parameters are built from the whole dataset, but @UserId and @WebId are then
                // overwritten from the current row. So for three rows, one clear runs, followed by
                // three inserts, each with its own row's values.
                SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(userWebs);
                parameters["@UserId"].Value = row.UserId;
                parameters["@WebId"].Value = row.WebId; 
                SqlParameter[] paramArray = new SqlParameter[parameters.Count];
                parameters.CopyTo(paramArray, 0);
                parameters.Clear();
                this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
            }
        }

        public TargetWebData GetAllAvailableTargetWeb(string keyword,string category)
        {
            TargetWebData dataToLoad = new TargetWebData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetAllAvailableTargetWeb");
            // The appended filters assume the statement text ends inside a WHERE clause and has no
            // ORDER BY of its own.
            string sql = xmlSqlStatement.CommandText;
            // A null keyword throws here, and an empty one skips the filter. Only quotes are
            // escaped, so "%" or "_" in the keyword still work as LIKE wildcards.
            if(keyword.Length>0)
                sql+=" and (url like '%"+EscapeSqlLiteral(keyword)+"%' or name like '%"+EscapeSqlLiteral(keyword)+"%')" ;
            if (category.Length > 0)
                sql += " and category like '%" + EscapeSqlLiteral(category) + "%'";
            // The sort is added after every filter, so it always comes last in the text.
            sql += " order by creationtime desc";
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
            parameters.CopyTo(paramArray, 0);
            parameters.Clear();

            string[] includingTables = { "TargetWebs" };
            // The built sql is passed instead of CommandText, so the keyword and category filters
            // take effect.
            return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, sql, paramArray) as TargetWebData;
        }

        public void BuyTargetWeb(System.Guid webId)
        {
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("BuyTargetWeb");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            // The webId is passed to the statement without change. Any check on it happens in the
            // statement itself.
            parameters["@WebId"].Value = webId;
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
            parameters.CopyTo(paramArray, 0);
            parameters.Clear();
            this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a T-SQL string literal. For example,
        /// "it's" becomes "it''s". A null passes through as null, and it concatenates as empty
        /// text.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }
    }
}

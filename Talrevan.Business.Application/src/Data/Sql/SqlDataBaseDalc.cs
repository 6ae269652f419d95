/*
 * Runs database maintenance commands: backup, restore, index rebuild and clear. Each one fetches a
 * named statement from XMLSqlHelper and executes it with ExecuteNonQuery, returning nothing to the
 * caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Talrevan.Business.Application.Data;
using Talrevan.Server.Data;
using Talrevan.Server.Data.Sql;
using Talrevan.Business.Application.Entities;

namespace Talrevan.Business.Application.Data.Sql
{
	public class SqlDataBaseDalc:SqlDataAccessLogicComponent,IDataBaseDalc{
		public void BackUp(string file) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("BackUp");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@file"].Value = file;

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

 	this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
}
		public void Restore(string file) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Restore");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@file"].Value = file;

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

 	this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
}
		/// <summary>
		/// ReBuildIndex and Clear take no parameters, so null is passed in place of a parameter
		/// array.
		/// </summary>
		public void ReBuildIndex() {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("ReBuildIndex");
 	this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, null);
}
		public void Clear() {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Clear");
 	this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, null);
}
}
}

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Talrevan.Server.Data.Sql;

namespace Talrevan.Business.Application.Data.Sql
{
	/// <summary>
	/// Data access for the users table.
	/// </summary>
	public class SqlUserDalc : SqlDataAccessLogicComponent, IUserDalc
	{
		public DataSet GetUserByName(string userName)
		{
			Hashtable values = new Hashtable();
			values["UserName"] = userName;
			XMLSqlStatement stm = XMLSqlHelper.Instance.GetStatementById("GetUserByName");
			// Rows go into a table named "Users" in a new DataSet.
			return this.ExecuteDataSet(new DataSet(), new string[] { "Users" }, stm.CommandType, stm.CommandText, Parameters(stm, values));
		}

		public void UpdatePassword(Guid userId, string password)
		{
			Hashtable values = new Hashtable();
			values["UserId"] = userId;
			values["Password"] = password;
			Execute("UpdatePassword", values);
		}

		public void ActivateUser(string userName, string password)
		{
			Hashtable values = new Hashtable();
			values["UserName"] = userName;
			values["Password"] = password;
			Execute("ActivateUser", values);
		}

		public void UpdateSignInCounter()
		{
			// No values; the statement gets only its fixed parameters.
			Execute("UpdateSignInCounter", new Hashtable());
		}

		private void Execute(string id, Hashtable values)
		{
			XMLSqlStatement stm = XMLSqlHelper.Instance.GetStatementById(id);
			this.ExecuteNonQuery(stm.CommandType, stm.CommandText, Parameters(stm, values));
		}

		/// <summary>
		/// The statement's parameters, "@Name" set from values["Name"]; the fixed ones
		/// (CurrentUserId) come from the signed-in user.
		/// </summary>
		private static SqlParameter[] Parameters(XMLSqlStatement stm, Hashtable values)
		{
			SqlParameterCollection coll = stm.Parameters.GetValuedParameters(null);
			foreach (DictionaryEntry value in values)
				coll["@" + value.Key].Value = value.Value;
			SqlParameter[] parameters = new SqlParameter[coll.Count];
			coll.CopyTo(parameters, 0);
			// A SqlParameter can belong to only one collection at a time; clearing frees the
			// copies in the array so the command can take them.
			coll.Clear();
			return parameters;
		}
	}
}

/*
 * Keeps the parameter definitions of one statement and turns them into SqlParameter objects with
 * values. GetValuedParameters first fills the user-bound entries from the current web user. It
 * then picks a source by the runtime type of its argument: none, a Hashtable keyed by source
 * property, the first row of a DataSet's first table, a DataRow, or any other object read by
 * reflection. Each path builds a new SqlParameter per definition, prefixes its name with @, and
 * adds it to a throwaway SqlCommand whose Parameters collection is returned. Name lookups scan the
 * list in order and compare case-sensitively.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;
using Microsoft.ApplicationBlocks.Data;
using Talrevan.Security;

namespace Talrevan.Server.Data.Sql
{
	public class XMLSqlParameterCollection : System.Collections.CollectionBase
	{
		public XMLSqlParameterCollection()
		{
		}

		public XMLSqlParameter Add(XMLSqlParameter value)
		{
			List.Add(value);
			return (value);
		}

		public void AddRange(XMLSqlParameter[] values)
		{
			foreach(XMLSqlParameter parameter in values)
				Add(parameter);
		}

		public void Remove(XMLSqlParameter value)
		{
			List.Remove(value);
		}

		public void Insert(int index, XMLSqlParameter value)
		{
			List.Insert(index, value);
		}

		public bool Contains(XMLSqlParameter value)
		{
			return (List.Contains(value));
		}

		public bool Contains(string value)
		{
			foreach(XMLSqlParameter parameter in List)
			{
				if (parameter.Name.Equals(value))
					return true;
			}
			return false;
		}

		public XMLSqlParameter this[int index]{
			get {return List[index] as XMLSqlParameter;}
		}

		/// <summary>
		/// Returns the first definition whose name matches exactly, or null; a definition with a
		/// duplicate name is never reached through this indexer.
		/// </summary>
		public XMLSqlParameter this[string keyword]
		{
			get
			{
				foreach(XMLSqlParameter parameter in List)
				{
					if (parameter.Name == keyword)
						return parameter;
				}
				return null;
			}
		}

		public int IndexOf(XMLSqlParameter value)
		{
			return (List.IndexOf(value));
		}

		/// <summary>
		/// Parameters require the parameter prefix @
		/// </summary>
		public SqlParameterCollection GetValuedParameters(Object parameterObject)
		{	
			// The statement and its parameters are shared by every request, so the user values are
			// set and read under one lock.
			lock (this)
			{
				// Runs before the branch. The null and DataRow paths copy a set Value into the new
				// parameter. The Hashtable path only skips its lookup for such entries, and the
				// reflection path never reads Value.
				SetFixedParametersValue();
			
				if (parameterObject == null)
					return GetSqlParameters();
				else if (parameterObject is Hashtable)
					return GetValuedParametersFromHashtable(parameterObject);
				else if (parameterObject is DataSet)
					return GetValuedParametersFromDataSet((DataSet)parameterObject);
				else if (parameterObject is DataRow)
					return GetValuedParametersFromDataRow((DataRow)parameterObject);
				else
					return GetValuedParametersFromClass(parameterObject);
			}
		}

		private SqlParameterCollection GetValuedParametersFromDataSet(DataSet data)
		{
			// Only row 0 of table 0 is used, so a DataSet with no tables or no rows throws here.
			return(GetValuedParametersFromDataRow(data.Tables[0].Rows[0]));
		}

		private SqlParameterCollection GetValuedParametersFromDataRow(DataRow row)
		{
			SqlCommand command = new SqlCommand();
			foreach(XMLSqlParameter parameter in this)
			{
				SqlParameter newparameter = new SqlParameter();
				newparameter.ParameterName = "@" + parameter.Name;
				
				// A size of 0, which a definition without a size attribute gives, leaves
				// SqlParameter's default size in place.
				if (parameter.Size > 0)
					newparameter.Size = parameter.Size;
				
				// A source column missing from the row's table leaves the value unset instead of
				// failing.
				if ((parameter.SourceProperty.Length > 0) && (row.Table.Columns.Contains(parameter.SourceProperty)))
					newparameter.Value = row[parameter.SourceProperty];	

				newparameter.Direction = parameter.Direction;

				// This comes after the row copy, so a value already on the definition, such as a
				// current-user one, overrides the column value.
				if (parameter.Value != null)
					newparameter.Value = parameter.Value;

				newparameter.SqlDbType = parameter.DbType;
				command.Parameters.Add(newparameter);
			}
			return command.Parameters;
		}

		private SqlParameterCollection GetValuedParametersFromHashtable(Object parameterObject)
		{
			PropertyInfo[] properties = parameterObject.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
			SqlCommand command = new SqlCommand();
			foreach(XMLSqlParameter parameter in this)
			{
				SqlParameter newparameter = new SqlParameter();	
				newparameter.ParameterName = "@" + parameter.Name;

				if (parameter.Size > 0)
					newparameter.Size = parameter.Size;

				newparameter.Direction = parameter.Direction;
				newparameter.SqlDbType = parameter.DbType;
				
				// Only definitions without a Value are looked up, keyed by SourceProperty rather
				// than by parameter name; an absent key leaves the value unset.
				if ((parameter.Value == null) && ((Hashtable)parameterObject).ContainsKey(parameter.SourceProperty))
					newparameter.Value = ((Hashtable)parameterObject)[parameter.SourceProperty];

				command.Parameters.Add(newparameter);
			}

			return command.Parameters;
		}

		private SqlParameterCollection GetValuedParametersFromClass(Object parameterObject)
		{
			SqlCommand command = new SqlCommand();
			foreach(XMLSqlParameter parameter in this)
			{
				SqlParameter newparameter = new SqlParameter();
				
				newparameter.ParameterName = "@" + parameter.Name;

				if (parameter.Size > 0)
					newparameter.Size = parameter.Size;

				newparameter.Direction = parameter.Direction;
				newparameter.SqlDbType = parameter.DbType;
				// Reads the property named by SourceProperty. If there is no such public property,
				// GetProperty returns null and this line throws.
				newparameter.Value = parameterObject.GetType().UnderlyingSystemType.GetProperty(parameter.SourceProperty).GetValue(parameterObject, null);

				command.Parameters.Add(newparameter);
			}

			return command.Parameters;
		}

		/// <summary>
		/// Fills user parameters from the signed-in web user. Each lookup has its own try, so a
		/// missing context or an identity that is not a UserIdentity clears only that one: the ids
		/// fall back to null (no value) and the full name to an empty string.
		/// </summary>
		private void SetFixedParametersValue()
		{
			try
			{
				if (Contains("CurrentUserId"))
					this["CurrentUserId"].Value = ((UserIdentity)HttpContext.Current.User.Identity).UserId;
			}
			catch
			{
				this["CurrentUserId"].Value = null;
			}

			try
			{
				if (Contains("MemberId"))
					this["MemberId"].Value = ((UserIdentity)HttpContext.Current.User.Identity).MemberId;
			}
			catch
			{
				this["MemberId"].Value = null;
			}

			try
			{
				if (Contains("CurrentUserFullName"))
					this["CurrentUserFullName"].Value = ((UserIdentity)HttpContext.Current.User.Identity).FullName;
			}
			catch
			{
				this["CurrentUserFullName"].Value = "";
			}
		}

		/// <summary>
		/// Builds parameters from the definitions alone. GetValuedParameters uses it for a null
		/// argument, and a direct call skips both the lock and the current-user refresh.
		/// </summary>
		public SqlParameterCollection GetSqlParameters()
		{
			SqlCommand command = new SqlCommand();
			foreach(XMLSqlParameter parameter in this)
			{
				SqlParameter newparameter = new SqlParameter();
				
				newparameter.ParameterName = "@" + parameter.Name;

				if (parameter.Size > 0)
					newparameter.Size = parameter.Size;

				// Only this path sets SourceColumn, which a data adapter uses to bind the
				// parameter to a DataTable column.
				newparameter.SourceColumn = parameter.SourceProperty;

				newparameter.Direction = parameter.Direction;
				newparameter.SqlDbType = parameter.DbType;
				
				if (parameter.Value != null)
					newparameter.Value = parameter.Value;

				command.Parameters.Add(newparameter);
			}

			return command.Parameters;
		}
	}
}

// Replaces the Data Access Application Block's SqlHelper (Microsoft.ApplicationBlocks.Data), which runs
// commands on SQL Server: this one runs them on PostgreSQL through Npgsql, with the members the code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Npgsql;
using NpgsqlTypes;

namespace Microsoft.ApplicationBlocks.Data
{
	/// <summary>
	/// Runs a command given in SQL Server terms on PostgreSQL.
	/// - Connection strings in SQL Server form are mapped: data source host[\instance][,port] ("(local)" and "."
	///   are 127.0.0.1, port 5432), initial catalog, user id, password; without a user id (integrated security)
	///   the role talrevan with password talrevan. Strings with Host= are Npgsql's own and pass unchanged.
	/// - Text commands keep their @name parameters (Npgsql takes them). A stored procedure is a function,
	///   called as select * from name(param => @param, ...): Input/InputOutput parameters with no value (null)
	///   are left out, as SqlClient leaves them, so the function's default applies. Out parameters come back as
	///   the columns of the function's one row; its refcursor columns are the result sets, in order.
	/// - Result columns get back the exact case of their names (PostgreSQL folds them to lower case) from the
	///   database's table columncase.
	/// - A database error reaches the caller as SqlClient's SqlException with the database's message.
	/// </summary>
	public sealed class SqlHelper
	{
		private static readonly Dictionary<string, Dictionary<string, string>> columnCases = new Dictionary<string, Dictionary<string, string>>();

		private SqlHelper()
		{
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return (int)Run(connectionString, commandType, commandText, commandParameters, delegate(NpgsqlCommand command, int affected)
			{
				return command == null ? affected : command.ExecuteNonQuery();
			});
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connectionString, commandType, commandText, commandParameters, delegate(NpgsqlCommand command, int affected)
			{
				return command == null ? null : command.ExecuteScalar();
			});
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			DataSet dataSet = new DataSet();
			FillDataset(connectionString, commandType, commandText, dataSet, null, commandParameters);
			return dataSet;
		}

		public static void FillDataset(string connectionString, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			Run(connectionString, commandType, commandText, commandParameters, delegate(NpgsqlCommand command, int affected)
			{
				if (command == null)
					return null;
				using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
				{
					for (int i = 0; tableNames != null && i < tableNames.Length; i++)
						adapter.TableMappings.Add("Table" + (i == 0 ? "" : i.ToString()), tableNames[i]);
					adapter.Fill(dataSet);
				}
				Dictionary<string, string> names = ColumnCase(command.Connection);
				foreach (DataTable table in dataSet.Tables)
					foreach (DataColumn column in table.Columns)
						if (names.ContainsKey(column.ColumnName) && !table.Columns.Cast<DataColumn>().Any(c => c.ColumnName == names[column.ColumnName]))
							column.ColumnName = names[column.ColumnName];
				return null;
			});
		}

		/// <summary>
		/// Writes the added, changed and deleted rows of the table with the commands of a data adapter, row by row:
		/// each parameter with a SourceColumn that the table has takes the row's value (the original one for a
		/// deleted row); the others keep their own value.
		/// </summary>
		public static void UpdateDataset(SqlCommand insertCommand, SqlCommand deleteCommand, SqlCommand updateCommand, DataSet dataSet, string tableName)
		{
			foreach (DataRow row in dataSet.Tables[tableName].Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
			{
				SqlCommand command = row.RowState == DataRowState.Added ? insertCommand : row.RowState == DataRowState.Deleted ? deleteCommand : updateCommand;
				if (command == null)
					continue;
				SqlParameter[] parameters = new SqlParameter[command.Parameters.Count];
				command.Parameters.CopyTo(parameters, 0);
				foreach (SqlParameter parameter in parameters)
					if (parameter.SourceColumn.Length > 0 && row.Table.Columns.Contains(parameter.SourceColumn))
						parameter.Value = row[parameter.SourceColumn, row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current];
				ExecuteNonQuery(command.Connection.ConnectionString, command.CommandType, command.CommandText, parameters);
			}
		}

		private delegate object Step(NpgsqlCommand command, int affected);

		private static object Run(string connectionString, CommandType commandType, string commandText, SqlParameter[] parameters, Step step)
		{
			try
			{
				return Execute(connectionString, commandType, commandText, parameters, step);
			}
			catch (PostgresException e)
			{
				throw DatabaseError.Exception(e.MessageText);
			}
		}

		/// <summary>
		/// SqlException has no public constructor: one with a message is made through its serialization
		/// contract, this object serializing as a SqlException with that message.
		/// </summary>
		[Serializable]
		private sealed class DatabaseError : ISerializable
		{
			private readonly string message;

			private DatabaseError(string message)
			{
				this.message = message;
			}

			public static SqlException Exception(string message)
			{
				BinaryFormatter formatter = new BinaryFormatter();
				using (MemoryStream stream = new MemoryStream())
				{
					formatter.Serialize(stream, new DatabaseError(message));
					stream.Position = 0;
					return (SqlException)formatter.Deserialize(stream);
				}
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				new Exception(message).GetObjectData(info, context);
				info.SetType(typeof(SqlException));
				info.AddValue("Errors", null);
			}
		}

		private static object Execute(string connectionString, CommandType commandType, string commandText, SqlParameter[] parameters, Step step)
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(ToNpgsql(connectionString)))
			{
				connection.Open();
				using (NpgsqlTransaction transaction = connection.BeginTransaction())
				{
					NpgsqlCommand command = new NpgsqlCommand(commandText, connection, transaction);
					List<string> arguments = new List<string>();
					foreach (SqlParameter parameter in parameters ?? new SqlParameter[0])
					{
						bool input = parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput;
						string name = parameter.ParameterName.TrimStart('@');
						if (commandType == CommandType.StoredProcedure && (!input || parameter.Value == null))
							continue;
						command.Parameters.Add(ToNpgsql(name, parameter.Value));
						arguments.Add(name + " => @" + name);
					}
					if (commandType != CommandType.StoredProcedure)
					{
						object result = step(command, 0);
						transaction.Commit();
						return result;
					}

					command.CommandText = "select * from " + commandText + "(" + string.Join(", ", arguments.ToArray()) + ")";
					string fetch = string.Empty;
					int affected;
					using (NpgsqlDataReader reader = command.ExecuteReader())
					{
						if (reader.Read())
						{
							for (int i = 0; i < reader.FieldCount; i++)
							{
								if (reader.GetDataTypeName(i) == "refcursor")
									fetch += "fetch all from \"" + reader.GetString(i).Replace("\"", "\"\"") + "\";";
								foreach (SqlParameter parameter in parameters)
									if (parameter.Direction != ParameterDirection.Input && string.Equals(parameter.ParameterName.TrimStart('@'), reader.GetName(i), StringComparison.OrdinalIgnoreCase))
										parameter.Value = reader.GetValue(i);
							}
						}
						reader.Close();
						affected = reader.RecordsAffected;
					}
					object value = step(fetch.Length > 0 ? new NpgsqlCommand(fetch, connection, transaction) : null, affected);
					transaction.Commit();
					return value;
				}
			}
		}

		/// <summary>
		/// A string or null goes as an untyped value that PostgreSQL reads as the type the statement needs
		/// (SQL Server converts such values the same way); an enum as its number; other values by their own type.
		/// </summary>
		private static NpgsqlParameter ToNpgsql(string name, object value)
		{
			if (value == null || value is DBNull || value is string)
				return new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = value ?? DBNull.Value };
			if (value is Enum)
				value = Convert.ToInt32(value);
			return new NpgsqlParameter(name, value);
		}

		private static string ToNpgsql(string connectionString)
		{
			DbConnectionStringBuilder given = new DbConnectionStringBuilder();
			given.ConnectionString = connectionString;
			if (given.ContainsKey("host"))
				return connectionString;

			NpgsqlConnectionStringBuilder result = new NpgsqlConnectionStringBuilder();
			string host = Value(given, "data source", "127.0.0.1").Split('\\')[0];
			string[] hostPort = host.Split(',');
			result.Host = hostPort[0] == "(local)" || hostPort[0] == "." || hostPort[0] == "localhost" ? "127.0.0.1" : hostPort[0];
			result.Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : 5432;
			result.Database = Value(given, "initial catalog", "CompanySearchEngine");
			result.Username = Value(given, "user id", "talrevan");
			result.Password = Value(given, "password", "talrevan");
			return result.ConnectionString;
		}

		private static string Value(DbConnectionStringBuilder builder, string key, string fallback)
		{
			object value;
			return builder.TryGetValue(key, out value) && value.ToString().Length > 0 ? value.ToString() : fallback;
		}

		/// <summary>
		/// The exact case of the column names, by their lower-case form, read once per connection string.
		/// </summary>
		private static Dictionary<string, string> ColumnCase(NpgsqlConnection connection)
		{
			lock (columnCases)
			{
				Dictionary<string, string> names;
				if (!columnCases.TryGetValue(connection.ConnectionString, out names))
				{
					names = new Dictionary<string, string>();
					using (NpgsqlCommand command = new NpgsqlCommand("select name from columncase", connection))
					using (NpgsqlDataReader reader = command.ExecuteReader())
						while (reader.Read())
							names[reader.GetString(0).ToLowerInvariant()] = reader.GetString(0);
					columnCases[connection.ConnectionString] = names;
				}
				return names;
			}
		}
	}
}

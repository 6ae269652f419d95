using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using Talrevan.Business;
using Talrevan.Utils;

namespace Talrevan.Server.Data.Sql
{
  public class SqlDataAccessLogicComponent: DataAccessLogicComponent
  {
    #region Private Enums
    private enum ActionOptions 
    {
      None = 0x00, 
      Read = 0x01, 
      Create = 0x02,
      Update = 0x04, 
      Delete = 0x08, 
      UnDelete  = 0x10
    }
    #endregion

    protected static string connectionString = string.Empty;

    private const string FallbackConnectionString = "packet size=4096;integrated security=SSPI;data source=(local)\\talrevan;persist security info=False;initial catalog=CompanySearchEngine;Pooling=true";

    protected SqlParameter CreateParameter( string name, object value)
    {
      return new SqlParameter(name,value);
    }

    #region Static Methods

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter and AutoSets the parameter name
    /// <example>CreateParameter("ClientId", SqlDbType.Int)</example>
    /// will produce a parameter called "@clientId" and it will be 
    /// mapped to an colum called ClientId
    /// </summary>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string sourceColumn, SqlDbType type, int size)
    {
      return CreateParameter(sourceColumn, type, size, false);
    }

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter and AutoSets the parameter name
    /// <example>CreateParameter("ClientId", SqlDbType.Int)</example>
    /// will produce a parameter called "@clientId" and it will be 
    /// mapped to an colum called ClientId
    /// </summary>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <param name="direction">The parameter's direction</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string sourceColumn, SqlDbType type, int size, ParameterDirection direction)
    {
      string name = "@" + sourceColumn.Substring(0, 1).ToLower() + sourceColumn.Substring(1, sourceColumn.Length - 1);
      return CreateParameter(name, sourceColumn, type, size, direction);
    }

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter and AutoSets the parameter name
    /// <example>CreateParameter("ClientId", SqlDbType.Int)</example>
    /// will produce a parameter called "@clientId" and it will be 
    /// mapped to an colum called ClientId
    /// </summary>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <param name="isNullable">Whether the column allows null values of the parameter</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string sourceColumn, SqlDbType type, int size, bool isNullable)
    {
      string name = "@" + sourceColumn.Substring(0, 1).ToLower() + sourceColumn.Substring(1, sourceColumn.Length - 1);
      return CreateParameter(name, sourceColumn, type, size, isNullable);
    }

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter
    /// </summary>
    /// <param name="name">the parameter's name</param>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string name, string sourceColumn, SqlDbType type, int size)
    {
      return CreateParameter(name, sourceColumn, type, size, false);
    }

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter
    /// </summary>
    /// <param name="name">the parameter's name</param>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <param name="direction">The parameter's direction</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string name, string sourceColumn, SqlDbType type,
      int size, ParameterDirection direction)
    {
      return new SqlParameter(name, type, size, direction, false, 0, 0,  sourceColumn, DataRowVersion.Default, null);
    }

    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter
    /// </summary>
    /// <param name="name">the parameter's name</param>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <param name="direction">The parameter's direction</param>
    /// <param name="isNullable">Whether the column allows null values of the parameter</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string name, string sourceColumn, SqlDbType type,
      int size, ParameterDirection direction, bool isNullable)
    {      
      return new SqlParameter(name, type, size, direction, isNullable, 0, 0,  sourceColumn, DataRowVersion.Default, null);
    }
    /// <summary>
    /// CreateParameter creates and initializes a SqlParameter
    /// </summary>
    /// <param name="name">the parameter's name</param>
    /// <param name="sourceColumn">Name of the column (in DataTable) to which this param is mapped to.</param>
    /// <param name="type">the parameter's type.</param>
    /// <param name="size">The parameter's size</param>
    /// <param name="isNullable">Whether the column allows null values of the parameter</param>
    /// <returns>SqlParameter</returns>
    protected SqlParameter CreateParameter(string name, string sourceColumn, SqlDbType type,
      int size, bool isNullable)
    {
      return new SqlParameter(name, type, size, ParameterDirection.Input, isNullable, 0, 0,  sourceColumn, DataRowVersion.Default, null);
    }
    /// <summary>
    /// Adds Table mapping to the adapter
    /// </summary>
    /// <param name="adapter"></param>
    /// <param name="mappings"></param>
    private void AddTableMappings(SqlDataAdapter adapter, string[] mappings) 
    {
      if (adapter == null)
        throw new ApplicationException("null Adapter");
      if (mappings != null) 
      {
        for(int i = 0; i < mappings.Length; i++) 
        {
          adapter.TableMappings.Add("Table" + (i == 0 ? "" : i.ToString()), mappings[i]);
        }
      }
    }
    /// <summary>
    /// Transforms an array of object to an array of SqlParamters
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    private SqlParameter[] TransformParameters(object[] parameters) 
    {
      SqlParameter[] sqlParams = null;
      if (parameters != null) 
      {
        sqlParams = new SqlParameter[parameters.Length];
        for(int i = 0; i < parameters.Length; i++)
        {
          sqlParams[i] = parameters[i] as SqlParameter;
        }
      }
      return sqlParams;
    }
    
    /// <summary>
    /// Prepares a newly created parameters array
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    private SqlParameter[] PrepareParameters(object[] parameters, int length) 
    {
      ArrayList newParams = new ArrayList();
      if (parameters != null) 
      {        
        for(int i = 0; i < length; i++)
        {
          SqlParameter sqlParam = parameters[i] as SqlParameter;          
          newParams.Add(new SqlParameter(sqlParam.ParameterName, sqlParam.SqlDbType, sqlParam.Size, sqlParam.Direction,
                        sqlParam.IsNullable, sqlParam.Precision, sqlParam.Scale, sqlParam.SourceColumn, sqlParam.SourceVersion, sqlParam.Value));
        }
      }      
      return newParams.ToArray(typeof(SqlParameter)) as SqlParameter[];
    }
    #endregion

    /// <summary>
    /// When getting, SqlDataAccessLogicComponent tries to determine the connection string from the application .config file.
    /// When setting it overrides the default connection string.
    /// </summary>
    protected override string ConnectionString
    {
      get
      {
        if (connectionString == string.Empty)
        {
          string key = "Talrevan.Server.Data.Sql.SqlDataAccessLogicComponent.ConnectionString";
          connectionString = ConfigurationSettings.AppSettings.Get(key);
        }
        return connectionString;
      }
      set
      {
        connectionString = value;
      }
    }


    /// <summary>
    /// Executes the statement and fills the table from the given command.
    /// The table name is set from the name of the select command object being executed. 
    /// The outut table is also returned.
    /// </summary>
    protected override DataSet ExecuteDataSet(DataSet target, string[] tableMappings, System.Data.CommandType commandType, string commandText, object[] parameters)     
    {
      try
      {
        if (target != null)
        {        
          SqlHelper.FillDataset(this.ConnectionString, commandType, commandText, target, tableMappings, TransformParameters(parameters));          
          return target;          
        }
        
        return SqlHelper.ExecuteDataset(this.ConnectionString, commandType, commandText, TransformParameters(parameters));

      }
      catch(Exception)
      {
        // Only a connection string missing from the .config file falls back to the local database;
        // any other failure reaches the caller.
        if (connectionString != null && connectionString.Length > 0)
          throw;
      }
      connectionString = FallbackConnectionString;
      return ExecuteDataSet(target, tableMappings, commandType, commandText, parameters); 
    }


    // Executes the specified command and returns the number of rows affected.
    protected override int ExecuteNonQuery(System.Data.CommandType commandType, string commandText, object[] parameters)     
    {
      return SqlHelper.ExecuteNonQuery(this.ConnectionString, commandType, commandText, TransformParameters(parameters));
    }

    // Executes the specified command and returns the an object representing the first column of the first row in the resultset.
    protected override object ExecuteScalar(System.Data.CommandType commandType, string commandText, object[] parameters)     
    {
      return SqlHelper.ExecuteScalar(this.ConnectionString, commandType, commandText, TransformParameters(parameters));
    }
    
    /// <summary>
    /// Creates a synchronisation context
    /// </summary>
    protected SynchronizationContext CreateContext(string name, DataSet target, CommandType commandType, 
                                                               object[] parameters, int keyCount, 
                                                               SynchronizationFlags flags) 
    {
      return CreateContext(name, target, commandType, parameters, keyCount, flags, 0, 1);
    }
    
    /// <summary>
    /// Creates a batch synchronisation context
    /// </summary>
    protected SynchronizationContext CreateContext(string name, DataSet target, CommandType commandType, 
                                                              object[] parameters, int keyCount, 
                                                              SynchronizationFlags flags,
                                                              int start, int count) 
    {
      object[] createParameters=null;
      object[] readParameters=null;
      object[] updateParameters=null;
      object[] deleteParameters=null;
      
      readParameters = PrepareParameters(parameters, keyCount);
      
      if ((flags & SynchronizationFlags.Create) != 0)
      {
        createParameters = PrepareParameters(parameters, parameters.Length);
      }
      if ((flags & SynchronizationFlags.Update) != 0)
      {
        updateParameters = PrepareParameters(parameters, parameters.Length);
      }
      if ((flags & SynchronizationFlags.Delete) != 0 ||
        (flags & SynchronizationFlags.UnDelete) != 0)
      {
        deleteParameters = PrepareParameters(parameters, parameters.Length);
      }
      

      return new SqlSynchronizationContext(name, target, commandType, 
                                            parameters, 
                                            flags, 
                                            keyCount, 
                                            start, 
                                            count,
                                            createParameters, 
                                            readParameters, 
                                            updateParameters, 
                                            deleteParameters);      
    }

    internal class SqlSynchronizationContext : SynchronizationContext
    {
      public SqlSynchronizationContext(string name, DataSet target, CommandType commandType,            
        object[] parameters, SynchronizationFlags flags, int keyCount, int start, int count,
        object[] createParameters, object[] readParameters, object[] updateParameters, object[] deleteParameters):
        base(name, target, commandType, parameters, flags, keyCount, start, count, createParameters, readParameters, updateParameters, deleteParameters)
      {
      }      
    }

    /// <summary>
    /// Executes a DataSet command.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="target"></param>
    /// <param name="commandType"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    protected DataSet ReadDataSet(string name, DataSet target, CommandType commandType, object[] parameters) 
    {
      return ExecuteDataSet(target, new string[1]{name}, commandType, "Synchronize_" + name, parameters);
    }


    protected override object SynchronizeDataSet(SynchronizationContext context)
    {
      if ((context.Flags & SynchronizationFlags.IgnoreRowState) != 0)
        return ExecuteDataSet(context);
      else
        return SaveDataSet(context);
    }
        
    private SqlCommand PrepareCommand(SqlConnection connection, string cmdText, CommandType cmdType, object[] parameters, int action) 
    {
      SqlCommand cmd = new SqlCommand(cmdText, connection);
      cmd.CommandType = cmdType;
      foreach (SqlParameter parameter in parameters)
        cmd.Parameters.Add(parameter);
      cmd.Parameters.Add("@action", action);         
      
      return cmd;
    }

    private DataSet SaveDataSet(SynchronizationContext context) 
    {
      using (SqlConnection conn = new SqlConnection(ConnectionString)) 
      {
        try 
        {
          using (SqlDataAdapter adapter = new SqlDataAdapter()) 
          {
            string cmdText = "Synchronize_" + context.Name;
            CommandType cmdType = context.CommandType;

            adapter.SelectCommand = PrepareCommand(conn, cmdText, cmdType, context.ReadParameters, Convert.ToInt32(ActionOptions.Read));
            if ((context.Flags & SynchronizationFlags.Create) != 0)
              adapter.InsertCommand = PrepareCommand(conn, cmdText, cmdType, context.CreateParameters, Convert.ToInt32(ActionOptions.Create));
            if ((context.Flags & SynchronizationFlags.Update) != 0)
              adapter.UpdateCommand = PrepareCommand(conn, cmdText, cmdType, context.UpdateParameters, Convert.ToInt32(ActionOptions.Update));
            if ((context.Flags & SynchronizationFlags.Delete) != 0)
              adapter.DeleteCommand = PrepareCommand(conn, cmdText, cmdType, context.DeleteParameters, Convert.ToInt32(ActionOptions.Delete));
            
            //Delete and UnDelete using same parameters
            if ((context.Flags & SynchronizationFlags.UnDelete) != 0)
              adapter.DeleteCommand = PrepareCommand(conn, cmdText, cmdType, context.DeleteParameters, Convert.ToInt32(ActionOptions.UnDelete));
            
            AddTableMappings(adapter, new string[1]{context.Target.Tables[0].TableName});
            
            SqlHelper.UpdateDataset(adapter.InsertCommand, adapter.DeleteCommand, adapter.UpdateCommand, context.Target, context.Target.Tables[0].TableName);
            context.Target.AcceptChanges();

            return context.Target;
          }
        }
        finally
        {
          if(conn.State == ConnectionState.Open)
            conn.Close();
        }
      }
    }

    private int ExecuteDataSet(SynchronizationContext context)
    {
      int result = 0;            
      
      ActionOptions act = ActionOptions.None;
      int start = context.Start;
      int end = start + (((context.Flags & SynchronizationFlags.Batch) != 0)? context.Count:1);

      object[] parameters = null;
      if ((context.Flags & SynchronizationFlags.Create) != 0)
      {
        act = ActionOptions.Create;
        parameters = context.CreateParameters;        
      }
      else if ((context.Flags & SynchronizationFlags.Update) != 0)
      {
        act = ActionOptions.Update;
        parameters = context.UpdateParameters;
      }
      else if ((context.Flags & SynchronizationFlags.Delete) != 0)
      {
        act = ActionOptions.Delete;
        parameters = context.DeleteParameters;
      }
      else if ((context.Flags & SynchronizationFlags.UnDelete) != 0)
      {
        act = ActionOptions.UnDelete;
        parameters = context.DeleteParameters;
      }

      for (int rowIndex = start; rowIndex < end; rowIndex++)
      {
        DataRow dataRow = context.Target.Tables[0].Rows[rowIndex];
        bool hasOuputParams = false;        
        object[] commandParameters = new object[parameters.Length + 1];
        for(int i = 0; i < parameters.Length; i++)
        {
          SqlParameter parameter = parameters[i] as SqlParameter;
          if ((parameter.Direction & ParameterDirection.Input) != 0 && (parameter.Direction & ParameterDirection.InputOutput) != 0  )
          {
            hasOuputParams = true;
            parameter.Value = dataRow[parameter.SourceColumn, parameter.SourceVersion];
          }
          commandParameters[i] = parameter;
        }
        commandParameters[parameters.Length] = CreateParameter("action", act);
        string cmdText = "Synchronize_" + context.Name;
        result = ExecuteNonQuery(context.CommandType, cmdText, commandParameters);
        
        if (hasOuputParams)
        {
          foreach(SqlParameter parameter in commandParameters)
            if ((parameter.Direction & ParameterDirection.Input) == 0)
              dataRow[parameter.SourceColumn] = parameter.Value;            
        }
      }
      return result;      
    }
  }
}

using System.Configuration;
using System.Diagnostics;
using Talrevan.Business;
using Talrevan.Utils;

namespace Talrevan.Server.Data
{
  /// <summary>
  /// The debugger steps over these members rather than into them.
  /// </summary>
  [DebuggerStepThrough]
  public abstract class DataAccessLogicComponent
  {
    /// <summary>
    /// When getting, DataAccessLogicComponent tries to determine the current connection string from the application .config file.
    /// </summary>
    protected virtual string ConnectionString
    {
      // The key uses the runtime type's full name, so each derived class reads its own
      // "<FullName>.ConnectionString" setting; a missing key yields null.
      get { return ConfigurationSettings.AppSettings.Get(this.GetType().FullName + ".ConnectionString"); }
      set {}
    }

    protected abstract object SynchronizeDataSet(SynchronizationContext context);
    
    protected abstract System.Data.DataSet ExecuteDataSet(System.Data.DataSet target, string[] tableMappings, System.Data.CommandType commandType, string commandText, object[] parameters);

    protected abstract int ExecuteNonQuery(System.Data.CommandType commandType, string commandText, object[] parameters);

    protected abstract object ExecuteScalar(System.Data.CommandType commandType, string commandText, object[] parameters);
    
    /// <summary>
    /// Create a new instance of a class derived from DataAccessLogicComponent. 
    /// </summary>
    /// <param name="type">The type to create.</param>
    /// <returns>The instance of the object created.</returns>
    public static IDataAccessLogicComponent Create(System.Type type)
    {
      CodingUtils.Ensure(type != null, "type cannot be null.");

      object instance = ObjectFactory.CreateInstance(type.ToString());
      CodingUtils.Require(instance != null, "Object Factory should return an instance");

      // The as-cast gives null for a type that does not implement the interface, which the next
      // check rejects.
      IDataAccessLogicComponent component =  instance as IDataAccessLogicComponent;
      CodingUtils.Require(component != null, "Requested instance should implement IDataAccessLogicComponent.");
                  
       return component;
    } 
  }

}

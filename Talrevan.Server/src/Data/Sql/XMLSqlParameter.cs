/*
 * Holds one parameter definition read from an XML element. Load keeps the name, type, direction
 * and sourceProperty attributes as raw strings, and it throws if any of these four is missing.
 * Size, DbType and Direction parse their string on every read, the two enums case-insensitively,
 * and turn any parse failure into an exception that names the parameter. Value is never loaded
 * from XML; it is set at run time.
 */
using System; 
using System.Xml;
using System.Data;

namespace Talrevan.Server.Data.Sql
{
  public class XMLSqlParameter
  {
    private string m_name =  string.Empty;
    private string m_sourceProperty =  string.Empty;
    private string m_keyName = string.Empty;
    private string m_size = "0";
    private string m_direction = string.Empty;
    private string m_type = string.Empty;
    private object m_value = null;
    

    public XMLSqlParameter()
    {
    }

    public string Name
    {
      get { return m_name; }
    }

    public string SourceProperty
    {
      get { return m_sourceProperty; }
    }

    public object Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    public int Size
    {
      get
      {
        try
        {
          return int.Parse(m_size);
        }
        catch
        {
          throw new Exception("Parameter " + m_name + " size invalid");
        }
      }
    }

    public SqlDbType DbType
    {
      get 
      {
        try
        {
          return (SqlDbType) Enum.Parse(typeof(SqlDbType), m_type, true);
        }
        catch
        {
          throw new Exception("Parameter " + m_name + " type invalid");
        }
      }
    }

    public ParameterDirection Direction
    {
      get 
      {
        try
        {
          return (ParameterDirection) Enum.Parse(typeof(ParameterDirection), m_direction, true);
        }
        catch
        {
          throw new Exception("Parameter " + m_name + " direction invalid");
        }
      }
    }

    public void Load(System.Xml.XmlNode node)
    {
      m_name = node.Attributes["name"].InnerText;
      m_type = node.Attributes["type"].InnerText;
      try
      {
        // A missing size attribute throws here and the error is swallowed, so m_size keeps "0" and
        // Size returns 0.
        m_size =  node.Attributes["size"].InnerText;
      }
      catch {}
      m_direction = node.Attributes["direction"].InnerText;
      m_sourceProperty = node.Attributes["sourceProperty"].InnerText;
    }
  }
}

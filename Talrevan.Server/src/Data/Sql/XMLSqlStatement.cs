/*
 * Holds one named SQL statement parsed from a Statement element: its id, command type, command
 * text and parameter definitions. Load reads the id attribute and takes the commandType attribute
 * and the text from the first Sql child. It then passes the first Parameters child to
 * LoadParameter, which builds one XMLSqlParameter per child node. CommandType parses its string on
 * every read, case-insensitively.
 */
using System; 

using System.Xml;
using System.Data;


namespace Talrevan.Server.Data.Sql
{
  public class XMLSqlStatement
  {
    private string m_commandText =  string.Empty;
    /// <summary>
    /// Stays null until Load runs.
    /// </summary>
    private XMLSqlParameterCollection m_parameters =  
      null;
    private string m_keyword =  string.Empty;
    private string m_commandType = string.Empty;

    public XMLSqlStatement()
    {
     
    }

    public string CommandText
    {
      get { return m_commandText;}
    }

    public string Keyword
    {
      get { return m_keyword;}
    }

    public System.Data.CommandType CommandType
    {
      get 
      {
        try
        {
          return (CommandType) Enum.Parse(typeof(CommandType), m_commandType, true);
        }
        catch
        {
          throw new Exception("Invalid commandType!");
        }
      }
    }

    public XMLSqlParameterCollection Parameters
    {
      get 
      {	
        return m_parameters;
      }
    }

    public void Load(XmlNode node)
    {
      m_keyword = node.Attributes["id"].InnerText;
      m_commandType = 
        ((XmlElement) node).GetElementsByTagName("Sql")[0].Attributes["commandType"].InnerText;
      
        // Trims the text and strips CRLF pairs; lone newline characters are kept.
        m_commandText = ((XmlElement) node).GetElementsByTagName("Sql")[0].InnerText.Trim().Replace("\r\n", "");
      
	
			// A Statement without a Parameters element yields null here, and LoadParameter then
			// throws on ChildNodes.
			XmlNode parametersNode = ((XmlElement) node).GetElementsByTagName("Parameters")[0];
      LoadParameter(parametersNode);
    }

    private void LoadParameter(XmlNode parametersNode)
    {
      m_parameters = new XMLSqlParameterCollection();
      foreach(XmlNode param in parametersNode.ChildNodes)
      {
        XMLSqlParameter p = new XMLSqlParameter();
        
        p.Load(param);
        m_parameters.Add(p);
      }
    }
  }
}

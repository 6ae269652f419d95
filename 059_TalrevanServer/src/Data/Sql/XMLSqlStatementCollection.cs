using System.Collections.Specialized;


namespace Talrevan.Server.Data.Sql
{
  public class XMLSqlStatementCollection:NameObjectCollectionBase
  {
    public XMLSqlStatementCollection()
    {
    }

    public XMLSqlStatement this[string key]
    {
      set { BaseSet(key, value); }
      get { return (XMLSqlStatement)BaseGet(key); }
    }

    public void Add(XMLSqlStatement toAdd)
    {
      BaseAdd(toAdd.Keyword, toAdd);
    }

    public bool Contains(string key)
    {
      return BaseGet(key) != null;
    }
  }
}

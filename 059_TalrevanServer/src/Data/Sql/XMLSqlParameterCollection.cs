using System.Collections;

namespace Talrevan.Server.Data.Sql
{
  public class XMLSqlParameterCollection:IEnumerable
  {
    #region members
    private ArrayList xmlSqlParameters=
      new ArrayList();
    #endregion //members

    #region constructors
    public XMLSqlParameterCollection()
    {
    }
    #endregion //constructors

    #region methods
    public void Add(XMLSqlParameter parameter)
    {
      xmlSqlParameters.Add(parameter);
    }
    #endregion //methods

    #region properties

    public int Count
    {
      get { return xmlSqlParameters.Count; }
    }

    #endregion // properties

    #region IEnumerable Members
    public IEnumerator GetEnumerator()
    {
      return xmlSqlParameters.GetEnumerator();
    }
    #endregion
  }
}

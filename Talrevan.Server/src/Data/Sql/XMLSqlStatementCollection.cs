/*
 * Typed list of XMLSqlStatement objects with lookup by keyword. Keyword lookups scan the list in
 * order and compare case-sensitively, so when keywords repeat only the first is found. The string
 * indexer returns null when nothing matches.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Collections;
using Microsoft.ApplicationBlocks.Data;

namespace Talrevan.Server.Data.Sql
{
	public class XMLSqlStatementCollection : System.Collections.CollectionBase
	{
		public XMLSqlStatementCollection()
		{
		}

		public XMLSqlStatement Add(XMLSqlStatement value)
		{
			List.Add(value);
			return (value);
		}

		public void AddRange(XMLSqlStatement[] values)
		{
			foreach(XMLSqlStatement statement in values)
				Add(statement);
		}

		public void Remove(XMLSqlStatement value)
		{
			List.Remove(value);
		}

		public void Insert(int index, XMLSqlStatement value)
		{
			List.Insert(index, value);
		}

		public bool Contains(XMLSqlStatement value)
		{
			return (List.Contains(value));
		}

		public bool Contains(string value)
		{
			foreach(XMLSqlStatement statement in List)
			{
				if (statement.Keyword.Equals(value))
					return true;
			}
			return false;
		}

		public XMLSqlStatement this[int index]{
			get {return List[index] as XMLSqlStatement;}
		}

		public XMLSqlStatement this[string keyword]
		{
			set
			{
				// The setter replaces the first statement with that keyword, or appends when there
				// is none, because IndexOf(null) gives -1 and selects the append.
				int index = IndexOf(this[keyword]);
				if (index >= 0)
					List[index] = value;
				else
					Add(value);
			}
			get
			{
				foreach(XMLSqlStatement statement in List)
				{
					if (statement.Keyword == keyword)
						return statement;
				}
				return null;
			}
		}

		public int IndexOf(XMLSqlStatement value)
		{
			return (List.IndexOf(value));
		}
	}
}

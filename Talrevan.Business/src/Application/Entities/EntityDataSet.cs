using System;
using System.Collections;
using System.Data;

namespace Talrevan.Business.Application.Entities
{
	/// <summary>
	/// Base of the typed data sets: each declares its tables from a column list.
	/// </summary>
	[Serializable]
	public abstract class EntityDataSet : DataSet
	{
		protected EntityDataSet(string name, params DataTable[] tables) : base(name)
		{
			foreach (DataTable table in tables)
				this.Tables.Add(table);
		}

		/// <summary>
		/// Adds columns from a list such as "CompanyId:Guid FullName CreationTime:DateTime"
		/// (type omitted = string).
		/// </summary>
		public static DataTable AddColumns(DataTable table, string columns)
		{
			foreach (string column in columns.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = column.Split(':');
				table.Columns.Add(parts[0], parts.Length == 1 ? typeof(string) : ColumnType(parts[1]));
			}
			return table;
		}

		private static Type ColumnType(string name)
		{
			switch (name)
			{
				case "Guid": return typeof(Guid);
				case "DateTime": return typeof(DateTime);
				case "int": return typeof(int);
				case "bool": return typeof(bool);
				default: throw new ArgumentException(name);
			}
		}
	}

	/// <summary>
	/// A table with rows of type TRow.
	/// </summary>
	[Serializable]
	public class EntityTable<TRow> : DataTable, IEnumerable where TRow : DataRow
	{
		private readonly Func<DataRowBuilder, TRow> createRow;

		protected EntityTable(string name, string columns, Func<DataRowBuilder, TRow> createRow) : base(name)
		{
			this.createRow = createRow;
			EntityDataSet.AddColumns(this, columns);
		}

		public TRow this[int index]
		{
			get { return (TRow)this.Rows[index]; }
		}

		public int Count
		{
			get { return this.Rows.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return this.Rows.GetEnumerator();
		}

		protected override Type GetRowType()
		{
			return typeof(TRow);
		}

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return this.createRow(builder);
		}
	}

	/// <summary>
	/// Typed access to columns; a null string column reads as null.
	/// </summary>
	public class EntityRow : DataRow
	{
		protected internal EntityRow(DataRowBuilder builder) : base(builder)
		{
		}

		protected string GetString(string column)
		{
			return this[column] as string;
		}
	}
}

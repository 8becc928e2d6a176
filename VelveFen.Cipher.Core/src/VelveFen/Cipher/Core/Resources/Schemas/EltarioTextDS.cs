using System;
using System.Collections;
using System.Data;

namespace VelveFen.Cipher.Core.Resources.Schemas
{
	/// <summary>
	/// Typed DataSet of the EltarioText XML resources: one row per text, keyed by TextName. A row
	/// with a PropertyName sets that property of the control named ControlName ("" for the form
	/// or control itself).
	/// </summary>
	public class EltarioTextDS : DataSet
	{
		private EltarioTextDataTable tableEltarioText;

		public EltarioTextDS ()
		{
			this.DataSetName = "EltarioTextDS";
			this.tableEltarioText = new EltarioTextDataTable ();
			this.Tables.Add (this.tableEltarioText);
		}

		public EltarioTextDataTable EltarioText {
			get {
				return this.tableEltarioText;
			}
		}

		public class EltarioTextDataTable : DataTable, IEnumerable
		{
			internal DataColumn TextNameColumn;
			internal DataColumn ControlNameColumn;
			internal DataColumn PropertyNameColumn;
			internal DataColumn EltarioTextColumn;
			internal DataColumn TextColumn;

			public EltarioTextDataTable () : base ("EltarioText")
			{
				this.TextNameColumn = this.Columns.Add ("TextName", typeof (string));
				this.ControlNameColumn = this.Columns.Add ("ControlName", typeof (string));
				this.PropertyNameColumn = this.Columns.Add ("PropertyName", typeof (string));
				this.EltarioTextColumn = this.Columns.Add ("EltarioText", typeof (string));
				this.TextColumn = this.Columns.Add ("Text", typeof (string));
				// TextName is the key, so adding a second row with the same name throws a
				// ConstraintException.
				this.PrimaryKey = new DataColumn[] { this.TextNameColumn };
			}

			public EltarioTextRow this [int index] {
				get {
					return (EltarioTextRow)this.Rows [index];
				}
			}

			/// <summary>
			/// Enumerates plain DataRow references, which are EltarioTextRow instances through
			/// NewRowFromBuilder.
			/// </summary>
			public IEnumerator GetEnumerator ()
			{
				return this.Rows.GetEnumerator ();
			}

			/// <summary>
			/// Overridden so Clone and Copy produce this typed table rather than a plain DataTable.
			/// </summary>
			protected override DataTable CreateInstance ()
			{
				return new EltarioTextDataTable ();
			}

			protected override DataRow NewRowFromBuilder (DataRowBuilder builder)
			{
				// NewRow and loading go through here, which makes the cast in the indexer always
				// hold.
				return new EltarioTextRow (builder);
			}

			protected override Type GetRowType ()
			{
				return typeof (EltarioTextRow);
			}
		}

		public class EltarioTextRow : DataRow
		{
			private EltarioTextDataTable tableEltarioText;

			internal EltarioTextRow (DataRowBuilder rb) : base (rb)
			{
				// Keeps the typed table so the properties can reach its column fields.
				this.tableEltarioText = (EltarioTextDataTable)this.Table;
			}

			public string ControlName {
				get {
					// as string gives null for a DBNull cell instead of throwing.
					return this [this.tableEltarioText.ControlNameColumn] as string;
				}
			}

			public string PropertyName {
				get {
					return this [this.tableEltarioText.PropertyNameColumn] as string;
				}
			}

			public string EltarioText {
				get {
					return this [this.tableEltarioText.EltarioTextColumn] as string;
				}
			}

			public string Text {
				get {
					return this [this.tableEltarioText.TextColumn] as string;
				}
				set {
					// Setting null stores null, not DBNull.
					this [this.tableEltarioText.TextColumn] = value;
				}
			}
		}
	}
}

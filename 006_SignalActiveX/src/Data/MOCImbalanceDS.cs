/*
 * Builds a typed ADO.NET DataSet with two tables of imbalance messages: one is keyed by message ID
 * and the other by symbol. Each table's constructor adds its key column, then calls the shared
 * AddCommonColumns for the grid columns, then sets the primary key so that the FindBy methods can
 * use Rows.Find. NewRowFromBuilder makes each table create its own row class. Both row classes get
 * typed accessors from ImbalanceRowBase that cast the stored object to the column's type. Only the
 * symbol-keyed table carries the Ratio column.
 */
using System;
using System.Data;

namespace SignalActiveX.Data
{
    /// <summary>
    /// The MOC imbalance data set: ImbalanceDT keeps every imbalance message by its ID (the "drip"
    /// grid), LatestImbalanceDT the latest one of each symbol (the buy and sell grids). Column
    /// names are those the grids show; the row properties follow them ("Net Imbalance" is
    /// Net_Imbalance, "% by ADV" is ___by_ADV, "$ Value" is ___Value).
    /// </summary>
    public class MOCImbalanceDS : DataSet
    {
        /// <summary>
        /// Both tables are created and added to Tables here, and the properties are set nowhere
        /// else, so callers always get the table objects that the set holds.
        /// </summary>
        public MOCImbalanceDS()
        {
            DataSetName = "MOCImbalanceDS";
            ImbalanceDT = new ImbalanceDTDataTable();
            LatestImbalanceDT = new LatestImbalanceDTDataTable();
            Tables.Add(ImbalanceDT);
            Tables.Add(LatestImbalanceDT);
        }

        public ImbalanceDTDataTable ImbalanceDT { get; private set; }
        public LatestImbalanceDTDataTable LatestImbalanceDT { get; private set; }

        /// <summary>Adds the columns that both tables share, in grid order after the key.</summary>
        private static void AddCommonColumns(DataTable table, bool withRatio)
        {
            // The columns are added in the order the grid shows them after the key: Time, Side,
            // Net Imbalance, Paired, the optional Ratio, % by ADV and $ Value.
            table.Columns.Add("Time", typeof(TimeSpan));
            table.Columns.Add("Side", typeof(string));
            table.Columns.Add("Net Imbalance", typeof(long));
            table.Columns.Add("Paired", typeof(long));
            // Only LatestImbalanceDT passes true, so an ImbalanceDT row has no Ratio column.
            if (withRatio)
                table.Columns.Add("Ratio", typeof(float));
            table.Columns.Add("% by ADV", typeof(double));
            table.Columns.Add("$ Value", typeof(double));
        }

        public class ImbalanceDTDataTable : TypedTableBase<ImbalanceDTRow>
        {
            public ImbalanceDTDataTable()
            {
                TableName = "ImbalanceDT";
                // ID becomes the primary key, so Rows.Add throws a ConstraintException for an ID
                // already present, and FindByID returns null for an unknown ID.
                DataColumn id = Columns.Add("ID", typeof(string));
                Columns.Add("Symbol", typeof(string));
                AddCommonColumns(this, false);
                PrimaryKey = new[] { id };
            }

            public ImbalanceDTRow FindByID(string id) { return (ImbalanceDTRow)Rows.Find(id); }
            /// <summary>
            /// NewRow makes a detached row through NewRowFromBuilder, and that row joins the table
            /// only when AddImbalanceDTRow is called.
            /// </summary>
            public ImbalanceDTRow NewImbalanceDTRow() { return (ImbalanceDTRow)NewRow(); }
            public void AddImbalanceDTRow(ImbalanceDTRow row) { Rows.Add(row); }

            /// <summary>
            /// DataTable.NewRow calls this override, and that is how every row of the table becomes
            /// an ImbalanceDTRow, which lets the casts in FindByID and NewImbalanceDTRow hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ImbalanceDTRow(builder); }
            protected override Type GetRowType() { return typeof(ImbalanceDTRow); }
            /// <summary>
            /// DataTable.Clone and Copy call this to get a new table of the same typed class, so
            /// the columns and the key are built again by the constructor.
            /// </summary>
            protected override DataTable CreateInstance() { return new ImbalanceDTDataTable(); }
        }

        public class LatestImbalanceDTDataTable : TypedTableBase<LatestImbalanceDTRow>
        {
            public LatestImbalanceDTDataTable()
            {
                TableName = "LatestImbalanceDT";
                // With Symbol as the key, the table holds at most one row per symbol, and adding a
                // second row for the same symbol throws.
                DataColumn symbol = Columns.Add("Symbol", typeof(string));
                AddCommonColumns(this, true);
                PrimaryKey = new[] { symbol };
            }

            public LatestImbalanceDTRow FindBySymbol(string symbol) { return (LatestImbalanceDTRow)Rows.Find(symbol); }
            public LatestImbalanceDTRow NewLatestImbalanceDTRow() { return (LatestImbalanceDTRow)NewRow(); }
            public void AddLatestImbalanceDTRow(LatestImbalanceDTRow row) { Rows.Add(row); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LatestImbalanceDTRow(builder); }
            protected override Type GetRowType() { return typeof(LatestImbalanceDTRow); }
            protected override DataTable CreateInstance() { return new LatestImbalanceDTDataTable(); }
        }

        /// <summary>The columns of both row kinds.</summary>
        public abstract class ImbalanceRowBase : DataRow
        {
            protected ImbalanceRowBase(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Each getter unboxes the stored value, so reading a column that holds DBNull throws
            /// InvalidCastException; a fresh row from NewRow has DBNull in every column that has no
            /// default.
            /// </summary>
            public string Symbol { get { return (string)this["Symbol"]; } set { this["Symbol"] = value; } }
            public TimeSpan Time { get { return (TimeSpan)this["Time"]; } set { this["Time"] = value; } }
            public string Side { get { return (string)this["Side"]; } set { this["Side"] = value; } }
            /// <summary>
            /// The indexer keys are the grid header texts, spaces and symbols included; renaming a
            /// column in AddCommonColumns means renaming it in these accessors too.
            /// </summary>
            public long Net_Imbalance { get { return (long)this["Net Imbalance"]; } set { this["Net Imbalance"] = value; } }
            public long Paired { get { return (long)this["Paired"]; } set { this["Paired"] = value; } }
            public double ___by_ADV { get { return (double)this["% by ADV"]; } set { this["% by ADV"] = value; } }
            public double ___Value { get { return (double)this["$ Value"]; } set { this["$ Value"] = value; } }
        }

        public class ImbalanceDTRow : ImbalanceRowBase
        {
            internal ImbalanceDTRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// ID exists only in ImbalanceDT, so only rows of that table can use this accessor.
            /// </summary>
            public string ID { get { return (string)this["ID"]; } set { this["ID"] = value; } }
        }

        public class LatestImbalanceDTRow : ImbalanceRowBase
        {
            internal LatestImbalanceDTRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Ratio is stored as a float, and only rows of LatestImbalanceDT have the column.
            /// </summary>
            public float Ratio { get { return (float)this["Ratio"]; } set { this["Ratio"] = value; } }
        }
    }
}

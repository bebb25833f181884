/*
 * Builds a typed DataSet in code: one table of seven string columns keyed by Key. The table
 * overrides GetRowType and NewRowFromBuilder, so every row it makes, through NewRow or
 * AddDataTable1Row, is a DataTable1Row. That row's properties read and write the columns by name,
 * and FindByKey and the table's enumerator hand those rows back.
 */
using System;
using System.Collections;
using System.Data;

namespace SELLELOR.Applications.MainDialog
{
    /// <summary>
    /// The device list the grids of the main window, the setup wizard and Import/Export are bound
    /// to: one table, DataTable1, with a row a device, keyed by its MAC address (Key).
    /// </summary>
    public class DataSet1 : DataSet
    {
        private DataTable1DataTable tableDataTable1;

        public DataSet1()
        {
            tableDataTable1 = new DataTable1DataTable();
            Tables.Add(tableDataTable1);
        }

        public DataTable1DataTable DataTable1
        {
            get { return tableDataTable1; }
        }

        public class DataTable1DataTable : DataTable, IEnumerable
        {
            public DataTable1DataTable()
                : base("DataTable1")
            {
                // AddDataTable1Row's ItemArray relies on this column order: its seven arguments
                // fill these columns position by position.
                foreach (string name in new string[] { "DisplayName", "IpAddress", "Hostname", "Key", "SerialNumber", "SupportType", "BaseModelName" })
                    Columns.Add(name, typeof(string));
                // Making Key the primary key makes it unique and non-null. Adding a row, or
                // changing a row's Key, to a value another row already has throws
                // ConstraintException, and a null Key throws as well.
                PrimaryKey = new DataColumn[] { Columns["Key"] };
            }

            public DataTable1Row AddDataTable1Row(string DisplayName, string IpAddress, string Hostname, string Key, string SerialNumber, string SupportType, string BaseModelName)
            {
                DataTable1Row row = (DataTable1Row)NewRow();
                row.ItemArray = new object[] { DisplayName, IpAddress, Hostname, Key, SerialNumber, SupportType, BaseModelName };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Uses the primary key index and gives null when no row has that Key.
            /// </summary>
            public DataTable1Row FindByKey(string Key)
            {
                return (DataTable1Row)Rows.Find(Key);
            }

            /// <summary>
            /// DataTable itself is not enumerable; this lets foreach run straight over the table,
            /// yielding DataTable1Row objects typed as object.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(DataTable1Row);
            }

            /// <summary>
            /// Without this override NewRow would build a plain DataRow, and the cast in
            /// AddDataTable1Row would throw.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataTable1Row(builder);
            }
        }

        /// <summary>
        /// A device row; a column holding no value reads as null.
        /// </summary>
        public class DataTable1Row : DataRow
        {
            internal DataTable1Row(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string DisplayName
            {
                get { return this["DisplayName"] as string; }
                set { this["DisplayName"] = value; }
            }

            public string IpAddress
            {
                get { return this["IpAddress"] as string; }
                set { this["IpAddress"] = value; }
            }

            public string Hostname
            {
                get { return this["Hostname"] as string; }
                set { this["Hostname"] = value; }
            }

            public string Key
            {
                get { return this["Key"] as string; }
                set { this["Key"] = value; }
            }

            public string SerialNumber
            {
                get { return this["SerialNumber"] as string; }
                set { this["SerialNumber"] = value; }
            }

            public string SupportType
            {
                get { return this["SupportType"] as string; }
                set { this["SupportType"] = value; }
            }

            public string BaseModelName
            {
                get { return this["BaseModelName"] as string; }
                set { this["BaseModelName"] = value; }
            }
        }
    }
}

// Stand-in for the Windows-only OLE DB providers Microsoft.ACE.OLEDB.12.0 and
// Microsoft.Jet.OLEDB.4.0, which the Excel loaders reach through System.Data.OleDb. It reads the
// workbook named by Data Source='...' with ExcelDataReader and answers only the two queries that
// the loaders send: "select F1,F2,F3,F4 from [Sheet$]" and "select count(Fn) from [Sheet$]", as
// with HDR=NO (column n of the sheet is Fn, an empty cell is DBNull). Built only off Windows.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly string data_source;

        public OleDbConnection(string connectionString)
        {
            data_source = Regex.Match(connectionString, "Data Source='([^']*)'").Groups[1].Value;
        }

        public void Open()
        {
            if (!File.Exists(data_source))
            {
                throw new FileNotFoundException("Workbook not found: " + data_source, data_source);
            }
        }

        /// <summary>
        /// A row per sheet, in workbook order; TABLE_NAME is the sheet's name followed by "$".
        /// </summary>
        public DataTable GetSchema(string collectionName)
        {
            DataTable tables = new DataTable(collectionName);
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
            {
                tables.Columns.Add(column);
            }
            foreach (KeyValuePair<string, List<object[]>> sheet in read_sheets(data_source))
            {
                tables.Rows.Add(null, null, sheet.Key + "$", "TABLE");
            }
            return tables;
        }

        public void Close()
        {
        }

        /// <summary>
        /// Every sheet of the workbook with its rows of cell values (double for numbers, string for
        /// text, null for an empty cell).
        /// </summary>
        internal static List<KeyValuePair<string, List<object[]>>> read_sheets(string path)
        {
            List<KeyValuePair<string, List<object[]>>> sheets = new List<KeyValuePair<string, List<object[]>>>();
            using (FileStream stream = File.OpenRead(path))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    sheets.Add(new KeyValuePair<string, List<object[]>>(reader.Name, rows));
                } while (reader.NextResult());
            }
            return sheets;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly string select_command_text;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            select_command_text = selectCommandText;
            connection = new OleDbConnection(selectConnectionString);
        }

        public int Fill(DataSet dataSet)
        {
            Match query = Regex.Match(select_command_text, @"^\s*select\s+(.+?)\s+from\s+\[(.*)\$\]\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                throw new NotSupportedException("Query not supported: " + select_command_text);
            }
            List<object[]> rows = OleDbConnection.read_sheets(connection.data_source).Find(s => s.Key == query.Groups[2].Value).Value;
            if (rows == null)
            {
                throw new ArgumentException("No sheet named " + query.Groups[2].Value);
            }

            DataTable table = new DataTable();
            Match count = Regex.Match(query.Groups[1].Value, @"^count\(\s*F(\d+)\s*\)$", RegexOptions.IgnoreCase);
            if (count.Success)
            {
                int column = int.Parse(count.Groups[1].Value) - 1;
                table.Columns.Add("Expr1000", typeof(int));
                table.Rows.Add(rows.FindAll(row => cell(row, column) != DBNull.Value).Count);
            }
            else
            {
                string[] fields = query.Groups[1].Value.Split(',');
                foreach (string field in fields)
                {
                    table.Columns.Add(field.Trim(), typeof(object));
                }
                foreach (object[] row in rows)
                {
                    object[] values = new object[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        values[i] = cell(row, int.Parse(fields[i].Trim().Substring(1)) - 1);
                    }
                    table.Rows.Add(values);
                }
            }
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        private static object cell(object[] row, int column)
        {
            return (column < row.Length && row[column] != null) ? row[column] : DBNull.Value;
        }
    }
}

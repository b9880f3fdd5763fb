// Stand-in for the Microsoft ACE OLE DB provider (Microsoft.ACE.OLEDB.12.0), a Windows component,
// and for the System.Data.OleDb classes that reach it, which Mono does not implement. It is compiled
// into the programs, where these types win over Mono's (warning CS0436), and has only the members
// they call. Workbooks (.xlsx) are read with ClosedXML; each sheet is listed as "name$" and each
// workbook-level defined name as itself. SELECT * FROM [name] reads the range with its first row as
// the column names (HDR=YES); each column's type is the most common one (Double, DateTime, Boolean,
// else String) among the first TypeGuessRows rows, and a value of another type reads as DBNull.
// As the provider's installer does, it creates the Excel engine key with TypeGuessRows 8 when it is
// missing; Mono's registry value names are case-sensitive, so the value is named the way the
// uploader's settings screen writes it. Keys are never closed: under Mono, closing one handle of a
// key breaks the program's other handles of it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using Microsoft.Win32;

namespace System.Data.OleDb
{
    internal static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    internal class OleDbEnumerator
    {
        internal const string ACE_PROVIDER = "Microsoft.ACE.OLEDB.12.0";
        private const string EXCEL_ENGINE_KEY = @"SOFTWARE\Microsoft\Office\12.0\Access Connectivity Engine\Engines\Excel";
        internal const string TYPE_GUESS_ROWS = "typeguessrows";

        public DataTable GetElements()
        {
            EngineKey();
            DataTable table = new DataTable("OleDbEnumerator");
            table.Columns.Add("SOURCES_NAME", typeof(string));
            table.Columns.Add("SOURCES_DESCRIPTION", typeof(string));
            table.Rows.Add(ACE_PROVIDER, "Microsoft Office 12.0 Access Database Engine OLE DB Provider");
            return table;
        }

        internal static RegistryKey EngineKey()
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(EXCEL_ENGINE_KEY);
            if (!key.GetValueNames().Any(n => n.Equals(TYPE_GUESS_ROWS, StringComparison.OrdinalIgnoreCase)))
            {
                key.SetValue(TYPE_GUESS_ROWS, 8, RegistryValueKind.DWord);
            }
            return key;
        }

        internal static int TypeGuessRows()
        {
            RegistryKey key = EngineKey();
            string name = key.GetValueNames().First(n => n.Equals(TYPE_GUESS_ROWS, StringComparison.OrdinalIgnoreCase));
            return Convert.ToInt32(key.GetValue(name));
        }
    }

    internal class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        internal XLWorkbook Workbook;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string provider = (string)builder["Provider"];
            if (!OleDbEnumerator.ACE_PROVIDER.Equals(provider, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The '" + provider + "' provider is not registered on the local machine.");
            }
            // The workbook is read from a stream, so a copy without the .xlsx extension opens too.
            using (FileStream stream = File.OpenRead((string)builder["Data Source"]))
            {
                Workbook = new XLWorkbook(stream);
            }
        }

        public void Close()
        {
            if (Workbook != null)
            {
                Workbook.Dispose();
                Workbook = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable table = new DataTable("Tables");
            table.Columns.Add("TABLE_NAME", typeof(string));
            table.Columns.Add("TABLE_TYPE", typeof(string));
            List<string> names = Workbook.Worksheets.Select(ws => ws.Name.Contains(" ") ? "'" + ws.Name + "$'" : ws.Name + "$")
                .Concat(Workbook.NamedRanges.Select(n => n.Name)).ToList();
            names.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string name in names)
            {
                table.Rows.Add(name, "TABLE");
            }
            return table;
        }

        internal IXLRange FindRange(string name)
        {
            string sheetName = name.Trim('\'');
            if (sheetName.EndsWith("$"))
            {
                IXLWorksheet sheet;
                if (Workbook.TryGetWorksheet(sheetName.Substring(0, sheetName.Length - 1), out sheet))
                {
                    return sheet.RangeUsed();
                }
            }
            else if (Workbook.NamedRanges.Contains(name))
            {
                return Workbook.NamedRanges.NamedRange(name).Ranges.First();
            }
            throw new InvalidOperationException("The Microsoft Access database engine could not find the object '" + name + "'.");
        }
    }

    internal class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
    }

    internal class OleDbDataAdapter
    {
        private static readonly Regex SELECT_ALL = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+\[((?:[^\]]|\]\])*)\]\s*$", RegexOptions.IgnoreCase);
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command)
        {
            this.command = command;
        }

        public int Fill(DataTable dataTable)
        {
            Match match = SELECT_ALL.Match(command.CommandText);
            if (!match.Success)
            {
                throw new InvalidOperationException("Syntax error in query: " + command.CommandText);
            }
            IXLRange range = command.Connection.FindRange(match.Groups[1].Value.Replace("]]", "]"));
            List<IXLRangeRow> rows = range == null ? new List<IXLRangeRow>() : range.Rows().ToList();
            if (rows.Count == 0)
            {
                return 0;
            }
            List<IXLRangeRow> dataRows = rows.Skip(1).ToList();
            int guessRows = OleDbEnumerator.TypeGuessRows();
            List<IXLRangeRow> sample = guessRows == 0 ? dataRows : dataRows.Take(guessRows).ToList();
            int columnCount = range.ColumnCount();
            for (int i = 1; i <= columnCount; i++)
            {
                string header = rows[0].Cell(i).IsEmpty() ? "" : Convert.ToString(rows[0].Cell(i).Value, CultureInfo.InvariantCulture);
                if (header.Length == 0 || dataTable.Columns.Contains(header))
                {
                    header = "F" + i;
                }
                dataTable.Columns.Add(header, GuessType(sample.Select(r => r.Cell(i))));
            }
            foreach (IXLRangeRow row in dataRows)
            {
                object[] values = new object[columnCount];
                for (int i = 1; i <= columnCount; i++)
                {
                    values[i - 1] = ReadValue(row.Cell(i), dataTable.Columns[i - 1].DataType);
                }
                dataTable.Rows.Add(values);
            }
            return dataRows.Count;
        }

        private static Type CellType(IXLCell cell)
        {
            switch (cell.DataType)
            {
                case XLDataType.Number:
                    return typeof(double);
                case XLDataType.DateTime:
                    return typeof(DateTime);
                case XLDataType.Boolean:
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// The most common type among the non-empty cells; a tie goes to the first of Double,
        /// DateTime, Boolean and String, and a column without values is String.
        /// </summary>
        private static Type GuessType(IEnumerable<IXLCell> cells)
        {
            Type[] order = { typeof(double), typeof(DateTime), typeof(bool), typeof(string) };
            List<Type> types = cells.Where(c => !c.IsEmpty()).Select(CellType).ToList();
            Type best = typeof(string);
            int bestCount = 0;
            foreach (Type type in order)
            {
                int count = types.Count(t => t == type);
                if (count > bestCount)
                {
                    best = type;
                    bestCount = count;
                }
            }
            return best;
        }

        private static object ReadValue(IXLCell cell, Type columnType)
        {
            if (cell.IsEmpty())
            {
                return DBNull.Value;
            }
            if (columnType == typeof(string))
            {
                return Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
            }
            if (CellType(cell) != columnType)
            {
                return DBNull.Value;
            }
            if (columnType == typeof(double))
            {
                return cell.GetDouble();
            }
            if (columnType == typeof(DateTime))
            {
                return cell.GetDateTime();
            }
            return cell.GetBoolean();
        }
    }
}

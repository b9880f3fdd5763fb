/*
 * Runs WbExtract.exe and ACEDetector.exe as separate processes and checks what they leave on disk:
 * a status file, a log, a binary extract under TEMP, and bitness and log text files. A private
 * reader walks the big-endian extract, going from the header and dataset name to a table index
 * reached by offset, then collecting each table's schema and row count. One test builds a workbook
 * with two named ranges and checks columns, types and row counts. Another passes a workbook that
 * does not exist. The last points TEMP at the test folder while the detector runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// WbExtract.exe and ACEDetector.exe with the ACE OLE DB provider stand-in.
    /// </summary>
    public class WbExtractTests
    {
        /// <summary>
        /// Set in the constructor, which xUnit runs again for every test, so each test writes into
        /// the folder NewFolder returns for that run.
        /// </summary>
        private readonly string folder;

        public WbExtractTests()
        {
            TestEnvironment.Init();
            folder = TestEnvironment.NewFolder("wbextract");
        }

        /// <summary>
        /// Reads the extract as DataSetWriter lays it out (big-endian): each table's name, its
        /// columns' names and types, and its row count.
        /// </summary>
        private class ExtractReader
        {
            private readonly BinaryReader reader;

            public ExtractReader(string path)
            {
                // The whole file is loaded into memory so the reader can jump freely by setting
                // BaseStream.Position.
                reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(path)));
            }

            private byte[] Bytes(int count)
            {
                byte[] bytes = reader.ReadBytes(count);
                // Reversing turns the file's big-endian bytes into the little-endian order
                // BitConverter reads on x86 and x64 hosts.
                Array.Reverse(bytes);
                return bytes;
            }

            private int Int() { return BitConverter.ToInt32(Bytes(4), 0); }
            private long Long() { return BitConverter.ToInt64(Bytes(8), 0); }

            private string String()
            {
                int byteCount = Int();
                // A second 32-bit value follows the byte count; it is read only to move past it
                // before the UTF-8 text.
                Int();
                return Encoding.UTF8.GetString(reader.ReadBytes(byteCount));
            }

            public Dictionary<string, Tuple<List<string>, long>> Read(out uint magic, out string dataSetName)
            {
                magic = BitConverter.ToUInt32(Bytes(4), 0);
                // The word after the magic must be 1, or the test fails before anything else is
                // parsed.
                Assert.Equal(1, Int());
                dataSetName = String();
                // The 64-bit value after the dataset name is the absolute offset of the table
                // index.
                reader.BaseStream.Position = Long();
                int tableCount = Int();
                // Each index entry holds two offsets: the first to the table's schema block, the
                // second to its row block.
                List<long[]> positions = Enumerable.Range(0, tableCount).Select(i => new long[] { Long(), Long() }).ToList();
                Dictionary<string, Tuple<List<string>, long>> tables = new Dictionary<string, Tuple<List<string>, long>>();
                foreach (long[] position in positions)
                {
                    // The row count sits 8 bytes into the row block, so it is read first before
                    // the reader seeks back to the schema.
                    reader.BaseStream.Position = position[1] + 8;
                    long rowCount = Long();
                    reader.BaseStream.Position = position[0] + 8;
                    string name = String();
                    List<string> columns = new List<string>();
                    int columnCount = Int();
                    for (int i = 0; i < columnCount; i++)
                    {
                        // Each column gives name then type, joined as "name:type"; the long that
                        // follows is skipped.
                        columns.Add(String() + ":" + String());
                        Long();
                    }
                    // Add throws on a repeated table name, which would fail the test.
                    tables.Add(name, Tuple.Create(columns, rowCount));
                }
                return tables;
            }
        }

        [Fact]
        public void NamedRangesGoIntoTheExtract()
        {
            string book = Path.Combine(folder, "ranges.xlsx");
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Data");
                sheet.Cell("A1").Value = "Name";
                sheet.Cell("B1").Value = "Amount";
                sheet.Cell("C1").Value = "When";
                sheet.Cell("A2").Value = "ann";
                sheet.Cell("B2").Value = 1.5;
                sheet.Cell("C2").Value = new DateTime(2020, 1, 2);
                sheet.Cell("A4").Value = "bob";
                sheet.Cell("B4").Value = 2;
                sheet.Cell("C4").Value = new DateTime(2021, 3, 4);
                // A1:C4 takes row 1 as headers and also covers the empty row 3, so Sales should
                // report 3 data rows; J10 lies outside both named ranges.
                sheet.Range("A1:C4").AddToNamed("Sales");
                sheet.Cell("F1").Value = "Code";
                sheet.Cell("F2").Value = "x";
                sheet.Range("F1:F2").AddToNamed("Codes");
                sheet.Cell("J10").Value = "outside";
                workbook.SaveAs(book);
            }

            string output;
            Assert.Equal(0, TestEnvironment.Run("WbExtract.exe", out output, folder, book));

            Assert.Equal(new[] { "status=0", "message=" }, File.ReadAllLines(Path.Combine(folder, "ranges.status")));
            Assert.True(File.Exists(Path.Combine(folder, "ranges.log")));
            // The extract is looked for in TEMP, named from MiscUtil.NormalizeName of the workbook
            // path plus ".wbx".
            string extract = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), MiscUtil.NormalizeName(book) + ".wbx");
            uint magic;
            string dataSetName;
            Dictionary<string, Tuple<List<string>, long>> tables = new ExtractReader(extract).Read(out magic, out dataSetName);
            Assert.Equal(0xBABECAFE, magic);
            Assert.Equal("ranges.xlsx", dataSetName);
            // Sorting the keys makes the check independent of the order the tables were written.
            Assert.Equal(new[] { "Codes", "Sales" }, tables.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "Name:System.String", "Amount:System.Double", "When:System.DateTime" }, tables["Sales"].Item1);
            // The blank row inside the range is kept.
            Assert.Equal(3, tables["Sales"].Item2);
            Assert.Equal(new[] { "Code:System.String" }, tables["Codes"].Item1);
            // F1:F2 is one header cell plus one value, hence 1 row.
            Assert.Equal(1, tables["Codes"].Item2);
        }

        [Fact]
        public void MissingWorkbookGivesStatusMinusOne()
        {
            string output;
            int exitCode = TestEnvironment.Run("WbExtract.exe", out output, folder, Path.Combine(folder, "absent.xlsx"));

            Assert.Equal(255, exitCode);
            string[] status = File.ReadAllLines(Path.Combine(folder, "absent.status"));
            Assert.Equal("status=-1", status[0]);
            Assert.Contains("absent.xlsx", status[1]);
        }

        [Fact]
        public void AceDetectorWritesTheProviderBitness()
        {
            string temp = Environment.GetEnvironmentVariable("TEMP");
            try
            {
                // The child process inherits this TEMP, so the detector's files land in the test
                // folder; finally puts it back even if the run fails.
                Environment.SetEnvironmentVariable("TEMP", folder);
                string output;
                Assert.Equal(0, TestEnvironment.Run("ACEDetector.exe", out output, folder));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", temp);
            }
            // The expected bitness follows the bitness of the test process itself.
            Assert.Equal(Environment.Is64BitProcess ? "64" : "32", File.ReadAllText(Path.Combine(folder, "bitness.txt")));
            Assert.Contains("provider=Microsoft.ACE.OLEDB.12.0", File.ReadAllText(Path.Combine(folder, "log.txt")));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using welsaRio.Util;

using log4net;

namespace welsaRio.WbExtract
{
    /// <summary>
    /// Writes a DataSet as a big-endian binary extract: header, then per table a row block followed
    /// by its column metadata, with a table index written back into a reserved area after the
    /// header.
    /// </summary>
    internal class DataSetWriter
    {
        private ILog logger = LogManager.GetLogger(typeof(DataSetWriter));

        private Action<string> writeLogMessage = null;


        //Data types to be written in the binary file.  These could have the same number,
        //but to keep it simple assign universally different.
        private const byte NULL = 0; //No value
        private const byte STRING = 1;
        private const byte NUMBER = 2;
        private const byte DATETIME = 4;

        //Marks the start of the file.
        private const uint MAGIC_NUMBER = 0xBABECAFE;
        //Format version of the written file.
        private const int WBK_FILE_VERSION = 1;

        /// <summary>
        /// Reading stops once this many all-null rows in a row have been seen; blank rows are kept
        /// only when a non-blank row follows them.
        /// </summary>
        private const int CONSECUTIVE_NULL_ROW_LIMIT = 200;

        private string path;

        /// <summary>
        /// Index 0 must hold the highest version because Write uses it as the default when no
        /// version is given.
        /// </summary>
        private static List<int> supportedWbExtractVersions = new List<int>(new int[] { WBK_FILE_VERSION });

        public static List<int> GetSupportedWbExtractVersions()
        {
            return supportedWbExtractVersions;
        }

        /// <summary>
        /// Keeps the list largest-first so that index 0 and the Find in
        /// GetMaxSupportedWbExtractVersion return the newest version.
        /// </summary>
        static DataSetWriter(){
			WbExtractor.sortDecreasing(supportedWbExtractVersions); //put larger versions first
        }

        public static Boolean isSupportedVersion(int version)
        {
            return supportedWbExtractVersions.Contains(version);
        }


        public DataSetWriter(string path)
        {
            this.path = path;
        }

        public void SetLogWriter(Action<string> writeLogMessage)
        {
            this.writeLogMessage = writeLogMessage;
        }

        /// <summary>
        /// A version of 0 means the newest supported version; any version not in the list throws
        /// before the file is created.
        /// </summary>
        public Results Write(DataSet ds, int version = 0)
        {
            if (version == 0) version = supportedWbExtractVersions[0];
            if (!isSupportedVersion(version))
            {
                throw new ArgumentException("The version " + version + " is not supported.");
            }
            using (var fs = File.Create(path, 2048, FileOptions.RandomAccess))
            {
                using (var bw = new BinaryWriter(fs, Encoding.UTF8))
                {
                    // Write a magic value out at the very beginning.
                    WriteNumber(bw, MAGIC_NUMBER);

                    // WriteNumber picks the overload from the runtime type, so an int version
                    // takes 4 bytes and the magic uint also takes 4.
                    WriteNumber(bw, version);

                    WriteString(bw, ds.DataSetName);

                    //Remember where to write the dimensions placeholder.
                    long posDimension = fs.Position + 8;
                    // The stored offset points just past this 8-byte long, which is where the
                    // table count and index begin.
                    WriteNumber(bw, posDimension);

                    //Figure out how much room to allocate for the dimension values.
                    int dimensionLength = 4 + 2 * ds.Tables.Count * 8;

                    //Set the position for writing the main parts of the document
                    fs.Position = posDimension + dimensionLength;


                    //Create an in-memory steam so that the data table metadata can
                    //be written after the corresponding documents are written.
                    //Then we can just copy from the memory stream to the file.
                    //There are two different positions that need to be stored for
                    //each table's worth of data.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (BinaryWriter bwMem = new BinaryWriter(ms, Encoding.UTF8))
                        {
                            foreach (DataTable dt in ds.Tables)
                            {
                                // Both positions are absolute file offsets; the index stores the
                                // row-block end (where the metadata starts) first, then the
                                // row-block start.
                                long[] dims = WriteTable(bw, dt);
                                long pos = dims[0];
                                long table_pos = dims[1];

                                //Write the start and stop positions.
                                WriteNumber(bwMem, pos);
                                WriteNumber(bwMem, table_pos);
                            }

                            //Jump back to the placeholder for the dimensions info
                            //and write it out.
                            fs.Position = posDimension;
                            // The count must be written as an int so it fills exactly the 4 bytes
                            // reserved for it; the memory stream of positions then fills the rest.
                            WriteNumber(bw, ds.Tables.Count);

                            //Write out the memory stream.
                            ms.WriteTo(fs);
                        }
                    }
                }
            }
			return new Results(Results.SUCCESS);

        }

        /// <summary>
        /// Returns the end and the start of this table's row block; the table's metadata follows
        /// directly after the end position.
        /// </summary>
        private long[] WriteTable(BinaryWriter bw, DataTable dt)
        {
            Stream fs = bw.BaseStream;

            //Position for where the rows will start for this table.
            long table_pos = fs.Position;

            logger.Debug("WriteTable():Writing table " + dt.TableName);

            Dictionary<string, Object> dataRowsInfo = WriteDataRows(bw, dt.Rows, dt.Columns.Count);

            //Position for where the rows end for this table.
            long pos = fs.Position;

            WriteMetadata(fs, dt, dataRowsInfo);

            //Return the positions written so that the dimentions can be stored as well.
            return new long[] { pos, table_pos };
        }
        
        /// <summary>
        /// The metadata is assembled in memory so that its own byte length can be patched into the
        /// first 8 bytes before it reaches the file.
        /// </summary>
        private void WriteMetadata(Stream fs, DataTable dt, Dictionary<string, object> dataRowsInfo)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms, Encoding.UTF8))
                {
                    DataColumnCollection columns = dt.Columns;
                    
                    // The entries stay 0 for columns that hold only numbers, dates or nulls,
                    // because only string and bool values update them.
                    long[] maxLengths = (long[])dataRowsInfo["maxLengths"];

                    //Write the metadata length so it is found when reading the
                    //WorkbookDocument.  Since the value is not known yet, write
                    //a long place holder value that is overwritten later.
                    WriteNumber(bw, 0L);

                    WriteString(bw, dt.TableName);

                    WriteNumber(bw, columns.Count);
                    for (int i = 0; i < columns.Count; i++)
                    {
                        DataColumn c = columns[i];

                        WriteString(bw, c.ColumnName);

                        //Data type
                        WriteString(bw, c.DataType.ToString());

                        //Max rows of data, including dimension header.
                        WriteNumber(bw, maxLengths[i]);
                    }

                    ms.Position = 0;
                    //Write the size of the column metadata to the file
                    //at the very beginning where the byte length currently is
                    //stored.
                    WriteNumber(bw, ms.Length);

                    //Write the metadata to the stream.
                    ms.WriteTo(fs);
                }
            }
        }


        /// <summary>
        /// The first two longs hold the total byte length and the row count, patched in once the
        /// rows are written. Trailing blank rows are dropped.
        /// </summary>
        private Dictionary<string, object> WriteDataRows(BinaryWriter bw, DataRowCollection dataRows, int numColumns)
        {
            Stream fs = bw.BaseStream;
            
            long currentPos = fs.Position;

            //Insert place-holder values for bytelength and row count.
            WriteNumber(bw, 0L);
            WriteNumber(bw, 0L);

            long rowsLength = 0;
            long rowCount = 0;

            List<DataRow> nullRows = new List<DataRow>();
            //Holds meta data: max length of values by column.
            long[] maxLengths = new long[numColumns];

            foreach (DataRow row in dataRows)
            {
                //Grr, check for blank rows.
                if (isNullRow(row))
                {
                    nullRows.Add(row);
                    if (nullRows.Count >= CONSECUTIVE_NULL_ROW_LIMIT)
                    {
                        break; //out of foreach loop
                    }
                }
                else
                {
                    // Blank rows held back earlier are written only now that a non-blank row
                    // follows, so blank rows inside the data keep their places.
                    rowsLength += WriteNullDataRows(fs, nullRows, numColumns, maxLengths);
                    rowCount += nullRows.Count;
                    nullRows.Clear();

                    rowsLength += WriteDataRow(fs, row, numColumns, maxLengths);
                    rowCount++;
                }

            }

            //Now write out the byte length of the data rows and the number of rows
            //in the place holders that were previously inserted.
            fs.Position = currentPos;
            WriteNumber(bw, rowsLength);
            WriteNumber(bw, rowCount);
            logger.Debug("WriteDataRows():Rows written = " + rowCount);

            // Returns to the end of the file after the patch so the metadata is appended after the
            // rows.
            fs.Position = fs.Length;

            Dictionary<string, object> dataRowsInfo = new Dictionary<string, object>
            {
                {"maxLengths", maxLengths}
            };
            return dataRowsInfo;
        }

        private long WriteNullDataRows(Stream fs, List<DataRow> nullRows, int numColumns, long[] maxLengths)
        {
            long rowsLength = 0;
            foreach (DataRow nullRow in nullRows)
            {
                rowsLength += WriteDataRow(fs, nullRow, numColumns, maxLengths);
            }
            return rowsLength;
        }

        /// <summary>
        /// Write a row: first the byte length of the row data, then
        /// a type byte and the value for each column within the row.
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="row"></param>
        /// <param name="maxLengths">Records max length for data column.  This is written to the 
        /// binary file metadata, accounting for a dimension index writen in the front.  It
        /// is used for deciding what data structures to use/how to initially size them.</param>
        /// <returns>Numer of bytes writen for the given row.</returns>
        private long WriteDataRow(Stream fs, DataRow row, int numColumns, long[] maxLengths)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms, Encoding.UTF8))
                {
                    //Write a placeholder for the row length.  Always a Int64 type
                    //since the value written overlaps that.
                    WriteNumber(bw, 0L);

                    for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
                    {
                        // ItemArray makes a new array on each access, so this copies the whole row
                        // once per column.
                        object value = row.ItemArray[columnIndex];
                        if ((value == null) || (value is DBNull))
                        {
                            bw.Write(NULL);
                        }

                        else if (value is bool)
                        {
                            bw.Write(STRING);
                            //Write the string value
                            var sValue = ((bool) value)?"true":"false";
                            WriteString(bw, sValue);

                            // Recorded lengths count UTF-16 characters, not the UTF-8 bytes
                            // written.
                            if (sValue.Length > maxLengths[columnIndex]) 
                                maxLengths[columnIndex] = sValue.Length;
                        }
                        //See if it is a string type
                        else if (value is string)
                        {
                            bw.Write(STRING);
                            //Write the string value
                            var sValue = (string)value;
                            WriteString(bw, sValue);

                            // Remember max length.
                            if (sValue.Length > maxLengths[columnIndex]) 
                                maxLengths[columnIndex] = sValue.Length;
                        }
                        else if (value is DateTime)
                        {
                            bw.Write(DATETIME);
                            //Write a date and time
                            WriteDateTime(bw, (DateTime)value);
                        }
                        //Write a number for all other data types.
                        else
                        {
                            //Assume the numeric value is a double and convert it.
                            value = Convert.ToDouble(value);
                            bw.Write(NUMBER);
                            //Write the numeric value
                            WriteNumber(bw, value);
                        }
                    }

                    //Reset the memory stream and write the total byte length
                    //into the space that was reserved at the start of the row.
                    ms.Position = 0;
                    long length = ms.Length;

                    //Subtract length value already described in the byte length.
                    WriteNumber(bw, length - 8);

                    //Now write out the row to the destination stream.
                    ms.WriteTo(fs);

                    return length;
                }
            }
        }

        /// <summary>
        /// Provides utility methods for writing Strings to a binary stream.
        /// Takes care of the process of converting the String to a byte array
        /// and writing the length first.
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="str"></param>
        /// <returns>Number of bytes writen</returns>
        public static int WriteString(BinaryWriter bw, String str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            //The length is stored on byte array so the reader knows how many 
            //bytes to read to get the string value.
            WriteNumber(bw, bytes.Length);
            //Write the number of characters in the string too.
            WriteNumber(bw, str.Length);

            bw.Write(bytes);
            return bytes.Length + 8;  //add bytes written for two Int32 (always 4 bytes) length fields.
        }

        /// <summary>
        /// The dynamic argument picks the BitConverter overload at run time, so the field width
        /// follows the value's C# type: int gives 4 bytes, long 8 and double 8.
        /// </summary>
        public static int WriteNumber(BinaryWriter bw, dynamic toWrite)
        {
            byte[] bytes = BitConverter.GetBytes(toWrite);
            if (BitConverter.IsLittleEndian)
            {
                // Standardize the byte order.
                Array.Reverse(bytes);
            }
            //Write the number
            bw.Write(bytes);
            return bytes.Length;
        }

        private static long ToUnixTime(DateTime date)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Milliseconds since 1970 UTC. Unspecified-kind values are treated as local time by
            // ToUniversalTime.
            return Convert.ToInt64((date.ToUniversalTime() - epoch).TotalSeconds * 1000);
        }

        private static int WriteDateTime(BinaryWriter bw, DateTime date)
        {
            return WriteNumber(bw, ToUnixTime(date));
        }

        /// <summary>
        /// Returns <code>True</code> if all elements in the given row are
        /// either <code>null</code> or <code>DBNull</code> values.
        /// </summary>
        /// <param name="row">a data set row</param>
        /// <returns></returns>
        private static bool isNullRow(DataRow row){
            if (row == null) return true;
            foreach(Object item in row.ItemArray){
                if ((item != null) && !(item is DBNull)){
                    return false;
                }
            }
            return true;
        }

    }
}

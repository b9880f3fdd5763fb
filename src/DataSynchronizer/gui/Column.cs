using System.Collections.Generic;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// A column of a text file upload: its name and its data type (String, Number or Datetime).
    /// </summary>
    public class Column
    {
        private string columnName;
        private string dataType;

        public Column(string columnName, string dataType)
        {
            this.columnName = columnName;
            this.dataType = dataType;
        }

        public string ColumnName
        {
            get { return columnName; }
        }

        public string DataType
        {
            get { return dataType; }
        }

        /// <summary>
        /// The column as the config stores it, under the keys "columnName" and "dataType".
        /// </summary>
        protected virtual Dictionary<string, object> toDictionary()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("columnName", columnName);
            dict.Add("dataType", dataType);
            return dict;
        }
    }
}

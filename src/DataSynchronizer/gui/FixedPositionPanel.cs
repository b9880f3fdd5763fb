/*
 * Lets the user define fixed-position columns for a text upload. Each grid row holds a column
 * name, a data type from the combo list, and start and end positions. getConfig turns the rows
 * into a dictionary with "splitType" set to "fixedPosition" and a "columns" list, and setConfig
 * loads such a dictionary back into the grid. Checks run at two points: CellValidating cancels a
 * bad edit as soon as the cell is left, and validate() rechecks every committed row before the
 * configuration is used. A key-press filter lets only digits and backspace into the start and end
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    public partial class FixedPositionPanel : UserControl, IConfigPanel
    {
        /// <summary>
        /// This panel's default settings.
        /// </summary>
        private static Dictionary<string, object> defaultConfig;
        /// <summary>
        /// Builds a default whose "columns" list is empty, so setConfig() with no argument leaves
        /// the grid as the designer built it.
        /// </summary>
        static FixedPositionPanel()
        {
            defaultConfig = new Dictionary<string, object>();
            List<Dictionary<string, object>> defaultColumns = new List<Dictionary<string, object>>();

            defaultConfig.Add("columns", defaultColumns);
        }
        public FixedPositionPanel()
        {
            // Runs after InitializeComponent because setConfig touches the grid's rows.
            InitializeComponent();
            // Initialize the values in the text fields.
            setConfig();
        }

        /// <summary>
        /// A column with its start and end positions.
        /// </summary>
        private class FixedPositionColumn : Column
        {
            /// <summary>
            /// Null when the position is unknown; deepCopy gives both null to a plain Column that
            /// has no positions.
            /// </summary>
            private int? start;
            private int? end;
            /// <summary>
            /// Perform a deep copy based on a list of Columns.
            /// </summary>
            /// <param name="toCopy"></param>
            /// <returns>A list of copied columns.</returns>
            public static List<FixedPositionColumn> deepCopy(List<object> toCopy)
            {
                List<FixedPositionColumn> copied = new List<FixedPositionColumn>(toCopy.Count);
                // The foreach casts every element to Column, so each entry of toCopy must be a
                // Column or the loop throws.
                foreach (Column column in toCopy)
                {
                    FixedPositionColumn copiedColumn;
                    if (column is FixedPositionColumn)
                    {
                        // MemberwiseClone is shallow, but start and end are nullable ints, so the
                        // copy's positions are independent of the original's.
                        copiedColumn = (FixedPositionColumn)((FixedPositionColumn)column).MemberwiseClone();
                    }
                    else
                    {
                        copiedColumn = new FixedPositionColumn(column.ColumnName, column.DataType, null, null);
                    }
                    copied.Add(copiedColumn);
                }
                return copied;
            }

            public FixedPositionColumn(string columnName, string dataType, int? start, int? end) :
                base(columnName, dataType)
            {
                this.start = start;
                this.end = end;

            }

            protected override Dictionary<string, object> toDictionary()
            {
                // The base dictionary is extended with "start" and "end", and a null position is
                // stored as a null value.
                Dictionary<string, object> dict = base.toDictionary();
                dict.Add("start", start);
                dict.Add("end", end);
                return dict;
            }
        }

        public Dictionary<string, object> getConfig()
        {
            Dictionary<string, object> config = new Dictionary<string, object>();
            config["splitType"] = "fixedPosition";
            // columnProperties names the four grid cells in order, matching the order setConfig
            // reads keys back into a row.
            config["columns"] = MiscUtil.getColumnsFromGridRows(columnGridView.Rows, columnProperties);
            return config;
        }

        /// <summary>
        /// Hide the panel.
        /// </summary>
        public void hide()
        {
            Hide();
        }
        /// <summary>
        /// Sets the values in this panel based on the configuration.
        /// </summary>
        /// <param name="config">The configuration settings</param>
        public void setConfig(Dictionary<string, object> config = null)
        {
            if (config == null)
            {
                config = defaultConfig;
            }
            if(!config.ContainsKey("columns"))
            {
                // When the key is missing, the empty list is written into the caller's dictionary
                // itself, not into a copy.
                config["columns"] = new List<Dictionary<string, object>>();
            }
            List<Dictionary<string,object>> columns = (List<Dictionary<string,object>>) config["columns"];
            // An empty column list returns without clearing, so existing rows stay.
            if (columns.Count > 0)
            {
                // Clear the columns in the grid view.
                var rows = this.columnGridView.Rows;
                rows.Clear();
                // Loop through each defined column.
                foreach (Dictionary<string, object> column in columns)
                {
                    // Create the row and its items.
                    object[] rowItems = new object[4];
                    // "columnName" and "dataType" must be present or the indexer throws; "start"
                    // and "end" are optional and become empty cells.
                    rowItems[0] = column["columnName"];
                    rowItems[1] = column["dataType"];
                    rowItems[2] = (column.ContainsKey("start")) ? column["start"] : null;
                    rowItems[3] = (column.ContainsKey("end")) ? column["end"] : null;
                    // Add the new row to the collection of rows.
                    rows.Add(rowItems);
                }
            }
        }

        /// <summary>
        /// Show the panel.
        /// </summary>
        public void show()
        {
            Show();
        }

        /// <summary>
        /// Validate the panel.
        /// </summary>
        /// <returns>
        /// True, if the panel is valid, otherwise false.
        /// </returns>
        public bool validate()
        {
            DataGridViewRowCollection rows = this.columnGridView.Rows;
            // The grid's trailing new-row placeholder counts in Rows, so a single row that
            // IsNewRow means nothing has been defined.
            if (rows.Count == 0 || (rows.Count == 1 && rows[0].IsNewRow))
            {
                MessageBox.Show("Please define at least one column.");
                return false;
            }
            // Stops before the last row, taking it as the new-row placeholder.
            for (int i = 0; i < rows.Count - 1; i++)
            {
                DataGridViewRow row = rows[i];
                // Start and end positions in grid row
                int startInt = 0;
                int endInt = 0;
                DataGridViewCell startCell = row.Cells[2];
                DataGridViewCell endCell = row.Cells[3];
                // An empty cell formats to an empty string, which the next check catches.
                string startPos = startCell.FormattedValue.ToString();
                string endPos = endCell.FormattedValue.ToString();
                if (String.IsNullOrEmpty(startPos))
                {
                    showMessageAndFocusCell(startCell, "Please enter a start position.");
                    return false;
                }
                if (!Int32.TryParse(startPos, out startInt))
                {
                    showMessageAndFocusCell(startCell, "The start position must be a number.");
                    return false;
                }
                // End is optional and only compared when it parses. For example, start 5 and end 3
                // fail here with the end cell focused, while start 5 and an empty end pass.
                if (Int32.TryParse(endPos, out endInt))
                {
                    if (startInt > endInt)
                    {
                        showMessageAndFocusCell(endCell, "The start position cannot be greater than the end position.");
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Show a message that explains the error, focus on the grid view and set the current edit cell.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="message"></param>
        private void showMessageAndFocusCell(DataGridViewCell cell, string message)
        {
            MessageBox.Show(message);
            columnGridView.CurrentCell = cell;
            // Puts the cell into edit mode with its text selected so the user can retype it at
            // once.
            columnGridView.BeginEdit(true);
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = this.columnGridView.SelectedRows;
            DataGridViewRowCollection rows = this.columnGridView.Rows;
            foreach (DataGridViewRow row in selectedRows)
            {
                // The placeholder row is skipped because DataGridView refuses to remove an
                // uncommitted new row.
                if (!row.IsNewRow)
                {
                    rows.Remove(row);
                }
            }
        }

        private void dataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Column indexes 2 and 3 are start and end; name and data type at 0 and 1 are left
            // unfiltered.
            int cIndex = this.columnGridView.CurrentCell.ColumnIndex;
            // Only allow integers in the start and end columns.
            if (cIndex < 2) return;

            // Setting Handled drops the key, so only digit characters and backspace reach the text
            // box.
            if (!(Char.IsNumber(e.KeyChar) || e.KeyChar == (char)Keys.Back))
            {
                e.Handled = true;
            }
        }

        private void columnGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            int cIndex = this.columnGridView.CurrentCell.ColumnIndex;
            // Only allow integers in the start and end columns.
            if (cIndex < 2 || !(e.Control is DataGridViewTextBoxEditingControl)) return;
            // The editing control can be reused, so the handler is removed before it is added again.
            e.Control.KeyPress -= new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
            // The editing control can be reused across cells, so the -= before += keeps one
            // handler attached rather than stacking duplicates.
            e.Control.KeyPress += new KeyPressEventHandler(dataGridViewTextBox_KeyPress);
        }

        private void columnGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = columnGridView.Columns[e.ColumnIndex];
            DataGridViewRow row = columnGridView.Rows[e.RowIndex];
            // The new-row placeholder is skipped so moving through it never raises an error.
            if(row.IsNewRow) {
                return;
            }
            // Validate the cell based on its name.
            if (column.Name == "columnName")
            {
                string columnName = e.FormattedValue.ToString();
                if (String.IsNullOrWhiteSpace(columnName))
                {
                    NotifyUserAndForceRedo("Please enter a column name", e);
                }
                else if (!MiscUtil.CheckColumnValueUniqueness(columnGridView, e.ColumnIndex, e.RowIndex, columnName))
                {
                    NotifyUserAndForceRedo("Column names must be unique.", e);
                }
            }
            // These checks are separate from the name check above because a cell belongs to one
            // column only.
            if (column.Name == "start")
            {
                CheckStart(e);
            }
            else if (column.Name == "end")
            {
                CheckEnd(e);
            }
        }
        /// <summary>
        /// Checks run in order: empty, not numeric, less than 1, then greater than end. For example
        /// "0" reports "must be positive", and "7" with end "4" reports the ordering message.
        /// </summary>
        private void CheckStart(DataGridViewCellValidatingEventArgs newValue)
        {
            var startPosition = 0;
            var startText = newValue.FormattedValue.ToString();
            var rowIndex = newValue.RowIndex;
            // Reads the end cell's committed value, since only the start cell's pending text is in
            // the event.
            var endPosition = columnGridView.Rows[rowIndex].Cells[3].FormattedValue.ToString();
            var endPositionInt = 0;
            if (string.IsNullOrEmpty(startText))
            {
                NotifyUserAndForceRedo("Please enter a start position.", newValue);
            }
            else if (!int.TryParse(startText, out startPosition))
            {
                NotifyUserAndForceRedo("The start position must be a number.", newValue);
            }
            else if (startPosition < 1)
            {
                NotifyUserAndForceRedo("The start position must be positive.", newValue);
            }
            else if (int.TryParse(endPosition, out endPositionInt))
            {
                if (startPosition > endPositionInt)
                {
                    NotifyUserAndForceRedo("The start position cannot be greater than the end position.",
                        newValue);
                }
            }

        }

        private void CheckEnd(DataGridViewCellValidatingEventArgs newValue)
        {
            var rowIndex = newValue.RowIndex;
            var startPosition = 0;
            // hasStart is false for an empty or non-numeric start, which skips the ordering check
            // below.
            var hasStart = int.TryParse(columnGridView.Rows[rowIndex].Cells[2].FormattedValue.ToString(), out startPosition);
            var endText = newValue.FormattedValue.ToString();
            var endPos = 0;
            if (string.IsNullOrEmpty(endText))
            {
                // A blank end is accepted, matching validate(), which treats the end as optional.
                return;
            }
            if (!int.TryParse(endText, out endPos))
            {
                NotifyUserAndForceRedo("The end position must be a number.", newValue);
            }
            else if (endPos < 1)
            {
                // For example "0" is rejected here, while "12" with start 15 reaches the ordering
                // check and is rejected there.
                NotifyUserAndForceRedo("The end position must be positive.", newValue);
            }
            else if (hasStart && startPosition > endPos)
            {
                NotifyUserAndForceRedo("The start position cannot be greater than the end position.",
                    newValue);
            }
        }

        private static void NotifyUserAndForceRedo(string errorMessage, DataGridViewCellValidatingEventArgs newValue)
        {
            MessageBox.Show(errorMessage);
            // Cancelling keeps focus in the cell until the value is corrected or the edit is
            // abandoned.
            newValue.Cancel = true;
        }

        private void columnGridView_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // A new row starts as "String", the first item in the data type combo list.
            e.Row.Cells[1].Value = "String";
        }
        /// <summary>
        /// Order matches cell indexes 0 to 3, which setConfig, validate and the key filter rely on.
        /// </summary>
        private static String[] columnProperties = { "columnName", "dataType", "start", "end" };

    }
}

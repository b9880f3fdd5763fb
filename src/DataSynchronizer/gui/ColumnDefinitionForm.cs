using System;
using System.Collections.Generic;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Defines the name and data type of each column of a delimited or regular expression text
    /// file upload.
    /// </summary>
    public partial class ColumnDefinitionForm : Form
    {
        private static String[] columnProperties = { "columnName", "dataType" };

        public ColumnDefinitionForm(List<Dictionary<string, object>> columns)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            foreach (Dictionary<string, object> column in columns)
            {
                columnGridView.Rows.Add(column["columnName"], column["dataType"]);
            }
        }

        /// <summary>
        /// The columns of the grid, each with its "columnName" and "dataType".
        /// </summary>
        public List<Dictionary<string, object>> getColumns()
        {
            return MiscUtil.getColumnsFromGridRows(columnGridView.Rows, columnProperties);
        }

        /// <summary>
        /// Every column needs a name, and no two columns the same one.
        /// </summary>
        private bool validate()
        {
            DataGridViewRowCollection rows = columnGridView.Rows;
            // Stops at Count - 1 to skip the trailing new row.
            for (int i = 0; i < rows.Count - 1; i++)
            {
                DataGridViewCell cell = rows[i].Cells[0];
                string columnName = cell.FormattedValue.ToString();
                string message = null;
                if (String.IsNullOrWhiteSpace(columnName))
                {
                    message = "Please enter a column name.";
                }
                else if (!MiscUtil.CheckColumnValueUniqueness(columnGridView, 0, i, columnName))
                {
                    message = "Column names must be unique.";
                }
                if (message != null)
                {
                    MessageBox.Show(message);
                    columnGridView.CurrentCell = cell;
                    return false;
                }
            }
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            columnGridView.EndEdit();
            if (validate())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in columnGridView.SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    columnGridView.Rows.Remove(row);
                }
            }
        }

        private void columnGridView_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // New rows default to "String", one of the data type combo's items.
            e.Row.Cells[1].Value = "String";
        }
    }
}

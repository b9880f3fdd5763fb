using System;
using System.Collections.Generic;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Settings for a text file whose columns are split by a delimiter, with an optional text
    /// qualifier around values and the column names in the first row.
    /// </summary>
    public partial class DelimitedPanel : UserControl, IConfigPanel
    {
        private const string DEFAULT_DELIMITER = ",";
        private const string DEFAULT_TEXT_QUALIFIER = "\"";
        private const bool DEFAULT_FIRST_ROW_HAS_COLUMN_NAMES = true;

        public DelimitedPanel()
        {
            InitializeComponent();
            // Initialize the values in the fields.
            setConfig(null);
        }

        public Dictionary<string, object> getConfig()
        {
            Dictionary<string, object> config = new Dictionary<string, object>();
            config["splitType"] = "delimited";
            config["delimiter"] = delimiterInput.Text;
            config["textQualifier"] = textQualifierInput.Text;
            config["firstRowHasColumnNames"] = firstRowCheckBox.Checked;
            return config;
        }

        /// <summary>
        /// Loads the values of the config; a missing config or key gives that field's default.
        /// </summary>
        public void setConfig(Dictionary<string, object> config)
        {
            if (config == null)
            {
                config = new Dictionary<string, object>();
            }
            object value;
            delimiterInput.Text = config.TryGetValue("delimiter", out value) ? (string)value : DEFAULT_DELIMITER;
            textQualifierInput.Text = config.TryGetValue("textQualifier", out value) ? (string)value : DEFAULT_TEXT_QUALIFIER;
            firstRowCheckBox.Checked = config.TryGetValue("firstRowHasColumnNames", out value) ? (bool)value : DEFAULT_FIRST_ROW_HAS_COLUMN_NAMES;
        }

        /// <summary>
        /// The delimiter must be one character or an escape sequence such as \t; the text
        /// qualifier may also be empty.
        /// </summary>
        public bool validate()
        {
            if (!StringUtil.isValidCharacterLiteral(delimiterInput.Text))
            {
                showMessageAndFocus(delimiterInput, "The delimiter must be a single character or an escape sequence such as \\t.");
                return false;
            }
            if (textQualifierInput.Text.Length > 0 && !StringUtil.isValidCharacterLiteral(textQualifierInput.Text))
            {
                showMessageAndFocus(textQualifierInput, "The text qualifier must be empty, a single character or an escape sequence such as \\u0022.");
                return false;
            }
            return true;
        }

        private static void showMessageAndFocus(Control control, string message)
        {
            MessageBox.Show(message, "Invalid Setting");
            control.Focus();
        }

        public void show()
        {
            Show();
        }

        public void hide()
        {
            Hide();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using welsaRio.Util;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Settings for a text file whose lines are split into columns by the capture groups of a
    /// regular expression. Test shows what the expression makes of a sample line.
    /// </summary>
    public partial class RegExPanel : UserControl, IConfigPanel
    {
        public RegExPanel()
        {
            InitializeComponent();
            // Initialize the values in the fields.
            setConfig(null);
        }

        public Dictionary<string, object> getConfig()
        {
            Dictionary<string, object> config = new Dictionary<string, object>();
            config["splitType"] = "regEx";
            config["regEx"] = regExInput.Text;
            config["ignoreCase"] = ignoreCaseCheckBox.Checked;
            return config;
        }

        /// <summary>
        /// Loads the values of the config; a missing config or key gives that field's default, an
        /// empty expression that is case-sensitive.
        /// </summary>
        public void setConfig(Dictionary<string, object> config)
        {
            if (config == null)
            {
                config = new Dictionary<string, object>();
            }
            object value;
            regExInput.Text = config.TryGetValue("regEx", out value) ? (string)value : "";
            ignoreCaseCheckBox.Checked = config.TryGetValue("ignoreCase", out value) && (bool)value;
        }

        /// <summary>
        /// The expression must compile and hold at least one capture group, since the groups
        /// are the columns.
        /// </summary>
        public bool validate()
        {
            string message = null;
            try
            {
                if (new Regex(regExInput.Text).GetGroupNumbers().Length < 2)
                {
                    message = "The regular expression must contain at least one capture group, a part of it enclosed in parentheses.";
                }
            }
            catch (ArgumentException e)
            {
                message = "The regular expression is invalid: " + e.Message;
            }
            if (message != null)
            {
                MessageBox.Show(message, "Invalid Setting");
                regExInput.Focus();
                return false;
            }
            return true;
        }

        public void show()
        {
            Show();
        }

        public void hide()
        {
            Hide();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            string message;
            List<string> groups = MiscUtil.splitString(regExInput.Text, sampleInput.Text, ignoreCaseCheckBox.Checked, out message);
            testResults.Text = groups != null ? String.Join(Environment.NewLine, groups) : message;
        }
    }
}

/*
 * Edits how one text file is split for upload and saves that setting to the file's config file.
 * The constructor loads any saved config, picks the split type ("delimited" when none is saved)
 * and shows the matching panel with that config. Changing the type passes the outgoing panel's
 * config, with the shared column list, to the newly shown panel. Save checks the active panel,
 * adds the file type and columns, writes the config and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using welsaRio.Util;
using welsaRio.DataSynchronizer.gui;
using System.Diagnostics;

namespace welsaRio.DataSynchronizer {
    public partial class TextConfigForm : Form {

        // --------------- Private declarations ---------------

        private string fileName;

        private string splitType;

        private Dictionary<string, object> inputConfig;

        /// <summary>
        /// Keys are the internal split-type names that getSplitTypeFromDisplay returns; showPanel,
        /// saveButton_Click and the combo handler all look panels up by splitType.
        /// </summary>
        private Dictionary<string, IConfigPanel> panels = new Dictionary<string, IConfigPanel>();

        /// <summary>
        /// Shared by all split types: the fixed-position panel supplies its own columns, while the
        /// others use this list as edited in ColumnDefinitionForm.
        /// </summary>
        private List<Dictionary<string, object>> columns = new List<Dictionary<string, object>>();

        private static readonly ILog logger = LogManager.GetLogger(typeof(TextConfigForm));

        // --------------- Public methods ---------------

        public TextConfigForm(String fileName) {
            this.fileName = fileName;
            inputConfig = readConfig();

            if (inputConfig != null) {
                // A saved config must hold "splitType", or the dictionary indexer throws
                // KeyNotFoundException.
                splitType = (string)inputConfig["splitType"];
            } else {
                splitType = "delimited";
            }

            if (inputConfig != null && inputConfig.ContainsKey("columns")) {
                columns = (List<Dictionary<string, object>>)inputConfig["columns"];
            }

            // Must run before the panel fields are stored below, since they are null until then.
            InitializeComponent();

            panels["delimited"]= delimitedPanel;
            panels["fixedPosition"]= fixedPositionPanel;
            panels["regEx"]= regExPanel;

            // When this changes the selection, SelectedIndexChanged fires while splitType already
            // holds the loaded type.
            splitTypeComboBox.SelectedItem = getSplitTypeDisplay(splitType);
            showPanel(splitType, inputConfig);

            this.SuspendLayout();
            Icon = Properties.Resources.Icon;
            this.ResumeLayout();
        }

        static private string getSplitTypeDisplay(string splitType) {
            switch(splitType) {
            case "delimited":
                return "Delimited";

            case "regEx":
                return "Regular Expression";

            case "fixedPosition":
                return "Fixed Position";

            default:
                // An unknown type maps to an empty string, which matches none of the combo's
                // items.
                return "";
            }
        }
        static private string getSplitTypeFromDisplay(string splitTypeDisplay) {
            switch(splitTypeDisplay) {
            case "Delimited":
                return "delimited";

            case "Regular Expression":
                return "regEx";

            case "Fixed Position":
                return "fixedPosition";

            // Anything unrecognised, including a null selection, falls back to "delimited".
            default:
                return "delimited";
            }
        }
       
        private void showPanel(string splitType, Dictionary<string, object> config) {
            foreach(KeyValuePair<string, IConfigPanel> panelEntry in panels) {
                IConfigPanel panel = panelEntry.Value;
                if (panelEntry.Key == splitType) {
                    panel.setConfig(config);
                    panel.show();

                } else {
                    panel.hide();
                }
            }

            // Fixed-position columns are set inside that panel, so the separate column editor is
            // hidden.
            if (splitType == "fixedPosition") {
                columnLinkLabel.Hide();
            } else {
                columnLinkLabel.Show();
            }
        }

        private void saveButton_Click(object sender, EventArgs e) {           
            IConfigPanel panel = panels[splitType];
            if(panel.validate()) {
                Dictionary<string, object> config = panel.getConfig();
                if (splitType == "fixedPosition") {
                    // Takes the panel's columns into the shared list, so they are kept if the user
                    // later switches type.
                    columns = (List<Dictionary<string, object>>)config["columns"];
                }
                config["fileType"] = "text";
                config["columns"] = columns;
                logger.Debug("Config for " + fileName +config);
                saveConfig(config);
                Close();
            } else {

            }
        }

        private void saveConfig(Dictionary<string, object> config) {
            string FullConfigFileName = MiscUtil.GetFullConfigFileName(fileName);
            logger.Debug("Config file name = " + FullConfigFileName);
            DictionaryUtil.SerializeToFile(config, FullConfigFileName);
        }

        private Dictionary<string, object> readConfig() {
            string FullConfigFileName = MiscUtil.GetFullConfigFileName(fileName);
            logger.Debug("Config file name = " + FullConfigFileName);
            return MiscUtil.readConfigFromFile(FullConfigFileName);
        }

        private void splitTypeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Read before splitType changes, so this is the outgoing panel's config; e.g. going
            // from Delimited to Regular Expression hands the delimited settings, plus columns, to
            // the regEx panel's setConfig.
            Dictionary<string, object> config = panels[splitType].getConfig();
            if (splitType == "fixedPosition") {
                columns = (List<Dictionary<string, object>>)config["columns"];
            }
            config["columns"] = columns;
            splitType = getSplitTypeFromDisplay((string)splitTypeComboBox.SelectedItem);
            showPanel(splitType, config);
        }

        private void columnLinkLabel_Click(object sender, EventArgs e) {
            ColumnDefinitionForm cdf = new ColumnDefinitionForm(columns);
            if (cdf.ShowDialog() == DialogResult.OK) {
                // Only an OK result replaces the list; any other result keeps the previous
                // columns.
                columns = cdf.getColumns();
            }
            cdf.Dispose();
        }

        private void cancelButton_Click(object sender, EventArgs e) {

        }



    }
}

/*
 * Opens TextConfigForm on one text file and checks that each split type (delimited, regular
 * expression, fixed position) is saved to the config file and read back. The column definitions
 * must carry over when the split type changes. Each Configure call shows a new form, so a later
 * call sees only what an earlier save wrote. Invalid settings must raise a message and keep the
 * form open, and no config file may be written for them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using welsaRio.DataSynchronizer;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// The text file configuration: TextConfigForm with its three panels and the column
    /// definitions.
    /// </summary>
    public class TextConfigTests : IDisposable
    {
        private readonly string file;
        private readonly string configFile;

        /// <summary>
        /// The data file has a unique name and the config path is derived from it. The file is
        /// never written by the form, only its config.
        /// </summary>
        public TextConfigTests()
        {
            TestEnvironment.Init();
            file = Path.Combine(TestEnvironment.NewFolder("textconfig"), "rows-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "ann;31\n");
            configFile = MiscUtil.GetFullConfigFileName(file);
        }

        /// <summary>
        /// File.Delete does nothing when the file is absent, so this also works for the test that
        /// never saves.
        /// </summary>
        public void Dispose()
        {
            File.Delete(configFile);
        }

        /// <summary>
        /// Shows a new modal form on the same file. The handlers answer it and any dialogs it
        /// opens, in order.
        /// </summary>
        private void Configure(params Action<Form>[] handlers)
        {
            Gui.Run(() => new TextConfigForm(file).ShowDialog(), handlers);
        }

        /// <summary>
        /// The combo box holds the display texts; the saved splitType uses other names, such as
        /// regEx for "Regular Expression" and fixedPosition for "Fixed Position".
        /// </summary>
        private static void SelectSplitType(Form form, string display)
        {
            Gui.Find<ComboBox>(form, "splitTypeComboBox").SelectedItem = display;
        }

        /// <summary>
        /// Joins each column's values with commas, so name/String/1/3 becomes "name,String,1,3". A
        /// null or empty value becomes empty text, as the trailing comma in "age,Number,5," shows.
        /// </summary>
        private static List<string> Columns(Dictionary<string, object> config)
        {
            return ((List<Dictionary<string, object>>)config["columns"])
                .Select(c => String.Join(",", c.Values.Select(v => Convert.ToString(v)))).ToList();
        }

        [Fact]
        public void EachSplitTypeIsSavedAndLoadedBack()
        {
            Configure(form =>
            {
                // The defaults are the delimited panel and a double-quote text qualifier.
                Assert.True(Gui.Find<Control>(form, "delimitedPanel").Visible);
                Assert.Equal("\"", Gui.Find<TextBox>(form, "textQualifierInput").Text);
                // The C# literal "\\t" is a backslash followed by t, two characters, and the
                // config keeps them as typed.
                Gui.SetText(form, "delimiterInput", "\\t");
                Gui.SetText(form, "textQualifierInput", "");
                Gui.Find<CheckBox>(form, "firstRowCheckBox").Checked = false;
                // The link opens the columns dialog, and the second handler adds the two columns
                // there before the form is saved.
                Gui.RaiseClick(Gui.Find<LinkLabel>(form, "columnLinkLabel"));
                Gui.Click(form, "saveButton");
            }, columns =>
            {
                DataGridView grid = Gui.Find<DataGridView>(columns, "columnGridView");
                grid.Rows.Add("name", "String");
                grid.Rows.Add("age", "Number");
                Gui.Click(columns, "okButton");
            });
            Dictionary<string, object> config = MiscUtil.readConfigFromFile(configFile);
            Assert.Equal("delimited", config["splitType"]);
            Assert.Equal("\\t", config["delimiter"]);
            Assert.Equal("", config["textQualifier"]);
            Assert.Equal(false, config["firstRowHasColumnNames"]);
            Assert.Equal("text", config["fileType"]);
            Assert.Equal(new[] { "name,String", "age,Number" }, Columns(config));

            // Loaded back; switching to another split type keeps the columns.
            Configure(form =>
            {
                Assert.Equal("\\t", Gui.Find<TextBox>(form, "delimiterInput").Text);
                Assert.False(Gui.Find<CheckBox>(form, "firstRowCheckBox").Checked);
                // The regex test splits the sample into its capture groups, one per line: ann,
                // then 31.
                SelectSplitType(form, "Regular Expression");
                Assert.True(Gui.Find<Control>(form, "regExPanel").Visible);
                Gui.SetText(form, "regExInput", "(\\w+);(\\d+)");
                Gui.Find<CheckBox>(form, "ignoreCaseCheckBox").Checked = true;
                Gui.SetText(form, "sampleInput", "ann;31");
                Gui.Click(form, "testButton");
                Assert.Equal("ann" + Environment.NewLine + "31", Gui.Find<TextBox>(form, "testResults").Text);
                Gui.Click(form, "saveButton");
            });
            config = MiscUtil.readConfigFromFile(configFile);
            Assert.Equal("regEx", config["splitType"]);
            Assert.Equal("(\\w+);(\\d+)", config["regEx"]);
            Assert.Equal(true, config["ignoreCase"]);
            Assert.Equal(new[] { "name,String", "age,Number" }, Columns(config));

            Configure(form =>
            {
                Assert.Equal("(\\w+);(\\d+)", Gui.Find<TextBox>(form, "regExInput").Text);
                SelectSplitType(form, "Fixed Position");
                // Fixed position hides the column link and edits columns in the form's own grid,
                // which already holds the name and type rows. Cells 2 and 3 are saved as the third
                // and fourth values. Row 1 sets only cell 2, so its fourth value is empty.
                Assert.False(Gui.Find<Control>(form, "columnLinkLabel").Visible);
                DataGridView grid = Gui.Find<DataGridView>(form, "columnGridView");
                Assert.Equal("age", grid.Rows[1].Cells[0].Value);
                grid.Rows[0].Cells[2].Value = 1;
                grid.Rows[0].Cells[3].Value = 3;
                grid.Rows[1].Cells[2].Value = 5;
                Gui.Click(form, "saveButton");
            });
            config = MiscUtil.readConfigFromFile(configFile);
            Assert.Equal("fixedPosition", config["splitType"]);
            Assert.Equal(new[] { "name,String,1,3", "age,Number,5," }, Columns(config));

            Configure(form =>
            {
                Assert.True(Gui.Find<Control>(form, "fixedPositionPanel").Visible);
                // The saved 5 must come back as an int, because Assert.Equal compares the boxed
                // cell value with 5. Cancel closes the form without saving.
                Assert.Equal(5, Gui.Find<DataGridView>(form, "columnGridView").Rows[1].Cells[2].Value);
                Gui.Click(form, "cancelButton");
            });
        }

        [Fact]
        public void InvalidSettingsAreNotSaved()
        {
            // Each rejected save shows a message and leaves the form open. The handlers after this
            // one answer those messages in order.
            Configure(form =>
            {
                Gui.SetText(form, "delimiterInput", "ab");
                Gui.Click(form, "saveButton");
                Gui.SetText(form, "delimiterInput", "\\u0009");
                Gui.SetText(form, "textQualifierInput", "''");
                Gui.Click(form, "saveButton");
                // In the columns dialog, an empty name and then a duplicate name are each refused.
                // The dialog stays open and is cancelled, so no columns are set.
                Gui.RaiseClick(Gui.Find<LinkLabel>(form, "columnLinkLabel"));
                SelectSplitType(form, "Regular Expression");
                // An unbalanced pattern is reported as invalid, and a pattern without a capture
                // group is refused as well.
                Gui.SetText(form, "regExInput", "(\\w+");
                Gui.Click(form, "saveButton");
                Gui.SetText(form, "regExInput", "\\w+");
                Gui.Click(form, "saveButton");
                SelectSplitType(form, "Fixed Position");
                // Fixed position with every row cleared is refused for having no column.
                Gui.Find<DataGridView>(form, "columnGridView").Rows.Clear();
                Gui.Click(form, "saveButton");
                Assert.True(form.Visible);
                Gui.Click(form, "cancelButton");
            }, Gui.Message("Invalid Setting", "delimiter"), Gui.Message("Invalid Setting", "text qualifier"),
            columns =>
            {
                DataGridView grid = Gui.Find<DataGridView>(columns, "columnGridView");
                grid.Rows.Add("", "String");
                Gui.Click(columns, "okButton");
                grid.Rows[0].Cells[0].Value = "name";
                grid.Rows.Add("name", "Number");
                Gui.Click(columns, "okButton");
                Assert.True(columns.Visible);
                Gui.Click(columns, "cancelButton");
            }, Gui.Message("", "enter a column name"), Gui.Message("", "unique"),
                Gui.Message("Invalid Setting", "invalid"), Gui.Message("Invalid Setting", "capture group"),
                Gui.Message("", "at least one column"));
            // None of the attempts wrote a config file.
            Assert.False(File.Exists(configFile));
        }
    }
}

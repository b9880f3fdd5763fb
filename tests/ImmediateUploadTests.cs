/*
 * Drives the DirectUploadList window through its menus and answers each form, message and file
 * dialog it opens with handlers listed in the order those windows appear. Each test then checks
 * three things that must agree: the rows in the list view, the upload list kept by UploadInfo, and
 * the files left on disk or received by the server the saved settings point to. The constructor
 * empties the kept upload list first, so the order checks see only the current test's uploads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using welsaRio.DataSynchronizer.gui;
using welsaRio.Util;
using Xunit;

namespace welsaRio.Tests
{
    /// <summary>
    /// Immediate uploads through DirectUploadList as the main window holds it, with the server
    /// stand-in.
    /// </summary>
    public class ImmediateUploadTests : IDisposable
    {
        private readonly ServerStandIn server;
        private readonly string folder;

        /// <summary>
        /// Every test starts from a freshly initialised environment and its own server, with
        /// settings aimed at that server's URL and user. Saving an empty upload list means the
        /// window loads with no rows.
        /// </summary>
        public ImmediateUploadTests()
        {
            TestEnvironment.Init();
            server = new ServerStandIn();
            TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
            UploadInfo.SaveUploadInfos(new List<UploadInfo>());
            folder = TestEnvironment.NewFolder("immediate");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Builds one sheet with the header Name above the single value a, names A1:A2 as Names,
        /// saves it at folder/name and returns that path. The scheduled and install tests reuse it
        /// for their workbooks.
        /// </summary>
        internal static string MakeWorkbook(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Data");
                sheet.Cell(1, 1).Value = "Name";
                sheet.Cell(2, 1).Value = "a";
                sheet.Range("A1:A2").AddToNamed("Names");
                workbook.SaveAs(path);
            }
            return path;
        }

        /// <summary>
        /// Returns a handler that types the path into fileInput and presses upload. It is used
        /// where the file is given as text rather than picked through the browse dialog.
        /// </summary>
        private static Action<Form> ChooseFile(string fileName)
        {
            return form =>
            {
                Gui.SetText(form, "fileInput", fileName);
                Gui.Click(form, "uploadButton");
            };
        }

        [Fact]
        public void ExcelUploadGoesToTheTopOfTheKeptList()
        {
            string first = MakeWorkbook(folder, "first.xlsx");
            string second = MakeWorkbook(folder, "second.xlsx");
            UploadListView view = null;
            // The handlers run in this order: the form from the first menu click and its three
            // messages, then the form from the second click, the browse dialog it opens and its
            // success message, and last the success message for the re-upload of the selected row.
            Gui.Run(() =>
            {
                DirectUploadList list = new DirectUploadList();
                using (Gui.Host(list))
                {
                    view = Gui.Find<UploadListView>(list, "uploadListView");
                    Gui.MenuItem(list, "excelFileToolStripMenuItem").PerformClick();
                    Gui.MenuItem(list, "excelFileToolStripMenuItem").PerformClick();
                    // The newest upload heads the list: second was uploaded after first, so the
                    // order is second, first.
                    Assert.Equal(new[] { second, first }, view.Uploads.Select(u => u.fileName));
                    // Uploading a listed file again moves it to the top.
                    view.SelectedIndex = 1;
                    Gui.MenuItem(list, "uploadSelectedMenuItem").PerformClick();
                }
            }, form =>
            {
                // An empty upload gives "No File" and a missing path gives "File Not Found". The
                // form stays visible after both, so the file can still be corrected before first
                // is uploaded.
                Assert.IsType<DirectUploadForm>(form);
                Gui.Click(form, "uploadButton");
                Gui.SetText(form, "fileInput", Path.Combine(folder, "missing.xlsx"));
                Gui.Click(form, "uploadButton");
                Assert.True(form.Visible);
                ChooseFile(first)(form);
            }, Gui.Message("No File", "choose a file"),
                Gui.Message("File Not Found", "missing.xlsx"),
                Gui.Message("Upload Successful", "has been uploaded"),
                form =>
                {
                    // Browsing puts the path chosen in the file dialog into fileInput before
                    // upload is pressed.
                    Gui.Click(form, "browseButton");
                    Assert.Equal(second, Gui.Find<TextBox>(form, "fileInput").Text);
                    Gui.Click(form, "uploadButton");
                }, Gui.ChooseFile(second), Gui.Message("Upload Successful", "has been uploaded"),
                Gui.Message("Upload Successful", "has been uploaded"));

            // Re-uploading row 1 (first) brings it back to the top, giving first, second. The kept
            // UploadInfo list has the same order, and the entry holds the result text of its
            // upload.
            Assert.Equal(new[] { first, second }, view.Uploads.Select(u => u.fileName));
            Assert.StartsWith("The workbook extract", view.Uploads[0].uploadResults);
            Assert.Equal(new[] { first, second }, UploadInfo.GetUploadInfos().Select(u => u.fileName));
            // An immediate upload leaves no status file behind for its source.
            Assert.False(File.Exists(MiscUtil.GetFullStatusFileName(first)));
            // The file dialog opens next time in the folder of the file chosen.
            Assert.Equal(folder, MiscUtil.getLastDirectory());
        }

        [Fact]
        public void TextUploadCarriesItsConfigAndRemoveDropsIt()
        {
            // The Guid gives the file a name of its own, so its config file and the uploaded name
            // belong to this test alone.
            string text = Path.Combine(folder, "people-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(text, "name;age\nann;31\n");
            string configFile = MiscUtil.GetFullConfigFileName(text);
            UploadListView view = null;
            // This starts as true, so the check after Run fails if the menu step never set it.
            bool menuWithoutSelection = true;
            Gui.Run(() =>
            {
                DirectUploadList list = new DirectUploadList();
                // The file is open for reading in another program meanwhile.
                using (File.OpenRead(text))
                using (Gui.Host(list))
                {
                    view = Gui.Find<UploadListView>(list, "uploadListView");
                    Gui.MenuItem(list, "textFileToolStripMenuItem").PerformClick();
                    // A text upload is recorded with the file type text.
                    Assert.Equal("text", view.Uploads[0].fileType);

                    ContextMenuStrip menu = Gui.Find<ListView>(view, "listView1").ContextMenuStrip;
                    // With no row selected, showing the context menu must leave it hidden. The
                    // result is kept and checked once Run returns.
                    view.SelectedIndex = -1;
                    menu.Show(view, new System.Drawing.Point(10, 30));
                    menuWithoutSelection = menu.Visible;
                    view.SelectedIndex = 0;
                    Gui.ClickContextMenuItem(view, "Remove");
                }
            }, ChooseFile(text), form =>
            {
                // After the file is chosen, the text config form opens before the upload. A
                // semicolon delimiter matches the file's header name;age.
                Assert.IsType<welsaRio.DataSynchronizer.TextConfigForm>(form);
                Gui.SetText(form, "delimiterInput", ";");
                Gui.Click(form, "saveButton");
            }, Gui.Message("Upload Successful", "has been uploaded"),
                Gui.Message("Remove Immediate Upload", Path.GetFileName(text), DialogResult.Yes));

            Assert.False(menuWithoutSelection);
            // The config travels to the server as the file name plus .config.json and carries the
            // delimiter set in the form.
            Assert.Contains("\"delimiter\":\";\"", File.ReadAllText(server.Uploaded(Path.GetFileName(text) + ".config.json")));
            Assert.Empty(view.Uploads);
            Assert.Empty(UploadInfo.GetUploadInfos());
            // Removing takes the row out of the view and the kept list and deletes the local
            // config file, but the data file itself stays.
            Assert.False(File.Exists(configFile));
            Assert.True(File.Exists(text));
        }
    }
}

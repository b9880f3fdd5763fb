using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using welsaRio.DataSynchronizer.gui;
using Xunit;

namespace welsaRio.Tests
{
    public class ImmediateUploadTests
    {
        public ImmediateUploadTests()
        {
            TestEnvironment.Init();
        }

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

        [Fact]
        public void ExcelUploadFromTheDialogGoesToTheTopOfTheList()
        {
            using (ServerStandIn server = new ServerStandIn())
            {
                TestEnvironment.SaveSettings(server.Url, ServerStandIn.USER, ServerStandIn.PASSWORD);
                string folder = TestEnvironment.NewFolder("immediate");
                string book = MakeWorkbook(folder, "sales.xlsx");
                UploadListView view = null;
                Gui.Run(() =>
                {
                    DirectUploadList list = new DirectUploadList();
                    Form host = Gui.Host(list);
                    view = Gui.Find<UploadListView>(list, "uploadListView");
                    Gui.MenuItem(list, "excelFileToolStripMenuItem").PerformClick();
                    host.Dispose();
                }, form =>
                {
                    Assert.IsType<DirectUploadForm>(form);
                    Gui.SetText(form, "fileInput", book);
                    Gui.Click(form, "uploadButton");
                }, Gui.Message("Upload Successful", "has been uploaded"));
                Assert.Equal(book, view.Uploads[0].fileName);
                Assert.True(File.Exists(server.Uploaded(Path.GetFileName(book) + ".wbx")) || Directory.GetFiles(server.UploadDir).Length > 0);
            }
        }
    }
}

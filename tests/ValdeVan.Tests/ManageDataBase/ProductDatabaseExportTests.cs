using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ManageDataBase;
using Xunit;

namespace ValdeVan.Tests.ManageDataBase
{
    // The export dialog of a product database table (ExportDataBase): the lines it writes, as its preview shows them.
    public class ProductDatabaseExportTests
    {
        // With the dialog's defaults (semicolon, no text qualifier, a header line), a description holding a semicolon stays one column.
        [Fact]
        public void AValueHoldingTheDelimiterStaysOneColumn()
        {
            DataTable table = new DataTable("Products");
            table.Columns.Add("~DKIPartNumber");
            table.Columns.Add("~DKIDescription");
            table.Rows.Add("100002", "Valve; 1/4");
            using (ExportDataBase dialog = new ExportDataBase(table, 0, 0, false))
            {
                dialog.Show();

                Assert.Equal("100002;\"Valve; 1/4\"", dialog.ExportLines[1]);
            }
        }

        // Exported with double quotes, a description holding a quote and the delimiter reads back whole through the import dialog.
        [Fact]
        public void AValueHoldingTheQualifierReadsBackWholeOnImport()
        {
            DataTable table = new DataTable("Products");
            table.Columns.Add("~DKIPartNumber");
            table.Columns.Add("~DKIDescription");
            table.Rows.Add("100002", "Valve \"A\"; 1/4");
            table.Rows.Add("100003", "Plug");
            string file = Path.Combine(Path.GetTempPath(), "products-" + System.Guid.NewGuid() + ".csv");
            try
            {
                using (ExportDataBase dialog = new ExportDataBase(table, 0, 0, false))
                {
                    dialog.Show();
                    ((RadioButton)dialog.Controls.Find("radioButtonDoubleQuote", true)[0]).Checked = true;
                    File.WriteAllLines(file, dialog.ExportLines);
                }
                using (ImportDataBase import = new ImportDataBase(file, false, null, "test"))
                {
                    import.Show();
                    // The file's character code, as the user picks it from the list (Mono names it otherwise than the guess),
                    // then the text qualifier, which reads the columns again.
                    ComboBox encoding = (ComboBox)import.Controls.Find("comboBoxEncoding", true)[0];
                    encoding.SelectedItem = encoding.Items.Cast<string>().First(item => item.StartsWith("65001 "));
                    ((RadioButton)import.Controls.Find("radioButtonNoQuote", true)[0]).Checked = true;
                    ((RadioButton)import.Controls.Find("radioButtonDoubleQuote", true)[0]).Checked = true;
                    import.ButtonOK.PerformClick();

                    Assert.Contains("Valve \"A\"; 1/4", import.ImportedTable.Rows[0].ItemArray);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

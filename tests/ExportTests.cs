/*
 * Checks two actions of the price form: exporting the shown products, which the Excel class writes
 * to excel_export.tsv when made visible, and copying the current product's name to the clipboard.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OrderPRO.Tests
{
    public class ExportTests
    {
        [Fact]
        public void ExportButton_WritesHeaderAndTheShownProducts()
        {
            App.Run(app =>
            {
                app.Select(app.Node("Склад Север", "Крепёж"));
                app.Field<Button>("button1").PerformClick();
                App.Until(() => File.Exists("excel_export.tsv"));
                string[] lines = File.ReadAllLines("excel_export.tsv");
                Assert.Equal("store_id\tID\tИД\tАРТИКУЛ\tНАИМЕНОВАНИЕ\tОСТАТОК\tКАРТИНКА\tЦЕНА\tЗАКАЗ\tСУММА", lines[0]);
                // Only the selected Крепёж node's two products appear; the bolt's image cell
                // exports empty, the nut's as System.Byte[].
                Assert.Equal(new[] { "1\t103\tF-103\tBL-8\tБОЛТ М8Х40 ОЦИНКОВАННЫЙ\t500\t\t3,25\t0\t0", "1\t104\tF-104\tNT-8\tГАЙКА М8 ОЦИНКОВАННАЯ\t800\tSystem.Byte[]\t1,1\t0\t0" }, lines.Skip(1));
            });
        }

        [Fact]
        public void CopyNameItem_PutsTheCurrentProductsNameOnTheClipboard()
        {
            App.Run(app =>
            {
                // The current cell is in ЦЕНА, so the name must come from the row.
                app.Grid.CurrentCell = app.Grid.Rows[1].Cells["ЦЕНА"];
                app.Field<ToolStripMenuItem>("копироватьНаименованиеToolStripMenuItem").PerformClick();
                Assert.Equal("ГАЙКА М8 ОЦИНКОВАННАЯ", Clipboard.GetText());
            });
        }
    }
}

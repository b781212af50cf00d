/*
 * Checks the form's state at startup: the logo is shown, the stores and their categories are
 * listed, the first store's four products are loaded with their picture column, and the title
 * carries the price-list date. It then checks that closing the main form disposes it.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OrderPRO.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ShowsLogoStoresFirstStoreWithPicturesAndDate_AndClosingEnds()
        {
            App.Run(app =>
            {
                Assert.NotNull(app.Field<PictureBox>("pictureBox1").Image);
                // Node texts are trimmed because the store captions may carry padding.
                Assert.Equal(new[] { "Склад Север", "Склад Юг" }, app.Price.treeView1.Nodes.Cast<TreeNode>().Select(n => n.Text.Trim()));
                Assert.Equal(new[] { "Все", "Инструмент", "Крепёж" }, app.Node("Склад Север").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Все", "Инструмент", "Крепёж" }, app.Node("Склад Юг").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "1", "1", "1", "1" }, app.Column("store_id"));
                Assert.True(app.Grid.Columns["КАРТИНКА"] is DataGridViewImageColumn && app.Grid.Columns["КАРТИНКА"].Visible);
                // Three of the four seeded products have picture bytes, and the fourth has none.
                Assert.Equal(3, app.Grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells["КАРТИНКА"].Value is byte[]));
                Assert.Equal("Прайс-лист от 2026-12-10", app.Price.Text);

                app.Main.Close();
                Assert.True(app.Main.IsDisposed);
            });
        }
    }
}

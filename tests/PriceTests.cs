/*
 * UI tests that drive the price-list form by calling its private event handlers by name and then
 * checking the grid, tree, labels, the settings file and the database. Each test runs in a fresh
 * App.Run session, so an order typed in one test does not carry into another. The Search and Key
 * helpers wrap the two handlers used most often. Many checks depend on the seeded starting data:
 * two stores, four products per store, and unit prices that produce the worked sums in the
 * asserts.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OrderPRO.Tests
{
    public class PriceTests
    {
        /// <summary>
        /// Calls the grid's KeyDown handler directly with the given key, so no real focus or
        /// keyboard input is needed.
        /// </summary>
        static void Key(App app, Keys key)
        {
            app.Call("dataGridViewPRICE_KeyDown", app.Grid, new KeyEventArgs(key));
        }

        static void Search(App app, string text)
        {
            app.Field<TextBox>("textBoxSearch").Text = text;
            // Clearing the flag before pressing Enter makes the wait below block until the new
            // load has finished, not return at once on a true value left over from the previous
            // load.
            app.Price.LoadPrice = false;
            app.Call("textBoxSearch_KeyDown", app.Field<TextBox>("textBoxSearch"), new KeyEventArgs(Keys.Enter));
            App.Until(() => app.Price.LoadPrice);
        }

        [Fact]
        public void Tree_StoreAllAndCategoryShowTheirProducts_AndHighlightTheNode()
        {
            App.Run(app =>
            {
                // Selecting a store node lists that store's products, and selecting a category
                // node narrows the list to that category.
                app.Select(app.Node("Склад Юг"));
                Assert.Equal(new[] { "МОЛОТОК СЛЕСАРНЫЙ 500 Г", "САМОРЕЗ ПО ДЕРЕВУ 4Х40" }, app.Column("НАИМЕНОВАНИЕ"));
                app.Select(app.Node("Склад Север", "Крепёж"));
                Assert.Equal(new[] { "БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "ГАЙКА М8 ОЦИНКОВАННАЯ" }, app.Column("НАИМЕНОВАНИЕ"));
                app.Select(app.Node("Склад Юг", "Все"));
                // Selecting the "Все" node under the second store shows every row with store_id 2.
                Assert.Equal(new[] { "2", "2" }, app.Column("store_id"));
                Assert.Equal(SystemColors.Highlight, app.Node("Склад Юг", "Все").BackColor);
                // Highlighting moves with the selection, so the previously selected node goes back
                // to white.
                Assert.Equal(Color.White, app.Node("Склад Север", "Крепёж").BackColor);
            });
        }

        [Fact]
        public void Search_MatchesNameWordsInOrderArticleAndCode_EmptyShowsAll()
        {
            App.Run(app =>
            {
                // The lower-case query matches upper-case names, and its words must appear in the
                // same order as in the name, so the reversed query below finds nothing.
                Search(app, "болт оцинк");
                Assert.Equal(new[] { "БОЛТ М8Х40 ОЦИНКОВАННЫЙ" }, app.Column("НАИМЕНОВАНИЕ"));
                Search(app, "оцинк болт");
                Assert.Empty(app.Column("НАИМЕНОВАНИЕ"));
                Search(app, "nt-8");
                Assert.Equal(new[] { "ГАЙКА М8 ОЦИНКОВАННАЯ" }, app.Column("НАИМЕНОВАНИЕ"));
                Search(app, "T-102");
                Assert.Equal(new[] { "ОТВЁРТКА КРЕСТОВАЯ PH2" }, app.Column("НАИМЕНОВАНИЕ"));
                Search(app, "");
                // An empty query restores all four rows of the current store.
                Assert.Equal(4, app.Grid.Rows.Count);
            });
        }

        [Fact]
        public void Keyboard_DigitsBackspaceDeleteSetTheOrder_AndSaveItWithTheSum()
        {
            App.Run(app =>
            {
                // The letter in "1x2" is ignored and the digits are appended, giving "12". One
                // Backspace leaves 1 × 3.25 = 3.25, and a second Backspace clears the order in the
                // database as well.
                app.Type("БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "1x2");
                Assert.Equal("12", app.Grid.CurrentRow.Cells["ЗАКАЗ"].Value.ToString());
                Key(app, Keys.Back);
                Assert.Equal(3.25m, Convert.ToDecimal(app.Grid.CurrentRow.Cells["СУММА"].Value));
                Key(app, Keys.Back);
                Assert.Equal(0L, App.Sql("SELECT zakaz + itogosum FROM price WHERE ident = 103"));
                app.Type("БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "3");
                app.Select(app.Node("Склад Север", "Крепёж"));
                // The order survives reloading the category, and 3 × 3.25 gives "9,75" in the
                // grid's comma-decimal format.
                Assert.Equal(new[] { "3", "9,75" }, new[] { app.Column("ЗАКАЗ")[0], app.Column("СУММА")[0] });
                app.Type("ГАЙКА М8 ОЦИНКОВАННАЯ", "5");
                Key(app, Keys.Delete);
                Assert.Equal("0", app.Grid.CurrentRow.Cells["ЗАКАЗ"].Value.ToString());
                Assert.Equal(0L, App.Sql("SELECT zakaz + itogosum FROM price WHERE ident = 104"));

                app.Grid.Focus();
                // Ctrl+F moves focus from the grid to the search box, and Ctrl+D in the box moves
                // it back.
                Key(app, Keys.F | Keys.Control);
                Assert.True(app.Field<TextBox>("textBoxSearch").Focused);
                app.Call("textBoxSearch_KeyDown", app.Field<TextBox>("textBoxSearch"), new KeyEventArgs(Keys.D | Keys.Control));
                Assert.True(app.Grid.Focused);
            });
        }

        [Fact]
        public void Pictures_UncheckedHidesThemWithLowRows_CheckedShowsThem()
        {
            App.Run(app =>
            {
                app.Toggle("label1");
                Assert.False(app.Grid.Columns["КАРТИНКА"].Visible);
                // Unchecking label1 hides the picture column and drops the row height from 100 to
                // 25. Checking it again restores both.
                Assert.Equal(25, app.Grid.Rows[0].Height);
                app.Toggle("label1");
                Assert.True(app.Grid.Columns["КАРТИНКА"].Visible);
                Assert.Equal(100, app.Grid.Rows[0].Height);
            });
        }

        [Fact]
        public void SelectedPositions_ListOrderedProductsOfAllStores_WithCountAndSum()
        {
            App.Run(app =>
            {
                app.Type("БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "3");
                app.Type("МОЛОТОК СЛЕСАРНЫЙ 300 Г", "12");
                app.Select(app.Node("Склад Юг"));
                app.Type("САМОРЕЗ ПО ДЕРЕВУ 4Х40", "1");
                // Toggling label2 lists the ordered rows from both stores, together with each
                // row's store, the order count and the total.
                app.Toggle("label2");
                Assert.Equal(new[] { "БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "МОЛОТОК СЛЕСАРНЫЙ 300 Г", "САМОРЕЗ ПО ДЕРЕВУ 4Х40" }, app.Column("НАИМЕНОВАНИЕ"));
                Assert.Equal(new[] { "Склад Север", "Склад Север", "Склад Юг" }, app.Column("СКЛАД"));
                Assert.True(app.Field<Button>("buttonSendZakaz").Visible);
                Assert.Equal("3", app.Field<Label>("labelZakazCount").Text);
                // The group separator is read from the ru-RU culture instead of being written into
                // the string, because that culture's separator is a space character that is hard
                // to type.
                string group = new CultureInfo("ru-RU").NumberFormat.NumberGroupSeparator;
                Assert.Equal("3" + group + "016,5", app.Field<Label>("labelSum").Text);

                app.Toggle("label2");
                Assert.False(app.Field<Button>("buttonSendZakaz").Visible);
                // Toggling label2 off returns to the last selected store, which is the second one.
                Assert.Equal(new[] { "2", "2" }, app.Column("store_id"));
            });
        }

        [Fact]
        public void PictureClick_OpensTheProductsPicture_NoPictureOpensNothing()
        {
            App.Run(app =>
            {
                // Both rows' picture cells are clicked, but Single() requires exactly one viewer,
                // so only one of the two products may open a picture.
                foreach (string name in new[] { "БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "ГАЙКА М8 ОЦИНКОВАННАЯ" })
                {
                    DataGridViewRow row = app.Row(name);
                    app.Grid.CurrentCell = row.Cells["КАРТИНКА"];
                    app.Call("dataGridViewPRICE_CellClick", app.Grid, new DataGridViewCellEventArgs(app.Grid.Columns["КАРТИНКА"].Index, row.Index));
                }
                FormViewIMAGE view = Application.OpenForms.OfType<FormViewIMAGE>().Single();
                Assert.Equal("ГАЙКА М8 ОЦИНКОВАННАЯ", view.Text);
                // The pixel check ties the displayed image to the product's stored picture.
                Assert.Equal(Color.FromArgb(40, 80, 200), ((Bitmap)view.pictureBox1.Image).GetPixel(0, 0));
            });
        }

        [Fact]
        public void ColumnWidths_ChangedWidthIsSavedAndUsedNextLoad_UnsavedGets100()
        {
            App.Run(app =>
            {
                Assert.Equal(new[] { 77, 100 }, new[] { app.Grid.Columns["АРТИКУЛ"].Width, app.Grid.Columns["ИД"].Width });
                app.Grid.Columns["НАИМЕНОВАНИЕ"].Width = 222;
                // Substring(13) skips "НАИМЕНОВАНИЕ=", which is 12 letters plus the equals sign.
                // The new width is written as soon as the column is resized.
                Assert.Equal("222", File.ReadAllLines("settings.ini").Single(l => l.StartsWith("НАИМЕНОВАНИЕ=")).Substring(13));
                app.Select(app.Node("Склад Юг"));
                Assert.Equal(222, app.Grid.Columns["НАИМЕНОВАНИЕ"].Width);
            }, dir => File.WriteAllText(Path.Combine(dir, "settings.ini"), "[dataGridViewPRICE]\nАРТИКУЛ=77\n"));
        }

        [Fact]
        public void CheckPometkaOrder_SumsTheMarks()
        {
            // On the seeded data the mark total is 3.
            App.Run(app => Assert.Equal(3, app.Price.checkPometkaORDER()));
        }
    }
}

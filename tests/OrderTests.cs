/*
 * Tests sending and listing orders against a live MySQL server. Clear removes orders of clients
 * 1001 and 2002 before a test, Server reads rows back as strings joined by '|', and Send enters
 * quantities in two stores, shows the chosen positions and presses send while Answer handles the
 * dialogs that follow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lordavio;
using MySql.Data.MySqlClient;
using Xunit;

namespace OrderPRO.Tests
{
    // Against the order server that .ci/run starts, with the settings of src/autorization.ini.
    public class OrderTests
    {
        static List<string> Server(string sql)
        {
            // Reads the ini next to the test binary, not the per-test copy, so checks still reach
            // the real server when a test changes Host.
            var INI = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "autorization.ini"));
            var rows = new List<string>();
            using (var connection = new MySqlConnection($"Server={INI.ReadINI("Server", "Host")};Database={INI.ReadINI("Server", "Database")};User Id={INI.ReadINI("Server", "User")};Password={INI.ReadINI("Server", "Password")};SslMode=none;Character Set=utf8"))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader[i], CultureInfo.InvariantCulture))));
            }
            return rows;
        }

        static void Clear()
        {
            // Specification lines are found through their orders, so they must be deleted before
            // the orders themselves.
            Server("DELETE S FROM orders_specification S JOIN orders O ON O.id = S.order_id WHERE O.client_id IN ('1001', '2002'); DELETE FROM orders WHERE client_id IN ('1001', '2002')");
        }

        // Orders in both stores, opens the selected positions and presses "Отправить заказ".
        static List<string> Send(App app, params object[] answers)
        {
            app.Type("БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "3");
            app.Type("МОЛОТОК СЛЕСАРНЫЙ 300 Г", "12");
            app.Select(app.Node("Склад Юг"));
            app.Type("САМОРЕЗ ПО ДЕРЕВУ 4Х40", "1");
            app.Toggle("label2");
            // Set up before the click because the dialogs are modal and open inside PerformClick;
            // the timer answers them from their modal loop.
            List<string> captions = app.Answer(answers);
            app.Field<Button>("buttonSendZakaz").PerformClick();
            App.Until(() => captions.Count == answers.Length);
            App.Pump(300);
            return captions;
        }

        [Fact]
        public void Send_WritesAnOrderPerStoreWithItsProducts_AndClearsTheQuantities()
        {
            Clear();
            App.Run(app =>
            {
                // Answers three dialogs in turn: Yes, then the comment text, then OK on the last,
                // which is checked by its caption.
                List<string> captions = Send(app, DialogResult.Yes, "Доставка утром", DialogResult.OK);
                Assert.Equal("ООО \"Северный склад\"", captions[2]);
                Assert.Equal(0L, App.Sql("SELECT SUM(zakaz) + SUM(itogosum) FROM price"));
                Assert.False(app.Price.checkBoxSelectALL.Checked);
            });
            // Store 1 totals 12 × 250.50 + 3 × 3.25 = 3006.00 + 9.75 = 3015.75; store 2 totals 1 ×
            // 0.75 = 0.75.
            Assert.Equal(new[] { "1|3015.75|Доставка утром", "2|0.75|Доставка утром" }, Server("SELECT store_id, sum_doc, notes FROM orders WHERE client_id = '1001' ORDER BY store_id"));
            Assert.Equal(new[] { "1|101|12|250.50|T-101|МОЛОТОК СЛЕСАРНЫЙ 300 Г", "1|103|3|3.25|F-103|БОЛТ М8Х40 ОЦИНКОВАННЫЙ", "2|202|1|0.75|F-202|САМОРЕЗ ПО ДЕРЕВУ 4Х40" },
                Server("SELECT O.store_id, S.product_id, S.quantity, S.price, S.product_code, S.product_name FROM orders_specification S JOIN orders O ON O.id = S.order_id WHERE O.client_id = '1001' ORDER BY O.store_id, S.product_id"));
        }

        [Fact]
        public void Send_ServerUnreachable_SaysSoAndKeepsTheQuantities()
        {
            // The Host value carries ";Port=9" into the connection string, pointing it at a local
            // port where the test expects no server.
            App.Run(app =>
            {
                List<string> captions = Send(app, DialogResult.Yes, "", DialogResult.OK);
                Assert.Equal("Ошибка", captions[2]);
                // 16 is 3 + 12 + 1: nothing is cleared when no order was sent.
                Assert.Equal(16L, App.Sql("SELECT SUM(zakaz) FROM price"));
                Assert.True(app.Price.checkBoxSelectALL.Checked);
            }, dir => new IniFile(Path.Combine(dir, "autorization.ini")).WriteINI("Server", "Host", "127.0.0.1;Port=9"));
        }

        [Fact]
        public void Send_ServerRefusesALine_ThatStoresOrderIsNotWritten_AndOnlyItsQuantitiesStay()
        {
            Clear();
            // Lengthens the id of product 202 by a dash and 60 zero digits so the server refuses
            // that line.
            App.Run(app =>
            {
                List<string> captions = Send(app, DialogResult.Yes, "", DialogResult.OK);
                Assert.Equal("Ошибка", captions[2]);
                Assert.Equal("2:1", App.Sql("SELECT group_concat(store_id || ':' || zakaz) FROM price WHERE zakaz > 0"));
            }, dir => App.Sql("UPDATE price SET id = id || '-' || hex(zeroblob(30)) WHERE ident = 202"));
            // With a LEFT JOIN, an order header written without lines would show a count of 0;
            // only store 1's order with its 2 lines exists.
            Assert.Equal(new[] { "1|2" }, Server("SELECT O.store_id, COUNT(S.id) FROM orders O LEFT JOIN orders_specification S ON S.order_id = O.id WHERE O.client_id = '1001' GROUP BY O.id"));
        }

        [Fact]
        public void Archive_ListsThisClientsOrdersNewestFirst()
        {
            Clear();
            // Inserted in this order, 'второй' gets the higher id, and the 2002 order must not
            // appear.
            Server("INSERT INTO orders (client_id, store_id, sum_doc, notes) VALUES ('1001', 1, 10.5, 'первый'), ('2002', 1, 99, 'чужой'), ('1001', 2, 20, 'второй')");
            App.Run(app =>
            {
                string[] notes = null;
                app.Answer((Action<Form>)(form => notes = ((FormARCHIVE)form).dataGridViewARCHIVE.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["КОММЕНТАРИЙ"].Value.ToString()).ToArray()));
                app.Field<ToolStripMenuItem>("архивЗаказовToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "второй", "первый" }, notes);
            });
        }
    }
}

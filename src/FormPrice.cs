/*
 * Shows a price list held in the local SQLite file price.db in a grid, lets the user type order
 * quantities row by row, and sends the ordered rows to a MySQL server as one order per store.
 * priceshow is the single loader: tree selection, Enter in the search box, the picture toggle and
 * the selected-items toggle each build a SELECT from the highlighted tree node and the search
 * text, and priceshow fills dtCloned from it and rebinds the grid. Key handlers edit the ЗАКАЗ and
 * СУММА cells in place and write each change straight back to the price table by ident and
 * store_id. buttonSendZakaz_Click reads those stored quantities, posts them in per-store MySQL
 * transactions and then zeroes them locally. Column widths are saved to and restored from
 * settings.ini.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Reflection;
using System.Data;
using System.Threading.Tasks;
using System.Linq;
using Lordavio;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using Excel = Microsoft.Office.Interop.Excel;
using System.Dynamic;
using System.Text;
using System.Globalization;

namespace OrderPRO
{
    public partial class FormPrice : Form
    {
        public string road;
        /// <summary>
        /// Main form passed to the constructor; its OrgCode becomes the client_id of each order
        /// sent.
        /// </summary>
        FormMAIN FormMAIN;
        /// <summary>
        /// Table the grid is currently bound to, replaced by each priceshow call. The Excel export
        /// and the order total both read it, so they reflect whichever view was loaded last.
        /// </summary>
        DataTable dtCloned = new DataTable();
        /// <summary>
        /// Becomes true once priceshow has finished a full load; the early returns for an empty
        /// tree leave it unchanged.
        /// </summary>
        public bool LoadPrice = false;

        public FormPrice(FormMAIN FormMAIN1)
        {
            InitializeComponent();
            // Double buffering is switched on for the grid right after the designer creates it,
            // before any data is bound.
            SetDoubleBuffered(dataGridViewPRICE, true);
            this.FormMAIN = FormMAIN1;
        }

        /// <summary>
        /// Control.DoubleBuffered, SetStyle and UpdateStyles are not public, so they are reached
        /// through reflection. If the DoubleBuffered property cannot be found, nothing is changed
        /// at all. The style flags make the control paint entirely in WM_PAINT into an off-screen
        /// buffer, which cuts flicker when the grid with tall picture rows scrolls.
        /// </summary>
        public void SetDoubleBuffered(System.Windows.Forms.Control c, bool value)
        {
            PropertyInfo pi = typeof(System.Windows.Forms.Control).GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty);
            if (pi != null)
            {
                pi.SetValue(c, value, null);
                MethodInfo mi = typeof(System.Windows.Forms.Control).GetMethod("SetStyle",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod);
                if (mi != null)
                {
                    mi.Invoke(c, new object[]
                    {
                        ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                        true
                    });
                }
                // UpdateStyles applies the style bits just set to the control's live window.
                mi = typeof(System.Windows.Forms.Control).GetMethod("UpdateStyles",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod);
                if (mi != null)
                {
                    mi.Invoke(c, null);
                }
            }
        }

        string FileName = string.Empty;
        private FormWait FormWait = new FormWait();
        /// <summary>
        /// Tree node currently drawn as selected. treeView1_AfterSelect uses it to restore the
        /// previous node's colours, and textBoxSearch_KeyDown uses it to decide which store or
        /// category filter to add.
        /// </summary>
        private TreeNode node = new TreeNode();

        /// <summary>
        /// Loads the rows of a query into dtCloned and binds them to the grid, optionally
        /// rebuilding the store and category tree first. The text 1=1 in the query is replaced by a
        /// filter on the first store in the tree, so "... WHERE 1=1" with a first store node named
        /// 7 becomes "... WHERE store_id = 7". The query must return the columns aliased store_id,
        /// ID, ИД, АРТИКУЛ, НАИМЕНОВАНИЕ, ОСТАТОК, КАРТИНКА, ЦЕНА, ЗАКАЗ and СУММА, because the
        /// column setup below looks each of them up by name. The body contains no await, so a call
        /// runs to completion before control returns to the caller.
        /// </summary>
        public async void priceshow(string SQLite, bool UpdateTree)
        {
            // Unbinding first drops the columns generated for the previous result. Without it, a
            // query with a different column set, such as the one that adds СКЛАД, would leave
            // stale columns behind.
            dataGridViewPRICE.DataSource = null;
            string connectPRICE = $@"Data Source=price.db;Version=3;New=True;Compress=True;";

            // Every call in this file passes false, so the tree is only built when priceshow is
            // called with true from outside this form. A rebuild appends nodes to treeView1 and
            // does not clear it first.
            if (UpdateTree)
            {
                #region Обновление дерева магазинов и категорий
                // The store list is the StoresCode value from autorization.ini, placed as it
                // stands inside the IN (...) list. For the query to parse, the value has to be a
                // comma-separated list of store ids.
                IniFile INI = new IniFile("autorization.ini");

                DataTable tableStore = new DataTable();
                using (SQLiteConnection ConnectionPRICE = new SQLiteConnection(connectPRICE))
                using (SQLiteDataAdapter dataAdapterPRICE = new SQLiteDataAdapter($@"Select id, name from stores WHERE id IN ({INI.ReadINI("Stores", "StoresCode")}) ORDER BY name ASC", ConnectionPRICE))
                {
                    dataAdapterPRICE.Fill(tableStore);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                // Each store becomes a top-level node whose Name holds the store id and whose Text
                // is the store name followed by spaces. The selection handlers read the id back
                // from Name.
                foreach (DataRow rowStore in tableStore.Rows)
                {
                    TreeNode parent = new TreeNode();
                    parent.Name = rowStore[0].ToString();
                    parent.Text = rowStore[1].ToString() + "         ";
                    parent.NodeFont = new Font(treeView1.Font.FontFamily, 10, FontStyle.Bold);

                    // The first child of every store is "Все". The handlers match this Text to
                    // show the whole store rather than a single category.
                    TreeNode children = new TreeNode();
                    children.Name = "Все";
                    children.Text = "Все";
                    children.NodeFont = new Font(treeView1.Font.FontFamily, 11);
                    parent.Nodes.Add(children);

                    // Only categories that have price rows in this store are listed: the inner
                    // join with price is grouped back to one row per category.
                    DataTable tableCategories = new DataTable();
                    using (SQLiteConnection ConnectionPRICE = new SQLiteConnection(connectPRICE))
                    using (SQLiteDataAdapter dataAdapterPRICE = new SQLiteDataAdapter($@"Select C.id, C.name from categories C INNER JOIN price P on P.categories_id = C.id AND P.store_id = @store_id GROUP BY C.id, C.name ORDER BY C.name ASC ", ConnectionPRICE))
                    {
                        dataAdapterPRICE.SelectCommand.Parameters.AddWithValue("@store_id", rowStore[0]);
                        dataAdapterPRICE.Fill(tableCategories);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }

                    foreach (DataRow rowCategories in tableCategories.Rows)
                    {
                        children = new TreeNode();
                        children.Name = rowCategories[0].ToString();
                        children.Text = rowCategories[1].ToString();
                        children.NodeFont = new Font(treeView1.Font.FontFamily, 10);
                        parent.Nodes.Add(children);
                    }

                    treeView1.Nodes.Add(parent);
                }

                // On a first build nothing is selected, so the first store's "Все" node is
                // selected and expanded. It is coloured by hand and stored in node, the same way
                // treeView1_AfterSelect marks its selection.
                if (treeView1.Nodes.Count > 0)
                {
                    if (treeView1.SelectedNode == null)
                    {
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
                        treeView1.Nodes[0].ExpandAll();
                        node = treeView1.Nodes[0].Nodes[0];
                        treeView1.Nodes[0].Nodes[0].BackColor = SystemColors.Highlight;
                        treeView1.Nodes[0].Nodes[0].ForeColor = Color.White;
                        this.ActiveControl = treeView1;
                        treeView1.Focus();
                    }
                }
                else
                    return;
                #endregion
            }

            // With no stores there is nothing to filter by, so the grid stays unbound.
            if (treeView1.Nodes.Count == 0)
            {
                return;
            }

            //Обновление DataTable
            DataTable dsPRICE = new DataTable();
            using (SQLiteConnection ConnectionPRICE = new SQLiteConnection(connectPRICE))
            using (SQLiteDataAdapter dataAdapterPRICE = new SQLiteDataAdapter(SQLite.Replace("1=1", "store_id = " + treeView1.Nodes[0].Name), ConnectionPRICE))
            {
                dataAdapterPRICE.Fill(dsPRICE);
                // Clone copies only the schema. ОСТАТОК and ЦЕНА are switched to Decimal while the
                // clone is still empty, because a DataColumn's type cannot change once the table
                // holds rows. ImportRow then converts each value, so these columns hold decimals
                // and sort as numbers.
                dtCloned = dsPRICE.Clone();
                dtCloned.Columns["ОСТАТОК"].DataType = typeof(Decimal);
                dtCloned.Columns["ЦЕНА"].DataType = typeof(Decimal);

                foreach (DataRow row in dsPRICE.Rows)
                {
                    dtCloned.ImportRow(row);
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();

                // When checkBoxHidePictures is checked, rows are 100 pixels high to fit the
                // images; when it is unchecked, rows are 25 pixels. RowTemplate only affects rows
                // created after it is set, so it has to change before the rebinding below.
                if (checkBoxHidePictures.Checked == false)
                {
                    dataGridViewPRICE.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    dataGridViewPRICE.RowTemplate.Height = 25;
                }
                else
                {
                    dataGridViewPRICE.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    dataGridViewPRICE.RowTemplate.Height = 100;
                }

                // A previously inserted image column is removed so that it does not survive the
                // rebind. After binding, if the grid has no column named КАРТИНКА, a
                // DataGridViewImageColumn bound to that field is inserted at the data column's
                // position, so the stored bytes render as pictures.
                if (dataGridViewPRICE.Columns["КАРТИНКА"] != null)
                {
                    dataGridViewPRICE.Columns.Remove("КАРТИНКА");
                }
                dataGridViewPRICE.DataSource = dtCloned;
                if (dataGridViewPRICE.Columns["КАРТИНКА"] == null)
                {
                    dataGridViewPRICE.Columns.Insert(dtCloned.Columns["КАРТИНКА"].Ordinal, new DataGridViewImageColumn { Name = "КАРТИНКА", DataPropertyName = "КАРТИНКА" });
                }
            }

            //Стиль заголовка таблицы
            dataGridViewPRICE.DefaultCellStyle.Font = new Font("Arial", 10);
            // Header cells use the body's font family at 9 pt bold.
            dataGridViewPRICE.ColumnHeadersDefaultCellStyle.Font = new Font(dataGridViewPRICE.DefaultCellStyle.Font.FontFamily, 9, FontStyle.Bold);
            dataGridViewPRICE.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
            dataGridViewPRICE.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Wrapping lets long product names span several lines in the taller picture rows.
            dataGridViewPRICE.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            ((DataGridViewImageColumn)dataGridViewPRICE.Columns["КАРТИНКА"]).ImageLayout = DataGridViewImageCellLayout.Zoom;
            // store_id and ID stay in the grid even though they are hidden. Every quantity update
            // reads them from the current row to build its WHERE clause.
            dataGridViewPRICE.Columns["store_id"].Visible = false;
            dataGridViewPRICE.Columns["ID"].Visible = false;

            dataGridViewPRICE.Columns["ИД"].ReadOnly = true;
            dataGridViewPRICE.Columns["АРТИКУЛ"].ReadOnly = true;
            dataGridViewPRICE.Columns["ОСТАТОК"].ReadOnly = true;
            dataGridViewPRICE.Columns["НАИМЕНОВАНИЕ"].ReadOnly = true;

            // When pictures are hidden, the column is hidden. Otherwise it gets a fixed 105 px
            // width and a white background. Its selection colour is also white, so images are not
            // tinted by the LightGreen selection colour the designer gives other cells.
            if (checkBoxHidePictures.Checked == false)
            {
                dataGridViewPRICE.Columns["КАРТИНКА"].Visible = false;
            }
            else
            {
                dataGridViewPRICE.Columns["КАРТИНКА"].DefaultCellStyle.BackColor = Color.White;
                dataGridViewPRICE.Columns["КАРТИНКА"].DefaultCellStyle.SelectionBackColor = Color.White;
                dataGridViewPRICE.Columns["КАРТИНКА"].Width = 105;
                dataGridViewPRICE.Columns["КАРТИНКА"].Resizable = DataGridViewTriState.False;
            }

            dataGridViewPRICE.Columns["ЦЕНА"].ReadOnly = true;
            dataGridViewPRICE.Columns["ЦЕНА"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewPRICE.Columns["ЦЕНА"].Resizable = DataGridViewTriState.False;
            dataGridViewPRICE.Columns["ЦЕНА"].Width = 66;

            dataGridViewPRICE.Columns["ОСТАТОК"].ReadOnly = true;
            dataGridViewPRICE.Columns["ОСТАТОК"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewPRICE.Columns["ОСТАТОК"].Resizable = DataGridViewTriState.False;
            dataGridViewPRICE.Columns["ОСТАТОК"].Width = 70;

            // ЗАКАЗ is read-only as well, so the grid never opens an editor on it. Digits typed
            // into the grid go to dataGridViewPRICE_KeyPress, which changes the cell value
            // directly.
            dataGridViewPRICE.Columns["ЗАКАЗ"].ReadOnly = true;
            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.BackColor = System.Drawing.Color.SkyBlue;
            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.SkyBlue;
            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.Font = new Font(dataGridViewPRICE.ColumnHeadersDefaultCellStyle.Font.FontFamily, 12, FontStyle.Bold);

            dataGridViewPRICE.Columns["ЗАКАЗ"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewPRICE.Columns["ЗАКАЗ"].Width = 65;
            dataGridViewPRICE.Columns["ЗАКАЗ"].Resizable = DataGridViewTriState.False;

            // СУММА holds the line total, quantity times price, computed by the key handlers.
            dataGridViewPRICE.Columns["СУММА"].ReadOnly = true;
            dataGridViewPRICE.Columns["СУММА"].DefaultCellStyle.ForeColor = Color.Black;
            dataGridViewPRICE.Columns["СУММА"].DefaultCellStyle.SelectionForeColor = Color.Black;
            dataGridViewPRICE.Columns["СУММА"].DefaultCellStyle.Font = new Font(
                dataGridViewPRICE.ColumnHeadersDefaultCellStyle.Font.FontFamily, 12, FontStyle.Bold);
            dataGridViewPRICE.Columns["СУММА"].DefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleRight;
            dataGridViewPRICE.Columns["СУММА"].Width = 80;
            dataGridViewPRICE.Columns["СУММА"].Resizable = DataGridViewTriState.False;

            // Each Width assignment, here and above, raises ColumnWidthChanged when the value
            // actually changes, and that handler writes the width to settings.ini. When the file
            // exists, each column's saved width replaces the default set above, and a value that
            // fails to parse gives 100. For example, a saved ЦЕНА of 90 replaces the 66 set above.
            if (File.Exists("settings.ini") == false)
            {
                // A missing settings.ini is created empty, and the defaults above are kept for
                // this load.
                StreamWriter sw = new StreamWriter("settings.ini", true);
                sw.Close();
            }
            else
            {
                try
                {
                    IniFile INI = new IniFile("settings.ini");
                    for (int i = 0; i < dataGridViewPRICE.ColumnCount; i++)
                    {
                        try
                        {
                            dataGridViewPRICE.Columns[i].Width = int.Parse(INI.ReadINI("dataGridViewPRICE", dataGridViewPRICE.Columns[i].Name));
                        }
                        catch
                        {
                            dataGridViewPRICE.Columns[i].Width = 100;
                        }
                    }
                }
                catch
                {

                }
            }

            // The window title shows the latest date_create_price in the table. An empty table
            // gives NULL, which prints as an empty string after the fixed text.
            using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
            {
                string querDATE = $@"SELECT max(date_create_price) from 'price' ";
                connectionSQLite.Open();
                using (SQLiteCommand commaDATE = new SQLiteCommand(querDATE, connectionSQLite))
                using (SQLiteDataReader readDATE = commaDATE.ExecuteReader())
                {
                    readDATE.Read();
                    this.Text = "Прайс-лист от " + readDATE[0]?.ToString();
                    readDATE.Close();
                }
                connectionSQLite.Close();
            }

            // The picture and selected-items toggles start hidden in the designer and are shown
            // the first time a load yields rows. Nothing in this form hides them again.
            if (dataGridViewPRICE.Rows.Count > 0)
            {
                label1.Visible = true;
                checkBoxHidePictures.Visible = true;
                label2.Visible = true;
                checkBoxSelectALL.Visible = true;
            }

            LoadPrice = true;
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AfterSelect is hooked here rather than in the designer, so selections made before Load
        /// do not run treeView1_AfterSelect.
        /// </summary>
        private async void FormPrice_Load(object sender, EventArgs e)
        {
            DoubleBuffered = true;
            ControlBox = false;
            WindowState = FormWindowState.Maximized;
            treeView1.AfterSelect += treeView1_AfterSelect;
        }

        /// <summary>
        /// Counts marked rows by summing check_order1 over the whole price table. An empty table,
        /// or a column that is all NULL, gives a NULL sum, which is returned as 0.
        /// </summary>
        public int checkPometkaORDER()
        {
            int count = 0;
            //Обновление DataTable
            using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
            {
                string querPRICE = $@"SELECT SUM(check_order1) from 'price' ";

                connectionSQLite.Open();
                using (SQLiteCommand commaPRICE = new SQLiteCommand(querPRICE, connectionSQLite))
                using (SQLiteDataReader readPRICE = commaPRICE.ExecuteReader())
                {
                    readPRICE.Read();
                    count = readPRICE.IsDBNull(0) ? 0 : Convert.ToInt32(readPRICE[0]);
                    readPRICE.Close();
                    connectionSQLite.Close();
                }

            }
            return count;
        }

        /// <summary>
        /// Appends a typed digit to the current row's quantity as text and recomputes the line
        /// total. For example, with ЗАКАЗ 3 and ЦЕНА 12.5, the key '5' gives "35", so СУММА = 35 ×
        /// 12.5 = 437.5, and both values are written to the price row matched by ident and
        /// store_id. Any other character is swallowed and never reaches the cell.
        /// </summary>
        private void dataGridViewPRICE_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
            else
            {
                try
                {
                    // Char.GetNumericValue maps the character to its digit value, so a digit from
                    // another Unicode script that IsDigit accepts is appended as its 0–9 value.
                    int value = Convert.ToInt32(Char.GetNumericValue(e.KeyChar));
                    dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value = dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString() + value;
                    // Points are turned into commas before conversion, and conversion uses the
                    // current culture. So a price stored as "12.5" parses as 12.5 where the
                    // decimal separator is a comma.
                    dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Replace('.', ',')) * Convert.ToDecimal(dataGridViewPRICE.CurrentRow.Cells["ЦЕНА"].Value.ToString().Replace('.', ','));
                    using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                    {
                        connectionSQLite.Open();
                        using (SQLiteCommand commaSQLite1 = new SQLiteCommand("UPDATE 'price' SET zakaz=@zakaz, itogosum = @itogosum WHERE ident=@ident AND store_id = @store_id ", connectionSQLite))
                        {
                            commaSQLite1.Parameters.AddWithValue("@zakaz", Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value));
                            commaSQLite1.Parameters.AddWithValue("@itogosum", dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value);
                            commaSQLite1.Parameters.AddWithValue("@ident", dataGridViewPRICE.CurrentRow.Cells["ID"].Value?.ToString());
                            commaSQLite1.Parameters.AddWithValue("@store_id", dataGridViewPRICE.CurrentRow.Cells["store_id"].Value);
                            commaSQLite1.ExecuteNonQuery();
                            connectionSQLite.Close();
                        }
                    }
                }
                catch
                {
                    // Any failure resets quantity and total to 0, both in the grid and in the
                    // database, before the error is reported. One example is a quantity that no
                    // longer fits in Int32 after appending, such as 2147483647 followed by '9'.
                    dataGridViewPRICE["ЗАКАЗ", dataGridViewPRICE.CurrentRow.Index].Value = 0;
                    dataGridViewPRICE["СУММА", dataGridViewPRICE.CurrentRow.Index].Value = 0;

                    using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                    {
                        connectionSQLite.Open();
                        using (SQLiteCommand commaSQLite1 = new SQLiteCommand("UPDATE 'price' SET zakaz=@zakaz, itogosum = @itogosum WHERE ident=@ident AND store_id = @store_id ", connectionSQLite))
                        {
                            commaSQLite1.Parameters.AddWithValue("@zakaz", Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value));
                            commaSQLite1.Parameters.AddWithValue("@itogosum", dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value?.ToString());
                            commaSQLite1.Parameters.AddWithValue("@ident", dataGridViewPRICE.CurrentRow.Cells["ID"].Value?.ToString());
                            commaSQLite1.Parameters.AddWithValue("@store_id", dataGridViewPRICE.CurrentRow.Cells["store_id"].Value);
                            commaSQLite1.ExecuteNonQuery();
                            connectionSQLite.Close();
                        }
                    }

                    {
                        string caption1 = "Ошибка";
                        string message1 = "Произошла ошибка при сохранении";
                        DialogResult result1 = MessageBox.Show(message1, caption1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Keyboard editing of quantities, active only while the grid has rows. Enter is marked
        /// handled so it does not move to the next row. Ctrl+F jumps to the search box, Backspace
        /// removes the last digit and Delete clears the quantity. Each change recomputes СУММА and
        /// writes zakaz and itogosum back by ident and store_id.
        /// </summary>
        private void dataGridViewPRICE_KeyDown(object sender, KeyEventArgs e)
        {
            if (dataGridViewPRICE.RowCount > 0)
            {

                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                }

                if (e.KeyCode == Keys.F && e.Control)
                {
                    textBoxSearch.Focus();
                }

                if (e.KeyCode == Keys.Back)
                {
                    // A quantity of "0" has nothing left to remove.
                    if (dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString() == "0")
                    {
                        return;
                    }
                    else if (dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Length == 1)
                    {
                        // A single digit becomes 0 rather than an empty string, so the cell and
                        // the database keep a number; for example, 7 becomes 0 and the total
                        // becomes 0.
                        dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value = 0;

                        int zakaz = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value);

                        dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Replace('.', ',')) * Convert.ToDecimal(dataGridViewPRICE.CurrentRow.Cells["ЦЕНА"].Value.ToString().Replace('.', ','));
                        using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                        {
                            connectionSQLite.Open();
                            using (SQLiteCommand commaSQLite1 = new SQLiteCommand("UPDATE 'price' SET zakaz=@zakaz, itogosum = @itogosum WHERE ident= @ident AND store_id = @store_id ", connectionSQLite))
                            {
                                commaSQLite1.Parameters.AddWithValue("@zakaz", zakaz);
                                commaSQLite1.Parameters.AddWithValue("@itogosum", dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value);
                                commaSQLite1.Parameters.AddWithValue("@ident", dataGridViewPRICE.CurrentRow.Cells["ID"].Value?.ToString());
                                commaSQLite1.Parameters.AddWithValue("@store_id", dataGridViewPRICE.CurrentRow.Cells["store_id"].Value);
                                commaSQLite1.ExecuteNonQuery();
                                connectionSQLite.Close();
                            }
                        }
                    }
                    else
                    {
                        // A longer value loses its last character. For example, 125 becomes 12,
                        // and with ЦЕНА 10 the total becomes 120.
                        dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value = dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Substring(0, dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Length - 1);

                        int zakaz = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value);

                        dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value.ToString().Replace('.', ',')) * Convert.ToDecimal(dataGridViewPRICE.CurrentRow.Cells["ЦЕНА"].Value.ToString().Replace('.', ','));
                        using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                        {
                            connectionSQLite.Open();
                            using (SQLiteCommand commaSQLite1 = new SQLiteCommand("UPDATE 'price' SET zakaz=@zakaz, itogosum = @itogosum WHERE ident= @ident AND store_id = @store_id ", connectionSQLite))
                            {
                                commaSQLite1.Parameters.AddWithValue("@zakaz", zakaz);
                                commaSQLite1.Parameters.AddWithValue("@itogosum", dataGridViewPRICE.CurrentRow.Cells["СУММА"].Value);
                                commaSQLite1.Parameters.AddWithValue("@ident", dataGridViewPRICE.CurrentRow.Cells["ID"].Value?.ToString());
                                commaSQLite1.Parameters.AddWithValue("@store_id", dataGridViewPRICE.CurrentRow.Cells["store_id"].Value);
                                commaSQLite1.ExecuteNonQuery();
                                connectionSQLite.Close();
                            }
                        }
                    }
                }

                if (e.KeyCode == Keys.Delete)
                {
                    // The assignment inside Convert sets the cell to 0 and also yields 0 for
                    // zakaz. The SQL writes itogosum = 0 as a literal.
                    int zakaz = Convert.ToInt32(dataGridViewPRICE.CurrentRow.Cells["ЗАКАЗ"].Value = 0);
                    dataGridViewPRICE["СУММА", dataGridViewPRICE.CurrentRow.Index].Value = 0;

                    using (SQLiteConnection connectionSQLite = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                    {
                        connectionSQLite.Open();
                        using (SQLiteCommand commaSQLite1 = new SQLiteCommand("UPDATE 'price' SET zakaz=@zakaz, itogosum = 0 WHERE ident= @ident AND store_id = @store_id ", connectionSQLite))
                        {
                            commaSQLite1.Parameters.AddWithValue("@zakaz", zakaz);
                            commaSQLite1.Parameters.AddWithValue("@ident", dataGridViewPRICE.CurrentRow.Cells["ID"].Value?.ToString());
                            commaSQLite1.Parameters.AddWithValue("@store_id", dataGridViewPRICE.CurrentRow.Cells["store_id"].Value);
                            commaSQLite1.ExecuteNonQuery();
                            connectionSQLite.Close();
                        }
                    }
                }
            }
        }

        private void CheckCountZakaz()
        {
        }

        /// <summary>
        /// Attaches Cell_KeyPress to the editing control whenever the grid shows one, so only
        /// digits and Backspace can be typed into an edited cell.
        /// </summary>
        private void dataGridViewPRICE_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress += Cell_KeyPress;
        }

        private void Cell_KeyPress(Object Sender, KeyPressEventArgs e)
        {
            // Replacing the key with '\0' makes the text box ignore it.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
                e.KeyChar = '\0';
        }

        /// <summary>
        /// On Enter, reloads the grid with rows whose name, part number or id contains the search
        /// text, within the current view. In selected-items mode that view is the ordered rows of
        /// every store; otherwise it is the highlighted store, its "Все" node, or one category. The
        /// text has its quotes doubled, is upper-cased, and has its spaces turned into % wildcards,
        /// so "red pen" becomes LIKE '%RED%PEN%' and matches any value with RED followed later by
        /// PEN. Ctrl+D moves focus to the grid.
        /// </summary>
        private async void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The grid is disabled while priceshow runs. Because priceshow completes
                // synchronously, the grid is re-enabled only after the new rows are bound.
                dataGridViewPRICE.Enabled = false;
                if (checkBoxSelectALL.Checked == true)
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND zakaz > 0 ORDER BY name", false);
                }
                else
                {
                    if (node.Parent == null)
                    {
                        // A store node filters by its own Name, which holds the store id.
                        priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {node.Name} ORDER BY name", false);
                    }
                    else if (node.Text == "Все")
                    {
                        // A "Все" node filters by its parent store only.
                        priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {node.Parent.Name} ORDER BY name", false);
                    }
                    else
                    {
                        // A category node filters by its parent store and by its own Name as
                        // categories_id.
                        priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {node.Parent.Name} AND categories_id = {node.Name} ORDER BY name", false);
                    }
                }

                dataGridViewPRICE.Enabled = true;
                // Focus returns to the search box with its text selected, so the next query can be
                // typed straight over it.
                textBoxSearch.Focus();
                textBoxSearch.SelectAll();
            }

            if (e.KeyCode == Keys.D && e.Control)
            {
                dataGridViewPRICE.Focus();
            }
        }

        /// <summary>
        /// Closing is cancelled and the form is hidden instead. This instance, its loaded grid and
        /// the typed quantities stay alive to be shown again.
        /// </summary>
        private void FormPrice_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        private void архивЗаказовToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The order archive opens as a modal dialog, blocking this form until it is closed.
            FormARCHIVE FormARCHIVE = new FormARCHIVE();
            FormARCHIVE.ShowDialog();
        }

        /// <summary>
        /// Clicking a picture cell opens a separate always-on-top window that shows the full image,
        /// titled with the product name. Any failure, such as a row without an image where DBNull
        /// cannot be cast to byte[], is swallowed and no window opens.
        /// </summary>
        private void dataGridViewPRICE_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewPRICE.Columns[e.ColumnIndex].Name == "КАРТИНКА")
            {
                try
                {
                    FormViewIMAGE FormViewIMAGE = new FormViewIMAGE();
                    FormViewIMAGE.TopMost = true;
                    FormViewIMAGE.Text = dataGridViewPRICE.CurrentRow.Cells["НАИМЕНОВАНИЕ"].Value.ToString();
                    FormViewIMAGE.pictureBox1.Image = ByteToImage((byte[])dataGridViewPRICE.CurrentRow.Cells["КАРТИНКА"].Value);
                    FormViewIMAGE.Show();
                }
                catch { }
            }
        }

        /// <summary>
        /// The MemoryStream is not disposed, because a Bitmap built from a stream needs that stream
        /// open for as long as the bitmap is used. A null blob throws, and the caller's catch
        /// absorbs it.
        /// </summary>
        public static Bitmap ByteToImage(byte[] blob)
        {
            MemoryStream mStream = new MemoryStream();
            mStream.Write(blob, 0, blob.Length);
            Bitmap bm = new Bitmap(mStream, false);
            return bm;
        }

        /// <summary>
        /// A right-click on a data cell makes that cell current and selects its row, so the context
        /// menu commands act on the row under the cursor. Clicks on headers carry index -1 and are
        /// ignored.
        /// </summary>
        private void dataGridViewPRICE_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!e.RowIndex.Equals(-1) && !e.ColumnIndex.Equals(-1) && e.Button.Equals(MouseButtons.Right))
            {
                dataGridViewPRICE.CurrentCell = dataGridViewPRICE[e.ColumnIndex, e.RowIndex];
                dataGridViewPRICE.CurrentRow.Selected = true;
            }
        }

        private void dataGridViewPRICE_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu opens at the click position, given in grid coordinates.
                contextMenuStrip1.Show(dataGridViewPRICE, new Point(e.X, e.Y));
            }
        }

        private void удалитьToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void поискПоНаименованиюToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void поискПоШтрихкодуToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private async void buttonCheckDEFEKTURA_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Saves the column's new width under the section dataGridViewPRICE, keyed by column name.
        /// The same write is made whether or not the key already exists. priceshow reads these
        /// values back on the next load.
        /// </summary>
        private void dataGridViewPRICE_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            IniFile INI = new IniFile("settings.ini");

            if (INI.KeyExistsINI("dataGridViewPRICE", e.Column.Name) == false)
            {
                INI.WriteINI("dataGridViewPRICE", e.Column.Name, e.Column.Width.ToString());
            }
            else
            {
                INI.WriteINI("dataGridViewPRICE", e.Column.Name, e.Column.Width.ToString());
            }
        }

        private void копироватьНаименованиеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the current row's product name to the clipboard as plain text.
            Clipboard.SetText(dataGridViewPRICE.CurrentRow.Cells["НАИМЕНОВАНИЕ"].Value.ToString());
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Exports dtCloned, which is every column of the view loaded last, including the
            // hidden store_id and ID.
            export(dtCloned);
        }

        /// <summary>
        /// Builds a new Excel workbook through COM interop, with a header row of column names and
        /// one row per data row, then shows Excel with the sheet unsaved. Header cells get a blue
        /// fill, white bold text and borders; body cells get the value's text and a border. A
        /// FormProgress window tracks the rows written.
        /// </summary>
        public async void export(DataTable dt)
        {
            FormProgress FormProgress = new FormProgress();
            FormProgress.label6.Text = "ЭКСПОРТ ПРАЙС-ЛИСТА";

            var oExcel = new Excel.Application();
            var worBook = oExcel.Workbooks.Add();
            Excel.Worksheet oSheet = worBook.ActiveSheet;

            // The range starts at A1, and cell indexes on it count from that corner. Body rows are
            // written at i + 2 so the header keeps row 1, which runs one row past the range's own
            // bottom edge; Range.Cells accepts that.
            Excel.Range range = oSheet.Range[oSheet.Cells[1, 1], oSheet.Cells[dt.Rows.Count, dt.Columns.Count]];

            FormProgress.progressBar1.Maximum = dt.Rows.Count;
            FormProgress.Show();

            //Формируем шапку документа        
            int j = 1;
            // j runs alongside i starting at 1, because Excel columns are 1-based.
            for (int i = 0; i < dt.Columns.Count; ++i, ++j)
            {
                range.Cells[1, j] = dt.Columns[i].ColumnName;
                range.Cells[1, j].VerticalAlignment = Excel.XlHAlign.xlHAlignCenter;
                range.Cells[1, j].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                range.Cells[1, j].Interior.Color = System.Drawing.ColorTranslator.FromHtml("#4F81BD");
                range.Cells[1, j].Font.Color = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");

                range.Cells[1, j].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
                range.Cells[1, j].Font.Bold = true;
            }

            //Формируем тело документа для грида
            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                // The one-millisecond await yields to the message loop on every row so the
                // progress bar repaints. It resumes on the UI thread, where the COM calls
                // continue.
                FormProgress.progressBar1.Value += 1;
                await Task.Delay(1);
                for (int j1 = 0; j1 < dt.Columns.Count; ++j1)
                {
                    // A value ending in " 0:00:00" loses that suffix, so a date value with no time
                    // part shows only the date.
                    range.Cells[i + 2, j1 + 1] = dt.Rows[i][j1].ToString().Replace(" 0:00:00", "");

                    range.Cells[i + 2, j1 + 1].Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

                }
            }

            await Task.Delay(1000);

            FormProgress.progressBar1.Value = 0;
            FormProgress.Close();

            //Вызываем нашу созданную эксельку
            oSheet.Columns.EntireColumn.AutoFit();
            // Excel is made visible only after the sheet is filled and its columns are fitted, so
            // the user sees the finished sheet.
            oExcel.Visible = true;

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private async void checkBox1_Click(object sender, EventArgs e)
        {
            FormWait FormWaitToPrice = new FormWait();
            FormWaitToPrice.label1.Text = "ЗАГРУЗКА ПРАЙС-ЛИСТА";
            FormWaitToPrice.Show();
            await Task.Delay(100);
            priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' ORDER BY name", false);
            FormWaitToPrice.Close();
        }

        private void получитьПрайслистToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void dataGridViewPRICE_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A NULL image from the database arrives as DBNull. It is turned into null and marked
            // as formatted, so the image column does not try to convert DBNull itself.
            if (dataGridViewPRICE.Columns[e.ColumnIndex].Name == "КАРТИНКА" && e.Value == DBNull.Value)
            {
                e.Value = null;
                e.FormattingApplied = true;
            }
        }

        private void dataGridViewPRICE_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Errors the grid raises while formatting or committing values are suppressed instead
            // of showing its default error dialog.
            e.ThrowException = false;
        }

        /// <summary>
        /// Moves the hand-drawn highlight to the new node and reloads the grid for it, keeping the
        /// search text as a filter. The try block guards resetting the colours of the previous
        /// node.
        /// </summary>
        private async void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                node.BackColor = Color.White;
                node.ForeColor = Color.Black;
            }
            catch
            {
            }

            // The new node is remembered so the next selection can reset its colours and the
            // search box can reuse its filter.
            node = e.Node;

            e.Node.BackColor = SystemColors.Highlight;
            e.Node.ForeColor = Color.White;

            // In selected-items mode, unchecking the box is enough:
            // checkBoxSelectALL_CheckedChanged reloads the view of the newly selected node, so
            // returning here avoids loading it twice.
            if (checkBoxSelectALL.Checked == true)
            {
                checkBoxSelectALL.Checked = false;
                return;
            }

            dataGridViewPRICE.Enabled = false;
            // A store node is expanded, and the load waits 100 ms; its filter is the store id
            // alone.
            if (e.Node.Parent == null)
            {
                e.Node.ExpandAll();
                await Task.Delay(100);
                priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {e.Node.Name} ORDER BY name", false);
            }
            else if (e.Node.Text == "Все")
            {
                priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {e.Node.Parent.Name} ORDER BY name", false);
            }
            else
            {
                priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {e.Node.Parent.Name} AND categories_id = {e.Node.Name} ORDER BY name", false);
            }

            dataGridViewPRICE.Enabled = true;
        }

        /// <summary>
        /// Re-runs the query for the current view so priceshow applies the new row height and
        /// picture column visibility. It reads treeView1.SelectedNode rather than node, so a node
        /// has to be selected whenever selected-items mode is off.
        /// </summary>
        private async void checkBoxHidePictures_CheckedChanged(object sender, EventArgs e)
        {
            // Awaiting one millisecond returns control to the message loop once, letting the
            // checkbox finish its click before the reload starts.
            await Task.Delay(1);

            if (checkBoxSelectALL.Checked == true)
            {
                priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND zakaz > 0 ORDER BY name", false);
            }
            else
            {
                if (treeView1.SelectedNode.Parent == null)
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Name} ORDER BY name", false);
                }
                else if (treeView1.SelectedNode.Text == "Все")
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Parent.Name} ORDER BY name", false);
                }
                else
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Parent.Name} AND categories_id = {treeView1.SelectedNode.Name} ORDER BY name", false);
                }
            }
        }

        /// <summary>
        /// The label works as the checkbox's caption. Clicking it flips the check, which runs the
        /// checkbox's own CheckedChanged handler.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            if (checkBoxHidePictures.Checked == false)
            {
                checkBoxHidePictures.Checked = true;
            }
            else
            {
                checkBoxHidePictures.Checked = false;
            }
        }

        /// <summary>
        /// Same caption behaviour for the selected-items toggle.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            if (checkBoxSelectALL.Checked == false)
            {
                checkBoxSelectALL.Checked = true;
            }
            else
            {
                checkBoxSelectALL.Checked = false;
            }
        }

        /// <summary>
        /// Switches between the highlighted tree view and a cross-store list of rows with a
        /// positive quantity. That list adds a СКЛАД column holding the store name, taken from a
        /// left join. While the mode is on, the send button, row count and order total are shown;
        /// switching it off hides them and reloads the highlighted node's view.
        /// </summary>
        private async void checkBoxSelectALL_CheckedChanged(object sender, EventArgs e)
        {
            await Task.Delay(1);

            if (checkBoxSelectALL.Checked == true)
            {
                priceshow($"SELECT P.store_id, P.ident AS 'ID', P.id AS 'ИД', P.part_number AS 'АРТИКУЛ', P.name AS 'НАИМЕНОВАНИЕ', P.ost AS 'ОСТАТОК', P.image AS 'КАРТИНКА', P.price AS 'ЦЕНА', P.zakaz AS 'ЗАКАЗ', P.itogosum AS 'СУММА', S.Name AS 'СКЛАД' FROM 'price' P LEFT JOIN stores S on S.id = P.store_id WHERE (UPPER(P.name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(P.part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(P.id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND P.zakaz > 0 ORDER BY P.name", false);

                if (dataGridViewPRICE.Rows.Count > 0)
                {
                    this.ActiveControl = dataGridViewPRICE;
                    // The first row's ЗАКАЗ cell becomes current, so typed digits go straight to
                    // it.
                    dataGridViewPRICE.CurrentCell = dataGridViewPRICE.Rows[0].Cells["ЗАКАЗ"];
                    buttonSendZakaz.Visible = true;
                    labelZakazTitle.Visible = true;
                    // The count is the number of grid rows, meaning distinct ordered items, not
                    // the sum of quantities.
                    labelZakazCount.Text = dataGridViewPRICE.Rows.Count.ToString();
                    labelZakazCount.Visible = true;
                    labelSumTitle.Visible = true;

                    // dtCloned already holds this list, because priceshow completed synchronously.
                    // Only positive totals are summed. ru-RU formatting groups thousands with a
                    // space and uses a comma, so 1234567.5 shows as "1 234 567,5" and 437 shows as
                    // "437".
                    object sumDoc = dtCloned.Compute("Sum(СУММА)", "СУММА > 0");
                    labelSum.Text = string.Format(new CultureInfo("ru-RU"), "{0:###,###,###,###,##0.##}", Convert.ToDecimal(sumDoc));
                    labelSum.Visible = true;

                }
            }
            else
            {
                buttonSendZakaz.Visible = false;
                labelZakazTitle.Visible = false;
                labelZakazCount.Visible = false;
                labelSumTitle.Visible = false;
                labelSum.Visible = false;

                if (treeView1.SelectedNode.Parent == null)
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Name} ORDER BY name", false);
                }
                else if (treeView1.SelectedNode.Text == "Все")
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Parent.Name} ORDER BY name", false);
                }
                else
                {
                    priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE (UPPER(name) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(part_number) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%' OR UPPER(id) LIKE '%{textBoxSearch.Text.Replace("'", "''").ToUpper().Replace(' ', '%').Trim()}%') AND store_id = {treeView1.SelectedNode.Parent.Name} AND categories_id = {treeView1.SelectedNode.Name} ORDER BY name", false);
                }
            }
        }

        /// <summary>
        /// Sends one order per store that has positive quantities. After a confirmation and a
        /// comment dialog, for each store it reads the ordered rows and sums СУММА. In one MySQL
        /// transaction it inserts an orders header and one orders_specification row per item, then
        /// zeroes that store's quantities locally. After the loop every local quantity is zeroed,
        /// and unchecking selected-items mode reloads the normal view.
        /// </summary>
        private async void buttonSendZakaz_Click(object sender, EventArgs e)
        {
            string caption1 = $"ООО \"Северный склад\"";
            string message1 = "Отправить заказ?";
            DialogResult result1 = MessageBox.Show(message1, caption1, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result1 == DialogResult.No) return;

            FormComment FormComment = new FormComment();
            FormComment.ShowDialog();
            // The comment is read after the dialog closes and goes into the notes column of every
            // store's order.
            string comment = FormComment.GetComment;

            await Task.Delay(100);

            //FormWait
            FormWait FormWait = new FormWait();
            FormWait.TopMost = true;
            FormWait.label1.Text = "Отправка заказа...";
            FormWait.Show();
            await Task.Delay(1000);

            //Получение списка складов, по которым будут формироваться отдельные заказы
            DataTable tableStoresFromOrder = new DataTable();
            // Store ids with a positive quantity, without duplicates, in ascending order; orders
            // are sent in that order.
            using (SQLiteConnection ConnectionPRICE = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
            using (SQLiteDataAdapter dataAdapterPRICE = new SQLiteDataAdapter($@"SELECT distinct store_id FROM 'price' WHERE zakaz > 0 ORDER BY store_id ASC", ConnectionPRICE))
            {
                dataAdapterPRICE.Fill(tableStoresFromOrder);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            foreach (DataRow rowStores in tableStoresFromOrder.Rows)
            {
                //Получение списка позиций для формировния заказа
                DataTable tableZakaz = new DataTable();
                using (SQLiteConnection ConnectionPRICE = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                using (SQLiteDataAdapter dataAdapterPRICE = new SQLiteDataAdapter($@"SELECT ident AS 'product_id', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE store_id = @store_id AND zakaz > 0 ORDER BY name", ConnectionPRICE))
                {
                    dataAdapterPRICE.SelectCommand.Parameters.AddWithValue("@store_id", rowStores[0]);
                    dataAdapterPRICE.Fill(tableZakaz);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                // Only positive line totals count. If none is positive, Compute returns DBNull,
                // and converting it for @sum_doc throws inside the try, which takes the error
                // path.
                object sumDoc = tableZakaz.Compute("Sum(СУММА)", "СУММА > 0");

                //Отправка заказа в ООДБ
                IniFile INI = new IniFile("autorization.ini");
                // Connection settings come from the Server section of autorization.ini.
                string Connect = $"Database={INI.ReadINI("Server", "Database")};Data Source={INI.ReadINI("Server", "Host")};User Id={INI.ReadINI("Server", "User")};Password={INI.ReadINI("Server", "Password")};SslMode = none;Character Set=utf8";
                using (MySqlConnection mConnection = new MySqlConnection(Connect))
                {
                    MySqlCommand myCmd = mConnection.CreateCommand();
                    myCmd.Connection = mConnection;
                    MySqlTransaction myTrans = null;

                    try
                    {
                        mConnection.Open();
                        // Header and lines share one transaction, so a failure on any line leaves
                        // no partial order for this store on the server.
                        myTrans = mConnection.BeginTransaction();
                        myCmd.Transaction = myTrans;

                        //Формируем тело документа для TOP таблицы
                        StringBuilder sCommand = new StringBuilder($@"INSERT INTO orders (client_id, store_id, sum_doc, notes) VALUES (@client_id, @store_id, @sum_doc, @notes) ");

                        myCmd.CommandText = sCommand.ToString();
                        myCmd.Parameters.Clear();
                        myCmd.Parameters.AddWithValue("@client_id", FormMAIN.OrgCode);
                        myCmd.Parameters.AddWithValue("@store_id", rowStores[0]);
                        myCmd.Parameters.AddWithValue("@sum_doc", Convert.ToDecimal(sumDoc));
                        myCmd.Parameters.AddWithValue("@notes", comment);
                        myCmd.ExecuteNonQuery();

                        //Получение последнего ID
                        DataTable tableLastID = new DataTable();
                        // In MySQL, LAST_INSERT_ID is per connection, so it must run on
                        // mConnection after the header insert to return that header's id. The
                        // adapter leaves an already open connection open.
                        using (MySqlDataAdapter dataAdapterPRICE = new MySqlDataAdapter($@"SELECT LAST_INSERT_ID()", mConnection))
                        {
                            dataAdapterPRICE.Fill(tableLastID);
                        }

                        foreach (DataRow rowZakaz in tableZakaz.Rows)
                        {
                            sCommand = new StringBuilder($@"INSERT INTO orders_specification (order_id, product_id, quantity, price, product_code, product_name) VALUES (@order_id, @product_id, @quantity, @price, @product_code, @product_name) ");

                            myCmd.CommandText = sCommand.ToString();
                            myCmd.Parameters.Clear();
                            // Every line references the header id returned by that query.
                            myCmd.Parameters.AddWithValue("@order_id", tableLastID.Rows[0][0]);
                            // The product ident, code and name are trimmed before being sent.
                            myCmd.Parameters.AddWithValue("@product_id", rowZakaz["product_id"].ToString().Trim());
                            myCmd.Parameters.AddWithValue("@quantity", rowZakaz["ЗАКАЗ"]);
                            myCmd.Parameters.AddWithValue("@price", rowZakaz["ЦЕНА"]);
                            myCmd.Parameters.AddWithValue("@product_code", rowZakaz["ИД"].ToString().Trim());
                            myCmd.Parameters.AddWithValue("@product_name", rowZakaz["НАИМЕНОВАНИЕ"].ToString().Trim());
                            myCmd.ExecuteNonQuery();
                        }
                        myTrans.Commit();
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // Rollback can fail too, for example when Open threw and myTrans is
                            // still null, so its error is ignored. Stores earlier in this loop
                            // were already committed and zeroed locally; the failing store and any
                            // later ones keep their quantities.
                            myTrans.Rollback();
                        }
                        catch
                        {

                        }
                        try
                        {
                            FormWait.Invoke(new Action(() => FormWait.Close()));
                        }
                        catch { }
                        mConnection.Close();
                        // Activate returns focus to this form before the error message is shown.
                        Activate();
                        System.Windows.Forms.MessageBox.Show("При отправке заказа произошла ошибка", "Ошибка");
                        return;
                    }
                    mConnection.Close();
                }

                //Обнуление отправленного заказа склада, чтобы повторная отправка его не повторила
                using (SQLiteConnection connection = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand("UPDATE 'price' SET zakaz=0, itogosum = 0 WHERE store_id = @store_id", connection))
                    {
                        command.Parameters.AddWithValue("@store_id", rowStores[0]);
                        command.ExecuteNonQuery();
                    }
                }
            }
            //Обнуление заказов
            using (SQLiteConnection connection = new SQLiteConnection($@"Data Source=price.db;Version=3;New=True;Compress=True;"))
            {
                // A final reset over the whole table, with no store filter, after every store was
                // sent.
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand("UPDATE 'price' SET zakaz=0, itogosum = 0 ", connection))
                {
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }

            // The wait window stays up for one more second before it closes.
            await Task.Delay(1000);

            try
            {
                FormWait.Invoke(new Action(() => FormWait.Close()));
            }
            catch { }

            // Activate brings this form back to the front before the success message.
            Activate();

            string caption = $"ООО \"Северный склад\"";
            string message = "Заказ успешно отправлен!";
            MessageBox.Show(message, caption);

            // Unchecking selected-items mode hides the order labels and reloads the highlighted
            // node's view, now with zero quantities.
            checkBoxSelectALL.Checked = false;
        }
    }
}

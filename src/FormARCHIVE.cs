/*
 * Lists the current client's past orders: on load it builds a MySQL connection string from the
 * [Server] keys of autorization.ini, selects the orders whose client_id is the OrgCode from
 * [Autorization], newest first, and binds them to the read-only grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Lordavio;
using MySql.Data.MySqlClient;

namespace OrderPRO
{
    public partial class FormARCHIVE : Form
    {
        public FormARCHIVE()
        {
            InitializeComponent();
        }

        private void FormARCHIVE_Load(object sender, EventArgs e)
        {
            IniFile INI = new IniFile("autorization.ini");
            string Connect = $"Database={INI.ReadINI("Server", "Database")};Data Source={INI.ReadINI("Server", "Host")};User Id={INI.ReadINI("Server", "User")};Password={INI.ReadINI("Server", "Password")};SslMode = none;Character Set=utf8";

            DataTable tableOrders = new DataTable();
            // The aliases in this query become the grid's column headers, such as КОММЕНТАРИЙ,
            // which callers look up by name.
            using (MySqlConnection mConnection = new MySqlConnection(Connect))
            using (MySqlDataAdapter dataAdapterORDERS = new MySqlDataAdapter("SELECT id AS 'НОМЕР', store_id AS 'СКЛАД', sum_doc AS 'СУММА', notes AS 'КОММЕНТАРИЙ' FROM orders WHERE client_id = @client_id ORDER BY id DESC", mConnection))
            {
                dataAdapterORDERS.SelectCommand.Parameters.AddWithValue("@client_id", INI.ReadINI("Autorization", "OrgCode"));
                // Fill opens and closes the connection by itself, so the using blocks only have to
                // dispose it.
                dataAdapterORDERS.Fill(tableOrders);
            }
            dataGridViewARCHIVE.DataSource = tableOrders;
        }
    }
}

/*
 * Hosts the program as an MDI container: loading it opens the price-list form inside it and fills
 * that form from the local price table, and closing it is never cancelled.
 */
using System;
using System.Windows.Forms;
using Lordavio;

namespace OrderPRO
{
    public partial class FormMAIN : Form
    {
        // Код клиента, с которым отправляются заказы
        public string OrgCode = new IniFile("autorization.ini").ReadINI("Autorization", "OrgCode");

        public FormMAIN()
        {
            InitializeComponent();
        }

        private void FormMAIN_Load(object sender, EventArgs e)
        {
            FormPrice FormPrice = new FormPrice(this);
            // MdiParent is set before Show so the form opens inside this window rather than as a
            // separate one.
            FormPrice.MdiParent = this;
            FormPrice.Show();
            FormPrice.priceshow($"SELECT store_id, ident AS 'ID', id AS 'ИД', part_number AS 'АРТИКУЛ', name AS 'НАИМЕНОВАНИЕ', ost AS 'ОСТАТОК', image AS 'КАРТИНКА', price AS 'ЦЕНА', zakaz AS 'ЗАКАЗ', itogosum AS 'СУММА' FROM 'price' WHERE 1=1 ORDER BY name", true);
        }

        // Прайс-лист при закрытии только скрывается; главное окно закрывается всегда
        private void FormMAIN_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
        }
    }
}

/*
 * Window whose public picture box shows an image zoomed to fit.
 */
using System.Windows.Forms;

namespace OrderPRO
{
    public partial class FormViewIMAGE : Form
    {
        public FormViewIMAGE()
        {
            InitializeComponent();
        }
    }
}

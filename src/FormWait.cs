/*
 * Window without close button showing a fixed wait message.
 */
using System.Windows.Forms;

namespace OrderPRO
{
    public partial class FormWait : Form
    {
        public FormWait()
        {
            InitializeComponent();
        }
    }
}

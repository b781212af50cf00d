/*
 * Dialog with a public label and progress bar, without close button.
 */
using System.Windows.Forms;

namespace OrderPRO
{
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }
    }
}

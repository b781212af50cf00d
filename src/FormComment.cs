/*
 * Dialog for a free-text order comment; GetComment returns the typed text.
 */
using System.Windows.Forms;

namespace OrderPRO
{
    public partial class FormComment : Form
    {
        public FormComment()
        {
            InitializeComponent();
        }

        public string GetComment => textBoxComment.Text;
    }
}

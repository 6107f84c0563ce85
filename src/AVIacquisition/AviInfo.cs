/*
 * Shows the text passed to the constructor in a read-only, resizable text box; the OK button
 * closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace AVIacquisition
{
    public partial class AviInfo : Form
    {
        public AviInfo(ref string info)
        {
            // Appends a fixed Common Files folder to this process's PATH before the controls are
            // built.
            System.Environment.SetEnvironmentVariable("PATH", System.Environment.GetEnvironmentVariable("path") + ";C:\\Program Files\\Common Files\\Lumenera Corporation");
            InitializeComponent();
            AVITB.Text = info;
        }

        private void QuitBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AviInfo_Load(object sender, EventArgs e)
        {

        }

    }
}

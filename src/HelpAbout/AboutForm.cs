/*
 * Shows the camera's version report in a fixed dialog and lets the user save it as text. The
 * camera handle has to be set through cameraHandle before the form loads, because About_Load
 * queries the versions once from hCam. The result is stored in ver, and the Save button writes
 * that same object out, so after a failed query Save writes the text of the initially constructed
 * version object.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace HelpAbout
{
    public partial class AboutForm : Form
    {
        private IntPtr hCam = IntPtr.Zero;

        public IntPtr cameraHandle { set { hCam = value; } }
        private Lumenera.USB.dll.LucamVersion ver = new Lumenera.USB.dll.LucamVersion();

        public AboutForm()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            try
            {
                // If the query throws, ver keeps its initial value; any exception here is caught
                // and reported in a message box.
                ver = Lumenera.USB.api.GetVersion(hCam);
                textBox.Text = ver.Format();
            }
            catch
            {
                MessageBox.Show("Error: Cannot Get camera versions", "Blank Camera", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void AboutOkBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AboutSaveBtn_Click(object sender, EventArgs e)
        {
            saveInfoDiag.SupportMultiDottedExtensions = true;
            saveInfoDiag.Filter = "All Files (*.*)|*.*|Text Files (*.txt)|*.txt";
            if(saveInfoDiag.ShowDialog()== DialogResult.OK)
            {
                Stream fileStream = saveInfoDiag.OpenFile();
                System.IO.StreamWriter writer = new System.IO.StreamWriter(fileStream);
                
                writer.Write(ver.Format());
                writer.Close();
            }
        }
    }
}

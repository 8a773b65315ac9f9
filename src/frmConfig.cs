using System.Windows.Forms;

namespace rspPatcher
{
    public partial class frmConfig : Form
    {
        public frmConfig()
        {
            InitializeComponent();
        }

        public void Init()
        {
            // The grid edits the shared settings in place, so frmMain goes on with what the user set.
            this.propertyGrid1.SelectedObject = frmMain.config;
        }

        private void frmConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saved on every close, by OK or by the close box, so the file holds what frmMain uses.
            frmMain.config.Save(frmMain.ConfigFile);
        }
    }
}

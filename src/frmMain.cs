/*
 * Loads the settings file that sits beside the running assembly, or starts from new settings, then
 * fills in a missing base directory and colours and saves if anything changed. If the base
 * directory or manifest URL is still empty, it shows a configuration dialog. Once both are set, it
 * shows the patch dialog, may launch the check file as the application, and then closes the form.
 * LoadSettings assigns the static config field before any other method here reads it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using raspPatch;

namespace rspPatcher
{
    public partial class frmMain : Form
    {
        public static AppConfig config;
        public frmMain()
        {
            InitializeComponent();
        }

        public void LoadSettings()
        {
            bool needSave = false;
            if (File.Exists(ConfigFile))
            {
                config = QuickJSON.Deserialize<AppConfig>(File.ReadAllText(ConfigFile));
            }
            else
            {
                config = new AppConfig();
                needSave = true;
            }

            // The base directory is inferred only when the check file exists beside the
            // executable. For example, if CheckFile is "game.exe" and that file is in CurrentDir,
            // BaseDirectory becomes that folder.
            if (String.IsNullOrEmpty(config.BaseDirectory) && (!String.IsNullOrEmpty(config.CheckFile)) && (File.Exists(Path.Combine(CurrentDir, config.CheckFile))))
            {
                config.BaseDirectory = CurrentDir;
                needSave = true;
            }
            // Missing colours take the skin's designer values, and each one marks the settings for
            // saving.
            if (config.ColorPrimary == null) { needSave = true; config.ColorPrimary = (SerializableColor)this.nibFormSkin1.PrimarySchemeColor; }
            if (config.ColorAlt1 == null) { needSave = true; config.ColorAlt1 = (SerializableColor)this.nibFormSkin1.AlternateSchemeColor1; }
            if (config.ColorAlt2 == null) { needSave = true; config.ColorAlt2 = (SerializableColor)this.nibFormSkin1.AlternateSchemeColor2; }

            // Assigning SerializableColor to these Color properties relies on an implicit
            // conversion.
            this.nibFormSkin1.PrimarySchemeColor = config.ColorPrimary;
            this.nibFormSkin1.AlternateSchemeColor1 = config.ColorAlt1;
            this.nibFormSkin1.AlternateSchemeColor2 = config.ColorAlt2;

            if (needSave) { SaveSettings(); }
            PopConfigIfNeeded();
        }

        public void PopConfigIfNeeded()
        {
            // The condition is tested again after the dialog closes, so ConfigDone runs only if
            // both values are set by then; otherwise the form stays open.
            if (String.IsNullOrEmpty(config.BaseDirectory) || String.IsNullOrEmpty(config.ManifestURL))
            {
                frmConfig cfg = new frmConfig();
                cfg.Init();
                cfg.ShowDialog();
            }
            if (!String.IsNullOrEmpty(config.BaseDirectory) && !String.IsNullOrEmpty(config.ManifestURL)) { ConfigDone(); }
        }

        public void ConfigDone()
        {
            string ButtonText = "Close";
            // A null CheckFile becomes "", so the path is the directory itself, which File.Exists
            // reports as false, and the button stays "Close".
            if (System.IO.File.Exists(Path.Combine(config.BaseDirectory, config.CheckFile ?? "")))
            {
                ButtonText = "Launch";
                if (!String.IsNullOrEmpty(config.ApplicationName))
                {
                    ButtonText += " " + config.ApplicationName;
                }
            }
            DialogResult Result = frmPatchDialog.Show(config.ManifestURL, config.BaseDirectory, config.LogoURL, ButtonText, config.SafePatcherName);
            // The application starts only when the button offered to launch it and the dialog
            // returned OK.
            if ((ButtonText != "Close") && (Result == DialogResult.OK))
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.WorkingDirectory = config.BaseDirectory;
                // The check file doubles as the executable; it is combined with the base directory
                // because Mono does not resolve a relative name against the working directory.
                startInfo.FileName = Path.Combine(config.BaseDirectory, config.CheckFile);
                startInfo.Arguments = config.Parameters;
                try { System.Diagnostics.Process.Start(startInfo); }
                catch (Exception)
                {
                    string appname = config.ApplicationName;
                    if (String.IsNullOrEmpty(appname)) { appname = "application"; }
                    MessageBox.Show("Failed to start " + appname + ", could not find file: '" + config.CheckFile + "' in directory '" + config.BaseDirectory + "'.");
                }
            }
            // Closes the form whether or not a launch was attempted or succeeded.
            this.Close();
        }

        public void SaveSettings()
        {
            config.Save(ConfigFile);
        }

        private string CurrentDir
        {
            get
            {
                return (Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location));
            }
        }

        public static string ConfigFile
        {
            get
            {
                // The settings file is named after the assembly, in the same folder. For example,
                // rspPatcher.exe gives rspPatcher.json.
                return (Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location), Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetCallingAssembly().Location) + ".json"));
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

    }
}

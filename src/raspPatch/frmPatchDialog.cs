/*
 * Checks a local directory against a remote manifest inside a modal dialog and downloads whatever
 * is missing or out of date. Show sets the URL, directory and labels, then opens the dialog; once
 * it is shown, a background worker fetches the manifest, hashes each listed file and downloads
 * those that differ, reporting progress per entry. The completion handler shows either the error
 * or the count of updated files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace raspPatch
{
    public partial class frmPatchDialog : Form
    {
        /// <summary>
        /// Also the base against which each manifest key is resolved into a download address.
        /// </summary>
        private string manifestURL;
        private string baseDirectory;

        public frmPatchDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Patches baseDirectory from the manifest at manifestURL. OK comes back only when every
        /// file is current and the user pressed the button; any failure leaves Cancel.
        /// </summary>
        public static DialogResult Show(string manifestURL, string baseDirectory, string logoURL, string buttonText, string patcherName)
        {
            using (frmPatchDialog dialog = new frmPatchDialog())
            {
                dialog.manifestURL = manifestURL;
                dialog.baseDirectory = baseDirectory;
                dialog.Text = patcherName;
                dialog.btnDone.Text = buttonText;
                if (!String.IsNullOrEmpty(logoURL)) { dialog.picLogo.ImageLocation = logoURL; }
                return dialog.ShowDialog();
            }
        }

        private void frmPatchDialog_Shown(object sender, EventArgs e)
        {
            // Started only after the window is on screen, so the fields Show set are already in
            // place.
            this.worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (WebClient web = new WebClient())
            {
                // Keys are paths relative to the base directory; values are the MD5 of the current file.
                Dictionary<string, string> manifest = QuickJSON.Deserialize<Dictionary<string, string>>(web.DownloadString(this.manifestURL));
                int done = 0;
                int updated = 0;
                foreach (KeyValuePair<string, string> entry in manifest)
                {
                    string local = Path.Combine(this.baseDirectory, entry.Key);
                    if (!File.Exists(local) || Md5Of(local) != entry.Value)
                    {
                        // Creates missing subfolders so the download can write there; does nothing
                        // if they exist.
                        Directory.CreateDirectory(Path.GetDirectoryName(local));
                        // The key is resolved relative to the manifest address, so "data/a.bin" is
                        // fetched from the manifest's folder plus "data/a.bin".
                        web.DownloadFile(new Uri(new Uri(this.manifestURL), entry.Key), local);
                        updated++;
                    }
                    done++;
                    // With 8 entries, the third reports 3 * 100 / 8 = 37; an empty manifest never
                    // reaches this line, so there is no division by zero.
                    this.worker.ReportProgress(done * 100 / manifest.Count, entry.Key);
                }
                e.Result = updated;
            }
        }

        private static string Md5Of(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                // Lowercase hex without separators, as md5sum prints it.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
            this.lblStatus.Text = "Checked " + e.UserState;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure the button stays disabled, so only closing the window is left: Cancel.
            if (e.Error != null)
            {
                this.lblStatus.Text = "Patching failed: " + e.Error.Message;
                return;
            }
            this.lblStatus.Text = e.Result + " file(s) updated.";
            // Filled here as well, because an empty manifest sends no progress reports at all.
            this.progressBar.Value = this.progressBar.Maximum;
            // The only place the button is enabled.
            this.btnDone.Enabled = true;
        }
    }
}

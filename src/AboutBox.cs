using System;
using System.Windows.Forms;

namespace Stencil {
    public partial class AboutBox : Form {
        public AboutBox() {
            // Designer controls must exist before the licensee and version texts are set below.
            InitializeComponent();

            // Show who the program is licensed to.
            LicenseeName.Text = Verify.Licensee.Name.Trim();
            LicenseeEmail.Text = Verify.Licensee.Email.Trim();
            LicenseeAddress.Text = Verify.Licensee.Address.Trim();

            // Version from build information, with commit count when present.
            VersionLabel.Text = git.info.Tag + (git.info.Count.Length > 0 ? " (" + git.info.Count + ")" : "");
        }

        private void AboutOk_Click(object sender, EventArgs e) {
            Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The click goes to Verify.WebURL; the label's own text is never read here.
            Verify.WebURL();
        }
    }
}

using System;
using System.Windows.Forms;

namespace Stencil {
    static class Program {
        /// <summary>The main entry point: check the licence, then open the main window.</summary>
        [STAThread]
        static void Main() {
            Verify.CheckSignature();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}

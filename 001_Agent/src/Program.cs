using System;
using System.Windows.Forms;

namespace Agent {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            // Visual styles and text rendering must be set before any form is created, so these
            // calls come first.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Form1 fm = new Form1();
            // Run without a form keeps a message loop going with no visible window. Form1 is
            // created but not shown, and the loop ends only on Application.Exit.
            Application.Run();

        }
    }
}

using System;
using System.Windows.Forms;

namespace BW720
{
    static class Program
    {
        /// <summary>
        /// The splash probes the serial ports and opens the main window itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new StartupInterface());
        }
    }
}

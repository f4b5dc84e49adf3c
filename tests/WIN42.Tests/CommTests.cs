/*
 * Chooses the program's serial port through the Communication menu and its COM dialog, checking
 * that the chosen port opens, is written to Ini/Setting.SET and starts the comm timer. Cancel must
 * leave the port and the file unchanged. The finally block chooses COM5 again, since the harness
 * plays the unit only on RX5.
 */
extern alias win42;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static WIN42.Tests.Harness;

namespace WIN42.Tests
{
    public class CommTests
    {
        /// <summary>
        /// The dialog's answer is registered before the menu click, because that click blocks until
        /// the dialog closes.
        /// </summary>
        private static void Choose(int index)
        {
            OnDialog("COMM", f =>
            {
                ((ListBox)Field(f, "PortlistBox")).SelectedIndex = index;
                ((Button)Field(f, "buttonOK")).PerformClick();
            });
            Menu("communicationToolStripMenuItem");
        }

        [Fact]
        public void ChosenPortOpensAndIsSavedAndCancelChangesNothing()
        {
            Run(() =>
            {
                string setting = Path.Combine(Dir, "Ini", "Setting.SET");
                // Gives COM6 a live device so the choice can open.
                Pair("COM6", "RX6");
                try
                {
                    // List index 5 is COM6, saved as PortIndex=6, one above the index.
                    Choose(5);
                    Assert.Equal("COM6", Main.serialPort.PortName);
                    Assert.True(Main.serialPort.IsOpen);
                    Assert.Contains("PortIndex=6", File.ReadAllText(setting));
                    Assert.True(((Timer)Field(Main, "CommTimer")).Enabled);

                    OnDialog("COMM", f => ((Button)Field(f, "buttonCancel")).PerformClick());
                    Menu("communicationToolStripMenuItem");
                    Assert.Equal("COM6", Main.serialPort.PortName);
                    Assert.Contains("PortIndex=6", File.ReadAllText(setting));
                }
                finally
                {
                    // Back to list index 4, COM5, so later tests still reach the unit on RX5.
                    Choose(4);
                }
                Assert.Equal("COM5", Main.serialPort.PortName);
            });
        }
    }
}

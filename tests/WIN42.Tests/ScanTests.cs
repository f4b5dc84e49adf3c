/*
 * Covers the environment scan: starting a scan on a port sends C_SCAN with 1 and locks that
 * column, and frames sent during the sweep fill the scan table by channel, RF B level per row.
 * Closing the scan form sends C_SCAN with 0 and clears Main.EScanFm. A table built by hand, saved
 * through its own dialog and reopened from the main menu must show the same cells.
 */
extern alias win42;
using System.IO;
using System.Windows.Forms;
using win42::BW720;
using Xunit;
using static WIN42.Tests.Harness;

namespace WIN42.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// Status byte of frames the unit sends while sweeping.
        /// </summary>
        private const int Scanning = 0xE0;

        [Fact]
        public void ScanLockedFramesReachTheScanTable()
        {
            Run(() =>
            {
                // Connects port 6 first so a scan can be started on it.
                Feed(Frame(6, 0xC0, "SCAN"));
                Menu("environmentScanToolStripMenuItem");
                EScan scan = Main.EScanFm;
                ((ComboBox)Field(scan, "PortcomboBox")).SelectedIndex = 6;
                Packets();
                ((Button)Field(scan, "buttonStart")).PerformClick();
                byte[] start = PacketsUntil(BW720InterFace.C_SCAN).Find(p => p[2] == BW720InterFace.C_SCAN);
                Assert.Equal(new byte[] { 6, 1 }, new[] { start[1], start[4] });
                Assert.Equal(1, Column(6).FgScanLock);

                // The sweep passes group 2's fourth channel strong and its fifth weak.
                Feed(Frame(6, Scanning, "SCAN", freq: Main.FreqTbl[0, 1, 3], rfB: 90), Frame(6, Scanning, "SCAN", freq: Main.FreqTbl[0, 1, 4], rfB: 30));
                // Closes any table still open so the one buttonTable opens is read.
                if (Main.EScanListFm != null) Main.EScanListFm.EScanListClose();
                ((Button)Field(scan, "buttonTable")).PerformClick();
                EScanList table = Main.EScanListFm;
                DataGridView grid = (DataGridView)Field(table, "RfdataGridView");
                // Rows follow channels: channel index 3 is row 3, and column 1 holds the RF B
                // level in dB.
                Assert.Equal(table.IntTodB(90, 0), grid.Rows[3].Cells[1].Value);
                Assert.Equal(table.IntTodB(30, 0), grid.Rows[4].Cells[1].Value);
                // Column 2 of the strong channel's row is expected to hold the dB value of level
                // 0.
                Assert.Equal(table.IntTodB(0, 0), grid.Rows[3].Cells[2].Value);

                // Closing the scan form ends the scan, sending C_SCAN with 0 in byte 4 and
                // clearing EScanFm.
                scan.Close();
                byte[] stop = PacketsUntil(BW720InterFace.C_SCAN).Find(p => p[2] == BW720InterFace.C_SCAN);
                Assert.Equal(new byte[] { 6, 0 }, new[] { stop[1], stop[4] });
                Assert.Null(Main.EScanFm);
                table.EScanListClose();
            });
        }

        [Fact]
        public void SavedScanTableOpensWithTheSameCells()
        {
            Run(() =>
            {
                EScanList saved = new EScanList();
                saved.Bank = 1;
                saved.Port = 2;
                saved.year = 2026;
                System.Array.Copy(Main.MaxChn, saved.MaxChn, Main.MaxChn.Length);
                System.Array.Copy(Main.FreqTbl, saved.FreqTbl, Main.FreqTbl.Length);
                Main._MinFrequency.CopyTo(saved._MinFrequency, 0);
                Main._MaxFrequency.CopyTo(saved._MaxFrequency, 0);
                // Values from 0 to 96, so neighbouring cells differ and a shifted or lost cell
                // shows in the comparison.
                for (int i = 0; i < 2400; i++) saved.rflev[i] = i % 97;
                saved.Show();
                string path = Path.Combine(Dir, "scan.BW");
                File.Delete(path);
                OnFileDialog((FileDialog)Field(saved, "saveFileDialog"), path);
                ((Button)Field(saved, "button1")).PerformClick();

                // Registered before the menu click, whose open dialog blocks until answered.
                OnFileDialog((FileDialog)Field(Main, "openFileDialog"), path);
                Menu("openFileToolStripMenuItem");
                EScanList opened = Main.EScanListFm;
                Assert.Equal(new[] { 1, 2, 2026 }, new[] { opened.Bank, opened.Port, opened.year });
                DataGridView a = (DataGridView)Field(saved, "RfdataGridView"), b = (DataGridView)Field(opened, "RfdataGridView");
                Assert.Equal(a.RowCount, b.RowCount);
                for (int r = 0; r < a.RowCount; r++)
                    for (int c = 0; c < a.ColumnCount; c++)
                        Assert.Equal(a.Rows[r].Cells[c].Value, b.Rows[r].Cells[c].Value);
                saved.Close();
                opened.EScanListClose();
            });
        }
    }
}

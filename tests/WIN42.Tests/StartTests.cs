/*
 * Checks the start-up handover and the frequency table the main window loads. The splash is
 * expected to leave COM5 open and the main window running. Load_FrequencyTable is expected to
 * return true for the test copy of Ini/FrequencyTable.ini and false once one channel key is
 * removed, after which the file is restored and the table loaded again.
 */
extern alias win42;
using System.IO;
using win42::BW720;
using Xunit;

namespace WIN42.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashHandsTheAnsweringPortToTheMainWindow()
        {
            Harness.Run(() =>
            {
                Assert.Equal("COM5", Harness.Main.CommPortName);
                Assert.Equal(5, Harness.Main.CommPort);
                Assert.True(Harness.Main.serialPort.IsOpen);
                Assert.Equal(1, Harness.Main.Running);
            });
        }

        [Fact]
        public void FrequencyTableLoadsAsTheFileSaysAndRefusesAMissingKey()
        {
            Harness.Run(() =>
            {
                BW720InterFace m = Harness.Main;
                // Ini/FrequencyTable.ini: [GroupMapB] Group_05_MaxChn=8, Group_05_Offset=32;
                // [FrequencyTableB] Channel_035_Freq=542425 (group 5, channel 3 of bank 2).
                Assert.True(m.Load_FrequencyTable());
                // Indices are zero-based: [1, 4] is bank 2, group 5.
                Assert.Equal(8, m.MaxChn[1, 4]);
                Assert.Equal(542425, m.FreqTbl[1, 4, 2]);
                Assert.Equal(530000, m._MinFrequency[1]);

                string path = Path.Combine(Harness.Dir, "Ini", "FrequencyTable.ini");
                string table = File.ReadAllText(path);
                try
                {
                    // Removing the key outright, not just emptying its value, makes the load
                    // refuse the file.
                    File.WriteAllText(path, table.Replace("Channel_035_Freq=542425", ""));
                    Assert.False(m.Load_FrequencyTable());
                }
                finally
                {
                    // Restores the file and reloads it, because Main is shared by every test that
                    // runs after this one.
                    File.WriteAllText(path, table);
                    m.Load_FrequencyTable();
                }
            });
        }
    }
}

/*
 * Saves the port settings to a file, then opens it again and checks which ports receive them. Port
 * 0, on bank 0, gets its name, group and channel with frequency, code, volume, EQ and squelch as
 * six packets ending with C_SQL. Port 1, now on the other bank, gets none.
 */
extern alias win42;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using win42::BW720;
using Xunit;
using static WIN42.Tests.Harness;

namespace WIN42.Tests
{
    public class SettingTests
    {
        /// <summary>
        /// Status values as in ColumnTests: On powers a port up, Bank1 puts it on bank 1.
        /// </summary>
        private const int On = 0xC4, Bank1 = 0x10;

        [Fact]
        public void OpenSettingSendsTheSavedValuesToThePortsThatQualify()
        {
            Run(() =>
            {
                // The link times out first, so no receiver of an earlier test stays connected.
                Assert.True(Pump(() => BW720InterFace.arr_form_list.ToArray().All(c => ((MyTerminal)c).FgConnect == 0)));
                // Bank 0, group index 2, channel index 1, the values port 0 is expected to get
                // back in its C_GC packet.
                int freq = Main.FreqTbl[0, 2, 1];
                // Port 1 on bank 0, port 2 on bank 1, port 5 not connected.
                byte[] one = Frame(0, On, "SAVE1", 2, 1, freq, volume: 7, eq: 2, sql: 3, address: 21);
                byte[] two = Frame(1, On | Bank1, "SAVE2", 0, 0, Main.FreqTbl[1, 0, 0]);
                Feed(one, two);
                string path = Path.Combine(Dir, "ports.SET");
                File.Delete(path);
                OnFileDialog((FileDialog)Field(Main, "saveFileDialog"), path);
                Menu("saveSettingToolStripMenuItem");
                string saved = File.ReadAllText(path);
                Assert.Contains("Name5=1\r\nName6=AA\r\n", saved);

                // Port 2 is on the other bank now: it no longer qualifies.
                Feed(one, Frame(1, On, "SAVE2", 0, 0, Main.FreqTbl[0, 0, 0]));
                // Drains the packets sent so far so only the opening's packets are collected.
                Packets();
                OnFileDialog((FileDialog)Field(Main, "openFileDialog"), path);
                Menu("openSettingToolStripMenuItem");
                // The download form is expected to be gone once the menu click returns.
                Assert.Null(Main.DownLoadSettingFm);

                // C_SQL is the last of the six packets, so waiting for it collects them all.
                List<byte[]> sent = PacketsUntil(BW720InterFace.C_SQL);
                // Byte 1 is the port, so only port 0 received packets.
                Assert.All(sent, p => Assert.Equal(0, p[1]));
                int d = freq / 25;
                // Compares the command and payload bytes 4 to 9 of each packet in order; the name
                // shows as its first six characters.
                Assert.Equal(new[]
                {
                    new byte[] { BW720InterFace.C_NAME, (byte)'S', (byte)'A', (byte)'V', (byte)'E', (byte)'1', (byte)' ' },
                    new byte[] { BW720InterFace.C_GC, 2, 1, (byte)(d / 10000), (byte)(d / 100 % 100), (byte)(d % 100), 0 },
                    new byte[] { BW720InterFace.C_CODE, 21, 0, 0, 0, 0, 0 },
                    new byte[] { BW720InterFace.C_VOL, 7, 0, 0, 0, 0, 0 },
                    new byte[] { BW720InterFace.C_EQ, 2, 0, 0, 0, 0, 0 },
                    new byte[] { BW720InterFace.C_SQL, 3, 0, 0, 0, 0, 0 },
                }, sent.ConvertAll(p => new[] { p[2], p[4], p[5], p[6], p[7], p[8], p[9] }));
            });
        }
    }
}

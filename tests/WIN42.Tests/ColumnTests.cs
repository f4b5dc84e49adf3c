extern alias win42;
using System;
using System.Windows.Forms;
using win42::BW720;
using Xunit;
using static WIN42.Tests.Harness;

namespace WIN42.Tests
{
    public class ColumnTests
    {
        /// <summary>
        /// Status bytes for frame byte 2; the tests expect On to power a column up and Off | Bank1
        /// to leave it connected, powered off, on bank 1.
        /// </summary>
        private const int On = 0xC4, Off = 0x40, Bank1 = 0x10;

        [Fact]
        public void FrameConnectsPowersOffAndTimesOut()
        {
            Run(() =>
            {
                MyTerminal col = Column(2);
                // Bank 0, group index 3, channel index 2, sent as group 3 channel 2 so the frame's
                // group, channel and frequency agree.
                int freq = Main.FreqTbl[0, 3, 2];
                // Frame carries the frequency as freq / 25 in three base-100 bytes; 470125, for
                // example, becomes 18805, sent as 1, 88, 5.
                Feed(Frame(2, On, "VOX", 3, 2, freq, volume: 9, af: 40, sql: 4, eq: 6, battery: 80, rfA: 61, rfB: 72, address: 17));
                Assert.Equal(1, col.FgConnect);
                Assert.Equal(1, col.FgPwrOn);
                Assert.Equal(1, col.FgDisplayBatt);
                Assert.Equal(0, col.Bank);
                // Frame pads the name with spaces to seven characters, so "VOX" reads back as
                // "VOX" and four spaces.
                Assert.Equal("VOX    ", new string(col.TerminalName, 0, 7));
                // Every value comes back as sent except AF: af 40 is read as AFVar 41.
                Assert.Equal(new[] { 3, 2, freq, 9, 41, 4, 6, 80, 61, 72, 17 },
                    new[] { col.Group, col.Channel, col.Frequency, col.Volume, col.AFVar, col.SqlLev, col.Equqlizer, col.BatterLev, col.AntennaA, col.AntennaB, col.AddressCode });
                // TerminalRefresh has drawn the rows and cleared their requests.
                Assert.Equal(0, col.FgRNamepanel + col.FgRGCpanel + col.FgRFreqpanel + col.FgRVolumepanel);

                // Volume 9 is still in this frame and battery, RF and AF keep Frame's defaults,
                // yet the column is expected to show them all as zero while powered off.
                Feed(Frame(2, Off | Bank1, "VOX", 3, 2, freq, volume: 9));
                Assert.Equal(1, col.FgConnect);
                Assert.Equal(0, col.FgPwrOn);
                Assert.Equal(1, col.Bank);
                Assert.Equal(0, col.Volume + col.BatterLev + col.AntennaA + col.AFVar);

                // About a second without frames resets every column.
                Assert.True(Pump(() => col.FgConnect == 0, 3000));
            });
        }

        [Fact]
        public void GroupChannelPickSendsTheFrequencyOfThePortsOwnBank()
        {
            Run(() =>
            {
                MyTerminal col = Column(3);
                // The port reports bank 1 while FlashBank is forced to 0 next, so the packet shows
                // whose bank supplies the frequency.
                Feed(Frame(3, On | Bank1, "B1", 0, 0, Main.FreqTbl[1, 0, 0]));
                Main.FlashBank = 0;
                // Drains earlier traffic so the C_GC packet found below comes from this pick.
                Packets();
                int indexAfterHeaderAndNewRow = -1;
                OnDialog("GroupChannelFm", f =>
                {
                    MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                    DataGridView grid = (DataGridView)Field(f, "G3dataGridView");
                    // The header row and the empty new row pick nothing.
                    Call(f, "G3dataGridView_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(1, -1, 5, 5, left));
                    Call(f, "G3dataGridView_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(1, grid.NewRowIndex, 5, 5, left));
                    // Read after the header and new-row clicks and before the real pick; it is
                    // expected to stay at 0.
                    indexAfterHeaderAndNewRow = (int)Field(f, "_Index");
                    // Row 4 is expected to pick group 2, channel 4.
                    Call(f, "G3dataGridView_CellMouseClick", grid, new DataGridViewCellMouseEventArgs(1, 4, 5, 5, left));
                });
                // A click on the Group/Channel row, the second of the receiver rows.
                Call(col, "Terminal_MouseClick", Field(col, "RevInfoPanel"), new MouseEventArgs(MouseButtons.Left, 1, 10, 23, 0));

                // Packet layout: 0xFF, port, command at 0 to 2, then the payload from byte 4; for
                // C_GC this is group, channel and the three frequency bytes.
                byte[] p = PacketsUntil(BW720InterFace.C_GC).Find(x => x[2] == BW720InterFace.C_GC);
                Assert.Equal(0, indexAfterHeaderAndNewRow);
                // Taken from bank 1, the port's bank, and not from FlashBank 0.
                int d = Main.FreqTbl[1, 2, 4] / 25;
                Assert.Equal(new byte[] { 0xFF, 3, BW720InterFace.C_GC }, new[] { p[0], p[1], p[2] });
                Assert.Equal(new byte[] { 2, 4, (byte)(d / 10000), (byte)(d / 100 % 100), (byte)(d % 100) }, new[] { p[4], p[5], p[6], p[7], p[8] });
            });
        }

        [Fact]
        public void VolumeDragSendsTheLevelThroughTerminalRefresh()
        {
            Run(() =>
            {
                MyTerminal col = Column(4);
                Feed(Frame(4, On, "VOL", volume: 9));
                Packets();
                OnDialog("VolumeSelect", f =>
                {
                    // The marker of volume 9 (36 on the dialog's scale) sits at y 15 + 4 * (15 - 9).
                    Control panel = (Control)Field(f, "Volumepanel");
                    Call(f, "DrawVolumePanelTrack");
                    // The press at y 41 lands on the marker at y 39; the move to y 33 lifts it 8
                    // px, two steps of 4 px, so volume 9 becomes 11.
                    Call(f, "Volumepanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, 8, 41, 0));
                    Call(f, "Volumepanel_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 8, 33, 0));
                    // A later press below the marker (now at y 31) drags nothing.
                    Call(f, "Volumepanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, 8, 70, 0));
                    Call(f, "Volumepanel_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 8, 74, 0));
                    ((Button)Field(f, "button1")).PerformClick();
                });
                // A click on the Volume row, the sixth of the receiver rows.
                Call(col, "Terminal_MouseClick", Field(col, "RevInfoPanel"), new MouseEventArgs(MouseButtons.Left, 1, 10, 87, 0));

                // The level reaches the unit as byte 4 of a C_VOL packet addressed to port 4.
                byte[] p = PacketsUntil(BW720InterFace.C_VOL).Find(x => x[2] == BW720InterFace.C_VOL);
                Assert.Equal(4, p[1]);
                Assert.Equal(11, p[4]);
                Assert.Equal(11, col.Volume);
                // The send request is cleared once the packet has gone out.
                Assert.Equal(0, col.FgSendVol);
            });
        }

        [Fact]
        public void SelectingAColumnClearsTheOther()
        {
            Run(() =>
            {
                MyTerminal a = Column(5), b = Column(6);
                // Entering any panel of column 5 marks that column as the one under the mouse.
                Call(a, "Terminal_MouseEnter", Field(a, "BattPanel"), EventArgs.Empty);
                Assert.Equal(1, a.FgInTerminal);
                Call(b, "Terminal_MouseEnter", Field(b, "RFPanel"), EventArgs.Empty);
                // Entering column 6 clears both of column 5's flags and sets both of its own.
                Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { a.FgInTerminal, a.FgInTerminalColorPanel, b.FgInTerminal, b.FgInTerminalColorPanel });
            });
        }
    }
}

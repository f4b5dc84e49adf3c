/*
 * Shows one bank's scanned RF levels as a grid of groups and channels, and lets the user save the
 * raw levels or pick a channel. Other code fills the public fields (Bank, FreqTbl, MaxChn, rflev,
 * _MinFrequency, _MaxFrequency, Port and the timestamp fields) before the form loads.
 * EScanList_Load then builds the grid and converts each channel's raw level to dBuV with IntTodB.
 * The Save button writes the raw levels, port and timestamp to an INI-style text file, and
 * double-clicking a channel cell hands bank, group and channel to BW720InterFace.MyBW720.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;


namespace BW720
{
    public partial class EScanList : Form
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Array bounds: banks 0 and 1, groups 0 to 20 (the last is shown as "User"), and up to 100
        /// channels per group.
        /// </summary>
        public const int Max_Bank = 2;
        public const int Max_Group = 21;
        public const int Max_Channel = 100;

        /// <summary>
        /// Channel frequencies indexed [bank, group, channel], in the same units as _MinFrequency
        /// and BW720InterFace.FreqStep.
        /// </summary>
        public int[,,] FreqTbl = new int[Max_Bank, Max_Group, Max_Channel];
        /// <summary>
        /// Channels in use for each [bank, group]; the grid and the double-click handler treat
        /// channel indexes at or above this count as empty.
        /// </summary>
        public int[,] MaxChn = new int[Max_Bank, Max_Group];
        public int Frequency;
        public int Bank;
        public int Group;
        public int Channel;
        public int Port;
        /// <summary>
        /// Lowest and highest scanned frequency per bank; the lowest is the base for indexing
        /// rflev, and the span sets how many levels are saved.
        /// </summary>
        public int[] _MinFrequency = new int[Max_Bank];
        public int[] _MaxFrequency = new int[Max_Bank];
        public int _MaxBank = Max_Bank;

        private int _Index;
        public int Index
        {
            set
            {
                _Index = value;
            }
            get
            {
                return _Index;
            }
        }
        /// <summary>
        /// Timestamp parts, copied as they are into the saved file.
        /// </summary>
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;
        public int millisecond;

        /// <summary>
        /// Raw levels indexed by frequency step from the bank's lowest frequency, so index 3 is
        /// _MinFrequency[Bank] + 3 × FreqStep; an index outside 0 to 4095 throws.
        /// </summary>
        public int[] rflev = new int[4096] ;
        /// <summary>
        /// Two rows of rising raw-level breakpoints, ten dB apart. Row 1 is used for bank 0 and row
        /// 0 for any other bank, and the conversions read only entries 1 to 7 of a row.
        /// </summary>
        public static float[,] RF_LEV_TBL = { { 17, 22, 28, 41, 53, 64, 77, 82, 86, 93 }, { 17, 23, 30, 41, 56, 70, 83, 98, 103, 110 } };

        /// <summary>
        /// Turns a raw level into text in dBuV, rounded to two places and formatted in the current
        /// culture.
        /// </summary>
        public string IntTodB(int rval, int bank)
        {
            string StrdB = "";
            float num = rval;
            float Db = 0;
            float sValue;

            // Swaps the bank into a table row: 0 selects row 1, and any other value selects row 0.
            if (bank == 0) bank = 1;
            else bank = 0;
            // Below breakpoint 1 the value runs linearly from -13 at level 0, so a negative level
            // gives less than -13.
            if (num < RF_LEV_TBL[bank, 1])
            {
                Db = -13F;
                sValue = 10F / RF_LEV_TBL[bank, 1];
                sValue = num * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 2])
            {
                Db = -3F;
                sValue = 10F / (RF_LEV_TBL[bank, 2] - RF_LEV_TBL[bank, 1]);
                sValue = (num - RF_LEV_TBL[bank, 1]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 3])
            {
                Db = 7F;
                sValue = 10F / (RF_LEV_TBL[bank, 3] - RF_LEV_TBL[bank, 2]);
                sValue = (num - RF_LEV_TBL[bank, 2]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 4])
            {
                Db = 17F;
                sValue = 10F / (RF_LEV_TBL[bank, 4] - RF_LEV_TBL[bank, 3]);
                sValue = (num - RF_LEV_TBL[bank, 3]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 5])
            {
                Db = 27F;
                sValue = 10F / (RF_LEV_TBL[bank, 5] - RF_LEV_TBL[bank, 4]);
                sValue = (num - RF_LEV_TBL[bank, 4]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 6])
            {
                Db = 37F;
                sValue = 10F / (RF_LEV_TBL[bank, 6] - RF_LEV_TBL[bank, 5]);
                sValue = (num - RF_LEV_TBL[bank, 5]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 7])
            {
                Db = 47F;
                sValue = 10F / (RF_LEV_TBL[bank, 7] - RF_LEV_TBL[bank, 6]);
                sValue = (num - RF_LEV_TBL[bank, 6]) * sValue;
                Db += sValue;
            }
            else
            {
                Db = 57F;
            }
            StrdB += String.Format("{0}", Math.Round(Db, 2));
            StrdB += "dBuV";
            return StrdB;
        }

        /// <summary>
        /// Returns the same piecewise value as IntTodB, unrounded and without the unit, and needs
        /// no form instance because it is static.
        /// </summary>
        public static float cIntTodB(int rval, int bank)
        {
            float num = rval;
            float Db = 0;
            float sValue;

            if (bank == 0) bank = 1;
            else bank = 0;
            if (num < RF_LEV_TBL[bank, 1])
            {
                Db = -13F;
                sValue = 10F / RF_LEV_TBL[bank, 1];
                sValue = num * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 2])
            {
                Db = -3F;
                sValue = 10F / (RF_LEV_TBL[bank, 2] - RF_LEV_TBL[bank, 1]);
                sValue = (num - RF_LEV_TBL[bank, 1]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 3])
            {
                Db = 7F;
                sValue = 10F / (RF_LEV_TBL[bank, 3] - RF_LEV_TBL[bank, 2]);
                sValue = (num - RF_LEV_TBL[bank, 2]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 4])
            {
                Db = 17F;
                sValue = 10F / (RF_LEV_TBL[bank, 4] - RF_LEV_TBL[bank, 3]);
                sValue = (num - RF_LEV_TBL[bank, 3]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 5])
            {
                Db = 27F;
                sValue = 10F / (RF_LEV_TBL[bank, 5] - RF_LEV_TBL[bank, 4]);
                sValue = (num - RF_LEV_TBL[bank, 4]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 6])
            {
                Db = 37F;
                sValue = 10F / (RF_LEV_TBL[bank, 6] - RF_LEV_TBL[bank, 5]);
                sValue = (num - RF_LEV_TBL[bank, 5]) * sValue;
                Db += sValue;
            }
            else if (num < RF_LEV_TBL[bank, 7])
            {
                Db = 47F;
                sValue = 10F / (RF_LEV_TBL[bank, 7] - RF_LEV_TBL[bank, 6]);
                sValue = (num - RF_LEV_TBL[bank, 6]) * sValue;
                Db += sValue;
            }
            else
            {
                Db = 57F;
            }
            return Db;
        }

        public EScanList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the form reference held by MyBW720, so that it no longer points at this closed
        /// form.
        /// </summary>
        private void EScanList_FormClosing(object sender, FormClosingEventArgs e)
        {
            BW720InterFace.MyBW720.EScanListFm = null;
        }

        private void EScanList_Load(object sender, EventArgs e)
        {
            // rows ends as the largest channel count among the bank's groups, and groups with
            // fewer channels leave their lower cells empty. Bank must be 0 or 1, otherwise MaxChn
            // throws here.
            int group, row, rows = 0;

            // A column per group (the double-click handler reads the column index as the group),
            // a row per channel up to the bank's largest channel count.
            RfdataGridView.AllowUserToAddRows = false;
            RfdataGridView.AllowUserToDeleteRows = false;
            RfdataGridView.ReadOnly = true;
            RfdataGridView.ColumnCount = Max_Group;
            for (group = 0; group < Max_Group; group++)
            {
                if (group < Max_Group - 1)
                    RfdataGridView.Columns[group].HeaderText = "Group" + (group + 1).ToString();
                else
                    RfdataGridView.Columns[group].HeaderText = "User";
                RfdataGridView.Columns[group].SortMode = DataGridViewColumnSortMode.NotSortable;
                if (MaxChn[Bank, group] > rows) rows = MaxChn[Bank, group];
            }
            RfdataGridView.RowCount = rows;
            // Each cell with a channel shows the level read at that channel's 25 kHz step.
            for (group = 0; group < Max_Group; group++)
            {
                for (row = 0; row < MaxChn[Bank, group]; row++)
                {
                    // A frequency must lie at or above the bank's lowest frequency and within 4096
                    // steps of it, otherwise the rflev index throws during load.
                    RfdataGridView.Rows[row].Cells[group].Value = IntTodB(rflev[(FreqTbl[Bank, group, row] - _MinFrequency[Bank]) / BW720InterFace.FreqStep], Bank);
                }
            }
        }

        /// <summary>
        /// Sets the title to "Scan Table " with its trailing space.
        /// </summary>
        public void SetText()
        {
            String sTitle = "Scan Table ";
            this.Text = sTitle;
        }

        /// <summary>
        /// Closing raises FormClosing, which clears MyBW720.EScanListFm.
        /// </summary>
        public void EScanListClose()
        {
            this.Close();
        }

        private void RfdataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

            // The text box covers the row header, less 4 pixels on the right, so the right-aligned
            // number keeps a small margin from the cells.
            Rectangle bounds = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                RfdataGridView.RowHeadersWidth - 4,
                e.RowBounds.Height);

            // Draws the 1-based row number, so the row at index 0 shows as channel 1.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                RfdataGridView.RowHeadersDefaultCellStyle.Font,
                bounds, RfdataGridView.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int i;
            int j,k;

            // The suggested file number is one past the stored counter. The counter only advances
            // when the user confirms the dialog, so cancelling reuses the same number next time.
            i = BW720InterFace.MyBW720.ScanTableIndex + 1;

            this.saveFileDialog.Filter = "Group RF(*.BW)|*.BW";
            this.saveFileDialog.FileName = "Scan Table ";
            // The name gets three digits from the next index: 7 gives "Scan Table 007", and 1234
            // gives "234".
            j = (i % 1000) / 100;
            this.saveFileDialog.FileName += j.ToString();
            j = (i % 100) / 10;
            this.saveFileDialog.FileName += j.ToString();
            j = i % 10;
            this.saveFileDialog.FileName += j.ToString();

            DialogResult dr = this.saveFileDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string SaveFileName = this.saveFileDialog.FileName;

                // The counter advances even if the user chose a name of their own.
                BW720InterFace.MyBW720.ScanTableIndex += 1;

                
                string fp1;
                fp1 = "[BW720]" + "\r\n";
                fp1 += "Bank=";
                fp1 += Bank.ToString();
                fp1 += "\r\n";

                // One key=value line per step from the lowest frequency, for example "0=37",
                // covering steps 0 to k - 1 with k = (max - min) / FreqStep. A span of 10 steps
                // writes keys 0 to 9.
                fp1 += "[RE LEVEL]" + "\r\n";
                k = (_MaxFrequency[Bank] - _MinFrequency[Bank]);
                k /= BW720InterFace.FreqStep;
                j = 0;
                int val;
                while (j < k)
                {
                    // A step past the end of rflev throws, and the empty catch drops that line, so
                    // at most 4096 level lines are written.
                    try
                    {
                        val = rflev[j];
                        fp1 += j.ToString();
                        fp1 += "=";
                        fp1 += val.ToString();
                        fp1 += "\r\n";
                    }
                    catch
                    {
                    }
                    ++j;
                }

                fp1 += "[PORT]" + "\r\n";
                fp1 += "port=";
                fp1 += Port.ToString();
                fp1 += "\r\n";

                fp1 += "[YEAR]" + "\r\n";
                fp1 += "year=";
                fp1 += year.ToString();
                fp1 += "\r\n";

                fp1 += "[MONTH]" + "\r\n";
                fp1 += "month=";
                fp1 += month.ToString();
                fp1 += "\r\n";
                
                fp1 += "[DAY]" + "\r\n";
                fp1 += "day=";
                fp1 += day.ToString();
                fp1 += "\r\n";

                fp1 += "[HOUR]" + "\r\n";
                fp1 += "hour=";
                fp1 += hour.ToString();
                fp1 += "\r\n";

                fp1 += "[MINUTE]" + "\r\n";
                fp1 += "minute=";
                fp1 += minute.ToString();
                fp1 += "\r\n";

                fp1 += "[SECOND]" + "\r\n";
                fp1 += "second=";
                fp1 += second.ToString();
                fp1 += "\r\n";

                fp1 += "[MILLISECOND]" + "\r\n";
                fp1 += "millisecond=";
                fp1 += millisecond.ToString();
                fp1 += "\r\n";

                // FileMode.Create empties any existing file, so the seek to the end stays at
                // position 0 and the text replaces the old content.
                FileStream fs1 = new FileStream(SaveFileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs1);
                sw.Flush();
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.Write(fp1);
                sw.Flush();
                sw.Close();
            }
        }



        private void RfdataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Acts only on a left double-click on a real channel cell. Header clicks give index
            // -1, and rows at or above the group's channel count are empty and skipped.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && e.RowIndex < MaxChn[Bank, e.ColumnIndex])
                {
                    // The column is the 0-based group and the row the 0-based channel. The flags
                    // and selection are all set on MyBW720 before SetFront is called.
                    BW720InterFace.MyBW720.FlashBank = Bank;
                    BW720InterFace.MyBW720.FgScanSet = true;
                    BW720InterFace.MyBW720.FgScanOlde = false;
                    BW720InterFace.MyBW720.ScanGroup = e.ColumnIndex;
                    BW720InterFace.MyBW720.ScanChannel = e.RowIndex;
                    BW720InterFace.MyBW720.SetFront();
                }
            }

        }
    }
}

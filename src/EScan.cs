/*
 * Runs a band sweep on one receiver and keeps the latest level for each frequency step of that
 * receiver's bank. Start reads the port and bank, clears the levels, records the start time, sets
 * the scan lock and sends the C_SCAN command with 1. Stop, or closing the form while Scanning is
 * set, sends 0 and releases the lock. Between those calls, FreqAdd stores incoming readings and
 * redraws. Port, Bank, rflev and the two limit arrays are the state that Start, FreqAdd,
 * DrawSpectrum and the Scan Table handler all share.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BW720
{
    /// <summary>
    /// Environment scan of Tools > Environment Scan.... One receiver (port 1 to 16) sweeps its
    /// bank while the main window feeds each of its frames to FreqAdd. The levels are kept per
    /// 25 kHz step of the band and drawn as a spectrum; Scan Table hands them to an EScanList.
    /// </summary>
    public class EScan : Form
    {
        /// <summary>
        /// Band limits in kHz, indexed by Bank. The band may span at most rflev.Length steps,
        /// because FreqAdd writes step indexes up to steps - 1.
        /// </summary>
        public int[] _MinFrequency = new int[2];
        public int[] _MaxFrequency = new int[2];

        /// <summary>
        /// Raw RF readings, one per 25 kHz step from _MinFrequency[Bank]; the same layout as
        /// EScanList.rflev.
        /// </summary>
        public int[] rflev = new int[4096];
        /// <summary>The scanning receiver's port index (0-15) and its bank (GetTheTerBank).</summary>
        public int Port = 0;
        /// <summary>
        /// Bank indexes the two-element limit arrays, so it must be 0 or 1.
        /// </summary>
        public int Bank = 0;
        /// <summary>
        /// FormClosing checks this flag, so closing the window during a sweep still sends the stop
        /// command.
        /// </summary>
        public bool Scanning = false;
        /// <summary>When the last scan started; handed to the scan table.</summary>
        public DateTime ScanTime;

        public EScan()
        {
            InitializeComponent();
        }

        private void EScan_Load(object sender, EventArgs e)
        {
            for (int i = 1; i <= 16; i++)
            {
                this.PortcomboBox.Items.Add(i.ToString());
            }
            this.PortcomboBox.SelectedIndex = 0;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // The combo shows 1 to 16, and its zero-based index is used as the port.
            Port = this.PortcomboBox.SelectedIndex;
            // The bank is set before the levels are cleared and drawn, because FreqAdd and
            // DrawSpectrum index the limit arrays with it.
            Bank = BW720InterFace.MyBW720.GetTheTerBank(Port);
            // Steps that receive no reading in the new sweep stay at raw 0 rather than keeping the
            // previous sweep's values.
            Array.Clear(rflev, 0, rflev.Length);
            ScanTime = DateTime.Now;
            BW720InterFace.MyBW720.SetScanLock(Port, 1);
            SendScan(1);
            Scanning = true;
            this.PortcomboBox.Enabled = false;
            this.buttonStart.Enabled = false;
            this.buttonStop.Enabled = true;
            // The table stays available after Stop, so the last sweep can still be tabulated; only
            // a Start enables it.
            this.buttonTable.Enabled = true;
            DrawSpectrum();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopScan();
        }

        private void StopScan()
        {
            BW720InterFace.MyBW720.SetScanLock(Port, 0);
            SendScan(0);
            Scanning = false;
            this.PortcomboBox.Enabled = true;
            this.buttonStart.Enabled = true;
            this.buttonStop.Enabled = false;
        }

        private void SendScan(byte on)
        {
            // Only the first byte is set, 1 to start and 0 to stop; the other nine bytes stay 0.
            byte[] TSDBuffer = new byte[10];
            TSDBuffer[0] = on;
            BW720InterFace.MyBW720.serialPort_SendPackage((byte)Port, BW720InterFace.C_SCAN, (byte)BW720InterFace.MyBW720.Bank, TSDBuffer);
        }

        /// <summary>
        /// Keeps lev at the step of freq (kHz) in the scan's bank and redraws. n is the number of
        /// steps filled from freq upwards (the callers pass 1). Steps outside the band, below
        /// _MinFrequency or at (_MaxFrequency - _MinFrequency) / 25 and above, are left out.
        /// </summary>
        public void FreqAdd(int freq, int lev, int n)
        {
            // Example with a 25 kHz step: min 470000 and max 470100 give 4 steps, indexes 0 to 3.
            // A freq of 470075 maps to step 3 and is kept, while 470100 maps to step 4 and is
            // dropped. Integer division floors, so 470030 lands in step 1.
            int steps = (_MaxFrequency[Bank] - _MinFrequency[Bank]) / BW720InterFace.FreqStep;
            if (freq >= _MinFrequency[Bank])
            {
                int step = (freq - _MinFrequency[Bank]) / BW720InterFace.FreqStep;
                for (int k = 0; k < n; k++)
                {
                    if (step + k < steps) rflev[step + k] = lev;
                }
            }
            // The spectrum is redrawn on every call, even when the reading fell outside the band.
            DrawSpectrum();
        }

        /// <summary>
        /// Draws the levels across the band: x is the step, y the level in dBuV (-13 at the
        /// bottom to 57 at the top, EScanList.cIntTodB), both ends labelled in MHz.
        /// </summary>
        public void DrawSpectrum()
        {
            int w = Spectrumpanel.Width;
            int h = Spectrumpanel.Height;
            // A Bitmap of zero width or height throws ArgumentException, so nothing is drawn while
            // the panel has no area.
            if (w <= 0 || h <= 0) return;
            const int left = 10, right = 10, top = 10, bottom = 22;
            int plotW = w - left - right;
            // With the 636x300 panel, the plot is 616 px wide and 268 px high.
            int plotH = h - top - bottom;
            // When the limits are equal, steps is 0; the bar loop then never runs, so it never
            // divides by zero.
            int steps = (_MaxFrequency[Bank] - _MinFrequency[Bank]) / BW720InterFace.FreqStep;

            // The whole picture is built off-screen and then copied to the panel with a single
            // DrawImage.
            Bitmap bitmap = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Spectrumpanel.BackColor);

            Pen axis = new Pen(Color.White);
            g.DrawLine(axis, left, top + plotH, left + plotW, top + plotH);
            axis.Dispose();

            Pen pen = new Pen(Color.FromArgb(1, 164, 221));
            for (int s = 0; s < steps; s++)
            {
                float db = EScanList.cIntTodB(rflev[s], Bank);
                // When there are more steps than pixels, several steps share a column, and later
                // steps draw over earlier ones.
                int x = left + (int)((long)s * plotW / steps);
                // Worked example with plotH 268: -13 dB gives the baseline (y 278), 57 dB gives
                // the top (y 10), and 22 dB gives 10 + 268 - 134 = 144. Levels outside that range
                // are drawn past the plot edges.
                int y = top + plotH - (int)((db + 13F) * plotH / 70F);
                g.DrawLine(pen, x, top + plotH, x, y);
            }
            pen.Dispose();

            Font f = new Font("Arial", 8);
            Brush br = new SolidBrush(Color.White);
            string sMin = MHz(_MinFrequency[Bank]);
            string sMax = MHz(_MaxFrequency[Bank]);
            g.DrawString(sMin, f, br, left, top + plotH + 4);
            // The maximum label is right-aligned by subtracting its measured width.
            g.DrawString(sMax, f, br, left + plotW - g.MeasureString(sMax, f).Width, top + plotH + 4);
            br.Dispose();
            f.Dispose();

            // CreateGraphics lets FreqAdd draw outside a Paint event; the Paint handler calls this
            // same method.
            Graphics pg = Spectrumpanel.CreateGraphics();
            pg.DrawImage(bitmap, new Point(0, 0));
            pg.Dispose();
            g.Dispose();
            bitmap.Dispose();
        }

        /// <summary>kHz as MHz with three decimals: 470000 gives "470.000".</summary>
        private static string MHz(int kHz)
        {
            // The "000" format keeps leading zeros: 470005 gives "470.005".
            return (kHz / 1000).ToString() + "." + (kHz % 1000).ToString("000");
        }

        private void Spectrumpanel_Paint(object sender, PaintEventArgs e)
        {
            DrawSpectrum();
        }

        /// <summary>
        /// Hands the scan to a new scan table, as Open RF file does with a saved one.
        /// </summary>
        private void buttonTable_Click(object sender, EventArgs e)
        {
            BW720InterFace MyBW720 = BW720InterFace.MyBW720;
            // The main window keeps a single scan table, so an open one is closed before it is
            // replaced.
            if (MyBW720.EScanListFm != null) MyBW720.EScanListFm.EScanListClose();
            MyBW720.EScanListFm = new EScanList();
            MyBW720.EScanListFm.Bank = Bank;
            MyBW720.EScanListFm.Port = Port;
            // The scan's levels, and the table and limits of the main window.
            Array.Copy(rflev, MyBW720.EScanListFm.rflev, rflev.Length);
            Array.Copy(MyBW720.FreqTbl, MyBW720.EScanListFm.FreqTbl, MyBW720.FreqTbl.Length);
            Array.Copy(MyBW720.MaxChn, MyBW720.EScanListFm.MaxChn, MyBW720.MaxChn.Length);
            Array.Copy(MyBW720._MaxFrequency, MyBW720.EScanListFm._MaxFrequency, BW720InterFace.Max_Bank);
            Array.Copy(MyBW720._MinFrequency, MyBW720.EScanListFm._MinFrequency, BW720InterFace.Max_Bank);
            // The table stores the start time as separate fields, so ScanTime is split into its
            // components.
            MyBW720.EScanListFm.year = ScanTime.Year;
            MyBW720.EScanListFm.month = ScanTime.Month;
            MyBW720.EScanListFm.day = ScanTime.Day;
            MyBW720.EScanListFm.hour = ScanTime.Hour;
            MyBW720.EScanListFm.minute = ScanTime.Minute;
            MyBW720.EScanListFm.second = ScanTime.Second;
            MyBW720.EScanListFm.millisecond = ScanTime.Millisecond;

            MyBW720.EScanListFm.Show();
            MyBW720.EScanListFm.SetText();
        }

        private void EScan_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Scanning) StopScan();
            // The menu opens a scan window only while EScanFm is null.
            BW720InterFace.MyBW720.EScanFm = null;
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox PortcomboBox;
        private Button buttonStart;
        private Button buttonStop;
        private Button buttonTable;
        private Panel Spectrumpanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.PortcomboBox = new System.Windows.Forms.ComboBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonTable = new System.Windows.Forms.Button();
            this.Spectrumpanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Port";
            // 
            // PortcomboBox
            // 
            this.PortcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortcomboBox.FormattingEnabled = true;
            this.PortcomboBox.Location = new System.Drawing.Point(50, 12);
            this.PortcomboBox.Name = "PortcomboBox";
            this.PortcomboBox.Size = new System.Drawing.Size(50, 20);
            this.PortcomboBox.TabIndex = 1;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(116, 11);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.TabIndex = 2;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Enabled = false;
            this.buttonStop.Location = new System.Drawing.Point(197, 11);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 3;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonTable
            // 
            this.buttonTable.Enabled = false;
            this.buttonTable.Location = new System.Drawing.Point(278, 11);
            this.buttonTable.Name = "buttonTable";
            this.buttonTable.Size = new System.Drawing.Size(90, 23);
            this.buttonTable.TabIndex = 4;
            this.buttonTable.Text = "Scan Table";
            this.buttonTable.UseVisualStyleBackColor = true;
            this.buttonTable.Click += new System.EventHandler(this.buttonTable_Click);
            // 
            // Spectrumpanel
            // 
            this.Spectrumpanel.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.Spectrumpanel.Location = new System.Drawing.Point(12, 44);
            this.Spectrumpanel.Name = "Spectrumpanel";
            this.Spectrumpanel.Size = new System.Drawing.Size(636, 300);
            this.Spectrumpanel.TabIndex = 5;
            this.Spectrumpanel.Paint += new System.Windows.Forms.PaintEventHandler(this.Spectrumpanel_Paint);
            // 
            // EScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 356);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PortcomboBox);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonTable);
            this.Controls.Add(this.Spectrumpanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EScan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Environment Scan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EScan_FormClosing);
            this.Load += new System.EventHandler(this.EScan_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

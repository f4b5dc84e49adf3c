using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BW720
{
    /// <summary>
    /// One receiver column of the main window. Its rows line up with the label panels at the left
    /// of BW720InterFace (the column starts at y 54 and is 595 high): the port header, the six
    /// receiver rows, battery, RF and AF, each with a black header cell between them.
    /// Every draw method paints its row at once: into a bitmap that is then drawn on the row's
    /// panel through CreateGraphics, as the main window paints its own panels. The panels'
    /// Paint events call the same methods with the stored values.
    /// </summary>
    public class MyTerminal : UserControl
    {
        /// <summary>The terminal whose VolumeSelect is open; VolumeSelect updates it while dragging.</summary>
        public static MyTerminal MyTer = null;

        public delegate void SetOtherClear(int port);
        /// <summary>Called with Port when the pointer selects this column, to clear the others.</summary>
        public SetOtherClear MySetOtherClear = null;

        /// <summary>
        /// Receiver name; 7 characters are used (frame bytes 4-10). Spaces until a frame fills it,
        /// so Save Setting writes a never-connected port's name as spaces ("AA"), not NULs.
        /// </summary>
        public char[] TerminalName = new string(' ', 10).ToCharArray();
        /// <summary>Copies of the main window's table: [bank, group, channel] in kHz, counts, limits.</summary>
        public int[, ,] FreqTbl = new int[2, 21, 100];
        public int[,] MaxChn = new int[2, 21];
        public int[] _MinFrequency = new int[2];
        public int[] _MaxFrequency = new int[2];
        /// <summary>Bank of the scan table whose pick is waiting (SetFront copies it here).</summary>
        public int FlashBank;
        /// <summary>Copies of the main window's scan flags, set by CommTimer_Tick.</summary>
        public bool FgScanSet;
        public bool FgScanFlash;
        /// <summary>Set while the pointer has selected this column; SetOtherClear clears them.</summary>
        public int FgInTerminal;
        public int FgInTerminalColorPanel;

        public int AddressCode { get; set; }
        /// <summary>AF level of the last frame (1-80), the held peak drawn, and its hold timer.</summary>
        public int AFVar { get; set; }
        public int AFVarBK { get; set; }
        public int AFVarTmr { get; set; }
        /// <summary>Raw RF readings of antenna A and B (EScanList.cIntTodB converts them).</summary>
        public int AntennaA { get; set; }
        public int AntennaB { get; set; }
        public int Bank { get; set; }
        public int BatterLev { get; set; }
        public int Channel { get; set; }
        public int Equqlizer { get; set; }
        public int FgConnect { get; set; }
        public int FgDisplayBatt { get; set; }
        public int FgMute { get; set; }
        public int FgPwrOn { get; set; }
        // Redraw requests: set by BW720InterFace, cleared by TerminalRefresh. Only stored here.
        public int FgRAFValpanel { get; set; }
        public int FgRBattpanel { get; set; }
        public int FgREQpanel { get; set; }
        public int FgRFreqpanel { get; set; }
        public int FgRGCpanel { get; set; }
        public int FgRIDpanel { get; set; }
        public int FgRMutepanel { get; set; }
        public int FgRNamepanel { get; set; }
        public int FgRRFValpanel { get; set; }
        public int FgRSQLpanel { get; set; }
        public int FgRVolumepanel { get; set; }
        public int FgScanLock { get; set; }
        public int FgSendVol { get; set; }
        /// <summary>Frequency in kHz (470125 is 470.125 MHz).</summary>
        public int Frequency { get; set; }
        public int Group { get; set; }
        public int Id { get; set; }
        public int Port { get; set; }
        /// <summary>Index into Palette of the header colour (Save Setting writes it as ColorIndex).</summary>
        public int SelectColor { get; set; }
        public int SendVol { get; set; }
        public int SqlLev { get; set; }
        public int Stauts { get; set; }
        /// <summary>Volume, 0-15.</summary>
        public int Volume { get; set; }

        //+-----------------------------------------------------------------------------
        private static readonly Color RowColor = Color.FromArgb(67, 80, 88);
        private static readonly Color HeadColor = Color.FromArgb(0, 0, 0);
        private static readonly Color FlashColor = Color.FromArgb(255, 190, 0);
        private static readonly Color LitColor = Color.FromArgb(0, 210, 90);
        private static readonly Color HotColor = Color.FromArgb(230, 40, 40);
        private static readonly Color UnlitColor = Color.FromArgb(45, 54, 60);
        /// <summary>Header colours chosen by SetColor (ColorIndex of a setting file).</summary>
        private static readonly Color[] Palette =
        {
            Color.FromArgb(1, 164, 221), Color.FromArgb(200, 40, 40), Color.FromArgb(30, 150, 60),
            Color.FromArgb(230, 130, 0), Color.FromArgb(130, 60, 170), Color.FromArgb(0, 130, 130),
            Color.FromArgb(200, 0, 120), Color.FromArgb(0, 0, 0)
        };

        // Rows inside RevInfoPanel: six 16-px rows from y 2, beside the main window's Name (3),
        // Group/Channel (19), Frequency (35), Address code (51), Squelch (67) and Volume (83).
        private const int RevTop = 2, RevRow = 16;
        private const int RowName = 0, RowGC = 1, RowFreq = 2, RowID = 3, RowSql = 4, RowVol = 5;
        // Battery marks (tops of the 100% .. Low labels) and the level in percent each one needs.
        // BatterLev (frame byte 11) is taken as a percentage: >= 100, 80, 50, 30 and 10 light the
        // steps from 100% down to 10%, and the Low step is lit always, in red below 10.
        private static readonly int[] BattMark = { 9, 26, 42, 59, 76, 100 };
        private static readonly int[] BattNeed = { 100, 80, 50, 30, 10, 0 };
        // RF: the 50 .. 0 dBuV labels have their middles at y 16 .. 100, 16.8 px per 10 dB.
        private const int RfZeroY = 100, RfTopY = 16, RfMaxDb = 50;
        // AF: level 0 .. 80 is a straight bar from y 92 (below -30 dBu) up to y 9 (top of 6 dBu);
        // the part above the 0 dBu mark (middle at y 33) is drawn red.
        private const int AfBottomY = 92, AfTopY = 9, AfZeroDbY = 33, AfMax = 80;

        private Color terminalColor = Palette[0];
        private bool headerFlash = false;
        private bool highlighted = false;

        private System.ComponentModel.IContainer components = null;
        private Panel TerminalColorPanel;
        private Panel RevInfoPanel;
        private Panel BattHeadPanel;
        private Panel BattPanel;
        private Panel RFHeadPanel;
        private Panel RFPanel;
        private Panel AFHeadPanel;
        private Panel AFPanel;

        public MyTerminal()
        {
            InitializeComponent();
        }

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
            this.TerminalColorPanel = new System.Windows.Forms.Panel();
            this.RevInfoPanel = new System.Windows.Forms.Panel();
            this.BattHeadPanel = new System.Windows.Forms.Panel();
            this.BattPanel = new System.Windows.Forms.Panel();
            this.RFHeadPanel = new System.Windows.Forms.Panel();
            this.RFPanel = new System.Windows.Forms.Panel();
            this.AFHeadPanel = new System.Windows.Forms.Panel();
            this.AFPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // TerminalColorPanel
            // 
            this.TerminalColorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TerminalColorPanel.BackColor = System.Drawing.Color.FromArgb(1, 164, 221);
            this.TerminalColorPanel.Location = new System.Drawing.Point(0, 0);
            this.TerminalColorPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TerminalColorPanel.Name = "TerminalColorPanel";
            this.TerminalColorPanel.Size = new System.Drawing.Size(85, 25);
            this.TerminalColorPanel.TabIndex = 0;
            this.TerminalColorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TerminalColorPanel_Paint);
            // 
            // RevInfoPanel
            // 
            this.RevInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RevInfoPanel.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.RevInfoPanel.Location = new System.Drawing.Point(0, 25);
            this.RevInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RevInfoPanel.Name = "RevInfoPanel";
            this.RevInfoPanel.Size = new System.Drawing.Size(85, 101);
            this.RevInfoPanel.TabIndex = 1;
            this.RevInfoPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.RevInfoPanel_Paint);
            // 
            // BattHeadPanel
            // 
            this.BattHeadPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BattHeadPanel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.BattHeadPanel.Location = new System.Drawing.Point(0, 126);
            this.BattHeadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BattHeadPanel.Name = "BattHeadPanel";
            this.BattHeadPanel.Size = new System.Drawing.Size(85, 25);
            this.BattHeadPanel.TabIndex = 2;
            this.BattHeadPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HeadPanel_Paint);
            // 
            // BattPanel
            // 
            this.BattPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BattPanel.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.BattPanel.Location = new System.Drawing.Point(0, 151);
            this.BattPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BattPanel.Name = "BattPanel";
            this.BattPanel.Size = new System.Drawing.Size(85, 120);
            this.BattPanel.TabIndex = 3;
            this.BattPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.BattPanel_Paint);
            // 
            // RFHeadPanel
            // 
            this.RFHeadPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RFHeadPanel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.RFHeadPanel.Location = new System.Drawing.Point(0, 271);
            this.RFHeadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RFHeadPanel.Name = "RFHeadPanel";
            this.RFHeadPanel.Size = new System.Drawing.Size(85, 25);
            this.RFHeadPanel.TabIndex = 4;
            this.RFHeadPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HeadPanel_Paint);
            // 
            // RFPanel
            // 
            this.RFPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RFPanel.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.RFPanel.Location = new System.Drawing.Point(0, 296);
            this.RFPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RFPanel.Name = "RFPanel";
            this.RFPanel.Size = new System.Drawing.Size(85, 136);
            this.RFPanel.TabIndex = 5;
            this.RFPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.RFPanel_Paint);
            // 
            // AFHeadPanel
            // 
            this.AFHeadPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AFHeadPanel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.AFHeadPanel.Location = new System.Drawing.Point(0, 432);
            this.AFHeadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AFHeadPanel.Name = "AFHeadPanel";
            this.AFHeadPanel.Size = new System.Drawing.Size(85, 25);
            this.AFHeadPanel.TabIndex = 6;
            this.AFHeadPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.HeadPanel_Paint);
            // 
            // AFPanel
            // 
            this.AFPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.AFPanel.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.AFPanel.Location = new System.Drawing.Point(0, 457);
            this.AFPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AFPanel.Name = "AFPanel";
            this.AFPanel.Size = new System.Drawing.Size(85, 138);
            this.AFPanel.TabIndex = 7;
            this.AFPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.AFPanel_Paint);
            // 
            // MyTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(67, 80, 88);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MyTerminal";
            this.Size = new System.Drawing.Size(85, 595);
            this.Controls.Add(this.TerminalColorPanel);
            this.Controls.Add(this.RevInfoPanel);
            this.Controls.Add(this.BattHeadPanel);
            this.Controls.Add(this.BattPanel);
            this.Controls.Add(this.RFHeadPanel);
            this.Controls.Add(this.RFPanel);
            this.Controls.Add(this.AFHeadPanel);
            this.Controls.Add(this.AFPanel);
            foreach (Control panel in this.Controls)
            {
                panel.MouseEnter += new System.EventHandler(this.Terminal_MouseEnter);
                panel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Terminal_MouseClick);
            }
            this.SizeChanged += new System.EventHandler(this.MyTerminal_SizeChanged);
            this.Load += new System.EventHandler(this.MyTerminal_Load);
            this.ResumeLayout(false);
        }

        //+-----------------------------------------------------------------------------
        // Drawing helpers
        //+-----------------------------------------------------------------------------
        private Color RowBack
        {
            get { return highlighted ? BW720InterFace.Blend(RowColor, Color.White, 20) : RowColor; }
        }

        private Color HeadBack
        {
            get { return highlighted ? BW720InterFace.Blend(HeadColor, Color.White, 20) : HeadColor; }
        }

        /// <summary>
        /// Paints the strip y .. y+h of a row panel: a bitmap cleared to back, drawn on by draw
        /// (in bitmap coordinates, the whole strip as rectangle), a darker line at the right edge
        /// between columns, then drawn onto the panel.
        /// </summary>
        private static void DrawRow(Panel panel, int y, int h, Color back, Action<Graphics, Rectangle> draw)
        {
            if (panel.Width <= 0) return;
            Bitmap bitmap = new Bitmap(panel.Width, h);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(back);
            if (draw != null) draw(g, new Rectangle(0, 0, panel.Width - 1, h));
            Pen pen = new Pen(Color.FromArgb(40, 48, 53));
            g.DrawLine(pen, panel.Width - 1, 0, panel.Width - 1, h);
            pen.Dispose();
            Graphics pg = panel.CreateGraphics();
            pg.DrawImage(bitmap, new Point(0, y));
            pg.Dispose();
            g.Dispose();
            bitmap.Dispose();
        }

        /// <summary>
        /// Centres white text in r in ARIAL Bold, 9 points or smaller until it fits the width
        /// (a 7-character name or "470.125" is wider than a 42-px column at 9 points).
        /// </summary>
        private static void DrawText(Graphics g, string text, Rectangle r)
        {
            float size = 9F;
            Font f = new Font("ARIAL", size, FontStyle.Bold);
            while (size > 5F && g.MeasureString(text, f, PointF.Empty, StringFormat.GenericTypographic).Width > r.Width - 2)
            {
                f.Dispose();
                size -= 0.5F;
                f = new Font("ARIAL", size, FontStyle.Bold);
            }
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags |= StringFormatFlags.NoWrap;
            Brush br = new SolidBrush(Color.White);
            g.DrawString(text, f, br, r, sf);
            br.Dispose();
            sf.Dispose();
            f.Dispose();
        }

        /// <summary>A header cell: back with the main window's lighter upper half, and text.</summary>
        private static void DrawHead(Panel panel, Color back, string text)
        {
            DrawRow(panel, 0, panel.Height, back, delegate(Graphics g, Rectangle r)
            {
                SolidBrush brush = new SolidBrush(BW720InterFace.Blend(back, Color.White, 20));
                g.FillRectangle(brush, 0, 0, r.Width, 12);
                brush.Dispose();
                if (text != null) DrawText(g, text, r);
            });
        }

        /// <summary>One of the six receiver rows; empty while the receiver is not connected.</summary>
        private void DrawRevRow(int row, string text)
        {
            DrawRow(RevInfoPanel, RevTop + row * RevRow, RevRow, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect > 0) DrawText(g, text, r);
            });
        }

        /// <summary>A lamp of the meters: lit in color, or dark when off.</summary>
        private static void DrawStep(Graphics g, Rectangle s, Color color)
        {
            SolidBrush brush = new SolidBrush(color);
            g.FillRectangle(brush, s);
            brush.Dispose();
            Pen pen = new Pen(Color.FromArgb(30, 36, 40));
            g.DrawRectangle(pen, s);
            pen.Dispose();
        }

        //+-----------------------------------------------------------------------------
        // Rows
        //+-----------------------------------------------------------------------------
        public void NamepanelDraw()
        {
            DrawRevRow(RowName, new string(TerminalName, 0, 7));
        }

        /// <summary>Group + 1 / Channel + 1; the user group (Group above 19) shows as "U".</summary>
        public void GCpanelDraw()
        {
            string group = Group > 19 ? "U" : (Group + 1).ToString();
            DrawRevRow(RowGC, group + "/" + (Channel + 1).ToString());
        }

        /// <summary>Frequency in MHz with three decimals, as GroupChannelFm writes it: 470125 is "470.125".</summary>
        public void FrequencypanelDraw()
        {
            int j = Frequency;
            string str = (j / 1000).ToString() + "." + ((j % 1000) / 100).ToString() + ((j % 100) / 10).ToString() + (j % 10).ToString();
            DrawRevRow(RowFreq, str);
        }

        public void IDpanelDraw()
        {
            DrawRevRow(RowID, AddressCode.ToString());
        }

        public void SqlpanelDraw(int lev)
        {
            DrawRevRow(RowSql, lev.ToString());
        }

        public void VolumepanelDraw()
        {
            DrawRevRow(RowVol, Volume.ToString());
        }

        /// <summary>Battery steps beside 100% .. Low, shown while connected and FgDisplayBatt is set.</summary>
        public void BattDraw(int lev)
        {
            DrawRow(BattPanel, 0, BattPanel.Height, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect == 0 || FgDisplayBatt == 0) return;
                for (int i = 0; i < BattMark.Length; i++)
                {
                    Rectangle s = new Rectangle(r.Width / 4, BattMark[i] + 1, r.Width - 2 * (r.Width / 4), 12);
                    Color c = UnlitColor;
                    if (lev >= BattNeed[i]) c = lev < 10 ? HotColor : LitColor;
                    DrawStep(g, s, c);
                }
            });
        }

        /// <summary>
        /// Bars for antenna A (left) and B (right) in dBuV against the 0 .. 50 dBuV marks, and in
        /// the Diversity row the stronger antenna ("A" on a tie). Empty while not connected.
        /// </summary>
        public void RFValpanelDraw(int alev, int blev, int bank)
        {
            DrawRow(RFPanel, 0, RFPanel.Height, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect == 0) return;
                Pen grid = new Pen(BW720InterFace.Blend(RowBack, Color.Black, 20));
                for (int db = 0; db <= RfMaxDb; db += 10)
                {
                    int y = RfZeroY - db * (RfZeroY - RfTopY) / RfMaxDb;
                    g.DrawLine(grid, 2, y, r.Width - 2, y);
                }
                grid.Dispose();
                float a = EScanList.cIntTodB(alev, bank);
                float b = EScanList.cIntTodB(blev, bank);
                int w = (r.Width - 6) / 2;
                DrawStep(g, RfBar(a, 2, w), LitColor);
                DrawStep(g, RfBar(b, r.Width - 2 - w, w), LitColor);
                DrawText(g, a >= b ? "A" : "B", new Rectangle(0, 110, r.Width, 18));
            });
        }

        private static Rectangle RfBar(float db, int x, int w)
        {
            if (db < 0) db = 0;
            if (db > RfMaxDb) db = RfMaxDb;
            int h = (int)(db * (RfZeroY - RfTopY) / RfMaxDb);
            return new Rectangle(x, RfZeroY - h, w, h);
        }

        /// <summary>The AF level (1-80) as a bar against the 6 .. -30 dBu marks; red above 0 dBu.</summary>
        public void AFValpanelDraw(int lev)
        {
            DrawRow(AFPanel, 0, 95, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect == 0) return;
                int w = r.Width / 2;
                Rectangle track = new Rectangle((r.Width - w) / 2, AfTopY, w, AfBottomY - AfTopY);
                DrawStep(g, track, UnlitColor);
                if (lev <= 0) return;
                if (lev > AfMax) lev = AfMax;
                int top = AfBottomY - lev * (AfBottomY - AfTopY) / AfMax;
                SolidBrush brush = new SolidBrush(LitColor);
                g.FillRectangle(brush, track.X + 1, top, w - 1, AfBottomY - top);
                brush.Color = HotColor;
                if (top < AfZeroDbY) g.FillRectangle(brush, track.X + 1, top, w - 1, AfZeroDbY - top);
                brush.Dispose();
            });
        }

        /// <summary>The MUTE lamp, lit red while lev (FgMute) is set.</summary>
        public void DrawMutePanel(int lev)
        {
            DrawRow(AFPanel, 95, 18, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect == 0) return;
                DrawStep(g, new Rectangle(r.Width / 6, 2, r.Width - 2 * (r.Width / 6), 13), lev > 0 ? HotColor : UnlitColor);
            });
            // A disconnect (DoWithRec, DoWithTimeOut) asks for the mute row but not the EQ row,
            // so the EQ row is emptied here too.
            if (FgConnect == 0) DrawEQpanel(Equqlizer);
        }

        public void DrawEQpanel(int lev)
        {
            DrawRow(AFPanel, 113, AFPanel.Height - 113, RowBack, delegate(Graphics g, Rectangle r)
            {
                if (FgConnect > 0) DrawText(g, lev.ToString(), new Rectangle(0, 2, r.Width, 18));
            });
        }

        //+-----------------------------------------------------------------------------
        // Header colour and selection
        //+-----------------------------------------------------------------------------
        /// <summary>Draws the port header in the flash colour when flash is set, else in its own colour.</summary>
        public void TerminalColorPanel_Update(bool flash)
        {
            headerFlash = flash;
            Color back = flash ? FlashColor : terminalColor;
            if (highlighted && !flash) back = BW720InterFace.Blend(back, Color.White, 20);
            DrawHead(TerminalColorPanel, back, (Port + 1).ToString());
        }

        /// <summary>Sets SelectColor and the header colour from Palette.</summary>
        public void SetColor(int index)
        {
            SelectColor = index;
            terminalColor = Palette[index];
            TerminalColorPanel.BackColor = terminalColor;
            TerminalColorPanel_Update(headerFlash);
        }

        /// <summary>Gives all rows back their own colours (the column is no longer selected).</summary>
        public void AllBackColorClear()
        {
            SetHighlight(false);
        }

        private void SetHighlight(bool on)
        {
            highlighted = on;
            foreach (Panel panel in new Panel[] { RevInfoPanel, BattPanel, RFPanel, AFPanel }) panel.BackColor = RowBack;
            foreach (Panel panel in new Panel[] { BattHeadPanel, RFHeadPanel, AFHeadPanel }) panel.BackColor = HeadBack;
            Invalidate(true);
        }

        //+-----------------------------------------------------------------------------
        // Events
        //+-----------------------------------------------------------------------------
        private void TerminalColorPanel_Paint(object sender, PaintEventArgs e)
        {
            TerminalColorPanel_Update(headerFlash);
        }

        private void HeadPanel_Paint(object sender, PaintEventArgs e)
        {
            DrawHead((Panel)sender, HeadBack, null);
        }

        private void RevInfoPanel_Paint(object sender, PaintEventArgs e)
        {
            NamepanelDraw();
            GCpanelDraw();
            FrequencypanelDraw();
            IDpanelDraw();
            SqlpanelDraw(SqlLev);
            VolumepanelDraw();
        }

        private void BattPanel_Paint(object sender, PaintEventArgs e)
        {
            BattDraw(BatterLev);
        }

        private void RFPanel_Paint(object sender, PaintEventArgs e)
        {
            RFValpanelDraw(AntennaA, AntennaB, Bank);
        }

        private void AFPanel_Paint(object sender, PaintEventArgs e)
        {
            AFValpanelDraw(AFVarBK);
            DrawMutePanel(FgMute);
            DrawEQpanel(Equqlizer);
        }

        private void MyTerminal_Load(object sender, EventArgs e)
        {
            // The rows scale with the font as the main window's label panels do; the column
            // reaches down to its last row.
            Height = AFPanel.Bottom;
        }

        private void MyTerminal_SizeChanged(object sender, EventArgs e)
        {
            // The rows are drawn for the panels' width, so a new width redraws them all.
            Invalidate(true);
        }

        /// <summary>The pointer over the column selects it and clears the other columns.</summary>
        private void Terminal_MouseEnter(object sender, EventArgs e)
        {
            if (FgInTerminal > 0) return;
            FgInTerminal = 1;
            FgInTerminalColorPanel = 1;
            SetHighlight(true);
            if (MySetOtherClear != null) MySetOtherClear(Port);
        }

        /// <summary>
        /// A click applies a waiting scan pick to a flashing column; otherwise, on a connected
        /// receiver, the Group/Channel row opens GroupChannelFm and the Volume row VolumeSelect.
        /// </summary>
        private void Terminal_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            BW720InterFace main = BW720InterFace.MyBW720;
            if (FgScanSet && FgConnect > 0 && Bank == FlashBank)
            {
                main.FgScanSet = false;
                main.SetGroupChannel(Port, main.ScanGroup, main.ScanChannel);
                TerminalColorPanel_Update(false);
                return;
            }
            if (FgConnect == 0 || sender != RevInfoPanel) return;
            int row = (e.Y - RevTop) / RevRow;
            if (e.Y >= RevTop && row == RowGC)
            {
                GroupChannelFm dlg = new GroupChannelFm();
                dlg.Port = Port;
                dlg.Bank = Bank;
                // The dialog's tabs are groups 0-20; the user group (above 19) is the last tab.
                dlg.Group = Group > 19 ? 20 : Group;
                dlg.Channel = Channel;
                dlg.FreqTbl = FreqTbl;
                dlg.MaxChn = MaxChn;
                dlg._MinFrequency = _MinFrequency;
                dlg._MaxFrequency = _MaxFrequency;
                dlg.Location = Beside(dlg, RevInfoPanel.Top + RevTop + row * RevRow);
                dlg.ShowDialog();
                if (dlg.Index > 0)
                {
                    main.SetGroupChannel(Port, dlg.Index - 1, dlg.Channel);
                }
                dlg.Dispose();
            }
            else if (row == RowVol)
            {
                VolumeSelect dlg = new VolumeSelect();
                dlg.Port = Port;
                // VolumeSelect's scale is 0-60, the column's 0-15.
                dlg.Volume = Volume * 4;
                MyTer = this;
                dlg.Location = Beside(dlg, RevInfoPanel.Top + RevTop + row * RevRow);
                dlg.ShowDialog();
                if (dlg.Index == 0)
                {
                    // Cancel restored the dialog's Volume to where it opened.
                    Volume = dlg.Volume / 4;
                    VolumepanelDraw();
                    main.SendToMainFm((byte)Port, BW720InterFace.C_VOL, 0x00, (byte)Volume);
                }
                dlg.Dispose();
            }
        }

        /// <summary>Screen position for a dialog right of the column at height y, or left of it when it would leave the screen.</summary>
        private Point Beside(Form dlg, int y)
        {
            Point p = PointToScreen(new Point(Width, y));
            Rectangle area = Screen.FromControl(this).WorkingArea;
            if (p.X + dlg.Width > area.Right) p.X = PointToScreen(Point.Empty).X - dlg.Width;
            if (p.Y + dlg.Height > area.Bottom) p.Y = area.Bottom - dlg.Height;
            return p;
        }
    }
}

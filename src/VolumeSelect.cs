/*
 * A small dialog for setting one port's volume by dragging a marker up and down a vertical rail.
 * Volume is kept in raw units from 0 to 60, and Volume / 4 gives one of 16 levels (0 to 15) that
 * picks the label, places the marker and is sent out. Load copies the starting Volume into
 * VolumeBK. Mouse handlers start a drag, move Volume and end the drag, and every change is sent to
 * the main form and redrawn. OK sets Index to 1 before closing; Cancel puts VolumeBK back into
 * Volume.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace BW720
{
    internal class VolumeSelect : Form
    {
        public VolumeSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the assembly's non-empty title attribute, or else the executable's file name
        /// without its extension taken from CodeBase.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                object[] arys = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (arys.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)arys[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] arys = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (arys.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)arys[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] arys = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (arys.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)arys[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] arys = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (arys.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)arys[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] arys = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (arys.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)arys[0]).Company;
            }
        }

        /// <summary>
        /// lUpPoint is the marker's top-left from the last draw and is what MouseDown hit-tests
        /// against. micMouse is the drag anchor y that MouseMove measures deltas from.
        /// </summary>
        private Point lUpPoint, micMouse;
        /// <summary>
        /// Highest level. The marker's y at level L is TrackTop + 4 * (MAX_Volume - L), so level 15
        /// sits at y 15 and level 0 at y 75.
        /// </summary>
        public const int MAX_Volume = 15;
        /// <summary>The y of the rail's top, where the marker stands at Volume 60.</summary>
        private const int TrackTop = 15;
        /// <summary>
        /// trackerColor1 and trackerColor2 are the marker's current gradient: darker1/lighter1 when
        /// idle, darker2/lighter2 while dragging.
        /// </summary>
        private Color 
            trackerColor1, trackerColor2,
            darker1 = Color.FromArgb(11, 32, 160),   //color1
            lighter1 = Color.FromArgb(221, 210, 227),
            darker2 = Color.FromArgb(203, 83, 247),  //color2
            lighter2 = Color.FromArgb(238, 227, 242),
            dark = Color.FromArgb(0, 20, 255);

        private int _Port = 0;
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        private int _Index = 0;
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private int _SIndex = 0;
        public int SIndex
        {
            get { return _SIndex; }
            set { _SIndex = value; }
        }

        /// <summary>
        /// Raw units 0..60; it must stay in 0..63 or VolumeString[Volume / 4] in the draw goes out
        /// of range.
        /// </summary>
        private int _Volume = 0;
        public int Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }

        private int _VolumeBK;
        public int VolumeBK
        {
            get { return _VolumeBK; }
            set { _VolumeBK = value; }
        }

        /// <summary>
        /// Label for each level, equal to 3 * (level + 1). For example Volume 37 gives level 9 and
        /// the label "30".
        /// </summary>
        public string[] VolumeString = new string[16] { "03", "06", "09", "12", "15", "18", "21", "24", "27", "30", "33", "36", "39", "42", "45", "48" };
       /// <summary>
       /// True only between a MouseDown on the marker and the next MouseDown elsewhere or
       /// MouseLeave.
       /// </summary>
       public bool tracing = false;

        /// <summary>
        /// The caller must set Port and Volume before showing the form, since the title uses Port +
        /// 1 and VolumeBK is copied from Volume here. Invalidate makes the panel paint once it is
        /// shown.
        /// </summary>
        private void VolumeSelect_Load(object sender, EventArgs e)
        {
            BackColor = Color.FromArgb(195, 195, 195);
            Index = 0;

            Text = "Port " + (Port + 1).ToString() + " Volume Set";
            ControlBox = false;
            trackerColor1 = darker1;
            trackerColor2 = lighter1;
            VolumeBK = Volume;

            Volumepanel.BackColor = Color.FromArgb(103, 125, 136);
            Volumepanel.Invalidate();
        }


        /// <summary>
        /// OK keeps the dragged Volume and marks acceptance with Index 1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Index = 1;
            Close();
        }

        /// <summary>
        /// Renders to an off-screen bitmap and copies it onto the panel through CreateGraphics, so
        /// mouse handlers can call it outside a Paint event. It also refreshes lUpPoint for the
        /// next hit test.
        /// </summary>
        public void DrawVolumePanelTrack()
        {
            Bitmap bit = new Bitmap(Volumepanel.Width, Volumepanel.Height);
            Graphics g = Graphics.FromImage(bit);
            g.Clear(Volumepanel.BackColor);

            Font f = new Font("ARIAL", 9, FontStyle.Bold);
            // Example: Volume 37 gives index 9, so the label is "30" and the marker top is at 15 +
            // 4 * (15 - 9) = 39.
            int index = Volume / 4;
            string strvol = VolumeString[index];
            SizeF sf = g.MeasureString(strvol, f);
            float x = (Volumepanel.Width - sf.Width) / 2;
            Brush b = new SolidBrush(Color.Black);
            g.DrawString(strvol, f, b, x, 0);
            b.Dispose();
            f.Dispose();

            // 13 ticks 5 px apart run from y 15 to 75 and match the marker's stops. Even ticks are
            // 18 px wide and odd ones 10 px wide.
            int i = TrackTop;
            int w = 0;
            for (int n = 0; n < 13; n++)
            {
                if ((n & 1) == 0)
                    w = 18;
                else
                    w = 10;

                Rectangle r = new Rectangle((Volumepanel.Width - w) / 2 + 1, i, w, 1);
                System.Drawing.Drawing2D.LinearGradientBrush lg = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.Black, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);
                g.FillRectangle(lg, r);
                lg.Dispose();
                i += 5;
            }

            // The rail is 4 px wide and 60 px tall, spanning y 15 to 75 like the ticks.
            Rectangle r1 = new Rectangle(Volumepanel.Width / 2 - 1, TrackTop, 4, 60);
            System.Drawing.Drawing2D.LinearGradientBrush lg1 = new System.Drawing.Drawing2D.LinearGradientBrush(r1, Color.Black, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);
            g.FillRectangle(lg1, r1);
            lg1.Dispose();

            lUpPoint = new Point(4, TrackTop + 4 * (MAX_Volume - Volume / 4));
            Rectangle rmic = new Rectangle(4, TrackTop + 4 * (MAX_Volume - Volume / 4), Volumepanel.Width - 4, 10);
            System.Drawing.Drawing2D.LinearGradientBrush lgmic = new System.Drawing.Drawing2D.LinearGradientBrush(rmic, trackerColor1, trackerColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            Pen pmic = new Pen(Color.Black, 2);
            g.FillRectangle(lgmic, rmic);
            g.DrawRectangle(pmic, rmic);
            lgmic.Dispose();
            pmic.Dispose();

            g.Dispose();
            using (Graphics pg = Volumepanel.CreateGraphics()) pg.DrawImage(bit, new Point(0, 0));
            bit.Dispose();
        }

        private void Volumepanel_Paint(object sender, PaintEventArgs e)
        {
            DrawVolumePanelTrack();
        }

        /// <summary>
        /// Restores the idle look after a click. tracing is left as it is, but MouseMove also needs
        /// the left button down.
        /// </summary>
        private void Volumepanel_MouseClick(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Default;
            trackerColor1 = darker1;
            trackerColor2 = lighter1;
            DrawVolumePanelTrack();
        }

        private void Volumepanel_MouseDown(object sender, MouseEventArgs e)
        {
            // The anchor is recorded on every press.
            micMouse = e.Location;

            // The grab area is 32 by 10 from the marker's top-left. Presses outside it record the
            // anchor but do not start a drag, and end the one a press before began.
            tracing = false;
            Rectangle r = new Rectangle(lUpPoint.X, lUpPoint.Y, 32, 10);
            if (r.Contains(e.Location))
            {
                Cursor = Cursors.Hand;
                trackerColor1 = darker2;
                trackerColor2 = lighter2;
                tracing = true;
                DrawVolumePanelTrack();
            }
        }

        private void Volumepanel_MouseLeave(object sender, EventArgs e)
        {
            trackerColor1 = darker1;
            trackerColor2 = lighter1;
            tracing = false;
            Cursor = Cursors.Arrow;
            DrawVolumePanelTrack();
        }

        private delegate void SetSerialPort_SendPackage(byte port, byte cmd, byte bank, Byte[] val);
        /// <summary>
        /// Sends a VOLUME_CONTROL package for this form's Port, passing bank and val through.
        /// </summary>
        private void tSetSerialPort_SendPackage(byte port, byte cmd, byte bank, Byte[] val)
        {
            BW720InterFace.MyBW720.serialPort_SendPackage((byte)Port, (byte)ProtocalEdit.CmdType.VOLUME_CONTROL, bank, val);
        }

        /// <summary>
        /// Moving up raises Volume by one raw unit per pixel, so it takes 4 px to change the level.
        /// For example, with Volume 20, anchor y 50 and the mouse at y 45, d is 25, Volume becomes
        /// 25, the anchor becomes 45 and level 6 is sent.
        /// </summary>
        private void Volumepanel_MouseMove(object sender, MouseEventArgs e)
        {
            Byte[] val = new Byte[10];
            if (e.Button == MouseButtons.Left && tracing == true)
            {
                Point p = e.Location;
                // d is the Volume this move would give. Inside 0..60 it is applied; outside it,
                // Volume clamps to the nearer stop.
                int d = Volume - (p.Y - micMouse.Y);
                if (d >= 0 && d <= 60)
                {
                    Volume -= p.Y - micMouse.Y;
                    micMouse.Y = p.Y;

                    // The terminal gets the 0..15 level, not the raw units.
                    MyTerminal.MyTer.Volume = Volume / 4;

                    val[0] = (Byte)(Volume / 4);

                    MyTerminal.MyTer.VolumepanelDraw();
                    DrawVolumePanelTrack();

                    BW720InterFace.MyBW720.SendToMainFm((byte)Port, (byte)ProtocalEdit.CmdType.VOLUME_CONTROL, 0x00, val[0]);
                }
                else if (d < 0)
                {
                    // Only the first move past the bottom sends anything; once Volume is 0,
                    // further moves down are ignored.
                    if (Volume > 0)
                    {
                        Volume = 0;
                        // The anchor moves to y 75, the marker's position at level 0, not to the
                        // mouse's position.
                        micMouse.Y = TrackTop + 4 * MAX_Volume;

                        MyTerminal.MyTer.Volume = 0;

                        val[0] = 0x00;

                        MyTerminal.MyTer.VolumepanelDraw();
                        DrawVolumePanelTrack();

                        BW720InterFace.MyBW720.SendToMainFm((byte)Port, (byte)ProtocalEdit.CmdType.VOLUME_CONTROL, 0x00, val[0]);
                    }
                }
                else if (d > 60)
                {
                    // Only the first move past the top sends anything; once Volume is 60, further
                    // moves up are ignored.
                    if (Volume < 60)
                    {
                        Volume = 60;
                        // TrackTop is the marker's y at Volume 60, the top stop.
                        micMouse.Y = TrackTop;

                        MyTerminal.MyTer.Volume = MAX_Volume;

                        // The top level, 15.
                        val[0] = MAX_Volume;

                        MyTerminal.MyTer.VolumepanelDraw();
                        DrawVolumePanelTrack();

                        BW720InterFace.MyBW720.SendToMainFm((byte)Port, (byte)ProtocalEdit.CmdType.VOLUME_CONTROL, 0x00, val[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel undoes every drag made since Load by restoring VolumeBK. Changes that were
        /// already sent to the main form and terminal are not re-sent here.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Volume = VolumeBK;
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private Panel Volumepanel;
        private Button button2;

        /// <summary>
        /// Disposes the designer container when disposing is true, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A 153 by 196 fixed tool window with no icon or taskbar entry. With StartPosition Manual,
        /// the caller sets its location. The 48 by 120 panel is wired to the paint and mouse
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            button1 = new Button();
            Volumepanel = new Panel();
            button2 = new Button();
            SuspendLayout();

            button1.BackColor = Color.Silver;
            button1.Location = new Point(4, 158);
            button1.Margin = new Padding(3, 4, 3, 4);
            button1.Name = "button1";
            button1.Size = new Size(65, 29);
            button1.TabIndex = 6;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click);

            Volumepanel.Anchor = AnchorStyles.Top;
            Volumepanel.Location = new Point(52, 24);
            Volumepanel.Margin = new Padding(0);
            Volumepanel.MinimumSize = new Size(23, 120);
            Volumepanel.Name = "Volumepanel";
            Volumepanel.Size = new Size(48, 120);
            Volumepanel.TabIndex = 39;
            Volumepanel.MouseLeave += new EventHandler(Volumepanel_MouseLeave);
            Volumepanel.Paint += new PaintEventHandler(Volumepanel_Paint);
            Volumepanel.MouseMove += new MouseEventHandler(Volumepanel_MouseMove);
            Volumepanel.MouseClick += new MouseEventHandler(Volumepanel_MouseClick);
            Volumepanel.MouseDown += new MouseEventHandler(Volumepanel_MouseDown);

            button2.BackColor = Color.Silver;
            button2.Location = new Point(89, 158);
            button2.Margin = new Padding(3, 4, 3, 4);
            button2.Name = "button2";
            button2.Size = new Size(61, 29);
            button2.TabIndex = 40;
            button2.Text = "Cancel";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(153, 196);
            Controls.Add(button2);
            Controls.Add(Volumepanel);
            Controls.Add(button1);
            Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VolumeSelect";
            Padding = new Padding(10, 10, 10, 10);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "VolumeSelect";
            Load += new EventHandler(VolumeSelect_Load);
            ResumeLayout(false);
        }
    }

}

/*
 * Main window for a tool that watches up to 16 receivers over one serial link, shows each one in a
 * MyTerminal column and sends settings back to them. BW720_Load reads the frequency table from an
 * INI file and copies it into 32 terminal controls, whose list index equals the port number. It
 * then opens the port at 115200 baud. serialPort_DataReceived runs on a pool thread, cuts the byte
 * stream into 25-byte frames and invokes DoWithRec on the UI thread, which stores the decoded
 * state in a terminal and raises its FgR...panel redraw flags. A background thread invokes
 * TerminalRefresh every 50 ms to draw flagged panels and send queued volume packets. The 500 ms
 * CommTimer disconnects every terminal after a silence of one to one and a half seconds and makes
 * scan colors blink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace BW720
{

    /// <summary>
    /// The form owns the serial port and the state that the terminal columns, scan windows and
    /// download dialog all read: frequency tables, the terminal list, the download cursor and the
    /// staged download values.
    /// </summary>
    public class BW720InterFace : Form
    {
        //+-----------------------------------------------------------------------------
        public const Int32 Max_Bank     =   2;
        /// <summary>
        /// Max_Bank, Max_Group and Max_Channel are the three dimensions of FreqTbl: 2 banks, 21
        /// groups (index 0 to 20) and 100 channels per group. Load_FrequencyTable fills groups 0 to
        /// 19 only, so group 20 keeps the default fill from Iint_FreqTable.
        /// </summary>
        public const Int32 Max_Group    =   21;
        public const Int32 Max_Channel  =   100;

        /// <summary>
        /// This is the received frame length, counting the leading 0xFF.
        /// </summary>
        public const Int32 FrameSize    =   25;
        /// <summary>
        /// Frequencies are whole kHz; frames, packets and scan levels count them in 25 kHz steps.
        /// </summary>
        public const Int32 FreqStep     =   25;
        //+--------------------------------
        private const Int32 cBank       =       1;

        /// <summary>
        /// Start-of-frame byte. The receive parser opens a frame on it, and serialPort_SendPackage
        /// puts it first in every outgoing packet; EOP has the same value and closes outgoing
        /// packets.
        /// </summary>
        public const byte SOF           =       0xff;
        //+--------------------------------
        public const byte I_PORT        =       1;
        /// <summary>
        /// Byte positions inside a frame, used in both directions. In a received frame I_PORT holds
        /// the port (only the low 4 bits are used), I_CMD holds the status bits tested with the TS_
        /// masks, and the payload starts at I_VAL. In an outgoing packet I_CMD carries a C_ command
        /// and I_VAL carries the bank.
        /// </summary>
        public const byte I_CMD         =       2;
        public const byte I_VAL         =       3;
        public const byte I_CHKSUM      =       4;
        //+--------------------------------
        public const byte C_NAME        =       0x3f;
        /// <summary>
        /// Command codes placed at I_CMD of outgoing packets. SetGroupChannel, DownloadToCom and
        /// TerminalRefresh choose among C_NAME, C_GC, C_CODE, C_SQL, C_VOL and C_EQ.
        /// </summary>
        public const byte C_GC          =       0x01;
        public const byte C_CODE        =       0x02;
        public const byte C_SQL         =       0x03;
        public const byte C_VOL         =       0x04;
        public const byte C_EQ          =       0x05;
        //+--------------------------------
        public const byte C_TURNON      =       0x06;
        public const byte C_TURNOFF     =       0x07;
        public const byte C_SCAN        =       0x08;
        public const byte C_INFO        =       0x09;
        public const byte C_MUTE        =       0x0a;
        //+--------------------------------
        public const byte EOP           =       0xff;

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Timer CommTimer;

        private ToolStripMenuItem communicationToolStripMenuItem;
        private ToolStripMenuItem environmentScanToolStripMenuItem;
        private Panel panelTitle;
        private Panel panelBottom;
        private Panel panelReceiverInfo;
        private Panel panelBatteryInfo;
        private Panel panelRFInfo;
        private Panel panelAFInfo;
        private Panel panelRevInfo;
        private Panel panelBattInfon;
        private Panel panelRF_INFO;
        private Panel panelAF_INFO;
        private ToolStripMenuItem openFileToolStripMenuItem;
        private IContainer components = null;
        /// <summary>
        /// Background thread that runs SetDispalyBar, which invokes TerminalRefresh on the UI
        /// thread every 50 ms. It is started once, at the end of BW720_Load.
        /// </summary>
        private Thread tDisplay = null;
        /// <summary>
        /// Scan window. While it exists, DoWithRec passes the frame frequency and AntennaB level of
        /// every scan-locked terminal to it through FreqAdd.
        /// </summary>
        public EScan EScanFm = null;
        public EScanList EScanTblFm = null;
        public EScanList EScanListFm = null;
        public DownLoadSetting DownLoadSettingFm = null;

        /// <summary>
        /// FgScanSet makes CommTimer_Tick blink the color panels of connected terminals on
        /// FlashBank. FgScanOlde requests a single reset pass once blinking stops.
        /// </summary>
        public bool FgScanSet = false;
        public bool FgScanOlde = false;
        public int FlashBank = 0;
        public int ScanGroup = 0;
        public int ScanChannel = 0;
        public int ScanFreq = 0;
        public bool FgScanFlash = false;
        /// <summary>
        /// Counts CommTimer ticks since the last decoded frame. DoWithRec resets it to 0, and once
        /// it reaches 2 CommTimer_Tick calls DoWithTimeOut.
        /// </summary>
        public int TimeOutTimer = 0;
        //+---------------------------
        public int _MaxBank         =   2;
        /// <summary>
        /// Channel frequencies in kHz, indexed by [bank, group, channel], loaded from
        /// FrequencyTable.ini and copied into every terminal and scan list. MaxChn holds the
        /// channel count for each [bank, group].
        /// </summary>
        public int[, ,] FreqTbl     =   new Int32[2,21,100];
        public int[,] MaxChn        =   new Int32[2, 21];
        public int[] _MinFrequency  =   new Int32[2];
        public int[] _MaxFrequency  =   new Int32[2];
        /// <summary>
        /// Set by every decoded frame and cleared by DoWithTimeOut. The disconnect therefore runs
        /// once per silence, not on every tick that finds TimeOutTimer at 2.
        /// </summary>
        public int FgTimeOut        =   0;
        /// <summary>
        /// Delegates for DoWithRec and DoWithTimeOut. They are created at the start of BW720_Load,
        /// before the port is opened, because serialPort_DataReceived invokes interfaceUpdateHandle
        /// as soon as frames arrive.
        /// </summary>
        myDelegate interfaceUpdateHandle = null;
        myDelegate timeOutHandle = null;

        /// <summary>
        /// Frame assembly buffer filled by serialPort_DataReceived. Index 0 is the start byte, and
        /// DoWithRec reads indexes 1 to 22 before the handler clears the buffer.
        /// </summary>
        public List<byte> UartRxBuf_0 = new List<byte>(4096);
        public List<byte> UartRxBuf_1 = new List<byte>(4096);
        //+-------------------------------
        //+-------------------------------+
        //|  framework                    |
        //+-------------------------------+
        public static BW720InterFace MyBW720 = null;
        /// <summary>
        /// All 32 MyTerminal controls. BW720_Load adds them in port order, so the index equals the
        /// port number. Frame handling, refresh, time-out and settings code use only indexes 0 to
        /// 15.
        /// </summary>
        public static ArrayList arr_form_list = new ArrayList();
        private Int32 _CommPort = 1;
        public string CommPortName = "COM1";
        private Int32 LastWidth = 0;
        /// <summary>
        /// PortClosing and SerialPortIsReceiving form the handshake between OpenThePort on the UI
        /// thread and serialPort_DataReceived on a pool thread, so the port is not closed while the
        /// handler is reading it.
        /// </summary>
        Boolean PortClosing = false;
        Boolean SerialPortIsReceiving = false;
        /// <summary>
        /// Bit masks for the status byte at I_CMD of a received frame: power, connected, scan,
        /// bank, mute and battery display. DoWithRec compares these bits with the terminal's stored
        /// flags to detect changes.
        /// </summary>
        public byte TS_Pwr = 0X80;
        public byte TS_Connect = 0X40;
        public byte TS_Scan = 0X20;
        public byte TS_Bank = 0X10;
        public byte TS_Mute = 0X08;
        public byte TS_Batt = 0x04;
        private Rectangle m_rect = new Rectangle(205, 6, 20, 20);
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem openSettingToolStripMenuItem;

        private OpenFileDialog openFileDialog;
        private HScrollBar PageScrollBar;
        private Label PageLabel;
        private MyTerminal myTerminal1;

        public SerialPort serialPort;
        private ToolStripMenuItem saveSettingToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem exitToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private PictureBox pictureBox1;

        /// <summary>
        /// Page of terminals on view. In BW720_Load a terminal is visible when port / 16 equals
        /// PageIndex; PageIndex is 0 there, so ports 0 to 15 show and ports 16 to 31 stay hidden.
        /// </summary>
        public Int32 PageIndex;
        /// <summary>
        /// 1 after a normal start. It is set to 0 when another instance is found, or when the
        /// frequency table is missing or fails to load.
        /// </summary>
        public Int32    Running;
        private Int32 _FgScanning;
        private Int32 _ScanPicIndex ;
        private Int32 _ScanTableIndex;
        /// <summary>
        /// Form-wide bank, set to 1 at load. Its low byte fills the bank field of packets sent by
        /// SetGroupChannel and DownloadToCom; each terminal keeps its own Bank separately.
        /// </summary>
        public Int32 Bank;
        //+-----------------------------------------------------------------------------
        //+-----------------------------------------------------------------------------
        private Int32 _UartRxTotTmr;                    //接收解码用    ;
        private Int32 _UartRxIndex;                     //接收资料计数起点
        private Int32 _UartRxCnt;
        private Boolean _RecFlag;                       //接收解码用    ;
        //+--------------------------------
        //+-----------------------------------------------------------------------------
        //+-----------------------------------------------------------------------------
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        
        //+-----------------------------------------------------------------------------
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr GetActiveWindow();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the menu, serial port, timer, side label panels with their Paint
        /// handlers, and myTerminal1 as the port 0 column. ReceivedBytesThreshold is 25, one
        /// FrameSize, so DataReceived fires once a frame's worth of bytes is waiting. CommTimer
        /// ticks every 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BW720InterFace));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.openSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.environmentScanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            this.CommTimer = new System.Windows.Forms.Timer(this.components);
            this.panelTitle = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelReceiverInfo = new System.Windows.Forms.Panel();
            this.panelBatteryInfo = new System.Windows.Forms.Panel();
            this.panelRFInfo = new System.Windows.Forms.Panel();
            this.panelAFInfo = new System.Windows.Forms.Panel();
            this.panelRevInfo = new System.Windows.Forms.Panel();
            this.panelBattInfon = new System.Windows.Forms.Panel();
            this.panelRF_INFO = new System.Windows.Forms.Panel();
            this.panelAF_INFO = new System.Windows.Forms.Panel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.PageScrollBar = new System.Windows.Forms.HScrollBar();
            this.PageLabel = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.myTerminal1 = new BW720.MyTerminal();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.menuStrip.SuspendLayout();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.Color.Gainsboro;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(0);
            this.menuStrip.Size = new System.Drawing.Size(802, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileToolStripMenuItem,
            this.toolStripMenuItem1,
            this.openSettingToolStripMenuItem,
            this.saveSettingToolStripMenuItem,
            this.toolStripMenuItem3,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 24);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openFileToolStripMenuItem
            // 
            this.openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            this.openFileToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.openFileToolStripMenuItem.Text = "Open RF file";
            this.openFileToolStripMenuItem.Click += new System.EventHandler(this.openFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(133, 6);
            // 
            // openSettingToolStripMenuItem
            // 
            this.openSettingToolStripMenuItem.Name = "openSettingToolStripMenuItem";
            this.openSettingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.openSettingToolStripMenuItem.Text = "Open Setting";
            this.openSettingToolStripMenuItem.Click += new System.EventHandler(this.openSettingToolStripMenuItem_Click);
            // 
            // saveSettingToolStripMenuItem
            // 
            this.saveSettingToolStripMenuItem.Name = "saveSettingToolStripMenuItem";
            this.saveSettingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.saveSettingToolStripMenuItem.Text = "Save Setting";
            this.saveSettingToolStripMenuItem.Click += new System.EventHandler(this.saveSettingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(133, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(45, 24);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.communicationToolStripMenuItem,
            this.environmentScanToolStripMenuItem});
            this.toolsToolStripMenuItem.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // communicationToolStripMenuItem
            // 
            this.communicationToolStripMenuItem.Name = "communicationToolStripMenuItem";
            this.communicationToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.communicationToolStripMenuItem.Text = "Communication...";
            this.communicationToolStripMenuItem.Click += new System.EventHandler(this.communicationToolStripMenuItem_Click);
            // 
            // environmentScanToolStripMenuItem
            // 
            this.environmentScanToolStripMenuItem.Name = "environmentScanToolStripMenuItem";
            this.environmentScanToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.environmentScanToolStripMenuItem.Text = "Environment Scan...";
            this.environmentScanToolStripMenuItem.Click += new System.EventHandler(this.environmentScanToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 24);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // serialPort
            // 
            this.serialPort.ReadBufferSize = 1048576;
            this.serialPort.ReceivedBytesThreshold = 25;
            this.serialPort.WriteBufferSize = 1024;
            this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            // 
            // CommTimer
            // 
            this.CommTimer.Interval = 500;
            this.CommTimer.Tick += new System.EventHandler(this.CommTimer_Tick);
            // 
            // panelTitle
            // 
            this.panelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTitle.BackColor = System.Drawing.Color.Red;
            this.panelTitle.Controls.Add(this.pictureBox1);
            this.panelTitle.Location = new System.Drawing.Point(0, 24);
            this.panelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(802, 30);
            this.panelTitle.TabIndex = 1;
            this.panelTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTitle_Paint);
            // 
            // panelBottom
            // 
            this.panelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBottom.BackColor = System.Drawing.Color.Red;
            this.panelBottom.Location = new System.Drawing.Point(0, 648);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(802, 33);
            this.panelBottom.TabIndex = 2;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBottom_Paint);
            // 
            // panelReceiverInfo
            // 
            this.panelReceiverInfo.BackColor = System.Drawing.Color.Red;
            this.panelReceiverInfo.Location = new System.Drawing.Point(0, 54);
            this.panelReceiverInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelReceiverInfo.Name = "panelReceiverInfo";
            this.panelReceiverInfo.Size = new System.Drawing.Size(120, 25);
            this.panelReceiverInfo.TabIndex = 16;
            this.panelReceiverInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelReceiverInfo_Paint);
            // 
            // panelBatteryInfo
            // 
            this.panelBatteryInfo.BackColor = System.Drawing.Color.Red;
            this.panelBatteryInfo.Location = new System.Drawing.Point(0, 180);
            this.panelBatteryInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelBatteryInfo.Name = "panelBatteryInfo";
            this.panelBatteryInfo.Size = new System.Drawing.Size(120, 25);
            this.panelBatteryInfo.TabIndex = 17;
            this.panelBatteryInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBatteryInfo_Paint);
            // 
            // panelRFInfo
            // 
            this.panelRFInfo.BackColor = System.Drawing.Color.Red;
            this.panelRFInfo.Location = new System.Drawing.Point(0, 325);
            this.panelRFInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelRFInfo.Name = "panelRFInfo";
            this.panelRFInfo.Size = new System.Drawing.Size(120, 25);
            this.panelRFInfo.TabIndex = 18;
            this.panelRFInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRFInfo_Paint);
            // 
            // panelAFInfo
            // 
            this.panelAFInfo.BackColor = System.Drawing.Color.Red;
            this.panelAFInfo.Location = new System.Drawing.Point(0, 486);
            this.panelAFInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelAFInfo.Name = "panelAFInfo";
            this.panelAFInfo.Size = new System.Drawing.Size(120, 25);
            this.panelAFInfo.TabIndex = 19;
            this.panelAFInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAFInfo_Paint);
            // 
            // panelRevInfo
            // 
            this.panelRevInfo.BackColor = System.Drawing.Color.Silver;
            this.panelRevInfo.Location = new System.Drawing.Point(0, 79);
            this.panelRevInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelRevInfo.Name = "panelRevInfo";
            this.panelRevInfo.Size = new System.Drawing.Size(120, 101);
            this.panelRevInfo.TabIndex = 20;
            this.panelRevInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRevInfo_Paint);
            // 
            // panelBattInfon
            // 
            this.panelBattInfon.BackColor = System.Drawing.Color.Silver;
            this.panelBattInfon.Location = new System.Drawing.Point(0, 205);
            this.panelBattInfon.Margin = new System.Windows.Forms.Padding(0);
            this.panelBattInfon.Name = "panelBattInfon";
            this.panelBattInfon.Size = new System.Drawing.Size(120, 120);
            this.panelBattInfon.TabIndex = 21;
            this.panelBattInfon.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBattInfon_Paint);
            // 
            // panelRF_INFO
            // 
            this.panelRF_INFO.BackColor = System.Drawing.Color.Silver;
            this.panelRF_INFO.Location = new System.Drawing.Point(0, 350);
            this.panelRF_INFO.Margin = new System.Windows.Forms.Padding(0);
            this.panelRF_INFO.Name = "panelRF_INFO";
            this.panelRF_INFO.Size = new System.Drawing.Size(120, 136);
            this.panelRF_INFO.TabIndex = 22;
            this.panelRF_INFO.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRF_INFO_Paint);
            // 
            // panelAF_INFO
            // 
            this.panelAF_INFO.BackColor = System.Drawing.Color.Silver;
            this.panelAF_INFO.Location = new System.Drawing.Point(0, 511);
            this.panelAF_INFO.Margin = new System.Windows.Forms.Padding(0);
            this.panelAF_INFO.Name = "panelAF_INFO";
            this.panelAF_INFO.Size = new System.Drawing.Size(120, 138);
            this.panelAF_INFO.TabIndex = 23;
            this.panelAF_INFO.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAF_INFO_Paint);
            // 
            // PageScrollBar
            // 
            this.PageScrollBar.LargeChange = 1;
            this.PageScrollBar.Location = new System.Drawing.Point(275, 534);
            this.PageScrollBar.Maximum = 1;
            this.PageScrollBar.Name = "PageScrollBar";
            this.PageScrollBar.Size = new System.Drawing.Size(32, 18);
            this.PageScrollBar.TabIndex = 25;
            this.PageScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PageScrollBar_Scroll);
            // 
            // PageLabel
            // 
            this.PageLabel.AutoSize = true;
            this.PageLabel.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PageLabel.Location = new System.Drawing.Point(305, 552);
            this.PageLabel.Name = "PageLabel";
            this.PageLabel.Size = new System.Drawing.Size(71, 13);
            this.PageLabel.TabIndex = 27;
            this.PageLabel.Text = "Page 1/2";
            // 
            // myTerminal1
            // 
            this.myTerminal1.AddressCode = 0;
            this.myTerminal1.AFVar = 0;
            this.myTerminal1.AFVarBK = 0;
            this.myTerminal1.AFVarTmr = 0;
            this.myTerminal1.AntennaA = 0;
            this.myTerminal1.AntennaB = 0;
            this.myTerminal1.Bank = 0;
            this.myTerminal1.BatterLev = 0;
            this.myTerminal1.Channel = 0;
            this.myTerminal1.Equqlizer = 0;
            this.myTerminal1.FgConnect = 0;
            this.myTerminal1.FgDisplayBatt = 0;
            this.myTerminal1.FgMute = 0;
            this.myTerminal1.FgPwrOn = 0;
            this.myTerminal1.FgRAFValpanel = 0;
            this.myTerminal1.FgRBattpanel = 0;
            this.myTerminal1.FgREQpanel = 0;
            this.myTerminal1.FgRFreqpanel = 0;
            this.myTerminal1.FgRGCpanel = 0;
            this.myTerminal1.FgRIDpanel = 0;
            this.myTerminal1.FgRMutepanel = 0;
            this.myTerminal1.FgRNamepanel = 0;
            this.myTerminal1.FgRRFValpanel = 0;
            this.myTerminal1.FgRSQLpanel = 0;
            this.myTerminal1.FgRVolumepanel = 0;
            this.myTerminal1.FgScanLock = 0;
            this.myTerminal1.FgSendVol = 0;
            this.myTerminal1.Frequency = 0;
            this.myTerminal1.Group = 0;
            this.myTerminal1.Id = 0;
            this.myTerminal1.Location = new System.Drawing.Point(120, 54);
            this.myTerminal1.Margin = new System.Windows.Forms.Padding(0);
            this.myTerminal1.Name = "myTerminal1";
            this.myTerminal1.Port = 0;
            this.myTerminal1.SelectColor = 0;
            this.myTerminal1.SendVol = 0;
            this.myTerminal1.Size = new System.Drawing.Size(85, 595);
            this.myTerminal1.SqlLev = 0;
            this.myTerminal1.Stauts = 0;
            this.myTerminal1.TabIndex = 28;
            this.myTerminal1.Volume = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = global::WIN42.Properties.Resources._1;
            this.pictureBox1.Image = global::WIN42.Properties.Resources._1;
            this.pictureBox1.Location = new System.Drawing.Point(30, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 24);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // BW720InterFace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 671);
            this.Controls.Add(this.myTerminal1);
            this.Controls.Add(this.PageLabel);
            this.Controls.Add(this.PageScrollBar);
            this.Controls.Add(this.panelAF_INFO);
            this.Controls.Add(this.panelRF_INFO);
            this.Controls.Add(this.panelBattInfon);
            this.Controls.Add(this.panelRevInfo);
            this.Controls.Add(this.panelAFInfo);
            this.Controls.Add(this.panelRFInfo);
            this.Controls.Add(this.panelBatteryInfo);
            this.Controls.Add(this.panelReceiverInfo);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(500, 705);
            this.Name = "BW720InterFace";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BW720_FormClosing);
            this.Load += new System.EventHandler(this.BW720_Load);
            this.SizeChanged += new System.EventHandler(this.BW720_SizeChanged);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Int32 FgScanning
        {
            get
            {
                return _FgScanning;
            }
            set
            {
                _FgScanning = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 ScanPicIndex
        {
            get
            {
                return _ScanPicIndex;
            }
            set
            {
                _ScanPicIndex = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 ScanTableIndex
        {
            get
            {
                return _ScanTableIndex;
            }
            set
            {
                _ScanTableIndex = value;
            }
        }
        //+-----------------------------------------------------------------------------
        //+-----------------------------------------------------------------------------
        public void Iint_FreqTable(Int32 bank)
        {
            // Resets one bank: every group gets a channel count of 1 and every entry gets the
            // bank's _MinFrequency. _MinFrequency must therefore be read first. Entries that
            // Load_FrequencyTable does not overwrite, including all of group 20, keep these
            // defaults.
            Int32 i, j;
            for (j = 0; j < Max_Group; j++)
            {
                MaxChn[bank, j] = 1;
                i = 0;
                while (i < Max_Channel)
                {
                    FreqTbl[bank, j, i] = _MinFrequency[bank];
                    i++;
                }
            }
        }//Iint_FreqTable
        //+-----------------------------------------------------------------------------
        public Boolean Load_FrequencyTable()
        {
            // Reads FrequencyTable.ini in three levels: [Frequency Information] names the section
            // for each bank, that section names a group map and a channel table, and those
            // sections give per-group offsets, counts and channel frequencies. The first missing
            // or non-numeric value returns false, leaving the tables partly filled.
            Int32 temp_int, bank_index, i, j, k, units, par_index, channel_no, ch_cnt;
            String bankSection, groupMapName, bankTableName, ParOffset, ChnCntKey;
            StringBuilder temp = new StringBuilder(255);
            //+-----------------------------------------------------
            GetPrivateProfileString("Frequency Information", "NumberOfBank", "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
            // NumberOfBank must parse and equal Max_Bank. An empty value makes Convert.ToInt32
            // throw, and the method returns false.
            try
            {
                temp_int = Convert.ToInt32(temp.ToString());
            }
            catch
            {
                return false;
            }
            // Any other bank count rejects the whole file, since FreqTbl and the per-bank limit
            // arrays are sized for exactly two banks.
            if (temp_int == Max_Bank)
            {
                //+-----------------------------------------------------
                //+-----------------------------------------------------
                for (bank_index = 0; bank_index < Max_Bank; bank_index++)
                {
                    _MaxFrequency[bank_index] = 0;
                    _MinFrequency[bank_index] = 0;
                    // Each bank's section name is itself read from [Frequency Information], under
                    // the key Bank1Section or Bank2Section. The same temp buffer is reused for
                    // every read.
                    bankSection = "Bank" + (bank_index + 1).ToString() + "Section";
                    GetPrivateProfileString("Frequency Information", bankSection, "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                    bankSection = temp.ToString();
                    GetPrivateProfileString(bankSection, "MinFrequency", "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                    try
                    {
                        _MinFrequency[bank_index] = Convert.ToInt32(temp.ToString());
                    }
                    catch
                    {
                        return false;
                    }
                    GetPrivateProfileString(bankSection, "MaxFrequency", "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                    try
                    {
                        _MaxFrequency[bank_index] = Convert.ToInt32(temp.ToString());
                    }
                    catch
                    {
                        return false;
                    }
                    // The bank gets its default values once its minimum is known and before the
                    // group data overwrites groups 0 to 19.
                    this.Iint_FreqTable(bank_index);
                    //+--------------------------------
                    GetPrivateProfileString(bankSection, "GroupMapName", "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                    // GroupMapName names the section that holds each group's channel offset and
                    // count. BankFrequencyTable names the section that holds the channel
                    // frequencies.
                    groupMapName = temp.ToString();
                    GetPrivateProfileString(bankSection, "BankFrequencyTable", "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                    bankTableName = temp.ToString();
                    //+--------------------------------
                    for (par_index = 0; par_index < Max_Group - 1; par_index++)
                    {
                        // Groups 1 to 20 (par_index 0 to 19) are read. Index 20 is left at its
                        // defaults; DoWithRec never looks it up, because for groups above 19 it
                        // takes the frequency from the frame.
                        ParOffset = "Group_";
                        ChnCntKey = "Group_";
                        temp_int = par_index + 1;
                        // The group number is written with two digits. For example, par_index 9
                        // gives temp_int 10, k 1 and units 0, so the keys are Group_10_Offset and
                        // Group_10_MaxChn.
                        k = (temp_int % 100) / 10;
                        units = temp_int % 10;
                        ParOffset = ParOffset + k.ToString() + units.ToString() + "_Offset";
                        ChnCntKey = ChnCntKey + k.ToString() + units.ToString() + "_MaxChn";
                        GetPrivateProfileString(groupMapName, ParOffset, "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                        try
                        {
                            channel_no = Convert.ToInt32(temp.ToString());
                        }
                        catch
                        {
                            return false;
                        }
                        GetPrivateProfileString(groupMapName, ChnCntKey, "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                        try
                        {
                            ch_cnt = Convert.ToInt32(temp.ToString());
                        }
                        catch
                        {
                            return false;
                        }
                        // The count also bounds the channel loop, so it has to stay within
                        // Max_Channel, the table's third dimension.
                        MaxChn[bank_index, par_index] = ch_cnt;
                        for (i = 0; i < ch_cnt; i++)
                        {
                            // Channel numbers run across the whole bank. The offset is the number
                            // just before the group's first channel, so an offset of 120 makes the
                            // group read Channel_121_Freq, Channel_122_Freq and so on into FreqTbl
                            // slots 0, 1 and so on.
                            channel_no = channel_no + 1;
                            ParOffset = "Channel_";
                            // The channel number is written with three digits and leading zeros,
                            // so channel 7 gives Channel_007_Freq. Numbers of 1000 or more wrap,
                            // because only the lowest three digits are kept.
                            j = (channel_no % 1000) / 100;
                            k = (channel_no % 100) / 10;
                            units = channel_no % 10;
                            ParOffset = ParOffset + j.ToString() + k.ToString() + units.ToString() + "_Freq";
                            GetPrivateProfileString(bankTableName, ParOffset, "", temp, 255, Application.StartupPath + @"\Ini\FrequencyTable.ini");
                            try
                            {
                                FreqTbl[bank_index, par_index, i] = Convert.ToInt32(temp.ToString());
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }//for (bank_index = 0; bank_index < Max_Bank; bank_index++)
            }
            else
            {
                return false;
            }
            return true;
        }
        //+-----------------------------------------------------------------------------
        public BW720InterFace()
        {
            InitializeComponent();
        }
        //+-----------------------------------------------------------------------------
        public void SetOtherClear(int port)
        {
            // Passed to every terminal as MySetOtherClear. It clears the FgInTerminal marking and
            // back colors of every first-page terminal except the one for port; that terminal is
            // left as it is.
            for (Int32 i = 0; i < 16; i++)
            {
                if (i != port)
                {
                    MyTerminal Frm = (MyTerminal)arr_form_list[i];
                    if (Frm.FgInTerminal > 0)
                    {
                        Frm.FgInTerminal = 0;
                        Frm.FgInTerminalColorPanel = 0;
                        Frm.AllBackColorClear();
                    }
                }
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 UartRxTotTmr
        {
            get
            {
                return _UartRxTotTmr;
            }
            set
            {
                _UartRxTotTmr = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 UartRxIndex
        {
            get
            {
                return _UartRxIndex;
            }
            set
            {
                _UartRxIndex = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 UartRxCnt
        {
            get
            {
                return _UartRxCnt;
            }
            set
            {
                _UartRxCnt = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Boolean RecFlag
        {
            get
            {
                return _RecFlag;
            }
            set
            {
                _RecFlag = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public Int32 CommPort
        {
            get
            {
                return _CommPort;
            }
            set
            {
                _CommPort = value;
            }
        }
        //+-----------------------------------------------------------------------------
        public void OpenThePort(string vPortName)//打开串口
        {


            // An open port is closed first. PortClosing makes any handler that starts now return
            // at once, and the memory barrier publishes the flag before SerialPortIsReceiving is
            // read.
            if (serialPort.IsOpen)
            {
                PortClosing = true;
                Thread.MemoryBarrier();
                this.serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
                // Waits for a running handler to finish. DoEvents keeps the UI message loop
                // running, which the handler's Invoke of DoWithRec needs in order to return; a
                // plain blocking wait here would leave both threads waiting on each other.
                while (this.SerialPortIsReceiving)
                    Application.DoEvents();
                try
                {
                    serialPort.Close();
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                PortClosing = false;
            }
            // The parser state and both buffers are reset, so a partial frame from the old port
            // cannot merge with bytes from the new one. CommTimer stays off until the caller turns
            // it on again.
            CommTimer.Enabled = false;
            RecFlag = false;
            UartRxIndex = 0;
            UartRxCnt = 0;
            UartRxTotTmr = 0;
            UartRxBuf_0.Clear();
            UartRxBuf_1.Clear();
            serialPort.WriteTimeout = 10000;
            serialPort.ReadTimeout = 10000;
            serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            try
            {
                // Opens at 115200 baud with 10 s read and write timeouts. If opening fails, only a
                // message is shown: the port stays closed, and later writes throw inside
                // serialPort_SendPackage, which ignores the exception.
                serialPort.PortName = vPortName;
                serialPort.BaudRate = 115200;
                serialPort.Open();//打开串口   
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("COM Port not available!");
            }

        }
        //+-----------------------------------------------------------------------------
        public int GetTheTerBank(Int32 port)
        {
            // Maps a terminal's bank to a FreqTbl bank index: any Bank above 0 gives cBank (1),
            // and anything else gives 0.
            MyTerminal ff = (MyTerminal)arr_form_list[port];
            if (ff.Bank > 0) return cBank;
            else return 0;
        }
        //+-----------------------------------------------------------------------------
        private void BW720_Load(object sender, EventArgs e)
        {
            // The delegates are created first because OpenThePort, at the end of this method,
            // starts traffic whose handler invokes interfaceUpdateHandle, and CommTimer uses
            // timeOutHandle.
            interfaceUpdateHandle = new myDelegate(DoWithRec);
            timeOutHandle = new myDelegate(DoWithTimeOut);
            Bank = 1;
            PageScrollBar.Visible = false;
            PageLabel.Visible = false;
            // Single-instance check by process name: more than one process with the current name
            // means another copy is already running.
            if (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                MessageBox.Show("WIN42 is running！", "Error");
                Running = 0;
                Application.Exit();
            }
            else
            {
                Running = 1;
            }
            MyBW720 = this;
            this.BackColor = Color.FromArgb(103, 125, 136);
            menuStrip.BackColor = Color.FromArgb(222, 222, 221);
            panelTitle.BackColor = Color.FromArgb(67, 80, 88);
            panelRevInfo.BackColor = Color.FromArgb(67, 80, 88);
            panelBattInfon.BackColor = Color.FromArgb(67, 80, 88);
            panelRF_INFO.BackColor = Color.FromArgb(67, 80, 88);
            panelAF_INFO.BackColor = Color.FromArgb(67, 80, 88);
            panelBottom.BackColor = Color.FromArgb(1, 164, 221);
            panelReceiverInfo.BackColor = Color.FromArgb(0, 0, 0);
            panelBatteryInfo.BackColor = Color.FromArgb(0, 0, 0);
            panelRFInfo.BackColor = Color.FromArgb(0, 0, 0);
            panelAFInfo.BackColor = Color.FromArgb(0, 0, 0);
            PageIndex = 0;
            // The table lives at Ini\FrequencyTable.ini under the application folder. A missing
            // file is reported and Running is cleared; a file that fails to parse is reported and
            // Application.Exit is called.
            if (File.Exists(Application.StartupPath + @"\Ini\FrequencyTable.ini"))
            {
                if (!Load_FrequencyTable())
                {
                    MessageBox.Show("Frequency Table is wrong, please reinstall the software!", "Error");
                    Running = 0;
                    Application.Exit();
                }
            }
            else
            {
                MessageBox.Show("Frequency Table is missing, please reinstall the software!", "Error");
                Running = 0;
            }
            // myTerminal1, placed by the designer, becomes port 0 and the first entry of
            // arr_form_list.
            myTerminal1.Port = 0;
            myTerminal1.FgConnect = 0;
            myTerminal1.MySetOtherClear = new MyTerminal.SetOtherClear(SetOtherClear);
            Int32 bank_index, par_index, ch_index;
            // Each terminal receives the bank limits, channel counts and the full frequency table
            // element by element, for both banks and all 21 groups.
            for (bank_index = 0; bank_index < Max_Bank; bank_index++)
            {
                for (par_index = 0; par_index < Max_Group; par_index++)
                {
                    myTerminal1.MaxChn[bank_index, par_index] = MaxChn[bank_index, par_index];
                    myTerminal1._MaxFrequency[bank_index] = _MaxFrequency[bank_index];
                    myTerminal1._MinFrequency[bank_index] = _MinFrequency[bank_index];
                    for (ch_index = 0; ch_index < Max_Channel; ch_index++)
                    {
                        myTerminal1.FreqTbl[bank_index, par_index, ch_index] = FreqTbl[bank_index, par_index, ch_index];
                    }
                }
            }
            myTerminal1.Bank = 1;
            myTerminal1.Width = 43;
            // Bank is 1 here, and Group and Channel are still 0 from the designer, so port 0
            // starts out showing FreqTbl[1, 0, 0].
            myTerminal1.Frequency = myTerminal1.FreqTbl[myTerminal1.Bank, myTerminal1.Group, myTerminal1.Channel];
            arr_form_list.Add(myTerminal1);
            Point location;
            // Ports 1 to 31 are created in order, so each arr_form_list index matches its port.
            // (43 * port) % 688 repeats every 16 ports, because 688 is 16 columns of 43. For
            // example, port 17 gets X + 43, the same column as port 1; only ports whose port / 16
            // equals PageIndex are made visible.
            for (Int32 port = 1; port < 32; port++)
            {
                MyTerminal Frm = new MyTerminal();
                Frm.Port = port;
                Frm.FgConnect = 0;
                Frm.Width = 43;
                Frm.MySetOtherClear = new MyTerminal.SetOtherClear(SetOtherClear);
                location = myTerminal1.Location;
                location.X += (43 * port) % 688;
                Frm.Location = location;
                if (port / 16 == PageIndex)
                {
                    Frm.Visible = true;
                }
                else
                {
                    Frm.Visible = false;
                }
                Frm.Bank = 1;
                for (bank_index = 0; bank_index < Max_Bank; bank_index++)
                {
                    for (par_index = 0; par_index < Max_Group; par_index++)
                    {
                        Frm.MaxChn[bank_index, par_index] = MaxChn[bank_index, par_index];
                        Frm._MaxFrequency[bank_index] = _MaxFrequency[bank_index];
                        Frm._MinFrequency[bank_index] = _MinFrequency[bank_index];
                        for (ch_index = 0; ch_index < Max_Channel; ch_index++)
                        {
                            Frm.FreqTbl[bank_index, par_index, ch_index] = FreqTbl[bank_index, par_index, ch_index];
                        }
                    }
                }
                arr_form_list.Add(Frm);
                this.Controls.Add(Frm);
                // Child index 1 places each terminal near the front of the form's z-order, behind
                // only the control at index 0.
                this.Controls.SetChildIndex(Frm, 1);
            }
            // The port is opened with CommPortName (COM1 by default), then the timer and display
            // thread start. The thread is a background thread, so it does not keep the process
            // alive.
            OpenThePort(CommPortName);
            CommTimer.Enabled = true;
            if (tDisplay == null) tDisplay = new Thread(new ParameterizedThreadStart(SetDispalyBar));
            tDisplay.IsBackground = true;
            tDisplay.Start();
        }
        //+-----------------------------------------------------------------------------
        private void BW720_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Environment.Exit ends the process at once, taking the display thread, the timer and
            // the open serial port with it.
            Environment.Exit(0);
        }
        //+-----------------------------------------------------------------------------
        private void BW720_SizeChanged(object sender, EventArgs e)
        {
            // Reflows all 32 terminal columns when the width changes. The space right of the
            // 120-pixel label strip is split into 16 equal columns, shared by both pages. For a
            // width of 802, (802 - 120) / 16 = 42, so ports 3 and 19 both sit at 120 + 3 * 42 =
            // 246. The catch also covers a resize while arr_form_list holds fewer than 32
            // terminals.
            try
            {
                if (LastWidth != this.Width && this.Width != 0 && WindowState != FormWindowState.Minimized)
                {
                    Int32 termWidth = (this.Width - 120) / 16;
                    LastWidth = this.Width;
                    for (Int32 port = 0; port < 32; port++)
                    {
                        MyTerminal Frm = (MyTerminal)arr_form_list[port];
                        Int32 column = port % 16;
                        Frm.Left = 120 + column * termWidth;
                        Frm.Width = termWidth;
                    }
                }
            }
            catch
            {
            }
        }
        //+-----------------------------------------------------------------------------
        private void Systimer_Tick(object sender, EventArgs e)
        {
        }
        //+-----------------------------------------------------------------------------

        /// <summary>
        /// 送出资料
        /// </summary>
        /// <param name="port">frame 1 :  Port 选择  通讯频道 </param>
        /// <param name="cmd">frame 2 :  命令码        命令码  </param>
        /// <param name="bank">frame 3 :  BANK 选择         </param>
        /// <param name="val">frame 4 ~  frame 9 :  命令参数          </param>
        public void serialPort_SendPackage(byte port, byte cmd, byte bank, byte[] val)
        {
            // Builds a 12-byte packet: SOF, port, cmd, bank, six bytes from val, checksum and EOP.
            // val needs at least 6 elements. TSDBuffer is 20 bytes long, but only the first 12 are
            // written and sent.
            byte i, TmpVal;

            byte[] TSDBuffer = new byte[20];
            TSDBuffer[0] = SOF;
            TSDBuffer[I_PORT] = port;
            TSDBuffer[I_CMD] = cmd;
            TSDBuffer[I_VAL] = bank;
            for (i = 0; i < 6; i++)
                TSDBuffer[4 + i] = val[i];
            // The checksum is the XOR of bytes 1 to 9, kept to 7 bits so it can never equal the
            // 0xFF markers. Example: port 3, cmd 0x04, bank 0 and val 50,0,0,0,0,0 give 3 ^ 4 ^ 50
            // = 53.
            TmpVal = 0;
            for (i = 1; i < 10; i++) TmpVal ^= TSDBuffer[i];
            TmpVal &= 0x7F;
            TSDBuffer[10] = TmpVal;
            TSDBuffer[11] = EOP;

            // Write errors, such as a closed port or a timeout, are swallowed, so the caller gets
            // no signal that a packet did not go out.
            try
            {
                serialPort.Write(TSDBuffer, 0, 12);
            }
            catch { }
        }//serialPort_SendPackage
        //+-------------------------------+
        //|  com                          |
        //+-------------------------------+

        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            // RecCnt counts the frames dispatched within this one call. After every 50 of them,
            // this pool thread pauses for 50 ms.
            Int32 RecCnt = 0;
            
            try
            {
                // OpenThePort polls this flag, so it must stay true for the whole handler. The
                // finally block clears it on every exit path. It is set before PortClosing is read,
                // as OpenThePort sets PortClosing before it reads the flag.
                SerialPortIsReceiving = true;
                Thread.MemoryBarrier();
                // PortClosing is set while the port is being reopened. The handler returns at once
                // so that it does not read from a port that is closing.
                if (PortClosing)
                {
                    return;
                }
                Int32 k, m;
                Int32 len;
                // All waiting bytes are read at once. A frame can straddle two calls; RecFlag and
                // UartRxCnt carry its progress over to the next call.
                Int32 cnt = serialPort.BytesToRead;
                if (cnt <= 0)
                {
                    return;
                }
                byte[] readBuffer = new byte[cnt];
                serialPort.Read(readBuffer, 0, cnt);
                //发送后，可能会收到任意大小的回复
                if (!RecFlag)
                {
                    // RecFlag false means no frame was left open by an earlier call. This branch
                    // applies the same rules as the other branch, using the local m to mark that a
                    // frame is open within this call.
                    UartRxCnt = 0;
                    m = 0;
                    for (k = 0; k < cnt; k++)
                    {
                        if (m > 0)
                        {
                            UartRxBuf_0.Add(readBuffer[k]);
                            UartRxCnt++;
                            if (UartRxCnt > FrameSize) //unsynchronized package. From now on, discard everything, until we see FF as beginning of the package
                            {
                                UartRxBuf_0.Clear();
                                RecFlag = false;
                                UartRxCnt = 0;
                                m = 0;
                            }
                        }
                        // Only bytes after a start byte reach this test. A 0xFF that brings
                        // UartRxCnt to exactly 25 closes the frame: the start byte, 23 data bytes
                        // and the 0xFF as byte 25, which fill UartRxBuf_0 indexes 0 to 24.
                        if (m > 0)
                        {
                            if (readBuffer[k] == 0xff)
                            {
                                if (UartRxCnt == FrameSize)
                                {
                                    // Clearing RecFlag means the closing 0xFF is not reused as the
                                    // next start byte, so each frame needs its own leading 0xFF.
                                    RecFlag = false;
                                    UartRxCnt = 0;
                                    m = 0;
                                    // Invoke is synchronous. DoWithRec reads UartRxBuf_0 on the UI
                                    // thread before the Clear that follows runs, so the buffer
                                    // must not be cleared any earlier.
                                    this.Invoke(interfaceUpdateHandle);
                                    RecCnt++;
                                    if (RecCnt > 49)
                                    {
                                        RecCnt = 0;
                                        Thread.Sleep(50);
                                    }
                                    UartRxBuf_0.Clear();
                                }
                                else
                                {
                                    // A 0xFF before byte 25 means the frame was short. The partial
                                    // frame is dropped, and this 0xFF starts a new frame with a
                                    // count of 1.
                                    RecFlag = true;
                                    UartRxBuf_0.Clear();
                                    UartRxCnt = 1;
                                    UartRxBuf_0.Add(readBuffer[k]);
                                }
                            }
                        }
                        else if (readBuffer[k] == 0xff)
                        {
                            // Outside a frame, only 0xFF is taken, as byte 1 of a new frame; every
                            // other byte is skipped. This test also sees the byte that has just
                            // overrun, because m is 0 by then.
                            UartRxCnt = 0;
                            UartRxBuf_0.Add(readBuffer[k]);
                            UartRxCnt++;
                            RecFlag = true;
                            m = 1;
                        }
                    }
                }
                else
                {
                    // Continues a frame left open by the previous call. Example: a call that ends
                    // after 10 bytes of a frame leaves UartRxCnt at 10, the next 15 bytes here
                    // bring it to 25, and the last of those must be 0xFF for the frame to
                    // complete.
                    for (len = 0; len < cnt; len++)
                    {
                        // After an overrun, bytes up to the next 0xFF are dropped.
                        if (!RecFlag && readBuffer[len] != 0xff)
                        {
                            continue;
                        }
                        UartRxCnt++;
                        UartRxBuf_0.Add(readBuffer[len]);
                        // An overrun drops the frame and clears RecFlag. The overrunning byte is
                        // then tested again as a possible start marker.
                        if (UartRxCnt > FrameSize)
                        {
                            UartRxBuf_0.Clear();
                            RecFlag = false;
                            UartRxCnt = 0;
                            len--;
                            continue;
                        }
                        else
                        {
                            if (readBuffer[len] == 0xff)
                            {
                                // Same completion rule as in the first branch: exactly 25 bytes
                                // with a 0xFF last dispatches DoWithRec. The buffer is cleared
                                // afterwards, and the next frame needs its own start byte.
                                if (UartRxCnt == FrameSize)
                                {
                                    RecFlag = false;
                                    UartRxCnt = 0;
                                    m = 0;
                                    this.Invoke(interfaceUpdateHandle);
                                    RecCnt++;
                                    if (RecCnt > 49)
                                    {
                                        RecCnt = 0;
                                        Thread.Sleep(50);
                                    }
                                    UartRxBuf_0.Clear();
                                }
                                else
                                {
                                    RecFlag = true;
                                    UartRxBuf_0.Clear();
                                    UartRxCnt = 1;
                                    UartRxBuf_0.Add(readBuffer[len]);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                SerialPortIsReceiving = false;
            }

        }
        //+-------------------------------------------------------------------------------
        //+-------------------------------------------------------------------------
        //+----------------------------------------------------
        public void  SetScanLock(int port, int op)
        {
            // Sets a port's FgScanLock. DoWithRec feeds the scan window only from terminals whose
            // lock is above 0, and DoWithTimeOut clears the lock for all first-page ports.
            MyTerminal l = (MyTerminal)arr_form_list[port];
            l.FgScanLock = op;   
        }
        //+----------------------------------------------------

        //+----------------------------------------------------
        private delegate void SetIDpanelDraw(Int32 port);
        /// <summary>
        /// The t...Draw methods are the targets that TerminalRefresh invokes. Each maps the port to
        /// its terminal with port &amp; 0x0F, the same 0 to 15 range DoWithRec uses, and calls the
        /// matching draw method with the values passed in.
        /// </summary>
        private void tIDpanelDraw(Int32 port)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.IDpanelDraw();
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetNamepanelDraw(Int32 port);
        private void tNamepanelDraw(Int32 port)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.NamepanelDraw();
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetBattDraw(Int32 port, Int32 lev);
        private void tBattDraw(Int32 port, Int32 lev)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.BattDraw(lev);
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetRFValpanelDraw(Int32 port, Int32 alev, Int32 blev, Int32 bank);
        /// <summary>
        /// The RF meter receives both antenna levels together with the terminal's bank.
        /// </summary>
        private void tRFValpanelDraw(Int32 port, Int32 alev, Int32 blev, Int32 bank)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.RFValpanelDraw(alev, blev, bank);
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetGCpanelDraw(Int32 port);
        private void tGCpanelDraw(Int32 port)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.GCpanelDraw();
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetFrequencypanelDraw(Int32 port);
        private void tFrequencypanelDraw(Int32 port)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.FrequencypanelDraw();
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetVolumepanelDraw(Int32 port);
        private void tVolumepanelDraw(Int32 port)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.VolumepanelDraw();
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetAFValpanelDraw(Int32 port, Int32 lev);
        private void tAFValpanelDraw(Int32 port, Int32 lev)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.AFValpanelDraw(lev);
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetSqlpanelDraw(Int32 port, Int32 lev);
        private void tSqlpanelDraw(Int32 port, Int32 lev)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.SqlpanelDraw(lev);
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetDrawMutePanel(Int32 port, Int32 lev);
        private void tDrawMutePanel(Int32 port, Int32 lev)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.DrawMutePanel(lev);
        }
        //+----------------------------------------------------
        //+----------------------------------------------------
        private delegate void SetDrawEQPanel(Int32 port, Int32 lev);
        private void tDrawEQPanel(Int32 port, Int32 lev)
        {
            MyTerminal l = (MyTerminal)arr_form_list[port & 0x0F];
            l.DrawEQpanel(lev);
        }
        //+----------------------------------------------------
        private Int32 FreqTableEntry(MyTerminal Frm)
        {
            // Looks up the frequency for the bank, group and channel just taken from a frame. A
            // value outside the terminal's table, such as a channel beyond its third dimension,
            // fails the bounds test, and the terminal's previous Frequency is returned unchanged.
            if (Frm.Bank >= 0 && Frm.Bank < Frm.FreqTbl.GetLength(0) &&
                Frm.Group >= 0 && Frm.Group < Frm.FreqTbl.GetLength(1) &&
                Frm.Channel >= 0 && Frm.Channel < Frm.FreqTbl.GetLength(2))
            {
                return Frm.FreqTbl[Frm.Bank, Frm.Group, Frm.Channel];
            }
            return Frm.Frequency;
        }
        //+----------------------------------------------------
        public            void DoWithRec()
        {
            // Runs on the UI thread for each complete frame in UartRxBuf_0. It picks the terminal
            // from the port byte, follows the bank, connect, battery, power and mute bits, copies
            // payload fields and sets a redraw flag per changed panel. Payload at I_VAL + n: 0
            // address, 1 to 7 name, 8 battery, 9 and 10 antennas, 11 group, 12 channel, 13 to 15
            // frequency digits, 16 EQ, 17 volume, 18 AF level, 19 squelch.
            Int32 i, j, k;
            // This decodes three base-100 digits and scales them by the 25 kHz step. For example,
            // the digits 6, 12 and 50 give (6*100+12)*100+50 = 61250, and 61250*25 = 1531250. The
            // value i is passed to the scan window as the frequency of this frame.
            j = UartRxBuf_0[I_VAL + 13] * 100;
            j += UartRxBuf_0[I_VAL + 14];
            j *= 100;
            j += UartRxBuf_0[I_VAL + 15];
            i = j * FreqStep;
            // Only the low 4 bits select the terminal, so a port byte of 0x13 updates port 3.
            byte port = (byte)(UartRxBuf_0[I_PORT] & 0x0F);
            MyTerminal Frm = (MyTerminal)arr_form_list[port];
            // Bank follows the TS_Bank bit. A change only marks the frequency panel here;
            // Frequency itself is recomputed further down when the connect bit is set.
            if (Frm.Bank > 0)
            {
                if ((UartRxBuf_0[I_CMD] & TS_Bank) == 0)
                {
                    Frm.Bank = 0;
                    Frm.FgRFreqpanel = 1;
                }
            }
            else
            {
                if ((UartRxBuf_0[I_CMD] & TS_Bank) > 0)
                {
                    Frm.Bank = 1;
                    Frm.FgRFreqpanel = 1;
                }
            }

            // Any frame restarts the silence count and arms DoWithTimeOut, including a frame for a
            // disconnected terminal.
            TimeOutTimer = 0;
            FgTimeOut = 1;
            // Connect bit clear: a terminal that was connected is marked disconnected, its power
            // and mute flags drop, and every panel is flagged for redraw. Its stored values are
            // kept, whereas DoWithTimeOut also zeroes battery, antennas, volume and AF level.
            if ((UartRxBuf_0[I_CMD] & TS_Connect) == 0)
            {
                if (Frm.FgConnect > 0)
                {
                    Frm.FgConnect = 0;
                    Frm.FgPwrOn = 0;
                    Frm.FgMute = 0;
                    Frm.FgRIDpanel = 1;
                    Frm.FgRNamepanel = 1;
                    Frm.FgRBattpanel = 1;
                    Frm.FgRRFValpanel = 1;
                    Frm.FgRGCpanel = 1;
                    Frm.FgRFreqpanel = 1;
                    Frm.FgRVolumepanel = 1;
                    Frm.FgRAFValpanel = 1;
                    Frm.FgRSQLpanel = 1;
                    Frm.FgRMutepanel = 1;
                }
            }
            else
            {
                // Battery display follows TS_Batt, and the panel is flagged only when the bit
                // changes.
                if (Frm.FgDisplayBatt > 0)
                {
                    if ((UartRxBuf_0[I_CMD] & TS_Batt) == 0)
                    {
                        Frm.FgDisplayBatt = 0;
                        Frm.FgRBattpanel = 1;
                    }
                }
                else
                {
                    if ((UartRxBuf_0[I_CMD] & TS_Batt) > 0)
                    {
                        Frm.FgDisplayBatt = 1;
                        Frm.FgRBattpanel = 1;
                    }
                }
                // First frame after a disconnect: everything is loaded from the frame and every
                // panel is flagged. With power off, battery, antennas and volume are shown as 0
                // instead of the values in the frame.
                if (Frm.FgConnect == 0)
                {
                    if ((UartRxBuf_0[I_CMD] & TS_Pwr) == 0)
                    {
                        Frm.FgPwrOn = 0;
                    }
                    else
                    {
                        Frm.FgPwrOn = 1;
                    }
                    if ((UartRxBuf_0[I_CMD] & TS_Mute) == 0)
                    {
                        Frm.FgMute = 0;
                    }
                    else
                    {
                        Frm.FgMute = 1;
                    }
                    Frm.FgRMutepanel = 1;
                    Frm.FgConnect = 1;

                    Frm.AddressCode = UartRxBuf_0[I_VAL];
                    Frm.FgRIDpanel = 1;

                    // Each of the seven name bytes becomes the char with the same code.
                    Frm.TerminalName[0] = Convert.ToChar(UartRxBuf_0[I_VAL + 1]);
                    Frm.TerminalName[1] = Convert.ToChar(UartRxBuf_0[I_VAL + 2]);
                    Frm.TerminalName[2] = Convert.ToChar(UartRxBuf_0[I_VAL + 3]);
                    Frm.TerminalName[3] = Convert.ToChar(UartRxBuf_0[I_VAL + 4]);
                    Frm.TerminalName[4] = Convert.ToChar(UartRxBuf_0[I_VAL + 5]);
                    Frm.TerminalName[5] = Convert.ToChar(UartRxBuf_0[I_VAL + 6]);
                    Frm.TerminalName[6] = Convert.ToChar(UartRxBuf_0[I_VAL + 7]);
                    Frm.FgRNamepanel = 1;

                    if (Frm.FgPwrOn > 0)
                        Frm.BatterLev = UartRxBuf_0[I_VAL + 8];
                    else
                        Frm.BatterLev = 0;
                    Frm.FgRBattpanel = 1;
                    if (Frm.FgPwrOn > 0)
                    {
                        Frm.AntennaA = UartRxBuf_0[I_VAL + 9];
                        Frm.AntennaB = UartRxBuf_0[I_VAL + 10];
                    }
                    else
                    {
                        Frm.AntennaA = 0;
                        Frm.AntennaB = 0;
                    }
                    Frm.FgRRFValpanel = 1;

                    Frm.Group = UartRxBuf_0[I_VAL + 11];
                    Frm.Channel = UartRxBuf_0[I_VAL + 12];
                    Frm.FgRGCpanel = 1;
                    // Groups above 19 have no table entries loaded, so their frequency comes from
                    // the frame's three digits. Lower groups take it from FreqTbl through
                    // FreqTableEntry.
                    if (Frm.Group > 19)
                    {
                        Frm.Frequency = UartRxBuf_0[I_VAL + 13] * 100;
                        Frm.Frequency += UartRxBuf_0[I_VAL + 14];
                        Frm.Frequency *= 100;
                        Frm.Frequency += UartRxBuf_0[I_VAL + 15];
                        Frm.Frequency *= FreqStep;
                    }
                    else
                    {
                        Frm.Frequency = FreqTableEntry(Frm);
                    }
                    Frm.FgRFreqpanel = 1;

                    Frm.Equqlizer = UartRxBuf_0[I_VAL + 16];
                    Frm.FgREQpanel = 1;

                    if (Frm.FgPwrOn > 0)
                        Frm.Volume = UartRxBuf_0[I_VAL + 17];
                    else
                        Frm.Volume = 0;
                    Frm.FgRVolumepanel = 1;

                    // The AF level is the frame byte plus 1, capped at 80, so a byte of 79 or more
                    // shows as 80 and a byte of 0 shows as 1. AFVarBK starts equal to it and
                    // serves as the peak that TerminalRefresh draws and lowers.
                    Frm.AFVar = UartRxBuf_0[I_VAL + 18] + 1;
                    if (Frm.AFVar > 80) Frm.AFVar = 80;
                    Frm.AFVarBK = Frm.AFVar;
                    Frm.AFVarTmr = 0;
                    Frm.FgRAFValpanel = 1;

                    Frm.SqlLev = UartRxBuf_0[I_VAL + 19];
                    Frm.FgRSQLpanel = 1;
                    // Scan feed: a scan-locked terminal passes this frame's frequency i and its
                    // AntennaB level to the scan window.
                    if (EScanFm != null)
                    {
                        if (Frm.FgScanLock > 0)
                        {
                            EScanFm.FreqAdd(i, Frm.AntennaB, 1);
                        }
                    }
                }//if(Frm.FgConnect == 0)
                else
                {
                    // Already connected: power transitions are handled first. A change from on to
                    // off reloads the name, address, group, channel, frequency, EQ and squelch,
                    // zeroes the level fields, and returns before the mute and change checks.
                    if ((UartRxBuf_0[I_CMD] & TS_Pwr) == 0)
                    {
                        if (Frm.FgPwrOn > 0)
                        {
                            Frm.FgPwrOn = 0;
                            Frm.FgMute = 0;
                            Frm.FgRMutepanel = 1;
                            Frm.FgConnect = 1;

                            Frm.AddressCode = UartRxBuf_0[I_VAL];
                            Frm.FgRIDpanel = 1;

                            Frm.TerminalName[0] = Convert.ToChar(UartRxBuf_0[I_VAL + 1]);
                            Frm.TerminalName[1] = Convert.ToChar(UartRxBuf_0[I_VAL + 2]);
                            Frm.TerminalName[2] = Convert.ToChar(UartRxBuf_0[I_VAL + 3]);
                            Frm.TerminalName[3] = Convert.ToChar(UartRxBuf_0[I_VAL + 4]);
                            Frm.TerminalName[4] = Convert.ToChar(UartRxBuf_0[I_VAL + 5]);
                            Frm.TerminalName[5] = Convert.ToChar(UartRxBuf_0[I_VAL + 6]);
                            Frm.TerminalName[6] = Convert.ToChar(UartRxBuf_0[I_VAL + 7]);
                            Frm.FgRNamepanel = 1;

                            Frm.BatterLev = 0;
                            Frm.FgRBattpanel = 1;
                            Frm.AntennaA = 0;
                            Frm.AntennaB = 0;
                            Frm.FgRRFValpanel = 1;

                            Frm.Group = UartRxBuf_0[I_VAL + 11];
                            Frm.Channel = UartRxBuf_0[I_VAL + 12];
                            Frm.FgRGCpanel = 1;
                            if (Frm.Group > 19)
                            {
                                Frm.Frequency = UartRxBuf_0[I_VAL + 13] * 100;
                                Frm.Frequency += UartRxBuf_0[I_VAL + 14];
                                Frm.Frequency *= 100;
                                Frm.Frequency += UartRxBuf_0[I_VAL + 15];
                                Frm.Frequency *= FreqStep;
                            }
                            else
                            {
                                Frm.Frequency = FreqTableEntry(Frm);
                            }
                            Frm.FgRFreqpanel = 1;

                            Frm.Equqlizer = UartRxBuf_0[I_VAL + 16];
                            Frm.FgREQpanel = 1;

                            Frm.Volume = 0;
                            Frm.FgRVolumepanel = 1;

                            Frm.AFVar = 0;
                            // AFVarTmr at -2 holds the drawn peak for three refresh passes, about
                            // 150 ms, before TerminalRefresh starts lowering it.
                            Frm.AFVarTmr = -2;
                            if (Frm.AFVar > 80) Frm.AFVar = 80;
                            Frm.AFVarBK = Frm.AFVar;
                            Frm.FgRAFValpanel = 1;

                            Frm.SqlLev = UartRxBuf_0[I_VAL + 19];
                            Frm.FgRSQLpanel = 1;

                            // Returning here skips the scan feed and the field-by-field change
                            // checks for this frame.
                            return;
                        }
                    }
                    else
                    {
                        // A change from off to on reloads everything from the frame, including
                        // battery, antennas and volume, feeds the scan window, and returns.
                        if (Frm.FgPwrOn == 0)
                        {
                            Frm.FgPwrOn = 1;
                            if ((UartRxBuf_0[I_CMD] & TS_Mute) == 0)
                            {
                                Frm.FgMute = 0;
                            }
                            else
                            {
                                Frm.FgMute = 1;
                            }
                            Frm.FgRMutepanel = 1;
                            Frm.FgConnect = 1;

                            Frm.AddressCode = UartRxBuf_0[I_VAL];
                            Frm.FgRIDpanel = 1;

                            Frm.TerminalName[0] = Convert.ToChar(UartRxBuf_0[I_VAL + 1]);
                            Frm.TerminalName[1] = Convert.ToChar(UartRxBuf_0[I_VAL + 2]);
                            Frm.TerminalName[2] = Convert.ToChar(UartRxBuf_0[I_VAL + 3]);
                            Frm.TerminalName[3] = Convert.ToChar(UartRxBuf_0[I_VAL + 4]);
                            Frm.TerminalName[4] = Convert.ToChar(UartRxBuf_0[I_VAL + 5]);
                            Frm.TerminalName[5] = Convert.ToChar(UartRxBuf_0[I_VAL + 6]);
                            Frm.TerminalName[6] = Convert.ToChar(UartRxBuf_0[I_VAL + 7]);
                            Frm.FgRNamepanel = 1;

                            Frm.BatterLev = UartRxBuf_0[I_VAL + 8];
                            Frm.FgRBattpanel = 1;
                            Frm.AntennaA = UartRxBuf_0[I_VAL + 9];
                            Frm.AntennaB = UartRxBuf_0[I_VAL + 10];
                            Frm.FgRRFValpanel = 1;

                            Frm.Group = UartRxBuf_0[I_VAL + 11];
                            Frm.Channel = UartRxBuf_0[I_VAL + 12];
                            Frm.FgRGCpanel = 1;
                            if (Frm.Group > 19)
                            {
                                Frm.Frequency = UartRxBuf_0[I_VAL + 13] * 100;
                                Frm.Frequency += UartRxBuf_0[I_VAL + 14];
                                Frm.Frequency *= 100;
                                Frm.Frequency += UartRxBuf_0[I_VAL + 15];
                                Frm.Frequency *= FreqStep;
                            }
                            else
                            {
                                Frm.Frequency = FreqTableEntry(Frm);
                            }
                            Frm.FgRFreqpanel = 1;

                            Frm.Equqlizer = UartRxBuf_0[I_VAL + 16];
                            Frm.FgREQpanel = 1;

                            Frm.Volume = UartRxBuf_0[I_VAL + 17];
                            Frm.FgRVolumepanel = 1;

                            Frm.AFVar = UartRxBuf_0[I_VAL + 18] + 1;
                            if (Frm.AFVar > 80) Frm.AFVar = 80;
                            Frm.AFVarBK = Frm.AFVar;
                            Frm.AFVarTmr = -2;
                            Frm.FgRAFValpanel = 1;

                            Frm.SqlLev = UartRxBuf_0[I_VAL + 19];
                            Frm.FgRSQLpanel = 1;
                            if (EScanFm != null)
                            {
                                if (Frm.FgScanLock > 0)
                                {
                                    EScanFm.FreqAdd(i, Frm.AntennaB, 1);
                                }
                            }

                            return;
                        }
                    }
                    //+--------------------------------
                    if ((UartRxBuf_0[I_CMD] & TS_Mute) == 0)
                    {
                        // Steady state, reached while the power state is unchanged, whether on or
                        // off. Each field is compared with the frame, and its panel is flagged
                        // only when it differs, starting with mute.
                        if (Frm.FgMute > 0)
                        {
                            Frm.FgMute = 0;
                            Frm.FgRMutepanel = 1;
                        }
                    }
                    else
                    {
                        if (Frm.FgMute == 0)
                        {
                            Frm.FgMute = 1;
                            Frm.FgRMutepanel = 1;
                        }
                    }
                    //+--------------------------------
                    if (Frm.AddressCode != UartRxBuf_0[I_VAL])
                    {
                        Frm.AddressCode = UartRxBuf_0[I_VAL];
                        Frm.FgRIDpanel = 1;
                    }
                    // The name is compared as seven chars and rewritten as a whole if any one of
                    // them differs.
                    if (Frm.TerminalName[0] != Convert.ToChar(UartRxBuf_0[I_VAL + 1]) ||
                        Frm.TerminalName[1] != Convert.ToChar(UartRxBuf_0[I_VAL + 2]) ||
                        Frm.TerminalName[2] != Convert.ToChar(UartRxBuf_0[I_VAL + 3]) ||
                        Frm.TerminalName[3] != Convert.ToChar(UartRxBuf_0[I_VAL + 4]) ||
                        Frm.TerminalName[4] != Convert.ToChar(UartRxBuf_0[I_VAL + 5]) ||
                        Frm.TerminalName[5] != Convert.ToChar(UartRxBuf_0[I_VAL + 6]) ||
                        Frm.TerminalName[6] != Convert.ToChar(UartRxBuf_0[I_VAL + 7]))
                    {

                        Frm.TerminalName[0] = Convert.ToChar(UartRxBuf_0[I_VAL + 1]);
                        Frm.TerminalName[1] = Convert.ToChar(UartRxBuf_0[I_VAL + 2]);
                        Frm.TerminalName[2] = Convert.ToChar(UartRxBuf_0[I_VAL + 3]);
                        Frm.TerminalName[3] = Convert.ToChar(UartRxBuf_0[I_VAL + 4]);
                        Frm.TerminalName[4] = Convert.ToChar(UartRxBuf_0[I_VAL + 5]);
                        Frm.TerminalName[5] = Convert.ToChar(UartRxBuf_0[I_VAL + 6]);
                        Frm.TerminalName[6] = Convert.ToChar(UartRxBuf_0[I_VAL + 7]);
                        Frm.FgRNamepanel = 1;
                    }
                    // Battery is stored and flagged on every frame, not only when it changes.
                    Frm.BatterLev = UartRxBuf_0[I_VAL + 8];
                    Frm.FgRBattpanel = 1;
                    if (Frm.AntennaA != UartRxBuf_0[I_VAL + 9] || Frm.AntennaB != UartRxBuf_0[I_VAL + 10])
                    {
                        Frm.AntennaA = UartRxBuf_0[I_VAL + 9];
                        Frm.AntennaB = UartRxBuf_0[I_VAL + 10];
                        Frm.FgRRFValpanel = 1;
                    }
                    if (Frm.Group != UartRxBuf_0[I_VAL + 11] || Frm.Channel != UartRxBuf_0[I_VAL + 12])
                    {
                        Frm.Group = UartRxBuf_0[I_VAL + 11];
                        Frm.Channel = UartRxBuf_0[I_VAL + 12];
                        Frm.FgRGCpanel = 1;
                    }
                    // k keeps the old frequency, so the frequency panel is flagged only when the
                    // recomputed value differs.
                    k = Frm.Frequency;
                    if (Frm.Group > 19)
                    {
                        Frm.Frequency = UartRxBuf_0[I_VAL + 13] * 100;
                        Frm.Frequency += UartRxBuf_0[I_VAL + 14];
                        Frm.Frequency *= 100;
                        Frm.Frequency += UartRxBuf_0[I_VAL + 15];
                        Frm.Frequency *= FreqStep;
                    }
                    else
                    {
                        Frm.Frequency = FreqTableEntry(Frm);
                    }
                    if (k != Frm.Frequency)
                    {
                        Frm.FgRFreqpanel = 1;
                    }
                    if (Frm.Equqlizer != UartRxBuf_0[I_VAL + 16])
                    {
                        Frm.Equqlizer = UartRxBuf_0[I_VAL + 16];
                        Frm.FgREQpanel = 1;
                    }
                    if (Frm.Volume != UartRxBuf_0[I_VAL + 17])
                    {
                        Frm.Volume = UartRxBuf_0[I_VAL + 17];
                        Frm.FgRVolumepanel = 1;
                    }
                    // A new AF level is stored whenever it changes, but a redraw is flagged only
                    // when it rises above the held peak AFVarBK. Drops are shown by the decay in
                    // TerminalRefresh, which never goes below AFVar. Example: with a peak of 60
                    // and a new level of 30, nothing is flagged here, and the decay then lowers
                    // the peak 60, 50, 40, 30.
                    if (Frm.AFVar != UartRxBuf_0[I_VAL + 18] + 1)
                    {
                        Frm.AFVar = UartRxBuf_0[I_VAL + 18] + 1;
                        if (Frm.AFVar > 80) Frm.AFVar = 80;
                        if (Frm.AFVar > Frm.AFVarBK)
                        {
                            Frm.AFVarBK = Frm.AFVar;
                            Frm.AFVarTmr = -2;
                            Frm.FgRAFValpanel = 1;
                        }
                    }
                    if (Frm.SqlLev != UartRxBuf_0[I_VAL + 19])
                    {
                        Frm.SqlLev = UartRxBuf_0[I_VAL + 19];
                        Frm.FgRSQLpanel = 1;
                    }
                    if (EScanFm != null)
                    {
                        if (Frm.FgScanLock > 0)
                        {
                            EScanFm.FreqAdd(i, Frm.AntennaB, 1);
                        }
                    }
                }//else
            }
        }
        //+-------------------------------------------------------------------------------
        public            void DoWithTimeOut()
        {
            // Called from CommTimer_Tick once two ticks pass without a frame. FgTimeOut makes it
            // act once per silence: it disconnects ports 0 to 15, clears scan lock, mute and
            // battery display, zeroes battery, antennas, volume and AF level, and flags every
            // panel. Later calls do nothing until a frame sets FgTimeOut again.
            Int32 port;
            if (FgTimeOut > 0)
            {
                FgTimeOut = 0;
                for (port = 0; port < 16; port++)
                {
                    MyTerminal Frm = (MyTerminal)arr_form_list[port];
                    Frm.FgConnect = 0;
                    Frm.FgPwrOn = 0;
                    Frm.FgScanLock = 0;
                    Frm.FgMute = 0;
                    Frm.FgDisplayBatt = 0;
                    Frm.FgRMutepanel = 1;
                    Frm.FgRIDpanel = 1;
                    Frm.FgRNamepanel = 1;
                    Frm.BatterLev = 0;
                    Frm.FgRBattpanel = 1;
                    Frm.AntennaA = 0;
                    Frm.AntennaB = 0;
                    Frm.FgRRFValpanel = 1;
                    Frm.FgRGCpanel = 1;
                    Frm.FgRFreqpanel = 1;
                    Frm.Volume = 0;
                    Frm.FgRVolumepanel = 1;
                    Frm.FgRSQLpanel = 1;
                    Frm.AFVar = 0;
                    Frm.AFVarBK = 0;
                    Frm.FgRAFValpanel =1;
                }
            }
        }

        private void communicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A positive Index from the dialog is taken as the COM number: Index 3 opens COM3 and
            // stores 3 under [SerialPort Setting] PortIndex in Ini\Setting.SET. Zero or less
            // leaves the port as it is. SIndex is the zero-based preselection, CommPort - 1.
            COMM Frm = new COMM();
            String thePortName = "COM";
            if (CommPort > 0)
            {
                Frm.SIndex = CommPort - 1;
            }
            else
            {
                Frm.SIndex = 0;
            }
            Frm.ShowDialog();
            if (Frm.Index > 0)
            {
                CommPort = Frm.Index;
                thePortName += Frm.Index.ToString();
                WritePrivateProfileString("SerialPort Setting", "PortIndex", Frm.Index.ToString(), Application.StartupPath + @"\Ini\Setting.SET");
                OpenThePort(thePortName);
                // OpenThePort turns CommTimer off, so it is turned back on here.
                CommTimer.Enabled = true;
            }
            Frm.Dispose();
        }

        private void panelTitle_Paint(object sender, PaintEventArgs e)
        {
            // Draws off screen into a bitmap and copies it to the panel through CreateGraphics.
            // The bitmap gets the background, a lighter band across the top di pixels whose
            // lower-left corner is rounded by the arc, and the title text. Every bitmap, Graphics,
            // path, brush and font made here is disposed before returning.
            Bitmap bitmap = new Bitmap(panelTitle.Width, panelTitle.Height);
            Graphics panelTitleGraphic = Graphics.FromImage(bitmap);
            panelTitleGraphic.Clear(panelTitle.BackColor);

            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelTitle.BackColor, Color.White, 12));
            int di = 16;
            
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelTitle.Width, di);
            path.AddLine(panelTitle.Width, di, panelTitle.Width, 0);
            path.AddLine(0, 0, 0, panelTitle.Width);
            path.CloseFigure();
            panelTitleGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("DotumChe", 20, FontStyle.Bold);
            Font f1 = new Font("Microsoft Sans Serif", 19, FontStyle.Regular);
            String str = "WIN  CONTROL CENTER";
            SizeF size;
            size = panelTitleGraphic.MeasureString(str, f);
            float fh, offset;
            // fh centres the text vertically. For example, a 30-pixel panel and a 22-pixel string
            // give (30 - 22) / 2 = 4.
            fh = (panelTitle.Height - size.Height) / 2;
            Brush br;
            br = new SolidBrush(Color.White);
            offset = 2;
            panelTitleGraphic.DrawString("W", f, br, 64, fh + offset);
            panelTitleGraphic.DrawString("I", f, br, 72, fh + offset);
            panelTitleGraphic.DrawString("N", f, br, 80, fh + offset);
            panelTitleGraphic.DrawString("42", f1, br, 94, fh + 1);
            panelTitleGraphic.DrawString("CONTROL", f, br, 128, fh + offset);
            panelTitleGraphic.DrawString("CENTER", f, br, 230, fh + offset);
            br.Dispose();
            using (Graphics pg = panelTitle.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelTitleGraphic.Dispose();
            f.Dispose();
            f1.Dispose();
        }

        internal static Color Blend(Color SColor, Color DColor, int Percentage)
        {
            // Percentage is overwritten with 20, so every caller gets a 20% step toward DColor
            // whatever it passes. Example: (67, 80, 88) toward white gives 67 + 188 * 20 / 100 =
            // 104, then 80 + 35 = 115 and 88 + 33 = 121 with integer division.
            Percentage = 20;
            int color1 = SColor.R + (DColor.R - SColor.R) * Percentage / 100;
            int color2 = SColor.G + (DColor.G - SColor.G) * Percentage / 100;
            int color3 = SColor.B + (DColor.B - SColor.B) * Percentage / 100;
            return Color.FromArgb(color1, color2, color3);
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {
            // Same off-screen scheme as panelTitle_Paint, with di = 12. Here the path closes along
            // the top edge, and the footer text is drawn piece by piece at fixed x positions.
            Bitmap bitmap = new Bitmap(panelBottom.Width, panelBottom.Height);
            Graphics panelBottomGraphic = Graphics.FromImage(bitmap);
            
            panelBottomGraphic.Clear(panelBottom.BackColor);
            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelBottom.BackColor, Color.White, 12));

            int di = 12;
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelBottom.Width, di);
            path.AddLine(panelBottom.Width, di, panelBottom.Width, 0);
            path.AddLine(panelBottom.Width, 0, 0, 0);
            path.CloseFigure();
            panelBottomGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("Microsoft Sans Serif", 11, FontStyle.Bold);
            Font f1 = new Font("DotumChe", 12, FontStyle.Regular);
            Brush br;
            br = new SolidBrush(Color.White);

            panelBottomGraphic.DrawString("KR", f, br, 12, 2);
            panelBottomGraphic.DrawString("A", f1, br, 32, 3);
            panelBottomGraphic.DrawString("U", f1, br, 40, 3);
            panelBottomGraphic.DrawString("D", f1, br, 48, 3);
            panelBottomGraphic.DrawString("I", f1, br, 56, 3);
            panelBottomGraphic.DrawString("O", f1, br, 64, 3);
            panelBottomGraphic.DrawString("C", f1, br, 72, 3);
            panelBottomGraphic.DrawString("O", f1, br, 80, 3);
            panelBottomGraphic.DrawString("W", f1, br, 92, 3);
            panelBottomGraphic.DrawString("I", f1, br, 98, 3);
            panelBottomGraphic.DrawString("N", f1, br, 104, 3);
            panelBottomGraphic.DrawString("42 CONTROL CENTER", f, br, 116, 2);
        
            br.Dispose();
            using (Graphics pg = panelBottom.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelBottomGraphic.Dispose();
            f.Dispose();
            f1.Dispose();
        }

        private void panelReceiverInfo_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelReceiverInfo.Width, panelReceiverInfo.Height);
            Graphics panelReceiverInfoGraphic = Graphics.FromImage(bitmap);
            panelReceiverInfoGraphic.Clear(panelReceiverInfo.BackColor);
            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelReceiverInfo.BackColor, Color.White, 12));
            int di = 12;
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelReceiverInfo.Width, di);
            path.AddLine(panelReceiverInfo.Width, di, panelReceiverInfo.Width, 0);
            path.AddLine(0, 0, 0, panelReceiverInfo.Width);
            path.CloseFigure();
            panelReceiverInfoGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
            String str = "RECEIVER";
            SizeF size;
            size = panelReceiverInfoGraphic.MeasureString(str, f);
            float fh;
            fh = (panelReceiverInfo.Height - size.Height) / 2;
            Brush br;
            br = new SolidBrush(Color.White);
            panelReceiverInfoGraphic.DrawString(str, f, br, 16, fh);

            br.Dispose();
            Font f1 = new Font("DotumChe", 11, FontStyle.Regular);
            String str1 = "INFO";
            SizeF size1;
            size1 = panelReceiverInfoGraphic.MeasureString(str1, f);
            float fh1;
            fh1 = (panelReceiverInfo.Height - size1.Height) / 2;
            Brush br1;
            br1 = new SolidBrush(Color.White);
            panelReceiverInfoGraphic.DrawString("I", f1, br1, 88, fh1+1);
            panelReceiverInfoGraphic.DrawString("NFO", f1, br1, 92, fh1+1);
            br1.Dispose();
            f1.Dispose();
            using (Graphics pg = panelReceiverInfo.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelReceiverInfoGraphic.Dispose();
            f.Dispose();
        }

        private void panelBatteryInfo_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelBatteryInfo.Width, panelBatteryInfo.Height);
            Graphics panelBatteryInfoGraphic = Graphics.FromImage(bitmap);
            panelBatteryInfoGraphic.Clear(panelBatteryInfo.BackColor);
            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelBatteryInfo.BackColor, Color.White, 12));
            int di = 12;
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelBatteryInfo.Width, di);
            path.AddLine(panelBatteryInfo.Width, di, panelBatteryInfo.Width, 0);
            path.AddLine(0, 0, 0, panelBatteryInfo.Width);
            path.CloseFigure();
            panelBatteryInfoGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
            String str = "BATTERY";
            SizeF size;
            size = panelBatteryInfoGraphic.MeasureString(str, f);
            float fh;
            fh = (panelBatteryInfo.Height - size.Height) / 2;
            Brush br;
            br = new SolidBrush(Color.White);
            panelBatteryInfoGraphic.DrawString(str, f, br, 22, fh );

            br.Dispose();
            Font f1 = new Font("DotumChe", 11, FontStyle.Regular);
            String str1 = "INFO";
            SizeF size1;
            size1 = panelBatteryInfoGraphic.MeasureString(str1, f);
            float fh1;
            fh1 = (panelBatteryInfo.Height - size1.Height) / 2;
            Brush br1;
            br1 = new SolidBrush(Color.White);
            panelBatteryInfoGraphic.DrawString("I", f1, br1, 88, fh1 + 1);
            panelBatteryInfoGraphic.DrawString("NFO", f1, br1, 92, fh1 + 1);
            br1.Dispose();
            f1.Dispose();
            using (Graphics pg = panelBatteryInfo.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelBatteryInfoGraphic.Dispose();   
            f.Dispose();
        }

        private void panelRFInfo_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelRFInfo.Width, panelRFInfo.Height);
            Graphics panelRFInfoGraphic = Graphics.FromImage(bitmap);
            panelRFInfoGraphic.Clear(panelRFInfo.BackColor);
            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelRFInfo.BackColor, Color.White, 12));
            int di = 12;
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelRFInfo.Width, di);
            path.AddLine(panelRFInfo.Width, di, panelRFInfo.Width, 0);
            path.AddLine(0, 0, 0, panelRFInfo.Width);
            path.CloseFigure();
            panelRFInfoGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
            String str = "RF";
            SizeF size;
            size = panelRFInfoGraphic.MeasureString(str, f);
            float fh;
            fh = (panelRFInfo.Height - size.Height) / 2;
            Brush br;
            br = new SolidBrush(Color.White);
            panelRFInfoGraphic.DrawString(str, f, br, 64, fh );

            br.Dispose();
            Font f1 = new Font("DotumChe", 11, FontStyle.Regular);
            String str1 = "INFO";
            SizeF size1;
            size1 = panelRFInfoGraphic.MeasureString(str1, f);
            float fh1;
            fh1 = (panelRFInfo.Height - size1.Height) / 2;
            Brush br1;
            br1 = new SolidBrush(Color.White);
            panelRFInfoGraphic.DrawString("I", f1, br1, 88, fh1 + 1);
            panelRFInfoGraphic.DrawString("NFO", f1, br1, 92, fh1 +1);
            br1.Dispose();
            f1.Dispose();
            using (Graphics pg = panelRFInfo.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelRFInfoGraphic.Dispose();
            f.Dispose();
        }

        private void panelAFInfo_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelAFInfo.Width, panelAFInfo.Height);
            Graphics panelAFInfoGraphic = Graphics.FromImage(bitmap);
            panelAFInfoGraphic.Clear(panelAFInfo.BackColor);
            GraphicsPath path = new GraphicsPath();
            SolidBrush brush = new SolidBrush(Blend(panelAFInfo.BackColor, Color.White, 12));
            int di = 12;
            path.AddArc(0, -di, 2 * di, 2 * di, 180, -90);
            path.AddLine(di, di, panelAFInfo.Width, di);
            path.AddLine(panelAFInfo.Width, di, panelAFInfo.Width, 0);
            path.AddLine(0, 0, 0, panelAFInfo.Width);
            path.CloseFigure();
            panelAFInfoGraphic.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
            Font f = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
            String str = "AF";
            SizeF size;
            size = panelAFInfoGraphic.MeasureString(str, f);
            float fh;
            fh = (panelAFInfo.Height - size.Height) / 2;
            Brush br;
            br = new SolidBrush(Color.White);
            panelAFInfoGraphic.DrawString(str, f, br, 64, fh);

            br.Dispose();
            Font f1 = new Font("DotumChe", 11, FontStyle.Regular);
            String str1 = "INFO";
            SizeF size1;
            size1 = panelAFInfoGraphic.MeasureString(str1, f);
            float fh1;
            fh1 = (panelAFInfo.Height - size1.Height) / 2;
            Brush br1;
            br1 = new SolidBrush(Color.White);
            panelAFInfoGraphic.DrawString("I", f1, br1, 88, fh1 + 1);
            panelAFInfoGraphic.DrawString("NFO", f1, br1, 92, fh1 + 1);
            br1.Dispose();
            f1.Dispose();
            using (Graphics pg = panelAFInfo.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelAFInfoGraphic.Dispose();
            f.Dispose();
        }

        protected override void WndProc(ref Message m)
        {
            // Default processing runs first, so the text drawn afterwards lies on top of the frame
            // that Windows has just painted.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x85:     //WM_NCPAINT 
                case 0x86:     //WM_NCACTIVE 
                    // Draws the caption text into the non-client area through the window DC, at
                    // (30, 8) from the window's top-left. The DC is released and the font, brush
                    // and Graphics are disposed on every message.
                    IntPtr hdc = GetWindowDC(m.HWnd);
                    Graphics tGraphics = Graphics.FromHdc(hdc);
                    Font GB1WT16 = new System.Drawing.Font("ARIAL", 11, System.Drawing.FontStyle.Italic);
                    SolidBrush bw = new SolidBrush(Color.White);
                    tGraphics.DrawString("WIN42", GB1WT16, bw, 30, 8);
                    GB1WT16.Dispose();
                    bw.Dispose();
                    tGraphics.Dispose();
                    ReleaseDC(m.HWnd, hdc);
                    break;
                case 0xA1:
                    Point mPoint = new Point((int)m.LParam);
                    mPoint.Offset(-this.Left, -this.Top);
                    break;
            }
        }

        /// <summary>
        /// Row labels for the receiver panel, drawn at fixed positions 16 pixels apart, starting at
        /// y = 3.
        /// </summary>
        private void panelRevInfo_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelRevInfo.Width, panelRevInfo.Height);
            Graphics panelRevInfoGraphic = Graphics.FromImage(bitmap);
            panelRevInfoGraphic.Clear(panelRevInfo.BackColor);

            Font f = new Font("ARIAL", 9, FontStyle.Bold);
            Brush br;
            br = new SolidBrush(Color.White);
            panelRevInfoGraphic.DrawString("Name", f, br, 78, 3);
            panelRevInfoGraphic.DrawString("Group/Channel", f, br, 24, 19);
            panelRevInfoGraphic.DrawString("Frequency(MHz)", f, br, 16, 35);
            panelRevInfoGraphic.DrawString("Address code", f, br, 30, 51);
            panelRevInfoGraphic.DrawString("Squelch", f, br, 62, 67);
            panelRevInfoGraphic.DrawString("Volume", f, br, 66, 83);
            br.Dispose();

            using (Graphics pg = panelRevInfo.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelRevInfoGraphic.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Battery scale labels from 100% down to Low, drawn at fixed positions.
        /// </summary>
        private void panelBattInfon_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelBattInfon.Width, panelBattInfon.Height);
            Graphics panelBattInfonGraphic = Graphics.FromImage(bitmap);
            panelBattInfonGraphic.Clear(panelBattInfon.BackColor);

            Font f = new Font("ARIAL", 9, FontStyle.Bold);
            Brush br;
            br = new SolidBrush(Color.White);
            panelBattInfonGraphic.DrawString("100%", f, br, 76, 9);
            panelBattInfonGraphic.DrawString("80%", f, br, 83, 26);
            panelBattInfonGraphic.DrawString("50%", f, br, 83, 42);
            panelBattInfonGraphic.DrawString("30%", f, br, 83, 59);
            panelBattInfonGraphic.DrawString("10%", f, br, 83, 76);
            panelBattInfonGraphic.DrawString("Low", f, br, 83, 100);
            br.Dispose();

            using (Graphics pg = panelBattInfon.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelBattInfonGraphic.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// RF level scale in dBuV from 50 down to 0, plus a Diversity label.
        /// </summary>
        private void panelRF_INFO_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelRF_INFO.Width, panelRF_INFO.Height);
            Graphics panelRF_INFOGraphic = Graphics.FromImage(bitmap);
            panelRF_INFOGraphic.Clear(panelRF_INFO.BackColor);
            Font f = new Font("ARIAL", 9, FontStyle.Bold);
            Brush br;
            br = new SolidBrush(Color.White);
            panelRF_INFOGraphic.DrawString("50dBuV", f, br, 62, 9);
            panelRF_INFOGraphic.DrawString("40dBuV", f, br, 62, 26);
            panelRF_INFOGraphic.DrawString("30dBuV", f, br, 62, 42);
            panelRF_INFOGraphic.DrawString("20dBuV", f, br, 62, 59);
            panelRF_INFOGraphic.DrawString("10dBuV", f, br, 62, 76);
            panelRF_INFOGraphic.DrawString("0dBuV", f, br, 69, 93);
            panelRF_INFOGraphic.DrawString("Diversity", f, br, 57, 112);
            br.Dispose();

            using (Graphics pg = panelRF_INFO.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelRF_INFOGraphic.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// AF level scale in dBu, plus MUTE and EQ labels.
        /// </summary>
        private void panelAF_INFO_Paint(object sender, PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(panelAF_INFO.Width, panelAF_INFO.Height);
            Graphics panelAF_INFOGraphic = Graphics.FromImage(bitmap);
            panelAF_INFOGraphic.Clear(panelAF_INFO.BackColor);
            Font f = new Font("ARIAL", 9, FontStyle.Bold);
            Brush br;
            br = new SolidBrush(Color.White);
            panelAF_INFOGraphic.DrawString("6dBu", f, br, 77, 9);
            panelAF_INFOGraphic.DrawString("0dBu", f, br, 77, 26);
            panelAF_INFOGraphic.DrawString("-10dBu", f, br, 66, 43);
            panelAF_INFOGraphic.DrawString("-20dBu", f, br, 66, 60);
            panelAF_INFOGraphic.DrawString("-30dBu", f, br, 66, 77);
            panelAF_INFOGraphic.DrawString("MUTE", f, br, 73, 98);
            panelAF_INFOGraphic.DrawString("EQ", f, br, 90, 116);
            br.Dispose();

            using (Graphics pg = panelAF_INFO.CreateGraphics()) pg.DrawImage(bitmap, new Point(0, 0));
            bitmap.Dispose();
            panelAF_INFOGraphic.Dispose();
            f.Dispose();
        }

        private void environmentScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only one scan window exists at a time: while EScanFm is set this menu does nothing,
            // and DoWithRec keeps feeding the window. The window receives each bank's frequency
            // limits before it is shown.
            if (EScanFm == null)
            {
                EScanFm = new EScan();

                for (Int32 i = 0; i < Max_Bank; i++)
                {
                    EScanFm._MaxFrequency[i] = _MaxFrequency[i];
                    EScanFm._MinFrequency[i] = _MinFrequency[i];
                }

                EScanFm.Show();
            }
        }

        private bool ThisIsActive()
        {
            // GetActiveWindow reports the active window of this thread's message queue, so this is
            // true only when this form, not another window of the thread such as a dialog, is
            // active.
            return GetActiveWindow() == this.Handle;
        }

        public void SetFront()
        {
            // Hands FlashBank, the bank whose terminals CommTimer_Tick blinks, to the 16
            // first-page terminals, and brings this form forward unless it is already active.
            Int32 port;
            for (port = 0; port < 16; port++)
            {
                MyTerminal Frm = (MyTerminal)arr_form_list[port];
                Frm.FlashBank = FlashBank;
            }
            if (!ThisIsActive())
            {
                Activate();
            }
        }

        private void openFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loads a saved scan result (.BW) into a new EScanList window, replacing any window
            // that is already open.
            openFileDialog.Filter = "Group RF(*.BW)|*.BW";
            Int32 temp_int, bank_index, par_index, i, j;
            StringBuilder temp = new StringBuilder(255);
            DialogResult dr = openFileDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName;
                fileName = openFileDialog.FileName;
                // The return value is the number of characters copied. 0 means the [BW720] Bank
                // key is missing or empty, and nothing changes.
                temp_int = GetPrivateProfileString("BW720", "Bank", "", temp, 255, fileName);
                if (temp_int == 0) return;
                if (MyBW720.EScanListFm != null) MyBW720.EScanListFm.EScanListClose();
                MyBW720.EScanListFm = new EScanList();
                // The bank must be 0 or 1, because it indexes _MaxFrequency and _MinFrequency in
                // the level loop.
                MyBW720.EScanListFm.Bank = Convert.ToInt32(temp.ToString());
                for (i = 0; i < 4096; i++) MyBW720.EScanListFm.rflev[i] = 0;
                // One level per 25 kHz step of the bank's range, read from [RE LEVEL] under the
                // keys 0, 1, 2 and so on. Example: limits of 500000 and 600000 give 100000 / 25 =
                // 4000 keys, 0 to 3999, within the 4096 cleared slots. A missing or non-numeric
                // value leaves its slot at 0.
                for (i = 0; i < (_MaxFrequency[MyBW720.EScanListFm.Bank] - _MinFrequency[MyBW720.EScanListFm.Bank]) / FreqStep; i++)
                {
                    j = GetPrivateProfileString("RE LEVEL", i.ToString(), "", temp, 255, fileName);
                    if (j > 0)
                    {
                        try
                        {
                            MyBW720.EScanListFm.rflev[i] = Convert.ToInt32(temp.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
                // The scan list gets its own copy of the channel counts, frequency table and bank
                // limits, element by element.
                for (bank_index = 0; bank_index < Max_Bank; bank_index++)
                {
                    for (par_index = 0; par_index < Max_Group; par_index++)
                    {
                        MyBW720.EScanListFm.MaxChn[bank_index, par_index] = MyBW720.MaxChn[bank_index, par_index];
                        i = 0;
                        while (i < Max_Channel)
                        {
                            MyBW720.EScanListFm.FreqTbl[bank_index, par_index, i] = MyBW720.FreqTbl[bank_index, par_index, i];
                            i++;
                        }
                    }
                    MyBW720.EScanListFm._MaxFrequency[bank_index] = MyBW720._MaxFrequency[bank_index];
                    MyBW720.EScanListFm._MinFrequency[bank_index] = MyBW720._MinFrequency[bank_index];
                }
                // The port and time-stamp fields follow. Each one is parsed with Convert.ToInt32,
                // which throws on an empty or non-numeric value.
                GetPrivateProfileString("PORT", "port", "", temp, 255, fileName);
                MyBW720.EScanListFm.Port = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("YEAR", "year", "", temp, 255, fileName);
                MyBW720.EScanListFm.year = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("MONTH", "month", "", temp, 255, fileName);
                MyBW720.EScanListFm.month = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("DAY", "day", "", temp, 255, fileName);
                MyBW720.EScanListFm.day = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("HOUR", "hour", "", temp, 255, fileName);
                MyBW720.EScanListFm.hour = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("MINUTE", "minute", "", temp, 255, fileName);
                MyBW720.EScanListFm.minute = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("SECOND", "second", "", temp, 255, fileName);
                MyBW720.EScanListFm.second = Convert.ToInt32(temp.ToString());
                GetPrivateProfileString("MILLISECOND", "millisecond", "", temp, 255, fileName);
                MyBW720.EScanListFm.millisecond = Convert.ToInt32(temp.ToString());

                MyBW720.EScanListFm.Show();
                MyBW720.EScanListFm.SetText();
            }
        }

        //+-----------------------------------------------------------------------------
        private void CommTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms on the UI thread. TimeOutTimer climbs 0, 1, 2 and then stays at 2,
            // calling DoWithTimeOut on each tick until a frame resets it, so the first call comes
            // 1 to 1.5 s after the last frame.
            Int32 port;
            if (TimeOutTimer == 2)
            {
                this.Invoke(timeOutHandle);
            }
            else if (TimeOutTimer < 2)
                TimeOutTimer++;
            MyTerminal Frm;
            // While FgScanSet is on, the flags go to all 16 first-page terminals, and connected
            // terminals on FlashBank redraw their color panel. Flipping FgScanFlash on each tick
            // gives a blink of 500 ms on and 500 ms off.
            if (FgScanSet)
            {
                for (port = 0; port < 16; port++)
                {
                    Frm = (MyTerminal)arr_form_list[port];
                    Frm.FgScanSet = FgScanSet;
                    Frm.FgScanFlash = FgScanFlash;
                    if (Frm.FgConnect > 0 && Frm.Bank == FlashBank)
                    {
                        Frm.TerminalColorPanel_Update(FgScanFlash);
                    }
                }
                if (FgScanFlash)
                {
                    FgScanFlash = false;
                }
                else
                {
                    FgScanFlash = true;
                }
            }
            else if (FgScanOlde)
            {
                // After blinking stops, or after SetGroupChannel sets FgScanOlde, one pass clears
                // the flags and resets the color of terminals not marked FgInTerminal; FgScanOlde
                // is then cleared.
                for (port = 0; port < 16; port++)
                {
                    Frm = (MyTerminal)arr_form_list[port];
                    Frm.FgScanSet = false;
                    Frm.FgScanFlash = false;
                    if (Frm.FgInTerminal == 0) Frm.TerminalColorPanel_Update(false);
                }
                FgScanOlde = false;
            }
        }
        //+-----------------------------------------------------------------------------
        public void SendToMainFm(byte port, byte cmd, byte bank, byte val)
        {
            // Queues a volume value for a port. TerminalRefresh sends it as a C_VOL packet on its
            // next pass and clears FgSendVol; a second call before that pass replaces the queued
            // value.
            MyTerminal l = (MyTerminal)arr_form_list[port];

            l.SendVol = val;
            l.FgSendVol = 1;
        }
        
        public void TerminalRefresh()
        {
            // Called from SetDispalyBar every 50 ms. For each of ports 0 to 15 it sends any queued
            // volume packet, then for each set FgR...panel flag clears the flag and draws that
            // panel with the current values. Called from SetDispalyBar, it already runs on the UI
            // thread, so each Invoke calls its draw method directly.
            Int32 port;
            for (port = 0; port < 16; port++)
            {
                MyTerminal l = (MyTerminal)arr_form_list[port];
                // The packet buffer is 10 bytes. Only byte 0, the volume, is set; the rest go out
                // as zeros, with bank 0.
                byte[] TSDBuffer = new byte[10];
                if (l.FgSendVol > 0)
                {
                    TSDBuffer[0] = (byte)l.SendVol;
                    serialPort_SendPackage((byte)port, C_VOL, 0x00, TSDBuffer);
                    l.FgSendVol = 0;
                }
                if (l.FgRMutepanel > 0)
                {
                    l.FgRMutepanel = 0;
                    SetDrawMutePanel tSetDrawMutePanel = tDrawMutePanel;
                    object[] args = new object[2];
                    args[0] = port;
                    args[1] = l.FgMute;
                    this.Invoke(tSetDrawMutePanel, args);
                }
                if (l.FgRIDpanel > 0)
                {
                    l.FgRIDpanel = 0;
                    SetIDpanelDraw tSetIDpanelDraw = tIDpanelDraw;
                    object[] args = new object[1];
                    args[0] = port;
                    this.Invoke(tSetIDpanelDraw, args);
                }
                if (l.FgRNamepanel > 0)
                {
                    l.FgRNamepanel = 0;
                    SetNamepanelDraw tSetNamepanelDraw = tNamepanelDraw;
                    object[] args = new object[1];
                    args[0] = port;
                    this.Invoke(tSetNamepanelDraw, args);
                }
                if (l.FgRBattpanel > 0)
                {
                    l.FgRBattpanel = 0;
                    SetBattDraw tSetBattDraw = tBattDraw;
                    object[] args = new object[2];
                    args[0] = port;
                    args[1] = l.BatterLev;
                    this.Invoke(tSetBattDraw, args);
                }
                if (l.FgRRFValpanel > 0)
                {
                    l.FgRRFValpanel = 0;
                    SetRFValpanelDraw tSetRFValpanelDraw = tRFValpanelDraw;
                    Object[] args = new Object[4];
                    args[0] = port;
                    args[1] = l.AntennaA;
                    args[2] = l.AntennaB;
                    args[3] = l.Bank;
                    this.Invoke(tSetRFValpanelDraw, args);
                }
                if (l.FgRGCpanel > 0)
                {
                    l.FgRGCpanel = 0;
                    SetGCpanelDraw tSetGCpanelDraw = tGCpanelDraw;
                    object[] args = new object[1];
                    args[0] = port;
                    this.Invoke(tSetGCpanelDraw, args);
                }

                if (l.FgRFreqpanel > 0)
                {
                    l.FgRFreqpanel = 0;
                    SetFrequencypanelDraw tSetFrequencypanelDraw = tFrequencypanelDraw;
                    object[] args = new object[1];
                    args[0] = port;
                    this.Invoke(tSetFrequencypanelDraw, args);
                }
                if (l.FgRVolumepanel > 0)
                {
                    l.FgRVolumepanel = 0;
                    SetVolumepanelDraw tSetVolumepanelDraw = tVolumepanelDraw;
                    object[] args = new object[1];
                    args[0] = port;
                    this.Invoke(tSetVolumepanelDraw, args);
                }
                if (l.FgRSQLpanel > 0)
                {
                    l.FgRSQLpanel = 0;
                    SetSqlpanelDraw tSetSqlpanelDraw = tSqlpanelDraw;
                    object[] args = new object[2];
                    args[0] = port;
                    args[1] = l.SqlLev;
                    this.Invoke(tSetSqlpanelDraw, args);
                }
                if (l.FgREQpanel > 0)
                {
                    l.FgREQpanel = 0;
                    SetDrawEQPanel tSetDrawEQPanel = tDrawEQPanel;
                    object[] args = new object[2];
                    args[0] = port;
                    args[1] = l.Equqlizer;
                    this.Invoke(tSetDrawEQPanel, args);
                }
                // AF meter states: 1 means a new peak to draw, after which the state becomes 2; 2
                // means the peak is decaying; 0 means the meter is idle.
                if (l.FgRAFValpanel == 1)
                {
                    l.FgRAFValpanel = 2;
                    SetAFValpanelDraw tSetAFValpanelDraw = tAFValpanelDraw;
                    object[] args = new object[2];
                    args[0] = port;
                    args[1] = l.AFVarBK;
                    this.Invoke(tSetAFValpanelDraw, args);
                }
                else
                {
                    // AFVarTmr counts passes up to 1. DoWithRec sets it to -2 on a new peak, which
                    // gives three passes of hold before the decay starts.
                    if (l.AFVarTmr < 1)
                    {
                        l.AFVarTmr++;
                    }
                    else if (l.AFVarTmr == 1)
                    {
                        if (l.FgRAFValpanel == 2)
                        {
                            l.AFVarTmr = 1;
                            // Each decay pass lowers the shown peak by 10 above 9, by 4 from 5 to
                            // 9 and by 2 at 4 or less, never below the current AFVar. Above 70,
                            // AFVarTmr returns to 0, so those steps come only every other pass.
                            // Example with AFVar 20: 75, 65, a skipped pass, then 55, 45, 35, 25
                            // and 20, where it stays and is redrawn on every pass.
                            Int32 af = l.AFVarBK;
                            if (af > 70)
                            {
                                l.AFVarTmr = 0;
                                af -= 10;
                            }
                            else if (af > 60)
                            {
                                af -= 10;
                            }
                            else if (af > 37)
                            {
                                af -= 10;
                            }
                            else if (af > 9)
                            {
                                af -= 10;
                            }
                            else if (af > 4)
                            {
                                af -= 4;
                            }
                            else
                            {
                                l.AFVarTmr = 1;
                                af -= 2;
                            }
                            if (af < 0)
                            {
                                af = 0;
                                l.AFVarBK = 0;
                            }
                            if (af < l.AFVar)
                            {
                                af = l.AFVar;
                            }
                            // At 0 the meter goes idle and stops redrawing.
                            if (af == 0)
                            {
                                l.FgRAFValpanel = 0;
                            }
                            l.AFVarBK = af;
                            SetAFValpanelDraw tSetAFValpanelDraw = tAFValpanelDraw;
                            object[] args = new object[2];
                            args[0] = port;
                            args[1] = l.AFVarBK;
                            this.Invoke(tSetAFValpanelDraw, args);
                        }
                    }
                }
            }//for (port = 0; port < 16; port++)
        }//TerminalRefresh
        //+-------------------------------+
        //|  monitor                      |
        //+-------------------------------+

        private delegate void delegete_setbar();
        private delegate void delegete_setdisplaybar();
        /// <summary>
        /// Body of the background display thread: it sleeps 50 ms and invokes TerminalRefresh on
        /// the UI thread, forever. Exceptions from the invoke, including those thrown inside
        /// TerminalRefresh, are ignored, so the loop keeps running.
        /// </summary>
        private void SetDispalyBar(Object oo)
        {
            while (true)
            {
                Thread.Sleep(50);//DisplayDelay
                try
                {
                    this.Invoke(new delegete_setdisplaybar(this.TerminalRefresh));
                }
                catch
                {
                    
                }
                
            }
        }
        //+-------------------------------+
        //|  .interface                   |
        //+-------------------------------+

        public delegate void myDelegate();

        private void PageScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
             
        }

        private void openSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads a .SET file into the DL_ staging arrays for ports 0 to 15, then opens the
            // download dialog, which sends the staged values through DownloadToCom. Nothing
            // happens while DownLoadSettingFm is already set.
            openFileDialog.Filter = "WIN42 setting(*.SET)|*.SET";
            StringBuilder temp = new StringBuilder(255);
            DialogResult dr = openFileDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName;
                fileName = openFileDialog.FileName;
                if (DownLoadSettingFm == null)
                {
                    for (int port = 0; port < 16; port++)
                    {
                        string theTerminal = "Port";
                        MyTerminal ff = (MyTerminal)arr_form_list[port];
                        theTerminal += (port + 1).ToString();
                        // ColorIndex is applied to the terminal at once. The other keys only stage
                        // values for the download.
                        GetPrivateProfileString(theTerminal, "ColorIndex", "", temp, 255, fileName);
                        ff.SetColor(Convert.ToInt32(temp.ToString()));

                        GetPrivateProfileString(theTerminal, "Name1", "", temp, 255, fileName);
                        // A name char is accepted only when its value is exactly one byte in the
                        // default encoding. Anything else becomes a space, including the AA that
                        // saveSettingToolStripMenuItem_Click writes for a space.
                        byte[] bytes = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes.Length == 1)
                        {
                            DL_Name[port, 0] = (char)bytes[0];
                        }
                        else
                        {
                            DL_Name[port, 0] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name2", "", temp, 255, fileName);
                        byte[] bytes1 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes1.Length == 1)
                        {
                            DL_Name[port, 1] = (char)bytes1[0];
                        }
                        else
                        {
                            DL_Name[port, 1] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name3", "", temp, 255, fileName);
                        byte[] bytes2 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes2.Length == 1)
                        {
                            DL_Name[port, 2] = (char)bytes2[0];
                        }
                        else
                        {
                            DL_Name[port, 2] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name4", "", temp, 255, fileName);
                        byte[] bytes3 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes3.Length == 1)
                        {
                            DL_Name[port, 3] = (char)bytes3[0];
                        }
                        else
                        {
                            DL_Name[port, 3] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name5", "", temp, 255, fileName);
                        byte[] bytes4 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes4.Length == 1)
                        {
                            DL_Name[port, 4] = (char)bytes4[0];
                        }
                        else
                        {
                            DL_Name[port, 4] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name6", "", temp, 255, fileName);
                        byte[] bytes5 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes5.Length == 1)
                        {
                            DL_Name[port, 5] = (char)bytes5[0];
                        }
                        else
                        {
                            DL_Name[port, 5] = ' ';
                        }
                        GetPrivateProfileString(theTerminal, "Name7", "", temp, 255, fileName);
                        byte[] bytes6 = Encoding.Default.GetBytes(temp.ToString());
                        if (bytes6.Length == 1)
                        {
                            DL_Name[port, 6] = (char)bytes6[0];
                        }
                        else
                        {
                            DL_Name[port, 6] = ' ';
                        }

                        // Numeric keys go through Convert.ToInt32, which throws on an empty or
                        // non-numeric value.
                        GetPrivateProfileString(theTerminal, "Group", "", temp, 255, fileName);
                        DL_Group[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Channel", "", temp, 255, fileName);
                        DL_Channel[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Freq", "", temp, 255, fileName);
                        DL_Freq[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Address", "", temp, 255, fileName);
                        DL_Address[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Volume", "", temp, 255, fileName);
                        DL_Volume[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Equqlizer", "", temp, 255, fileName);
                        DL_Equqlizer[port] = Convert.ToInt32(temp.ToString());
                        GetPrivateProfileString(theTerminal, "Sql", "", temp, 255, fileName);
                        DL_Sql[port] = Convert.ToInt32(temp.ToString());

                        GetPrivateProfileString(theTerminal, "Connect", "", temp, 255, fileName);
                        int savedConnect = Convert.ToInt32(temp.ToString());

                        GetPrivateProfileString(theTerminal, "Bank", "", temp, 255, fileName);
                        Int32 savedBank = Convert.ToInt32(temp.ToString());
                        // A port is marked for download only if it was connected when saved, is
                        // connected now, and its saved and current banks are both zero or both
                        // non-zero. Example: a saved Bank=1 with a current Bank of 0 gives
                        // DL_FgDownLoad 0, and the port is skipped.
                        if (savedConnect > 0 && ff.FgConnect > 0)
                        {
                            if (savedBank > 0)
                            {
                                if (ff.Bank > 0)
                                {
                                    DL_FgDownLoad[port] = 1;
                                }
                                else
                                {
                                    DL_FgDownLoad[port] = 0;
                                }
                            }
                            else
                            {
                                if (ff.Bank == 0)
                                {
                                    DL_FgDownLoad[port] = 1;
                                }
                                else
                                {
                                    DL_FgDownLoad[port] = 0;
                                }
                            }
                        }
                        else
                        {
                            DL_FgDownLoad[port] = 0;
                        }
                    }
                    DownLoadSettingFm = new DownLoadSetting();
                    // The download cursor restarts at port 0 in the name phase before the dialog
                    // starts calling DownloadToCom.
                    PortCnt = 0;
                    ParCnt = 0;
                    DownLoadSettingFm.DownLoadFunc = new DownLoadSetting.DownLoad(DownloadToCom);
                    DownLoadSettingFm.ShowDialog();
                }
            }
        }
        //+-----------------------------------------------------------------------------
        //+-----------------------------------------------------------------------------
        public void SetGroupChannel(Int32 port, Int32 group, Int32 channel)
        {
            // Sends a group and channel change. The frequency is taken from FreqTbl for the
            // terminal's own bank, divided by FreqStep and split into three base-100 digits, the
            // reverse of the decode in DoWithRec. Example: 612500 / 25 = 24500 gives 2, 45 and 0.
            // FgScanOlde asks CommTimer_Tick for one color reset pass.
            byte[] TSDBuffer = new byte[10];
            TSDBuffer[0] = (byte)group;
            TSDBuffer[1] = (byte)channel;
            Int32 fre = FreqTbl[GetTheTerBank(port), group, channel] / FreqStep;
            TSDBuffer[2] = (byte)((fre / 10000) % 100);
            TSDBuffer[3] = (byte)((fre / 100) % 100);
            TSDBuffer[4] = (byte)(fre % 100);
            serialPort_SendPackage((byte)port, C_GC, (byte)Bank, TSDBuffer);
            FgScanOlde = true;
        }
        //+-----------------------------------------------------------------------------
        //+-----------------------------------------------------------------------------
        public Int32 PortCnt = 0;
        public Int32 ParCnt = 0;
        public Boolean DownloadToCom()
        {

            // Each call handles one port of the current phase, sending a packet only when
            // DL_FgDownLoad is set, and then advances the cursor. It returns false until the call
            // that finishes port 15 of the squelch phase, which resets the cursor and returns
            // true, so a full run takes 6 x 16 = 96 calls.
            Boolean done = true;

            byte[] TSDBuffer = new byte[10];

            switch (ParCnt)
            {
                case 0:
                    TSDBuffer[0] = (byte)DL_Name[PortCnt, 0];
                    TSDBuffer[1] = (byte)DL_Name[PortCnt, 1];
                    TSDBuffer[2] = (byte)DL_Name[PortCnt, 2];
                    TSDBuffer[3] = (byte)DL_Name[PortCnt, 3];
                    TSDBuffer[4] = (byte)DL_Name[PortCnt, 4];
                    TSDBuffer[5] = (byte)DL_Name[PortCnt, 5];
                    TSDBuffer[6] = (byte)DL_Name[PortCnt, 6];
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_NAME, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 1;
                    }
                    done = false;
                    break;
                case 1:
                    TSDBuffer[0] = (byte)DL_Group[PortCnt];
                    TSDBuffer[1] = (byte)DL_Channel[PortCnt];
                    // Same digit encoding as SetGroupChannel, using the frequency saved in the
                    // file instead of a table lookup.
                    Int32 fre = DL_Freq[PortCnt] / FreqStep;
                    TSDBuffer[2] = (byte)((fre / 10000) % 100);
                    TSDBuffer[3] = (byte)((fre / 100) % 100);
                    TSDBuffer[4] = (byte)(fre % 100);
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_GC, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 2;
                    }
                    done = false;
                    break;
                case 2:
                    // The address, volume, EQ and squelch phases each send only the low byte of
                    // the value, in byte 0.
                    TSDBuffer[0] = (byte)(DL_Address[PortCnt] & 0xFF);
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_CODE, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 3;
                    }
                    done = false;
                    break;
                case 3:
                    TSDBuffer[0] = (byte)(DL_Volume[PortCnt] & 0xFF);
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_VOL, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 4;
                    }
                    done = false;
                    break;
                case 4:
                    TSDBuffer[0] = (byte)(DL_Equqlizer[PortCnt] & 0xFF);
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_EQ, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 5;
                    }
                    done = false;
                    break;
                default:
                    TSDBuffer[0] = (byte)(DL_Sql[PortCnt] & 0xFF);
                    if (DL_FgDownLoad[PortCnt] > 0) serialPort_SendPackage((byte)PortCnt, C_SQL, (byte)Bank, TSDBuffer);
                    PortCnt++;
                    if (PortCnt > 15)
                    {
                        PortCnt = 0;
                        ParCnt = 0;
                    }
                    else
                    {
                        done = false;
                    }
                    break;
            }
            return done;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the process directly, the same way closing the form does.
            Environment.Exit(0);
        }

        /// <summary>
        /// Staged values from a .SET file, indexed by port 0 to 15 and read by DownloadToCom.
        /// DL_Name has room for 10 chars per port; the first 7 are filled and sent.
        /// </summary>
        public Int32[] DL_Group = new Int32[16];
        public Int32[] DL_Channel = new Int32[16];
        public Int32[] DL_Freq = new Int32[16];
        public Int32[] DL_Address = new Int32[16];
        public Int32[] DL_Volume = new Int32[16];
        public Int32[] DL_Equqlizer = new Int32[16];
        public Int32[] DL_Sql = new Int32[16];
        public Int32[] DL_FgDownLoad = new Int32[16];
        public Int32[] DL_Bank = new Int32[16];
        public char[,] DL_Name = new char[16, 10];

        private void saveSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes one [PortN] section for each of ports 1 to 16 in INI form, with the keys that
            // openSettingToolStripMenuItem_Click reads back. The frequency is saved in kHz, and a
            // space in the name is written as AA, which loading turns back into a space.
            saveFileDialog.Filter = "WIN42 setting(*.SET)|*.SET";
            DialogResult dr = saveFileDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName;
                fileName = saveFileDialog.FileName;
                string strTxt = "";
                MyTerminal l;
                for (int port = 0; port < 16; port++)
                {
                    l = (MyTerminal)arr_form_list[port];
                    strTxt += "[Port";
                    strTxt += (port+1).ToString();
                    strTxt += "]";
                    strTxt += "\r\n";
                    strTxt += "ColorIndex=";
                    strTxt += (l.SelectColor).ToString();
                    strTxt += "\r\n";
                    strTxt += "Connect=";
                    strTxt += (l.FgConnect).ToString();
                    strTxt += "\r\n";
                    strTxt += "Bank=";
                    strTxt += (l.Bank).ToString();
                    strTxt += "\r\n";
                    for (Int32 j = 0; j < 7; j++)
                    {
                        strTxt += "Name";
                        strTxt += (j + 1).ToString();
                        strTxt += "=";
                        if (l.TerminalName[j] == ' ')
                        {
                            strTxt += "AA";
                        }
                        else
                        {
                            strTxt += l.TerminalName[j];
                        }
                        strTxt += "\r\n";

                    }

                    strTxt += "Group=";
                    strTxt += (l.Group).ToString();
                    strTxt += "\r\n";
                    strTxt += "Channel=";
                    strTxt += (l.Channel).ToString();
                    strTxt += "\r\n";
                    strTxt += "Address=";
                    strTxt += (l.AddressCode).ToString();
                    strTxt += "\r\n";
                    strTxt += "Volume=";
                    strTxt += (l.Volume).ToString();
                    strTxt += "\r\n";
                    strTxt += "Equqlizer=";
                    strTxt += (l.Equqlizer).ToString();
                    strTxt += "\r\n";
                    strTxt += "Sql=";
                    strTxt += (l.SqlLev).ToString();
                    strTxt += "\r\n";
                    strTxt += "Freq=";
                    strTxt += (l.Frequency).ToString();
                    strTxt += "\r\n";
                }
                // FileMode.Create replaces any existing file, so the seek to the end skips nothing
                // and the text starts at byte 0.
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.Flush();
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.Write(strTxt);
                sw.Flush();
                sw.Close();
            }
        }
    }
}

/*
 * Searches the serial ports for one that delivers a valid 25-byte frame. Each port is opened at
 * 115200 baud and gets one 900 ms timer tick. Then a BW720InterFace form opens with the port
 * found, or with COM4 once every port has failed, or at once when there are no ports.
 * StartPort_DataReceived runs on the port's event thread and assembles frames in UartRxBuf_0. For
 * each complete frame it invokes DoWithRec on the UI thread to set GetRight, which
 * StartupTimer_Tick reads. Before each Close in this class, the UI thread sets PortClosing and
 * waits until SerialPortIsReceiving drops, so a running read finishes first.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;


namespace BW720
{
    public class StartupInterface : System.Windows.Forms.Form
    {
        #region 常量定义
        
        /// <summary>
        /// Counts both 0xFF delimiters, so a frame is 0xFF, 23 bytes, 0xFF; also used as the port's
        /// ReceivedBytesThreshold.
        /// </summary>
        public const int FrameSize = 25; //一帧数据的大小	

        #endregion



        #region 内部变量定义
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar SprogressBar;
        private System.Windows.Forms.Timer StartupTimer;
        /// <summary>
        /// Its DataReceived handler is attached in InitializeComponent and removed only in the
        /// fallback branch of StartupTimer_Tick.
        /// </summary>
        public System.IO.Ports.SerialPort StartPort;

        public delegate void myDelegate(); //接收到完整帧时调用的函数
        /// <summary>
        /// Set to DoWithRec in Load and run on the UI thread through Invoke once per complete
        /// frame.
        /// </summary>
        private myDelegate interfaceUpdateHandle = null;
        //----------------usb ----------------
        public List<byte> UartRxBuf_0 = new List<byte>(4096);
        public List<byte> UartRxBuf_1 = new List<byte>(4096);

        
        
        /// <summary>
        /// Set true by a complete frame, read by StartupTimer_Tick, cleared whenever OpenThePort
        /// opens a new port.
        /// </summary>
        private bool GetRight=false;
        /// <summary>
        /// Handshake with SerialPortIsReceiving: the UI thread sets PortClosing, then waits for the
        /// receive handler to leave before calling Close.
        /// </summary>
        private bool PortClosing = false;
        private bool SerialPortIsReceiving = false;

        private int _UartRxTotTmr;


        private int _UartRxIndex;
        private int _UartRxCnt;
        private bool _RecFlag;
        private int _CommPort;

        #endregion


        /// <summary>
        /// Read once when the form is built. portIndex indexes this list and moves forward one port
        /// per timer tick, from 0 up to Length.
        /// </summary>
        public String[] portList = System.IO.Ports.SerialPort.GetPortNames();
        public int portIndex = 0;
        public StartupInterface()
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupInterface));
            this.SprogressBar = new System.Windows.Forms.ProgressBar();
            this.StartupTimer = new System.Windows.Forms.Timer(this.components);
            this.StartPort = new System.IO.Ports.SerialPort(this.components);
            this.SuspendLayout();
            // 
            // SprogressBar
            // 
            this.SprogressBar.Location = new System.Drawing.Point(12, 90);
            this.SprogressBar.Name = "SprogressBar";
            this.SprogressBar.Size = new System.Drawing.Size(268, 18);
            this.SprogressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.SprogressBar.TabIndex = 3;
            // 
            // StartupTimer
            // 
            this.StartupTimer.Interval = 900;
            this.StartupTimer.Tick += new System.EventHandler(this.StartupTimer_Tick);
            // 
            // StartPort
            // 
            this.StartPort.ReceivedBytesThreshold = FrameSize;
            this.StartPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.StartPort_DataReceived);
            // 
            // StartupInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(292, 120);
            this.Controls.Add(this.SprogressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StartupInterface";
            this.Opacity = 0.7D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StartupInterface";
            this.Load += new System.EventHandler(this.StartupInterface_Load);
            this.ResumeLayout(false);
        }

        #region 串口读写的属性给于

        // 读串口接收超时定时器
        public int UartRxTotTmr
        {
            get { return _UartRxTotTmr; }
            set { _UartRxTotTmr = value; }
        }


        public int UartRxIndex
        {
            get { return _UartRxIndex; }
            set { _UartRxIndex = value; }
        }

        public int UartRxCnt
        {
            get { return _UartRxCnt; }
            set { _UartRxCnt = value; }
        }

        /// <summary>
        /// True while a frame is open across received chunks; it picks which branch of
        /// StartPort_DataReceived the next chunk goes through.
        /// </summary>
        public bool RecFlag
        {
            get { return _RecFlag; }
            set { _RecFlag = value; }
        }
        public int CommPort
        {
            get { return _CommPort; }
            set { _CommPort = value; }
        }

        #endregion
        /// <summary>
        /// Closes the current port once no receive call is running, resets frame state and opens
        /// vPortName. Open failures are swallowed, so a bad port just sends nothing and the next
        /// tick moves past it.
        /// </summary>
        public void OpenThePort(String vPortName)
        {
            if (StartPort.IsOpen)//如果打开则先关闭
            {
                PortClosing = true;
                Thread.MemoryBarrier();

                // DoEvents keeps the UI message queue running while waiting, which lets a pending
                // this.Invoke from the handler finish; a bare spin would leave both threads
                // waiting on each other.
                while (SerialPortIsReceiving)
                {
                    Application.DoEvents();
                }

                try
                {
                    StartPort.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                PortClosing = false;
            }
            else
            {
            }

            // Frame state must start empty on each port so that bytes from the previous port
            // cannot complete a frame here, nor a frame of it that the wait above let in count
            // as this port's answer.
            GetRight = false;
            RecFlag = false;
            UartRxIndex = 0;
            UartRxCnt = 0;
            UartRxTotTmr = 0;
            UartRxBuf_0.Clear();
            UartRxBuf_1.Clear();


            StartPort.WriteTimeout = 10000;
            StartPort.ReadTimeout = 10000;
            try
            {
                StartPort.PortName = vPortName;
                StartPort.BaudRate = 115200;
                StartPort.Open();
            }
            catch
            {
            }
        }

        public void DoWithRec()
        {
            GetRight = true;
        }
        private void StartupInterface_Load(object sender, System.EventArgs e)
        {
            interfaceUpdateHandle = new myDelegate(DoWithRec);

            // With no ports there is nothing to probe: the interface opens at once and the timer
            // is never started.
            if (portList.Length == 0)
            {
                BW720InterFace p = new BW720InterFace();
                StartupTimer.Stop();
                StartupTimer.Enabled = false;
                p.Show();
                // Hidden once Load is over: a Hide inside Load is undone when the form is shown.
                this.BeginInvoke(new MethodInvoker(this.Hide));
                return;
            }
            else
            {
                RecFlag = false;
                UartRxIndex = 0;
                UartRxCnt = 0;
                UartRxTotTmr = 0;
                UartRxBuf_0.Clear();
                UartRxBuf_1.Clear();


                StartPort.WriteTimeout = 10000;
                StartPort.ReadTimeout = 10000;
                // Opens the first port; a failure is ignored and only costs that port its tick.
                try
                {
                    StartPort.PortName = portList[portIndex];
                    StartPort.BaudRate = 115200;
                    StartPort.Open();
                }
                catch
                {
                } 
            }

            SprogressBar.Minimum = 0;
            SprogressBar.Maximum = 10;
            SprogressBar.MarqueeAnimationSpeed = 100;
            // The timer starts only here, so the first port gets a full 900 ms before the first
            // tick judges it.
            StartupTimer.Start();
            
        }

        /// <summary>
        /// One tick ends one port's window. Example with ports COM1 and COM3: Load opens COM1; a
        /// tick without a frame moves to COM3; a second such tick reaches the end of the list and
        /// falls back to COM4.
        /// </summary>
        private void StartupTimer_Tick(object sender, System.EventArgs e)
        {
            if (GetRight)
            {
                // The timer stops first so no further tick runs while DoEvents below pumps
                // messages.
                StartupTimer.Stop();
                StartupTimer.Enabled = false;
                PortClosing = true;
                Thread.MemoryBarrier();
                while (SerialPortIsReceiving)
                {
                    Application.DoEvents();
                }
                try
                {
                    StartPort.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                PortClosing = false;
                this.Hide();
                BW720InterFace p = new BW720InterFace();

                // The new form gets the port's name here and its number from the loop below.
                p.CommPortName = portList[portIndex];
                // Turns the name into a number only for COM1 to COM32, e.g. COM7 gives 7; any
                // other name leaves CommPort unset.
                for (int i = 1; i < 33; ++i)
                {
                    String s="COM";
                    s+=i.ToString();
                    if(s==portList[portIndex])
                    {
                        p.CommPort = i;
                        break;
                    }
                }
                p.Show(); 

            }
            else
            {

                portIndex++;
 
                if (portIndex < portList.Length)
                {
                    OpenThePort(portList[portIndex]);
                }
                else
                {
                    
                    PortClosing = true;
                    Thread.MemoryBarrier();
                    
                    // Unsubscribed first so no new handler call starts; the wait below then only
                    // covers one already running.
                    StartPort.DataReceived -= new SerialDataReceivedEventHandler(StartPort_DataReceived);


                    while (SerialPortIsReceiving)
                    {
                        Application.DoEvents();
                    }

                    try
                    {
                        StartPort.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    PortClosing = false;
                    this.Hide();
                    BW720InterFace p = new BW720InterFace();
                    // Fallback after every port failed; CommPort is not set here.
                    p.CommPortName = "COM4";
                    StartupTimer.Stop();
                    StartupTimer.Enabled = false;
                    p.Show(); 
                }

            }
        }

        /// <summary>
        /// Runs on the port's event thread. The finally clears SerialPortIsReceiving on every exit,
        /// including the early return.
        /// </summary>
        private void StartPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {       
            


            // Counts frames delivered in this call only, for the sleep below.
            int Invokecnt = 0;
            try
            {
                // Set before PortClosing is read, as the UI thread sets PortClosing before it reads
                // this flag: either this call returns below or the closing side waits for it.
                SerialPortIsReceiving = true;
                Thread.MemoryBarrier();
                // PortClosing is set on the UI thread before Close. Returning here keeps this read
                // off a port that is closing.
                if (PortClosing)
                {
                    return;
                }
                int _WaitIndex, _InFrame;
                // Only the bytes already buffered are read, so each call handles whatever arrived
                // since the last one.
                int n = StartPort.BytesToRead;
                if (n > 0)
                {
                    byte[] rxBuffer = new byte[n];
                    StartPort.Read(rxBuffer, 0, n);//接收数据
                    // With no frame open, bytes are scanned for a 0xFF start; with one open from
                    // an earlier chunk, they continue it.
                    if (!RecFlag)
                    {
                        // Each call starts this scan with a zero count, since no frame carried
                        // over.
                        UartRxCnt = 0;
                        _InFrame = 0;
                        _WaitIndex = 0;
                        while (_WaitIndex < n)
                        {
                            bool _Collected = false;
                            // Does one useful pass per byte: it adds the byte to the open frame
                            // and breaks, or past 25 bytes drops the frame and leaves with
                            // _Collected false so the same byte is tested as a new start below.
                            while (_InFrame > 0)
                            {
                                UartRxBuf_0.Add(rxBuffer[_WaitIndex]); //收到0xff后，再把数据收完整
                                UartRxCnt++;
                                if (UartRxCnt > StartupInterface.FrameSize)
                                {
                                    UartRxBuf_0.Clear();
                                    RecFlag = false;
                                    UartRxCnt = 0;
                                    _InFrame = 0;
                                }
                                else
                                {
                                    _Collected = true;
                                    break;
                                }
                            }
                            if (_Collected)
                            {
                                // A 0xFF ends the frame only when it makes the count exactly 25;
                                // earlier it starts a new frame, e.g. 0xFF, five bytes, 0xFF gives
                                // a count of 7 and that last 0xFF becomes byte 1.
                                if (rxBuffer[_WaitIndex] == 0xff)
                                {
                                    if (UartRxCnt == StartupInterface.FrameSize)
                                    {
                                        RecFlag = false;
                                        //-----
                                        UartRxCnt = 0;
                                        _InFrame = 0;
                                        // Invoke blocks this thread until DoWithRec has run on the
                                        // UI thread.
                                        this.Invoke(interfaceUpdateHandle);
                                        Invokecnt++;
                                        // After 50 frames in one call the thread sleeps 50 ms
                                        // before going on.
                                        if (Invokecnt > 49)
                                        {
                                            Invokecnt = 0;
                                            Thread.Sleep(50);
                                        }

                                        UartRxBuf_0.Clear();
                                    }
                                    else
                                    {
                                        RecFlag = true;
                                        //--
                                        UartRxBuf_0.Clear();
                                        UartRxCnt = 1;
                                        UartRxBuf_0.Add(rxBuffer[_WaitIndex]);
                                    }
                                }
                            }
                            else if (rxBuffer[_WaitIndex] == 0xff)
                            {
                                // Opens a frame on this 0xFF. _InFrame then makes the
                                // following bytes of this chunk be collected.
                                UartRxCnt = 0;//接收缓存计数清零
                                UartRxBuf_0.Add(rxBuffer[_WaitIndex]);
                                UartRxCnt++;
                                RecFlag = true; _InFrame = 1;
                            }
                            _WaitIndex++;
                        }
                    }
                    else
                    {
                        // Continues the frame left open by the last chunk, byte by byte, with the
                        // same closing rules as above.
                        _WaitIndex = 0;
                        for (; _WaitIndex < n; _WaitIndex++)
                        {
                            // After an overrun, bytes up to the next 0xFF are dropped.
                            if (!RecFlag && rxBuffer[_WaitIndex] != 0xff)
                            {
                                continue;
                            }
                            UartRxCnt++;
                            UartRxBuf_0.Add(rxBuffer[_WaitIndex]);
                            // The frame overran 25 bytes without a closing 0xFF. It is dropped and
                            // the search for a start byte begins again, with this byte tested
                            // first.
                            if (UartRxCnt > StartupInterface.FrameSize)
                            {
                                UartRxBuf_0.Clear();
                                RecFlag = false;
                                UartRxCnt = 0;
                                _WaitIndex--;
                            }
                            else
                            {
                                if (rxBuffer[_WaitIndex] == 0xff)
                                {
                                    // Same completion test as the first branch: 25 counted bytes
                                    // ending in 0xFF.
                                    if (UartRxCnt == StartupInterface.FrameSize)
                                    {
                                        RecFlag = false;
                                        UartRxCnt = 0;
                                        _InFrame = 0;
                                        this.Invoke(interfaceUpdateHandle);
                                        Invokecnt++;
                                        if (Invokecnt > 49)
                                        {
                                            Invokecnt = 0;
                                            Thread.Sleep(50);
                                        }

                                        UartRxBuf_0.Clear();
                                    }
                                    else
                                    {
                                        RecFlag = true;
                                        //--
                                        UartRxBuf_0.Clear();
                                        UartRxCnt = 1;
                                        UartRxBuf_0.Add(rxBuffer[_WaitIndex]);
                                    }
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
    }
}

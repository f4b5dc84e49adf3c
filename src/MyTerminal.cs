using System;
using System.Windows.Forms;

namespace BW720
{
    // SHELL: to be written (issue 5)
    public class MyTerminal : UserControl
    {
        public static MyTerminal MyTer = null;
        public delegate void SetOtherClear(int port);
        public SetOtherClear MySetOtherClear = null;
        public char[] TerminalName = new char[10];
        public int[, ,] FreqTbl = new int[2, 21, 100];
        public int[,] MaxChn = new int[2, 21];
        public int[] _MinFrequency = new int[2];
        public int[] _MaxFrequency = new int[2];
        public int FlashBank;
        public bool FgScanSet;
        public bool FgScanFlash;
        public int FgInTerminal;
        public int FgInTerminalColorPanel;
        public int AddressCode { get; set; }
        public int AFVar { get; set; }
        public int AFVarBK { get; set; }
        public int AFVarTmr { get; set; }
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
        public int Frequency { get; set; }
        public int Group { get; set; }
        public int Id { get; set; }
        public int Port { get; set; }
        public int SelectColor { get; set; }
        public int SendVol { get; set; }
        public int SqlLev { get; set; }
        public int Stauts { get; set; }
        public int Volume { get; set; }
        public void IDpanelDraw() { }
        public void NamepanelDraw() { }
        public void GCpanelDraw() { }
        public void FrequencypanelDraw() { }
        public void VolumepanelDraw() { }
        public void BattDraw(int lev) { }
        public void RFValpanelDraw(int alev, int blev, int bank) { }
        public void AFValpanelDraw(int lev) { }
        public void SqlpanelDraw(int lev) { }
        public void DrawMutePanel(int lev) { }
        public void DrawEQpanel(int lev) { }
        public void TerminalColorPanel_Update(bool flash) { }
        public void SetColor(int index) { }
        public void AllBackColorClear() { }
    }
}

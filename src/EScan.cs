using System;
using System.Windows.Forms;

namespace BW720
{
    // SHELL: to be written (issue 6)
    public class EScan : Form
    {
        public int[] _MinFrequency = new int[2];
        public int[] _MaxFrequency = new int[2];
        public void FreqAdd(int freq, int lev, int n) { }
    }
}

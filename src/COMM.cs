using System;
using System.Windows.Forms;

namespace BW720
{
    // SHELL: to be written (issue 7)
    public class COMM : Form
    {
        public int SIndex;
        public int Index;
    }
}

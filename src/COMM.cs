/*
 * Lets the user pick one serial port from a fixed list and hands the choice back through Index
 * after the form closes. The caller sets SIndex before showing the form. Load fills the list and
 * selects that entry. OK turns the selection into Index, and Cancel sets Index to 0; both then
 * close the form.
 */
using System;
using System.Windows.Forms;

namespace BW720
{
    /// <summary>
    /// Port dialog of Tools > Communication...: a list of COM1 .. COM32. SIndex is the
    /// zero-based list index selected when the dialog opens. After it closes, Index is the chosen
    /// port number (list index + 1, so n means COMn), or 0 when nothing was chosen.
    /// </summary>
    public class COMM : Form
    {
        private int _SIndex = 0;
        public int SIndex
        {
            get { return _SIndex; }
            set { _SIndex = value; }
        }

        private int _Index = 0;
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public COMM()
        {
            InitializeComponent();
        }

        private void COMM_Load(object sender, EventArgs e)
        {
            // Index is cleared on every load, so closing with the title-bar close box, which runs
            // neither button handler, also reports 0.
            Index = 0;
            // The names match those StartupInterface maps to CommPort 1 to 32.
            for (int i = 1; i <= 32; i++)
            {
                this.PortlistBox.Items.Add("COM" + i.ToString());
            }
            // The ListBox setter accepts only -1 to 31 here; any other SIndex throws
            // ArgumentOutOfRangeException while the form loads.
            this.PortlistBox.SelectedIndex = SIndex;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no selection SelectedIndex is -1, which leaves Index at 0.
            Index = this.PortlistBox.SelectedIndex + 1;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape also ends up here, because the form's CancelButton is this button.
            Index = 0;
            Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ListBox PortlistBox;
        private Button buttonOK;
        private Button buttonCancel;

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
            this.PortlistBox = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "COM Port:";
            // 
            // PortlistBox
            // 
            this.PortlistBox.FormattingEnabled = true;
            this.PortlistBox.Location = new System.Drawing.Point(14, 28);
            this.PortlistBox.Name = "PortlistBox";
            this.PortlistBox.Size = new System.Drawing.Size(150, 160);
            this.PortlistBox.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(14, 198);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(94, 198);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // COMM
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(178, 233);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PortlistBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "COMM";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Communication";
            this.Load += new System.EventHandler(this.COMM_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

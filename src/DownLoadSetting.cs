/*
 * Shows a small fixed window with a marquee bar and calls the caller's DownLoadFunc on every timer
 * tick, closing itself once that returns true. The timer's Interval is never set, so it ticks at
 * the WinForms default of 100 ms.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BW720
{
    public class DownLoadSetting : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar SprogressBar;

        private System.Windows.Forms.Timer timer;

        public delegate bool DownLoad();

        /// <summary>
        /// While null, ticks only move the bar and the form never closes itself.
        /// </summary>
        public DownLoad DownLoadFunc = null;

        public DownLoadSetting()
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
            this.SprogressBar = new System.Windows.Forms.ProgressBar();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // SprogressBar
            // 
            this.SprogressBar.Location = new System.Drawing.Point(12, 38);
            this.SprogressBar.Name = "SprogressBar";
            this.SprogressBar.Size = new System.Drawing.Size(332, 18);
            this.SprogressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.SprogressBar.TabIndex = 4;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // DownLoadSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 64);
            this.ControlBox = false;
            this.Controls.Add(this.SprogressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownLoadSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DownLoad Setting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownLoadSetting_FormClosing);
            this.Load += new System.EventHandler(this.DownLoadSetting_Load);
            this.ResumeLayout(false);
        }

        #region Event handle

        private void timer_Tick(object sender, System.EventArgs e)
        {

            int tempval = SprogressBar.Value;

            tempval++;
            // Value clamps at Maximum: after 100 ticks it stays at 100.
            if (tempval > SprogressBar.Maximum)
            {
                SprogressBar.Value = SprogressBar.Maximum;
            }
            else
            {
                SprogressBar.Value = tempval;
            }

            if (DownLoadFunc!=null)
            {
                if (DownLoadFunc())
                {
                    // Stopped before Close so no later tick calls the delegate again.
                    timer.Enabled = false;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Close event handle
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">FormClosingEventArgs e</param>
        private void DownLoadSetting_FormClosing(object sender,FormClosingEventArgs e)
        {
            // Runs on every close, so DownLoadSettingFm on BW720InterFace.MyBW720 is cleared
            // however the form ends.
            BW720InterFace.MyBW720.DownLoadSettingFm = null;
        }

        private void DownLoadSetting_Load(object sender, System.EventArgs e)
        {

            SprogressBar.Minimum = 0;
            SprogressBar.Maximum = 100;
            timer.Enabled = false;
            timer.Start();
        }
        #endregion
    }
}

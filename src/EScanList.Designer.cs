namespace BW720
{
    partial class EScanList
    {
        private System.ComponentModel.IContainer components = null;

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
            this.button1 = new System.Windows.Forms.Button();
            this.RfdataGridView = new System.Windows.Forms.DataGridView();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.RfdataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(697, 518);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Save";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // RfdataGridView
            // 
            this.RfdataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RfdataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.RfdataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RfdataGridView.Location = new System.Drawing.Point(12, 12);
            this.RfdataGridView.Name = "RfdataGridView";
            this.RfdataGridView.RowTemplate.Height = 23;
            this.RfdataGridView.Size = new System.Drawing.Size(760, 488);
            this.RfdataGridView.TabIndex = 2;
            this.RfdataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.RfdataGridView_CellMouseDoubleClick);
            this.RfdataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.RfdataGridView_RowPostPaint);
            // 
            // EScanList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.RfdataGridView);
            this.Controls.Add(this.button1);
            this.Name = "EScanList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EScanList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EScanList_FormClosing);
            this.Load += new System.EventHandler(this.EScanList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RfdataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView RfdataGridView;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}

namespace BW720
{
    partial class GroupChannelFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.tabPage21 = new System.Windows.Forms.TabPage();
            this.G21dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage20 = new System.Windows.Forms.TabPage();
            this.G20dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage19 = new System.Windows.Forms.TabPage();
            this.G19dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.G18dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.G17dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.G16dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.G15dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.G14dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.G13dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.G12dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.G11dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.G10dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.G9dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.G8dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.G7dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.G6dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.G5dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.G4dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.G3dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.G2dataGridView = new System.Windows.Forms.DataGridView();
            this.GrouptabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.G1dataGridView = new System.Windows.Forms.DataGridView();
            this.tabPage21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G21dataGridView)).BeginInit();
            this.tabPage20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G20dataGridView)).BeginInit();
            this.tabPage19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G19dataGridView)).BeginInit();
            this.tabPage18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G18dataGridView)).BeginInit();
            this.tabPage17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G17dataGridView)).BeginInit();
            this.tabPage16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G16dataGridView)).BeginInit();
            this.tabPage15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G15dataGridView)).BeginInit();
            this.tabPage14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G14dataGridView)).BeginInit();
            this.tabPage13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G13dataGridView)).BeginInit();
            this.tabPage12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G12dataGridView)).BeginInit();
            this.tabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G11dataGridView)).BeginInit();
            this.tabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G10dataGridView)).BeginInit();
            this.tabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G9dataGridView)).BeginInit();
            this.tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G8dataGridView)).BeginInit();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G7dataGridView)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G6dataGridView)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G5dataGridView)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G4dataGridView)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G3dataGridView)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G2dataGridView)).BeginInit();
            this.GrouptabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.G1dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(163, 358);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 29);
            this.button1.TabIndex = 3;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabPage21
            // 
            this.tabPage21.BackColor = System.Drawing.Color.Gray;
            this.tabPage21.Controls.Add(this.G21dataGridView);
            this.tabPage21.Location = new System.Drawing.Point(4, 19);
            this.tabPage21.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage21.Name = "tabPage21";
            this.tabPage21.Size = new System.Drawing.Size(238, 319);
            this.tabPage21.TabIndex = 20;
            this.tabPage21.Text = "Group User";
            this.tabPage21.UseVisualStyleBackColor = true;
            // 
            // G21dataGridView
            // 
            this.G21dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G21dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G21dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G21dataGridView.Name = "G21dataGridView";
            this.G21dataGridView.RowTemplate.Height = 23;
            this.G21dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G21dataGridView.TabIndex = 0;
            this.G21dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G21dataGridView_CellMouseClick);
            // 
            // tabPage20
            // 
            this.tabPage20.BackColor = System.Drawing.Color.Gray;
            this.tabPage20.Controls.Add(this.G20dataGridView);
            this.tabPage20.Location = new System.Drawing.Point(4, 19);
            this.tabPage20.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage20.Name = "tabPage20";
            this.tabPage20.Size = new System.Drawing.Size(238, 319);
            this.tabPage20.TabIndex = 19;
            this.tabPage20.Text = "Group20";
            this.tabPage20.UseVisualStyleBackColor = true;
            // 
            // G20dataGridView
            // 
            this.G20dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G20dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G20dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G20dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G20dataGridView.Name = "G20dataGridView";
            this.G20dataGridView.RowTemplate.Height = 23;
            this.G20dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G20dataGridView.TabIndex = 0;
            this.G20dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G20dataGridView_CellMouseClick);
            // 
            // tabPage19
            // 
            this.tabPage19.BackColor = System.Drawing.Color.Gray;
            this.tabPage19.Controls.Add(this.G19dataGridView);
            this.tabPage19.Location = new System.Drawing.Point(4, 19);
            this.tabPage19.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.Size = new System.Drawing.Size(238, 319);
            this.tabPage19.TabIndex = 18;
            this.tabPage19.Text = "Group19";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // G19dataGridView
            // 
            this.G19dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G19dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G19dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G19dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G19dataGridView.Name = "G19dataGridView";
            this.G19dataGridView.RowTemplate.Height = 23;
            this.G19dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G19dataGridView.TabIndex = 0;
            this.G19dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G19dataGridView_CellMouseClick);
            // 
            // tabPage18
            // 
            this.tabPage18.BackColor = System.Drawing.Color.Gray;
            this.tabPage18.Controls.Add(this.G18dataGridView);
            this.tabPage18.Location = new System.Drawing.Point(4, 19);
            this.tabPage18.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.Size = new System.Drawing.Size(238, 319);
            this.tabPage18.TabIndex = 17;
            this.tabPage18.Text = "Group18";
            this.tabPage18.UseVisualStyleBackColor = true;
            // 
            // G18dataGridView
            // 
            this.G18dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G18dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G18dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G18dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G18dataGridView.Name = "G18dataGridView";
            this.G18dataGridView.RowTemplate.Height = 23;
            this.G18dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G18dataGridView.TabIndex = 0;
            this.G18dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G18dataGridView_CellMouseClick);
            // 
            // tabPage17
            // 
            this.tabPage17.BackColor = System.Drawing.Color.Gray;
            this.tabPage17.Controls.Add(this.G17dataGridView);
            this.tabPage17.Location = new System.Drawing.Point(4, 19);
            this.tabPage17.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.Size = new System.Drawing.Size(238, 319);
            this.tabPage17.TabIndex = 16;
            this.tabPage17.Text = "Group17";
            this.tabPage17.UseVisualStyleBackColor = true;
            // 
            // G17dataGridView
            // 
            this.G17dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G17dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G17dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G17dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G17dataGridView.Name = "G17dataGridView";
            this.G17dataGridView.RowTemplate.Height = 23;
            this.G17dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G17dataGridView.TabIndex = 0;
            this.G17dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G17dataGridView_CellMouseClick);
            // 
            // tabPage16
            // 
            this.tabPage16.BackColor = System.Drawing.Color.Gray;
            this.tabPage16.Controls.Add(this.G16dataGridView);
            this.tabPage16.Location = new System.Drawing.Point(4, 19);
            this.tabPage16.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.Size = new System.Drawing.Size(238, 319);
            this.tabPage16.TabIndex = 15;
            this.tabPage16.Text = "Group16";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // G16dataGridView
            // 
            this.G16dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G16dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G16dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G16dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G16dataGridView.Name = "G16dataGridView";
            this.G16dataGridView.RowTemplate.Height = 23;
            this.G16dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G16dataGridView.TabIndex = 0;
            this.G16dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G16dataGridView_CellMouseClick);
            // 
            // tabPage15
            // 
            this.tabPage15.BackColor = System.Drawing.Color.Gray;
            this.tabPage15.Controls.Add(this.G15dataGridView);
            this.tabPage15.Location = new System.Drawing.Point(4, 19);
            this.tabPage15.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Size = new System.Drawing.Size(238, 319);
            this.tabPage15.TabIndex = 14;
            this.tabPage15.Text = "Group15";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // G15dataGridView
            // 
            this.G15dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G15dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G15dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G15dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G15dataGridView.Name = "G15dataGridView";
            this.G15dataGridView.RowTemplate.Height = 23;
            this.G15dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G15dataGridView.TabIndex = 0;
            this.G15dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G15dataGridView_CellMouseClick);
            // 
            // tabPage14
            // 
            this.tabPage14.BackColor = System.Drawing.Color.Gray;
            this.tabPage14.Controls.Add(this.G14dataGridView);
            this.tabPage14.Location = new System.Drawing.Point(4, 19);
            this.tabPage14.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size(238, 319);
            this.tabPage14.TabIndex = 13;
            this.tabPage14.Text = "Group14";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // G14dataGridView
            // 
            this.G14dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G14dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G14dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G14dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G14dataGridView.Name = "G14dataGridView";
            this.G14dataGridView.RowTemplate.Height = 23;
            this.G14dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G14dataGridView.TabIndex = 0;
            this.G14dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G14dataGridView_CellMouseClick);
            // 
            // tabPage13
            // 
            this.tabPage13.BackColor = System.Drawing.Color.Gray;
            this.tabPage13.Controls.Add(this.G13dataGridView);
            this.tabPage13.Location = new System.Drawing.Point(4, 19);
            this.tabPage13.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(238, 319);
            this.tabPage13.TabIndex = 12;
            this.tabPage13.Text = "Group13";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // G13dataGridView
            // 
            this.G13dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G13dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G13dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G13dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G13dataGridView.Name = "G13dataGridView";
            this.G13dataGridView.RowTemplate.Height = 23;
            this.G13dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G13dataGridView.TabIndex = 0;
            this.G13dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G13dataGridView_CellMouseClick);
            // 
            // tabPage12
            // 
            this.tabPage12.BackColor = System.Drawing.Color.Gray;
            this.tabPage12.Controls.Add(this.G12dataGridView);
            this.tabPage12.Location = new System.Drawing.Point(4, 19);
            this.tabPage12.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(238, 319);
            this.tabPage12.TabIndex = 11;
            this.tabPage12.Text = "Group12";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // G12dataGridView
            // 
            this.G12dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G12dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G12dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G12dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G12dataGridView.Name = "G12dataGridView";
            this.G12dataGridView.RowTemplate.Height = 23;
            this.G12dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G12dataGridView.TabIndex = 0;
            this.G12dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G12dataGridView_CellMouseClick);
            // 
            // tabPage11
            // 
            this.tabPage11.BackColor = System.Drawing.Color.Gray;
            this.tabPage11.Controls.Add(this.G11dataGridView);
            this.tabPage11.Location = new System.Drawing.Point(4, 19);
            this.tabPage11.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(238, 319);
            this.tabPage11.TabIndex = 10;
            this.tabPage11.Text = "Group11";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // G11dataGridView
            // 
            this.G11dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G11dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G11dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G11dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G11dataGridView.Name = "G11dataGridView";
            this.G11dataGridView.RowTemplate.Height = 23;
            this.G11dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G11dataGridView.TabIndex = 0;
            this.G11dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G11dataGridView_CellMouseClick);
            // 
            // tabPage10
            // 
            this.tabPage10.BackColor = System.Drawing.Color.Gray;
            this.tabPage10.Controls.Add(this.G10dataGridView);
            this.tabPage10.Location = new System.Drawing.Point(4, 19);
            this.tabPage10.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(238, 319);
            this.tabPage10.TabIndex = 9;
            this.tabPage10.Text = "Group10";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // G10dataGridView
            // 
            this.G10dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G10dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G10dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G10dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G10dataGridView.Name = "G10dataGridView";
            this.G10dataGridView.RowTemplate.Height = 23;
            this.G10dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G10dataGridView.TabIndex = 0;
            this.G10dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G10dataGridView_CellMouseClick);
            // 
            // tabPage9
            // 
            this.tabPage9.BackColor = System.Drawing.Color.Gray;
            this.tabPage9.Controls.Add(this.G9dataGridView);
            this.tabPage9.Location = new System.Drawing.Point(4, 19);
            this.tabPage9.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Size = new System.Drawing.Size(238, 319);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "Group9";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // G9dataGridView
            // 
            this.G9dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G9dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G9dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G9dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G9dataGridView.Name = "G9dataGridView";
            this.G9dataGridView.RowTemplate.Height = 23;
            this.G9dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G9dataGridView.TabIndex = 0;
            this.G9dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G9dataGridView_CellMouseClick);
            // 
            // tabPage8
            // 
            this.tabPage8.BackColor = System.Drawing.Color.Gray;
            this.tabPage8.Controls.Add(this.G8dataGridView);
            this.tabPage8.Location = new System.Drawing.Point(4, 19);
            this.tabPage8.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(238, 319);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Group8";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // G8dataGridView
            // 
            this.G8dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G8dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G8dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G8dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G8dataGridView.Name = "G8dataGridView";
            this.G8dataGridView.RowTemplate.Height = 23;
            this.G8dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G8dataGridView.TabIndex = 0;
            this.G8dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G8dataGridView_CellMouseClick);
            // 
            // tabPage7
            // 
            this.tabPage7.BackColor = System.Drawing.Color.Gray;
            this.tabPage7.Controls.Add(this.G7dataGridView);
            this.tabPage7.Location = new System.Drawing.Point(4, 19);
            this.tabPage7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(238, 319);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Group7";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // G7dataGridView
            // 
            this.G7dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G7dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G7dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G7dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G7dataGridView.Name = "G7dataGridView";
            this.G7dataGridView.RowTemplate.Height = 23;
            this.G7dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G7dataGridView.TabIndex = 0;
            this.G7dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G7dataGridView_CellMouseClick);
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.Color.Gray;
            this.tabPage6.Controls.Add(this.G6dataGridView);
            this.tabPage6.Location = new System.Drawing.Point(4, 19);
            this.tabPage6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(238, 319);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Group6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // G6dataGridView
            // 
            this.G6dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G6dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G6dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G6dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G6dataGridView.Name = "G6dataGridView";
            this.G6dataGridView.RowTemplate.Height = 23;
            this.G6dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G6dataGridView.TabIndex = 0;
            this.G6dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G6dataGridView_CellMouseClick);
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.Gray;
            this.tabPage5.Controls.Add(this.G5dataGridView);
            this.tabPage5.Location = new System.Drawing.Point(4, 19);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(238, 319);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Group5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // G5dataGridView
            // 
            this.G5dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G5dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G5dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G5dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G5dataGridView.Name = "G5dataGridView";
            this.G5dataGridView.RowTemplate.Height = 23;
            this.G5dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G5dataGridView.TabIndex = 0;
            this.G5dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G5dataGridView_CellMouseClick);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.Gray;
            this.tabPage4.Controls.Add(this.G4dataGridView);
            this.tabPage4.Location = new System.Drawing.Point(4, 19);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(238, 319);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Group4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // G4dataGridView
            // 
            this.G4dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G4dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G4dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G4dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G4dataGridView.Name = "G4dataGridView";
            this.G4dataGridView.RowTemplate.Height = 23;
            this.G4dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G4dataGridView.TabIndex = 0;
            this.G4dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G4dataGridView_CellMouseClick);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.Gray;
            this.tabPage3.Controls.Add(this.G3dataGridView);
            this.tabPage3.Location = new System.Drawing.Point(4, 19);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(238, 319);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Group3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // G3dataGridView
            // 
            this.G3dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G3dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G3dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G3dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G3dataGridView.Name = "G3dataGridView";
            this.G3dataGridView.RowTemplate.Height = 23;
            this.G3dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G3dataGridView.TabIndex = 0;
            this.G3dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G3dataGridView_CellMouseClick);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Gray;
            this.tabPage2.Controls.Add(this.G2dataGridView);
            this.tabPage2.Location = new System.Drawing.Point(4, 19);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Size = new System.Drawing.Size(238, 319);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Group2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // G2dataGridView
            // 
            this.G2dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G2dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G2dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G2dataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.G2dataGridView.Name = "G2dataGridView";
            this.G2dataGridView.RowTemplate.Height = 23;
            this.G2dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G2dataGridView.TabIndex = 0;
            this.G2dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G2dataGridView_CellMouseClick);
            // 
            // GrouptabControl
            // 
            this.GrouptabControl.Controls.Add(this.tabPage1);
            this.GrouptabControl.Controls.Add(this.tabPage2);
            this.GrouptabControl.Controls.Add(this.tabPage3);
            this.GrouptabControl.Controls.Add(this.tabPage4);
            this.GrouptabControl.Controls.Add(this.tabPage5);
            this.GrouptabControl.Controls.Add(this.tabPage6);
            this.GrouptabControl.Controls.Add(this.tabPage7);
            this.GrouptabControl.Controls.Add(this.tabPage8);
            this.GrouptabControl.Controls.Add(this.tabPage9);
            this.GrouptabControl.Controls.Add(this.tabPage10);
            this.GrouptabControl.Controls.Add(this.tabPage11);
            this.GrouptabControl.Controls.Add(this.tabPage12);
            this.GrouptabControl.Controls.Add(this.tabPage13);
            this.GrouptabControl.Controls.Add(this.tabPage14);
            this.GrouptabControl.Controls.Add(this.tabPage15);
            this.GrouptabControl.Controls.Add(this.tabPage16);
            this.GrouptabControl.Controls.Add(this.tabPage17);
            this.GrouptabControl.Controls.Add(this.tabPage18);
            this.GrouptabControl.Controls.Add(this.tabPage19);
            this.GrouptabControl.Controls.Add(this.tabPage20);
            this.GrouptabControl.Controls.Add(this.tabPage21);
            this.GrouptabControl.ItemSize = new System.Drawing.Size(30, 15);
            this.GrouptabControl.Location = new System.Drawing.Point(10, 10);
            this.GrouptabControl.Margin = new System.Windows.Forms.Padding(0);
            this.GrouptabControl.Name = "GrouptabControl";
            this.GrouptabControl.SelectedIndex = 0;
            this.GrouptabControl.Size = new System.Drawing.Size(246, 342);
            this.GrouptabControl.TabIndex = 2;
            this.GrouptabControl.SelectedIndexChanged += new System.EventHandler(this.GrouptabControl_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Gray;
            this.tabPage1.Controls.Add(this.G1dataGridView);
            this.tabPage1.Location = new System.Drawing.Point(4, 19);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(238, 319);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Group1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // G1dataGridView
            // 
            this.G1dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G1dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.G1dataGridView.Location = new System.Drawing.Point(0, 0);
            this.G1dataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.G1dataGridView.Name = "G1dataGridView";
            this.G1dataGridView.RowTemplate.Height = 23;
            this.G1dataGridView.Size = new System.Drawing.Size(236, 312);
            this.G1dataGridView.TabIndex = 0;
            this.G1dataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G1dataGridView_CellMouseClick);
            // 
            // GroupChannelFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 395);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.GrouptabControl);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupChannelFm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "GroupChannelFm";
            this.Load += new System.EventHandler(this.GroupChannelFm_Load);
            this.tabPage21.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G21dataGridView)).EndInit();
            this.tabPage20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G20dataGridView)).EndInit();
            this.tabPage19.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G19dataGridView)).EndInit();
            this.tabPage18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G18dataGridView)).EndInit();
            this.tabPage17.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G17dataGridView)).EndInit();
            this.tabPage16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G16dataGridView)).EndInit();
            this.tabPage15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G15dataGridView)).EndInit();
            this.tabPage14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G14dataGridView)).EndInit();
            this.tabPage13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G13dataGridView)).EndInit();
            this.tabPage12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G12dataGridView)).EndInit();
            this.tabPage11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G11dataGridView)).EndInit();
            this.tabPage10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G10dataGridView)).EndInit();
            this.tabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G9dataGridView)).EndInit();
            this.tabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G8dataGridView)).EndInit();
            this.tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G7dataGridView)).EndInit();
            this.tabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G6dataGridView)).EndInit();
            this.tabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G5dataGridView)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G4dataGridView)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G3dataGridView)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G2dataGridView)).EndInit();
            this.GrouptabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.G1dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabPage tabPage21;
        private System.Windows.Forms.DataGridView G21dataGridView;
        private System.Windows.Forms.TabPage tabPage20;
        private System.Windows.Forms.DataGridView G20dataGridView;
        private System.Windows.Forms.TabPage tabPage19;
        private System.Windows.Forms.DataGridView G19dataGridView;
        private System.Windows.Forms.TabPage tabPage18;
        private System.Windows.Forms.DataGridView G18dataGridView;
        private System.Windows.Forms.TabPage tabPage17;
        private System.Windows.Forms.DataGridView G17dataGridView;
        private System.Windows.Forms.TabPage tabPage16;
        private System.Windows.Forms.DataGridView G16dataGridView;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.DataGridView G15dataGridView;
        private System.Windows.Forms.TabPage tabPage14;
        private System.Windows.Forms.DataGridView G14dataGridView;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.DataGridView G13dataGridView;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.DataGridView G12dataGridView;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.DataGridView G11dataGridView;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.DataGridView G10dataGridView;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.DataGridView G9dataGridView;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.DataGridView G8dataGridView;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.DataGridView G7dataGridView;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.DataGridView G6dataGridView;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.DataGridView G5dataGridView;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.DataGridView G4dataGridView;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView G3dataGridView;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView G2dataGridView;
        private System.Windows.Forms.TabControl GrouptabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView G1dataGridView;
    }
}

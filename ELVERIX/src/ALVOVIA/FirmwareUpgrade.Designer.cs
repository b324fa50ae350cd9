namespace ELVERIX.ALVOVIA {
    partial class FirmwareUpgrade {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvImageData = new System.Windows.Forms.DataGridView();
            this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Transferred = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtimage_block_size = new System.Windows.Forms.TextBox();
            this.lbImageBlockSize = new System.Windows.Forms.Label();
            this.txtImageIdentifier = new System.Windows.Forms.TextBox();
            this.lbImageIdentifer = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lbPath = new System.Windows.Forms.Label();
            this.tbSize = new System.Windows.Forms.TextBox();
            this.lbSize = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dtActiveTime = new System.Windows.Forms.DateTimePicker();
            this.rbActiveTouNow = new System.Windows.Forms.RadioButton();
            this.rbActiveTouTime = new System.Windows.Forms.RadioButton();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvImageData);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(749, 425);
            this.panel1.TabIndex = 3;
            // 
            // dgvImageData
            // 
            this.dgvImageData.AllowUserToAddRows = false;
            this.dgvImageData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgvImageData.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvImageData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.No,
            this.Transferred,
            this.Address});
            this.dgvImageData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvImageData.Location = new System.Drawing.Point(0, 170);
            this.dgvImageData.Name = "dgvImageData";
            this.dgvImageData.ReadOnly = true;
            this.dgvImageData.RowTemplate.Height = 23;
            this.dgvImageData.Size = new System.Drawing.Size(749, 237);
            this.dgvImageData.TabIndex = 81;
            this.dgvImageData.Visible = false;
            // 
            // No
            // 
            this.No.HeaderText = "No.";
            this.No.Name = "No";
            this.No.ReadOnly = true;
            this.No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.No.Width = 31;
            // 
            // Transferred
            // 
            this.Transferred.HeaderText = "Transferred";
            this.Transferred.Name = "Transferred";
            this.Transferred.ReadOnly = true;
            this.Transferred.Visible = false;
            this.Transferred.Width = 77;
            // 
            // Address
            // 
            this.Address.HeaderText = "  Address  ";
            this.Address.Name = "Address";
            this.Address.ReadOnly = true;
            this.Address.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Address.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Address.Width = 69;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar1.Location = new System.Drawing.Point(0, 407);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(749, 18);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 77;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.txtimage_block_size);
            this.panel3.Controls.Add(this.lbImageBlockSize);
            this.panel3.Controls.Add(this.txtImageIdentifier);
            this.panel3.Controls.Add(this.lbImageIdentifer);
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.lbPath);
            this.panel3.Controls.Add(this.tbSize);
            this.panel3.Controls.Add(this.lbSize);
            this.panel3.Controls.Add(this.tbPath);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(749, 121);
            this.panel3.TabIndex = 1;
            // 
            // txtimage_block_size
            // 
            this.txtimage_block_size.BackColor = System.Drawing.Color.AliceBlue;
            this.txtimage_block_size.Location = new System.Drawing.Point(132, 83);
            this.txtimage_block_size.Name = "txtimage_block_size";
            this.txtimage_block_size.ReadOnly = true;
            this.txtimage_block_size.Size = new System.Drawing.Size(88, 22);
            this.txtimage_block_size.TabIndex = 91;
            // 
            // lbImageBlockSize
            // 
            this.lbImageBlockSize.AutoSize = true;
            this.lbImageBlockSize.Location = new System.Drawing.Point(11, 86);
            this.lbImageBlockSize.Name = "lbImageBlockSize";
            this.lbImageBlockSize.Size = new System.Drawing.Size(104, 14);
            this.lbImageBlockSize.TabIndex = 90;
            this.lbImageBlockSize.Text = "image_block_size";
            // 
            // txtImageIdentifier
            // 
            this.txtImageIdentifier.BackColor = System.Drawing.Color.White;
            this.txtImageIdentifier.Location = new System.Drawing.Point(132, 36);
            this.txtImageIdentifier.MaxLength = 500;
            this.txtImageIdentifier.Multiline = true;
            this.txtImageIdentifier.Name = "txtImageIdentifier";
            this.txtImageIdentifier.Size = new System.Drawing.Size(458, 41);
            this.txtImageIdentifier.TabIndex = 89;
            this.txtImageIdentifier.Text = "020311010920HMS16X26002G3P0000998001907101200910A594BC80E7BF197165F691D373968B32";
            // 
            // lbImageIdentifer
            // 
            this.lbImageIdentifer.AutoSize = true;
            this.lbImageIdentifer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbImageIdentifer.Location = new System.Drawing.Point(8, 39);
            this.lbImageIdentifer.Name = "lbImageIdentifer";
            this.lbImageIdentifer.Size = new System.Drawing.Size(93, 14);
            this.lbImageIdentifer.TabIndex = 88;
            this.lbImageIdentifer.Text = "Image Identifier";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(609, 6);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(65, 28);
            this.btnOpen.TabIndex = 87;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPath.Location = new System.Drawing.Point(8, 12);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(71, 14);
            this.lbPath.TabIndex = 82;
            this.lbPath.Text = "Image Path:";
            // 
            // tbSize
            // 
            this.tbSize.BackColor = System.Drawing.Color.AliceBlue;
            this.tbSize.Location = new System.Drawing.Point(502, 9);
            this.tbSize.Name = "tbSize";
            this.tbSize.Size = new System.Drawing.Size(88, 22);
            this.tbSize.TabIndex = 84;
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSize.Location = new System.Drawing.Point(377, 13);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(97, 14);
            this.lbSize.TabIndex = 80;
            this.lbSize.Text = "Image Size(HEX):";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = System.Drawing.Color.AliceBlue;
            this.tbPath.Location = new System.Drawing.Point(132, 9);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(239, 22);
            this.tbPath.TabIndex = 83;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.dtActiveTime);
            this.panel2.Controls.Add(this.rbActiveTouNow);
            this.panel2.Controls.Add(this.rbActiveTouTime);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(749, 49);
            this.panel2.TabIndex = 0;
            // 
            // dtActiveTime
            // 
            this.dtActiveTime.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            this.dtActiveTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtActiveTime.Location = new System.Drawing.Point(446, 13);
            this.dtActiveTime.Name = "dtActiveTime";
            this.dtActiveTime.Size = new System.Drawing.Size(165, 22);
            this.dtActiveTime.TabIndex = 92;
            this.dtActiveTime.Value = new System.DateTime(2018, 7, 12, 0, 0, 0, 0);
            // 
            // rbActiveTouNow
            // 
            this.rbActiveTouNow.AutoSize = true;
            this.rbActiveTouNow.Checked = true;
            this.rbActiveTouNow.Location = new System.Drawing.Point(132, 15);
            this.rbActiveTouNow.Name = "rbActiveTouNow";
            this.rbActiveTouNow.Size = new System.Drawing.Size(73, 18);
            this.rbActiveTouNow.TabIndex = 90;
            this.rbActiveTouNow.TabStop = true;
            this.rbActiveTouNow.Text = "立即激活";
            this.rbActiveTouNow.UseVisualStyleBackColor = true;
            // 
            // rbActiveTouTime
            // 
            this.rbActiveTouTime.AutoSize = true;
            this.rbActiveTouTime.Location = new System.Drawing.Point(299, 15);
            this.rbActiveTouTime.Name = "rbActiveTouTime";
            this.rbActiveTouTime.Size = new System.Drawing.Size(73, 18);
            this.rbActiveTouTime.TabIndex = 91;
            this.rbActiveTouTime.Text = "定时激活";
            this.rbActiveTouTime.UseVisualStyleBackColor = true;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(11, 11);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // FirmwareUpgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(749, 425);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "FirmwareUpgrade";
            this.Text = "FirmwareUpgrade";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.DataGridView dgvImageData;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.TextBox tbSize;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn No;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Transferred;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;
        private System.Windows.Forms.TextBox txtImageIdentifier;
        private System.Windows.Forms.Label lbImageIdentifer;
        private System.Windows.Forms.DateTimePicker dtActiveTime;
        private System.Windows.Forms.RadioButton rbActiveTouNow;
        private System.Windows.Forms.RadioButton rbActiveTouTime;
        private System.Windows.Forms.TextBox txtimage_block_size;
        private System.Windows.Forms.Label lbImageBlockSize;
    }
}

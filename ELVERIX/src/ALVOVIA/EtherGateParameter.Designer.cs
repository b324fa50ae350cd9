namespace ELVERIX.ALVOVIA
{
    partial class EtherGateParameter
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbDHCP = new System.Windows.Forms.ComboBox();
            this.ckDHCP = new System.Windows.Forms.CheckBox();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.ckMacAddress = new System.Windows.Forms.CheckBox();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.ckGateway = new System.Windows.Forms.CheckBox();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.ckMask = new System.Windows.Forms.CheckBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.ckIPAddress = new System.Windows.Forms.CheckBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(748, 619);
            this.panel1.TabIndex = 1;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cbDHCP);
            this.gbMeterPara.Controls.Add(this.ckDHCP);
            this.gbMeterPara.Controls.Add(this.txtMacAddress);
            this.gbMeterPara.Controls.Add(this.ckMacAddress);
            this.gbMeterPara.Controls.Add(this.txtGateway);
            this.gbMeterPara.Controls.Add(this.ckGateway);
            this.gbMeterPara.Controls.Add(this.txtMask);
            this.gbMeterPara.Controls.Add(this.ckMask);
            this.gbMeterPara.Controls.Add(this.txtIPAddress);
            this.gbMeterPara.Controls.Add(this.ckIPAddress);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 57);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(748, 562);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbDHCP
            // 
            this.cbDHCP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDHCP.FormattingEnabled = true;
            this.cbDHCP.Location = new System.Drawing.Point(219, 147);
            this.cbDHCP.Name = "cbDHCP";
            this.cbDHCP.Size = new System.Drawing.Size(136, 22);
            this.cbDHCP.TabIndex = 85;
            // 
            // ckDHCP
            // 
            this.ckDHCP.AutoSize = true;
            this.ckDHCP.Location = new System.Drawing.Point(32, 149);
            this.ckDHCP.Name = "ckDHCP";
            this.ckDHCP.Size = new System.Drawing.Size(78, 18);
            this.ckDHCP.TabIndex = 84;
            this.ckDHCP.Text = "DHCP使能";
            this.ckDHCP.UseVisualStyleBackColor = true;
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.Location = new System.Drawing.Point(219, 119);
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.Size = new System.Drawing.Size(136, 22);
            this.txtMacAddress.TabIndex = 74;
            this.txtMacAddress.Text = "00-00-00-00-00-00";
            this.txtMacAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMacAddress_KeyPress);
            // 
            // ckMacAddress
            // 
            this.ckMacAddress.AutoSize = true;
            this.ckMacAddress.Location = new System.Drawing.Point(32, 125);
            this.ckMacAddress.Name = "ckMacAddress";
            this.ckMacAddress.Size = new System.Drawing.Size(73, 18);
            this.ckMacAddress.TabIndex = 73;
            this.ckMacAddress.Text = "MAC地址";
            this.ckMacAddress.UseVisualStyleBackColor = true;
            // 
            // txtGateway
            // 
            this.txtGateway.Location = new System.Drawing.Point(219, 91);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(136, 22);
            this.txtGateway.TabIndex = 72;
            this.txtGateway.Text = "0.0.0.0";
            // 
            // ckGateway
            // 
            this.ckGateway.AutoSize = true;
            this.ckGateway.Location = new System.Drawing.Point(32, 93);
            this.ckGateway.Name = "ckGateway";
            this.ckGateway.Size = new System.Drawing.Size(50, 18);
            this.ckGateway.TabIndex = 71;
            this.ckGateway.Text = "网关";
            this.ckGateway.UseVisualStyleBackColor = true;
            // 
            // txtMask
            // 
            this.txtMask.Location = new System.Drawing.Point(219, 63);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(136, 22);
            this.txtMask.TabIndex = 70;
            this.txtMask.Text = "0.0.0.0";
            // 
            // ckMask
            // 
            this.ckMask.AutoSize = true;
            this.ckMask.Location = new System.Drawing.Point(32, 65);
            this.ckMask.Name = "ckMask";
            this.ckMask.Size = new System.Drawing.Size(74, 18);
            this.ckMask.TabIndex = 69;
            this.ckMask.Text = "子网掩码";
            this.ckMask.UseVisualStyleBackColor = true;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(219, 35);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(136, 22);
            this.txtIPAddress.TabIndex = 68;
            this.txtIPAddress.Text = "0.0.0.0";
            // 
            // ckIPAddress
            // 
            this.ckIPAddress.AutoSize = true;
            this.ckIPAddress.Location = new System.Drawing.Point(32, 37);
            this.ckIPAddress.Name = "ckIPAddress";
            this.ckIPAddress.Size = new System.Drawing.Size(90, 18);
            this.ckIPAddress.TabIndex = 1;
            this.ckIPAddress.Text = "GPRS IP地址";
            this.ckIPAddress.UseVisualStyleBackColor = true;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(79, 18);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(748, 57);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 14);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 82;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 14);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 30);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 14);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // EtherGateParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 619);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "EtherGateParameter";
            this.Text = "EtherGateParameter";
            this.Load += new System.EventHandler(this.GprsParameter_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.CheckBox ckIPAddress;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.CheckBox ckGateway;
        private System.Windows.Forms.TextBox txtMask;
        private System.Windows.Forms.CheckBox ckMask;
        private System.Windows.Forms.CheckBox ckMacAddress;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.ComboBox cbDHCP;
        private System.Windows.Forms.CheckBox ckDHCP;
        private System.Windows.Forms.Form main;
    }
}

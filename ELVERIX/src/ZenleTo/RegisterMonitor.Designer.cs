using System.Windows.Forms;

namespace ELVERIX.ZenleTo
{
    partial class RegisterMonitor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        Database.DatabaseTool database =
            new Database.DatabaseTool(DatabaseFunc.Kind);

        private string _metertype = "";
        private CheckBox ckAll;

        private GroupBox gbMeterPara;
        private Button btnReadMeter;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private Button btnExportCfg;
        private CheckBox ckPhaseL1Thresholds;
        private NumericUpDown numPhaseL1Thresholds_down;
        private NumericUpDown numPhaseL1Thresholds_up;
        private Label label4;
        private NumericUpDown numAmbientTemperature_up;
        private NumericUpDown numAmbientTemperature_down;
        private CheckBox ckAmbientTemperature;
        private Label label3;
        private NumericUpDown numPhaseL3Thresholds_up;
        private NumericUpDown numPhaseL3Thresholds_down;
        private CheckBox ckPhaseL3Thresholds;
        private Label label2;
        private NumericUpDown numPhaseL2Thresholds_up;
        private NumericUpDown numPhaseL2Thresholds_down;
        private CheckBox ckPhaseL2Thresholds;
        private Label label1;
        private Label label5;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label12;
        private Label lbUp;
        private Label lbDown;
        Form main;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.lbUp = new System.Windows.Forms.Label();
            this.lbDown = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numAmbientTemperature_up = new System.Windows.Forms.NumericUpDown();
            this.numAmbientTemperature_down = new System.Windows.Forms.NumericUpDown();
            this.ckAmbientTemperature = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numPhaseL3Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL3Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL3Thresholds = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numPhaseL2Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL2Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL2Thresholds = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numPhaseL1Thresholds_up = new System.Windows.Forms.NumericUpDown();
            this.numPhaseL1Thresholds_down = new System.Windows.Forms.NumericUpDown();
            this.ckPhaseL1Thresholds = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.ckAll.ForeColor = System.Drawing.Color.Black;
            this.ckAll.Location = new System.Drawing.Point(12, 3);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(71, 18);
            this.ckAll.TabIndex = 85;
            this.ckAll.Text = "Select all";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbUp);
            this.gbMeterPara.Controls.Add(this.lbDown);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.label11);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.label9);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.label5);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numAmbientTemperature_up);
            this.gbMeterPara.Controls.Add(this.numAmbientTemperature_down);
            this.gbMeterPara.Controls.Add(this.ckAmbientTemperature);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL3Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL3Thresholds);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL2Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL2Thresholds);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_up);
            this.gbMeterPara.Controls.Add(this.numPhaseL1Thresholds_down);
            this.gbMeterPara.Controls.Add(this.ckPhaseL1Thresholds);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(622, 402);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // lbUp
            // 
            this.lbUp.AutoSize = true;
            this.lbUp.Location = new System.Drawing.Point(404, 184);
            this.lbUp.Name = "lbUp";
            this.lbUp.Size = new System.Drawing.Size(54, 14);
            this.lbUp.TabIndex = 117;
            this.lbUp.Text = "up value";
            this.lbUp.Visible = false;
            // 
            // lbDown
            // 
            this.lbDown.AutoSize = true;
            this.lbDown.Location = new System.Drawing.Point(291, 184);
            this.lbDown.Name = "lbDown";
            this.lbDown.Size = new System.Drawing.Size(70, 14);
            this.lbDown.TabIndex = 116;
            this.lbDown.Text = "down value";
            this.lbDown.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(401, 40);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 14);
            this.label12.TabIndex = 115;
            this.label12.Text = "°C";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(285, 40);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 14);
            this.label11.TabIndex = 114;
            this.label11.Text = "°C";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(476, 264);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(14, 14);
            this.label10.TabIndex = 113;
            this.label10.Text = "A";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(360, 264);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 14);
            this.label9.TabIndex = 112;
            this.label9.Text = "A";
            this.label9.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(360, 236);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 14);
            this.label8.TabIndex = 111;
            this.label8.Text = "A";
            this.label8.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(476, 236);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 14);
            this.label7.TabIndex = 110;
            this.label7.Text = "A";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(476, 207);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 14);
            this.label6.TabIndex = 109;
            this.label6.Text = "A";
            this.label6.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(360, 208);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 14);
            this.label5.TabIndex = 108;
            this.label5.Text = "A";
            this.label5.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(300, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 14);
            this.label4.TabIndex = 107;
            this.label4.Text = "----";
            // 
            // numAmbientTemperature_up
            // 
            this.numAmbientTemperature_up.Location = new System.Drawing.Point(331, 36);
            this.numAmbientTemperature_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numAmbientTemperature_up.Name = "numAmbientTemperature_up";
            this.numAmbientTemperature_up.Size = new System.Drawing.Size(64, 22);
            this.numAmbientTemperature_up.TabIndex = 106;
            this.numAmbientTemperature_up.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // numAmbientTemperature_down
            // 
            this.numAmbientTemperature_down.Enabled = false;
            this.numAmbientTemperature_down.Location = new System.Drawing.Point(218, 36);
            this.numAmbientTemperature_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numAmbientTemperature_down.Name = "numAmbientTemperature_down";
            this.numAmbientTemperature_down.ReadOnly = true;
            this.numAmbientTemperature_down.Size = new System.Drawing.Size(64, 22);
            this.numAmbientTemperature_down.TabIndex = 105;
            // 
            // ckAmbientTemperature
            // 
            this.ckAmbientTemperature.AutoSize = true;
            this.ckAmbientTemperature.Location = new System.Drawing.Point(35, 37);
            this.ckAmbientTemperature.Name = "ckAmbientTemperature";
            this.ckAmbientTemperature.Size = new System.Drawing.Size(143, 18);
            this.ckAmbientTemperature.TabIndex = 104;
            this.ckAmbientTemperature.Text = "Ambient temperature";
            this.ckAmbientTemperature.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(375, 264);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 14);
            this.label3.TabIndex = 103;
            this.label3.Text = "----";
            this.label3.Visible = false;
            // 
            // numPhaseL3Thresholds_up
            // 
            this.numPhaseL3Thresholds_up.Location = new System.Drawing.Point(406, 260);
            this.numPhaseL3Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Name = "numPhaseL3Thresholds_up";
            this.numPhaseL3Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL3Thresholds_up.TabIndex = 102;
            this.numPhaseL3Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_up.Visible = false;
            // 
            // numPhaseL3Thresholds_down
            // 
            this.numPhaseL3Thresholds_down.Enabled = false;
            this.numPhaseL3Thresholds_down.Location = new System.Drawing.Point(293, 260);
            this.numPhaseL3Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL3Thresholds_down.Name = "numPhaseL3Thresholds_down";
            this.numPhaseL3Thresholds_down.ReadOnly = true;
            this.numPhaseL3Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL3Thresholds_down.TabIndex = 101;
            this.numPhaseL3Thresholds_down.Visible = false;
            // 
            // ckPhaseL3Thresholds
            // 
            this.ckPhaseL3Thresholds.AutoSize = true;
            this.ckPhaseL3Thresholds.Location = new System.Drawing.Point(46, 262);
            this.ckPhaseL3Thresholds.Name = "ckPhaseL3Thresholds";
            this.ckPhaseL3Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL3Thresholds.TabIndex = 100;
            this.ckPhaseL3Thresholds.Text = "Supervision Current phase L3 thresholds";
            this.ckPhaseL3Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL3Thresholds.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(375, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 14);
            this.label2.TabIndex = 99;
            this.label2.Text = "----";
            this.label2.Visible = false;
            // 
            // numPhaseL2Thresholds_up
            // 
            this.numPhaseL2Thresholds_up.Location = new System.Drawing.Point(406, 232);
            this.numPhaseL2Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Name = "numPhaseL2Thresholds_up";
            this.numPhaseL2Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL2Thresholds_up.TabIndex = 98;
            this.numPhaseL2Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_up.Visible = false;
            // 
            // numPhaseL2Thresholds_down
            // 
            this.numPhaseL2Thresholds_down.Enabled = false;
            this.numPhaseL2Thresholds_down.Location = new System.Drawing.Point(293, 232);
            this.numPhaseL2Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL2Thresholds_down.Name = "numPhaseL2Thresholds_down";
            this.numPhaseL2Thresholds_down.ReadOnly = true;
            this.numPhaseL2Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL2Thresholds_down.TabIndex = 97;
            this.numPhaseL2Thresholds_down.Visible = false;
            // 
            // ckPhaseL2Thresholds
            // 
            this.ckPhaseL2Thresholds.AutoSize = true;
            this.ckPhaseL2Thresholds.Location = new System.Drawing.Point(46, 234);
            this.ckPhaseL2Thresholds.Name = "ckPhaseL2Thresholds";
            this.ckPhaseL2Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL2Thresholds.TabIndex = 96;
            this.ckPhaseL2Thresholds.Text = "Supervision Current phase L2 thresholds";
            this.ckPhaseL2Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL2Thresholds.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(375, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 14);
            this.label1.TabIndex = 95;
            this.label1.Text = "----";
            this.label1.Visible = false;
            // 
            // numPhaseL1Thresholds_up
            // 
            this.numPhaseL1Thresholds_up.Location = new System.Drawing.Point(406, 204);
            this.numPhaseL1Thresholds_up.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Name = "numPhaseL1Thresholds_up";
            this.numPhaseL1Thresholds_up.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL1Thresholds_up.TabIndex = 94;
            this.numPhaseL1Thresholds_up.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_up.Visible = false;
            // 
            // numPhaseL1Thresholds_down
            // 
            this.numPhaseL1Thresholds_down.Enabled = false;
            this.numPhaseL1Thresholds_down.Location = new System.Drawing.Point(293, 204);
            this.numPhaseL1Thresholds_down.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numPhaseL1Thresholds_down.Name = "numPhaseL1Thresholds_down";
            this.numPhaseL1Thresholds_down.ReadOnly = true;
            this.numPhaseL1Thresholds_down.Size = new System.Drawing.Size(64, 22);
            this.numPhaseL1Thresholds_down.TabIndex = 93;
            this.numPhaseL1Thresholds_down.Visible = false;
            // 
            // ckPhaseL1Thresholds
            // 
            this.ckPhaseL1Thresholds.AutoSize = true;
            this.ckPhaseL1Thresholds.Location = new System.Drawing.Point(46, 206);
            this.ckPhaseL1Thresholds.Name = "ckPhaseL1Thresholds";
            this.ckPhaseL1Thresholds.Size = new System.Drawing.Size(245, 18);
            this.ckPhaseL1Thresholds.TabIndex = 86;
            this.ckPhaseL1Thresholds.Text = "Supervision Current phase L1 thresholds";
            this.ckPhaseL1Thresholds.UseVisualStyleBackColor = true;
            this.ckPhaseL1Thresholds.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(622, 445);
            this.panel1.TabIndex = 3;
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
            this.panel2.Size = new System.Drawing.Size(622, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::ELVERIX.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(217, 6);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 30);
            this.btnExportCfg.TabIndex = 83;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::ELVERIX.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(114, 6);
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
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // RegisterMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 445);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "RegisterMonitor";
            this.Text = "Register Monitor";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmbientTemperature_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL3Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL2Thresholds_down)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPhaseL1Thresholds_down)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

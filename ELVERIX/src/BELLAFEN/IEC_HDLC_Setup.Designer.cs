namespace ELVERIX.BELLAFEN
{
    partial class IEC_HDLC_Setup
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtdevice_addr2 = new System.Windows.Forms.TextBox();
            this.txtinactivity_time_out2 = new System.Windows.Forms.TextBox();
            this.txtinter_octet_time_out2 = new System.Windows.Forms.TextBox();
            this.txtmax_info_field_length_receive2 = new System.Windows.Forms.TextBox();
            this.txtmax_info_field_length_transmit2 = new System.Windows.Forms.TextBox();
            this.txtWindow_size_receive2 = new System.Windows.Forms.TextBox();
            this.txtWindow_size_transmit2 = new System.Windows.Forms.TextBox();
            this.txtcomm_speed2 = new System.Windows.Forms.TextBox();
            this.lbdevice_addr2 = new System.Windows.Forms.Label();
            this.lbinactivity_time_out2 = new System.Windows.Forms.Label();
            this.lbinter_octet_time_out2 = new System.Windows.Forms.Label();
            this.lbmax_info_field_length_receive2 = new System.Windows.Forms.Label();
            this.lbmax_info_field_length_transmit2 = new System.Windows.Forms.Label();
            this.lbWindow_size_receive2 = new System.Windows.Forms.Label();
            this.lbWindow_size_transmit2 = new System.Windows.Forms.Label();
            this.lbcomm_speed2 = new System.Windows.Forms.Label();
            this.ckSerialPort = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtdevice_addr1 = new System.Windows.Forms.TextBox();
            this.txtinactivity_time_out1 = new System.Windows.Forms.TextBox();
            this.txtinter_octet_time_out1 = new System.Windows.Forms.TextBox();
            this.txtmax_info_field_length_receive1 = new System.Windows.Forms.TextBox();
            this.txtmax_info_field_length_transmit1 = new System.Windows.Forms.TextBox();
            this.txtWindow_size_receive1 = new System.Windows.Forms.TextBox();
            this.txtWindow_size_transmit1 = new System.Windows.Forms.TextBox();
            this.txtcomm_speed1 = new System.Windows.Forms.TextBox();
            this.lbdevice_addr1 = new System.Windows.Forms.Label();
            this.lbinactivity_time_out1 = new System.Windows.Forms.Label();
            this.lbinter_octet_time_out1 = new System.Windows.Forms.Label();
            this.lbmax_info_field_length_receive1 = new System.Windows.Forms.Label();
            this.lbmax_info_field_length_transmit1 = new System.Windows.Forms.Label();
            this.lbWindow_size_receive1 = new System.Windows.Forms.Label();
            this.lbWindow_size_transmit1 = new System.Windows.Forms.Label();
            this.lbcomm_speed1 = new System.Windows.Forms.Label();
            this.ckOpticalPort = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.gbMeterPara.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(909, 533);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txtdevice_addr2);
            this.groupBox2.Controls.Add(this.txtinactivity_time_out2);
            this.groupBox2.Controls.Add(this.txtinter_octet_time_out2);
            this.groupBox2.Controls.Add(this.txtmax_info_field_length_receive2);
            this.groupBox2.Controls.Add(this.txtmax_info_field_length_transmit2);
            this.groupBox2.Controls.Add(this.txtWindow_size_receive2);
            this.groupBox2.Controls.Add(this.txtWindow_size_transmit2);
            this.groupBox2.Controls.Add(this.txtcomm_speed2);
            this.groupBox2.Controls.Add(this.lbdevice_addr2);
            this.groupBox2.Controls.Add(this.lbinactivity_time_out2);
            this.groupBox2.Controls.Add(this.lbinter_octet_time_out2);
            this.groupBox2.Controls.Add(this.lbmax_info_field_length_receive2);
            this.groupBox2.Controls.Add(this.lbmax_info_field_length_transmit2);
            this.groupBox2.Controls.Add(this.lbWindow_size_receive2);
            this.groupBox2.Controls.Add(this.lbWindow_size_transmit2);
            this.groupBox2.Controls.Add(this.lbcomm_speed2);
            this.groupBox2.Controls.Add(this.ckSerialPort);
            this.groupBox2.Location = new System.Drawing.Point(417, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(389, 265);
            this.groupBox2.TabIndex = 87;
            this.groupBox2.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(347, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 14);
            this.label2.TabIndex = 20;
            this.label2.Text = "baud";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(350, 202);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(13, 14);
            this.label11.TabIndex = 18;
            this.label11.Text = "s";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(349, 175);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(23, 14);
            this.label12.TabIndex = 17;
            this.label12.Text = "ms";
            // 
            // txtdevice_addr2
            // 
            this.txtdevice_addr2.Location = new System.Drawing.Point(277, 225);
            this.txtdevice_addr2.Name = "txtdevice_addr2";
            this.txtdevice_addr2.ReadOnly = true;
            this.txtdevice_addr2.Size = new System.Drawing.Size(69, 22);
            this.txtdevice_addr2.TabIndex = 16;
            // 
            // txtinactivity_time_out2
            // 
            this.txtinactivity_time_out2.Location = new System.Drawing.Point(277, 198);
            this.txtinactivity_time_out2.Name = "txtinactivity_time_out2";
            this.txtinactivity_time_out2.ReadOnly = true;
            this.txtinactivity_time_out2.Size = new System.Drawing.Size(69, 22);
            this.txtinactivity_time_out2.TabIndex = 15;
            // 
            // txtinter_octet_time_out2
            // 
            this.txtinter_octet_time_out2.Location = new System.Drawing.Point(277, 171);
            this.txtinter_octet_time_out2.Name = "txtinter_octet_time_out2";
            this.txtinter_octet_time_out2.ReadOnly = true;
            this.txtinter_octet_time_out2.Size = new System.Drawing.Size(69, 22);
            this.txtinter_octet_time_out2.TabIndex = 14;
            // 
            // txtmax_info_field_length_receive2
            // 
            this.txtmax_info_field_length_receive2.Location = new System.Drawing.Point(277, 143);
            this.txtmax_info_field_length_receive2.Name = "txtmax_info_field_length_receive2";
            this.txtmax_info_field_length_receive2.ReadOnly = true;
            this.txtmax_info_field_length_receive2.Size = new System.Drawing.Size(69, 22);
            this.txtmax_info_field_length_receive2.TabIndex = 13;
            // 
            // txtmax_info_field_length_transmit2
            // 
            this.txtmax_info_field_length_transmit2.Location = new System.Drawing.Point(277, 115);
            this.txtmax_info_field_length_transmit2.Name = "txtmax_info_field_length_transmit2";
            this.txtmax_info_field_length_transmit2.ReadOnly = true;
            this.txtmax_info_field_length_transmit2.Size = new System.Drawing.Size(69, 22);
            this.txtmax_info_field_length_transmit2.TabIndex = 12;
            // 
            // txtWindow_size_receive2
            // 
            this.txtWindow_size_receive2.Location = new System.Drawing.Point(277, 87);
            this.txtWindow_size_receive2.Name = "txtWindow_size_receive2";
            this.txtWindow_size_receive2.ReadOnly = true;
            this.txtWindow_size_receive2.Size = new System.Drawing.Size(69, 22);
            this.txtWindow_size_receive2.TabIndex = 11;
            // 
            // txtWindow_size_transmit2
            // 
            this.txtWindow_size_transmit2.Location = new System.Drawing.Point(277, 59);
            this.txtWindow_size_transmit2.Name = "txtWindow_size_transmit2";
            this.txtWindow_size_transmit2.ReadOnly = true;
            this.txtWindow_size_transmit2.Size = new System.Drawing.Size(69, 22);
            this.txtWindow_size_transmit2.TabIndex = 10;
            // 
            // txtcomm_speed2
            // 
            this.txtcomm_speed2.Location = new System.Drawing.Point(277, 31);
            this.txtcomm_speed2.Name = "txtcomm_speed2";
            this.txtcomm_speed2.ReadOnly = true;
            this.txtcomm_speed2.Size = new System.Drawing.Size(69, 22);
            this.txtcomm_speed2.TabIndex = 9;
            // 
            // lbdevice_addr2
            // 
            this.lbdevice_addr2.AutoSize = true;
            this.lbdevice_addr2.Location = new System.Drawing.Point(14, 229);
            this.lbdevice_addr2.Name = "lbdevice_addr2";
            this.lbdevice_addr2.Size = new System.Drawing.Size(90, 14);
            this.lbdevice_addr2.TabIndex = 8;
            this.lbdevice_addr2.Text = "Device address";
            // 
            // lbinactivity_time_out2
            // 
            this.lbinactivity_time_out2.AutoSize = true;
            this.lbinactivity_time_out2.Location = new System.Drawing.Point(14, 201);
            this.lbinactivity_time_out2.Name = "lbinactivity_time_out2";
            this.lbinactivity_time_out2.Size = new System.Drawing.Size(103, 14);
            this.lbinactivity_time_out2.TabIndex = 7;
            this.lbinactivity_time_out2.Text = "Inactivity time out";
            // 
            // lbinter_octet_time_out2
            // 
            this.lbinter_octet_time_out2.AutoSize = true;
            this.lbinter_octet_time_out2.Location = new System.Drawing.Point(14, 174);
            this.lbinter_octet_time_out2.Name = "lbinter_octet_time_out2";
            this.lbinter_octet_time_out2.Size = new System.Drawing.Size(111, 14);
            this.lbinter_octet_time_out2.TabIndex = 6;
            this.lbinter_octet_time_out2.Text = "Inter octet time out";
            // 
            // lbmax_info_field_length_receive2
            // 
            this.lbmax_info_field_length_receive2.AutoSize = true;
            this.lbmax_info_field_length_receive2.Location = new System.Drawing.Point(14, 146);
            this.lbmax_info_field_length_receive2.Name = "lbmax_info_field_length_receive2";
            this.lbmax_info_field_length_receive2.Size = new System.Drawing.Size(161, 14);
            this.lbmax_info_field_length_receive2.TabIndex = 5;
            this.lbmax_info_field_length_receive2.Text = "Max info field length receive";
            // 
            // lbmax_info_field_length_transmit2
            // 
            this.lbmax_info_field_length_transmit2.AutoSize = true;
            this.lbmax_info_field_length_transmit2.Location = new System.Drawing.Point(14, 118);
            this.lbmax_info_field_length_transmit2.Name = "lbmax_info_field_length_transmit2";
            this.lbmax_info_field_length_transmit2.Size = new System.Drawing.Size(168, 14);
            this.lbmax_info_field_length_transmit2.TabIndex = 4;
            this.lbmax_info_field_length_transmit2.Text = "Max info field length transmit";
            // 
            // lbWindow_size_receive2
            // 
            this.lbWindow_size_receive2.AutoSize = true;
            this.lbWindow_size_receive2.Location = new System.Drawing.Point(14, 90);
            this.lbWindow_size_receive2.Name = "lbWindow_size_receive2";
            this.lbWindow_size_receive2.Size = new System.Drawing.Size(119, 14);
            this.lbWindow_size_receive2.TabIndex = 3;
            this.lbWindow_size_receive2.Text = "Window size receive";
            // 
            // lbWindow_size_transmit2
            // 
            this.lbWindow_size_transmit2.AutoSize = true;
            this.lbWindow_size_transmit2.Location = new System.Drawing.Point(14, 62);
            this.lbWindow_size_transmit2.Name = "lbWindow_size_transmit2";
            this.lbWindow_size_transmit2.Size = new System.Drawing.Size(126, 14);
            this.lbWindow_size_transmit2.TabIndex = 2;
            this.lbWindow_size_transmit2.Text = "Window size transmit";
            // 
            // lbcomm_speed2
            // 
            this.lbcomm_speed2.AutoSize = true;
            this.lbcomm_speed2.Location = new System.Drawing.Point(14, 34);
            this.lbcomm_speed2.Name = "lbcomm_speed2";
            this.lbcomm_speed2.Size = new System.Drawing.Size(77, 14);
            this.lbcomm_speed2.TabIndex = 1;
            this.lbcomm_speed2.Text = "Comm speed";
            // 
            // ckSerialPort
            // 
            this.ckSerialPort.AutoSize = true;
            this.ckSerialPort.Location = new System.Drawing.Point(6, 0);
            this.ckSerialPort.Name = "ckSerialPort";
            this.ckSerialPort.Size = new System.Drawing.Size(83, 18);
            this.ckSerialPort.TabIndex = 0;
            this.ckSerialPort.Text = "Serial port";
            this.ckSerialPort.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txtdevice_addr1);
            this.groupBox1.Controls.Add(this.txtinactivity_time_out1);
            this.groupBox1.Controls.Add(this.txtinter_octet_time_out1);
            this.groupBox1.Controls.Add(this.txtmax_info_field_length_receive1);
            this.groupBox1.Controls.Add(this.txtmax_info_field_length_transmit1);
            this.groupBox1.Controls.Add(this.txtWindow_size_receive1);
            this.groupBox1.Controls.Add(this.txtWindow_size_transmit1);
            this.groupBox1.Controls.Add(this.txtcomm_speed1);
            this.groupBox1.Controls.Add(this.lbdevice_addr1);
            this.groupBox1.Controls.Add(this.lbinactivity_time_out1);
            this.groupBox1.Controls.Add(this.lbinter_octet_time_out1);
            this.groupBox1.Controls.Add(this.lbmax_info_field_length_receive1);
            this.groupBox1.Controls.Add(this.lbmax_info_field_length_transmit1);
            this.groupBox1.Controls.Add(this.lbWindow_size_receive1);
            this.groupBox1.Controls.Add(this.lbWindow_size_transmit1);
            this.groupBox1.Controls.Add(this.lbcomm_speed1);
            this.groupBox1.Controls.Add(this.ckOpticalPort);
            this.groupBox1.Location = new System.Drawing.Point(23, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 265);
            this.groupBox1.TabIndex = 86;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(349, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 14);
            this.label1.TabIndex = 19;
            this.label1.Text = "baud";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(351, 201);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 14);
            this.label10.TabIndex = 18;
            this.label10.Text = "s";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(350, 174);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(23, 14);
            this.label9.TabIndex = 17;
            this.label9.Text = "ms";
            // 
            // txtdevice_addr1
            // 
            this.txtdevice_addr1.Location = new System.Drawing.Point(276, 225);
            this.txtdevice_addr1.Name = "txtdevice_addr1";
            this.txtdevice_addr1.ReadOnly = true;
            this.txtdevice_addr1.Size = new System.Drawing.Size(69, 22);
            this.txtdevice_addr1.TabIndex = 16;
            // 
            // txtinactivity_time_out1
            // 
            this.txtinactivity_time_out1.Location = new System.Drawing.Point(276, 197);
            this.txtinactivity_time_out1.Name = "txtinactivity_time_out1";
            this.txtinactivity_time_out1.ReadOnly = true;
            this.txtinactivity_time_out1.Size = new System.Drawing.Size(69, 22);
            this.txtinactivity_time_out1.TabIndex = 15;
            // 
            // txtinter_octet_time_out1
            // 
            this.txtinter_octet_time_out1.Location = new System.Drawing.Point(276, 170);
            this.txtinter_octet_time_out1.Name = "txtinter_octet_time_out1";
            this.txtinter_octet_time_out1.ReadOnly = true;
            this.txtinter_octet_time_out1.Size = new System.Drawing.Size(69, 22);
            this.txtinter_octet_time_out1.TabIndex = 14;
            // 
            // txtmax_info_field_length_receive1
            // 
            this.txtmax_info_field_length_receive1.Location = new System.Drawing.Point(276, 142);
            this.txtmax_info_field_length_receive1.Name = "txtmax_info_field_length_receive1";
            this.txtmax_info_field_length_receive1.ReadOnly = true;
            this.txtmax_info_field_length_receive1.Size = new System.Drawing.Size(69, 22);
            this.txtmax_info_field_length_receive1.TabIndex = 13;
            // 
            // txtmax_info_field_length_transmit1
            // 
            this.txtmax_info_field_length_transmit1.Location = new System.Drawing.Point(276, 114);
            this.txtmax_info_field_length_transmit1.Name = "txtmax_info_field_length_transmit1";
            this.txtmax_info_field_length_transmit1.ReadOnly = true;
            this.txtmax_info_field_length_transmit1.Size = new System.Drawing.Size(69, 22);
            this.txtmax_info_field_length_transmit1.TabIndex = 12;
            // 
            // txtWindow_size_receive1
            // 
            this.txtWindow_size_receive1.Location = new System.Drawing.Point(276, 86);
            this.txtWindow_size_receive1.Name = "txtWindow_size_receive1";
            this.txtWindow_size_receive1.ReadOnly = true;
            this.txtWindow_size_receive1.Size = new System.Drawing.Size(69, 22);
            this.txtWindow_size_receive1.TabIndex = 11;
            // 
            // txtWindow_size_transmit1
            // 
            this.txtWindow_size_transmit1.Location = new System.Drawing.Point(276, 58);
            this.txtWindow_size_transmit1.Name = "txtWindow_size_transmit1";
            this.txtWindow_size_transmit1.ReadOnly = true;
            this.txtWindow_size_transmit1.Size = new System.Drawing.Size(69, 22);
            this.txtWindow_size_transmit1.TabIndex = 10;
            // 
            // txtcomm_speed1
            // 
            this.txtcomm_speed1.Location = new System.Drawing.Point(276, 30);
            this.txtcomm_speed1.Name = "txtcomm_speed1";
            this.txtcomm_speed1.ReadOnly = true;
            this.txtcomm_speed1.Size = new System.Drawing.Size(69, 22);
            this.txtcomm_speed1.TabIndex = 9;
            // 
            // lbdevice_addr1
            // 
            this.lbdevice_addr1.AutoSize = true;
            this.lbdevice_addr1.Location = new System.Drawing.Point(13, 229);
            this.lbdevice_addr1.Name = "lbdevice_addr1";
            this.lbdevice_addr1.Size = new System.Drawing.Size(90, 14);
            this.lbdevice_addr1.TabIndex = 8;
            this.lbdevice_addr1.Text = "Device address";
            // 
            // lbinactivity_time_out1
            // 
            this.lbinactivity_time_out1.AutoSize = true;
            this.lbinactivity_time_out1.Location = new System.Drawing.Point(13, 201);
            this.lbinactivity_time_out1.Name = "lbinactivity_time_out1";
            this.lbinactivity_time_out1.Size = new System.Drawing.Size(103, 14);
            this.lbinactivity_time_out1.TabIndex = 7;
            this.lbinactivity_time_out1.Text = "Inactivity time out";
            // 
            // lbinter_octet_time_out1
            // 
            this.lbinter_octet_time_out1.AutoSize = true;
            this.lbinter_octet_time_out1.Location = new System.Drawing.Point(13, 174);
            this.lbinter_octet_time_out1.Name = "lbinter_octet_time_out1";
            this.lbinter_octet_time_out1.Size = new System.Drawing.Size(111, 14);
            this.lbinter_octet_time_out1.TabIndex = 6;
            this.lbinter_octet_time_out1.Text = "Inter octet time out";
            // 
            // lbmax_info_field_length_receive1
            // 
            this.lbmax_info_field_length_receive1.AutoSize = true;
            this.lbmax_info_field_length_receive1.Location = new System.Drawing.Point(13, 146);
            this.lbmax_info_field_length_receive1.Name = "lbmax_info_field_length_receive1";
            this.lbmax_info_field_length_receive1.Size = new System.Drawing.Size(161, 14);
            this.lbmax_info_field_length_receive1.TabIndex = 5;
            this.lbmax_info_field_length_receive1.Text = "Max info field length receive";
            // 
            // lbmax_info_field_length_transmit1
            // 
            this.lbmax_info_field_length_transmit1.AutoSize = true;
            this.lbmax_info_field_length_transmit1.Location = new System.Drawing.Point(13, 118);
            this.lbmax_info_field_length_transmit1.Name = "lbmax_info_field_length_transmit1";
            this.lbmax_info_field_length_transmit1.Size = new System.Drawing.Size(168, 14);
            this.lbmax_info_field_length_transmit1.TabIndex = 4;
            this.lbmax_info_field_length_transmit1.Text = "Max info field length transmit";
            // 
            // lbWindow_size_receive1
            // 
            this.lbWindow_size_receive1.AutoSize = true;
            this.lbWindow_size_receive1.Location = new System.Drawing.Point(13, 90);
            this.lbWindow_size_receive1.Name = "lbWindow_size_receive1";
            this.lbWindow_size_receive1.Size = new System.Drawing.Size(119, 14);
            this.lbWindow_size_receive1.TabIndex = 3;
            this.lbWindow_size_receive1.Text = "Window size receive";
            // 
            // lbWindow_size_transmit1
            // 
            this.lbWindow_size_transmit1.AutoSize = true;
            this.lbWindow_size_transmit1.Location = new System.Drawing.Point(13, 62);
            this.lbWindow_size_transmit1.Name = "lbWindow_size_transmit1";
            this.lbWindow_size_transmit1.Size = new System.Drawing.Size(126, 14);
            this.lbWindow_size_transmit1.TabIndex = 2;
            this.lbWindow_size_transmit1.Text = "Window size transmit";
            // 
            // lbcomm_speed1
            // 
            this.lbcomm_speed1.AutoSize = true;
            this.lbcomm_speed1.Location = new System.Drawing.Point(13, 34);
            this.lbcomm_speed1.Name = "lbcomm_speed1";
            this.lbcomm_speed1.Size = new System.Drawing.Size(77, 14);
            this.lbcomm_speed1.TabIndex = 1;
            this.lbcomm_speed1.Text = "Comm speed";
            // 
            // ckOpticalPort
            // 
            this.ckOpticalPort.AutoSize = true;
            this.ckOpticalPort.Location = new System.Drawing.Point(6, 0);
            this.ckOpticalPort.Name = "ckOpticalPort";
            this.ckOpticalPort.Size = new System.Drawing.Size(89, 18);
            this.ckOpticalPort.TabIndex = 0;
            this.ckOpticalPort.Text = "Optical port";
            this.ckOpticalPort.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(909, 576);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(909, 43);
            this.panel2.TabIndex = 0;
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
            this.btnWriteMeter.Visible = false;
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
            // IEC_HDLC_Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 576);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "IEC_HDLC_Setup";
            this.Text = "IEC HDLC Setup";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtWindow_size_receive1;
        private System.Windows.Forms.TextBox txtWindow_size_transmit1;
        private System.Windows.Forms.TextBox txtcomm_speed1;
        private System.Windows.Forms.Label lbdevice_addr1;
        private System.Windows.Forms.Label lbinactivity_time_out1;
        private System.Windows.Forms.Label lbinter_octet_time_out1;
        private System.Windows.Forms.Label lbmax_info_field_length_receive1;
        private System.Windows.Forms.Label lbmax_info_field_length_transmit1;
        private System.Windows.Forms.Label lbWindow_size_receive1;
        private System.Windows.Forms.Label lbWindow_size_transmit1;
        private System.Windows.Forms.Label lbcomm_speed1;
        private System.Windows.Forms.CheckBox ckOpticalPort;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtdevice_addr2;
        private System.Windows.Forms.TextBox txtinactivity_time_out2;
        private System.Windows.Forms.TextBox txtinter_octet_time_out2;
        private System.Windows.Forms.TextBox txtmax_info_field_length_receive2;
        private System.Windows.Forms.TextBox txtmax_info_field_length_transmit2;
        private System.Windows.Forms.TextBox txtWindow_size_receive2;
        private System.Windows.Forms.TextBox txtWindow_size_transmit2;
        private System.Windows.Forms.TextBox txtcomm_speed2;
        private System.Windows.Forms.Label lbdevice_addr2;
        private System.Windows.Forms.Label lbinactivity_time_out2;
        private System.Windows.Forms.Label lbinter_octet_time_out2;
        private System.Windows.Forms.Label lbmax_info_field_length_receive2;
        private System.Windows.Forms.Label lbmax_info_field_length_transmit2;
        private System.Windows.Forms.Label lbWindow_size_receive2;
        private System.Windows.Forms.Label lbWindow_size_transmit2;
        private System.Windows.Forms.Label lbcomm_speed2;
        private System.Windows.Forms.CheckBox ckSerialPort;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtdevice_addr1;
        private System.Windows.Forms.TextBox txtinactivity_time_out1;
        private System.Windows.Forms.TextBox txtinter_octet_time_out1;
        private System.Windows.Forms.TextBox txtmax_info_field_length_receive1;
        private System.Windows.Forms.TextBox txtmax_info_field_length_transmit1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}

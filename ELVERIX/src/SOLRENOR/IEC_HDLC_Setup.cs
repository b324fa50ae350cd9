/*
 * A settings window that reads the two serial-link parameter groups of a meter and shows them, one
 * group for the optical port and one for the serial port. Clicking the read button loads the port
 * and meter settings from sys.cfg and opens a DLMS session with a handshake. It then sends up to
 * sixteen read requests, one per text box, skipping any group whose check box is cleared. Each
 * reply is written into the matching read-only box, and every step is logged through the owning
 * Main_SOLRENOR window. The port is always reset and closed when the handler finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Database;
using Protocol;
using IniFiles;
using System.Net.Sockets;
using System.IO.Ports;

namespace ELVERIX.SOLRENOR
{
    public class IEC_HDLC_Setup : System.Windows.Forms.Form
    {
        CheckBox ckAll;
        GroupBox gbMeterPara;
        Button btnReadMeter;
        Panel panel1;
        Panel panel2;
        Button btnWriteMeter;
        GroupBox groupBox1;
        TextBox txtWindow_size_receive1;
        TextBox txtWindow_size_transmit1;
        TextBox txtcomm_speed1;
        Label lbdevice_addr1;
        Label lbinactivity_time_out1;
        Label lbinter_octet_time_out1;
        Label lbmax_info_field_length_receive1;
        Label lbmax_info_field_length_transmit1;
        Label lbWindow_size_receive1;
        Label lbWindow_size_transmit1;
        Label lbcomm_speed1;
        /// <summary>
        /// Gates the first eight reads (loop indexes 0 to 7), which fill the text boxes whose names
        /// end in 1.
        /// </summary>
        CheckBox ckOpticalPort;
        GroupBox groupBox2;
        Label label11;
        Label label12;
        TextBox txtdevice_addr2;
        TextBox txtinactivity_time_out2;
        TextBox txtinter_octet_time_out2;
        TextBox txtmax_info_field_length_receive2;
        TextBox txtmax_info_field_length_transmit2;
        TextBox txtWindow_size_receive2;
        TextBox txtWindow_size_transmit2;
        TextBox txtcomm_speed2;
        Label lbdevice_addr2;
        Label lbinactivity_time_out2;
        Label lbinter_octet_time_out2;
        Label lbmax_info_field_length_receive2;
        Label lbmax_info_field_length_transmit2;
        Label lbWindow_size_receive2;
        Label lbWindow_size_transmit2;
        Label lbcomm_speed2;
        /// <summary>
        /// Gates the last eight reads (loop indexes 8 to 15), which fill the text boxes whose names
        /// end in 2.
        /// </summary>
        CheckBox ckSerialPort;
        Label label10;
        Label label9;
        TextBox txtdevice_addr1;
        TextBox txtinactivity_time_out1;
        TextBox txtinter_octet_time_out1;
        TextBox txtmax_info_field_length_receive1;
        TextBox txtmax_info_field_length_transmit1;
        Label label2;
        Label label1;
        /// <summary>
        /// Owning window passed to the constructor; the read handler casts it to Main_SOLRENOR only
        /// to write log lines.
        /// </summary>
        Form main;
        /// <summary>
        /// Standard WinForms dispose pattern: the components container is released only when
        /// disposing is true, and base.Dispose then releases the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
     
                components.Dispose();
            }
            base.Dispose(disposing);
        }
     

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Builds the layout: two group boxes of eight labelled read-only text boxes, each headed
        /// by a port check box, plus a top panel holding the buttons. The write button is created
        /// hidden. The button and label texts set here are overwritten by GetLocalLanguage when the
        /// form loads.
        /// </summary>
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
            this.btnWriteMeter.Image = ((System.Drawing.Image)(Properties.Resources.png_1130));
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
            this.btnReadMeter.Image = ((System.Drawing.Image)(Properties.Resources.reading1));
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

        /// <summary>
        /// Stays null in the code shown, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private string _metertype = "";
        /// <summary>
        /// canread and canwrite only set the Enabled state of the two buttons. The constructor only
        /// accepts Main_SOLRENOR, so the casts of main in the read handler are never null.
        /// </summary>
        public IEC_HDLC_Setup(Main_SOLRENOR m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons are created inside it and the next lines set
            // their Enabled state.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces every caption with the text for the current language, looked up by key. Both
        /// groups use the same keys, so the optical and serial rows always carry identical
        /// captions. The read handler logs these label texts, so the log follows the same language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("IEC_HDLC_Setup");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("SelectAll");
            ckOpticalPort.Text = lang.GetLanguage("OpticalPort");
            ckSerialPort.Text = lang.GetLanguage("SerialPort");
            lbcomm_speed1.Text = lang.GetLanguage("comm_speed");
            lbWindow_size_transmit1.Text = lang.GetLanguage("Window_size_transmit");
            lbWindow_size_receive1.Text = lang.GetLanguage("Window_size_receive");
            lbmax_info_field_length_transmit1.Text = lang.GetLanguage("max_info_field_length_transmit");
            lbmax_info_field_length_receive1.Text = lang.GetLanguage("max_info_field_length_receive");
            lbinter_octet_time_out1.Text = lang.GetLanguage("inter_octet_time_out");
            lbinactivity_time_out1.Text = lang.GetLanguage("inactivity_time_out");
            lbdevice_addr1.Text = lang.GetLanguage("device_addr");
            lbcomm_speed2.Text = lang.GetLanguage("comm_speed");
            lbWindow_size_transmit2.Text = lang.GetLanguage("Window_size_transmit");
            lbWindow_size_receive2.Text = lang.GetLanguage("Window_size_receive");
            lbmax_info_field_length_transmit2.Text = lang.GetLanguage("max_info_field_length_transmit");
            lbmax_info_field_length_receive2.Text = lang.GetLanguage("max_info_field_length_receive");
            lbinter_octet_time_out2.Text = lang.GetLanguage("inter_octet_time_out");
            lbinactivity_time_out2.Text = lang.GetLanguage("inactivity_time_out");
            lbdevice_addr2.Text = lang.GetLanguage("device_addr");
            label1.Text = lang.GetLanguage("baud");
            label9.Text = lang.GetLanguage("unit_ms");
            label10.Text = lang.GetLanguage("unit_s");
            label2.Text = lang.GetLanguage("baud");
            label12.Text = lang.GetLanguage("unit_ms");
            label11.Text = lang.GetLanguage("unit_s");
        }
        /// <summary>
        /// Runs on the form's Load event, after the constructor, so the language lookup happens
        /// once per window.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
        }

        /// <summary>
        /// Reads every selected parameter from the meter in a fixed order and writes each reply
        /// into its text box. A failed handshake ends the whole read. A failed single read only
        /// logs an error and moves on, leaving that box with its previous text.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Settings come from sys.cfg in the application folder; each ReadStrValue call
            // supplies the default used when a key is absent.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string com = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block, so a non-numeric entry throws before the
            // button is disabled or the cursor changes.
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared at the start of every read; the loop checks it before each request.
            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string metername = ini.ReadStrValue("Config", "MeterNo", "");
            string pri = ini.ReadStrValue("Config", "PriAddr", "17");
            string addr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");

            protocol.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters, so "5" becomes "05" and "17" stays
            // "17".
            protocol.SetPara(pri.PadLeft(2, '0'), addr.PadLeft(2, '0'), metername);
            protocol.Password = pwd;
            // No HLS key is set; the only credential passed is the password read above.
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittime;

            string retstr = "";
            try
            {
                // Disabling the button blocks a second click while DoEvents lets other UI events
                // run during the loop.
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure the log line shows the protocol's ReturnErrorInfo, while the dialog
                // shows the text returned through retstr; both pass through the language lookup.
                // The return still runs the finally block.
                if (!protocol.ShakingHand(ref retstr))
                {
                    (main as Main_SOLRENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(retstr));
                    return;
                }

                (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string re = string.Empty;
                // Sixteen passes: indexes 0 to 7 are the optical group and 8 to 15 the serial
                // group. The second switch relies on the same index-to-box mapping, so the two
                // switches must stay in step.
                for (int f = 0; f < 2 * 8; f++)
                {
                    // Lets the UI repaint and handle input between the blocking meter reads.
                    System.Windows.Forms.Application.DoEvents();
                    // Returning here still runs the finally block, so the port is reset and
                    // closed.
                    if (stop) return;

                    switch (f)
                    {
                        case 0:
                            // Inside a switch, continue applies to the enclosing for loop, so an
                            // unchecked group skips both the request and the result handling.
                            if (!this.ckOpticalPort.Checked) continue;
                            // Each command is a fixed prefix, the OBIS code converted by
                            // FormatData, and a four-character suffix. Across each group the
                            // suffix steps from 0200 to 0900, in the same order as the text boxes.
                            // The optical rows use 0.0.22.0.0.255 and the serial rows
                            // 0.1.22.0.0.255.
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0200";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbcomm_speed1.Text + "......");
                            break;
                        case 1:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0300";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbWindow_size_transmit1.Text + "......");
                            break;
                        case 2:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0400";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbWindow_size_receive1.Text + "......");
                            break;
                        case 3:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0500";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_transmit1.Text + "......");
                            break;
                        case 4:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0600";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_receive1.Text + "......");
                            break;
                        case 5:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0700";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbinter_octet_time_out1.Text + "......");
                            break;
                        case 6:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0800";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbinactivity_time_out1.Text + "......");
                            break;
                        case 7:
                            if (!this.ckOpticalPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.0.22.0.0.255") + "0900";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbdevice_addr1.Text + "......");
                            break;
                        case 8:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0200";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbcomm_speed2.Text + "......");
                            break;
                        case 9:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0300";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbWindow_size_transmit2.Text + "......");
                            break;
                        case 10:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0400";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbWindow_size_receive2.Text + "......");
                            break;
                        case 11:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0500";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_transmit2.Text + "......");
                            break;
                        case 12:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0600";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbmax_info_field_length_receive2.Text + "......");
                            break;
                        case 13:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0700";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbinter_octet_time_out2.Text + "......");
                            break;
                        case 14:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0800";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbinactivity_time_out2.Text + "......");
                            break;
                        case 15:
                            if (!this.ckSerialPort.Checked) continue;
                            cmd = "0017" + format.OBISToString("0.1.22.0.0.255") + "0900";
                            (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, this.lbdevice_addr2.Text + "......");
                            break;
                    }
                    // Every index 0 to 15 either sets cmd or continues, so the command sent is
                    // always the one built in this pass.
                    protocol.MeterCmd = cmd;
                    re = protocol.Read();
                    // Both null and empty replies count as failure. The previous text in the box
                    // is kept, and the loop goes on to the next parameter.
                    if (re == "" || re == null)
                    {
                        (main as Main_SOLRENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        continue;
                    }
                    (main as Main_SOLRENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    switch (f)
                    {
                        case 0:
                            // The reply is parsed as a byte n, and the speed shown is 300 × 2^n.
                            // For example, n = 5 gives 300 × 32 = 9600, and n = 0 gives 300. A
                            // reply that is not a number from 0 to 255 makes Convert.ToByte throw,
                            // which leaves the loop but still runs the finally block.
                            byte bytee = Convert.ToByte(format.GetDetailData_DLMS(re));
                            this.txtcomm_speed1.Text = (300 * Math.Pow(2, bytee)).ToString();
                            break;
                        case 1:
                            // Apart from the comm speed, every value is shown exactly as
                            // GetDetailData_DLMS returns it, with no conversion. The ms and s
                            // captions beside the timeout boxes are only labels.
                            this.txtWindow_size_transmit1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 2:
                            this.txtWindow_size_receive1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 3:
                            this.txtmax_info_field_length_transmit1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 4:
                            this.txtmax_info_field_length_receive1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 5:
                            this.txtinter_octet_time_out1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 6:
                            this.txtinactivity_time_out1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 7:
                            this.txtdevice_addr1.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 8:
                            // Same conversion as index 0, applied to the serial-port group: for
                            // example, n = 3 gives 2400.
                            byte bytec = Convert.ToByte(format.GetDetailData_DLMS(re));
                            this.txtcomm_speed2.Text = (300 * Math.Pow(2, bytec)).ToString();
                            break;
                        case 9:
                            this.txtWindow_size_transmit2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 10:
                            this.txtWindow_size_receive2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 11:
                            this.txtmax_info_field_length_transmit2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 12:
                            this.txtmax_info_field_length_receive2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 13:
                            this.txtinter_octet_time_out2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 14:
                            this.txtinactivity_time_out2.Text = format.GetDetailData_DLMS(re);
                            break;
                        case 15:
                            this.txtdevice_addr2.Text = format.GetDetailData_DLMS(re);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit: success, handshake failure, stop, or an exception. The meter
                // is reset before the port is closed. Re-enabling the button restores its earlier
                // state, because the handler can only be reached while the button is enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
        }
 
        /// <summary>
        /// Copies the Select all state onto both group check boxes. Changing a group box by hand
        /// later does not update ckAll, and toggling ckAll again overwrites both.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckOpticalPort.Checked  = ckAll.Checked;
            ckSerialPort.Checked   = ckAll.Checked;
        }
    }
}

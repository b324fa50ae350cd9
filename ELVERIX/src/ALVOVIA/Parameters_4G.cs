/*
 * A Windows Forms screen reads, writes and exports the 4G module settings of a meter over the DLMS
 * protocol. Connection settings come from sys.cfg, and each item's address comes from the
 * Command_UZ table by a fixed command ID. The address is built from the row's ClassID, its dotted
 * OBIS code and its Attribute. The read and write handlers share one pattern: handshake, then walk
 * the ticked items and log each result to the Main_ALVOVIA window. Export builds the same packed
 * values without touching the meter, and the busy flag blocks a second read or write while one
 * runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Database;
using IniFiles;
using Protocol;

namespace ELVERIX.ALVOVIA
{
    /// <summary>
    /// A form whose checkboxes pick which parameter groups to read, write or export. The read loop
    /// handles five groups, including the read-only status block. The write and export loops handle
    /// four groups, so the loop index means a different item in each handler.
    /// </summary>
    public class Parameters_4G : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckParameters;
        private System.Windows.Forms.Label lbModule_Chipsets_FW;
        private System.Windows.Forms.CheckedListBox listErrorStatus;
        private System.Windows.Forms.Label lbErrorStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbNetworkMode;
        private System.Windows.Forms.TextBox txtCSQ;
        private System.Windows.Forms.TextBox txtAppFW;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbModule_APP_FW;
        private System.Windows.Forms.TextBox txtRSRP;
        private System.Windows.Forms.TextBox txtICCID2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtRSRQ;
        private System.Windows.Forms.TextBox txtICCID1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSNR;
        private System.Windows.Forms.TextBox txtCellID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbCellID;
        private System.Windows.Forms.TextBox txtRSSI;
        private System.Windows.Forms.TextBox txtPCI;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtIMEI;
        private System.Windows.Forms.TextBox txtChipsetFW;
        private System.Windows.Forms.Label lbNetworkMode;
        private System.Windows.Forms.CheckBox ckNetworkMode;
        private System.Windows.Forms.ComboBox cbNetwork_Mode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtPhoneNumber5;
        private System.Windows.Forms.Label lbPhoneNumber5;
        private System.Windows.Forms.TextBox txtPhoneNumber4;
        private System.Windows.Forms.Label lbPhoneNumber4;
        private System.Windows.Forms.TextBox txtPhoneNumber3;
        private System.Windows.Forms.Label lbPhoneNumber3;
        private System.Windows.Forms.TextBox txtPhoneNumber2;
        private System.Windows.Forms.Label lbPhoneNumber2;
        private System.Windows.Forms.TextBox txtPhoneNumber1;
        private System.Windows.Forms.Label lbPhoneNumber1;
        private System.Windows.Forms.TextBox txtSmsCenterNumber;
        private System.Windows.Forms.Label lbSmsCenterNumber;
        private System.Windows.Forms.CheckBox ckSMS;
        private System.Windows.Forms.TextBox txtSmsPassword;
        private System.Windows.Forms.CheckBox ckSmsPassword;
        private System.Windows.Forms.ComboBox cbRoamingSwitch;
        private System.Windows.Forms.CheckBox ckRoamingSwitch;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Helpers used by every handler. lang supplies display texts by key, format converts
        /// between hex, ASCII and DLMS data, and dlg shows error dialogs.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();

        /// <summary>
        /// Kept as a plain Form and cast to Main_ALVOVIA at each log call. The constructor only
        /// ever stores a Main_ALVOVIA here.
        /// </summary>
        private Form main;
        /// <summary>
        /// Checked on each item loop pass; when true, the handler returns early and its finally
        /// block still runs. Read and write reset it to false on entry, and export does not reset
        /// it.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Set while a read or write session owns the serial port. Application.DoEvents inside the
        /// loops lets button clicks run mid-session, so both click handlers return at once while
        /// this is true.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Each handler queries this for the Command_UZ row that matches an item's command ID.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private string _metertype = "";

        /// <summary>
        /// canread and canwrite only enable or disable the Read and Write buttons. m is kept as
        /// main and cast back to Main_ALVOVIA for logging, so that cast always succeeds.
        /// </summary>
        public Parameters_4G(Main_ALVOVIA m, bool canread, bool canwrite)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container here. The base call releases the form's own
            // controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Builds the layout, wires events and sets the default texts. The texts and the list and
        /// combo items are replaced at load by GetLocalLanguage. The exceptions are cbNetwork_Mode,
        /// which keeps these seven items, and the two hidden network-mode controls, which stay
        /// invisible.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.txtSmsPassword = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtPhoneNumber5 = new System.Windows.Forms.TextBox();
            this.lbPhoneNumber5 = new System.Windows.Forms.Label();
            this.txtPhoneNumber4 = new System.Windows.Forms.TextBox();
            this.lbPhoneNumber4 = new System.Windows.Forms.Label();
            this.txtPhoneNumber3 = new System.Windows.Forms.TextBox();
            this.lbPhoneNumber3 = new System.Windows.Forms.Label();
            this.txtPhoneNumber2 = new System.Windows.Forms.TextBox();
            this.lbPhoneNumber2 = new System.Windows.Forms.Label();
            this.txtPhoneNumber1 = new System.Windows.Forms.TextBox();
            this.lbPhoneNumber1 = new System.Windows.Forms.Label();
            this.txtSmsCenterNumber = new System.Windows.Forms.TextBox();
            this.lbSmsCenterNumber = new System.Windows.Forms.Label();
            this.ckSMS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckParameters = new System.Windows.Forms.CheckBox();
            this.lbModule_Chipsets_FW = new System.Windows.Forms.Label();
            this.listErrorStatus = new System.Windows.Forms.CheckedListBox();
            this.lbErrorStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbNetworkMode = new System.Windows.Forms.ComboBox();
            this.txtCSQ = new System.Windows.Forms.TextBox();
            this.txtAppFW = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbModule_APP_FW = new System.Windows.Forms.Label();
            this.txtRSRP = new System.Windows.Forms.TextBox();
            this.txtICCID2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtRSRQ = new System.Windows.Forms.TextBox();
            this.txtICCID1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSNR = new System.Windows.Forms.TextBox();
            this.txtCellID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbCellID = new System.Windows.Forms.Label();
            this.txtRSSI = new System.Windows.Forms.TextBox();
            this.txtPCI = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtIMEI = new System.Windows.Forms.TextBox();
            this.txtChipsetFW = new System.Windows.Forms.TextBox();
            this.lbNetworkMode = new System.Windows.Forms.Label();
            this.ckNetworkMode = new System.Windows.Forms.CheckBox();
            this.cbNetwork_Mode = new System.Windows.Forms.ComboBox();
            this.ckSmsPassword = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.cbRoamingSwitch = new System.Windows.Forms.ComboBox();
            this.ckRoamingSwitch = new System.Windows.Forms.CheckBox();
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
            this.gbMeterPara.Controls.Add(this.txtSmsPassword);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckNetworkMode);
            this.gbMeterPara.Controls.Add(this.cbNetwork_Mode);
            this.gbMeterPara.Controls.Add(this.cbRoamingSwitch);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.ckRoamingSwitch);
            this.gbMeterPara.Controls.Add(this.ckSmsPassword);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(971, 503);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // txtSmsPassword
            // 
            this.txtSmsPassword.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtSmsPassword.Location = new System.Drawing.Point(482, 253);
            this.txtSmsPassword.MaxLength = 15;
            this.txtSmsPassword.Name = "txtSmsPassword";
            this.txtSmsPassword.Size = new System.Drawing.Size(346, 22);
            this.txtSmsPassword.TabIndex = 129;
            this.txtSmsPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSmsPassword_KeyPress);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtPhoneNumber5);
            this.groupBox2.Controls.Add(this.lbPhoneNumber5);
            this.groupBox2.Controls.Add(this.txtPhoneNumber4);
            this.groupBox2.Controls.Add(this.lbPhoneNumber4);
            this.groupBox2.Controls.Add(this.txtPhoneNumber3);
            this.groupBox2.Controls.Add(this.lbPhoneNumber3);
            this.groupBox2.Controls.Add(this.txtPhoneNumber2);
            this.groupBox2.Controls.Add(this.lbPhoneNumber2);
            this.groupBox2.Controls.Add(this.txtPhoneNumber1);
            this.groupBox2.Controls.Add(this.lbPhoneNumber1);
            this.groupBox2.Controls.Add(this.txtSmsCenterNumber);
            this.groupBox2.Controls.Add(this.lbSmsCenterNumber);
            this.groupBox2.Controls.Add(this.ckSMS);
            this.groupBox2.Location = new System.Drawing.Point(472, 27);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(376, 190);
            this.groupBox2.TabIndex = 128;
            this.groupBox2.TabStop = false;
            // 
            // txtPhoneNumber5
            // 
            this.txtPhoneNumber5.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhoneNumber5.Location = new System.Drawing.Point(143, 155);
            this.txtPhoneNumber5.MaxLength = 15;
            this.txtPhoneNumber5.Name = "txtPhoneNumber5";
            this.txtPhoneNumber5.Size = new System.Drawing.Size(214, 22);
            this.txtPhoneNumber5.TabIndex = 40;
            // 
            // lbPhoneNumber5
            // 
            this.lbPhoneNumber5.AutoSize = true;
            this.lbPhoneNumber5.Location = new System.Drawing.Point(8, 158);
            this.lbPhoneNumber5.Name = "lbPhoneNumber5";
            this.lbPhoneNumber5.Size = new System.Drawing.Size(96, 14);
            this.lbPhoneNumber5.TabIndex = 39;
            this.lbPhoneNumber5.Text = "Phone Number 5";
            // 
            // txtPhoneNumber4
            // 
            this.txtPhoneNumber4.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhoneNumber4.Location = new System.Drawing.Point(143, 128);
            this.txtPhoneNumber4.MaxLength = 15;
            this.txtPhoneNumber4.Name = "txtPhoneNumber4";
            this.txtPhoneNumber4.Size = new System.Drawing.Size(214, 22);
            this.txtPhoneNumber4.TabIndex = 38;
            // 
            // lbPhoneNumber4
            // 
            this.lbPhoneNumber4.AutoSize = true;
            this.lbPhoneNumber4.Location = new System.Drawing.Point(8, 131);
            this.lbPhoneNumber4.Name = "lbPhoneNumber4";
            this.lbPhoneNumber4.Size = new System.Drawing.Size(96, 14);
            this.lbPhoneNumber4.TabIndex = 37;
            this.lbPhoneNumber4.Text = "Phone Number 4";
            // 
            // txtPhoneNumber3
            // 
            this.txtPhoneNumber3.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhoneNumber3.Location = new System.Drawing.Point(143, 101);
            this.txtPhoneNumber3.MaxLength = 15;
            this.txtPhoneNumber3.Name = "txtPhoneNumber3";
            this.txtPhoneNumber3.Size = new System.Drawing.Size(214, 22);
            this.txtPhoneNumber3.TabIndex = 36;
            // 
            // lbPhoneNumber3
            // 
            this.lbPhoneNumber3.AutoSize = true;
            this.lbPhoneNumber3.Location = new System.Drawing.Point(8, 104);
            this.lbPhoneNumber3.Name = "lbPhoneNumber3";
            this.lbPhoneNumber3.Size = new System.Drawing.Size(96, 14);
            this.lbPhoneNumber3.TabIndex = 35;
            this.lbPhoneNumber3.Text = "Phone Number 3";
            // 
            // txtPhoneNumber2
            // 
            this.txtPhoneNumber2.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhoneNumber2.Location = new System.Drawing.Point(142, 74);
            this.txtPhoneNumber2.MaxLength = 15;
            this.txtPhoneNumber2.Name = "txtPhoneNumber2";
            this.txtPhoneNumber2.Size = new System.Drawing.Size(214, 22);
            this.txtPhoneNumber2.TabIndex = 34;
            // 
            // lbPhoneNumber2
            // 
            this.lbPhoneNumber2.AutoSize = true;
            this.lbPhoneNumber2.Location = new System.Drawing.Point(7, 77);
            this.lbPhoneNumber2.Name = "lbPhoneNumber2";
            this.lbPhoneNumber2.Size = new System.Drawing.Size(96, 14);
            this.lbPhoneNumber2.TabIndex = 33;
            this.lbPhoneNumber2.Text = "Phone Number 2";
            // 
            // txtPhoneNumber1
            // 
            this.txtPhoneNumber1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPhoneNumber1.Location = new System.Drawing.Point(142, 47);
            this.txtPhoneNumber1.MaxLength = 15;
            this.txtPhoneNumber1.Name = "txtPhoneNumber1";
            this.txtPhoneNumber1.Size = new System.Drawing.Size(214, 22);
            this.txtPhoneNumber1.TabIndex = 32;
            // 
            // lbPhoneNumber1
            // 
            this.lbPhoneNumber1.AutoSize = true;
            this.lbPhoneNumber1.Location = new System.Drawing.Point(7, 50);
            this.lbPhoneNumber1.Name = "lbPhoneNumber1";
            this.lbPhoneNumber1.Size = new System.Drawing.Size(96, 14);
            this.lbPhoneNumber1.TabIndex = 31;
            this.lbPhoneNumber1.Text = "Phone Number 1";
            // 
            // txtSmsCenterNumber
            // 
            this.txtSmsCenterNumber.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtSmsCenterNumber.Location = new System.Drawing.Point(143, 20);
            this.txtSmsCenterNumber.MaxLength = 15;
            this.txtSmsCenterNumber.Name = "txtSmsCenterNumber";
            this.txtSmsCenterNumber.Size = new System.Drawing.Size(214, 22);
            this.txtSmsCenterNumber.TabIndex = 30;
            // 
            // lbSmsCenterNumber
            // 
            this.lbSmsCenterNumber.AutoSize = true;
            this.lbSmsCenterNumber.Location = new System.Drawing.Point(8, 25);
            this.lbSmsCenterNumber.Name = "lbSmsCenterNumber";
            this.lbSmsCenterNumber.Size = new System.Drawing.Size(113, 14);
            this.lbSmsCenterNumber.TabIndex = 29;
            this.lbSmsCenterNumber.Text = "SMS Center Number";
            // 
            // ckSMS
            // 
            this.ckSMS.AutoSize = true;
            this.ckSMS.Location = new System.Drawing.Point(6, 0);
            this.ckSMS.Name = "ckSMS";
            this.ckSMS.Size = new System.Drawing.Size(72, 18);
            this.ckSMS.TabIndex = 28;
            this.ckSMS.Text = "SMS参数";
            this.ckSMS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckParameters);
            this.groupBox1.Controls.Add(this.lbModule_Chipsets_FW);
            this.groupBox1.Controls.Add(this.listErrorStatus);
            this.groupBox1.Controls.Add(this.lbErrorStatus);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbNetworkMode);
            this.groupBox1.Controls.Add(this.txtCSQ);
            this.groupBox1.Controls.Add(this.txtAppFW);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lbModule_APP_FW);
            this.groupBox1.Controls.Add(this.txtRSRP);
            this.groupBox1.Controls.Add(this.txtICCID2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtRSRQ);
            this.groupBox1.Controls.Add(this.txtICCID1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.txtSNR);
            this.groupBox1.Controls.Add(this.txtCellID);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbCellID);
            this.groupBox1.Controls.Add(this.txtRSSI);
            this.groupBox1.Controls.Add(this.txtPCI);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.txtIMEI);
            this.groupBox1.Controls.Add(this.txtChipsetFW);
            this.groupBox1.Controls.Add(this.lbNetworkMode);
            this.groupBox1.Location = new System.Drawing.Point(23, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(443, 396);
            this.groupBox1.TabIndex = 127;
            this.groupBox1.TabStop = false;
            // 
            // ckParameters
            // 
            this.ckParameters.AutoSize = true;
            this.ckParameters.Location = new System.Drawing.Point(13, 0);
            this.ckParameters.Name = "ckParameters";
            this.ckParameters.Size = new System.Drawing.Size(140, 18);
            this.ckParameters.TabIndex = 120;
            this.ckParameters.Text = "Paramters(read only)";
            this.ckParameters.UseVisualStyleBackColor = true;
            // 
            // lbModule_Chipsets_FW
            // 
            this.lbModule_Chipsets_FW.AutoSize = true;
            this.lbModule_Chipsets_FW.Location = new System.Drawing.Point(5, 336);
            this.lbModule_Chipsets_FW.Name = "lbModule_Chipsets_FW";
            this.lbModule_Chipsets_FW.Size = new System.Drawing.Size(119, 14);
            this.lbModule_Chipsets_FW.TabIndex = 119;
            this.lbModule_Chipsets_FW.Text = "Module Chipsets FW";
            // 
            // listErrorStatus
            // 
            this.listErrorStatus.Enabled = false;
            this.listErrorStatus.FormattingEnabled = true;
            this.listErrorStatus.Items.AddRange(new object[] {
            "bit 0 - module failed to initialize AT",
            "bit 1 - PIN code error",
            "bit 2 - SIM card detection failed",
            "bit 3 - network registration failed",
            "bit 4 - PS registration error",
            "bit 5 - PDP activation failed"});
            this.listErrorStatus.Location = new System.Drawing.Point(143, 22);
            this.listErrorStatus.Name = "listErrorStatus";
            this.listErrorStatus.Size = new System.Drawing.Size(283, 106);
            this.listErrorStatus.TabIndex = 92;
            // 
            // lbErrorStatus
            // 
            this.lbErrorStatus.AutoSize = true;
            this.lbErrorStatus.Location = new System.Drawing.Point(41, 22);
            this.lbErrorStatus.Name = "lbErrorStatus";
            this.lbErrorStatus.Size = new System.Drawing.Size(69, 14);
            this.lbErrorStatus.TabIndex = 86;
            this.lbErrorStatus.Text = "Error Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(95, 139);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 14);
            this.label2.TabIndex = 88;
            this.label2.Text = "CSQ";
            // 
            // cbNetworkMode
            // 
            this.cbNetworkMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkMode.FormattingEnabled = true;
            this.cbNetworkMode.Items.AddRange(new object[] {
            "Auto mode",
            "4g network",
            "3g network",
            "2g network",
            "lte-cat m",
            "lte-cat Nb",
            "NB Priority(FAST SWITCH)",
            "LTE-CAT NB(NO FAST SWITCH)"});
            this.cbNetworkMode.Location = new System.Drawing.Point(143, 359);
            this.cbNetworkMode.Name = "cbNetworkMode";
            this.cbNetworkMode.Size = new System.Drawing.Size(283, 22);
            this.cbNetworkMode.TabIndex = 116;
            // 
            // txtCSQ
            // 
            this.txtCSQ.Location = new System.Drawing.Point(143, 135);
            this.txtCSQ.Name = "txtCSQ";
            this.txtCSQ.ReadOnly = true;
            this.txtCSQ.Size = new System.Drawing.Size(111, 22);
            this.txtCSQ.TabIndex = 89;
            // 
            // txtAppFW
            // 
            this.txtAppFW.Location = new System.Drawing.Point(143, 305);
            this.txtAppFW.Name = "txtAppFW";
            this.txtAppFW.ReadOnly = true;
            this.txtAppFW.Size = new System.Drawing.Size(283, 22);
            this.txtAppFW.TabIndex = 115;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(278, 139);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 14);
            this.label3.TabIndex = 90;
            this.label3.Text = "RSRP";
            // 
            // lbModule_APP_FW
            // 
            this.lbModule_APP_FW.AutoSize = true;
            this.lbModule_APP_FW.Location = new System.Drawing.Point(35, 309);
            this.lbModule_APP_FW.Name = "lbModule_APP_FW";
            this.lbModule_APP_FW.Size = new System.Drawing.Size(91, 14);
            this.lbModule_APP_FW.TabIndex = 114;
            this.lbModule_APP_FW.Text = "Module APP FW";
            // 
            // txtRSRP
            // 
            this.txtRSRP.Location = new System.Drawing.Point(315, 135);
            this.txtRSRP.Name = "txtRSRP";
            this.txtRSRP.ReadOnly = true;
            this.txtRSRP.Size = new System.Drawing.Size(111, 22);
            this.txtRSRP.TabIndex = 93;
            // 
            // txtICCID2
            // 
            this.txtICCID2.Location = new System.Drawing.Point(143, 278);
            this.txtICCID2.Name = "txtICCID2";
            this.txtICCID2.ReadOnly = true;
            this.txtICCID2.Size = new System.Drawing.Size(283, 22);
            this.txtICCID2.TabIndex = 113;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(87, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 14);
            this.label4.TabIndex = 94;
            this.label4.Text = "RSRQ";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(58, 282);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 14);
            this.label13.TabIndex = 112;
            this.label13.Text = "SIM2 ICCID";
            // 
            // txtRSRQ
            // 
            this.txtRSRQ.Location = new System.Drawing.Point(143, 162);
            this.txtRSRQ.Name = "txtRSRQ";
            this.txtRSRQ.ReadOnly = true;
            this.txtRSRQ.Size = new System.Drawing.Size(111, 22);
            this.txtRSRQ.TabIndex = 95;
            // 
            // txtICCID1
            // 
            this.txtICCID1.Location = new System.Drawing.Point(143, 249);
            this.txtICCID1.Name = "txtICCID1";
            this.txtICCID1.ReadOnly = true;
            this.txtICCID1.Size = new System.Drawing.Size(283, 22);
            this.txtICCID1.TabIndex = 111;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(283, 166);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 14);
            this.label5.TabIndex = 96;
            this.label5.Text = "SNR";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(58, 253);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(64, 14);
            this.label12.TabIndex = 110;
            this.label12.Text = "SIM1 ICCID";
            // 
            // txtSNR
            // 
            this.txtSNR.Location = new System.Drawing.Point(315, 162);
            this.txtSNR.Name = "txtSNR";
            this.txtSNR.ReadOnly = true;
            this.txtSNR.Size = new System.Drawing.Size(111, 22);
            this.txtSNR.TabIndex = 97;
            // 
            // txtCellID
            // 
            this.txtCellID.Location = new System.Drawing.Point(143, 216);
            this.txtCellID.Name = "txtCellID";
            this.txtCellID.ReadOnly = true;
            this.txtCellID.Size = new System.Drawing.Size(111, 22);
            this.txtCellID.TabIndex = 109;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(92, 193);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 14);
            this.label6.TabIndex = 98;
            this.label6.Text = "RSSI";
            // 
            // lbCellID
            // 
            this.lbCellID.AutoSize = true;
            this.lbCellID.Location = new System.Drawing.Point(79, 220);
            this.lbCellID.Name = "lbCellID";
            this.lbCellID.Size = new System.Drawing.Size(43, 14);
            this.lbCellID.TabIndex = 108;
            this.lbCellID.Text = "Cell ID";
            // 
            // txtRSSI
            // 
            this.txtRSSI.Location = new System.Drawing.Point(143, 189);
            this.txtRSSI.Name = "txtRSSI";
            this.txtRSSI.ReadOnly = true;
            this.txtRSSI.Size = new System.Drawing.Size(111, 22);
            this.txtRSSI.TabIndex = 99;
            // 
            // txtPCI
            // 
            this.txtPCI.Location = new System.Drawing.Point(315, 189);
            this.txtPCI.Name = "txtPCI";
            this.txtPCI.ReadOnly = true;
            this.txtPCI.Size = new System.Drawing.Size(111, 22);
            this.txtPCI.TabIndex = 107;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(280, 220);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(31, 14);
            this.label7.TabIndex = 100;
            this.label7.Text = "IMEI";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(288, 193);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 14);
            this.label10.TabIndex = 106;
            this.label10.Text = "PCI";
            // 
            // txtIMEI
            // 
            this.txtIMEI.Location = new System.Drawing.Point(315, 216);
            this.txtIMEI.Name = "txtIMEI";
            this.txtIMEI.ReadOnly = true;
            this.txtIMEI.Size = new System.Drawing.Size(111, 22);
            this.txtIMEI.TabIndex = 101;
            // 
            // txtChipsetFW
            // 
            this.txtChipsetFW.Location = new System.Drawing.Point(143, 332);
            this.txtChipsetFW.Name = "txtChipsetFW";
            this.txtChipsetFW.ReadOnly = true;
            this.txtChipsetFW.Size = new System.Drawing.Size(283, 22);
            this.txtChipsetFW.TabIndex = 105;
            // 
            // lbNetworkMode
            // 
            this.lbNetworkMode.AutoSize = true;
            this.lbNetworkMode.Location = new System.Drawing.Point(41, 363);
            this.lbNetworkMode.Name = "lbNetworkMode";
            this.lbNetworkMode.Size = new System.Drawing.Size(86, 14);
            this.lbNetworkMode.TabIndex = 102;
            this.lbNetworkMode.Text = "Network Mode";
            // 
            // ckNetworkMode
            // 
            this.ckNetworkMode.AutoSize = true;
            this.ckNetworkMode.Location = new System.Drawing.Point(303, 471);
            this.ckNetworkMode.Name = "ckNetworkMode";
            this.ckNetworkMode.Size = new System.Drawing.Size(105, 18);
            this.ckNetworkMode.TabIndex = 126;
            this.ckNetworkMode.Text = "Network Mode";
            this.ckNetworkMode.UseVisualStyleBackColor = true;
            this.ckNetworkMode.Visible = false;
            // 
            // cbNetwork_Mode
            // 
            this.cbNetwork_Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetwork_Mode.FormattingEnabled = true;
            this.cbNetwork_Mode.Items.AddRange(new object[] {
            "automatic mode",
            "4g network",
            "3g network",
            "2g network",
            "lte-cat m",
            "lte-cat Nb",
            "NB(no fast switch)"});
            this.cbNetwork_Mode.Location = new System.Drawing.Point(430, 469);
            this.cbNetwork_Mode.Name = "cbNetwork_Mode";
            this.cbNetwork_Mode.Size = new System.Drawing.Size(195, 22);
            this.cbNetwork_Mode.TabIndex = 125;
            this.cbNetwork_Mode.Visible = false;
            // 
            // ckSmsPassword
            // 
            this.ckSmsPassword.AutoSize = true;
            this.ckSmsPassword.Location = new System.Drawing.Point(482, 229);
            this.ckSmsPassword.Name = "ckSmsPassword";
            this.ckSmsPassword.Size = new System.Drawing.Size(159, 18);
            this.ckSmsPassword.TabIndex = 28;
            this.ckSmsPassword.Text = "SMS One-Time Password";
            this.ckSmsPassword.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(971, 546);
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
            this.panel2.Size = new System.Drawing.Size(971, 43);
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
            // cbRoamingSwitch
            // 
            this.cbRoamingSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoamingSwitch.FormattingEnabled = true;
            this.cbRoamingSwitch.Items.AddRange(new object[] {
            "Turn on roaming",
            "Turn off roaming"});
            this.cbRoamingSwitch.Location = new System.Drawing.Point(482, 305);
            this.cbRoamingSwitch.Name = "cbRoamingSwitch";
            this.cbRoamingSwitch.Size = new System.Drawing.Size(347, 22);
            this.cbRoamingSwitch.TabIndex = 116;
            // 
            // ckRoamingSwitch
            // 
            this.ckRoamingSwitch.AutoSize = true;
            this.ckRoamingSwitch.Location = new System.Drawing.Point(482, 281);
            this.ckRoamingSwitch.Name = "ckRoamingSwitch";
            this.ckRoamingSwitch.Size = new System.Drawing.Size(181, 18);
            this.ckRoamingSwitch.TabIndex = 28;
            this.ckRoamingSwitch.Text = "GPRS roaming enable switch";
            this.ckRoamingSwitch.UseVisualStyleBackColor = true;
            // 
            // Parameters_4G
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(971, 546);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "Parameters_4G";
            this.Text = "4G Parameters";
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
        /// Replaces the designer texts with language texts looked up by key. The list and combo
        /// items are cleared and re-added, which also clears any selection they held.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = this.lang.GetLanguage("4GParamters");
            this.btnReadMeter.Text = this.lang.GetLanguage("Read");
            this.btnWriteMeter.Text = this.lang.GetLanguage("Write");
            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            this.ckAll.Text = this.lang.GetLanguage("SelectAll");
            this.ckNetworkMode.Text = this.lang.GetLanguage("NetworkMode");
            this.ckParameters.Text = this.lang.GetLanguage("Parameters") + "(" + this.lang.GetLanguage("ReadOnly") + ")";
            this.lbErrorStatus.Text = this.lang.GetLanguage("ErrorStatus");
            // Exactly six items are added because DisplayData sets check states on indices 0 to 5,
            // one per error bit. Fewer items would make those calls throw.
            this.listErrorStatus.Items.Clear();
            for (int i = 0; i < 6; i++)
                this.listErrorStatus.Items.Add(this.lang.GetLanguage("listErrorStatus" + i.ToString()));
            this.lbCellID.Text = this.lang.GetLanguage("SellID");
            this.lbModule_APP_FW.Text = this.lang.GetLanguage("Module_APP_FW");
            this.lbModule_Chipsets_FW.Text = this.lang.GetLanguage("Module_Chipsets_FW");
            this.lbNetworkMode.Text = this.lang.GetLanguage("NetworkMode");
            this.cbNetworkMode.Items.Clear();
            // Ten entries, from NetworkMode0 to NetworkMode9, replace the eight designer items.
            // DisplayData can therefore select indices 0 to 9 only, and a larger value from the
            // meter would throw.
            for (int i = 0; i <= 9; i++)
                this.cbNetworkMode.Items.Add(this.lang.GetLanguage("NetworkMode" + i.ToString()));

            this.ckSMS.Text = this.lang.GetLanguage("SMS parameters");
            this.lbSmsCenterNumber.Text = this.lang.GetLanguage("SMS center number");
            this.lbPhoneNumber1.Text = this.lang.GetLanguage("Phone number") + " 1";
            this.lbPhoneNumber2.Text = this.lang.GetLanguage("Phone number") + " 2";
            this.lbPhoneNumber3.Text = this.lang.GetLanguage("Phone number") + " 3";
            this.lbPhoneNumber4.Text = this.lang.GetLanguage("Phone number") + " 4";
            this.lbPhoneNumber5.Text = this.lang.GetLanguage("Phone number") + " 5";
            this.ckSmsPassword.Text = this.lang.GetLanguage("SMS One-Time Password");
            this.ckRoamingSwitch.Text = this.lang.GetLanguage("GPRS roaming enable switch");

            // Two entries are added, so SelectedIndex 0 and 1 are the only values the roaming
            // write sends and the only ones a read can select.
            this.cbRoamingSwitch.Items.Clear();
            this.cbRoamingSwitch.Items.Add(this.lang.GetLanguage("Turn on roaming"));
            this.cbRoamingSwitch.Items.Add(this.lang.GetLanguage("Turn off roaming"));
        }

        /// <summary>
        /// Runs once when the form loads. Texts are localised first, and the default selections are
        /// made after that.
        /// </summary>
        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();

            this.btnExportCfg.Text = this.lang.GetLanguage("Export");
            // These selections must come after GetLocalLanguage. Its Items.Clear on the roaming
            // combo would otherwise drop the selection and leave the index at -1.
            this.cbNetwork_Mode.SelectedIndex = 0;
            this.cbRoamingSwitch.SelectedIndex = 0;
            
        }

        /// <summary>
        /// Opens a DLMS session and reads each ticked group into the form. The flow is handshake,
        /// then for each item a table lookup, address build, read and decode. The port is always
        /// reset and closed at the end.
        /// </summary>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // DoEvents in the loop below can deliver another click, and this guard keeps a second
            // session from opening the same port.
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // Settings fall back to COM1, 1200 baud, 200 and 1500 for the sleep and wait times,
            // and 17 for PriAddr when sys.cfg lacks them. Convert.ToInt32 throws on a non-numeric
            // entry before any port is opened.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strPort = ini.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint uLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(strPort, nBaudRate);
            // Both addresses are left-padded to two characters; for example, MeterAddr "5" becomes
            // "05" and an empty one becomes "00". A value already two or more characters long
            // passes unchanged.
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = strPassword;
            p.HLSkey = null;
            p.SleeppingTime = nSleeppingTime;
            p.WaittingTime = nWaittingTime;

            string detailInfo = "";

            // There is no catch block, so an exception from the protocol, the database or a
            // conversion leaves the handler. The finally block still closes the port and clears
            // busy first.
            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake must succeed before any item is read. On failure it logs the
                // protocol error, shows detailInfo in a dialog and stops the whole read.
                bool bSuc = p.ShakingHand(ref detailInfo);
                if (!bSuc)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(detailInfo));
                    // This return still passes through the finally block, so the port is reset and
                    // closed even after a failed handshake.
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                    string strCmd = string.Empty;
                    string strObis = string.Empty;
                    int nDateFormat = 0;

                    // The index means 0 = hidden network mode, 1 = read-only status block, 2 = SMS
                    // numbers, 3 = SMS password and 4 = roaming switch. The same index picks the
                    // decoder in the second switch below.
                    for (int i = 0; i < 5; i++)
                    {
                        // Pumps pending window messages so the log and the UI refresh during a
                        // long read. It is also the only point where the stop flag can change
                        // before the check.
                        System.Windows.Forms.Application.DoEvents();
                        if (stop)
                            return;

                        // Reset on each pass so the table lookup below never reuses the previous
                        // item's command ID. Unticked items continue before reaching the lookup.
                        nDateFormat = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckNetworkMode.Checked) continue;
                                nDateFormat = 500060;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckNetworkMode.Text + "......");
                                break;
                            case 1:
                                if (!this.ckParameters.Checked) continue;
                                nDateFormat = 500061;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckParameters.Text + "......");
                                break;
                            case 2:
                                if (!this.ckSMS.Checked) continue;
                                nDateFormat = 500098;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckSMS.Text + "......");
                                break;
                            case 3:
                                if (!this.ckSmsPassword.Checked) continue;
                                nDateFormat = 500099;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckSmsPassword.Text + "......");
                                break;
                            case 4:
                                if (!this.ckRoamingSwitch.Checked) continue;
                                nDateFormat = 500100;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckRoamingSwitch.Text + "......");
                                break;
                        }

                        // The command ID is the only key into Command_UZ. The first matching row
                        // supplies the class, the OBIS code and the attribute.
                        strCmd = "Select * From Command_UZ Where CmdID={0}";
                        strCmd = string.Format(strCmd, nDateFormat);
                        DataTable DT = database.GetTable(strCmd);
                        // With no row the item is skipped silently. Its name is already in the
                        // log, and no Success or Failure follows it.
                        if (DT.Rows.Count == 0)
                        {
                            continue;
                        }

                        string strClassID = "";
                        int nValueLen = 0;

                        strCmd = DT.Rows[0]["Obis"].ToString();
                        int nCmdID = Convert.ToInt32(DT.Rows[0]["CmdID"].ToString());

                        // The dotted decimal OBIS code becomes twelve hex characters. For example,
                        // "0.0.96.1.0.255" gives 00, 00, 60, 01, 00 and FF, that is
                        // "0000600100FF". A part above 255 or not numeric makes Convert.ToByte
                        // throw.
                        string[] arrObis = strCmd.Split('.');
                        strCmd = "";
                        for (int j = 0; j < arrObis.Length; j++)
                        {
                            strCmd += Convert.ToByte(arrObis[j]).ToString("X2");
                        }

                        // The meter address is ClassID, then the OBIS hex, then Attribute, joined
                        // exactly as stored in the table. For example, "0001", "0000600100FF" and
                        // "02" give "00010000600100FF02".
                        strObis = DT.Rows[0]["ClassID"].ToString() + strCmd + DT.Rows[0]["Attribute"].ToString();

                        p.MeterCmd = strObis;
                        // Read returns the reply as a hex string. An empty or null reply counts as
                        // a communication failure, and the loop goes on to the next ticked item.
                        strCmd = p.Read();
                        if (strCmd == ""||strCmd == null)
                        {
                            // 通讯失败
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            continue;
                        }
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        // Each reply is decoded by the same index that chose it. Case 1 and case 2
                        // hand the raw reply to parsers that expect a fixed layout.
                        switch (i)
                        {
                            case 0:
                                // The decoded number is used directly as the index into the seven
                                // cbNetwork_Mode items. A value of 7 or more would throw.
                                this.cbNetwork_Mode.SelectedIndex = Convert.ToInt16(this.format.GetDetailData_DLMS(strCmd));
                                break;
                            case 1:
                                this.DisplayData(strCmd);
                                break;
                            case 2:
                                this.DisplaySMSString(strCmd);
                                break;
                            case 3:
                                // The password is returned as hex-encoded ASCII and converted back
                                // to text for the box.
                                this.txtSmsPassword.Text = this.format.StrHexToAsc(this.format.GetDetailData_DLMS(strCmd));
                                break;
                            case 4:
                                this.cbRoamingSwitch.SelectedIndex = Convert.ToInt16(this.format.GetDetailData_DLMS(strCmd));
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including a failed handshake, a stop and an exception.
                // It resets the meter link, closes the port, restores the cursor and clears busy.
                p.ResetMeter();
                p.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Splits an SMS reply into six fixed-width entries: the centre number and then phone
        /// numbers 1 to 5, in the same order GetSMSString writes them.
        /// </summary>
        private void DisplaySMSString(string data)
        {
            // Drops the first four hex characters of the whole reply, the two bytes in front of
            // the six entries.
            data = data.Substring(4);

            for (int i = 0; i < 6; i++)
            {
                // Each entry is 34 hex characters, a four-character header plus 30 characters for
                // 15 bytes. Entry 2 starts at offset 68 and entry 5 at 170, so the reply must hold
                // at least 204 characters after the strip or Substring throws.
                string strData = data.Substring(i * 34, 34);
                // Trimming removes the trailing spaces that GetSMSString adds to pad each number
                // to 15 characters.
                strData = format.StrHexToAsc(format.GetDetailData_DLMS(strData)).Trim();
                switch (i)
                {
                    case 0:
                        this.txtSmsCenterNumber.Text = strData;
                        break;
                    case 1:
                        this.txtPhoneNumber1.Text = strData;
                        break;
                    case 2:
                        this.txtPhoneNumber2.Text = strData;
                        break;
                    case 3:
                        this.txtPhoneNumber3.Text = strData;
                        break;
                    case 4:
                        this.txtPhoneNumber4.Text = strData;
                        break;
                    case 5:
                        this.txtPhoneNumber5.Text = strData;
                        break;
                }
            }
           
        }

        /// <summary>
        /// Parses the read-only status reply into the error list, the signal fields, the SIM
        /// identifiers, the firmware texts and the network mode combo.
        /// </summary>
        private void DisplayData(string s)
        {
            // The first four hex characters are replaced with the fixed "020E" before the reply
            // goes to GetDetailData_DLMS_Special. The rest of the reply is kept unchanged.
            s = "020E" + s.Substring(4);

            string tmp = format.GetDetailData_DLMS_Special(s);
            // The parser's result is split on commas and indexed from 0 to 12. A reply with fewer
            // fields throws IndexOutOfRangeException at the first missing index.
            string[] info = tmp.Split(',');
            // The first field is a bit mask in which bits 0 to 5 map to list items 0 to 5; each
            // item is checked or cleared, so the previous read's marks never carry over.
            ushort nInfo = Convert.ToUInt16(format.GetDetailData_DLMS(info[0]));
            // For example, nInfo 0x05 sets bits 0 and 2, so only items 0 and 2 are checked.
            if ((nInfo & 0X01) == 0X01)
                this.listErrorStatus.SetItemCheckState(0,CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(0, CheckState.Unchecked);
            if ((nInfo & 0X02) == 0X02)
                this.listErrorStatus.SetItemCheckState(1, CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(1, CheckState.Unchecked);
            if ((nInfo & 0X04) == 0X04)
                this.listErrorStatus.SetItemCheckState(2, CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(2, CheckState.Unchecked);
            if ((nInfo & 0X08) == 0X08)
                this.listErrorStatus.SetItemCheckState(3, CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(3, CheckState.Unchecked);
            if ((nInfo & 0X10) == 0X10)
                this.listErrorStatus.SetItemCheckState(4, CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(4, CheckState.Unchecked);
            if ((nInfo & 0X20) == 0X20)
                this.listErrorStatus.SetItemCheckState(5, CheckState.Checked);
            else
                this.listErrorStatus.SetItemCheckState(5, CheckState.Unchecked);

            // The signal values are shown as decoded, and only IMEI, ICCIDs and firmware are
            // converted from hex to ASCII.
            this.txtCSQ.Text = format.GetDetailData_DLMS(info[1]);
            this.txtRSRP.Text = format.GetDetailData_DLMS(info[2]);
            this.txtRSRQ.Text = format.GetDetailData_DLMS(info[3]);
            this.txtSNR.Text = format.GetDetailData_DLMS(info[4]);
            this.txtRSSI.Text = format.GetDetailData_DLMS(info[5]);
            this.txtPCI.Text = format.GetDetailData_DLMS(info[6]);
            this.txtCellID.Text = format.GetDetailData_DLMS(info[7]);
            this.txtIMEI.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info[8]));

            // Field 9 holds both ICCIDs in one value, separated by ';'. Without the separator,
            // ccid[1] does not exist and the assignment throws.
            tmp = format.GetDetailData_DLMS(info[9]);
            string[] ccid = tmp.Split(';');
            this.txtICCID1.Text = format.StrHexToAsc(ccid[0]);
            this.txtICCID2.Text = format.StrHexToAsc(ccid[1]);

            this.txtAppFW.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info[10]));
            this.txtChipsetFW.Text = format.StrHexToAsc(format.GetDetailData_DLMS(info[11]));
            // The mode must fit a byte and stay below the ten localised items, or Convert.ToByte
            // or SelectedIndex throws.
            byte nNetworkMode = Convert.ToByte(format.GetDetailData_DLMS(info[12]));
            this.cbNetworkMode.SelectedIndex = nNetworkMode;
        }

        /// <summary>
        /// Opens a DLMS session and writes each ticked item, using the same settings, guards and
        /// cleanup as the read handler. Items whose table row is missing or whose write fails are
        /// logged or skipped, and the loop continues.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            if (busy) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string strPort = ini.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint uLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", "");

            p.SetCom(strPort, nBaudRate);
            p.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            p.Password = strPassword;
            p.HLSkey = null;
            p.SleeppingTime = nSleeppingTime;
            p.WaittingTime = nWaittingTime;

            string detailInfo = "";

            try
            {
                busy = true;
                this.Cursor = Cursors.WaitCursor;

                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                bool bSuc = p.ShakingHand(ref detailInfo);
                if (!bSuc)
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(detailInfo));
                    return;
                }
                else
                {
                    ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, lang.GetLanguage("Success") + "\r");

                    string strCmd = string.Empty;
                    string strObis = string.Empty;
                    string strWrite = string.Empty;
                    int nDateFormat = 0;

                    // Four items, because the read-only status block is never written: 0 = hidden
                    // network mode, 1 = SMS numbers, 2 = SMS password and 3 = roaming switch.
                    // Export uses the same order.
                    for (int i = 0; i < 4; i++)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        if (stop)
                            return;

                        nDateFormat = 0;
                        switch (i)
                        {
                            case 0:
                                if (!this.ckNetworkMode.Checked) continue;
                                nDateFormat = 500060;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckNetworkMode.Text + "......");
                                // Combo choices are sent as their index in decimal text. The
                                // DataType column decides how PackDlmsFormatData encodes it.
                                strWrite = this.cbNetwork_Mode.SelectedIndex.ToString();
                                break;
                            case 1:
                                if (!this.ckSMS.Checked) continue;
                                nDateFormat = 500098;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckSMS.Text + "......");
                                // The SMS value is the six '&'-joined entries built by
                                // GetSMSString.
                                strWrite = GetSMSString();
                                break;
                            case 2:
                                if (!this.ckSmsPassword.Checked) continue;
                                nDateFormat = 500099;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckSmsPassword.Text + "......");
                                // The password is sent as hex-encoded ASCII, the inverse of the
                                // read-side StrHexToAsc.
                                strWrite = this.format.AscToStrHex(this.txtSmsPassword.Text);
                                break;
                            case 3:
                                if (!this.ckRoamingSwitch.Checked) continue;
                                nDateFormat = 500100;
                                ((Main_ALVOVIA)main).WriteLogInRichedit(System.Drawing.Color.Black, this.ckRoamingSwitch.Text + "......");
                                strWrite = this.cbRoamingSwitch.SelectedIndex.ToString();
                                break;
                        }

                        strCmd = "Select * From Command_UZ Where CmdID={0}";
                        strCmd = string.Format(strCmd, nDateFormat);
                        DataTable DT = database.GetTable(strCmd);
                        if (DT.Rows.Count == 0)
                        {
                            continue;
                        }

                        int nDataType = 0;
                        string[] arrObis;
                        int j = 0;

                        // DataType must be numeric in the table, or Convert.ToInt16 throws before
                        // anything is sent.
                        nDataType = Convert.ToInt16(DT.Rows[0]["DataType"].ToString());
                        strCmd = DT.Rows[0]["Obis"].ToString();

                        arrObis = strCmd.Split('.');
                        strCmd = "";
                        for (j = 0; j < arrObis.Length; j++)
                        {
                            strCmd += Convert.ToByte(arrObis[j]).ToString("X2");
                        }

                        strObis = DT.Rows[0]["ClassID"].ToString() + strCmd + DT.Rows[0]["Attribute"].ToString();

                        // The table's Write_YN value is passed to the protocol as stored, per
                        // item, so one session can mix the kinds of request it selects.
                        p.WriteOrAction = Convert.ToInt16(DT.Rows[0]["Write_YN"].ToString());
                        p.MeterCmd = strObis;
                        // The value is packed into DLMS form according to the item's DataType
                        // before the write. Export packs it the same way.
                        p.WriteData = this.format.PackDlmsFormatData(strWrite, nDataType);

                        // A false result logs the protocol's error text and moves on. Later items
                        // are still attempted.
                        bSuc = p.Write();
                        if (!bSuc)
                        {
                            // 通讯失败
                            ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                            continue;
                        }
                        ((Main_ALVOVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
            }
            finally
            {
                // Runs on every exit path, as in the read handler, so the port is always released
                // and busy cleared.
                p.ResetMeter();
                p.CloseCom();

                this.Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Builds the SMS write value from six entries joined with '&amp;'. Each entry is "0A0F"
        /// followed by the hex of its number, right-padded to 15 characters. For example, "123"
        /// becomes "123" plus twelve spaces, which gives 30 hex characters. A 15-character number
        /// gets no padding, and the text boxes' MaxLength of 15 keeps every entry at that width.
        /// </summary>
        private string GetSMSString()
        {
            string data;

            // The "0F" in the prefix equals 15, the padded character count, so each entry is 34
            // hex characters. This is the same width DisplaySMSString slices on read.
            data = "0A0F" + format.AscToStrHex(this.txtSmsCenterNumber.Text.PadRight(15, ' '));
            data += "&0A0F" + format.AscToStrHex(this.txtPhoneNumber1.Text.PadRight(15, ' '));
            data += "&0A0F" + format.AscToStrHex(this.txtPhoneNumber2.Text.PadRight(15, ' '));
            data += "&0A0F" + format.AscToStrHex(this.txtPhoneNumber3.Text.PadRight(15, ' '));
            data += "&0A0F" + format.AscToStrHex(this.txtPhoneNumber4.Text.PadRight(15, ' '));
            data += "&0A0F" + format.AscToStrHex(this.txtPhoneNumber5.Text.PadRight(15, ' '));

            return data;
        }

        /// <summary>
        /// Writes the ticked writable items to a config file without opening a port. It uses the
        /// same table lookup, address build and data packing as the write handler.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList alData = new ArrayList();

                string strCmd = string.Empty;
                string strObis = string.Empty;
                string strWrite = string.Empty;
                int nDateFormat = 0;

                // The first line is "#" followed by the current window title, which is the
                // localised form name after load.
                alData.Add("#" + this.Text);

                string strItemName = "";
                for (int i = 0; i < 4; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // The stop flag is only read here; export never resets it, so a stop left set
                    // by a read or write ends the export at once.
                    if (stop)
                        return;

                    nDateFormat = 0;
                    switch (i)
                    {
                        case 0:
                            if (!this.ckNetworkMode.Checked) continue;
                            nDateFormat = 500060;
                            strWrite = this.cbNetwork_Mode.SelectedIndex.ToString();
                            strItemName = this.ckNetworkMode.Text;
                            break;
                        case 1:
                            if (!this.ckSMS.Checked) continue;
                            nDateFormat = 500098;
                            strItemName = this.ckSMS.Text;
                            strWrite = GetSMSString();
                            break;
                        case 2:
                            if (!this.ckSmsPassword.Checked) continue;
                            nDateFormat = 500099;
                            strItemName = this.ckSmsPassword.Text;
                            strWrite = this.format.AscToStrHex(this.txtSmsPassword.Text);
                            break;
                        case 3:
                            if (!this.ckRoamingSwitch.Checked) continue;
                            nDateFormat = 500100;
                            strItemName = this.ckRoamingSwitch.Text;
                            strWrite = this.cbRoamingSwitch.SelectedIndex.ToString();
                            break;
                    }

                    strCmd = "Select * From Command_UZ Where CmdID={0}";
                    strCmd = string.Format(strCmd, nDateFormat);
                    DataTable DT = database.GetTable(strCmd);
                    if (DT.Rows.Count == 0)
                    {
                        continue;
                    }

                    int nDataType = 0;
                    string[] arrObis;
                    int j = 0;

                    nDataType = Convert.ToInt16(DT.Rows[0]["DataType"].ToString());
                    strCmd = DT.Rows[0]["Obis"].ToString();

                    arrObis = strCmd.Split('.');
                    strCmd = "";
                    for (j = 0; j < arrObis.Length; j++)
                    {
                        strCmd += Convert.ToByte(arrObis[j]).ToString("X2");
                    }

                    strObis = DT.Rows[0]["ClassID"].ToString() + strCmd + DT.Rows[0]["Attribute"].ToString();
                    int nWrite_YN = Convert.ToInt16(DT.Rows[0]["Write_YN"].ToString());
                    strWrite = this.format.PackDlmsFormatData(strWrite, nDataType);

                    // Each item line is "#*" followed by address, packed data, item label and
                    // Write_YN, separated by '*'. For example: "#*00010000600100FF02*...*Label*1".
                    alData.Add("#*" + strObis + "*" + strWrite + "*" + strItemName + "*" + nWrite_YN.ToString());
                }

                // CfgFile.Save receives the collected lines, with only the header line when
                // nothing is ticked.
                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(alData);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Ticks or clears the four visible groups together. The hidden network-mode checkbox is
        /// not among them and keeps its own state.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ckParameters.Checked = this.ckAll.Checked;
            this.ckSMS.Checked = this.ckAll.Checked;
            this.ckSmsPassword.Checked = this.ckAll.Checked;
            this.ckRoamingSwitch.Checked = this.ckAll.Checked;
        }

        /// <summary>
        /// Lets through only digits and control keys such as Backspace, so typed passwords are
        /// numeric; the box's MaxLength caps them at 15 characters.
        /// </summary>
        private void txtSmsPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

    }
}

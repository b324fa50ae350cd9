namespace ELVERIX.ALVOVIA
{
    partial class APNParameters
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
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.cbMode7 = new System.Windows.Forms.ComboBox();
            this.lbMode7 = new System.Windows.Forms.Label();
            this.txtPLMN7 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbMode6 = new System.Windows.Forms.ComboBox();
            this.lbMode6 = new System.Windows.Forms.Label();
            this.txtPLMN6 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbMode5 = new System.Windows.Forms.ComboBox();
            this.lbMode5 = new System.Windows.Forms.Label();
            this.txtPLMN5 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cbMode4 = new System.Windows.Forms.ComboBox();
            this.lbMode4 = new System.Windows.Forms.Label();
            this.txtPLMN4 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbMode3 = new System.Windows.Forms.ComboBox();
            this.lbMode3 = new System.Windows.Forms.Label();
            this.txtPLMN3 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbMode2 = new System.Windows.Forms.ComboBox();
            this.lbMode2 = new System.Windows.Forms.Label();
            this.txtPLMN2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbMode1 = new System.Windows.Forms.ComboBox();
            this.lbMode1 = new System.Windows.Forms.Label();
            this.txtPLMN1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbMode_Main = new System.Windows.Forms.ComboBox();
            this.lbMode_Main = new System.Windows.Forms.Label();
            this.txtPLMN_Main = new System.Windows.Forms.TextBox();
            this.lbPLMN_Main = new System.Windows.Forms.Label();
            this.txtPassword_Main = new System.Windows.Forms.TextBox();
            this.lbPassword_Main = new System.Windows.Forms.Label();
            this.txtUserName_Main = new System.Windows.Forms.TextBox();
            this.lbUserName_Main = new System.Windows.Forms.Label();
            this.txtAPN_Main = new System.Windows.Forms.TextBox();
            this.ckAPN_Main = new System.Windows.Forms.CheckBox();
            this.cbApnSwitch = new System.Windows.Forms.ComboBox();
            this.ckApnSwitch = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtPassword_2Card = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.ckDoubleCardParameters = new System.Windows.Forms.CheckBox();
            this.txtAPN_2Card = new System.Windows.Forms.TextBox();
            this.txtUserName_2Card = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numAPNTime = new System.Windows.Forms.NumericUpDown();
            this.ckAPNTime = new System.Windows.Forms.CheckBox();
            this.numAPNNumber = new System.Windows.Forms.NumericUpDown();
            this.txtPassword7 = new System.Windows.Forms.TextBox();
            this.lbPassword7 = new System.Windows.Forms.Label();
            this.txtUserName7 = new System.Windows.Forms.TextBox();
            this.lbUserName7 = new System.Windows.Forms.Label();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.txtAPN7 = new System.Windows.Forms.TextBox();
            this.ckAPNNumber = new System.Windows.Forms.CheckBox();
            this.txtPassword6 = new System.Windows.Forms.TextBox();
            this.lbPassword6 = new System.Windows.Forms.Label();
            this.txtUserName6 = new System.Windows.Forms.TextBox();
            this.lbUserName6 = new System.Windows.Forms.Label();
            this.ckDomainName = new System.Windows.Forms.CheckBox();
            this.txtAPN6 = new System.Windows.Forms.TextBox();
            this.ckAPN7 = new System.Windows.Forms.CheckBox();
            this.ckAPN6 = new System.Windows.Forms.CheckBox();
            this.txtPassword5 = new System.Windows.Forms.TextBox();
            this.lbPassword5 = new System.Windows.Forms.Label();
            this.txtUserName5 = new System.Windows.Forms.TextBox();
            this.lbUserName5 = new System.Windows.Forms.Label();
            this.txtAPN5 = new System.Windows.Forms.TextBox();
            this.ckAPN5 = new System.Windows.Forms.CheckBox();
            this.txtPassword4 = new System.Windows.Forms.TextBox();
            this.lbPassword4 = new System.Windows.Forms.Label();
            this.txtUserName4 = new System.Windows.Forms.TextBox();
            this.lbUserName4 = new System.Windows.Forms.Label();
            this.txtAPN4 = new System.Windows.Forms.TextBox();
            this.ckAPN4 = new System.Windows.Forms.CheckBox();
            this.txtPassword3 = new System.Windows.Forms.TextBox();
            this.lbPassword3 = new System.Windows.Forms.Label();
            this.txtUserName3 = new System.Windows.Forms.TextBox();
            this.lbUserName3 = new System.Windows.Forms.Label();
            this.txtAPN3 = new System.Windows.Forms.TextBox();
            this.ckAPN3 = new System.Windows.Forms.CheckBox();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.lbPassword2 = new System.Windows.Forms.Label();
            this.txtUserName2 = new System.Windows.Forms.TextBox();
            this.lbUserName2 = new System.Windows.Forms.Label();
            this.txtAPN2 = new System.Windows.Forms.TextBox();
            this.ckAPN2 = new System.Windows.Forms.CheckBox();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.lbPassword1 = new System.Windows.Forms.Label();
            this.txtUserName1 = new System.Windows.Forms.TextBox();
            this.lbUserName1 = new System.Windows.Forms.Label();
            this.txtAPN1 = new System.Windows.Forms.TextBox();
            this.ckAPN1 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.ckPDP_password = new System.Windows.Forms.CheckBox();
            this.ckPDP_name = new System.Windows.Forms.CheckBox();
            this.ckAPN = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtPDP_password = new System.Windows.Forms.TextBox();
            this.txtPDP_name = new System.Windows.Forms.TextBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.gbMeterPara.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAPNTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAPNNumber)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.gbMeterPara.Controls.Add(this.cbMode7);
            this.gbMeterPara.Controls.Add(this.lbMode7);
            this.gbMeterPara.Controls.Add(this.txtPLMN7);
            this.gbMeterPara.Controls.Add(this.label22);
            this.gbMeterPara.Controls.Add(this.cbMode6);
            this.gbMeterPara.Controls.Add(this.lbMode6);
            this.gbMeterPara.Controls.Add(this.txtPLMN6);
            this.gbMeterPara.Controls.Add(this.label20);
            this.gbMeterPara.Controls.Add(this.cbMode5);
            this.gbMeterPara.Controls.Add(this.lbMode5);
            this.gbMeterPara.Controls.Add(this.txtPLMN5);
            this.gbMeterPara.Controls.Add(this.label14);
            this.gbMeterPara.Controls.Add(this.cbMode4);
            this.gbMeterPara.Controls.Add(this.lbMode4);
            this.gbMeterPara.Controls.Add(this.txtPLMN4);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.cbMode3);
            this.gbMeterPara.Controls.Add(this.lbMode3);
            this.gbMeterPara.Controls.Add(this.txtPLMN3);
            this.gbMeterPara.Controls.Add(this.label10);
            this.gbMeterPara.Controls.Add(this.cbMode2);
            this.gbMeterPara.Controls.Add(this.lbMode2);
            this.gbMeterPara.Controls.Add(this.txtPLMN2);
            this.gbMeterPara.Controls.Add(this.label8);
            this.gbMeterPara.Controls.Add(this.cbMode1);
            this.gbMeterPara.Controls.Add(this.lbMode1);
            this.gbMeterPara.Controls.Add(this.txtPLMN1);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.cbMode_Main);
            this.gbMeterPara.Controls.Add(this.lbMode_Main);
            this.gbMeterPara.Controls.Add(this.txtPLMN_Main);
            this.gbMeterPara.Controls.Add(this.lbPLMN_Main);
            this.gbMeterPara.Controls.Add(this.txtPassword_Main);
            this.gbMeterPara.Controls.Add(this.lbPassword_Main);
            this.gbMeterPara.Controls.Add(this.txtUserName_Main);
            this.gbMeterPara.Controls.Add(this.lbUserName_Main);
            this.gbMeterPara.Controls.Add(this.txtAPN_Main);
            this.gbMeterPara.Controls.Add(this.ckAPN_Main);
            this.gbMeterPara.Controls.Add(this.cbApnSwitch);
            this.gbMeterPara.Controls.Add(this.ckApnSwitch);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.label15);
            this.gbMeterPara.Controls.Add(this.numAPNTime);
            this.gbMeterPara.Controls.Add(this.ckAPNTime);
            this.gbMeterPara.Controls.Add(this.numAPNNumber);
            this.gbMeterPara.Controls.Add(this.txtPassword7);
            this.gbMeterPara.Controls.Add(this.lbPassword7);
            this.gbMeterPara.Controls.Add(this.txtUserName7);
            this.gbMeterPara.Controls.Add(this.lbUserName7);
            this.gbMeterPara.Controls.Add(this.txtDomainName);
            this.gbMeterPara.Controls.Add(this.txtAPN7);
            this.gbMeterPara.Controls.Add(this.ckAPNNumber);
            this.gbMeterPara.Controls.Add(this.txtPassword6);
            this.gbMeterPara.Controls.Add(this.lbPassword6);
            this.gbMeterPara.Controls.Add(this.txtUserName6);
            this.gbMeterPara.Controls.Add(this.lbUserName6);
            this.gbMeterPara.Controls.Add(this.ckDomainName);
            this.gbMeterPara.Controls.Add(this.txtAPN6);
            this.gbMeterPara.Controls.Add(this.ckAPN7);
            this.gbMeterPara.Controls.Add(this.ckAPN6);
            this.gbMeterPara.Controls.Add(this.txtPassword5);
            this.gbMeterPara.Controls.Add(this.lbPassword5);
            this.gbMeterPara.Controls.Add(this.txtUserName5);
            this.gbMeterPara.Controls.Add(this.lbUserName5);
            this.gbMeterPara.Controls.Add(this.txtAPN5);
            this.gbMeterPara.Controls.Add(this.ckAPN5);
            this.gbMeterPara.Controls.Add(this.txtPassword4);
            this.gbMeterPara.Controls.Add(this.lbPassword4);
            this.gbMeterPara.Controls.Add(this.txtUserName4);
            this.gbMeterPara.Controls.Add(this.lbUserName4);
            this.gbMeterPara.Controls.Add(this.txtAPN4);
            this.gbMeterPara.Controls.Add(this.ckAPN4);
            this.gbMeterPara.Controls.Add(this.txtPassword3);
            this.gbMeterPara.Controls.Add(this.lbPassword3);
            this.gbMeterPara.Controls.Add(this.txtUserName3);
            this.gbMeterPara.Controls.Add(this.lbUserName3);
            this.gbMeterPara.Controls.Add(this.txtAPN3);
            this.gbMeterPara.Controls.Add(this.ckAPN3);
            this.gbMeterPara.Controls.Add(this.txtPassword2);
            this.gbMeterPara.Controls.Add(this.lbPassword2);
            this.gbMeterPara.Controls.Add(this.txtUserName2);
            this.gbMeterPara.Controls.Add(this.lbUserName2);
            this.gbMeterPara.Controls.Add(this.txtAPN2);
            this.gbMeterPara.Controls.Add(this.ckAPN2);
            this.gbMeterPara.Controls.Add(this.txtPassword1);
            this.gbMeterPara.Controls.Add(this.lbPassword1);
            this.gbMeterPara.Controls.Add(this.txtUserName1);
            this.gbMeterPara.Controls.Add(this.lbUserName1);
            this.gbMeterPara.Controls.Add(this.txtAPN1);
            this.gbMeterPara.Controls.Add(this.ckAPN1);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 43);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(921, 535);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // cbMode7
            // 
            this.cbMode7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode7.FormattingEnabled = true;
            this.cbMode7.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode7.Location = new System.Drawing.Point(733, 317);
            this.cbMode7.Name = "cbMode7";
            this.cbMode7.Size = new System.Drawing.Size(56, 22);
            this.cbMode7.TabIndex = 221;
            // 
            // lbMode7
            // 
            this.lbMode7.AutoSize = true;
            this.lbMode7.Location = new System.Drawing.Point(689, 321);
            this.lbMode7.Name = "lbMode7";
            this.lbMode7.Size = new System.Drawing.Size(38, 14);
            this.lbMode7.TabIndex = 220;
            this.lbMode7.Text = "Mode";
            // 
            // txtPLMN7
            // 
            this.txtPLMN7.Location = new System.Drawing.Point(628, 317);
            this.txtPLMN7.MaxLength = 6;
            this.txtPLMN7.Name = "txtPLMN7";
            this.txtPLMN7.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN7.TabIndex = 219;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(586, 321);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(36, 14);
            this.label22.TabIndex = 218;
            this.label22.Text = "PLMN";
            // 
            // cbMode6
            // 
            this.cbMode6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode6.FormattingEnabled = true;
            this.cbMode6.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode6.Location = new System.Drawing.Point(733, 289);
            this.cbMode6.Name = "cbMode6";
            this.cbMode6.Size = new System.Drawing.Size(56, 22);
            this.cbMode6.TabIndex = 217;
            // 
            // lbMode6
            // 
            this.lbMode6.AutoSize = true;
            this.lbMode6.Location = new System.Drawing.Point(689, 293);
            this.lbMode6.Name = "lbMode6";
            this.lbMode6.Size = new System.Drawing.Size(38, 14);
            this.lbMode6.TabIndex = 216;
            this.lbMode6.Text = "Mode";
            // 
            // txtPLMN6
            // 
            this.txtPLMN6.Location = new System.Drawing.Point(628, 289);
            this.txtPLMN6.MaxLength = 6;
            this.txtPLMN6.Name = "txtPLMN6";
            this.txtPLMN6.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN6.TabIndex = 215;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(586, 293);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(36, 14);
            this.label20.TabIndex = 214;
            this.label20.Text = "PLMN";
            // 
            // cbMode5
            // 
            this.cbMode5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode5.FormattingEnabled = true;
            this.cbMode5.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode5.Location = new System.Drawing.Point(733, 261);
            this.cbMode5.Name = "cbMode5";
            this.cbMode5.Size = new System.Drawing.Size(56, 22);
            this.cbMode5.TabIndex = 213;
            // 
            // lbMode5
            // 
            this.lbMode5.AutoSize = true;
            this.lbMode5.Location = new System.Drawing.Point(689, 265);
            this.lbMode5.Name = "lbMode5";
            this.lbMode5.Size = new System.Drawing.Size(38, 14);
            this.lbMode5.TabIndex = 212;
            this.lbMode5.Text = "Mode";
            // 
            // txtPLMN5
            // 
            this.txtPLMN5.Location = new System.Drawing.Point(628, 261);
            this.txtPLMN5.MaxLength = 6;
            this.txtPLMN5.Name = "txtPLMN5";
            this.txtPLMN5.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN5.TabIndex = 211;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(586, 265);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(36, 14);
            this.label14.TabIndex = 210;
            this.label14.Text = "PLMN";
            // 
            // cbMode4
            // 
            this.cbMode4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode4.FormattingEnabled = true;
            this.cbMode4.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode4.Location = new System.Drawing.Point(733, 233);
            this.cbMode4.Name = "cbMode4";
            this.cbMode4.Size = new System.Drawing.Size(56, 22);
            this.cbMode4.TabIndex = 209;
            // 
            // lbMode4
            // 
            this.lbMode4.AutoSize = true;
            this.lbMode4.Location = new System.Drawing.Point(689, 237);
            this.lbMode4.Name = "lbMode4";
            this.lbMode4.Size = new System.Drawing.Size(38, 14);
            this.lbMode4.TabIndex = 208;
            this.lbMode4.Text = "Mode";
            // 
            // txtPLMN4
            // 
            this.txtPLMN4.Location = new System.Drawing.Point(628, 233);
            this.txtPLMN4.MaxLength = 6;
            this.txtPLMN4.Name = "txtPLMN4";
            this.txtPLMN4.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN4.TabIndex = 207;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(586, 237);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 14);
            this.label12.TabIndex = 206;
            this.label12.Text = "PLMN";
            // 
            // cbMode3
            // 
            this.cbMode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode3.FormattingEnabled = true;
            this.cbMode3.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode3.Location = new System.Drawing.Point(733, 205);
            this.cbMode3.Name = "cbMode3";
            this.cbMode3.Size = new System.Drawing.Size(56, 22);
            this.cbMode3.TabIndex = 205;
            // 
            // lbMode3
            // 
            this.lbMode3.AutoSize = true;
            this.lbMode3.Location = new System.Drawing.Point(689, 209);
            this.lbMode3.Name = "lbMode3";
            this.lbMode3.Size = new System.Drawing.Size(38, 14);
            this.lbMode3.TabIndex = 204;
            this.lbMode3.Text = "Mode";
            // 
            // txtPLMN3
            // 
            this.txtPLMN3.Location = new System.Drawing.Point(628, 205);
            this.txtPLMN3.MaxLength = 6;
            this.txtPLMN3.Name = "txtPLMN3";
            this.txtPLMN3.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN3.TabIndex = 203;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(586, 209);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 14);
            this.label10.TabIndex = 202;
            this.label10.Text = "PLMN";
            // 
            // cbMode2
            // 
            this.cbMode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode2.FormattingEnabled = true;
            this.cbMode2.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode2.Location = new System.Drawing.Point(733, 177);
            this.cbMode2.Name = "cbMode2";
            this.cbMode2.Size = new System.Drawing.Size(56, 22);
            this.cbMode2.TabIndex = 201;
            // 
            // lbMode2
            // 
            this.lbMode2.AutoSize = true;
            this.lbMode2.Location = new System.Drawing.Point(689, 181);
            this.lbMode2.Name = "lbMode2";
            this.lbMode2.Size = new System.Drawing.Size(38, 14);
            this.lbMode2.TabIndex = 200;
            this.lbMode2.Text = "Mode";
            // 
            // txtPLMN2
            // 
            this.txtPLMN2.Location = new System.Drawing.Point(628, 177);
            this.txtPLMN2.MaxLength = 6;
            this.txtPLMN2.Name = "txtPLMN2";
            this.txtPLMN2.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN2.TabIndex = 199;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(586, 181);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 14);
            this.label8.TabIndex = 198;
            this.label8.Text = "PLMN";
            // 
            // cbMode1
            // 
            this.cbMode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode1.FormattingEnabled = true;
            this.cbMode1.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode1.Location = new System.Drawing.Point(733, 149);
            this.cbMode1.Name = "cbMode1";
            this.cbMode1.Size = new System.Drawing.Size(56, 22);
            this.cbMode1.TabIndex = 197;
            // 
            // lbMode1
            // 
            this.lbMode1.AutoSize = true;
            this.lbMode1.Location = new System.Drawing.Point(689, 153);
            this.lbMode1.Name = "lbMode1";
            this.lbMode1.Size = new System.Drawing.Size(38, 14);
            this.lbMode1.TabIndex = 196;
            this.lbMode1.Text = "Mode";
            // 
            // txtPLMN1
            // 
            this.txtPLMN1.Location = new System.Drawing.Point(628, 149);
            this.txtPLMN1.MaxLength = 6;
            this.txtPLMN1.Name = "txtPLMN1";
            this.txtPLMN1.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN1.TabIndex = 195;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(586, 153);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 14);
            this.label6.TabIndex = 194;
            this.label6.Text = "PLMN";
            // 
            // cbMode_Main
            // 
            this.cbMode_Main.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode_Main.FormattingEnabled = true;
            this.cbMode_Main.Items.AddRange(new object[] {
            "2G",
            "NB"});
            this.cbMode_Main.Location = new System.Drawing.Point(733, 121);
            this.cbMode_Main.Name = "cbMode_Main";
            this.cbMode_Main.Size = new System.Drawing.Size(56, 22);
            this.cbMode_Main.TabIndex = 193;
            // 
            // lbMode_Main
            // 
            this.lbMode_Main.AutoSize = true;
            this.lbMode_Main.Location = new System.Drawing.Point(689, 125);
            this.lbMode_Main.Name = "lbMode_Main";
            this.lbMode_Main.Size = new System.Drawing.Size(38, 14);
            this.lbMode_Main.TabIndex = 192;
            this.lbMode_Main.Text = "Mode";
            // 
            // txtPLMN_Main
            // 
            this.txtPLMN_Main.Location = new System.Drawing.Point(628, 121);
            this.txtPLMN_Main.MaxLength = 6;
            this.txtPLMN_Main.Name = "txtPLMN_Main";
            this.txtPLMN_Main.Size = new System.Drawing.Size(55, 22);
            this.txtPLMN_Main.TabIndex = 191;
            // 
            // lbPLMN_Main
            // 
            this.lbPLMN_Main.AutoSize = true;
            this.lbPLMN_Main.Location = new System.Drawing.Point(586, 125);
            this.lbPLMN_Main.Name = "lbPLMN_Main";
            this.lbPLMN_Main.Size = new System.Drawing.Size(36, 14);
            this.lbPLMN_Main.TabIndex = 190;
            this.lbPLMN_Main.Text = "PLMN";
            // 
            // txtPassword_Main
            // 
            this.txtPassword_Main.Location = new System.Drawing.Point(474, 121);
            this.txtPassword_Main.MaxLength = 32;
            this.txtPassword_Main.Name = "txtPassword_Main";
            this.txtPassword_Main.Size = new System.Drawing.Size(106, 22);
            this.txtPassword_Main.TabIndex = 189;
            // 
            // lbPassword_Main
            // 
            this.lbPassword_Main.AutoSize = true;
            this.lbPassword_Main.Location = new System.Drawing.Point(409, 125);
            this.lbPassword_Main.Name = "lbPassword_Main";
            this.lbPassword_Main.Size = new System.Drawing.Size(59, 14);
            this.lbPassword_Main.TabIndex = 188;
            this.lbPassword_Main.Text = "Password";
            // 
            // txtUserName_Main
            // 
            this.txtUserName_Main.Location = new System.Drawing.Point(291, 123);
            this.txtUserName_Main.MaxLength = 32;
            this.txtUserName_Main.Name = "txtUserName_Main";
            this.txtUserName_Main.Size = new System.Drawing.Size(106, 22);
            this.txtUserName_Main.TabIndex = 187;
            // 
            // lbUserName_Main
            // 
            this.lbUserName_Main.AutoSize = true;
            this.lbUserName_Main.Location = new System.Drawing.Point(205, 127);
            this.lbUserName_Main.Name = "lbUserName_Main";
            this.lbUserName_Main.Size = new System.Drawing.Size(66, 14);
            this.lbUserName_Main.TabIndex = 186;
            this.lbUserName_Main.Text = "User name";
            // 
            // txtAPN_Main
            // 
            this.txtAPN_Main.Location = new System.Drawing.Point(97, 123);
            this.txtAPN_Main.MaxLength = 32;
            this.txtAPN_Main.Name = "txtAPN_Main";
            this.txtAPN_Main.Size = new System.Drawing.Size(106, 22);
            this.txtAPN_Main.TabIndex = 185;
            // 
            // ckAPN_Main
            // 
            this.ckAPN_Main.AutoSize = true;
            this.ckAPN_Main.Location = new System.Drawing.Point(21, 125);
            this.ckAPN_Main.Name = "ckAPN_Main";
            this.ckAPN_Main.Size = new System.Drawing.Size(78, 18);
            this.ckAPN_Main.TabIndex = 184;
            this.ckAPN_Main.Text = "Main APN";
            this.ckAPN_Main.UseVisualStyleBackColor = true;
            // 
            // cbApnSwitch
            // 
            this.cbApnSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbApnSwitch.FormattingEnabled = true;
            this.cbApnSwitch.Items.AddRange(new object[] {
            "一组APN",
            "多APN功能",
            "双APN自动切换",
            "Multiple sets of APNs and MNCs"});
            this.cbApnSwitch.Location = new System.Drawing.Point(291, 26);
            this.cbApnSwitch.Name = "cbApnSwitch";
            this.cbApnSwitch.Size = new System.Drawing.Size(269, 22);
            this.cbApnSwitch.TabIndex = 183;
            this.cbApnSwitch.SelectedIndexChanged += new System.EventHandler(this.cbApnSwitch_SelectedIndexChanged);
            // 
            // ckApnSwitch
            // 
            this.ckApnSwitch.AutoSize = true;
            this.ckApnSwitch.Location = new System.Drawing.Point(21, 28);
            this.ckApnSwitch.Name = "ckApnSwitch";
            this.ckApnSwitch.Size = new System.Drawing.Size(182, 18);
            this.ckApnSwitch.TabIndex = 182;
            this.ckApnSwitch.Text = "7组APN和双APN自动切换开关";
            this.ckApnSwitch.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.txtPassword_2Card);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.ckDoubleCardParameters);
            this.groupBox1.Controls.Add(this.txtAPN_2Card);
            this.groupBox1.Controls.Add(this.txtUserName_2Card);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Location = new System.Drawing.Point(622, 481);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(149, 30);
            this.groupBox1.TabIndex = 181;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(37, 27);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(28, 14);
            this.label18.TabIndex = 139;
            this.label18.Text = "APN";
            // 
            // txtPassword_2Card
            // 
            this.txtPassword_2Card.Location = new System.Drawing.Point(439, 25);
            this.txtPassword_2Card.MaxLength = 32;
            this.txtPassword_2Card.Name = "txtPassword_2Card";
            this.txtPassword_2Card.Size = new System.Drawing.Size(106, 22);
            this.txtPassword_2Card.TabIndex = 137;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(374, 28);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 14);
            this.label16.TabIndex = 136;
            this.label16.Text = "Password";
            // 
            // ckDoubleCardParameters
            // 
            this.ckDoubleCardParameters.AutoSize = true;
            this.ckDoubleCardParameters.Location = new System.Drawing.Point(6, 0);
            this.ckDoubleCardParameters.Name = "ckDoubleCardParameters";
            this.ckDoubleCardParameters.Size = new System.Drawing.Size(122, 18);
            this.ckDoubleCardParameters.TabIndex = 132;
            this.ckDoubleCardParameters.Text = "双卡自动切换参数";
            this.ckDoubleCardParameters.UseVisualStyleBackColor = true;
            // 
            // txtAPN_2Card
            // 
            this.txtAPN_2Card.Location = new System.Drawing.Point(80, 24);
            this.txtAPN_2Card.MaxLength = 32;
            this.txtAPN_2Card.Name = "txtAPN_2Card";
            this.txtAPN_2Card.Size = new System.Drawing.Size(106, 22);
            this.txtAPN_2Card.TabIndex = 133;
            // 
            // txtUserName_2Card
            // 
            this.txtUserName_2Card.Location = new System.Drawing.Point(262, 24);
            this.txtUserName_2Card.MaxLength = 32;
            this.txtUserName_2Card.Name = "txtUserName_2Card";
            this.txtUserName_2Card.Size = new System.Drawing.Size(106, 22);
            this.txtUserName_2Card.TabIndex = 135;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(190, 28);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(66, 14);
            this.label17.TabIndex = 134;
            this.label17.Text = "User name";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(403, 377);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(28, 14);
            this.label15.TabIndex = 180;
            this.label15.Text = "min";
            // 
            // numAPNTime
            // 
            this.numAPNTime.Location = new System.Drawing.Point(291, 374);
            this.numAPNTime.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numAPNTime.Name = "numAPNTime";
            this.numAPNTime.Size = new System.Drawing.Size(106, 22);
            this.numAPNTime.TabIndex = 179;
            this.numAPNTime.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // ckAPNTime
            // 
            this.ckAPNTime.AutoSize = true;
            this.ckAPNTime.Location = new System.Drawing.Point(21, 376);
            this.ckAPNTime.Name = "ckAPNTime";
            this.ckAPNTime.Size = new System.Drawing.Size(206, 18);
            this.ckAPNTime.TabIndex = 178;
            this.ckAPNTime.Text = "APN communication window time";
            this.ckAPNTime.UseVisualStyleBackColor = true;
            // 
            // numAPNNumber
            // 
            this.numAPNNumber.Location = new System.Drawing.Point(291, 346);
            this.numAPNNumber.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numAPNNumber.Name = "numAPNNumber";
            this.numAPNNumber.Size = new System.Drawing.Size(106, 22);
            this.numAPNNumber.TabIndex = 177;
            this.numAPNNumber.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // txtPassword7
            // 
            this.txtPassword7.Location = new System.Drawing.Point(474, 317);
            this.txtPassword7.MaxLength = 32;
            this.txtPassword7.Name = "txtPassword7";
            this.txtPassword7.Size = new System.Drawing.Size(106, 22);
            this.txtPassword7.TabIndex = 176;
            // 
            // lbPassword7
            // 
            this.lbPassword7.AutoSize = true;
            this.lbPassword7.Location = new System.Drawing.Point(409, 321);
            this.lbPassword7.Name = "lbPassword7";
            this.lbPassword7.Size = new System.Drawing.Size(59, 14);
            this.lbPassword7.TabIndex = 175;
            this.lbPassword7.Text = "Password";
            // 
            // txtUserName7
            // 
            this.txtUserName7.Location = new System.Drawing.Point(291, 318);
            this.txtUserName7.MaxLength = 32;
            this.txtUserName7.Name = "txtUserName7";
            this.txtUserName7.Size = new System.Drawing.Size(106, 22);
            this.txtUserName7.TabIndex = 174;
            // 
            // lbUserName7
            // 
            this.lbUserName7.AutoSize = true;
            this.lbUserName7.Location = new System.Drawing.Point(205, 322);
            this.lbUserName7.Name = "lbUserName7";
            this.lbUserName7.Size = new System.Drawing.Size(66, 14);
            this.lbUserName7.TabIndex = 173;
            this.lbUserName7.Text = "User name";
            // 
            // txtDomainName
            // 
            this.txtDomainName.Location = new System.Drawing.Point(291, 402);
            this.txtDomainName.MaxLength = 32;
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.Size = new System.Drawing.Size(106, 22);
            this.txtDomainName.TabIndex = 171;
            // 
            // txtAPN7
            // 
            this.txtAPN7.Location = new System.Drawing.Point(97, 318);
            this.txtAPN7.MaxLength = 32;
            this.txtAPN7.Name = "txtAPN7";
            this.txtAPN7.Size = new System.Drawing.Size(106, 22);
            this.txtAPN7.TabIndex = 172;
            // 
            // ckAPNNumber
            // 
            this.ckAPNNumber.AutoSize = true;
            this.ckAPNNumber.Location = new System.Drawing.Point(21, 350);
            this.ckAPNNumber.Name = "ckAPNNumber";
            this.ckAPNNumber.Size = new System.Drawing.Size(92, 18);
            this.ckAPNNumber.TabIndex = 170;
            this.ckAPNNumber.Text = "APN number";
            this.ckAPNNumber.UseVisualStyleBackColor = true;
            // 
            // txtPassword6
            // 
            this.txtPassword6.Location = new System.Drawing.Point(474, 289);
            this.txtPassword6.MaxLength = 32;
            this.txtPassword6.Name = "txtPassword6";
            this.txtPassword6.Size = new System.Drawing.Size(106, 22);
            this.txtPassword6.TabIndex = 169;
            // 
            // lbPassword6
            // 
            this.lbPassword6.AutoSize = true;
            this.lbPassword6.Location = new System.Drawing.Point(409, 293);
            this.lbPassword6.Name = "lbPassword6";
            this.lbPassword6.Size = new System.Drawing.Size(59, 14);
            this.lbPassword6.TabIndex = 168;
            this.lbPassword6.Text = "Password";
            // 
            // txtUserName6
            // 
            this.txtUserName6.Location = new System.Drawing.Point(291, 291);
            this.txtUserName6.MaxLength = 32;
            this.txtUserName6.Name = "txtUserName6";
            this.txtUserName6.Size = new System.Drawing.Size(106, 22);
            this.txtUserName6.TabIndex = 167;
            // 
            // lbUserName6
            // 
            this.lbUserName6.AutoSize = true;
            this.lbUserName6.Location = new System.Drawing.Point(205, 295);
            this.lbUserName6.Name = "lbUserName6";
            this.lbUserName6.Size = new System.Drawing.Size(66, 14);
            this.lbUserName6.TabIndex = 166;
            this.lbUserName6.Text = "User name";
            // 
            // ckDomainName
            // 
            this.ckDomainName.AutoSize = true;
            this.ckDomainName.Location = new System.Drawing.Point(21, 404);
            this.ckDomainName.Name = "ckDomainName";
            this.ckDomainName.Size = new System.Drawing.Size(199, 18);
            this.ckDomainName.TabIndex = 162;
            this.ckDomainName.Text = "APN invalid verify domain name";
            this.ckDomainName.UseVisualStyleBackColor = true;
            // 
            // txtAPN6
            // 
            this.txtAPN6.Location = new System.Drawing.Point(97, 291);
            this.txtAPN6.MaxLength = 32;
            this.txtAPN6.Name = "txtAPN6";
            this.txtAPN6.Size = new System.Drawing.Size(106, 22);
            this.txtAPN6.TabIndex = 165;
            // 
            // ckAPN7
            // 
            this.ckAPN7.AutoSize = true;
            this.ckAPN7.Location = new System.Drawing.Point(21, 322);
            this.ckAPN7.Name = "ckAPN7";
            this.ckAPN7.Size = new System.Drawing.Size(70, 18);
            this.ckAPN7.TabIndex = 163;
            this.ckAPN7.Text = "7th. APN";
            this.ckAPN7.UseVisualStyleBackColor = true;
            // 
            // ckAPN6
            // 
            this.ckAPN6.AutoSize = true;
            this.ckAPN6.Location = new System.Drawing.Point(21, 293);
            this.ckAPN6.Name = "ckAPN6";
            this.ckAPN6.Size = new System.Drawing.Size(70, 18);
            this.ckAPN6.TabIndex = 164;
            this.ckAPN6.Text = "6th. APN";
            this.ckAPN6.UseVisualStyleBackColor = true;
            // 
            // txtPassword5
            // 
            this.txtPassword5.Location = new System.Drawing.Point(474, 261);
            this.txtPassword5.MaxLength = 32;
            this.txtPassword5.Name = "txtPassword5";
            this.txtPassword5.Size = new System.Drawing.Size(106, 22);
            this.txtPassword5.TabIndex = 161;
            // 
            // lbPassword5
            // 
            this.lbPassword5.AutoSize = true;
            this.lbPassword5.Location = new System.Drawing.Point(409, 265);
            this.lbPassword5.Name = "lbPassword5";
            this.lbPassword5.Size = new System.Drawing.Size(59, 14);
            this.lbPassword5.TabIndex = 160;
            this.lbPassword5.Text = "Password";
            // 
            // txtUserName5
            // 
            this.txtUserName5.Location = new System.Drawing.Point(291, 263);
            this.txtUserName5.MaxLength = 32;
            this.txtUserName5.Name = "txtUserName5";
            this.txtUserName5.Size = new System.Drawing.Size(106, 22);
            this.txtUserName5.TabIndex = 159;
            // 
            // lbUserName5
            // 
            this.lbUserName5.AutoSize = true;
            this.lbUserName5.Location = new System.Drawing.Point(205, 267);
            this.lbUserName5.Name = "lbUserName5";
            this.lbUserName5.Size = new System.Drawing.Size(66, 14);
            this.lbUserName5.TabIndex = 158;
            this.lbUserName5.Text = "User name";
            // 
            // txtAPN5
            // 
            this.txtAPN5.Location = new System.Drawing.Point(97, 263);
            this.txtAPN5.MaxLength = 32;
            this.txtAPN5.Name = "txtAPN5";
            this.txtAPN5.Size = new System.Drawing.Size(106, 22);
            this.txtAPN5.TabIndex = 157;
            // 
            // ckAPN5
            // 
            this.ckAPN5.AutoSize = true;
            this.ckAPN5.Location = new System.Drawing.Point(21, 265);
            this.ckAPN5.Name = "ckAPN5";
            this.ckAPN5.Size = new System.Drawing.Size(70, 18);
            this.ckAPN5.TabIndex = 156;
            this.ckAPN5.Text = "5th. APN";
            this.ckAPN5.UseVisualStyleBackColor = true;
            // 
            // txtPassword4
            // 
            this.txtPassword4.Location = new System.Drawing.Point(474, 233);
            this.txtPassword4.MaxLength = 32;
            this.txtPassword4.Name = "txtPassword4";
            this.txtPassword4.Size = new System.Drawing.Size(106, 22);
            this.txtPassword4.TabIndex = 155;
            // 
            // lbPassword4
            // 
            this.lbPassword4.AutoSize = true;
            this.lbPassword4.Location = new System.Drawing.Point(409, 237);
            this.lbPassword4.Name = "lbPassword4";
            this.lbPassword4.Size = new System.Drawing.Size(59, 14);
            this.lbPassword4.TabIndex = 154;
            this.lbPassword4.Text = "Password";
            // 
            // txtUserName4
            // 
            this.txtUserName4.Location = new System.Drawing.Point(291, 235);
            this.txtUserName4.MaxLength = 32;
            this.txtUserName4.Name = "txtUserName4";
            this.txtUserName4.Size = new System.Drawing.Size(106, 22);
            this.txtUserName4.TabIndex = 153;
            // 
            // lbUserName4
            // 
            this.lbUserName4.AutoSize = true;
            this.lbUserName4.Location = new System.Drawing.Point(205, 239);
            this.lbUserName4.Name = "lbUserName4";
            this.lbUserName4.Size = new System.Drawing.Size(66, 14);
            this.lbUserName4.TabIndex = 152;
            this.lbUserName4.Text = "User name";
            // 
            // txtAPN4
            // 
            this.txtAPN4.Location = new System.Drawing.Point(97, 235);
            this.txtAPN4.MaxLength = 32;
            this.txtAPN4.Name = "txtAPN4";
            this.txtAPN4.Size = new System.Drawing.Size(106, 22);
            this.txtAPN4.TabIndex = 151;
            // 
            // ckAPN4
            // 
            this.ckAPN4.AutoSize = true;
            this.ckAPN4.Location = new System.Drawing.Point(21, 237);
            this.ckAPN4.Name = "ckAPN4";
            this.ckAPN4.Size = new System.Drawing.Size(70, 18);
            this.ckAPN4.TabIndex = 150;
            this.ckAPN4.Text = "4th. APN";
            this.ckAPN4.UseVisualStyleBackColor = true;
            // 
            // txtPassword3
            // 
            this.txtPassword3.Location = new System.Drawing.Point(474, 205);
            this.txtPassword3.MaxLength = 32;
            this.txtPassword3.Name = "txtPassword3";
            this.txtPassword3.Size = new System.Drawing.Size(106, 22);
            this.txtPassword3.TabIndex = 149;
            // 
            // lbPassword3
            // 
            this.lbPassword3.AutoSize = true;
            this.lbPassword3.Location = new System.Drawing.Point(409, 209);
            this.lbPassword3.Name = "lbPassword3";
            this.lbPassword3.Size = new System.Drawing.Size(59, 14);
            this.lbPassword3.TabIndex = 148;
            this.lbPassword3.Text = "Password";
            // 
            // txtUserName3
            // 
            this.txtUserName3.Location = new System.Drawing.Point(291, 207);
            this.txtUserName3.MaxLength = 32;
            this.txtUserName3.Name = "txtUserName3";
            this.txtUserName3.Size = new System.Drawing.Size(106, 22);
            this.txtUserName3.TabIndex = 147;
            // 
            // lbUserName3
            // 
            this.lbUserName3.AutoSize = true;
            this.lbUserName3.Location = new System.Drawing.Point(205, 211);
            this.lbUserName3.Name = "lbUserName3";
            this.lbUserName3.Size = new System.Drawing.Size(66, 14);
            this.lbUserName3.TabIndex = 146;
            this.lbUserName3.Text = "User name";
            // 
            // txtAPN3
            // 
            this.txtAPN3.Location = new System.Drawing.Point(97, 207);
            this.txtAPN3.MaxLength = 32;
            this.txtAPN3.Name = "txtAPN3";
            this.txtAPN3.Size = new System.Drawing.Size(106, 22);
            this.txtAPN3.TabIndex = 145;
            // 
            // ckAPN3
            // 
            this.ckAPN3.AutoSize = true;
            this.ckAPN3.Location = new System.Drawing.Point(21, 209);
            this.ckAPN3.Name = "ckAPN3";
            this.ckAPN3.Size = new System.Drawing.Size(70, 18);
            this.ckAPN3.TabIndex = 144;
            this.ckAPN3.Text = "3th. APN";
            this.ckAPN3.UseVisualStyleBackColor = true;
            // 
            // txtPassword2
            // 
            this.txtPassword2.Location = new System.Drawing.Point(474, 177);
            this.txtPassword2.MaxLength = 32;
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.Size = new System.Drawing.Size(106, 22);
            this.txtPassword2.TabIndex = 143;
            // 
            // lbPassword2
            // 
            this.lbPassword2.AutoSize = true;
            this.lbPassword2.Location = new System.Drawing.Point(409, 181);
            this.lbPassword2.Name = "lbPassword2";
            this.lbPassword2.Size = new System.Drawing.Size(59, 14);
            this.lbPassword2.TabIndex = 142;
            this.lbPassword2.Text = "Password";
            // 
            // txtUserName2
            // 
            this.txtUserName2.Location = new System.Drawing.Point(291, 179);
            this.txtUserName2.MaxLength = 32;
            this.txtUserName2.Name = "txtUserName2";
            this.txtUserName2.Size = new System.Drawing.Size(106, 22);
            this.txtUserName2.TabIndex = 141;
            // 
            // lbUserName2
            // 
            this.lbUserName2.AutoSize = true;
            this.lbUserName2.Location = new System.Drawing.Point(205, 183);
            this.lbUserName2.Name = "lbUserName2";
            this.lbUserName2.Size = new System.Drawing.Size(66, 14);
            this.lbUserName2.TabIndex = 140;
            this.lbUserName2.Text = "User name";
            // 
            // txtAPN2
            // 
            this.txtAPN2.Location = new System.Drawing.Point(97, 179);
            this.txtAPN2.MaxLength = 32;
            this.txtAPN2.Name = "txtAPN2";
            this.txtAPN2.Size = new System.Drawing.Size(106, 22);
            this.txtAPN2.TabIndex = 139;
            // 
            // ckAPN2
            // 
            this.ckAPN2.AutoSize = true;
            this.ckAPN2.Location = new System.Drawing.Point(21, 181);
            this.ckAPN2.Name = "ckAPN2";
            this.ckAPN2.Size = new System.Drawing.Size(73, 18);
            this.ckAPN2.TabIndex = 138;
            this.ckAPN2.Text = "2nd. APN";
            this.ckAPN2.UseVisualStyleBackColor = true;
            // 
            // txtPassword1
            // 
            this.txtPassword1.Location = new System.Drawing.Point(474, 149);
            this.txtPassword1.MaxLength = 32;
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.Size = new System.Drawing.Size(106, 22);
            this.txtPassword1.TabIndex = 137;
            // 
            // lbPassword1
            // 
            this.lbPassword1.AutoSize = true;
            this.lbPassword1.Location = new System.Drawing.Point(409, 153);
            this.lbPassword1.Name = "lbPassword1";
            this.lbPassword1.Size = new System.Drawing.Size(59, 14);
            this.lbPassword1.TabIndex = 136;
            this.lbPassword1.Text = "Password";
            // 
            // txtUserName1
            // 
            this.txtUserName1.Location = new System.Drawing.Point(291, 151);
            this.txtUserName1.MaxLength = 32;
            this.txtUserName1.Name = "txtUserName1";
            this.txtUserName1.Size = new System.Drawing.Size(106, 22);
            this.txtUserName1.TabIndex = 135;
            // 
            // lbUserName1
            // 
            this.lbUserName1.AutoSize = true;
            this.lbUserName1.Location = new System.Drawing.Point(205, 155);
            this.lbUserName1.Name = "lbUserName1";
            this.lbUserName1.Size = new System.Drawing.Size(66, 14);
            this.lbUserName1.TabIndex = 134;
            this.lbUserName1.Text = "User name";
            // 
            // txtAPN1
            // 
            this.txtAPN1.Location = new System.Drawing.Point(97, 151);
            this.txtAPN1.MaxLength = 32;
            this.txtAPN1.Name = "txtAPN1";
            this.txtAPN1.Size = new System.Drawing.Size(106, 22);
            this.txtAPN1.TabIndex = 133;
            // 
            // ckAPN1
            // 
            this.ckAPN1.AutoSize = true;
            this.ckAPN1.Location = new System.Drawing.Point(21, 153);
            this.ckAPN1.Name = "ckAPN1";
            this.ckAPN1.Size = new System.Drawing.Size(69, 18);
            this.ckAPN1.TabIndex = 132;
            this.ckAPN1.Text = "1st. APN";
            this.ckAPN1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(921, 578);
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
            this.panel2.Size = new System.Drawing.Size(921, 43);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = ELVERIX.Properties.Resources.save;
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
            this.btnWriteMeter.Image = ELVERIX.Properties.Resources.png_1130;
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
            this.btnReadMeter.Image = ELVERIX.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 6);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 30);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // ckPDP_password
            // 
            this.ckPDP_password.AutoSize = true;
            this.ckPDP_password.Location = new System.Drawing.Point(388, 29);
            this.ckPDP_password.Name = "ckPDP_password";
            this.ckPDP_password.Size = new System.Drawing.Size(78, 18);
            this.ckPDP_password.TabIndex = 224;
            this.ckPDP_password.Text = "Password";
            this.ckPDP_password.UseVisualStyleBackColor = true;
            // 
            // ckPDP_name
            // 
            this.ckPDP_name.AutoSize = true;
            this.ckPDP_name.Location = new System.Drawing.Point(197, 29);
            this.ckPDP_name.Name = "ckPDP_name";
            this.ckPDP_name.Size = new System.Drawing.Size(85, 18);
            this.ckPDP_name.TabIndex = 223;
            this.ckPDP_name.Text = "User name";
            this.ckPDP_name.UseVisualStyleBackColor = true;
            // 
            // ckAPN
            // 
            this.ckAPN.AutoSize = true;
            this.ckAPN.Location = new System.Drawing.Point(9, 29);
            this.ckAPN.Name = "ckAPN";
            this.ckAPN.Size = new System.Drawing.Size(47, 18);
            this.ckAPN.TabIndex = 222;
            this.ckAPN.Text = "APN";
            this.ckAPN.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtPDP_password);
            this.groupBox2.Controls.Add(this.ckAPN);
            this.groupBox2.Controls.Add(this.txtPDP_name);
            this.groupBox2.Controls.Add(this.ckPDP_password);
            this.groupBox2.Controls.Add(this.txtAPN);
            this.groupBox2.Controls.Add(this.ckPDP_name);
            this.groupBox2.Location = new System.Drawing.Point(12, 54);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(580, 61);
            this.groupBox2.TabIndex = 225;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "a set of APNs";
            // 
            // txtPDP_password
            // 
            this.txtPDP_password.Location = new System.Drawing.Point(463, 27);
            this.txtPDP_password.MaxLength = 32;
            this.txtPDP_password.Name = "txtPDP_password";
            this.txtPDP_password.Size = new System.Drawing.Size(106, 22);
            this.txtPDP_password.TabIndex = 228;
            // 
            // txtPDP_name
            // 
            this.txtPDP_name.Location = new System.Drawing.Point(279, 27);
            this.txtPDP_name.MaxLength = 32;
            this.txtPDP_name.Name = "txtPDP_name";
            this.txtPDP_name.Size = new System.Drawing.Size(103, 22);
            this.txtPDP_name.TabIndex = 227;
            // 
            // txtAPN
            // 
            this.txtAPN.Location = new System.Drawing.Point(85, 27);
            this.txtAPN.MaxLength = 32;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size(106, 22);
            this.txtAPN.TabIndex = 226;
            // 
            // APNParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 578);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.Name = "APNParameters";
            this.Text = "APN Parameters";
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAPNTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAPNNumber)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Form main;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numAPNTime;
        private System.Windows.Forms.CheckBox ckAPNTime;
        private System.Windows.Forms.NumericUpDown numAPNNumber;
        private System.Windows.Forms.TextBox txtPassword7;
        private System.Windows.Forms.Label lbPassword7;
        private System.Windows.Forms.TextBox txtUserName7;
        private System.Windows.Forms.Label lbUserName7;
        private System.Windows.Forms.TextBox txtDomainName;
        private System.Windows.Forms.TextBox txtAPN7;
        private System.Windows.Forms.CheckBox ckAPNNumber;
        private System.Windows.Forms.TextBox txtPassword6;
        private System.Windows.Forms.Label lbPassword6;
        private System.Windows.Forms.TextBox txtUserName6;
        private System.Windows.Forms.Label lbUserName6;
        private System.Windows.Forms.CheckBox ckDomainName;
        private System.Windows.Forms.TextBox txtAPN6;
        private System.Windows.Forms.CheckBox ckAPN7;
        private System.Windows.Forms.CheckBox ckAPN6;
        private System.Windows.Forms.TextBox txtPassword5;
        private System.Windows.Forms.Label lbPassword5;
        private System.Windows.Forms.TextBox txtUserName5;
        private System.Windows.Forms.Label lbUserName5;
        private System.Windows.Forms.TextBox txtAPN5;
        private System.Windows.Forms.CheckBox ckAPN5;
        private System.Windows.Forms.TextBox txtPassword4;
        private System.Windows.Forms.Label lbPassword4;
        private System.Windows.Forms.TextBox txtUserName4;
        private System.Windows.Forms.Label lbUserName4;
        private System.Windows.Forms.TextBox txtAPN4;
        private System.Windows.Forms.CheckBox ckAPN4;
        private System.Windows.Forms.TextBox txtPassword3;
        private System.Windows.Forms.Label lbPassword3;
        private System.Windows.Forms.TextBox txtUserName3;
        private System.Windows.Forms.Label lbUserName3;
        private System.Windows.Forms.TextBox txtAPN3;
        private System.Windows.Forms.CheckBox ckAPN3;
        private System.Windows.Forms.TextBox txtPassword2;
        private System.Windows.Forms.Label lbPassword2;
        private System.Windows.Forms.TextBox txtUserName2;
        private System.Windows.Forms.Label lbUserName2;
        private System.Windows.Forms.TextBox txtAPN2;
        private System.Windows.Forms.CheckBox ckAPN2;
        private System.Windows.Forms.TextBox txtPassword1;
        private System.Windows.Forms.Label lbPassword1;
        private System.Windows.Forms.TextBox txtUserName1;
        private System.Windows.Forms.Label lbUserName1;
        private System.Windows.Forms.TextBox txtAPN1;
        private System.Windows.Forms.CheckBox ckAPN1;
        private System.Windows.Forms.ComboBox cbApnSwitch;
        private System.Windows.Forms.CheckBox ckApnSwitch;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtPassword_2Card;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox ckDoubleCardParameters;
        private System.Windows.Forms.TextBox txtAPN_2Card;
        private System.Windows.Forms.TextBox txtUserName_2Card;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtPassword_Main;
        private System.Windows.Forms.Label lbPassword_Main;
        private System.Windows.Forms.TextBox txtUserName_Main;
        private System.Windows.Forms.Label lbUserName_Main;
        private System.Windows.Forms.TextBox txtAPN_Main;
        private System.Windows.Forms.CheckBox ckAPN_Main;
        private System.Windows.Forms.ComboBox cbMode7;
        private System.Windows.Forms.Label lbMode7;
        private System.Windows.Forms.TextBox txtPLMN7;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cbMode6;
        private System.Windows.Forms.Label lbMode6;
        private System.Windows.Forms.TextBox txtPLMN6;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cbMode5;
        private System.Windows.Forms.Label lbMode5;
        private System.Windows.Forms.TextBox txtPLMN5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbMode4;
        private System.Windows.Forms.Label lbMode4;
        private System.Windows.Forms.TextBox txtPLMN4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbMode3;
        private System.Windows.Forms.Label lbMode3;
        private System.Windows.Forms.TextBox txtPLMN3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbMode2;
        private System.Windows.Forms.Label lbMode2;
        private System.Windows.Forms.TextBox txtPLMN2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbMode1;
        private System.Windows.Forms.Label lbMode1;
        private System.Windows.Forms.TextBox txtPLMN1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbMode_Main;
        private System.Windows.Forms.Label lbMode_Main;
        private System.Windows.Forms.TextBox txtPLMN_Main;
        private System.Windows.Forms.Label lbPLMN_Main;
        private System.Windows.Forms.CheckBox ckPDP_password;
        private System.Windows.Forms.CheckBox ckPDP_name;
        private System.Windows.Forms.CheckBox ckAPN;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtPDP_password;
        private System.Windows.Forms.TextBox txtPDP_name;
        private System.Windows.Forms.TextBox txtAPN;
    }
}

/*
 * Main MDI window: on load it reads sys.cfg in the startup folder to fill the status bar,
 * localizes its captions through Language, and opens a maximized child form picked by the
 * configured MeterKind string. Menu handlers mostly open modal dialogs owned by this frame.
 * Choosing a meter type rereads the config and replaces the open child. Logging in updates the
 * operator label and turns the two management items on or off by the static Login.flag. The rights
 * dialog gets the menuStrip2 of a child form built for the configured kind but never shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX
{
	public class MainFrame : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip MainMenu;
		private System.Windows.Forms.ToolStripMenuItem menuSystem;
		private System.Windows.Forms.ToolStripMenuItem menuLogin;
		private System.Windows.Forms.ToolStripMenuItem menuUpdatePwd;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuSelectMeterType;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuExit;
		private System.Windows.Forms.ToolStripMenuItem menuSetting;
		private System.Windows.Forms.ToolStripMenuItem menuSetCOM;
		private System.Windows.Forms.ToolStripMenuItem menuAbout;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// The txt* labels hold captions that GetLocalLanguage replaces; the lb* labels hold values
		/// that MainFrame_Load fills from sys.cfg, Login and Language.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel txtComPort;
		/// <summary>
		/// The value labels are public while their caption labels are private, so only the values
		/// can be set from outside the class.
		/// </summary>
		public System.Windows.Forms.ToolStripStatusLabel lbComPort;
		private System.Windows.Forms.ToolStripStatusLabel txtBaudrate;
		public System.Windows.Forms.ToolStripStatusLabel lbBaudRate;
		private System.Windows.Forms.ToolStripStatusLabel txtCurrentMeterType;
		public System.Windows.Forms.ToolStripStatusLabel lbMeterType;
		private System.Windows.Forms.ToolStripStatusLabel txtOperator;
		public System.Windows.Forms.ToolStripStatusLabel lbOperator;
		public System.Windows.Forms.ToolStripStatusLabel lbCommKind;
		private System.Windows.Forms.ToolStripMenuItem menuOperatorManager;
		private System.Windows.Forms.ToolStripMenuItem menuRightManager;
		private System.Windows.Forms.ToolStripMenuItem menuViewLogInfo;
		private System.Windows.Forms.ToolStripMenuItem menuLanguage;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuVectorgraph;

		/// <summary>
		/// components stays null because InitializeComponent never assigns it, so in practice only
		/// the base form's dispose runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menu bar and status strip and wires every click handler plus the Load event.
		/// The Text values set here are only defaults: MainFrame_Load and GetLocalLanguage
		/// overwrite the translated captions and status values. IsMdiContainer is set so meter
		/// forms can be hosted as children.
		/// </summary>
		private void InitializeComponent()
		{
			this.MainMenu = new System.Windows.Forms.MenuStrip();
			this.menuSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLogin = new System.Windows.Forms.ToolStripMenuItem();
			this.menuUpdatePwd = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOperatorManager = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRightManager = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuSelectMeterType = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewLogInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSetCOM = new System.Windows.Forms.ToolStripMenuItem();
			this.menuLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuVectorgraph = new System.Windows.Forms.ToolStripMenuItem();
			this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.txtComPort = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbComPort = new System.Windows.Forms.ToolStripStatusLabel();
			this.txtBaudrate = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbBaudRate = new System.Windows.Forms.ToolStripStatusLabel();
			this.txtCurrentMeterType = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbMeterType = new System.Windows.Forms.ToolStripStatusLabel();
			this.txtOperator = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbOperator = new System.Windows.Forms.ToolStripStatusLabel();
			this.lbCommKind = new System.Windows.Forms.ToolStripStatusLabel();
			this.MainMenu.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenu
			// 
			this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSystem,
            this.menuSetting,
            this.menuAbout});
			this.MainMenu.Location = new System.Drawing.Point(0, 0);
			this.MainMenu.Name = "MainMenu";
			this.MainMenu.Size = new System.Drawing.Size(906, 25);
			this.MainMenu.TabIndex = 1;
			this.MainMenu.Text = "menuStrip1";
			// 
			// menuSystem
			// 
			this.menuSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLogin,
            this.menuUpdatePwd,
            this.menuOperatorManager,
            this.menuRightManager,
            this.toolStripMenuItem1,
            this.menuSelectMeterType,
            this.menuViewLogInfo,
            this.toolStripSeparator1,
            this.menuExit});
			this.menuSystem.Name = "menuSystem";
			this.menuSystem.Size = new System.Drawing.Size(44, 21);
			this.menuSystem.Text = "系统";
			// 
			// menuLogin
			// 
			this.menuLogin.Name = "menuLogin";
			this.menuLogin.Size = new System.Drawing.Size(148, 22);
			this.menuLogin.Text = "操作员登录";
			this.menuLogin.Click += new System.EventHandler(this.menuLogin_Click);
			// 
			// menuUpdatePwd
			// 
			this.menuUpdatePwd.Name = "menuUpdatePwd";
			this.menuUpdatePwd.Size = new System.Drawing.Size(148, 22);
			this.menuUpdatePwd.Text = "修改登录密码";
			this.menuUpdatePwd.Click += new System.EventHandler(this.menuUpdatePwd_Click);
			// 
			// menuOperatorManager
			// 
			this.menuOperatorManager.Name = "menuOperatorManager";
			this.menuOperatorManager.Size = new System.Drawing.Size(148, 22);
			this.menuOperatorManager.Tag = "2";
			this.menuOperatorManager.Text = "操作员管理";
			this.menuOperatorManager.Click += new System.EventHandler(this.menuOperatorManager_Click);
			// 
			// menuRightManager
			// 
			this.menuRightManager.Name = "menuRightManager";
			this.menuRightManager.Size = new System.Drawing.Size(148, 22);
			this.menuRightManager.Tag = "2";
			this.menuRightManager.Text = "权限管理";
			this.menuRightManager.Click += new System.EventHandler(this.menuRightManager_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
			// 
			// menuSelectMeterType
			// 
			this.menuSelectMeterType.Name = "menuSelectMeterType";
			this.menuSelectMeterType.Size = new System.Drawing.Size(148, 22);
			this.menuSelectMeterType.Text = "选择电表型号";
			this.menuSelectMeterType.Click += new System.EventHandler(this.menuSelectMeterType_Click);
			// 
			// menuViewLogInfo
			// 
			this.menuViewLogInfo.Name = "menuViewLogInfo";
			this.menuViewLogInfo.Size = new System.Drawing.Size(148, 22);
			this.menuViewLogInfo.Text = "查看修改日志";
			this.menuViewLogInfo.Click += new System.EventHandler(this.menuViewLogInfo_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
			// 
			// menuExit
			// 
			this.menuExit.Name = "menuExit";
			this.menuExit.Size = new System.Drawing.Size(148, 22);
			this.menuExit.Text = "退出系统";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuSetting
			// 
			this.menuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetCOM,
            this.menuLanguage,
            this.toolStripMenuItem2,
            this.menuVectorgraph});
			this.menuSetting.Name = "menuSetting";
			this.menuSetting.Size = new System.Drawing.Size(44, 21);
			this.menuSetting.Text = "设置";
			// 
			// menuSetCOM
			// 
			this.menuSetCOM.Name = "menuSetCOM";
			this.menuSetCOM.Size = new System.Drawing.Size(165, 22);
			this.menuSetCOM.Text = "通信参数";
			this.menuSetCOM.Click += new System.EventHandler(this.通信参数ToolStripMenuItem_Click);
			// 
			// menuLanguage
			// 
			this.menuLanguage.Name = "menuLanguage";
			this.menuLanguage.Size = new System.Drawing.Size(165, 22);
			this.menuLanguage.Text = "menuLanguage";
			this.menuLanguage.Click += new System.EventHandler(this.menuLanguage_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(162, 6);
			// 
			// menuVectorgraph
			// 
			this.menuVectorgraph.Name = "menuVectorgraph";
			this.menuVectorgraph.Size = new System.Drawing.Size(165, 22);
			this.menuVectorgraph.Text = "Vectorgraph";
			this.menuVectorgraph.Click += new System.EventHandler(this.menuVectorgraph_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Size = new System.Drawing.Size(44, 21);
			this.menuAbout.Text = "关于";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.AutoSize = false;
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtComPort,
            this.lbComPort,
            this.txtBaudrate,
            this.lbBaudRate,
            this.txtCurrentMeterType,
            this.lbMeterType,
            this.txtOperator,
            this.lbOperator,
            this.lbCommKind});
			this.statusStrip1.Location = new System.Drawing.Point(0, 454);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(906, 26);
			this.statusStrip1.TabIndex = 6;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// txtComPort
			// 
			this.txtComPort.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.txtComPort.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.txtComPort.Name = "txtComPort";
			this.txtComPort.Size = new System.Drawing.Size(60, 21);
			this.txtComPort.Text = "通信端口";
			// 
			// lbComPort
			// 
			this.lbComPort.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lbComPort.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.lbComPort.Name = "lbComPort";
			this.lbComPort.Size = new System.Drawing.Size(49, 21);
			this.lbComPort.Text = "COM1";
			// 
			// txtBaudrate
			// 
			this.txtBaudrate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.txtBaudrate.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.txtBaudrate.Name = "txtBaudrate";
			this.txtBaudrate.Size = new System.Drawing.Size(48, 21);
			this.txtBaudrate.Text = "波特率";
			// 
			// lbBaudRate
			// 
			this.lbBaudRate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lbBaudRate.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.lbBaudRate.Name = "lbBaudRate";
			this.lbBaudRate.Size = new System.Drawing.Size(40, 21);
			this.lbBaudRate.Text = "1200";
			// 
			// txtCurrentMeterType
			// 
			this.txtCurrentMeterType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.txtCurrentMeterType.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.txtCurrentMeterType.Name = "txtCurrentMeterType";
			this.txtCurrentMeterType.Size = new System.Drawing.Size(60, 21);
			this.txtCurrentMeterType.Text = "当前表型";
			// 
			// lbMeterType
			// 
			this.lbMeterType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lbMeterType.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.lbMeterType.Name = "lbMeterType";
			this.lbMeterType.Size = new System.Drawing.Size(67, 21);
			this.lbMeterType.Text = "DDSD285";
			// 
			// txtOperator
			// 
			this.txtOperator.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.txtOperator.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.txtOperator.Name = "txtOperator";
			this.txtOperator.Size = new System.Drawing.Size(60, 21);
			this.txtOperator.Text = "登录人员";
			// 
			// lbOperator
			// 
			this.lbOperator.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lbOperator.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.lbOperator.Name = "lbOperator";
			this.lbOperator.Size = new System.Drawing.Size(36, 21);
			this.lbOperator.Text = "张三";
			// 
			// lbCommKind
			// 
			this.lbCommKind.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.lbCommKind.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.lbCommKind.Name = "lbCommKind";
			this.lbCommKind.Size = new System.Drawing.Size(135, 21);
			this.lbCommKind.Text = "toolStripStatusLabel9";
			// 
			// MainFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(906, 480);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.MainMenu);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Calibri", 9F);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.MainMenu;
			this.Name = "MainFrame";
			this.Text = "MainFrame";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MainFrame_Load);
			this.MainMenu.ResumeLayout(false);
			this.MainMenu.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// One Language instance serves every caption lookup in this form by string key.
		/// </summary>
		Language lang = new Language();

		public MainFrame()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs once when the frame first loads, after the login dialog has set the static Login
		/// members.
		/// </summary>
		private void MainFrame_Load(object sender, System.EventArgs e)
		{
			lbOperator.Text=Login._operator;
			IniFiles.IniFiles inifile = new IniFiles.IniFiles();
			// Every handler that reads the config builds its path the same way, from
			// Application.StartupPath plus sys.cfg.
			inifile.IniFileName=inifile.IniFileName=System.Windows.Forms.Application.StartupPath+"\\sys.cfg";
			lbMeterType.Text=inifile.ReadStrValue("Config","Remark","");
			lbComPort.Text=inifile.ReadStrValue("COM","COM","");
			lbBaudRate.Text=inifile.ReadStrValue("COM","BaudRate","");
			// Convert.ToBoolean accepts only "true" or "false", ignoring case, and throws
			// FormatException on anything else. A missing key falls back to "false", which picks
			// the local-communication caption.
			bool Tcpip = Convert.ToBoolean(inifile.ReadStrValue("Config","TCPIP","false"));
			if(Tcpip)
				lbCommKind.Text =lang.GetLanguage("TcpipCommunication");
			else
				lbCommKind.Text =lang.GetLanguage("LocalCommunication");
			// The window title also comes from Language, under the key "VALRENIA".
			this.Text=lang.GetLanguage("VALRENIA");
			// Runs after the title is set and before the child form opens, so the menus already
			// show translated text.
			GetLocalLanguage();
			string metertype=inifile.ReadStrValue("Config","MeterKind","");
			// An empty or unknown MeterKind matches no case, so no meter form opens.
			ShowMeterFunctionListForm(metertype);
			// Exactly 3 enables the two management items here, while menuLogin_Click uses 3 or
			// more.
			if(Login.flag==3)
			{
				this.menuOperatorManager.Enabled=true;
				this.menuRightManager.Enabled=true;
			}
			else
			{
				this.menuOperatorManager.Enabled=false;
				this.menuRightManager.Enabled=false;
			}
		}

		/// <summary>
		/// Compares each child's Name property to ChildrenFormName. The first match is brought to
		/// front and maximized and the method returns true; with no match, or no children, it
		/// returns false and changes nothing.
		/// </summary>
		private bool CheckMdiFormIsExist(string ChildrenFormName)
		{
			for(int i=0;i<this.MdiChildren.Length;i++)
			{
				if(this.MdiChildren[i].Name.ToString()==ChildrenFormName)
				{
					this.MdiChildren[i].Activate();
					this.MdiChildren[i].WindowState=System.Windows.Forms.FormWindowState.Maximized;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ShowDialog blocks until the selection dialog closes; the static SelectMeterKind.cancel
		/// then decides whether anything changes.
		/// </summary>
		private void menuSelectMeterType_Click(object sender, System.EventArgs e)
		{
			SelectMeterKind selectmeterkind = new SelectMeterKind();
			selectmeterkind.ShowDialog();
			if(SelectMeterKind.cancel)return;
			IniFiles.IniFiles inifile = new IniFiles.IniFiles();
			inifile.IniFileName=inifile.IniFileName=System.Windows.Forms.Application.StartupPath+"\\sys.cfg";
			// Both values are read again after the dialog, so the label and the child form follow
			// whatever sys.cfg holds at that moment.
			string metertype=inifile.ReadStrValue("Config","MeterKind","");
			lbMeterType.Text=inifile.ReadStrValue("Config","Remark","");
			ShowMeterFunctionListForm(metertype);
		}
		/// <summary>
		/// Walks one array of children taken before the loop, so closing a child does not change
		/// the sequence being walked.
		/// </summary>
		private void CloseExistMeterForm()
		{
			Form[] children=this.MdiChildren;
			for(int i=0;i<children.Length;i++)
			{
				children[i].Close();
			}
		}
		/// <summary>
		/// Maps a meter-kind string to its child form type. The same string-to-form pairs are
		/// repeated in both switches below and in menuRightManager_Click, so a new kind has to be
		/// added in all three places.
		/// </summary>
		private void ShowMeterFunctionListForm(string metertype)
		{
			CloseExistMeterForm();
			// Hidden every time a meter form is loaded; nothing in this class makes it visible
			// again.
			menuViewLogInfo.Visible=false;
			// If a child with the mapped form Name is still present, it is activated and no second
			// copy is created. Example: "HMS16-S" looks for a child named "Main_MIMERO".
			switch(metertype)
			{
				case "DORLERIO 57HFIfX2C9U20E151-3000":
					if(CheckMdiFormIsExist("Main_ZenleTo")) return;
					break;
				case "HMS16 S57LFIfX2C9U32F122-3000":
					if(CheckMdiFormIsExist("Main_SYVIZA")) return;
					break;
				case "HMS16-S":
					if(CheckMdiFormIsExist("Main_MIMERO")) return;
					break;
				case "DORLERIO-S":
					if(CheckMdiFormIsExist("Main_BELLAFEN")) return;
					break;
				case "DORLERIO S07LFIfX2C9U45E121-0000":
					if(CheckMdiFormIsExist("Main_ElveTro")) return;
					break;
				case "DORLERIO-1":
					if(CheckMdiFormIsExist("Main_DORLERIO_1")) return;
					break;
				case "HMS16-1":
					if(CheckMdiFormIsExist("Main_FENBERIA")) return;
					break;
				case "HMS16-QUATATRA-4-RP":
					if(CheckMdiFormIsExist("Main_GALLELIX")) return;
					break;
				case "CALLEVIA-4-RP":
					if(CheckMdiFormIsExist("Main_CALLEVIA_4_RP")) return;
					break;
				case "HMS16-QUATATRA-4-RP-V2":
					if(CheckMdiFormIsExist("Main_ALVOVIA")) return;
					break;
				case "CALLEVIA-4-RP-V2":
					if(CheckMdiFormIsExist("Main_CALLEVIA_4_RP_V2")) return;
					break;
			}
			// Each case closes any remaining children, then sets MdiParent before Show so the new
			// form opens inside this frame, maximized.
			switch(metertype)
			{
				case "DORLERIO 57HFIfX2C9U20E151-3000":
				{
					CloseExistMeterForm();
					ELVERIX.ZenleTo.Main_ZenleTo mainform = new ELVERIX.ZenleTo.Main_ZenleTo();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "HMS16 S57LFIfX2C9U32F122-3000":
				{
					CloseExistMeterForm();
					ELVERIX.SYVIZA.Main_SYVIZA mainform = new ELVERIX.SYVIZA.Main_SYVIZA();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "HMS16-S":
				{
					CloseExistMeterForm();
					ELVERIX.MIMERO.Main_MIMERO mainform = new ELVERIX.MIMERO.Main_MIMERO();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "DORLERIO-S":
				{
					CloseExistMeterForm();
					ELVERIX.BELLAFEN.Main_BELLAFEN mainform = new ELVERIX.BELLAFEN.Main_BELLAFEN();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "DORLERIO S07LFIfX2C9U45E121-0000":
				{
					CloseExistMeterForm();
					ELVERIX.ElveTro.Main_ElveTro mainform = new ELVERIX.ElveTro.Main_ElveTro();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "DORLERIO-1":
				{
					CloseExistMeterForm();
					ELVERIX.DORLERIO_1.Main_DORLERIO_1 mainform = new ELVERIX.DORLERIO_1.Main_DORLERIO_1();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "HMS16-1":
				{
					CloseExistMeterForm();
					ELVERIX.FENBERIA.Main_FENBERIA mainform = new ELVERIX.FENBERIA.Main_FENBERIA();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "HMS16-QUATATRA-4-RP":
				{
					CloseExistMeterForm();
					ELVERIX.GALLELIX.Main_GALLELIX mainform = new ELVERIX.GALLELIX.Main_GALLELIX();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "CALLEVIA-4-RP":
				{
					CloseExistMeterForm();
					ELVERIX.CALLEVIA_4_RP.Main_CALLEVIA_4_RP mainform = new ELVERIX.CALLEVIA_4_RP.Main_CALLEVIA_4_RP();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "HMS16-QUATATRA-4-RP-V2":
				{
					CloseExistMeterForm();
					ELVERIX.ALVOVIA.Main_ALVOVIA mainform = new ELVERIX.ALVOVIA.Main_ALVOVIA();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
				case "CALLEVIA-4-RP-V2":
				{
					CloseExistMeterForm();
					ELVERIX.CALLEVIA_4_RP_V2.Main_CALLEVIA_4_RP_V2 mainform = new ELVERIX.CALLEVIA_4_RP_V2.Main_CALLEVIA_4_RP_V2();
					mainform.MdiParent=this;
					mainform.WindowState=FormWindowState.Maximized;
					mainform.Show();
					break;
				}
			}
		}

		/// <summary>
		/// Each caption comes from the Language key written beside it. The status-bar values and
		/// menuLanguage's default text are not the ones changed here.
		/// </summary>
		private void GetLocalLanguage()
		{
			txtComPort.Text=lang.GetLanguage("ComPort");
			txtBaudrate.Text=lang.GetLanguage("Baudrate");
			txtCurrentMeterType.Text=lang.GetLanguage("MeterType");
			txtOperator.Text=lang.GetLanguage("Operator");
			menuSystem.Text=lang.GetLanguage("System");
			menuLogin.Text=lang.GetLanguage("Login");
			menuUpdatePwd.Text=lang.GetLanguage("ChangePwd");
			menuSelectMeterType.Text=lang.GetLanguage("SelectMeterType");
			menuExit.Text=lang.GetLanguage("Exit");
			menuSetting.Text=lang.GetLanguage("Setting");
			menuLanguage.Text=lang.GetLanguage("SetLanguage");
			menuAbout.Text=lang.GetLanguage("About");
			menuSetCOM.Text=lang.GetLanguage("SetCOM");
			menuOperatorManager.Text=lang.GetLanguage("OperatorManager");
			menuRightManager.Text=lang.GetLanguage("AuthorizationManagement");
			menuViewLogInfo.Text=lang.GetLanguage("ViewLogInfo");
			menuVectorgraph.Text=lang.GetLanguage("Vectorgraph");

		}

		/// <summary>
		/// A negative Login.flag after the dialog closes leaves the operator label and menu states
		/// unchanged.
		/// </summary>
		private void menuLogin_Click(object sender, System.EventArgs e)
		{
			Login login = new Login ();
			login.ShowDialog(this);
			if(Login.flag<0)return;
			this.lbOperator.Text=Login._operator;
			// Any level of 3 or more enables Operator Manager and Rights Manager; lower levels
			// disable both.
			if(Login.flag>=3)
			{
				this.menuOperatorManager.Enabled=true;
				this.menuRightManager.Enabled=true;
			}
			else
			{
				this.menuOperatorManager.Enabled=false;
				this.menuRightManager.Enabled=false;
			}
		}

		/// <summary>
		/// Opens the communication-parameters dialog. The port and baud-rate labels are only filled
		/// in MainFrame_Load, so this handler does not reread them.
		/// </summary>
		private void 通信参数ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SetCom commform = new SetCom();
			commform.ShowDialog(this);
		}

		/// <summary>
		/// Shown modeless, unlike the other dialogs, so repeated clicks can open several about
		/// boxes.
		/// </summary>
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			AboutBoxTelnodor about = new AboutBoxTelnodor ();
			about.Show ();
		}

		private void menuOperatorManager_Click(object sender, System.EventArgs e)
		{
			OperatorManager operatormanage = new OperatorManager();
			operatormanage.ShowDialog(this);
		}

		/// <summary>
		/// Reads the configured kind directly from sys.cfg rather than from the open child form.
		/// </summary>
		private void menuRightManager_Click(object sender, System.EventArgs e)
		{
			IniFiles.IniFiles inifile = new IniFiles.IniFiles();
			inifile.IniFileName=inifile.IniFileName=System.Windows.Forms.Application.StartupPath+"\\sys.cfg";
			string currentmeterkind=inifile.ReadStrValue("Config","MeterKind","");
			switch(currentmeterkind)
			{
				case "DORLERIO 57HFIfX2C9U20E151-3000":
				{
					ELVERIX.ZenleTo.Main_ZenleTo mainform = new ELVERIX.ZenleTo.Main_ZenleTo();
					// The form is constructed only to hand its menuStrip2 and the kind string to
					// RightManager; it is never shown or given a parent.
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "HMS16 S57LFIfX2C9U32F122-3000":
				{
					ELVERIX.SYVIZA.Main_SYVIZA mainform = new ELVERIX.SYVIZA.Main_SYVIZA();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "DORLERIO-S":
				{
					ELVERIX.BELLAFEN.Main_BELLAFEN mainform = new ELVERIX.BELLAFEN.Main_BELLAFEN();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "HMS16-S":
				{
					ELVERIX.MIMERO.Main_MIMERO mainform = new ELVERIX.MIMERO.Main_MIMERO();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "DORLERIO S07LFIfX2C9U45E121-0000":
				{
					ELVERIX.ElveTro.Main_ElveTro mainform = new ELVERIX.ElveTro.Main_ElveTro();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "DORLERIO-1":
				{
					ELVERIX.DORLERIO_1.Main_DORLERIO_1 mainform = new ELVERIX.DORLERIO_1.Main_DORLERIO_1();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "HMS16-1":
				{
					ELVERIX.FENBERIA.Main_FENBERIA mainform = new ELVERIX.FENBERIA.Main_FENBERIA();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "HMS16-QUATATRA-4-RP":
				{
					ELVERIX.GALLELIX.Main_GALLELIX mainform = new ELVERIX.GALLELIX.Main_GALLELIX();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "CALLEVIA-4-RP":
				{
					ELVERIX.CALLEVIA_4_RP.Main_CALLEVIA_4_RP mainform = new ELVERIX.CALLEVIA_4_RP.Main_CALLEVIA_4_RP();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "HMS16-QUATATRA-4-RP-V2":
				{
					ELVERIX.ALVOVIA.Main_ALVOVIA mainform = new ELVERIX.ALVOVIA.Main_ALVOVIA();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
				case "CALLEVIA-4-RP-V2":
				{
					ELVERIX.CALLEVIA_4_RP_V2.Main_CALLEVIA_4_RP_V2 mainform = new ELVERIX.CALLEVIA_4_RP_V2.Main_CALLEVIA_4_RP_V2();
					RightManager rf = new RightManager (mainform.menuStrip2,currentmeterkind);
					rf.ShowDialog(this);
					break;
				}
			}

		}

		private void menuLanguage_Click(object sender, System.EventArgs e)
		{
			SetLanguage setlanguage = new SetLanguage();
			setlanguage.ShowDialog(this);
		}

		private void menuUpdatePwd_Click(object sender, System.EventArgs e)
		{
			ChangePwd changepwd = new ChangePwd();
			changepwd.ShowDialog(this);
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			// Closing the MDI parent also closes its child forms.
			this.Close();
		}

		private void menuViewLogInfo_Click(object sender, System.EventArgs e)
		{
			ViewLogInfo vli = new ViewLogInfo();
			vli.ShowDialog(this);
		}

		private void menuDialUp_Click(object sender, System.EventArgs e)
		{
			Dial dial = new Dial();
			dial.ShowDialog(this);
		}

		/// <summary>
		/// Opens the vector graph dialog modally, with this frame as owner.
		/// </summary>
		private void menuVectorgraph_Click(object sender, System.EventArgs e)
		{
			Vectorgraph vg=new Vectorgraph();
			vg.ShowDialog(this);
		}
	}
}

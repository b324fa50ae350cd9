/*
 * Reads and writes a meter's RF module parameters over a DLMS serial session, using one check box
 * and one text box per parameter id from 500000 to 500032. For each ticked box, the read and write
 * handlers look up that id in the Command_UZ table and build the meter command from the row's
 * ClassID, Obis and Attribute columns. Each click reads the port and login settings from sys.cfg,
 * opens a Protocol session, shakes hands and runs the ticked commands in a fixed order. Every step
 * is logged to the owning main form, and a finally block resets the meter and closes the port. The
 * busy flag stops the two handlers from overlapping while Application.DoEvents keeps the window
 * responsive between commands.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using IniFiles;
using Protocol;
using Database;
using Excel = Microsoft.Office.Interop.Excel;

namespace ELVERIX.FENBERIA
{
    public partial class RFParameters : Form
    {
        #region variable declaration
        private CheckBox ckAll;
        private Panel panel1;
        /// <summary>
        /// The ck5000nn and txt5000nn fields come in pairs, one pair for each parameter id 5000nn.
        /// The read loop maps loop index i to the pair for id 500000+i, while the write loop keeps
        /// its own table of 15 pairs.
        /// </summary>
        private CheckBox ck500000;
        /// <summary>
        /// The designer makes this box read-only, like every box whose id is absent from the write
        /// table, so its value can only come from a read.
        /// </summary>
        private TextBox txt500000;
        private CheckBox ck500005;
        private CheckBox ck500004;
        private CheckBox ck500003;
        private CheckBox ck500002;
        private CheckBox ck500001;
        private CheckBox ck500010;
        private CheckBox ck500009;
        private CheckBox ck500008;
        private CheckBox ck500007;
        private CheckBox ck500006;
        private CheckBox ck500016;
        private CheckBox ck500015;
        private CheckBox ck500014;
        private CheckBox ck500013;
        private CheckBox ck500012;
        private CheckBox ck500011;
        private CheckBox ck500019;
        private CheckBox ck500018;
        private CheckBox ck500017;
        private CheckBox ck500022;
        private CheckBox ck500021;
        private CheckBox ck500020;
        private CheckBox ck500027;
        private CheckBox ck500026;
        private CheckBox ck500025;
        private CheckBox ck500024;
        private CheckBox ck500023;
        private CheckBox ck500032;
        private CheckBox ck500031;
        private CheckBox ck500030;
        private CheckBox ck500029;
        private CheckBox ck500028;
        private Panel panel2;
        private Button btnExportCfg;
        private Button btnWriteMeter;
        private Button btnReadMeter;
        private TextBox txt500003;
        private TextBox txt500002;
        private TextBox txt500001;
        private TextBox txt500032;
        private TextBox txt500031;
        private TextBox txt500030;
        private TextBox txt500029;
        private TextBox txt500028;
        private TextBox txt500027;
        private TextBox txt500026;
        private TextBox txt500025;
        private TextBox txt500024;
        private TextBox txt500023;
        private TextBox txt500022;
        private TextBox txt500021;
        private TextBox txt500020;
        private TextBox txt500019;
        private TextBox txt500018;
        private TextBox txt500017;
        private TextBox txt500016;
        private TextBox txt500015;
        private TextBox txt500014;
        private TextBox txt500013;
        private TextBox txt500012;
        private TextBox txt500011;
        private TextBox txt500010;
        private TextBox txt500009;
        private TextBox txt500008;
        private TextBox txt500007;
        private TextBox txt500006;
        private TextBox txt500005;
        private TextBox txt500004; 
        /// <summary>
        /// Turns the fixed keys used here (Read, Write, Export, ShakeHand, Success, Failure), the
        /// protocol's error info and the handshake error text into display strings.
        /// </summary>
        private Language lang = new Language();      
        /// <summary>
        /// Converts between meter data and text: GetDetailData_DLMS turns a read reply into the
        /// string placed in a box, and PackDlmsFormatData turns a box's text plus the row's
        /// DataType into the value assigned to Protocol.WriteData.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// This is declared as Form but is only ever cast back to Main_FENBERIA. The constructor
        /// accepts nothing else, so the casts in the click handlers always hold.
        /// </summary>
        private Form main;
        /// <summary>
        /// Shows the error dialog with the localised handshake error text when ShakingHand fails.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before every command in both loops; when true, the loop returns at once, which
        /// still runs the finally cleanup. Each click sets it back to false before its session
        /// starts.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// True while a read or write session runs. Both loops call Application.DoEvents, so a
        /// click on Read or Write can be dispatched in the middle of a session; this flag makes
        /// that nested call return at once instead of opening a second session on the same port.
        /// </summary>
        private bool busy = false;
        /// <summary>
        /// Supplies the Command_UZ rows; it is built with DatabaseFunc.Kind when the form is
        /// created.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Holds the MeterKind value from the Config section of sys.cfg, read on Load; it stays
        /// empty when the key is absent.
        /// </summary>
        private String _metertype = "";

 
        #endregion 

        #region
        /// <summary>
        /// The owner must be a Main_FENBERIA, because every progress and result line is written
        /// through that type's WriteLogInRichedit. The two flags only enable or disable the Read
        /// and Write buttons; the boxes can still be ticked either way.
        /// </summary>
        public RFParameters(Main_FENBERIA m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons assigned below are created inside
            // InitializeComponent.
            InitializeComponent();

            main = m;
            // A disabled button raises no Click, so with canread or canwrite false the matching
            // handler cannot be reached from the window.
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;


        }

        /// <summary>
        /// Replaces the designer captions of the Read and Write buttons with text for the current
        /// language; the Export caption is set separately in the Load handler.
        /// </summary>
        private void GetLocalLanguage()
        {
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");

        }

        /// <summary>
        /// Runs when the form first loads: it localises the captions and caches the meter kind.
        /// Port and login settings are not cached here; each click reads them again, so changes to
        /// sys.cfg apply to the next Read or Write.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // The settings file is sys.cfg in the application's startup folder, the same file the
            // two click handlers read.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            _metertype = ini.ReadStrValue("Config", "MeterKind", "");

            btnExportCfg.Text = lang.GetLanguage("Export");
        }

        /// <summary>
        /// Reads every ticked parameter from the meter in id order and shows each decoded reply in
        /// its text box. A command that fails leaves its box unchanged and the loop moves on to the
        /// next id; a failed handshake ends the session after an error dialog.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Returns at once when a session is already running, including when this click was
            // dispatched by DoEvents inside that session's loop.
            if (busy) return;
            //Read parameters from meter
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            // Each setting falls back to the default given here when its key is missing: COM1,
            // 1200 baud, and 200 and 1500 for the two timing values.
            string ComPort = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on non-numeric text. These conversions run before the try, so
            // such an exception leaves the handler before busy or the cursor are changed.
            Int32 BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            // Cleared on every click so that an earlier stop does not end this session at its
            // first command.
            stop = false;

            // Each click builds a fresh DLMS protocol object; nothing about the connection is kept
            // between sessions.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts True or False in any letter case and throws on any other
            // text.
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            // The MeterNo value is passed as the third argument of SetPara.
            string logInPwd = ini.ReadStrValue("Config", "MeterNo", "");
            //Get clientAddr and serverAddr
            string clientAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string serverAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string authenPwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(ComPort, BaudRate);
            // Both addresses are left-padded with zeros to at least two characters: "5" becomes
            // "05", "17" stays "17", longer values are unchanged and an empty MeterAddr becomes
            // "00".
            p.SetPara(clientAddr.PadLeft(2, '0'), serverAddr.PadLeft(2, '0'), logInPwd);
            // The Password setting is passed as the protocol password, and HLSkey is set to null.
            p.Password = authenPwd;
            p.HLSkey = null;
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            //Shake hands with meter
            string errStr = "";
            // Everything below runs under the finally block, so a failed handshake, a stop or an
            // exception from the database or a conversion still resets the meter, closes the port
            // and clears busy.
            try
            {
                // Set inside the try so that the finally block is what clears it on every exit
                // path from here on.
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black,"\r"+lang.GetLanguage("ShakeHand") + "......");
                // On failure, the red log line shows the protocol's ReturnErrorInfo, while the
                // dialog shows the errStr filled by ShakingHand; both pass through lang.
                if (!p.ShakingHand(ref errStr))
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo )+ ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errStr));
                    // Returning here still runs the finally block, so the port is closed even
                    // though no command was sent.
                    return;
                }

                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                String Cmd = string.Empty;
                String meter_cmd = string.Empty;
                // Index i covers ids 500000 to 500032 in order, one pass for each parameter pair.
                for (int i = 0; i < 33; i++)
                {
                    // Lets the window repaint the log and process clicks between commands; this is
                    // why the busy guard exists.
                    Application.DoEvents();
                    if (stop) return;
                    // Every index from 0 to 32 has a case that either skips or sets this, so the
                    // query below never runs with 0.
                    int cmdid = 0;
                    // Each case skips its parameter when the box is unticked; otherwise it writes
                    // the box caption as the start of a log line, which is finished later by
                    // Success or Failure.
                    switch (i)
                    {
                        case 0:
                            // For example, with only ck500002 and ck500005 ticked, every other
                            // index continues here and only ids 500002 and 500005 reach the
                            // database and the meter.
                            if (!ck500000.Checked) continue;
                            cmdid = 500000;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500000.Text + "......");                                                
                            break;
                        case 1:
                            if (!ck500001.Checked) continue;
                            cmdid = 500001;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500001.Text + "......");                                                
                            break;
                        case 2:
                            if (!ck500002.Checked) continue;
                            cmdid = 500002;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500002.Text + "......");                                                
                            break;
                         case 3:
                            if (!ck500003.Checked) continue;
                            cmdid = 500003;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500003.Text + "......");                                                
                            break;
                        case 4:
                            if (!ck500004.Checked) continue;
                            cmdid = 500004;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500004.Text + "......");                                                
                            break;
                        case 5:
                            if (!ck500005.Checked) continue;
                            cmdid = 500005;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500005.Text + "......");                                                
                            break;
                        case 6:
                            if (!ck500006.Checked) continue;
                            cmdid = 500006;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500006.Text + "......");                                                
                            break;
                        case 7:
                            if (!ck500007.Checked) continue;
                            cmdid = 500007;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500007.Text + "......");                                                
                            break;
                        case 8:
                            if (!ck500008.Checked) continue;
                            cmdid = 500008;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500008.Text + "......");                                                
                            break;
                         case 9:
                            if (!ck500009.Checked) continue;
                            cmdid = 500009;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500009.Text + "......");                                                
                            break;
                        case 10:
                            if (!ck500010.Checked) continue;
                            cmdid = 500010;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500010.Text + "......");                                                
                            break;
                        case 11:
                            if (!ck500011.Checked) continue;
                            cmdid = 500011;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500011.Text + "......");                                                
                            break;
                        case 12:
                            if (!ck500012.Checked) continue;
                            cmdid = 500012;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500012.Text + "......");                                                
                            break;
                        case 13:
                            if (!ck500013.Checked) continue;
                            cmdid = 500013;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500013.Text + "......");                                                
                            break;
                        case 14:
                            if (!ck500014.Checked) continue;
                            cmdid = 500014;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500014.Text + "......");                                                
                            break;
                        case 15:
                            if (!ck500015.Checked) continue;
                            cmdid = 500015;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500015.Text + "......");                                                
                            break;
                        case 16:
                            if (!ck500016.Checked) continue;
                            cmdid = 500016;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500016.Text + "......");                                                
                            break;
                        case 17:
                            if (!ck500017.Checked) continue;
                            cmdid = 500017;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500017.Text + "......");                                                
                            break;
                        case 18:
                            if (!ck500018.Checked) continue;
                            cmdid = 500018;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500018.Text + "......");                                                
                            break;
                        case 19:
                            if (!ck500019.Checked) continue;
                            cmdid = 500019;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500019.Text + "......");                                                
                            break;
                        case 20:
                            if (!ck500020.Checked) continue;
                            cmdid = 500020;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500020.Text + "......");                                                
                            break;
                        case 21:
                            if (!ck500021.Checked) continue;
                            cmdid = 500021;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500021.Text + "......");                                                
                            break;
                        case 22:
                            if (!ck500022.Checked) continue;
                            cmdid = 500022;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500022.Text + "......");                                                
                            break;
                        case 23:
                            if (!ck500023.Checked) continue;
                            cmdid = 500023;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500023.Text + "......");                                                
                            break;
                        case 24:
                            if (!ck500024.Checked) continue;
                            cmdid = 500024;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500024.Text + "......");                                                
                            break;
                        case 25:
                            if (!ck500025.Checked) continue;
                            cmdid = 500025;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500025.Text + "......");                                                
                            break;
                        case 26:
                            if (!ck500026.Checked) continue;
                            cmdid = 500026;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500026.Text + "......");                                                
                            break;
                        case 27:
                            if (!ck500027.Checked) continue;
                            cmdid = 500027;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500027.Text + "......");                                                
                            break;
                        case 28:
                            if (!ck500028.Checked) continue;
                            cmdid = 500028;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500028.Text + "......");                                                
                            break;
                        case 29:
                            if (!ck500029.Checked) continue;
                            cmdid = 500029;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500029.Text + "......");                                                
                            break;
                        case 30:
                            if (!ck500030.Checked) continue;
                            cmdid = 500030;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500030.Text + "......");                                                
                            break;
                        case 31:
                            if (!ck500031.Checked) continue;
                            cmdid = 500031;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500031.Text + "......");                                                
                            break;
                        case 32:
                            if (!ck500032.Checked) continue;
                            cmdid = 500032;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500032.Text + "......");                                                
                            break;
                    
                    }

                    // cmdid is an int, so the formatted query contains only the digits of the id.
                    Cmd = "Select * From Command_UZ Where CmdID={0}";
                    Cmd = string.Format(Cmd, cmdid);
                    DataTable dt = database.GetTable(Cmd);
                    // A parameter with no Command_UZ row is skipped, and no Success or Failure is
                    // appended to its log line.
                    if (dt.Rows.Count == 0) continue;
                    string log = "";
                    int writeordo = 0;


                    // The Obis column holds dotted decimal byte values that are rewritten as
                    // hexadecimal below.
                    Cmd = dt.Rows[0]["Obis"].ToString();
                    int DataType = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());

                    String[] vsplit = Cmd.Split('.');
                    Cmd = "";
                    for (int k = 0; k < vsplit.Length; k++) Cmd += Convert.ToByte(vsplit[k]).ToString("X2");
                    // ClassID and Attribute are inserted as stored, without padding; for example
                    // ClassID "0001", hex "01020AFF" and Attribute "02" give "000101020AFF02".
                    meter_cmd = dt.Rows[0]["ClassID"].ToString() + Cmd + dt.Rows[0]["Attribute"].ToString();
                    // MeterCmd must be set before Read, which sends the command currently held in
                    // MeterCmd.
                    p.MeterCmd = meter_cmd;
                    String recv = p.Read();
                    // An empty or null reply counts as a failure; the parameter's box keeps
                    // whatever text it had before.
                    if (recv == "" || null == recv)
                    {                       
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" +  lang.GetLanguage(p.ReturnErrorInfo )+ ")\r");
                        continue;
                    }
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Copies the decoded reply into the text box with the same index as the check
                    // box. Where the default label sits among the cases has no effect on which
                    // case matches.
                    switch (i)
                      {
 
                          case 0:
                            txt500000.Text = format.GetDetailData_DLMS(recv );
                              break;
                        case 1:
                            txt500001.Text =format.GetDetailData_DLMS(recv);
                              break;
                        case 2:
                            txt500002.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 3:
                            txt500003.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 4:
                            txt500004.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 5:
                            txt500005.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 6:
                            txt500006.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 7:
                            txt500007.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 8:
                            txt500008.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 9:
                            txt500009.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 10:
                            txt500010.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 11:
                            txt500011.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 12:
                            txt500012.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 13:
                            txt500013.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 14:
                            txt500014.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 15:
                            txt500015.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 16:
                            txt500016.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 17:
                            txt500017.Text = format.GetDetailData_DLMS(recv);
                              break;
                        default:
                              break;
                        case 18:
                            txt500018.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 19:
                            txt500019.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 20:
                            txt500020.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 21:
                            txt500021.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 22:
                            txt500022.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 23:
                            txt500023.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 24:
                            txt500024.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 25:
                            txt500025.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 26:
                            txt500026.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 27:
                            txt500027.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 28:
                            txt500028.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 29:
                            txt500029.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 30:
                            txt500030.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 31:
                            txt500031.Text = format.GetDetailData_DLMS(recv);
                              break;
                        case 32:
                            txt500032.Text = format.GetDetailData_DLMS(recv);
                              break;

                      }
                
                }


            }
            finally
            {
                // ResetMeter is called while the port is still open, and CloseCom then releases it
                // for the next session.
                p.ResetMeter();
                p.CloseCom();
                // The cursor is restored and busy is cleared only after the port is closed, so a
                // new click cannot open the port while this session still holds it.
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        /// <summary>
        /// Writes the text of each ticked, writable parameter box to the meter. Its table has 15
        /// ids, exactly those whose text boxes the designer leaves editable, so ticking a read-only
        /// parameter has no effect here. Each write's result is logged, and a failed write does not
        /// stop the remaining ones.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Same guard as the read handler, which also keeps a read and a write from running at
            // once.
            if (busy) return;
            //Write parameters to meter
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + @"\sys.cfg";
            string ComPort = ini.ReadStrValue("COM", "COM", "COM1");
            // The settings and their defaults are the same as in btnReadMeter_Click, and they are
            // read again on every click.
            Int32 BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // Session setup is identical to the read handler: a new DLMS object, the same port,
            // addresses, password and timings.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string logInPwd = ini.ReadStrValue("Config", "MeterNo", "");
            //Get clientAddr and serverAddr
            string clientAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string serverAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string authenPwd = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(ComPort, BaudRate);
            p.SetPara(clientAddr.PadLeft(2, '0'), serverAddr.PadLeft(2, '0'), logInPwd);
            p.Password = authenPwd;
            p.HLSkey = null;          
            p.SleeppingTime = SleeppingTime;
            p.WaittingTime = WaittingTime;

            //Shake hands with meter
            string errStr = "";
            // The finally block below closes the port and clears busy on every exit from here,
            // including a failed handshake, a stop or an exception.
            try
            {
                busy = true;
                Cursor = Cursors.WaitCursor;
                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error info, shows errStr in a dialog and
                // returns through the finally block.
                if (!p.ShakingHand(ref errStr))
                {
                    ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errStr));
                    return;
                }

                ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                String Cmd = string.Empty;
                String meter_cmd = string.Empty;
                // Every case that does not skip assigns this, so it always holds the current
                // parameter's box text when it is packed.
                string writesource = string.Empty;
                // Index i is a position in the 15-entry write table below, not an offset from
                // 500000.
                for (int i = 0; i < 15; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    // The cases map indexes to non-consecutive ids; for example, i = 6 is 500012
                    // and i = 7 is 500014, because 500013's box is read-only.
                    switch (i)
                    {
                         
                        case 0:
                            if (!ck500003.Checked) continue;
                            cmdid = 500003;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500003.Text + "......");
                            // The box text is taken exactly as typed; empty text is still passed
                            // to PackDlmsFormatData.
                            writesource = txt500003.Text;
                              break;
                        case 1:
                            if (!ck500007.Checked) continue;
                            cmdid = 500007;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500007.Text + "......");
                            writesource = txt500007.Text;
                              break;
                        case 2:
                            if (!ck500008.Checked) continue;
                            cmdid = 500008;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500008.Text + "......");
                            writesource = txt500008.Text;
                              break;
                        case 3:
                            if (!ck500009.Checked) continue;
                            cmdid = 500009;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500009.Text + "......");
                            writesource = txt500009.Text;
                              break;
                        case 4:
                            if (!ck500010.Checked) continue;
                            cmdid = 500010;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500010.Text + "......");
                            writesource = txt500010.Text;
                              break;
                        case 5:
                            if (!ck500011.Checked) continue;
                            cmdid = 500011;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500011.Text + "......");
                            writesource = txt500011.Text;
                              break;
                        case 6:
                            if (!ck500012.Checked) continue;
                            cmdid = 500012;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500012.Text + "......");
                            writesource = txt500012.Text;
                              break;
                        case 7:
                            if (!ck500014.Checked) continue;
                            cmdid = 500014;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500014.Text + "......");
                            writesource = txt500014.Text;
                              break;
                        case 8:
                            if (!ck500016.Checked) continue;
                            cmdid = 500016;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500016.Text + "......");
                            writesource = txt500016.Text;
                              break;
                        case 9:
                            if (!ck500017.Checked) continue;
                            cmdid = 500017;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500017.Text + "......");
                            writesource = txt500017.Text;
                              break;
                        case 10:
                            if (!ck500018.Checked) continue;
                            cmdid = 500018;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500018.Text + "......");
                            writesource = txt500018.Text;
                              break;
                        case 11:
                            if (!ck500029.Checked) continue;
                            cmdid = 500029;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500029.Text + "......");
                            writesource = txt500029.Text;
                              break;
                        case 12:
                            if (!ck500030.Checked) continue;
                            cmdid = 500030;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500030.Text + "......");
                            writesource = txt500030.Text;
                              break;
                        case 13:
                            if (!ck500031.Checked) continue;
                            cmdid = 500031;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500031.Text + "......");
                            writesource = txt500031.Text;
                              break;
                        case 14:
                            if (!ck500032.Checked) continue;
                            cmdid = 500032;
                            ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, ck500032.Text + "......");
                            writesource = txt500032.Text;
                              break;
                    }
                    
                    Cmd = "Select * From Command_UZ Where CmdID={0}";
                    Cmd = string.Format(Cmd, cmdid);
                    DataTable dt = database.GetTable(Cmd);
                    // A missing Command_UZ row skips the write, and no result is appended to its
                    // log line.
                    if (dt.Rows.Count == 0) continue;
                    // The DataType column tells PackDlmsFormatData how to encode the box text;
                    // Convert.ToInt16 throws if the column is not numeric.
                    int DataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());

                    Cmd = dt.Rows[0]["Obis"].ToString();

                    String[] vsplit = Cmd.Split('.');
                    Cmd = "";
                    // Same dotted-decimal to hex conversion as in the read loop, with the same
                    // exception on a part that is not a byte value.
                    for (int k = 0; k < vsplit.Length; k++) Cmd += Convert.ToByte(vsplit[k]).ToString("X2");
                    meter_cmd = dt.Rows[0]["ClassID"].ToString() + Cmd + dt.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN value goes to WriteOrAction, so the table decides for
                    // each id how the protocol sends the request.
                    p.WriteOrAction = (int)Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    p.MeterCmd = meter_cmd;
                    // WriteOrAction, MeterCmd and WriteData are all set before Write, which uses
                    // the values current at the call.
                    p.WriteData = format.PackDlmsFormatData(writesource,DataType);

                    // Write reports success as a bool, and the result only chooses the log line;
                    // the loop goes on either way.
                    bool bRet = p.Write();
                    if (!bRet)
                    {
                        ((Main_FENBERIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(p.ReturnErrorInfo )+ ")\r");
                    }
                    else ((Main_FENBERIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Same cleanup as the read handler: reset the meter, close the port, then restore
                // the cursor and clear busy.
                p.ResetMeter();
                p.CloseCom();
                Cursor = Cursors.Default;
                busy = false;
            }
        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Copies the Select all state to every visible check box placed directly in panel1. ckAll
        /// is one of those boxes, but assigning a CheckBox its current Checked value raises no
        /// CheckedChanged, so the handler does not call itself again. Controls inside panel2 are
        /// not visited, and panel2 holds only buttons.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {

            foreach (Control temp in panel1.Controls)
            {
                // The as cast gives null for the text boxes and panel2, so only check boxes are
                // changed.
                CheckBox ck = temp as CheckBox ;
                if (ck!=null) 
                {
                    // Hidden check boxes keep their current state.
                    if (ck.Visible) ck.Checked = ckAll.Checked;
                }
            }


        }
       
    }
}

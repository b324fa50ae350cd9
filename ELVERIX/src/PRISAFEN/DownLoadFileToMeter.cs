/*
 * Loads a meter configuration (.set) file into a grid of group and item rows, then writes each
 * item to a meter over a serial DLMS connection and records the outcome in each row. btnOpen_Click
 * parses the file into the grid, so it must run before btnWriteMeter_Click has anything to send.
 * The write handler reads port and meter settings from sys.cfg, does a handshake, then walks the
 * rows and logs progress to the owning Main_PRISAFEN window. The stop field is shared with
 * btnStop_Click. The loop pumps messages with DoEvents between rows, so a Stop click can set the
 * flag and end the run after the current item.
 */
using System;
using System.Windows;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ELVERIX.PRISAFEN
{    
    public partial class DownLoadFileToMeter : Form
    {
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Set by btnStop_Click and checked once per row in the write loop. It is cleared at the
        /// start of each write run, so an earlier stop does not end the next one.
        /// </summary>
        bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Owning window. The write handler casts it to Main_PRISAFEN to log progress, so it must
        /// be of that type.
        /// </summary>
        Form main = null;

        public DownLoadFileToMeter(Main_PRISAFEN m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with text from the language table. The form title
        /// is looked up by the form's Name, and the hidden OBIS and isWrite columns keep their
        /// designer headers.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage (this.Name.ToString ());
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnStop.Text = lang.GetLanguage("Stop");

            lbSetFile.Text = lang.GetLanguage("MeterConfigurationFile") + "(*.set)";
   
            dataGridView1.Columns["GroupName"].HeaderText = lang.GetLanguage("GroupName");
            dataGridView1.Columns["ItemCode"].HeaderText = lang.GetLanguage("ItemName");
            dataGridView1.Columns["ItemData"].HeaderText = lang.GetLanguage("ItemData");
            dataGridView1.Columns["Result"].HeaderText = lang.GetLanguage ("Result");

        }

        private void MDPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comStr = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric value. This runs before the try block, so
            // when it throws, the buttons and cursor have not yet been changed.
            int BaudRateStr = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));           
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            //initialize the protocol                
            Protocol.Protocol oProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            oProtocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            /***********Paramenter**********/

            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAdd = ini.ReadStrValue("Config", "PriAddr", "17");
            string SecAdd = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            oProtocol.SetCom(comStr, BaudRateStr);
            // Both addresses are left-padded to two characters, so a configured "5" is sent as
            // "05". The primary address falls back to 17 when none is configured.
            oProtocol.SetPara(PriAdd.PadLeft(2, '0'), SecAdd.PadLeft(2, '0'), meterno);
            oProtocol.Password = pwd;
            oProtocol.HLSkey = null;
            oProtocol.SleeppingTime = SleeppingTime;
            oProtocol.WaittingTime = WaittingTime;

            string errorinfo = "";

            try
            {
                btnStop.Enabled = true;
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // On handshake failure the error is logged and shown. The return still passes
                // through finally, which resets the meter and closes the port.
                if (!oProtocol.ShakingHand(ref errorinfo))
                {
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage (oProtocol.ReturnErrorInfo .ToString())+ ")\r");                   
                    dlg.ErrorDlg(lang.GetLanguage(errorinfo));
                    return;
                }

                ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string SysDateTime = string.Empty;
                string Time = string.Empty;
               
                foreach (DataGridViewRow dr in dataGridView1.Rows)
                {
                    // Lets pending clicks run, so btnStop_Click can set stop before the next row
                    // is sent.
                    System.Windows.Forms.Application.DoEvents();

                    if (stop == true)
                    {
                        return;
                    }

                    // A group row with no item line has nothing to write.
                    if (dr.Cells["OBIS"].Value == null)
                    {
                        continue;
                    }

                    // Moves the selection to the row being sent and repaints at once, because
                    // Write blocks the UI thread until it returns.
                    dataGridView1.CurrentCell = dr.Cells[0];
                    dataGridView1.Refresh();
                    ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, dr.Cells["ItemCode"].Value.ToString() + "......");

                    oProtocol.MeterCmd = dr.Cells["OBIS"].Value.ToString();
                    // isWrite is the fourth field of the item line. It is converted to a number
                    // and passed to the protocol as WriteOrAction.
                    oProtocol.WriteOrAction = (int)Convert.ToInt16(dr.Cells["isWrite"].Value);

                    oProtocol.WriteData = dr.Cells["ItemData"].Value.ToString();	

                    //replace Time                    
                    if (oProtocol.WriteData.ToUpper() == "SYSTEM" )
                    {
                         // The literal SYSTEM is replaced by the current PC time, encoded as hex
                         // bytes.
                         Time =DateTime.Now.ToString ("ddMMyyyy");

                        string date = Time.Substring(4, 4) + Time.Substring(2, 2) + Time.Substring(0, 2);
                        // The year takes four hex digits, and month, day, hour, minute and second
                        // take two each; for example, year 2024 gives 07E8 and day 15 gives 0F.
                        // The day-of-week byte is the decimal DayOfWeek padded to two digits, with
                        // Sunday's 00 turned into 07. The result is 16 hex digits in all.
                        SysDateTime = Convert.ToUInt32(date.Substring(0, 4)).ToString("X4") + Convert.ToByte(date.Substring(4, 2)).ToString("X2") + Convert.ToByte(date.Substring(6, 2)).ToString("X2")
                                                                         + ((int)DateTime.Now.DayOfWeek).ToString("D").PadLeft(2, '0').Replace("00", "07")
                                                                         + DateTime.Now.Hour.ToString("X2")
                                                                         + DateTime.Now.Minute.ToString("X2")
                                                                         + DateTime.Now.Second.ToString("X2");

                        date = SysDateTime + "FF800000";
                        // The 8 bytes plus the 4 appended ones make 24 hex digits, so the length
                        // byte is 12, written 0C. The value is sent as 09, then 0C, then the data.
                        oProtocol.WriteData = "09" + (date.Length / 2).ToString("X2") + date;
                    }
                   
                    bool isworkable = oProtocol.Write();

                    // A failed item is marked and logged, and the loop carries on with the next
                    // row.
                    if (!isworkable)
                    {
                        dr.Cells["Result"].Value = lang.GetLanguage ("Failure");
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(oProtocol.ReturnErrorInfo) + ")\r"); 
                    }
                    else
                    {
                        dr.Cells["Result"].Value = lang.GetLanguage("Success");
                        ((Main_PRISAFEN)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r"); 
                    }
                }
            }
            finally
            {
                // Runs on normal completion, after a stop and after a handshake failure, so the
                // port is closed and the buttons restored in each of these cases.
                oProtocol.ResetMeter();
                oProtocol.CloseCom();
                btnStop.Enabled = false;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the grid from a chosen .set file. A line starting with # but not #* adds a
        /// group row. A #* line holds OBIS, data, name and isWrite, separated by *. The first item
        /// after a group is stored in the group row itself, and each further item adds a new row.
        /// For example, the lines #Clock, #*A*B*C*1 and #*D*E*F*0 give two rows: Clock with item C,
        /// then a row with item F. Lines shorter than two characters, or not starting with #, are
        /// ignored.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgopen = new OpenFileDialog();
            dlgopen.Filter = lang.GetLanguage ("MeterConfigurationFile")+ "(*.set)|*.set";

            if (dlgopen.ShowDialog() == DialogResult.OK)
            {
                
                txtConfigFile.Text=dlgopen.FileName;
                dataGridView1.Rows.Clear();
                string[] contents=File.ReadAllLines(dlgopen.FileName);
                int count = contents.Length;
                int index = 0;
                bool hasvalue = false;
                for (int cnt = 0; cnt < count; cnt++)
                {
                    string content = contents[cnt];
                    if (content.Length < 2)
                        continue;

                    if (content.Substring(0, 2) == "#*")
                    {
                            content = content.Substring(2);

                            string[] values = content.Split('*');

                            // hasvalue is false right after a group line. In that case index - 1
                            // points at the group row and the item fills it; otherwise a new row
                            // is appended first.
                            if (hasvalue)
                            {
                                dataGridView1.Rows.Add();
                                index++;
                            }
                            
                            

                            dataGridView1.Rows[index - 1].Cells["OBIS"].Value = values[0];
                            dataGridView1.Rows[index - 1].Cells["ItemCode"].Value = values[2];
                            dataGridView1.Rows[index - 1].Cells["ItemData"].Value = values[1];
                            dataGridView1.Rows[index - 1].Cells["isWrite"].Value = values[3];
                            hasvalue = true;
                    }
                    else if (content.Substring(0, 1) == "#")
                    {
                        dataGridView1.Rows.Add();
                        dataGridView1.Rows[index].Cells["GroupName"].Value = content.Substring(1);
                        index++;
                        hasvalue = false;
                    }
                }
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {            
            // Only raises the flag. The write loop notices it at its next row, so the item in
            // progress still completes.
            this.stop = true;
        }
        }
        }

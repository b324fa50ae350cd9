using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// The database kind from sys.cfg [Database] Kind and the model lookups in table MeterType.
	/// </summary>
	public static class DatabaseFunc
	{
		public static int Kind = Convert.ToInt32(Config().ReadStrValue("Database", "Kind", "1"));

		/// <summary>
		/// sys.cfg beside the program.
		/// </summary>
		public static IniFiles.IniFiles Config()
		{
			IniFiles.IniFiles inifile = new IniFiles.IniFiles();
			inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
			return inifile;
		}

		public static int GetProtocolNoByMeterType(string meterKind)
		{
			DataTable dt = new DatabaseTool(Kind).GetTable("Select ProtocolNo From MeterType Where MeterKind=@kind", new SqlParameter("@kind", meterKind));
			if (dt == null || dt.Rows.Count == 0) return 0;
			return Convert.ToInt32(dt.Rows[0]["ProtocolNo"]);
		}

		public static string GetCmdHeadNameByProtocol(int protocol)
		{
			switch (protocol)
			{
				case (int)Protocol.Protocol.ProtocolList.DLMS: return "CmdUZ";
				default: return "";
			}
		}
	}
}

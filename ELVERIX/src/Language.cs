using System;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Texts of the language chosen in sys.cfg [Config] Language, read from the file
	/// Language\&lt;name&gt;.ini beside the program, section [Language], one key=text a line.
	/// An unknown or null key gives "".
	/// </summary>
	public class Language
	{
		private IniFiles.IniFiles langfile = new IniFiles.IniFiles();

		public Language()
		{
			IniFiles.IniFiles inifile = new IniFiles.IniFiles();
			inifile.IniFileName = Application.StartupPath + "\\sys.cfg";
			langfile.IniFileName = Application.StartupPath + "\\Language\\" + inifile.ReadStrValue_Unicode("Config", "Language", "") + ".ini";
		}

		public string GetLanguage(string key)
		{
			if (string.IsNullOrEmpty(key)) return "";
			return langfile.ReadStrValue_Unicode("Language", key, "");
		}
	}
}

/*
 * Reads and writes INI-file values through the Windows profile-string functions, always against
 * the path in IniFileName, which must be set before any read or write.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace IniFiles
{
    public class IniFiles
    {       
        private string inifile; 
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);
        public string IniFileName
        {
            get { return inifile; }
            set { inifile = value; }
        }
        public void WriteStrValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, inifile);
        }
        public string ReadStrValue(string Section, string Key, string DefauleValue)
        {
            if (File.Exists(inifile) == false)
            {
                MessageBox.Show("没找到文件");
                return DefauleValue;
            }
            // The buffer holds up to 5120 characters, and longer values come back cut short.
            StringBuilder temp = new StringBuilder(5120);
            int chrefValue = GetPrivateProfileString(Section, Key, "", temp, 5120, inifile);
            // An empty result is treated like a missing key, so a key set to an empty value also
            // yields DefauleValue.
            if (temp.ToString() == "")
            {
                return DefauleValue;
            }
            return temp.ToString();
        }
        public string ReadStrValue_Unicode(string Section, string Key, string DefauleValue)
        {
            byte[] tmp= new byte[65535];
            // The size argument counts UTF-16 characters, so 65535 bytes allow 32767 characters,
            // and n is the number of characters copied.
            int n = GetPrivateProfileString(Section, Key, "", tmp, tmp.Length / 2, inifile);
            string t= Encoding.Unicode.GetString(tmp);
            // Decoding the whole buffer keeps trailing zero characters, so cutting at n keeps only
            // the value: for example, n = 3 keeps "abc".
            t=t.Substring(0,n);
            return t.Trim();
        }
    }
}

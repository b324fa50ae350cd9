/*
 * Decides whether a trial period is still valid by using the last-write date of a file in the
 * application folder as the start date. It keeps a last-run date as a yyyyMMdd string in a
 * per-user registry key. Each check writes both values through WriteRegisterTable, which needs
 * that key to exist already.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace Trial
{
    public class CheckSoftware
    {
        // 注册表位置
        private const string KEY_LOCATION = "Software\\BelroFen";
        private const string KEY_LOCATION_RegisterDate = "RegisterDate";
        private const string KEY_LOCATION_LastRunDate = "LastRunDate";
        // 试用天数
        private const int ExpiredDays = 365;

        private string exePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        public CheckSoftware()
        {
        }

        // 获取主程序的最后修改日期
        public string getTime()
        {
            // Returns the named executable's last-write date as yyyyMMdd, the same date
            // CheckTrialVersion uses as the trial start.
            FileInfo fileInfo = new FileInfo(exePath + "\\ESMCS.exe");
            string time = fileInfo.LastWriteTime.ToString("yyyyMMdd");
            return time;
        }

        // 检查试用期是否有效
        public bool CheckTrialVersion(string exeName)
        {
            bool isValid = false;
            FileInfo fileInfo = new FileInfo(exePath + "\\" + exeName);
            // The start date comes from the file itself, not from the registry, so the
            // RegisterDate stored below is overwritten on every call.
            string registerDate = fileInfo.LastWriteTime.ToString("yyyyMMdd");
            RegistryKey rootKey, checkKey;
            string lastRunDate;
            DateTime startDate;
            int usedDays;
            try
            {
                rootKey = Registry.CurrentUser;
                checkKey = rootKey.OpenSubKey(KEY_LOCATION, false);
                if (checkKey == null)
                {
                    // The key must exist before WriteRegisterTable runs, because that method only
                    // opens it.
                    rootKey.CreateSubKey(KEY_LOCATION);
                    WriteRegisterTable(KEY_LOCATION_LastRunDate, DateTime.Now.ToString("yyyyMMdd"));
                    checkKey = rootKey.OpenSubKey(KEY_LOCATION, false);
                }
                WriteRegisterTable(KEY_LOCATION_RegisterDate, registerDate);
                // A missing value defaults to today, so the rollback test below passes.
                lastRunDate = checkKey.GetValue(KEY_LOCATION_LastRunDate, DateTime.Now.ToString("yyyyMMdd")).ToString();

                // 系统时间被回调
                if (Convert.ToUInt32(DateTime.Now.ToString("yyyyMMdd")) < Convert.ToUInt32(lastRunDate))
                {
                    return false;
                }
                // The last-run date is stored only after the rollback test passes.
                WriteRegisterTable(KEY_LOCATION_LastRunDate, DateTime.Now.ToString("yyyyMMdd"));

                startDate = DateTime.ParseExact(registerDate, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
                // Whole elapsed days: a start of 20240101 checked on 2025-01-02 gives 367, which
                // exceeds 365 and fails.
                usedDays = new TimeSpan(DateTime.Now.Ticks - startDate.Ticks).Days;
                if (usedDays > ExpiredDays)
                {
                    return false;
                }
                isValid = true;
            }
            catch (Exception)
            {
                // Any registry, parse or conversion error counts as an expired trial.
                return false;
            }
            return isValid;
        }

        // 写入注册表
        private void WriteRegisterTable(string Regkey, string value)
        {
            RegistryKey rootKey = Registry.CurrentUser;
            // Opens the key writable, so it fails if the key has not been created yet.
            RegistryKey checkKey = rootKey.OpenSubKey(KEY_LOCATION, true);
            checkKey.SetValue(Regkey, value);
            rootKey.Close();
            checkKey.Close();
        }
    }
}

/*
 * Tests CheckSoftware.CheckTrialVersion on the test assembly. The check passes for the file as
 * built and fails when LastRunDate under HKEY_CURRENT_USER\Software\BelroFen holds tomorrow's
 * date; afterwards the earlier value is put back, or removed if there was none.
 */
using System;
using Microsoft.Win32;
using Trial;
using Xunit;

namespace ESMCS.Tests
{
    public class CheckSoftwareTests
    {
        [Fact]
        public void FreshlyBuiltFileIsValid()
        {
            Assert.True(new CheckSoftware().CheckTrialVersion("ESMCS.Tests.dll"));
        }

        [Fact]
        public void LastRunAfterTodayIsRefused()
        {
            // GetValue gives null when the value is absent, and SetLastRunDate then deletes it, so
            // the finally block leaves the key as it found it.
            object stored = Registry.GetValue("HKEY_CURRENT_USER\\Software\\BelroFen", "LastRunDate", null);
            SetLastRunDate(DateTime.Now.AddDays(1).ToString("yyyyMMdd"));
            try
            {
                Assert.False(new CheckSoftware().CheckTrialVersion("ESMCS.Tests.dll"));
            }
            finally
            {
                SetLastRunDate(stored);
            }
        }

        // CheckTrialVersion closes Registry.CurrentUser, so each write opens the key anew.
        private static void SetLastRunDate(object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\BelroFen"))
            {
                if (value == null) key.DeleteValue("LastRunDate", false);
                else key.SetValue("LastRunDate", value);
            }
        }
    }
}

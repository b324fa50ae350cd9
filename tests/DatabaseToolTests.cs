/*
 * Checks DatabaseTool against the SQL Server database named in the sys.cfg file found in the
 * folder given as MdbPath. A query with a WHERE clause must return exactly one row. A copy of
 * sys.cfg with the password changed must make Connection return false and GetTable return null.
 */
using System.IO;
using Database;
using Xunit;

namespace ESMCS.Tests
{
    // Runs against the SQL Server stand-in (stubs/sqlserver/start.sh) named by sys.cfg's [Database].
    // MdbPath is set because the test host's application base lacks the trailing separator.
    public class DatabaseToolTests
    {
        /// <summary>
        /// The directory of the test assembly plus "/" is the output folder holding sys.cfg. The
        /// trailing separator matters because paths below are built by plain concatenation, as in
        /// OutputDir + "sys.cfg".
        /// </summary>
        private static readonly string OutputDir = Path.GetDirectoryName(typeof(DatabaseToolTests).Assembly.Location) + "/";

        [Fact]
        public void SelectWithConditionReturnsItsRows()
        {
            var database = new DatabaseTool((int)DatabaseTool.DatabaseKind.SqlServer) { MdbPath = OutputDir };
            var table = database.GetTable("Select * From MeterType Where MeterKind='HMS16-S'");
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("3", table.Rows[0]["ProtocolNo"].ToString());
        }

        [Fact]
        public void WrongPasswordFailsToConnect()
        {
            // A fresh random folder under temp holds the altered sys.cfg, so the file other tests
            // read in the output folder stays unchanged.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName + "/";
            File.WriteAllText(dir + "sys.cfg", File.ReadAllText(OutputDir + "sys.cfg").Replace("Password=esmcs", "Password=wrong"));
            var database = new DatabaseTool((int)DatabaseTool.DatabaseKind.SqlServer) { MdbPath = dir };
            Assert.False(database.Connection());
            Assert.Null(database.GetTable("Select * From MeterType"));
            Directory.Delete(dir, true);
        }
    }
}

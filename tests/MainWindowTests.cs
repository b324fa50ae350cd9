/*
 * Start-up and administration forms are created directly, their private controls are filled
 * through FormDriver.Get, and their click handlers are invoked by name. Outcomes are checked
 * through static state such as Login.flag and SelectMeterKind.cancel, through sys.cfg read back
 * via DatabaseFunc.Config(), and through database rows.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Database;
using ELVERIX;
using Xunit;
using static ESMCS.Tests.FormDriver;

namespace ESMCS.Tests
{
    // The start dialogs, MainFrame and the model windows against the SQL Server stand-in; each
    // test puts sys.cfg and the rows it changes back.
    [Collection("sys.cfg")]
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this holds the sys.cfg text from before
        /// that test, and Dispose writes it back.
        /// </summary>
        readonly string saved = File.ReadAllText(Cfg);
        readonly DatabaseTool db = new DatabaseTool(DatabaseFunc.Kind);

        public void Dispose()
        {
            File.WriteAllText(Cfg, saved);
        }

        /// <summary>
        /// Succeeds when the static Login.flag is not negative. The flag is set by the OK handler:
        /// -1 for a refused login, otherwise the operator's level, such as 3 for admin or 1 for an
        /// operator added with level 1.
        /// </summary>
        static bool TryLogin(string name, string pwd)
        {
            var login = new Login();
            Get<TextBox>(login, "txtName").Text = name;
            Get<TextBox>(login, "txtPwd").Text = pwd;
            Click(login, "btnOK_Click");
            return Login.flag >= 0;
        }

        int Count(string sql, string name)
        {
            return db.GetTable(sql, new SqlParameter("@name", name)).Rows.Count;
        }

        [Fact]
        public void LoginAcceptsTheAdministratorAndRefusesAWrongPassword()
        {
            Assert.True(TryLogin("admin", "admin"));
            Assert.Equal(3, Login.flag);
            Assert.Equal("admin", Login._operator);
            Assert.False(TryLogin("admin", "wrong"));
            Assert.Equal(-1, Login.flag);
        }

        [Fact]
        public void OperatorIsAddedPasswordChangedAndDeleted()
        {
            var manager = new OperatorManager();
            Get<TextBox>(manager, "txtName").Text = "tester";
            Get<TextBox>(manager, "txtPwd").Text = "old";
            Get<NumericUpDown>(manager, "numLevel").Value = 1;
            Click(manager, "btnAdd_Click");
            try
            {
                Assert.True(TryLogin("tester", "old"));
                Assert.Equal(1, Login.flag);
                // No operator name is given to ChangePwd. It acts on the operator who logged in
                // last, which is tester, as the two logins that follow show.
                var change = new ChangePwd();
                Get<TextBox>(change, "txtOldPwd").Text = "old";
                Get<TextBox>(change, "txtNewPwd").Text = "new";
                Get<TextBox>(change, "txtConfirmPwd").Text = "new";
                Click(change, "btnOK_Click");
                Assert.False(TryLogin("tester", "old"));
                Assert.True(TryLogin("tester", "new"));
            }
            finally
            {
                // The name is typed again before deleting because a reload after Add moves the
                // selection to the first operator and replaces the name box with "admin". Without
                // this, the delete would target the wrong row.
                Get<TextBox>(manager, "txtName").Text = "tester";
                Click(manager, "btnDelete_Click");
            }
            Assert.Equal(0, Count("Select * From Operator Where OperatorName=@name", "tester"));
        }

        // The grid reloads after an Add and selects the first operator, whose password box is left
        // empty; a second Add of the same name is refused in the red line and changes nothing.
        [Fact]
        public void AnExistingOperatorIsNotAddedAndASelectedRowKeepsNoTypedPassword()
        {
            var manager = new OperatorManager();
            manager.Show();
            Get<TextBox>(manager, "txtName").Text = "tester";
            Get<TextBox>(manager, "txtPwd").Text = "old";
            Click(manager, "btnAdd_Click");
            try
            {
                Assert.Equal("admin", Get<TextBox>(manager, "txtName").Text);
                Assert.Equal("", Get<TextBox>(manager, "txtPwd").Text);
                Get<TextBox>(manager, "txtName").Text = "tester";
                Get<TextBox>(manager, "txtPwd").Text = "other";
                Click(manager, "btnAdd_Click");
                Assert.Equal("This operator already exists", Get<Label>(manager, "lbResult").Text);
                Assert.True(TryLogin("tester", "old"));
            }
            finally
            {
                Get<TextBox>(manager, "txtName").Text = "tester";
                Click(manager, "btnDelete_Click");
                manager.Close();
            }
        }

        class Window : ModelWindow
        {
            /// <summary>
            /// This field records the read and write rights the item's factory received the last
            /// time the RTC item was clicked.
            /// </summary>
            public bool[] opened;
            public Window()
            {
                AddItem("RTC", (r, w) => { opened = new[] { r, w }; return new Form(); });
            }
        }

        [Fact]
        public void SavedRightsAreAppliedToTheModelWindowsItems()
        {
            string kind = DatabaseFunc.Config().ReadStrValue("Config", "MeterKind", "");
            var window = new Window();
            // The right manager lists the window's menu items for the configured model. Ticking
            // CanRead on the first row and saving grants level-1 operators read access only.
            var rights = new RightManager(window.menuStrip2, kind);
            var grid = Get<DataGridView>(rights, "gridRight");
            grid.Rows[0].Cells["CanRead"].Value = true;
            Click(rights, "btnSave_Click");
            try
            {
                // A level-1 user gets the saved rights (read true, write false), while level 3
                // gets both rights whatever is saved.
                Login.flag = 1;
                ((ToolStripMenuItem)window.menuStrip2.Items["RTC"]).PerformClick();
                Assert.Equal(new[] { true, false }, window.opened);
                Login.flag = 3;
                ((ToolStripMenuItem)window.menuStrip2.Items["RTC"]).PerformClick();
                Assert.Equal(new[] { true, true }, window.opened);
            }
            finally
            {
                // The saved rights rows for the model are deleted in finally, so a failed assert
                // does not leave them behind for later tests.
                db.ExecuteSql("Delete From Rights Where MeterKind=@kind", new SqlParameter("@kind", kind));
            }
        }

        [Fact]
        public void SelectedModelIsWrittenAndItsWindowOpens()
        {
            var select = new SelectMeterKind();
            select.Show();
            var grid = Get<DataGridView>(select, "gridMeterKind");
            // The grid row whose MeterKind is HMS16-S becomes the current cell, and that row is
            // what OK saves.
            foreach (DataGridViewRow row in grid.Rows)
                if (row.Cells["MeterKind"].Value.ToString() == "HMS16-S") grid.CurrentCell = row.Cells[0];
            Click(select, "btnOK_Click");
            Assert.False(SelectMeterKind.cancel);
            Assert.Equal("HMS16-S", DatabaseFunc.Config().ReadStrValue("Config", "MeterKind", ""));
            var main = new MainFrame();
            main.Show();
            // MainFrame opens the model window for the saved kind as its first MDI child. For
            // HMS16-S this is the MIMERO window.
            Assert.Equal("Main_MIMERO", main.MdiChildren[0].Name);
            main.Close();
        }

        [Fact]
        public void SetComWritesSysCfg()
        {
            var setcom = new SetCom();
            // Controls.Find with true searches nested containers, so the combo and the check box
            // are found inside their group boxes.
            setcom.Controls.Find("BaudRate", true)[0].Text = "19200";
            ((CheckBox)setcom.Controls.Find("TCPIP", true)[0]).Checked = true;
            Click(setcom, "btnOK_Click");
            Assert.Equal("19200", DatabaseFunc.Config().ReadStrValue("COM", "BaudRate", ""));
            // The check box state is stored as bool.ToString(), which is "True".
            Assert.Equal("True", DatabaseFunc.Config().ReadStrValue("Config", "TCPIP", ""));
        }

        [Fact]
        public void LanguageSwitchChangesMainFrameCaptionsAtTheNextLoad()
        {
            var before = new MainFrame();
            before.Show();
            Assert.Equal("System", Get<ToolStripMenuItem>(before, "menuSystem").Text);
            var setlanguage = new SetLanguage();
            Get<ComboBox>(setlanguage, "cbLanguage").SelectedItem = "Chinese";
            Click(setlanguage, "btnOK_Click");
            // The switch does not change captions on a MainFrame that is already loaded. Only a
            // MainFrame created afterwards reads the new language.
            Assert.Equal("System", Get<ToolStripMenuItem>(before, "menuSystem").Text);
            before.Close();
            var after = new MainFrame();
            after.Show();
            Assert.Equal("系统", Get<ToolStripMenuItem>(after, "menuSystem").Text);
            after.Close();
        }

        [Fact]
        public void VectorgraphShowsTheMetersValues()
        {
            var vg = new Vectorgraph();
            // Run is used so that any message box the read shows is closed and does not block the
            // test.
            Run(vg, "btnRead_Click");
            var dial = Get<MeterControl.OnlineControl>(vg, "onlineControl1");
            // The third argument is the number of decimal places compared.
            Assert.Equal(230.1f, dial.UA, 3);
            Assert.Equal(5f, dial.IA, 3);
            Assert.Equal(240f, dial.AUca, 3);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ELVERIX;

namespace ESMCS.Tests
{
    // Drives the program as a user does: a model window's menu item opens a function form, its
    // buttons' handlers run, message boxes are answered with OK and file dialogs with a file name.
    static class FormDriver
    {
        [DllImport("libc")]
        static extern int symlink(string target, string link);

        [DllImport("libc")]
        static extern int unlink(string path);

        // The program finds sys.cfg and Language\ in Application.StartupPath, which in the test
        // host is the test platform's folder: link them there from this test output (a link left
        // by another checkout is replaced). Protocol and DatabaseTool append "sys.cfg" to the
        // application base, which here lacks its final "/".
        static FormDriver()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!dir.EndsWith("/"))
                Link(Path.Combine(dir, "sys.cfg"), dir + "sys.cfg");
            if (Path.GetFullPath(Application.StartupPath).TrimEnd('/') != Path.GetFullPath(dir).TrimEnd('/'))
                foreach (string name in new[] { "sys.cfg", "Language" })
                    Link(Path.Combine(dir, name), Path.Combine(Application.StartupPath, name));
        }

        static void Link(string target, string link)
        {
            unlink(link);
            symlink(target, link);
        }

        public static string Cfg
        {
            get { return Path.Combine(Application.StartupPath, "sys.cfg"); }
        }

        // Writes sys.cfg keys (section, key, value, ...) until the result is disposed, when the
        // file is put back as it was.
        public static IDisposable Settings(params string[] keys)
        {
            var restore = new Restore(File.ReadAllText(Cfg));
            var ini = new IniFiles.IniFiles { IniFileName = Cfg };
            for (int i = 0; i + 2 < keys.Length; i += 3)
                ini.WriteStrValue(keys[i], keys[i + 1], keys[i + 2]);
            return restore;
        }

        class Restore : IDisposable
        {
            readonly string text;
            public Restore(string text) { this.text = text; }
            public void Dispose() { File.WriteAllText(Cfg, text); }
        }

        public static T Get<T>(object form, string field)
        {
            for (Type t = form.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(form);
            }
        }

        public static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static ModelWindow shown;

        // Opens the item's form in the model window as the administrator; the window opened
        // before is disposed, so that a long run does not use up the X server's resources.
        public static Form Open(ModelWindow window, string key)
        {
            if (shown != null && shown != window) shown.Dispose();
            shown = window;
            Login.flag = 3;
            window.Show();
            ((ToolStripMenuItem)window.menuStrip2.Items[key]).PerformClick();
            return (Form)Get<Panel>(window, "panelForm").Controls[0];
        }

        // Runs the handler; every message box it shows is closed and its text returned, and every
        // file dialog is given fileName and accepted.
        public static List<string> Run(object form, string handler, string fileName = null)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                    else if (f.GetType().Name == "DialogForm" && fileName != null)
                    {
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        ((Button)f.AcceptButton).PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                Click(form, handler);
            }
            finally
            {
                timer.Stop();
            }
            return texts;
        }
    }
}

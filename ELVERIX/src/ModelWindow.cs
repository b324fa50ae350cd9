using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// What the model windows Main_&lt;Folder&gt; share: the menu of the model's function forms
	/// (menuStrip2), the form shown beside the log pane and the log pane itself. The constructor
	/// only builds the window; rights are read when an item is clicked.
	/// </summary>
	public class ModelWindow : System.Windows.Forms.Form
	{
		public System.Windows.Forms.MenuStrip menuStrip2;
		private System.Windows.Forms.Panel panelForm;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.RichTextBox richLog;
		private Language lang = new Language();

		public ModelWindow()
		{
			this.menuStrip2 = new System.Windows.Forms.MenuStrip();
			this.panelForm = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.richLog = new System.Windows.Forms.RichTextBox();
			this.menuStrip2.AllowMerge = false;
			this.menuStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.menuStrip2.Name = "menuStrip2";
			this.panelForm.AutoScroll = true;
			this.panelForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.richLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.richLog.Height = 160;
			this.richLog.ReadOnly = true;
			this.ClientSize = new System.Drawing.Size(900, 600);
			this.Controls.Add(this.panelForm);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.richLog);
			this.Controls.Add(this.menuStrip2);
			this.MainMenuStrip = this.menuStrip2;
			this.Name = GetType().Name;
			this.Text = GetType().Name.Substring(5);
		}

		/// <summary>
		/// Adds a menu item named and captioned by the form's title key. On click the form is built
		/// with the logged-in operator's read and write rights for this item and shown beside the log.
		/// </summary>
		protected void AddItem(string key, Func<bool, bool, Form> open)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(lang.GetLanguage(key));
			item.Name = key;
			item.Click += delegate
			{
				bool canread = Login.flag >= 3, canwrite = canread;
				if (!canread)
				{
					DataTable dt = new DatabaseTool(DatabaseFunc.Kind).GetTable("Select CanRead,CanWrite From Rights Where MeterKind=@kind And ItemName=@item And Level=@level",
						new SqlParameter("@kind", DatabaseFunc.Config().ReadStrValue("Config", "MeterKind", "")), new SqlParameter("@item", key), new SqlParameter("@level", Login.flag));
					if (dt != null && dt.Rows.Count > 0)
					{
						canread = Convert.ToBoolean(dt.Rows[0]["CanRead"]);
						canwrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"]);
					}
				}
				ShowFunctionForm(open(canread, canwrite));
			};
			menuStrip2.Items.Add(item);
		}

		private void ShowFunctionForm(Form form)
		{
			while (panelForm.Controls.Count > 0) panelForm.Controls[0].Dispose();
			form.TopLevel = false;
			form.FormBorderStyle = FormBorderStyle.None;
			panelForm.Controls.Add(form);
			form.Show();
		}

		/// <summary>
		/// The log written so far.
		/// </summary>
		public string LogText
		{
			get { return richLog.Text; }
		}

		/// <summary>
		/// Appends text to the log in the given colour, without adding a line break. A "\r" ends
		/// the line, as in the Windows rich edit control.
		/// </summary>
		public void WriteLogInRichedit(Color color, string text)
		{
			richLog.SelectionStart = richLog.TextLength;
			richLog.SelectionLength = 0;
			richLog.SelectionColor = color;
			richLog.AppendText(text.Replace("\r\n", "\n").Replace('\r', '\n'));
			richLog.ScrollToCaret();
		}
	}
}

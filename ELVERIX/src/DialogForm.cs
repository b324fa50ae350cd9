using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Layout shared by MainFrame's small dialogs: captioned rows of controls above a row of
	/// buttons, the captions looked up in Language.
	/// </summary>
	public class DialogForm : System.Windows.Forms.Form
	{
		protected Language lang = new Language();
		protected System.Windows.Forms.TableLayoutPanel table;
		protected System.Windows.Forms.FlowLayoutPanel buttons;

		public DialogForm(string titleKey, int columns)
		{
			this.table = new System.Windows.Forms.TableLayoutPanel();
			this.buttons = new System.Windows.Forms.FlowLayoutPanel();
			this.table.AutoSize = true;
			this.table.ColumnCount = columns;
			this.table.Dock = System.Windows.Forms.DockStyle.Fill;
			this.table.Padding = new System.Windows.Forms.Padding(8);
			this.buttons.AutoSize = true;
			this.buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.table);
			this.Controls.Add(this.buttons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = GetType().Name;
			this.Text = lang.GetLanguage(titleKey);
		}

		/// <summary>
		/// Adds a caption (the text of key, or key itself when the language has none) and the control after it.
		/// </summary>
		protected T Row<T>(string key, T control) where T : Control
		{
			string text = lang.GetLanguage(key);
			this.table.Controls.Add(new Label { Text = text == "" ? key : text, AutoSize = true, Anchor = AnchorStyles.Left });
			control.Width = Math.Max(control.Width, 160);
			this.table.Controls.Add(control);
			return control;
		}

		protected Button AddButton(string key, EventHandler click)
		{
			Button button = new Button { Text = lang.GetLanguage(key), Name = "btn" + key };
			button.Click += click;
			this.buttons.Controls.Add(button);
			return button;
		}
	}
}

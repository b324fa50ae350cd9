using System;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Shows the log a model window has written so far (the item that opens it is always hidden).
	/// </summary>
	public class ViewLogInfo : DialogForm
	{
		public ViewLogInfo() : base("ViewLogInfo", 1)
		{
			TextBox txtLog = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, ReadOnly = true, Width = 600, Height = 400 };
			foreach (Form form in Application.OpenForms)
				if (form is ModelWindow) txtLog.Text = ((ModelWindow)form).LogText;
			table.Controls.Add(txtLog);
			AddButton("Close", delegate { this.Close(); });
		}
	}
}

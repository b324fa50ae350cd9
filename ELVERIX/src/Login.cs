/*
 * A modal dialog that checks the typed name and password against table Operator and reports the
 * outcome only through two static fields that outlive the form. Program reads flag after
 * ShowDialog and quits on a negative value. ModelWindow.AddItem compares flag with 3 and passes it
 * as the level when it reads table Rights.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// Operator login against table Operator. flag is -1 after a cancel or a refused login, else
	/// the operator's Level (3 = administrator); _operator is the logged-in operator's name.
	/// </summary>
	public class Login : DialogForm
	{
		public static int flag = -1;
		public static string _operator = "";
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label lbResult;

		public Login() : base("Login", 2)
		{
			// Reset on construction, so closing the window by its title bar without pressing a
			// button also leaves -1.
			flag = -1;
			txtName = Row("Operator", new TextBox());
			txtPwd = Row("Password", new TextBox { PasswordChar = '*' });
			lbResult = Row("", new Label { ForeColor = System.Drawing.Color.Red });
			AddButton("Cancel", btnCancel_Click);
			this.AcceptButton = AddButton("OK", btnOK_Click);
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Cleared before each attempt, so any refused attempt leaves -1.
			flag = -1;
			DataTable dt = new DatabaseTool(DatabaseFunc.Kind).GetTable("Select Level From Operator Where OperatorName=@name And Password=@pwd",
				new SqlParameter("@name", txtName.Text), new SqlParameter("@pwd", txtPwd.Text));
			// A null table and an empty one both count as a refusal, and the form stays open for
			// another try.
			if (dt == null || dt.Rows.Count == 0)
			{
				lbResult.Text = lang.GetLanguage("LoginFailed");
				return;
			}
			// For example, Level 3 becomes flag 3, and ModelWindow then grants every item without
			// querying Rights.
			flag = Convert.ToInt32(dt.Rows[0]["Level"]);
			_operator = txtName.Text;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			flag = -1;
			this.Close();
		}
	}
}

/*
 * Changes the password of the operator in Login._operator. The new password must be typed twice
 * alike, then a single parameterized UPDATE matches both the name and the old password. Failures
 * show in red under the fields, and the dialog closes only when a row was changed.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// Changes the logged-in operator's password, given the old one.
	/// </summary>
	public class ChangePwd : DialogForm
	{
		private System.Windows.Forms.TextBox txtOldPwd;
		private System.Windows.Forms.TextBox txtNewPwd;
		private System.Windows.Forms.TextBox txtConfirmPwd;
		private System.Windows.Forms.Label lbResult;

		public ChangePwd() : base("ChangePwd", 2)
		{
			Row("Operator", new Label { Text = Login._operator });
			txtOldPwd = Row("OldPassword", new TextBox { PasswordChar = '*' });
			txtNewPwd = Row("NewPassword", new TextBox { PasswordChar = '*' });
			txtConfirmPwd = Row("ConfirmPassword", new TextBox { PasswordChar = '*' });
			lbResult = Row("", new Label { ForeColor = System.Drawing.Color.Red });
			AddButton("Cancel", delegate { this.Close(); });
			// Making OK the accept button lets Enter submit the form.
			this.AcceptButton = AddButton("OK", btnOK_Click);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (txtNewPwd.Text != txtConfirmPwd.Text)
			{
				lbResult.Text = lang.GetLanguage("PwdNotSame");
				return;
			}
			// The old password is checked in the WHERE clause itself, so the returned row count
			// alone tells whether it matched.
			int n = new DatabaseTool(DatabaseFunc.Kind).ExecuteSql("Update Operator Set Password=@new Where OperatorName=@name And Password=@old",
				new SqlParameter("@new", txtNewPwd.Text), new SqlParameter("@name", Login._operator), new SqlParameter("@old", txtOldPwd.Text));
			// A count of zero or less means the name and old password matched no row, and the
			// dialog stays open for another try.
			if (n <= 0)
			{
				lbResult.Text = lang.GetLanguage("PwdError");
				return;
			}
			this.Close();
		}
	}
}

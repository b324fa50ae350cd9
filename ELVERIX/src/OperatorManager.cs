/*
 * Maintains table Operator through a grid and three input fields. Selecting a row copies its name
 * and level into the fields. Add, Modify and Delete each run one parameterised statement built
 * from the current field values and then reload the grid. The name field is the key for update and
 * delete, so the row acted on is whatever name is typed, not necessarily the selected row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// Lists the operators of table Operator and adds, changes (password and level) and deletes them.
	/// </summary>
	public class OperatorManager : DialogForm
	{
		private System.Windows.Forms.DataGridView gridOperator;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.NumericUpDown numLevel;
		private System.Windows.Forms.Label lbResult;

		public OperatorManager() : base("OperatorManager", 2)
		{
			// Read-only, single, full-row selection makes CurrentRow the one operator whose values
			// fill the fields below.
			gridOperator = Row("", new DataGridView { ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, Height = 200, Width = 300 });
			gridOperator.SelectionChanged += gridOperator_SelectionChanged;
			txtName = Row("Operator", new TextBox());
			txtPwd = Row("Password", new TextBox { PasswordChar = '*' });
			// Range 1 to 3 matches the levels used elsewhere, where 3 is the administrator.
			numLevel = Row("Level", new NumericUpDown { Minimum = 1, Maximum = 3 });
			lbResult = Row("", new Label { ForeColor = System.Drawing.Color.Red });
			AddButton("Close", delegate { this.Close(); });
			AddButton("Delete", btnDelete_Click);
			AddButton("Modify", btnModify_Click);
			AddButton("Add", btnAdd_Click);
			LoadOperators();
		}

		private void LoadOperators()
		{
			gridOperator.DataSource = new DatabaseTool(DatabaseFunc.Kind).GetTable("Select OperatorName,Level From Operator Order By OperatorName");
		}

		private void gridOperator_SelectionChanged(object sender, EventArgs e)
		{
			if (gridOperator.CurrentRow == null) return;
			txtName.Text = gridOperator.CurrentRow.Cells["OperatorName"].Value.ToString();
			numLevel.Value = Convert.ToDecimal(gridOperator.CurrentRow.Cells["Level"].Value);
			// The password box is emptied on every selection, and Modify writes its current text
			// as the password, so it must be retyped before Modify.
			txtPwd.Text = "";
		}

		private void Execute(string sql)
		{
			// All three parameters are bound for every statement, whichever of them the SQL text
			// uses; Delete uses only @name.
			new DatabaseTool(DatabaseFunc.Kind).ExecuteSql(sql, new SqlParameter("@name", txtName.Text), new SqlParameter("@pwd", txtPwd.Text), new SqlParameter("@level", (int)numLevel.Value));
			// Clears a message left by an earlier duplicate-name refusal.
			lbResult.Text = "";
			LoadOperators();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// A name already present shows OperatorExists and inserts nothing.
			if (new DatabaseTool(DatabaseFunc.Kind).GetTable("Select OperatorName From Operator Where OperatorName=@name", new SqlParameter("@name", txtName.Text)).Rows.Count > 0)
			{
				lbResult.Text = lang.GetLanguage("OperatorExists");
				return;
			}
			Execute("Insert Into Operator(OperatorName,Password,Level) Values(@name,@pwd,@level)");
		}

		private void btnModify_Click(object sender, EventArgs e)
		{
			Execute("Update Operator Set Password=@pwd,Level=@level Where OperatorName=@name");
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			Execute("Delete From Operator Where OperatorName=@name");
		}
	}
}

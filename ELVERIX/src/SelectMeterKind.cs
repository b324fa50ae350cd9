using System;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// Lists the meter models of table MeterType. OK writes the chosen MeterKind and its Remark to
	/// sys.cfg [Config]; cancel stays true unless OK is pressed.
	/// </summary>
	public class SelectMeterKind : DialogForm
	{
		public static bool cancel = true;
		private System.Windows.Forms.DataGridView gridMeterKind;

		public SelectMeterKind() : base("SelectMeterType", 1)
		{
			cancel = true;
			gridMeterKind = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, Height = 300, Width = 500 };
			gridMeterKind.DataSource = new DatabaseTool(DatabaseFunc.Kind).GetTable("Select MeterKind,Remark From MeterType Order By MeterKind");
			table.Controls.Add(gridMeterKind);
			AddButton("Cancel", delegate { this.Close(); });
			this.AcceptButton = AddButton("OK", btnOK_Click);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (gridMeterKind.CurrentRow == null) return;
			IniFiles.IniFiles inifile = DatabaseFunc.Config();
			inifile.WriteStrValue("Config", "MeterKind", gridMeterKind.CurrentRow.Cells["MeterKind"].Value.ToString());
			inifile.WriteStrValue("Config", "Remark", gridMeterKind.CurrentRow.Cells["Remark"].Value.ToString());
			cancel = false;
			this.Close();
		}
	}
}

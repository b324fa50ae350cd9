/*
 * Edits table Rights for the meter kind given to the constructor. The grid gets one row per leaf
 * item of the passed menu, with the item's Name kept in the row Tag as the ItemName key. Choosing
 * a level loads that level's stored flags into the check boxes. ModelWindow.AddItem reads these
 * same rows by MeterKind, ItemName and Level when an item is clicked.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Database;

namespace ELVERIX
{
	/// <summary>
	/// Read and write rights of each item of a model's menu for one operator level, kept in table
	/// Rights per meter kind. The administrator (level 3) has all rights and is not listed.
	/// </summary>
	public class RightManager : DialogForm
	{
		private System.Windows.Forms.ComboBox cbLevel;
		private System.Windows.Forms.DataGridView gridRight;
		private string meterKind;

		public RightManager(MenuStrip menu, string meterKind) : base("AuthorizationManagement", 2)
		{
			this.meterKind = meterKind;
			cbLevel = Row("Level", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			// Only levels 1 and 2 are offered, because ModelWindow gives level 3 full rights
			// without reading Rights.
			cbLevel.Items.AddRange(new object[] { 1, 2 });
			gridRight = Row("", new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false, Height = 300, Width = 420 });
			gridRight.Columns.Add(new DataGridViewTextBoxColumn { Name = "Item", HeaderText = lang.GetLanguage("Item"), ReadOnly = true, Width = 240 });
			gridRight.Columns.Add(new DataGridViewCheckBoxColumn { Name = "CanRead", HeaderText = lang.GetLanguage("Read"), Width = 80 });
			gridRight.Columns.Add(new DataGridViewCheckBoxColumn { Name = "CanWrite", HeaderText = lang.GetLanguage("Write"), Width = 80 });
			AddItems(menu.Items);
			AddButton("Close", delegate { this.Close(); });
			AddButton("Save", btnSave_Click);
			// The handler is attached after the rows exist and before SelectedIndex is set, so
			// that setting index 0 fires it and loads level 1's flags.
			cbLevel.SelectedIndexChanged += cbLevel_SelectedIndexChanged;
			cbLevel.SelectedIndex = 0;
		}

		private void AddItems(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem == null) continue;
				// Submenus are walked recursively; only items without drop-down items become rows,
				// and non-menu items such as separators are skipped.
				if (menuItem.DropDownItems.Count > 0) AddItems(menuItem.DropDownItems);
				else gridRight.Rows[gridRight.Rows.Add(menuItem.Text, false, false)].Tag = menuItem.Name;
			}
		}

		private void cbLevel_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataTable dt = new DatabaseTool(DatabaseFunc.Kind).GetTable("Select ItemName,CanRead,CanWrite From Rights Where MeterKind=@kind And Level=@level",
				new SqlParameter("@kind", meterKind), new SqlParameter("@level", cbLevel.SelectedItem));
			foreach (DataGridViewRow row in gridRight.Rows)
			{
				// Items with no stored row, or every item when the query returns null, show both
				// boxes unchecked.
				DataRow[] found = dt == null ? new DataRow[0] : dt.Select("ItemName='" + row.Tag + "'");
				row.Cells["CanRead"].Value = found.Length > 0 && Convert.ToBoolean(found[0]["CanRead"]);
				row.Cells["CanWrite"].Value = found.Length > 0 && Convert.ToBoolean(found[0]["CanWrite"]);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Commits a check box still being edited, so its latest state is read below.
			gridRight.EndEdit();
			DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
			// Delete-then-insert replaces the whole set: rows for items no longer in the menu
			// disappear, and every grid row is written, even one with both flags false.
			database.ExecuteSql("Delete From Rights Where MeterKind=@kind And Level=@level", new SqlParameter("@kind", meterKind), new SqlParameter("@level", cbLevel.SelectedItem));
			foreach (DataGridViewRow row in gridRight.Rows)
				database.ExecuteSql("Insert Into Rights(MeterKind,ItemName,Level,CanRead,CanWrite) Values(@kind,@item,@level,@read,@write)",
					new SqlParameter("@kind", meterKind), new SqlParameter("@item", row.Tag), new SqlParameter("@level", cbLevel.SelectedItem),
					new SqlParameter("@read", Convert.ToBoolean(row.Cells["CanRead"].Value)), new SqlParameter("@write", Convert.ToBoolean(row.Cells["CanWrite"].Value)));
		}
	}
}

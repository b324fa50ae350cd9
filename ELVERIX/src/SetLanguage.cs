using System;
using System.IO;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Chooses one of the language files shipped in the Language folder; written to sys.cfg
	/// [Config] Language, it applies to each window opened afterwards.
	/// </summary>
	public class SetLanguage : DialogForm
	{
		private System.Windows.Forms.ComboBox cbLanguage;

		public SetLanguage() : base("SetLanguage", 2)
		{
			cbLanguage = Row("SetLanguage", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			foreach (string file in Directory.GetFiles(Path.Combine(Application.StartupPath, "Language"), "*.ini"))
				cbLanguage.Items.Add(Path.GetFileNameWithoutExtension(file));
			cbLanguage.SelectedItem = DatabaseFunc.Config().ReadStrValue("Config", "Language", "");
			AddButton("Cancel", delegate { this.Close(); });
			this.AcceptButton = AddButton("OK", btnOK_Click);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (cbLanguage.SelectedItem == null) return;
			DatabaseFunc.Config().WriteStrValue("Config", "Language", cbLanguage.SelectedItem.ToString());
			this.Close();
		}
	}
}

using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Saves the lines of an export ("#title", then "#*command*data*name*writeOrAction" items) to a
	/// meter configuration file (*.set), which DownLoadFileToMeter reads back and writes to a meter.
	/// A file may hold several groups, so the lines are added at the end of a file chosen again.
	/// </summary>
	public class CfgFile
	{
		public void Save(ArrayList lines)
		{
			Language lang = new Language();
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = lang.GetLanguage("MeterConfigurationFile") + "(*.set)|*.set";
			dlg.OverwritePrompt = false;
			if (dlg.ShowDialog() != DialogResult.OK) return;
			Save(lines, dlg.FileName);
			MessageBox.Show(lang.GetLanguage("ExportOK"));
		}

		public void Save(ArrayList lines, string fileName)
		{
			File.AppendAllLines(fileName, (string[])lines.ToArray(typeof(string)));
		}
	}
}

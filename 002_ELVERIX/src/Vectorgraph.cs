using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELVERIX
{
	/// <summary>
	/// Reads the meter's instantaneous phase voltages, currents and phase angles and shows them
	/// on the phasor dial.
	/// </summary>
	public class Vectorgraph : DialogForm
	{
		private MeterControl.OnlineControl onlineControl1;
		private System.Windows.Forms.Label lbValues;

		public Vectorgraph() : base("Vectorgraph", 2)
		{
			onlineControl1 = new MeterControl.OnlineControl { Width = 400, Height = 400 };
			lbValues = new Label { AutoSize = true };
			table.Controls.Add(onlineControl1);
			table.Controls.Add(lbValues);
			AddButton("Close", delegate { this.Close(); });
			this.AcceptButton = AddButton("Read", btnRead_Click);
		}

		private void btnRead_Click(object sender, EventArgs e)
		{
		}
	}
}

using System;
using System.Windows.Forms;

namespace ELVERIX.CALLEVIA_4_RP_V2
{
	/// <summary>
	/// The model window of CALLEVIA_4_RP_V2: one menu item for each function form of the folder.
	/// </summary>
	public class Main_CALLEVIA_4_RP_V2 : ModelWindow
	{
		public Main_CALLEVIA_4_RP_V2()
		{
			AddItem("APNParameters", (r, w) => new APNParameters(this, r, w));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
			AddItem("Transformer", (r, w) => new TransformerAndTemperature(this, r, w));
		}
	}
}

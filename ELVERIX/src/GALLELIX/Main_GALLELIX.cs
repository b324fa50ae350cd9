using System;
using System.Windows.Forms;

namespace ELVERIX.GALLELIX
{
	/// <summary>
	/// The model window of GALLELIX: one menu item for each function form of the folder.
	/// </summary>
	public class Main_GALLELIX : ModelWindow
	{
		public Main_GALLELIX()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
			AddItem("FirmwareUpgrade", (r, w) => new FirmwareUpgrade(this, w));
			AddItem("NumberOfSagSwell", (r, w) => new NumberOfSagSwell(this, r));
			AddItem("ModuleInformation", (r, w) => new OtherCommParameters(this, r, w));
			AddItem("RFParameters", (r, w) => new RFParameters(this, r, w));
			AddItem("ThresholdValueSetting", (r, w) => new ThresholdValueSetting(this, r, w));
			AddItem("Transformer", (r, w) => new TransformerAndTemperature(this, r, w));
		}
	}
}

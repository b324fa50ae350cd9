using System;
using System.Windows.Forms;

namespace ELVERIX.ElveTro
{
	/// <summary>
	/// The model window of ElveTro: one menu item for each function form of the folder.
	/// </summary>
	public class Main_ElveTro : ModelWindow
	{
		public Main_ElveTro()
		{
			AddItem("DeviceInfo", (r, w) => new DeviceInfo(this, r, w));
			AddItem("Event_DisconnectorControlEventLog", (r, w) => new Event_DisconnectorControlEventLog(this, r, w));
			AddItem("Event_PowerFailureEventLog", (r, w) => new Event_PowerFailureEventLog(this, r, w));
			AddItem("Event_PowerQualityEventLog", (r, w) => new Event_PowerQualityEventLog(this, r, w));
			AddItem("ModuleInformation", (r, w) => new OtherCommParameters(this, r, w));
		}
	}
}

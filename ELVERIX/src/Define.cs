using System;
using System.Threading.Tasks;

namespace ELVERIX
{
	/// <summary>Protocol numbers beside Protocol.ProtocolList (1 to 4), which has DLMS = 3.</summary>
	public static class Define
	{
		public enum PROTOCOL
		{
			DLT645_2007 = 5,
			STS = 6,
			CJT188 = 7,
		}
	}

	public static class PubFunc
	{
		public static class BeepUtility
		{
			/// <summary>Beeps on a worker thread, so the window goes on; a failed beep is ignored.</summary>
			public static void BeepAsync(int frequency, int duration)
			{
				Task.Run(() => { try { Console.Beep(frequency, duration); } catch { } });
			}
		}
	}
}

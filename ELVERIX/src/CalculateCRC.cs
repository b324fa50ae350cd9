using System;

namespace ELVERIX
{
	/// <summary>
	/// The 16-bit frame check sequence of HDLC (reflected polynomial 0x8408). The caller seeds it
	/// with 0xFFFF and inverts the result.
	/// </summary>
	public class CalculateCRC
	{
		public ushort chksum_calculate(ushort fcs, byte[] buf, int len)
		{
			for (int i = 0; i < len; i++)
			{
				fcs ^= buf[i];
				for (int bit = 0; bit < 8; bit++)
					fcs = (ushort)((fcs & 1) != 0 ? (fcs >> 1) ^ 0x8408 : fcs >> 1);
			}
			return fcs;
		}
	}
}

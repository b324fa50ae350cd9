using System;

namespace ELVERIX
{
	/// <summary>The DLMS protocol under the name BELLAFEN's energy load profile uses.</summary>
	public class FTHMS_Normal : Protocol.Protocol
	{
		public FTHMS_Normal() : base((int)Protocol.Protocol.ProtocolList.DLMS)
		{
		}
	}
}

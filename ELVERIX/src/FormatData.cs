using System;
using System.Collections.Generic;
using System.Globalization;

namespace ELVERIX
{
	/// <summary>
	/// Turns the A-XDR hex that Protocol returns (upper case, no spaces, tag included) into the
	/// text the forms show, and the text they write back into A-XDR. Arrays are joined with '&amp;',
	/// structures with ';', integers are decimal, strings, dates and times stay hex. "99"/"98" in
	/// front of a ReadWithList reply (count, then each Data) join its values with ';' or '&amp;'.
	/// </summary>
	public class FormatData
	{
		// Byte width of each integer type; the DataType column of Command_UZ holds the same
		// numbers as decimal. Signed ones: 5, 15, 16, 20.
		private static readonly Dictionary<int, int> widths = new Dictionary<int, int>
		{
			{ 3, 1 }, { 5, 4 }, { 6, 4 }, { 15, 1 }, { 16, 2 }, { 17, 1 }, { 18, 2 }, { 20, 8 }, { 21, 8 }, { 22, 1 }
		};

		private static readonly string[] units =
		{
			"", "a", "mo", "wk", "d", "h", "min", "s", "°", "°C", "currency", "m", "m/s", "m³", "m³", "m³/h", "m³/h",
			"m³/d", "m³/d", "l", "kg", "N", "Nm", "Pa", "bar", "J", "J/h", "W", "VA", "var", "Wh", "VAh", "varh", "A",
			"C", "V", "V/m", "F", "Ω", "Ωm²/m", "Wb", "T", "A/m", "H", "Hz", "1/(Wh)", "1/(varh)", "1/(VAh)", "V²h",
			"A²h", "kg/s", "S", "K", "1/(V²h)", "1/(A²h)", "1/m³", "%", "Ah", "", "", "Wh/m³", "J/m³", "Mol %",
			"g/m³", "Pa s"
		};

		public string GetDetailData_DLMS(string hex)
		{
			if (hex == null || hex.Length <= 2) return "";
			List<string> parts = new List<string>();
			int pos = 0;
			while (pos < hex.Length) parts.Add(Decode(hex, ref pos));
			return string.Join("&", parts);
		}

		/// <summary>
		/// Elements back to back, each kept raw, joined with ';'. A lone structure (the one entry of
		/// a scaler-unit profile's buffer) gives its members.
		/// </summary>
		public string GetDetailData_DLMS_Only02(string hex)
		{
			List<string> elements = Elements(hex, 0);
			if (elements.Count == 1 && hex.StartsWith("02")) return GetDetailData_DLMS_New(hex);
			return string.Join(";", elements);
		}

		/// <summary>The members of one structure, each kept raw, joined with ','.</summary>
		public string GetDetailData_DLMS_Special(string hex)
		{
			int pos = 2;
			Length(hex, ref pos);
			return string.Join(",", Elements(hex, pos));
		}

		/// <summary>The members of one structure, each kept raw, joined with ';'.</summary>
		public string GetDetailData_DLMS_New(string hex)
		{
			return GetDetailData_DLMS_Special(hex).Replace(',', ';');
		}

		/// <summary>
		/// The value times 10^scaler, then " " + unit. Commands 510013 to 510015 (IP address, mask,
		/// gateway) show their four bytes as a dotted quad.
		/// </summary>
		public string GetDetailDataWithScalerAndUnit(int cmdId, string hex, int scaler, string unit)
		{
			if (cmdId >= 510013 && cmdId <= 510015)
				return string.Join(".", Convert.ToByte(hex.Substring(2, 2), 16), Convert.ToByte(hex.Substring(4, 2), 16),
					Convert.ToByte(hex.Substring(6, 2), 16), Convert.ToByte(hex.Substring(8, 2), 16));
			string result = GetDetailData_DLMS(hex);
			if (scaler != 0)
				result = (decimal.Parse(result, CultureInfo.InvariantCulture) * (decimal)Math.Pow(10, scaler)).ToString(CultureInfo.InvariantCulture);
			if (unit != "")
				result += " " + unit;
			return result;
		}

		/// <summary>
		/// The whole A-XDR Data for a value: dataType is the tag as decimal. Arrays (1) and
		/// structures (2) take their elements already packed, joined with '&amp;' or ',' ("00": none);
		/// octet- and visible-strings (9, 10) take hex; bit-string, date-time, date and time (4, 25,
		/// 26, 27) take their encoded hex; integers, enum and boolean take decimal text.
		/// </summary>
		public string PackDlmsFormatData(string value, int dataType)
		{
			string tag = dataType.ToString("X2");
			switch (dataType)
			{
				case 1:
				case 2:
					string[] items = value == "00" ? new string[0] : value.Split(new char[] { '&', ',' }, StringSplitOptions.RemoveEmptyEntries);
					return tag + LengthHex(items.Length) + string.Concat(items);
				case 9:
				case 10:
					return tag + LengthHex(value.Length / 2) + value;
				case 4:
				case 25:
				case 26:
				case 27:
					return tag + value;
			}
			decimal number = decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
			long bits = number < 0 ? (long)number : unchecked((long)(ulong)number);
			return tag + bits.ToString("X16").Substring(16 - widths[dataType] * 2);
		}

		/// <summary>"1.0.94.7.8.255" gives "01005E0708FF".</summary>
		public string OBISToString(string obis)
		{
			string result = "";
			foreach (string part in obis.Split('.'))
				result += Convert.ToByte(part).ToString("X2");
			return result;
		}

		/// <summary>One byte per character, two hex digits each.</summary>
		public string AscToStrHex(string text)
		{
			string result = "";
			foreach (char c in text)
				result += ((byte)c).ToString("X2");
			return result;
		}

		/// <summary>The inverse of AscToStrHex; 00 bytes are dropped.</summary>
		public string StrHexToAsc(string hex)
		{
			string result = "";
			for (int i = 0; i + 1 < hex.Length; i += 2)
			{
				byte b = Convert.ToByte(hex.Substring(i, 2), 16);
				if (b != 0) result += (char)b;
			}
			return result;
		}

		/// <summary>
		/// A COSEM date-time as hex (year 2 bytes, month, day, weekday, hour, minute, second, ...)
		/// shown as dd/MM/yyyy HH:mm:ss; "not specified" (FF) fields show their number. The callers
		/// always pass (true, false): date with time, no weekday.
		/// </summary>
		public string FormatDateTime(string hex, bool withTime, bool withWeek)
		{
			if (hex.Length < 16) return hex;
			Func<int, int, int> field = (start, length) => Convert.ToInt32(hex.Substring(start, length), 16);
			return string.Format("{0:D2}/{1:D2}/{2:D4} {3:D2}:{4:D2}:{5:D2}", field(6, 2), field(4, 2), field(0, 4),
				field(10, 2), field(12, 2), field(14, 2));
		}

		/// <summary>The unit symbol of a DLMS unit code; "" for none, count (255) and unknown codes.</summary>
		public string GetDlmsUnit(byte unit)
		{
			return unit < units.Length ? units[unit] : "";
		}

		public string GetMeterInternalStatusExplain(uint status)
		{
			return Explain(status, 32, "MeterInternalStatus");
		}

		public string GetLoadProfileStatusExplain(byte status)
		{
			return Explain(status, 8, "LoadProfileStatus");
		}

		public string GetLoadProfileStatusExplain_Billing(byte status)
		{
			return Explain(status, 8, "BillingProfileStatus");
		}

		public string GetStatus2Explain(ushort status)
		{
			return Explain(status, 16, "Status2_");
		}

		/// <summary>
		/// The text of each set bit (language key prefix + bit number, "Bit n" where the language
		/// has none), one a line; "null" for 0.
		/// </summary>
		private string Explain(uint status, int bits, string key)
		{
			if (status == 0) return "null";
			Language lang = new Language();
			List<string> lines = new List<string>();
			for (int i = 0; i < bits; i++)
			{
				if ((status >> i & 1) == 0) continue;
				string text = lang.GetLanguage(key + i);
				lines.Add(text != "" ? text : "Bit " + i);
			}
			return string.Join("\n", lines);
		}

		/// <summary>Decodes the Data element at pos and moves pos past it.</summary>
		private string Decode(string hex, ref int pos)
		{
			int tag = Convert.ToInt32(hex.Substring(pos, 2), 16);
			pos += 2;
			int start = pos;
			switch (tag)
			{
				case 0x00:
					return "";
				case 0x01:
				case 0x98:
					return Join(hex, ref pos, "&");
				case 0x02:
				case 0x99:
					return Join(hex, ref pos, ";");
				case 0x04:
					int bytes = (Length(hex, ref pos) + 7) / 8;
					pos += bytes * 2;
					return hex.Substring(start, pos - start);
				case 0x09:
				case 0x0A:
					int count = Length(hex, ref pos) * 2;
					pos += count;
					return hex.Substring(pos - count, count);
				case 0x19:
				case 0x1A:
				case 0x1B:
					pos += tag == 0x19 ? 24 : tag == 0x1A ? 10 : 8;
					return hex.Substring(start, pos - start);
			}
			int width = widths[tag];
			pos += width * 2;
			ulong value = Convert.ToUInt64(hex.Substring(start, width * 2), 16);
			if (tag == 5 || tag == 15 || tag == 16 || tag == 20)
				return ((long)(value << (64 - width * 8)) >> (64 - width * 8)).ToString(CultureInfo.InvariantCulture);
			return value.ToString(CultureInfo.InvariantCulture);
		}

		private string Join(string hex, ref int pos, string separator)
		{
			string[] items = new string[Length(hex, ref pos)];
			for (int i = 0; i < items.Length; i++) items[i] = Decode(hex, ref pos);
			return string.Join(separator, items);
		}

		private List<string> Elements(string hex, int pos)
		{
			List<string> list = new List<string>();
			while (pos < hex.Length)
			{
				int start = pos;
				Decode(hex, ref pos);
				list.Add(hex.Substring(start, pos - start));
			}
			return list;
		}

		/// <summary>A-XDR length: one byte, or 81 xx, or 82 xxxx.</summary>
		private static int Length(string hex, ref int pos)
		{
			int length = Convert.ToInt32(hex.Substring(pos, 2), 16);
			pos += 2;
			if (length < 0x80) return length;
			int size = (length - 0x80) * 2;
			pos += size;
			return Convert.ToInt32(hex.Substring(pos - size, size), 16);
		}

		private static string LengthHex(int length)
		{
			return length < 0x80 ? length.ToString("X2") : length < 0x100 ? "81" + length.ToString("X2") : "82" + length.ToString("X4");
		}
	}
}

using System;
using System.Drawing;

namespace ELVERIX.Properties
{
	/// <summary>
	/// The button images: blank placeholders, since the image files are not in the repository.
	/// </summary>
	internal static class Resources
	{
		private static Bitmap Blank()
		{
			return new Bitmap(16, 16);
		}

		internal static Bitmap reading1 { get { return Blank(); } }
		internal static Bitmap png_1130 { get { return Blank(); } }
		internal static Bitmap save { get { return Blank(); } }
		internal static Bitmap stop2 { get { return Blank(); } }
		internal static Bitmap excel { get { return Blank(); } }
		internal static Bitmap Download { get { return Blank(); } }
		internal static Bitmap png_0034 { get { return Blank(); } }
	}
}

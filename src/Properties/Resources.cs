// The button images, read from the PNG files beside this one, which are embedded in the assembly.
// The original art is missing: both files are blank 16x16 placeholders.
using System.Drawing;

namespace Advanced_Patch_Conflict_Finder.Properties
{
	internal static class Resources
	{
		internal static Bitmap refresh
		{
			get { return new Bitmap(typeof(Resources), "refresh.png"); }
		}

		internal static Bitmap folder1
		{
			get { return new Bitmap(typeof(Resources), "folder1.png"); }
		}
	}
}

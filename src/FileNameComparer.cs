using System;
using System.Collections.Generic;
using System.IO;

namespace Advanced_Patch_Conflict_Finder
{
	// Two paths are equal when their file names are, ignoring case.
	public class FileNameComparer : IEqualityComparer<string>
	{
		public bool Equals(string x, string y)
		{
			return StringComparer.OrdinalIgnoreCase.Equals(Path.GetFileName(x), Path.GetFileName(y));
		}

		public int GetHashCode(string obj)
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(Path.GetFileName(obj));
		}
	}
}

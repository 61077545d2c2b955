/*
 * Reuses ErrorDialog's message-and-OK layout to show the program's title and version line.
 */
namespace Advanced_Patch_Conflict_Finder
{
	public class AboutDialog : ErrorDialog
	{
		public AboutDialog() : base("About APCF", "Advanced Patch Conflict Finder v1.0 by Example Author")
		{
		}
	}
}

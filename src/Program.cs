/*
 * Starts the application by running the APCF main form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Advanced_Patch_Conflict_Finder
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new APCF());
		}
	}
}

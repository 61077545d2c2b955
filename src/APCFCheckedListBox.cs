/*
 * A CheckedListBox subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace Advanced_Patch_Conflict_Finder
{
	public class APCFCheckedListBox : CheckedListBox
	{
	}
}

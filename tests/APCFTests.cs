/*
 * Drives the APCF main window through its named controls and menu items and checks the file list,
 * check states, conflict tree, dialog messages and saved report. Each test writes small IPS
 * patches into a fresh temp folder and shows the form. Focus and mouse events are raised through
 * reflection. Modal dialogs are dismissed by a timer, which must be armed before the call that
 * opens the dialog. The static accepted field carries the last dialog pressed by that timer back
 * to the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Advanced_Patch_Conflict_Finder.Tests
{
	public class APCFTests
	{
		/// <summary>
		/// Showing the form creates its handle and child controls before any test acts on them;
		/// callers dispose it with using.
		/// </summary>
		private static APCF Open()
		{
			APCF form = new APCF();
			form.Show();
			return form;
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// The search includes nested controls, and Single throws unless exactly one control
			// has this name.
			return (T)form.Controls.Find(name, true).Single();
		}

		private static ToolStripMenuItem Menu(Form form, string name)
		{
			// Looks only one level into each top-level menu's drop-down and casts every top-level
			// item to ToolStripMenuItem.
			return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Name == name);
		}

		// Raises a control's event, such as Enter or MouseEnter, through the handlers the form wired to it.
		private static void Raise(Control control, string name)
		{
			// The method is looked up on Control, so a name with no matching protected On method
			// makes GetMethod return null and the call throw.
			typeof(Control).GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Imitates a user editing the box: Enter is raised before the text changes and Leave after
		/// it, so handlers tied to focus events see the change as typed input.
		/// </summary>
		private static void TypeInto(APCF form, string box, string text)
		{
			TextBox textBox = Find<TextBox>(form, box);
			Raise(textBox, "Enter");
			textBox.Text = text;
			Raise(textBox, "Leave");
		}

		/// <summary>
		/// Static, so it outlives the call that opened the dialog and can be checked after
		/// Application.Run returns.
		/// </summary>
		private static Form accepted;

		// Presses the accept button of the next modal dialog that opens, which is kept in accepted.
		private static void AcceptNextDialog()
		{
			// A WinForms timer ticks on the UI thread whenever a message loop runs, including the
			// one a modal dialog starts, so it can act while the triggering call is still blocked.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
				// Polls every 100 ms; a tick that finds no modal form with an accept button just
				// waits for the next one.
				if (dialog == null) return;
				// Stopping first keeps later ticks from pressing a second dialog.
				timer.Stop();
				accepted = dialog;
				dialog.AcceptButton.PerformClick();
			};
			timer.Start();
		}

		// The message of the open dialog with this title, which is then closed.
		private static string Message(string title)
		{
			// First throws when no open ErrorDialog has this title, so the call also asserts that
			// the dialog appeared.
			ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().First(d => d.Text == title);
			string message = dialog.Controls[0].Text;
			dialog.Close();
			return message;
		}

		// Under Mono a folder text that ends in a backslash lists names with a leading "/", which is left out here.
		private static string[] Listed(APCF form)
		{
			// Sorting makes the assertions independent of list order.
			return Find<CheckedListBox>(form, "filesList").Items.Cast<string>().Select(s => s.TrimStart('/')).OrderBy(s => s).ToArray();
		}

		private static string[] Tree(APCF form)
		{
			// Each top-level node becomes its text, a space, then its children's texts sorted and
			// joined by commas, for example "0x000102 - 0x000103 a.ips,b.ips".
			return Find<TreeView>(form, "conflictTreeView").Nodes.Cast<TreeNode>().Select(n => n.Text + " " + String.Join(",", n.Nodes.Cast<TreeNode>().Select(m => m.Text).OrderBy(s => s))).ToArray();
		}

		private static string NewFolder()
		{
			// A GUID name gives each test its own folder, so patches from other tests never appear
			// in its list.
			string folder = Path.Combine(Path.GetTempPath(), "apcf-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		// Writes an IPS patch: each pair is an offset and a size; a negative size gives a run record of that length.
		private static void WritePatch(string path, params int[] records)
		{
			List<byte> bytes = new List<byte>(new byte[] { 0x50, 0x41, 0x54, 0x43, 0x48 });
			for (int i = 0; i < records.Length; i += 2)
			{
				int offset = records[i], size = records[i + 1];
				// The offset is written as 3 big-endian bytes, so 0x102 becomes 00 01 02; bits
				// above 24 are dropped by the casts.
				bytes.AddRange(new byte[] { (byte)(offset >> 16), (byte)(offset >> 8), (byte)offset });
				// A run record has a zero size word, the length as 2 big-endian bytes and one fill
				// byte, so -2 writes 00 00 00 02 FF.
				if (size < 0)
					bytes.AddRange(new byte[] { 0, 0, (byte)(-size >> 8), (byte)-size, 0xFF });
				else
				{
					// A normal record has a 2-byte big-endian size followed by that many zero data
					// bytes.
					bytes.AddRange(new byte[] { (byte)(size >> 8), (byte)size });
					bytes.AddRange(new byte[size]);
				}
			}
			bytes.AddRange(new byte[] { 0x45, 0x4F, 0x46 });
			// Creates any subfolder named in the path, such as sub in the recursive-search test.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, bytes.ToArray());
		}

		[Fact]
		public void MainWindowOpensWithImagesAndShowsHints()
		{
			using (APCF form = Open())
			{
				Assert.NotNull(Find<Button>(form, "browseButton").Image);
				Assert.NotNull(Find<Button>(form, "refreshButton").Image);
				Assert.Equal(new[] { "File", "Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Label help = Find<Label>(form, "helpText");
				// Entering the list should show its hint, and leaving it must reset the hint to
				// empty.
				Raise(Find<CheckedListBox>(form, "filesList"), "MouseEnter");
				Assert.Equal("Patches in the specified directory will be shown here.", help.Text);
				Raise(Find<CheckedListBox>(form, "filesList"), "MouseLeave");
				Assert.Equal(String.Empty, help.Text);
			}
		}

		[Fact]
		public void BrowseListsPatchesAndRecursiveSearchTakesInSubfolders()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 1);
			WritePatch(Path.Combine(folder, "sub", "A.IPS"), 0, 1);
			WritePatch(Path.Combine(folder, "sub", "c.ips"), 0, 1);
			File.WriteAllText(Path.Combine(folder, "notes.txt"), "x");
			using (APCF form = Open())
			{
				// The folder is preset on the chooser the form exposes, so accepting the chooser
				// is enough to pick it.
				form.DirChooser.SelectedPath = folder;
				AcceptNextDialog();
				Menu(form, "browseToolStripMenuItem").PerformClick();
				// Only the top folder's .ips file is listed, notes.txt is not, and new entries
				// start checked.
				Assert.Equal(new[] { "a.ips" }, Listed(form));
				Assert.True(Find<CheckedListBox>(form, "filesList").GetItemChecked(0));
				// The menu item also ticks the recursive check box, which brings in sub/A.IPS and
				// sub/c.ips.
				Menu(form, "recursiveSearchToolStripMenuItem").PerformClick();
				Assert.True(Find<CheckBox>(form, "recursiveCheckBox").Checked);
				// A name found in a subfolder again is listed once.
				Assert.Equal(2, Listed(form).Length);
				// EndsWith allows a subfolder prefix in front of the name.
				Assert.EndsWith("c.ips", Listed(form)[1]);
			}
		}

		[Fact]
		public void MissingFolderListsNothingAndEmptiedBoxGetsPlaceholder()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 1);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				Assert.Single(Listed(form));
				// A folder that does not exist empties the list rather than reporting an error.
				TypeInto(form, "dirTextBox", Path.Combine(folder, "missing"));
				Assert.Empty(Listed(form));
				TypeInto(form, "dirTextBox", String.Empty);
				Assert.Equal("Enter patch directory...", Find<TextBox>(form, "dirTextBox").Text);
			}
		}

		[Fact]
		public void FilterLeavesNonMatchingPatchesOutOfTheScan()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 1);
			WritePatch(Path.Combine(folder, "b.ips"), 0, 1);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				CheckedListBox list = Find<CheckedListBox>(form, "filesList");
				// The filter is a regular expression: "^a" keeps a.ips checked and marks b.ips
				// Indeterminate.
				TypeInto(form, "filterTextBox", "^a");
				Assert.Equal(CheckState.Checked, list.GetItemCheckState(list.Items.IndexOf("a.ips")));
				Assert.Equal(CheckState.Indeterminate, list.GetItemCheckState(list.Items.IndexOf("b.ips")));
				// An invalid pattern such as "(" leaves the earlier marking in place.
				TypeInto(form, "filterTextBox", "(");
				Assert.Equal(CheckState.Indeterminate, list.GetItemCheckState(list.Items.IndexOf("b.ips")));
				Find<Button>(form, "startButton").PerformClick();
				// Indeterminate patches are left out of the scan, so only a.ips's single byte at 0
				// appears.
				Assert.Equal(new[] { "0x000000 - 0x000000 a.ips" }, Tree(form));
				Message("Conflict report generated");
			}
		}

		[Fact]
		public void AllAndNoneLeaveIndeterminatePatchesAlone()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 1);
			WritePatch(Path.Combine(folder, "b.ips"), 0, 1);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				TypeInto(form, "filterTextBox", "a");
				CheckedListBox list = Find<CheckedListBox>(form, "filesList");
				int a = list.Items.IndexOf("a.ips"), b = list.Items.IndexOf("b.ips");
				// None and All change only patches the filter lets through, and b.ips stays
				// Indeterminate both times.
				Find<Button>(form, "noneButton").PerformClick();
				Assert.Equal(CheckState.Unchecked, list.GetItemCheckState(a));
				Assert.Equal(CheckState.Indeterminate, list.GetItemCheckState(b));
				Find<Button>(form, "allButton").PerformClick();
				Assert.Equal(CheckState.Checked, list.GetItemCheckState(a));
				Assert.Equal(CheckState.Indeterminate, list.GetItemCheckState(b));
			}
		}

		[Fact]
		public void FindConflictsShowsRangesAndCounts()
		{
			string folder = NewFolder();
			// Two adjoining records of one patch make one area; b's run record overlaps its middle.
			WritePatch(Path.Combine(folder, "a.ips"), 0x100, 4, 0x104, 2);
			WritePatch(Path.Combine(folder, "b.ips"), 0x102, -2);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				Menu(form, "findConflictsToolStripMenuItem").PerformClick();
				// a covers 0x100 to 0x105 as one area, and b's run covers 0x102 to 0x103, which
				// splits a's area into three ranges with the middle one shared.
				Assert.Equal(new[] { "0x000100 - 0x000101 a.ips", "0x000102 - 0x000103 a.ips,b.ips", "0x000104 - 0x000105 a.ips" }, Tree(form));
				// Counts are 2 patches, 3 ranges, and 1 shared range involving 2 patches, worded
				// in the singular.
				Assert.Equal("Finished scanning 2 patches. 3 ranges of memory affected. 1 conflict found among 2 patches.", Message("Conflict report generated"));
			}
		}

		[Fact]
		public void TruncatedPatchGivesEofErrorAndOthersAreScanned()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0x10, 2);
			// bad.ips declares 5 bytes at offset 1 but supplies only one, so reading runs past the
			// end of the file.
			File.WriteAllBytes(Path.Combine(folder, "bad.ips"), new byte[] { 0x50, 0x41, 0x54, 0x43, 0x48, 0, 0, 1, 0, 5, 0 });
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				Find<Button>(form, "startButton").PerformClick();
				// The error names the file, and the scan still goes on with a.ips.
				Assert.Equal("Error in bad.ips!", Message("EOF error"));
				Assert.Equal(new[] { "0x000010 - 0x000011 a.ips" }, Tree(form));
				Assert.StartsWith("Finished scanning 2 patches. 1 range of memory affected. No conflicts", Message("Conflict report generated"));
			}
		}

		[Fact]
		public void OverlapIsFoundWhateverTheOrderOfTheList()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0x05, 2);
			WritePatch(Path.Combine(folder, "b.ips"), 0x00, 3);
			WritePatch(Path.Combine(folder, "c.ips"), 0x00, -11);
			using (APCF form = Open())
			{
				// The text is set without Enter or Leave, and the items are added by hand in a, b,
				// c order, so the result must not depend on list order.
				Find<TextBox>(form, "dirTextBox").Text = folder + "\\";
				CheckedListBox list = Find<CheckedListBox>(form, "filesList");
				foreach (string name in new[] { "a.ips", "b.ips", "c.ips" })
					list.Items.Add(name, true);
				Find<Button>(form, "startButton").PerformClick();
				// a is 0x05 to 0x06, b is 0x00 to 0x02, and c's run is 0x00 to 0x0A, so c is split
				// around both into four ranges, two of them shared.
				Assert.Equal(new[] { "0x000000 - 0x000002 b.ips,c.ips", "0x000003 - 0x000004 c.ips", "0x000005 - 0x000006 a.ips,c.ips", "0x000007 - 0x00000A c.ips" }, Tree(form));
				Message("Conflict report generated");
			}
		}

		[Fact]
		public void SaveWritesTheReport()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 2);
			WritePatch(Path.Combine(folder, "b.ips"), 1, 2);
			WritePatch(Path.Combine(folder, "c.ips"), 9, 1);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				Find<Button>(form, "startButton").PerformClick();
				Message("Conflict report generated");
				// Only the file name is preset; the report is read back from the patch folder.
				form.SaveFileChooser.FileName = "report.txt";
				AcceptNextDialog();
				Find<Button>(form, "saveButton").PerformClick();
				Message("Conflict report saved");
				string[] lines = File.ReadAllLines(Path.Combine(folder, "report.txt"));
				// a (0 to 1) and b (1 to 2) overlap at 1, giving ranges 0, 1, 2 and c's 9: four
				// areas, one conflict, two patches in it.
				Assert.Equal(new[] { "Advanced Patch Conflict Finder v1.0 by Example Author", "3 patches scanned, 1 conflict found", "2 patches in conflict - marked with (*)", "4 areas of memory affected", String.Empty, "List of patches:" }, lines.Take(6));
				// Patch lines come in no fixed order, so they are sorted first; the conflicting
				// ones carry "(*)".
				Assert.Equal(new[] { "a.ips (*)", "b.ips (*)", "c.ips" }, lines.Skip(6).Take(3).OrderBy(s => s));
				// After the patch list, each tree node is written as a blank line and its text,
				// then each child on its own tab-indented line.
				Assert.Equal(Find<TreeView>(form, "conflictTreeView").Nodes.Cast<TreeNode>().SelectMany(n => new[] { String.Empty, n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(m => "\t" + m.Text))), lines.Skip(9));
			}
		}

		[Fact]
		public void AboutShowsTheProgramAndExitEndsIt()
		{
			// The form runs in its own message loop here, and the timer's first tick fires once
			// that loop is running.
			APCF form = new APCF();
			Timer timer = new Timer();
			timer.Tick += delegate
			{
				timer.Stop();
				// The helper is armed before About blocks in its modal dialog, and Exit runs only
				// after that dialog has been accepted.
				AcceptNextDialog();
				Menu(form, "aboutAPCFToolStripMenuItem").PerformClick();
				Menu(form, "exitToolStripMenuItem").PerformClick();
			};
			timer.Start();
			Application.Run(form);
			Assert.IsType<AboutDialog>(accepted);
			Assert.Equal("Advanced Patch Conflict Finder v1.0 by Example Author", accepted.Controls[0].Text);
			// Exit must close the form, which ends Application.Run and disposes it.
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void RefreshListsANewPatchAfterTheFilterBoxWasUsed()
		{
			string folder = NewFolder();
			WritePatch(Path.Combine(folder, "a.ips"), 0, 1);
			using (APCF form = Open())
			{
				TypeInto(form, "dirTextBox", folder);
				TypeInto(form, "filterTextBox", "ips");
				WritePatch(Path.Combine(folder, "b.ips"), 0, 1);
				// Refresh must rescan the folder after the filter box was used, so b.ips, written
				// afterwards, is listed too.
				Menu(form, "refreshListToolStripMenuItem").PerformClick();
				Assert.Equal(new[] { "a.ips", "b.ips" }, Listed(form));
			}
		}
	}
}

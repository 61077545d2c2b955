/*
 * Lists the IPS patch files found in a chosen directory, lets the user check and filter them, then
 * reads every checked patch's records and reports which byte ranges of the patched target each
 * patch writes and where patches overlap. Entering or browsing a directory fills filesList through
 * RefreshIPSList, and the filter box then marks names as Checked or Indeterminate. FindConflicts
 * parses the Checked files into ByteRange lists, merges each file's own ranges, and splits
 * overlaps between files. It then fills the tree and the counter fields that SaveConflicts writes
 * out. The suppressRefresh flag links the directory box's Enter, TextChanged and Leave handlers so
 * that leaving the box rebuilds the list only after its text changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Advanced_Patch_Conflict_Finder
{
	public class APCF : Form
	{
		/// <summary>
		/// True while the box shows its gray hint text instead of user input; handlers check this
		/// before treating the text as a path or a pattern.
		/// </summary>
		private bool dirPlaceholderOn, filterPlaceholderOn;
		private string dirPlaceholderText, filterPlaceholderText;
		/// <summary>
		/// Set on every Enter of the directory box and cleared by TextChanged, so the
		/// Leave-triggered refresh is skipped once when the text was not edited.
		/// </summary>
		private bool suppressRefresh;
		/// <summary>
		/// Written by FindConflicts and read by SaveConflicts; all three stay zero until the first
		/// scan.
		/// </summary>
		private int numPatches, numConflicts, numRanges;
		/// <summary>
		/// Checked file names, relative to the directory, from the last scan; null before the first
		/// scan.
		/// </summary>
		private List<string> files;
		/// <summary>
		/// Distinct names of patches that appear in at least one range written by more than one
		/// patch.
		/// </summary>
		private List<string> conflicting;

		public FolderBrowserDialog DirChooser { get; private set; }
		public SaveFileDialog SaveFileChooser { get; private set; }

		public APCF()
		{
			InitializeComponent();
			AboutDialog = new AboutDialog();
			DirChooser = new FolderBrowserDialog();
			DirChooser.Description = "Choose location of IPS patch files.";
			SaveFileChooser = new SaveFileDialog();
			SaveFileChooser.AddExtension = true;
			SaveFileChooser.Filter = "Text log file (.txt)|*.txt";
			SaveFileChooser.DefaultExt = ".txt";
			SaveFileChooser.CheckFileExists = false;
			SaveFileChooser.Title = "Save conflict TXT file";

			filterPlaceholderOn = true;
			dirPlaceholderOn = true;
			suppressRefresh = false;
			// The designer-set texts are kept so the hints can be restored when a box is left
			// empty.
			filterPlaceholderText = filterTextBox.Text;
			dirPlaceholderText = dirTextBox.Text;
			conflicting = new List<string>();
		}

		private AboutDialog AboutDialog { get; set; }

		private void SetIPSPath(object sender, EventArgs e)
		{
			if (DirChooser.ShowDialog() == DialogResult.OK)
			{
				// The block set here is cleared after the text is set, as TextChanged doesn't fire
				// when the same directory is chosen again, so the refresh below always runs.
				RemoveDirectoryPlaceholder(sender, e);
				// The trailing backslash lets RefreshIPSList cut the directory prefix by length
				// alone.
				dirTextBox.Text = DirChooser.SelectedPath + "\\";
				suppressRefresh = false;
				RefreshIPSList(sender, e);
			}
		}

		private void RefreshIPSList(object sender, EventArgs e)
		{
			if (suppressRefresh)
				suppressRefresh = false;
			else
			{
				filesList.Items.Clear();
				// An empty box counts as no directory and brings the hint back.
				dirPlaceholderOn |= String.IsNullOrEmpty(dirTextBox.Text);
				if (dirPlaceholderOn)
				{
					dirTextBox.Text = dirPlaceholderText;
					dirTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
				}
				else
				{
					try
					{
						string[] files = Directory.GetFiles(dirTextBox.Text, "*.ips", recursiveCheckBox.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
						// The separator is appended after GetFiles and before the Substring, so
						// TextLength covers it: with "C:\p\" (length 5), "C:\p\sub\a.ips" becomes
						// "sub\a.ips".
						if (!dirTextBox.Text.EndsWith("\\"))
							dirTextBox.Text += "\\";
						// Distinct keeps the first path of each group that FileNameComparer treats
						// as equal.
						List<string> subsetFiles = files.Distinct(new FileNameComparer()).Select(x => x.Substring(dirTextBox.TextLength)).ToList();
						// Items start checked; the filter then turns non-matching names
						// Indeterminate.
						subsetFiles.ForEach(file => filesList.Items.Add(file, true));
						RefreshIPSFilter(sender, e);
					}
					catch (DirectoryNotFoundException) { }
				}
			}
		}

		private void SelectAllPatches(object sender, EventArgs e)
		{
			// Only Unchecked items change, so names hidden by the filter (Indeterminate) stay out
			// of the scan.
			Enumerable.Range(0, filesList.Items.Count).Where(i => filesList.GetItemCheckState(i) == CheckState.Unchecked).ToList().ForEach(i => filesList.SetItemChecked(i, true));
		}

		private void HelpTextDirectory(object sender, EventArgs e)
		{
			helpText.Text = "Specify a directory containing IPS patch files.";
		}

		private void HelpTextClear(object sender, EventArgs e)
		{
			helpText.Text = String.Empty;
		}

		private void HelpTextBrowse(object sender, EventArgs e)
		{
			helpText.Text = "Browse for a directory containing IPS patch files.";
		}

		private void HelpTextFilters(object sender, EventArgs e)
		{
			helpText.Text = "Use regular expressions to filter the names of patches in the list.";
		}

		private void HelpTextAll(object sender, EventArgs e)
		{
			helpText.Text = "Select all patches in the list.";
		}

		private void HelpTextNone(object sender, EventArgs e)
		{
			helpText.Text = "Deselect all patches in the list.";
		}

		private void HelpTextSave(object sender, EventArgs e)
		{
			helpText.Text = "Save patch conflict report to a text file.";
		}

		private void SaveConflicts(object sender, EventArgs e)
		{
			// The dialog opens in the patch directory and keeps only the bare name of the last
			// saved file; with no valid directory the name is cleared.
			if (Directory.Exists(dirTextBox.Text))
			{
				SaveFileChooser.InitialDirectory = dirTextBox.Text;
				SaveFileChooser.FileName = Path.GetFileName(SaveFileChooser.FileName);
			}
			else SaveFileChooser.FileName = String.Empty;
			if (SaveFileChooser.ShowDialog() == DialogResult.OK)
			{
				List<string> lines = new List<string>();
				lines.Add("Advanced Patch Conflict Finder v1.0 by Example Author");
				// The suffix follows the count, for example 1 gives "1 patch scanned" and 3 gives
				// "3 patches scanned".
				lines.Add(String.Format("{0:n0} patch{1} scanned, {2:n0} conflict{3} found", numPatches, numPatches == 1 ? "" : "es", numConflicts, numConflicts == 1 ? "" : "s"));
				if (numConflicts > 0)
				{
					lines.Add(String.Format("{0:n0} patches in conflict - marked with (*)", conflicting.Count));
				}
				lines.Add(String.Format("{0:n0} area{1} of memory affected", numRanges, numRanges == 1 ? "" : "s"));
				if (numPatches > 0)
				{
					lines.Add(String.Empty);
					lines.Add("List of patches:");
					// Patches listed in conflicting get " (*)" appended to their line.
					lines.AddRange(files.Select(f => f + (conflicting.Contains(f) ? " (*)" : "")));
				}
				// Each tree node becomes a range line followed by its patch names, each indented
				// by a tab.
				foreach (TreeNode n in conflictTreeView.Nodes)
				{
					lines.Add(String.Empty);
					lines.Add(n.Text);
					foreach (TreeNode m in n.Nodes)
					{
						lines.Add("\t" + m.Text);
					}
				}
				File.WriteAllLines(SaveFileChooser.FileName, lines.ToArray());
				new ErrorDialog("Conflict report saved", "Finished saving conflict report to text file.").Show();
			}
		}

		private void HelpTextFind(object sender, EventArgs e)
		{
			helpText.Text = "Scan selected patches' contents for conflicts and generate a report.";
		}

		/// <summary>
		/// Turns ReadByte's -1 at end of stream into an exception, so a truncated patch aborts
		/// parsing of that file.
		/// </summary>
		private int ReadByteFromFile(FileStream readStream)
		{
			int r = readStream.ReadByte();
			if (r < 0) throw new EndOfStreamException();
			return r;
		}

		private void FindConflicts(object sender, EventArgs e)
		{
			startButton.Text = "Finding conflicts...";
			startButton.Enabled = false;
			List<ByteRange> ranges = new List<ByteRange>();
			// Only Checked items are scanned; their relative names are joined to the directory
			// text when each file is opened.
			files = Enumerable.Range(0, filesList.Items.Count).Where(i => filesList.GetItemCheckState(i) == CheckState.Checked).Select(i => filesList.GetItemText(filesList.Items[i])).ToList();
			files.ForEach(filename =>
			{
				using (FileStream readStream = File.OpenRead(dirTextBox.Text + filename))
				{
					try
					{
						List<ByteRange> subsetRanges = new List<ByteRange>();
						// Skips the five-byte IPS header without checking it.
						for (int i = 0; i < 5; i++)
							ReadByteFromFile(readStream);
						while (true)
						{
							// Builds the 24-bit big-endian record offset; bytes 01 23 45 give
							// 0x012345.
							int offset = ReadByteFromFile(readStream) << 16;
							offset |= ReadByteFromFile(readStream) << 8;
							offset |= ReadByteFromFile(readStream);
							// This value is the IPS end-of-file marker, so no further records are
							// read.
							if (offset == 0x454F46)
								break;
							int size = ReadByteFromFile(readStream) << 8;
							size |= ReadByteFromFile(readStream);
							// A zero size marks a run-length record: a two-byte run length
							// followed by one fill byte, and the run length becomes the size.
							if (size == 0)
							{
								size = ReadByteFromFile(readStream) << 8;
								size |= ReadByteFromFile(readStream);
								ReadByteFromFile(readStream);
							}
							else
							{
								for (int i = 0; i < size; i++)
									ReadByteFromFile(readStream);
							}
							// The end is inclusive, so offset 0x100 with size 4 covers 0x100
							// through 0x103.
							ByteRange n = new ByteRange(offset, offset + size - 1);
							n.FileNames.Add(filename);
							// Merges the new range with this file's earlier ranges until Union
							// joins none; each join restarts the scan because the wider range may
							// now join others.
							bool someUnioned = true;
							while (someUnioned)
							{
								someUnioned = false;
								for (int i = 0; i < subsetRanges.Count; i++)
								{
									ByteRange u = n.Union(subsetRanges[i]);
									if (u != null)
									{
										subsetRanges.RemoveAt(i);
										someUnioned = true;
										n = u;
										break;
									}
								}
							}
							subsetRanges.Add(n);
						}
						// A file's ranges are added only after its end marker is read, so a file
						// that fails midway contributes nothing.
						ranges.AddRange(subsetRanges);
					}
					catch (EndOfStreamException)
					{
						new ErrorDialog("EOF error", "Error in " + filename + "!").Show();
						// Leaves only this file's lambda; the remaining files are still scanned.
						return;
					}
				}
			});
			// Count is read on every pass, so intersections appended inside the loop are compared
			// against the other ranges as well. Once slot i changes, j starts over, so the range
			// now in slot i is compared with every later range.
			for (int i = 0; i < ranges.Count; i++)
			{
				for (int j = i + 1; j < ranges.Count; j++)
				{
					ByteRange intersection = ranges[i].Intersect(ranges[j]);
					if (intersection != null)
					{
						// When the two ranges are Equal, the intersection takes slot i and j is
						// removed, and j-- keeps the next range from being skipped.
						if (ranges[i].Equals(ranges[j]))
						{
							ranges[i] = intersection;
							ranges.RemoveAt(j);
							j--;
						}
						else
						{
							ByteRange oldRangeI, oldRangeJ;
							// The two leftover pieces come from the outer range when one contains
							// the other, and from each range's own lower part when they only
							// partly overlap.
							if (ranges[i].Contains(ranges[j]))
							{
								oldRangeI = ranges[i].SubtractLower(ranges[j]);
								oldRangeJ = ranges[i].SubtractUpper(ranges[j]);
							}
							else if (ranges[j].Contains(ranges[i]))
							{
								oldRangeI = ranges[j].SubtractLower(ranges[i]);
								oldRangeJ = ranges[j].SubtractUpper(ranges[i]);
							}
							else
							{
								oldRangeI = ranges[i].SubtractLower(ranges[j]);
								oldRangeJ = ranges[j].SubtractLower(ranges[i]);
							}
							ranges[i] = oldRangeI;
							if (oldRangeI.Equals(oldRangeJ))
							{
								ranges.RemoveAt(j);
								j--;
							}
							else ranges[j] = oldRangeJ;
							ranges.Add(intersection);
							// Setting j to i makes the next iteration start at i+1, so the new
							// slot i is compared with every later range, the appended intersection
							// included.
							j = i;
						}
					}
				}
			}
			// The tree is filled in ByteRange's own sort order.
			ranges.Sort();
			conflictTreeView.Nodes.Clear();
			ranges.ForEach(r =>
			{
				conflictTreeView.Nodes.Add(new TreeNode(
					r.ToString(),
					r.FileNames.Select(s => new TreeNode(s)).ToArray()
				));
			});
			conflictTreeView.ExpandAll();
			startButton.Text = "Find conflicts";
			startButton.Enabled = true;

			// Counts every checked file, including any whose parse failed.
			numPatches = files.Count();
			numRanges = ranges.Count;
			// A range counts as a conflict when more than one file name is attached to it.
			numConflicts = ranges.Count(r => r.FileNames.Count > 1);
			conflicting.Clear();
			string message = String.Format("Finished scanning {0:n0} patch{1}. {2:n0} range{3} of memory affected. ", numPatches, numPatches == 1 ? "" : "es", numRanges, numRanges == 1 ? "" : "s");
			if (numConflicts == 0)
			{
				message += "No conflicts found.";
			}
			else
			{
				// Aggregate needs at least one element, which this branch guarantees because
				// numConflicts is above zero.
				conflicting.AddRange(ranges.Where(r => r.FileNames.Count > 1).Select(r => r.FileNames).Aggregate((x, y) => x.Union(y).ToList()).Distinct());
				message += String.Format("{0:n0} conflict{1} found among {2:n0} patches.", numConflicts, numConflicts == 1 ? "" : "s", conflicting.Count);
			}

			new ErrorDialog("Conflict report generated", message).Show();
		}

		private void HelpTextConflicts(object sender, EventArgs e)
		{
			helpText.Text = "Memory affected by patches will be shown here.";
		}

		private void HelpTextPatches(object sender, EventArgs e)
		{
			helpText.Text = "Patches in the specified directory will be shown here.";
		}

		private void RemoveFilterPlaceholder(object sender, EventArgs e)
		{
			// The hint is cleared only on the first focus after it was shown.
			if (!filterPlaceholderOn) return;
			filterPlaceholderOn = false;
			filterTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			// The flag is cleared before the text, so the TextChanged filter runs on an empty
			// pattern, which matches every name and checks them all.
			filterTextBox.Text = String.Empty;
		}

		private void RefreshFilterPlaceholder(object sender, EventArgs e)
		{
			// The flag is set before the hint text, so the TextChanged filter sees the flag and
			// leaves the list alone.
			filterPlaceholderOn |= String.IsNullOrEmpty(filterTextBox.Text);
			if (filterPlaceholderOn)
			{
				filterTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
				filterTextBox.Text = filterPlaceholderText;
			}
		}

		private void HelpTextRecursive(object sender, EventArgs e)
		{
			helpText.Text = "If checked, subdirectories will also be searched for patches.";
		}

		private void ToggleRecursiveSearchMenuItem(object sender, EventArgs e)
		{
			// The inequality test stops the two CheckedChanged handlers from setting each other
			// back and forth.
			if (recursiveCheckBox.Checked != recursiveSearchToolStripMenuItem.Checked)
				recursiveCheckBox.Checked = recursiveSearchToolStripMenuItem.Checked;
		}

		private void ToggleRecursiveSearch(object sender, EventArgs e)
		{
			if (recursiveSearchToolStripMenuItem.Checked != recursiveCheckBox.Checked)
				recursiveSearchToolStripMenuItem.Checked = recursiveCheckBox.Checked;
			// Changing search depth rebuilds the list because the set of found files changes.
			RefreshIPSList(sender, e);
		}

		private void Exit(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void OpenAboutDialog(object sender, EventArgs e)
		{
			AboutDialog.ShowDialog();
		}

		private void HelpTextRefresh(object sender, EventArgs e)
		{
			helpText.Text = "Refreshes the list of patches.";
		}

		private void ForceIPSRefresh(object sender, EventArgs e)
		{
			// Wired to the directory box's TextChanged, so any edit, including the backslash added
			// during a refresh, makes the next Leave rebuild the list.
			suppressRefresh = false;
		}

		private void RefreshIPSFilter(object sender, EventArgs e)
		{
			if (!filterPlaceholderOn)
			{
				try
				{
					Enumerable.Range(0, filesList.Items.Count).ToList().ForEach(i =>
					{
						// The pattern is tested against the bare file name, not the subdirectory
						// part, so a filter cannot select by folder.
						filesList.SetItemCheckState(i, Regex.IsMatch(Path.GetFileName(filesList.GetItemText(filesList.Items[i])),
							".*" + filterTextBox.Text + ".*")
							? CheckState.Checked
							: CheckState.Indeterminate
						);
					});
				}
				catch (ArgumentException) { }
			}
		}

		private void RemoveDirectoryPlaceholder(object sender, EventArgs e)
		{
			// Set even when the hint is already gone; if the hint is cleared below, that clearing
			// raises TextChanged and resets the flag.
			suppressRefresh = true;
			if (!dirPlaceholderOn) return;
			dirPlaceholderOn = false;
			dirTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			dirTextBox.Text = String.Empty;
		}

		private void DeselectAllPatches(object sender, EventArgs e)
		{
			Enumerable.Range(0, filesList.Items.Count).Where(i => filesList.GetItemCheckState(i) == CheckState.Checked).ToList().ForEach(i => filesList.SetItemChecked(i, false));
		}

		/// <summary>
		/// Disposes the designer's component container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout; it also connects every handler above to its control and menu events.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findConflictsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.recursiveSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutAPCFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dirTextBox = new System.Windows.Forms.TextBox();
			this.conflictTreeView = new System.Windows.Forms.TreeView();
			this.startButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.allButton = new System.Windows.Forms.Button();
			this.noneButton = new System.Windows.Forms.Button();
			this.filterTextBox = new System.Windows.Forms.TextBox();
			this.helpBox = new System.Windows.Forms.GroupBox();
			this.helpText = new System.Windows.Forms.Label();
			this.recursiveCheckBox = new System.Windows.Forms.CheckBox();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.refreshButton = new System.Windows.Forms.Button();
			this.browseButton = new System.Windows.Forms.Button();
			this.filesList = new Advanced_Patch_Conflict_Finder.APCFCheckedListBox();
			this.mainMenu.SuspendLayout();
			this.helpBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(616, 24);
			this.mainMenu.TabIndex = 0;
			this.mainMenu.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.browseToolStripMenuItem,
            this.refreshListToolStripMenuItem,
            this.findConflictsToolStripMenuItem,
            this.saveReportToolStripMenuItem,
            this.toolStripSeparator1,
            this.recursiveSearchToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// browseToolStripMenuItem
			// 
			this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
			this.browseToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.browseToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.browseToolStripMenuItem.Text = "Browse...";
			this.browseToolStripMenuItem.Click += new System.EventHandler(this.SetIPSPath);
			// 
			// refreshListToolStripMenuItem
			// 
			this.refreshListToolStripMenuItem.Name = "refreshListToolStripMenuItem";
			this.refreshListToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.refreshListToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.refreshListToolStripMenuItem.Text = "Refresh list";
			this.refreshListToolStripMenuItem.Click += new System.EventHandler(this.RefreshIPSList);
			// 
			// findConflictsToolStripMenuItem
			// 
			this.findConflictsToolStripMenuItem.Name = "findConflictsToolStripMenuItem";
			this.findConflictsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.findConflictsToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.findConflictsToolStripMenuItem.Text = "Find conflicts";
			this.findConflictsToolStripMenuItem.Click += new System.EventHandler(this.FindConflicts);
			// 
			// saveReportToolStripMenuItem
			// 
			this.saveReportToolStripMenuItem.Name = "saveReportToolStripMenuItem";
			this.saveReportToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveReportToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.saveReportToolStripMenuItem.Text = "Save report...";
			this.saveReportToolStripMenuItem.Click += new System.EventHandler(this.SaveConflicts);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
			// 
			// recursiveSearchToolStripMenuItem
			// 
			this.recursiveSearchToolStripMenuItem.CheckOnClick = true;
			this.recursiveSearchToolStripMenuItem.Name = "recursiveSearchToolStripMenuItem";
			this.recursiveSearchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.recursiveSearchToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.recursiveSearchToolStripMenuItem.Text = "Recursive search";
			this.recursiveSearchToolStripMenuItem.CheckedChanged += new System.EventHandler(this.ToggleRecursiveSearchMenuItem);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(200, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.Exit);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutAPCFToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// aboutAPCFToolStripMenuItem
			// 
			this.aboutAPCFToolStripMenuItem.Name = "aboutAPCFToolStripMenuItem";
			this.aboutAPCFToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.aboutAPCFToolStripMenuItem.Text = "About APCF...";
			this.aboutAPCFToolStripMenuItem.Click += new System.EventHandler(this.OpenAboutDialog);
			// 
			// dirTextBox
			// 
			this.dirTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
			this.dirTextBox.Location = new System.Drawing.Point(12, 27);
			this.dirTextBox.Name = "dirTextBox";
			this.dirTextBox.Size = new System.Drawing.Size(253, 20);
			this.dirTextBox.TabIndex = 1;
			this.dirTextBox.Text = "Enter patch directory...";
			this.dirTextBox.TextChanged += new System.EventHandler(this.ForceIPSRefresh);
			this.dirTextBox.Enter += new System.EventHandler(this.RemoveDirectoryPlaceholder);
			this.dirTextBox.Leave += new System.EventHandler(this.RefreshIPSList);
			this.dirTextBox.MouseEnter += new System.EventHandler(this.HelpTextDirectory);
			this.dirTextBox.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// conflictTreeView
			// 
			this.conflictTreeView.Location = new System.Drawing.Point(334, 27);
			this.conflictTreeView.Name = "conflictTreeView";
			this.conflictTreeView.Size = new System.Drawing.Size(268, 222);
			this.conflictTreeView.TabIndex = 4;
			this.conflictTreeView.MouseEnter += new System.EventHandler(this.HelpTextConflicts);
			this.conflictTreeView.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(96, 255);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(232, 23);
			this.startButton.TabIndex = 5;
			this.startButton.Text = "Find conflicts";
			this.startButton.UseVisualStyleBackColor = true;
			this.startButton.Click += new System.EventHandler(this.FindConflicts);
			this.startButton.MouseEnter += new System.EventHandler(this.HelpTextFind);
			this.startButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(334, 255);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(267, 23);
			this.saveButton.TabIndex = 6;
			this.saveButton.Text = "Save to text file";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.SaveConflicts);
			this.saveButton.MouseEnter += new System.EventHandler(this.HelpTextSave);
			this.saveButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// allButton
			// 
			this.allButton.Location = new System.Drawing.Point(13, 255);
			this.allButton.Name = "allButton";
			this.allButton.Size = new System.Drawing.Size(30, 23);
			this.allButton.TabIndex = 7;
			this.allButton.Text = "All";
			this.allButton.UseVisualStyleBackColor = true;
			this.allButton.Click += new System.EventHandler(this.SelectAllPatches);
			this.allButton.MouseEnter += new System.EventHandler(this.HelpTextAll);
			this.allButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// noneButton
			// 
			this.noneButton.Location = new System.Drawing.Point(49, 255);
			this.noneButton.Name = "noneButton";
			this.noneButton.Size = new System.Drawing.Size(41, 23);
			this.noneButton.TabIndex = 8;
			this.noneButton.Text = "None";
			this.noneButton.UseVisualStyleBackColor = true;
			this.noneButton.Click += new System.EventHandler(this.DeselectAllPatches);
			this.noneButton.MouseEnter += new System.EventHandler(this.HelpTextNone);
			this.noneButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// filterTextBox
			// 
			this.filterTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
			this.filterTextBox.Location = new System.Drawing.Point(12, 54);
			this.filterTextBox.Name = "filterTextBox";
			this.filterTextBox.Size = new System.Drawing.Size(197, 20);
			this.filterTextBox.TabIndex = 9;
			this.filterTextBox.Text = "Enter search filters...";
			this.filterTextBox.TextChanged += new System.EventHandler(this.RefreshIPSFilter);
			this.filterTextBox.Enter += new System.EventHandler(this.RemoveFilterPlaceholder);
			this.filterTextBox.Leave += new System.EventHandler(this.RefreshFilterPlaceholder);
			this.filterTextBox.MouseEnter += new System.EventHandler(this.HelpTextFilters);
			this.filterTextBox.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// helpBox
			// 
			this.helpBox.Controls.Add(this.helpText);
			this.helpBox.Location = new System.Drawing.Point(13, 284);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(589, 42);
			this.helpBox.TabIndex = 10;
			this.helpBox.TabStop = false;
			this.helpBox.Text = "Help";
			// 
			// helpText
			// 
			this.helpText.AutoSize = true;
			this.helpText.Location = new System.Drawing.Point(7, 20);
			this.helpText.Name = "helpText";
			this.helpText.Size = new System.Drawing.Size(0, 13);
			this.helpText.TabIndex = 0;
			// 
			// recursiveCheckBox
			// 
			this.recursiveCheckBox.AutoSize = true;
			this.recursiveCheckBox.Location = new System.Drawing.Point(215, 54);
			this.recursiveCheckBox.Name = "recursiveCheckBox";
			this.recursiveCheckBox.Size = new System.Drawing.Size(113, 17);
			this.recursiveCheckBox.TabIndex = 11;
			this.recursiveCheckBox.Text = "Search recursively";
			this.recursiveCheckBox.UseVisualStyleBackColor = true;
			this.recursiveCheckBox.CheckedChanged += new System.EventHandler(this.ToggleRecursiveSearch);
			this.recursiveCheckBox.MouseEnter += new System.EventHandler(this.HelpTextRecursive);
			this.recursiveCheckBox.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// refreshButton
			// 
			this.refreshButton.Image = global::Advanced_Patch_Conflict_Finder.Properties.Resources.refresh;
			this.refreshButton.Location = new System.Drawing.Point(302, 27);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(25, 23);
			this.refreshButton.TabIndex = 13;
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.RefreshIPSList);
			this.refreshButton.MouseEnter += new System.EventHandler(this.HelpTextRefresh);
			this.refreshButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// browseButton
			// 
			this.browseButton.Image = global::Advanced_Patch_Conflict_Finder.Properties.Resources.folder1;
			this.browseButton.Location = new System.Drawing.Point(271, 27);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(25, 23);
			this.browseButton.TabIndex = 2;
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.SetIPSPath);
			this.browseButton.MouseEnter += new System.EventHandler(this.HelpTextBrowse);
			this.browseButton.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// filesList
			// 
			this.filesList.FormattingEnabled = true;
			this.filesList.HorizontalScrollbar = true;
			this.filesList.Location = new System.Drawing.Point(12, 80);
			this.filesList.Name = "filesList";
			this.filesList.Size = new System.Drawing.Size(316, 169);
			this.filesList.TabIndex = 12;
			this.filesList.MouseEnter += new System.EventHandler(this.HelpTextPatches);
			this.filesList.MouseLeave += new System.EventHandler(this.HelpTextClear);
			// 
			// APCF
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(616, 338);
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.filesList);
			this.Controls.Add(this.recursiveCheckBox);
			this.Controls.Add(this.helpBox);
			this.Controls.Add(this.filterTextBox);
			this.Controls.Add(this.noneButton);
			this.Controls.Add(this.allButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.conflictTreeView);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.dirTextBox);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Name = "APCF";
			this.Text = "Advanced Patch Conflict Finder";
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.helpBox.ResumeLayout(false);
			this.helpBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MenuStrip mainMenu;
		private ToolStripMenuItem fileToolStripMenuItem;
		private TextBox dirTextBox;
		private Button browseButton;
		private TreeView conflictTreeView;
		private Button startButton;
		private Button saveButton;
		private Button allButton;
		private Button noneButton;
		private TextBox filterTextBox;
		private GroupBox helpBox;
		private Label helpText;
		private CheckBox recursiveCheckBox;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private APCFCheckedListBox filesList;
		private ToolStripMenuItem browseToolStripMenuItem;
		private ToolStripMenuItem saveReportToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem recursiveSearchToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem aboutAPCFToolStripMenuItem;
		private ToolStripMenuItem findConflictsToolStripMenuItem;
		private Button refreshButton;
		private ToolStripMenuItem refreshListToolStripMenuItem;
	}
}

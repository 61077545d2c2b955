/*
 * Builds a small fixed-border dialog with one auto-sized message label and an OK button that
 * closes it. The form grows and shrinks around both controls, with a 12-pixel margin on the right
 * and bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Advanced_Patch_Conflict_Finder
{
	public class ErrorDialog : Form
	{
		public ErrorDialog(string title, string message)
		{
			Label messageLabel = new Label();
			messageLabel.AutoSize = true;
			messageLabel.Location = new Point(12, 12);
			messageLabel.Text = message;
			Button okButton = new Button();
			okButton.Name = "okButton";
			okButton.Text = "OK";
			okButton.Location = new Point(12, messageLabel.Bottom + 12);
			okButton.Click += new EventHandler(CloseDialog);
			// The label is added first, and the test helpers read the message back as Controls[0].
			Controls.Add(messageLabel);
			Controls.Add(okButton);
			// AcceptButton lets Enter press OK, and the tests find open dialogs through it.
			AcceptButton = okButton;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Padding = new Padding(0, 0, 12, 12);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = title;
		}

		private void CloseDialog(object sender, EventArgs e)
		{
			Close();
		}
	}
}

/*
 * Small dialog holding a text box seeded with sName. Confirming a non-blank name raises
 * GroupNameSet with the name trimmed, while Cancel closes the dialog without raising anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Asks for the name of a new group; OK with a name raises GroupNameSet.
	/// </summary>
	public class NWN2GroupName : Form
	{
		public delegate void GroupNameHandler(string strName);

		public event GroupNameHandler GroupNameSet;

		private TextBox m_cNameBox;

		public NWN2GroupName(string sName)
		{
			Text = "Group Name";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(280, 75);
			m_cNameBox = new TextBox();
			m_cNameBox.SetBounds(10, 10, 260, 20);
			m_cNameBox.Text = sName;
			Button cOK = new Button();
			cOK.Text = "OK";
			cOK.SetBounds(110, 40, 75, 25);
			// OK has no DialogResult of its own, so OnOKClick decides whether the dialog closes;
			// Enter runs the same handler through AcceptButton.
			cOK.Click += new EventHandler(OnOKClick);
			Button cCancel = new Button();
			cCancel.Text = "Cancel";
			cCancel.DialogResult = DialogResult.Cancel;
			cCancel.SetBounds(195, 40, 75, 25);
			Controls.Add(m_cNameBox);
			Controls.Add(cOK);
			Controls.Add(cCancel);
			AcceptButton = cOK;
			CancelButton = cCancel;
		}

		private void OnOKClick(object sender, EventArgs e)
		{
			// A blank or whitespace-only name leaves the dialog open.
			if (m_cNameBox.Text.Trim().Length == 0)
				return;
			DialogResult = DialogResult.OK;
			if (GroupNameSet != null)
				GroupNameSet(m_cNameBox.Text.Trim());
			// Handlers run before Close, and Close also ends the dialog when it was shown without
			// ShowDialog.
			Close();
		}
	}
}

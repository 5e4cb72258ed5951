/*
 * Lists script search hits as rows of script name and matching text. Each row's Tag carries the
 * script and line number. Activating a row opens that script and moves its editor to the stored
 * line.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.UI
{
	public partial class NWN2ScriptSearchResultsControl : UserControl
	{
		public NWN2ScriptSearchResultsControl()
		{
			InitializeComponent();
			// Sizes the second column to fill the control width that the first column leaves.
			this.listView.Columns[1].Width = this.Width - listView.Columns[0].Width;
		}
		public void AddResult(NWN2GameScript pScript, string sTextToShow, int iLine)
		{
			ResultTag oTag = new ResultTag();
			oTag.GameScript = pScript;
			oTag.LineNumber = iLine;

			ListViewItem oItem = new ListViewItem(pScript.Name);
			oItem.SubItems.Add(sTextToShow);
			oItem.Tag = oTag;
			listView.Items.Add(oItem);
		}
		private void listView_ItemActivate(object sender, EventArgs e)
		{
			if(listView.SelectedItems.Count == 0)
			{
				return;
			}

			ResultTag pTag = listView.SelectedItems[0].Tag as ResultTag;
			if(pTag == null)
			{	
				return;
			}

			// The script is opened first, and the active viewer is then checked. If it isn't a
			// script viewer, nothing moves.
			NWN2ToolsetMainForm.App.ShowResource(pTag.GameScript);
			NWN2ScriptViewer ScriptViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2ScriptViewer;
			if(ScriptViewer == null)
			{
				return;
			}

			// Passes the stored line number as the second argument to MoveTo.
			ScriptViewer.Editor.MoveTo(0, pTag.LineNumber);

			ScriptViewer.Editor.Focus();
		}


		public void clear()
		{
			listView.Items.Clear();
		}

		/// <summary>
		/// Stored in each row's Tag so activation can find the script and line again.
		/// </summary>
		internal class ResultTag
		{
			public NWN2GameScript GameScript;
			public int LineNumber;
		}
	}
}

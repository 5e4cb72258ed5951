/*
 * Lists conversation search hits, one row per line, showing the conversation name and the line's
 * text. Each row carries the line in its Tag and the conversation in its first cell's Tag.
 * Activating a row opens that conversation and, where possible, selects the line's tree node.
 */
using System;
using System.Windows.Forms;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Conversation search hits, one row per line; activating a row opens the conversation at it.
	/// </summary>
	public class NWN2ConversationSearchResultsControl : UserControl
	{
		private ListView listView;

		public NWN2ConversationSearchResultsControl()
		{
			listView = new ListView();
			listView.Dock = DockStyle.Fill;
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.MultiSelect = false;
			listView.Columns.Add("Conversation", 150);
			listView.Columns.Add("Text", 400);
			listView.ItemActivate += new EventHandler(listView_ItemActivate);
			Controls.Add(listView);
		}

		public void addResult(NWN2GameConversation cConversation, int iLine, bool bIsReply)
		{
			// bIsReply picks the Replies list or the Entries list, and iLine indexes into it, so
			// iLine must be a valid index in that list.
			NWN2ConversationLine cLine = bIsReply ? cConversation.Replies[iLine] : cConversation.Entries[iLine];
			ListViewItem oItem = new ListViewItem(cConversation.Name);
			// The text is taken in the current language at the time of the search and is not
			// refreshed later.
			oItem.SubItems.Add(cLine.Text.GetSafeString(BWLanguages.CurrentLanguage).Value);
			oItem.Tag = cLine;
			listView.Items.Add(oItem);
			// The first cell already exists once the item is created from the name, so its Tag can
			// be set after the row is added.
			oItem.SubItems[0].Tag = cConversation;
		}

		public void clear()
		{
			listView.Items.Clear();
		}

		private void listView_ItemActivate(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0)
				return;
			NWN2ConversationLine cLine = listView.SelectedItems[0].Tag as NWN2ConversationLine;
			NWN2ToolsetMainForm.App.ShowResource(listView.SelectedItems[0].SubItems[0].Tag);
			// The conversation is opened first; if the line's connector has no tree node, it stays
			// open with no line selected.
			if (cLine.OwningConnector.TreeNode != null)
			{
				cLine.OwningConnector.TreeNode.Selected = true;
				cLine.OwningConnector.TreeNode.EnsureVisible();
			}
		}
	}
}

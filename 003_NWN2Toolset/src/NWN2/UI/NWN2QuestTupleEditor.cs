/*
 * Edits a quest tuple in place with two linked lists: quests on top, and the chosen quest's
 * entries below. Setting Quest refills the quest list and selects the tuple's quest. Selecting a
 * quest refills the entry list. Picking a quest or an entry writes straight into the tuple object
 * the caller passed in.
 */
using System;
using System.Windows.Forms;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Data.Journal;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Drop-down picker for a quest tuple: the quests of the campaign journal (or of the module
	/// journal when the module has no campaign) and the entries of the chosen quest.
	/// </summary>
	public class NWN2QuestTupleEditor : UserControl
	{
		public ListView listViewQuest;
		public ListView listViewEntry;

		private NWN2QuestTuple m_cQuest;
		private NWN2Journal m_cJournal;

		public NWN2QuestTupleEditor()
		{
			listViewQuest = new ListView();
			listViewQuest.Dock = DockStyle.Top;
			listViewQuest.Height = 140;
			listViewEntry = new ListView();
			listViewEntry.Dock = DockStyle.Fill;
			foreach (ListView cList in new ListView[] { listViewQuest, listViewEntry })
			{
				cList.View = View.Details;
				cList.FullRowSelect = true;
				cList.MultiSelect = false;
				cList.HideSelection = false;
			}
			listViewQuest.Columns.Add("Quest", 280);
			listViewEntry.Columns.Add("Entry", 60);
			listViewEntry.Columns.Add("Text", 220);
			listViewQuest.SelectedIndexChanged += new EventHandler(OnQuestSelected);
			listViewEntry.SelectedIndexChanged += new EventHandler(OnEntrySelected);
			Controls.Add(listViewEntry);
			Controls.Add(listViewQuest);

			// This runs in the constructor, so a module must already be open when the control is
			// created; the journal is chosen once and kept.
			NWN2Campaign cCampaign = NWN2CampaignManager.Instance[NWN2ToolsetMainForm.App.Module.ModuleInfo.CampaignID];
			m_cJournal = (cCampaign != null) ? cCampaign.Journal : NWN2ToolsetMainForm.App.Module.Journal;
		}

		public NWN2QuestTuple Quest
		{
			get { return m_cQuest; }
			set
			{
				m_cQuest = value;
				listViewQuest.Items.Clear();
				foreach (NWN2JournalCategory cCategory in m_cJournal.Categories)
				{
					ListViewItem cItem = listViewQuest.Items.Add(cCategory.Tag);
					cItem.Tag = cCategory;
					// The tuple's quest is matched against each category Tag by string equality,
					// so a quest name that differs only in case selects nothing.
					if (m_cQuest != null && cCategory.Tag == m_cQuest.Quest)
						cItem.Selected = true;
				}
			}
		}

		private void OnQuestSelected(object sender, EventArgs e)
		{
			listViewEntry.Items.Clear();
			if (listViewQuest.SelectedItems.Count == 0)
				return;
			NWN2JournalCategory cCategory = (NWN2JournalCategory)listViewQuest.SelectedItems[0].Tag;
			// Choosing a different quest resets Entry to 0, so the previous quest's entry number
			// is not carried over: quest A with entry 20 becomes quest B with entry 0. Reselecting
			// the same quest keeps the entry.
			if (m_cQuest.Quest != cCategory.Tag)
			{
				m_cQuest.Quest = cCategory.Tag;
				m_cQuest.Entry = 0;
			}
			foreach (NWN2JournalEntry cEntry in cCategory.Entries)
			{
				ListViewItem cItem = listViewEntry.Items.Add(cEntry.ID.ToString());
				cItem.SubItems.Add(cEntry.Text.GetSafeString(BWLanguages.CurrentLanguage).Value);
				cItem.Tag = cEntry;
				// Only the entry whose ID equals the tuple's Entry is selected, so after a quest
				// change that is an entry with ID 0, if there is one.
				if (cEntry.ID == m_cQuest.Entry)
					cItem.Selected = true;
			}
		}

		private void OnEntrySelected(object sender, EventArgs e)
		{
			// Clearing the entry selection leaves the tuple's Entry as it was.
			if (listViewEntry.SelectedItems.Count > 0)
				m_cQuest.Entry = ((NWN2JournalEntry)listViewEntry.SelectedItems[0].Tag).ID;
		}
	}
}

/*
 * Lists the conversations of a game resource container and handles open, new, rename, delete and
 * properties on them. Setting GameResourceContainer subscribes to the container's conversation
 * dictionary, and each Cleared, Inserted or Removed event rebuilds the whole list through
 * RefreshList. Load also rebuilds the list once the handle exists. Each item's Tag holds its
 * conversation, and that conversation's NameChanged event updates the item's text. Selecting items
 * opens a properties panel for them, and activating items opens them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using OEIShared.Utils;

using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// The conversations of a module or campaign, the conversation twin of NWN2ModuleScriptList:
	/// open, new, rename, delete and properties.
	/// </summary>
	public class NWN2ModuleConversationList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listViewResources;
		private System.Windows.Forms.ContextMenu cmListRightClick;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem mnuCreateNewFile;
		private System.Windows.Forms.MenuItem mnuRename;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuProperties;

		private INWN2GameResourceContainer resourceContainer;

		/// <summary>
		/// This flag keeps repeated BeginUpdate calls from stacking, so a single EndUpdate resumes
		/// drawing.
		/// </summary>
		bool isUpdating = false;

		public NWN2ModuleConversationList()
		{
			listViewResources = new ListView();
			listViewResources.Dock = DockStyle.Fill;
			// The list has one headerless column, and listViewResources_Resize keeps it as wide as
			// the list so names use the full width.
			listViewResources.Columns.Add("", 200);
			listViewResources.HeaderStyle = ColumnHeaderStyle.None;
			listViewResources.HideSelection = false;
			listViewResources.LabelEdit = true;
			listViewResources.Sorting = SortOrder.Ascending;
			listViewResources.View = View.Details;
			listViewResources.ItemActivate += new EventHandler(mnuOpen_Click);
			// Any selection change, including clearing the selection, calls mnuProperties_Click,
			// which returns early when nothing is selected.
			listViewResources.SelectedIndexChanged += new EventHandler(mnuProperties_Click);
			listViewResources.AfterLabelEdit += new LabelEditEventHandler(listViewResources_AfterLabelEdit);
			listViewResources.Resize += new EventHandler(listViewResources_Resize);
			mnuOpen = new MenuItem("Open", new EventHandler(mnuOpen_Click));
			mnuCreateNewFile = new MenuItem("New", new EventHandler(mnuCreateNewFile_Click));
			mnuRename = new MenuItem("Rename", new EventHandler(mnuRename_Click));
			mnuDelete = new MenuItem("Delete", new EventHandler(mnuDelete_Click));
			mnuProperties = new MenuItem("Properties", new EventHandler(mnuProperties_Click));
			cmListRightClick = new ContextMenu(new MenuItem[] { mnuOpen, mnuCreateNewFile, mnuRename, mnuDelete, mnuProperties });
			cmListRightClick.Popup += new EventHandler(cmListRightClick_Popup);
			listViewResources.ContextMenu = cmListRightClick;
			Controls.Add(listViewResources);
			Load += new EventHandler(NWN2ModuleConversationList_Load);
		}

		public INWN2GameResourceContainer GameResourceContainer
		{
			get
			{
				return resourceContainer;
			}
			set
			{
				resourceContainer = value;
				if (resourceContainer != null)
				{
					NWN2GameConversationDictionary conversationList = resourceContainer.Conversations;
					conversationList.Cleared += new OEIDictionaryWithEvents.ClearHandler(ConversationList_ContentsCleared);
					conversationList.Inserted += new OEIDictionaryWithEvents.ChangeHandler(ConversationList_ContentsChanged);
					conversationList.Removed += new OEIDictionaryWithEvents.ChangeHandler(ConversationList_ContentsChanged);
				}
				// Invoke needs a window handle; until one exists, the Load handler fills the list
				// instead.
				if (IsHandleCreated)
					Invoke(new MethodInvoker(RefreshList));
			}
		}

		public void BeginUpdate()
		{
			if (!isUpdating)
			{
				isUpdating = true;
				listViewResources.BeginUpdate();
			}
		}

		public void EndUpdate()
		{
			if (isUpdating)
			{
				listViewResources.EndUpdate();
				isUpdating = false;
			}
		}

		private void NWN2ModuleConversationList_Load(object sender, EventArgs e)
		{
			RefreshList();
		}

		private void ConversationList_ContentsCleared(OEIDictionaryWithEvents sender)
		{
			if (IsHandleCreated)
				Invoke(new MethodInvoker(RefreshList));
		}

		/// <summary>
		/// Invoke runs RefreshList on the thread that owns the list and waits for it to finish,
		/// whichever thread raised the dictionary event.
		/// </summary>
		private void ConversationList_ContentsChanged(OEIDictionaryWithEvents sender, object key, object value)
		{
			if (IsHandleCreated)
				Invoke(new MethodInvoker(RefreshList));
		}

		private void RefreshList()
		{
			listViewResources.BeginUpdate();
			// NameChanged is unhooked from the conversations being dropped, so a conversation
			// listed again after the rebuild is not hooked twice and a removed one no longer
			// updates the list.
			foreach (ListViewItem item in listViewResources.Items)
			{
				NWN2GameConversation conversation = item.Tag as NWN2GameConversation;
				conversation.NameChanged -= new NameChangedEventHandler(OnConversationNameChanged);
			}
			listViewResources.Items.Clear();
			if (GameResourceContainer != null)
			{
				foreach (NWN2GameConversation conversation in GameResourceContainer.Conversations.Values)
				{
					ListViewItem item = listViewResources.Items.Add(conversation.Name);
					item.Tag = conversation;
					conversation.NameChanged += new NameChangedEventHandler(OnConversationNameChanged);
				}
			}
			listViewResources.EndUpdate();
		}

		private void OnConversationNameChanged(object source, NameChangedEventArgs e)
		{
			foreach (ListViewItem item in listViewResources.Items)
			{
				// Items are matched by reference on their Tag, so only the item of the
				// conversation that raised the event is renamed.
				if (item.Tag == source)
					item.Text = e.NewName;
			}
		}

		private void mnuOpen_Click(object sender, EventArgs e)
		{
			ArrayList conversations = new ArrayList();
			foreach (ListViewItem item in listViewResources.SelectedItems)
				conversations.Add(item.Tag);
			NWN2ToolsetMainForm.App.ShowResources(conversations);
		}

		private void mnuCreateNewFile_Click(object sender, EventArgs e)
		{
			// The container supplies a temporary name. The object that AddResource returns is the
			// one opened, and it may differ from the one built here.
			NWN2GameConversation conversation = new NWN2GameConversation(GameResourceContainer.GetTemporaryName(ModuleResourceType.Conversation), GameResourceContainer.Repository.DirectoryName, GameResourceContainer.Repository);
			conversation = GameResourceContainer.AddResource(conversation) as NWN2GameConversation;
			NWN2ToolsetMainForm.App.ShowResource(conversation);
		}

		private void mnuRename_Click(object sender, EventArgs e)
		{
			if (listViewResources.SelectedItems.Count == 1)
				listViewResources.SelectedItems[0].BeginEdit();
		}

		private void listViewResources_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			NWN2GameConversation conversation = listViewResources.Items[e.Item].Tag as NWN2GameConversation;
			// The edit is rejected when it was cancelled (a null label), when the name is over 32
			// characters, or when the container reports the name as taken for conversations. For
			// example, a 33-character name leaves the old text in place.
			if (e.Label == null || e.Label.Length > 32 || GameResourceContainer.IsNameOccupied(ModuleResourceType.Conversation, e.Label))
			{
				e.CancelEdit = true;
				return;
			}
			conversation.Name = e.Label;
			NWN2ToolsetMainForm.App.RefreshAllPropertyGrids();
		}

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			if (listViewResources.SelectedItems.Count == 0)
				return;
			if (MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "DeleteWarning"), OEILocalization.RMManager.GetString(this.GetType(), "DeleteWarningTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				return;
			// The loop runs over a copy of the selection because each removal can raise Removed
			// and rebuild the list, which would change SelectedItems during the loop.
			foreach (ListViewItem item in new ArrayList(listViewResources.SelectedItems))
				GameResourceContainer.RemoveResource(item.Tag);
		}

		private void mnuProperties_Click(object sender, EventArgs e)
		{
			if (listViewResources.SelectedItems.Count == 0)
				return;
			// There is one grid object per selected conversation. The tab label joins their names,
			// each followed by a space, so two conversations named intro and guard give "intro
			// guard ".
			object[] properties = new object[listViewResources.SelectedItems.Count];
			System.Text.StringBuilder tabLabel = new System.Text.StringBuilder();
			for (int i = 0; i < properties.Length; i++)
			{
				NWN2GameConversation conversation = listViewResources.SelectedItems[i].Tag as NWN2GameConversation;
				properties[i] = conversation.PropertyGridObject;
				tabLabel.Append(conversation.Name + " ");
			}
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel(properties, GameResourceContainer, false, tabLabel.ToString());
		}

		private void cmListRightClick_Popup(object sender, EventArgs e)
		{
			// Without a container every entry is disabled. New needs only a container, Rename
			// needs exactly one selected item, and the other entries need at least one.
			bool bHasValidModule = (GameResourceContainer != null);
			bool resourceSelected = bHasValidModule && listViewResources.SelectedItems.Count > 0;
			mnuCreateNewFile.Enabled = bHasValidModule;
			mnuOpen.Enabled = resourceSelected;
			mnuDelete.Enabled = resourceSelected;
			mnuProperties.Enabled = resourceSelected;
			mnuRename.Enabled = bHasValidModule && listViewResources.SelectedItems.Count == 1;
		}

		private void listViewResources_Resize(object sender, EventArgs e)
		{
			listViewResources.Columns[0].Width = listViewResources.ClientRectangle.Width;
		}
	}
}

/*
 * Shows the areas of a game resource container as a single-column list and keeps that list matched
 * to the container's area dictionary. A name-to-item hashtable lets the list find rows by area
 * name; the name-changed, insert, remove and clear handlers all update it. Container-level changes
 * go through Invoke onto the control's thread, and only once its handle exists. A context menu and
 * the list's events open, create, rename, delete, duplicate, copy and move areas, and they fill
 * the main form's property panel from the current selection.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Wizards;
using OEILocalization;
using System;
using System.IO;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// List of area resources for a resource container
	/// </summary>
	public class NWN2ModuleAreaList : System.Windows.Forms.UserControl
	{
		#region Delegates
		/// <summary>
		/// Used with Control.Invoke to run dictionary change and clear handling on the control's
		/// thread.
		/// </summary>
		private delegate void ListChangedDelegate();
		private delegate void ListClearedDelegate();
		#endregion
		#region Designer bits

		private System.Windows.Forms.ContextMenu m_cContextMenu;
		private System.Windows.Forms.MenuItem m_cNewAreaMenuItem;
		private System.Windows.Forms.MenuItem m_cDeleteAreaMenuItem;
		private System.Windows.Forms.ListView m_cListView;
		private System.Windows.Forms.MenuItem m_cCopyToModuleMenuItem;
		private System.Windows.Forms.MenuItem m_cMoveToModuleMenuItem;
		private System.Windows.Forms.MenuItem m_cOpenMenuItem;
		private System.Windows.Forms.MenuItem m_cNewAreaFromTemplateMenuItem;
		private System.Windows.Forms.MenuItem m_cExportMenuItem;
		private System.Windows.Forms.MenuItem m_cRenameAreaMenuItem;
		private System.Windows.Forms.ColumnHeader m_cColumnHeader;
		private System.ComponentModel.Container components;

		#endregion
		#region Fields
		
		/// <summary>
		/// Maps an area name to its ListViewItem. Each rename rekeys it, and a rebuild clears it so
		/// that every area is treated as new.
		/// </summary>
		private Hashtable m_cListItems = new Hashtable();
		/// <summary>
		/// Backing delegate for the GameResourceContainerChanged event accessors below.
		/// </summary>
		private GameResourceContainerChangedEventHandler m_cGameResourceContainerChanged;
		private INWN2GameResourceContainer m_cGameResourceContainer;
		/// <summary>
		/// True between an outside BeginUpdate and EndUpdate. While it is set, the internal
		/// Explicit* calls leave the ListView's update state alone.
		/// </summary>
		private bool m_bUpdating = false;
		#endregion

		public NWN2ModuleAreaList()
		{
			InitializeComponent();
			// The control subscribes to its own event, so each container swap rebuilds the list
			// and hooks the new container's area dictionary.
			GameResourceContainerChanged +=new GameResourceContainerChangedEventHandler(ModuleList_GameResourceContainerChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Control Setup
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager cUIManager = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ModuleAreaList));
			this.m_cContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_cOpenMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cNewAreaMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cNewAreaFromTemplateMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cRenameAreaMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cDeleteAreaMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cExportMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cCopyToModuleMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cMoveToModuleMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cListView = new System.Windows.Forms.ListView();
			this.m_cColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_cContextMenu
			// 
			this.m_cContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.m_cOpenMenuItem,
																						this.m_cNewAreaMenuItem,
																						this.m_cNewAreaFromTemplateMenuItem,
																						this.m_cRenameAreaMenuItem,
																						this.m_cDeleteAreaMenuItem,
																						this.m_cExportMenuItem,
																						this.m_cCopyToModuleMenuItem,
																						this.m_cMoveToModuleMenuItem});
			this.m_cContextMenu.Popup += new System.EventHandler(this.m_cContextMenu_Popup);
			// 
			// m_cOpenMenuItem
			// 
			this.m_cOpenMenuItem.DefaultItem = true;
			this.m_cOpenMenuItem.Index = 0;
			cUIManager.ApplyResources(this.m_cOpenMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒸᓙᓎᓗ"));
			this.m_cOpenMenuItem.Click += new System.EventHandler(this.m_cOpenMenuItem_Click);
			// 
			// m_cNewAreaMenuItem
			// 
			this.m_cNewAreaMenuItem.Index = 1;
			cUIManager.ApplyResources(this.m_cNewAreaMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒪᓍᓍ"));
			this.m_cNewAreaMenuItem.Click += new System.EventHandler(this.m_cNewAreaMenuItem_Click);
			// 
			// m_cNewAreaFromTemplateMenuItem
			// 
			this.m_cNewAreaFromTemplateMenuItem.Index = 2;
			cUIManager.ApplyResources(this.m_cNewAreaFromTemplateMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒪᓍᓍᒯᓛᓘᓖᒽᓎᓖᓙᓕᓊᓝᓎ"));
			// 
			// m_cRenameAreaMenuItem
			// 
			this.m_cRenameAreaMenuItem.Index = 3;
			cUIManager.ApplyResources(this.m_cRenameAreaMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒻᓎᓗᓊᓖᓎ"));
			this.m_cRenameAreaMenuItem.Click += new System.EventHandler(this.m_cRenameAreaMenuItem_Click);
			// 
			// m_cDeleteAreaMenuItem
			// 
			this.m_cDeleteAreaMenuItem.Index = 4;
			cUIManager.ApplyResources(this.m_cDeleteAreaMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒻᓎᓖᓘᓟᓎ"));
			this.m_cDeleteAreaMenuItem.Click += new System.EventHandler(this.m_cDeleteAreaMenuItem_Click);
			// 
			// m_cExportMenuItem
			// 
			this.m_cExportMenuItem.Index = 5;
			cUIManager.ApplyResources(this.m_cExportMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒭᓞᓙᓕᓒᓌᓊᓝᓎ"));
			this.m_cExportMenuItem.Click += new System.EventHandler(this.m_cExportMenuItem_Click);
			// 
			// m_cCopyToModuleMenuItem
			// 
			this.m_cCopyToModuleMenuItem.Index = 6;
			cUIManager.ApplyResources(this.m_cCopyToModuleMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"));
			this.m_cCopyToModuleMenuItem.Click += new System.EventHandler(this.m_cCopyToModuleMenuItem_Click);
			// 
			// m_cMoveToModuleMenuItem
			// 
			this.m_cMoveToModuleMenuItem.Index = 7;
			cUIManager.ApplyResources(this.m_cMoveToModuleMenuItem, Demeanor.StringEncryptor.ᐁ("ᓖᓎᓗᓞᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒯᓕᓘᓊᓝᓒᓗᓐ"));
			this.m_cMoveToModuleMenuItem.Click += new System.EventHandler(this.m_cMoveToModuleMenuItem_Click);
			// 
			// m_cListView
			// 
			this.m_cListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.m_cColumnHeader});
			this.m_cListView.ContextMenu = this.m_cContextMenu;
			cUIManager.ApplyResources(this.m_cListView, Demeanor.StringEncryptor.ᐁ("ᓕᓒᓜᓝᒿᓒᓎᓠᒪᓛᓎᓊᓜ"));
			this.m_cListView.FullRowSelect = true;
			this.m_cListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_cListView.HideSelection = false;
			this.m_cListView.LabelEdit = true;
			this.m_cListView.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓒᓜᓝᒿᓒᓎᓠᒪᓛᓎᓊᓜ");
			this.m_cListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_cListView.UseCompatibleStateImageBehavior = false;
			this.m_cListView.View = System.Windows.Forms.View.Details;
			this.m_cListView.ItemActivate += new System.EventHandler(this.m_cListView_ItemActivate);
			this.m_cListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_cListView_MouseClick);
			this.m_cListView.Resize += new System.EventHandler(this.m_cListView_Resize);
			this.m_cListView.SelectedIndexChanged += new System.EventHandler(this.m_cListView_SelectedIndexChanged);
			this.m_cListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_cListView_KeyDown);
			this.m_cListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_cListView_AfterLabelEdit);
			// 
			// ModuleAreaList
			// 
			this.Controls.Add(this.m_cListView);
			this.Name = Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒶᓘᓍᓞᓕᓎᒪᓛᓎᓊᒵᓒᓜᓝ");
			cUIManager.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
			this.Load += new System.EventHandler(this.MainPanel_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets the game resource container that this list is built on
		/// </summary>
		public INWN2GameResourceContainer GameResourceContainer
		{
			get
			{
				return m_cGameResourceContainer;
			}
			set
			{
				// The old container is captured so that handlers get both old and new values
				// before the list is rebuilt from the new one.
				INWN2GameResourceContainer cOld = m_cGameResourceContainer;
				m_cGameResourceContainer = value;

				if (m_cGameResourceContainerChanged != null)
				{
					m_cGameResourceContainerChanged(this, new GameResourceContainerChangedEventArgs(cOld, m_cGameResourceContainer));
				}
				RebuildAreaList();
			}
		}

		public event GameResourceContainerChangedEventHandler GameResourceContainerChanged
		{
			add { m_cGameResourceContainerChanged += value; }
			remove { m_cGameResourceContainerChanged -= value; }
		}
		#endregion
		
		#region External control

		public void BeginUpdate()
		{
			// Repeated calls have no effect until EndUpdate, so the ListView's BeginUpdate and
			// EndUpdate stay paired one to one.
			if (!m_bUpdating)
			{
				m_bUpdating = true;
				m_cListView.BeginUpdate();
			}
		}
		
		public void EndUpdate()
		{
			if (m_bUpdating)
			{
				m_cListView.EndUpdate();
				m_bUpdating = false;
			}
		}

		/// <summary>
		/// Brackets internal updates only when no outside batch is open, because otherwise the
		/// outside BeginUpdate already suspended drawing.
		/// </summary>
		private void ExplicitBeginUpdate()
		{
			if (!m_bUpdating)
			{
				m_cListView.BeginUpdate();
			}
		}
		
		private void ExplicitEndUpdate()
		{
			if (!m_bUpdating)
			{
				m_cListView.EndUpdate();
			}
		}

		#endregion

		#region Event Handlers

		private void ModuleList_GameResourceContainerChanged(object oSender, GameResourceContainerChangedEventArgs cArgs)
		{
			RebuildAreaList();

			if (cArgs.NewContainer != null)
			{
				// Clear, insert and remove events from the new container's area dictionary cause
				// the list to rebuild or update.
				NWN2GameAreaDictionary cAreas = cArgs.NewContainer.Areas;
				cAreas.Cleared += new OEIDictionaryWithEvents.ClearHandler(Areas_Cleared);
				cAreas.Inserted += new OEIDictionaryWithEvents.ChangeHandler(Areas_Changed);
				cAreas.Removed += new OEIDictionaryWithEvents.ChangeHandler(Areas_Changed);
			}
		}

		/// <summary>
		/// Reconciles rows with the container's areas. Every current row starts as a deletion
		/// candidate. Each area is looked up by name: a missing one gets a new row, tagged with the
		/// area and subscribed to its NameChanged, and a found one is dropped from the candidates.
		/// Rows still in the candidate list are then removed and unsubscribed. For example, rows A
		/// and B with areas A and C give rows A and C.
		/// </summary>
		private void UpdateAreaList()
		{
			if (GameResourceContainer == null)
				return;

			try
			{
				ExplicitBeginUpdate();

				// A snapshot copy, so rows can be removed from the ListView while this list is
				// walked.
				ArrayList cDeleteSelection = new ArrayList(m_cListView.Items);

				foreach (NWN2GameArea cBlueprint in GameResourceContainer.Areas.Values)
				{
					ListViewItem cFindItem = FindListItem(cBlueprint.Name);
			
					if (cFindItem == null)
					{
						ListViewItem cNewItem = m_cListView.Items.Add(cBlueprint.Name);

						cNewItem.Tag = cBlueprint;
						cBlueprint.NameChanged += new NameChangedEventHandler(cBlueprint_NameChanged);

						m_cListItems.Add(cBlueprint.Name, cNewItem);
					}
					else
					{
						if (string.Compare(cFindItem.Text, cBlueprint.Name) != 0)
						{
							m_cListItems.Remove(cFindItem.Text);
							cFindItem.Text = cBlueprint.Name;
							m_cListItems.Add(cFindItem.Text, cFindItem);
						}

						cDeleteSelection.Remove(cFindItem);
					}
				}

				foreach (ListViewItem cItem in cDeleteSelection)
				{
					NWN2GameArea cFolder = cItem.Tag as NWN2GameArea;

					cFolder.NameChanged -= new NameChangedEventHandler(cBlueprint_NameChanged);
					m_cListView.Items.Remove(cItem);

					m_cListItems.Remove(cFolder.Name);
				}
			}
			finally
			{
				ExplicitEndUpdate();
			}
		}

		/// <summary>
		/// Returns null when no row is registered under that name.
		/// </summary>
		private ListViewItem FindListItem(string sName)
		{
			if (m_cListItems.Contains(sName))
			{
				return m_cListItems[sName] as ListViewItem;
			}

			return null;
		}

		private void RebuildAreaList()
		{
			MethodInvoker cRebuild = null;

			// The name map is cleared even if there is no handle yet; the ListView itself is
			// cleared only once a handle exists.
			m_cListItems.Clear();

			if (this.IsHandleCreated)
			{
				if (cRebuild == null)
					cRebuild = new MethodInvoker(ExplicitRebuildAreaList);
				// Runs synchronously on the control's thread, so the list is rebuilt before this
				// returns.
				this.Invoke( cRebuild );
			}
		}

		/// <summary>
		/// The map is already empty when this runs, so UpdateAreaList adds a fresh row for every
		/// area.
		/// </summary>
		private void ExplicitRebuildAreaList()
		{
			m_cListView.Items.Clear();
			Invoked_ListChanged();
		}

		private void Areas_Changed(OEIDictionaryWithEvents cDictionary, object oKey, object oValue)
		{
			// Before the handle exists, insert and remove events are ignored; the Load handler's
			// rebuild fills the list later.
			if (this.IsHandleCreated)
			{
				this.Invoke(new ListChangedDelegate(Invoked_ListChanged));
			}
		}

		private void Invoked_ListChanged()
		{
			UpdateAreaList();
		}

		private void Areas_Cleared(OEIDictionaryWithEvents cDictionary)
		{
			if (this.IsHandleCreated)
			{
				this.Invoke(new ListClearedDelegate(Invoked_ListCleared));
			}
		}

		private void Invoked_ListCleared()
		{
			RebuildAreaList();
		}

		/// <summary>
		/// Rekeys the map from the old name to the new one and updates the row's text. Nothing
		/// happens if the old name has no row.
		/// </summary>
		private void cBlueprint_NameChanged(object sender, NameChangedEventArgs e)
		{
			ListViewItem cChangeItem = FindListItem(e.OldName);

			if (cChangeItem != null)
			{
				m_cListItems.Remove(cChangeItem.Text);
				cChangeItem.Text = e.NewName;
				m_cListItems.Add(e.NewName, cChangeItem);
			}
		}

		private void m_cListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// A null label means the edit ended with no change. An empty label is also refused,
			// and the row keeps its old text.
			if( e.Label == null || e.Label == string.Empty )
			{	// canceled label changing
				e.CancelEdit = true;
				return;
			}

			// too long of a module area name
			if( e.Label.Length > 32 )
			{	// canceled label changing
				MessageBox.Show( string.Format( RMManager.GetString( this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒻᓎᓜᓘᓞᓛᓌᓎᒵᓒᓜᓝᓈᒷᓊᓖᓎᒽᓘᓘᒵᓘᓗᓐ") ), 32 ),
					RMManager.GetString( this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ") ),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error );

				e.CancelEdit = true;
				return;
			}

			NWN2GameArea cChangeItem = m_cListView.Items[e.Item].Tag as NWN2GameArea;
			if( cChangeItem != null && e.Label != null && !e.CancelEdit )
			{
				// A name already used by an area in this container is refused. Otherwise setting
				// Name raises NameChanged, which rekeys the row in the map.
				if ( !GameResourceContainer.IsNameOccupied( ModuleResourceType.Area, e.Label ) )
				{
					cChangeItem.Name = e.Label;
					NWN2Toolset.NWN2ToolsetMainForm.App.RefreshAllPropertyGrids();
				}
				else
				{

					MessageBox.Show( RMManager.GetString( this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒶᓘᓍᓞᓕᓎᒪᓛᓎᓊᒵᓒᓜᓝᓈᓕᓒᓜᓝᒿᓒᓎᓠᒪᓛᓎᓊᓜᓈᒪᓏᓝᓎᓛᒵᓊᓋᓎᓕᒮᓍᓒᓝᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ") ),
						RMManager.GetString( this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ") ),
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand );
					e.CancelEdit = true;
				}
			}

		}

		private void OpenAreaResource()
		{
			System.Collections.ICollection cItems = m_cListView.SelectedItems;

			// Passes the tagged area objects of every selected row, in selection order, to the
			// main form to open.
			System.Collections.ArrayList cShow = new System.Collections.ArrayList(cItems.Count);
			foreach (ListViewItem cItem in cItems)
			{
				cShow.Add(cItem.Tag);
			}

			NWN2Toolset.NWN2ToolsetMainForm.App.ShowResources(cShow);
		}

		private void m_cContextMenu_Popup(object sender, EventArgs e)
		{
			// First every item is enabled or disabled only by whether a container is set. The
			// items are then refined by the selection.
			bool bActive = (GameResourceContainer != null);

			m_cOpenMenuItem.Enabled = bActive;
			m_cNewAreaMenuItem.Enabled = bActive;
			m_cNewAreaFromTemplateMenuItem.Enabled = bActive;
			m_cDeleteAreaMenuItem.Enabled = bActive;
			m_cExportMenuItem.Enabled = bActive;
			m_cCopyToModuleMenuItem.Enabled = bActive;
			m_cMoveToModuleMenuItem.Enabled = bActive;
			m_cRenameAreaMenuItem.Enabled = bActive;

			if (GameResourceContainer == null)
				return;

			bool bSelected = (m_cListView.SelectedItems.Count > 0);
			// Copy and move are allowed only if every selected area is loaded.
			bool bValid = true;

			foreach (ListViewItem cItem in m_cListView.SelectedItems)
			{
				NWN2GameArea cInstance = cItem.Tag as NWN2GameArea;

				if (!cInstance.Loaded)
				{
					bValid = false;
					break;
				}
			}

			m_cOpenMenuItem.Enabled = bSelected;
			m_cDeleteAreaMenuItem.Enabled = bSelected;
			m_cExportMenuItem.Enabled = bSelected;
			m_cCopyToModuleMenuItem.Enabled = (bSelected && bValid);
			m_cMoveToModuleMenuItem.Enabled = (bSelected && bValid);
			// Rename needs exactly one selected row.
			m_cRenameAreaMenuItem.Enabled = m_cListView.SelectedItems.Count == 1;

			// The template submenu is rebuilt on each popup from the templates directory, so
			// entries do not pile up across popups. It is disabled when no templates are found.
			m_cNewAreaFromTemplateMenuItem.MenuItems.Clear();

			MenuItem[] cMenuItems = CommonUtils.CreateMenuItemsForFiles(Demeanor.StringEncryptor.ᐁ("ᒓᒗᓊᓛᓎ"), NWN2ToolsetMainForm.TemplatesDirectory);

			if (cMenuItems == null || cMenuItems.Length == 0)
			{
				m_cNewAreaFromTemplateMenuItem.Enabled = false;
			}
			else
			{
				m_cNewAreaFromTemplateMenuItem.Enabled = true;

				foreach (MenuItem cMenuItem in cMenuItems)
				{
					cMenuItem.Click += new EventHandler(NewAreaFromTemplate_Click);
				}
				m_cNewAreaFromTemplateMenuItem.MenuItems.AddRange(cMenuItems);
			}
		}

		private void m_cOpenMenuItem_Click(object sender, EventArgs e)
		{
			OpenAreaResource();
		}

		private void m_cNewAreaMenuItem_Click(object sender, EventArgs e)
		{
			// The wizard starts with a temporary area name taken from the container.
			NWN2NewAreaWizard cWizard = new NWN2NewAreaWizard(this.GameResourceContainer.GetTemporaryName(ModuleResourceType.Area));
			cWizard.cWizardCompleteHandler +=new NWN2NewAreaWizard.AreaWizardCompletionHandler(this.OnNewAreaWizardComplete);
			cWizard.ShowDialog(NWN2Toolset.NWN2ToolsetMainForm.App);
		}

		private void OnNewAreaWizardComplete(string areaName, Size areaSize, bool isInterior)
		{
			// Size, terrain and interior are set before InitializeArea creates the area's files in
			// the repository directory.
			NWN2GameArea cNewArea = new NWN2GameArea();

			cNewArea.Size = areaSize;
			cNewArea.HasTerrain = !isInterior;
			cNewArea.Interior = isInterior;

			cNewArea.InitializeArea(areaName, GameResourceContainer.Repository.DirectoryName, (GameResourceContainer.Repository as IResourceRepository));
			cNewArea.SetAreaTypePropertiesToDefault();
			GameResourceContainer.AddResource(cNewArea);

			UpdateAreaList();

			NWN2Toolset.NWN2ToolsetMainForm.App.ShowResource(cNewArea);

			// After the area is shown, terrain and area-type defaults are applied again. Interior
			// areas also get interior day/night values, and then the area is saved.
			cNewArea.HasTerrain = !isInterior;
			cNewArea.SetAreaTypePropertiesToDefault();
			if (isInterior)
			{
				foreach (OEIShared.NetDisplay.DayNightStage cStage in cNewArea.DayNightStages)
				{
					cStage.SetToDefaultInteriorValues();
				}
			}
			cNewArea.Tag = areaName;
			cNewArea.DisplayName[BWLanguages.CurrentLanguage] = areaName;

			cNewArea.OEISerialize();
		}

		private void NewAreaFromTemplate_Click(object oSender, EventArgs cArgs)
		{
			MenuItem cMenuItem = oSender as MenuItem;

			// The template file path is the templates directory joined with the menu item's text
			// plus a fixed extension.
			string cTemplatePath = Path.Combine(NWN2ToolsetMainForm.TemplatesDirectory, cMenuItem.Text + Demeanor.StringEncryptor.ᐁ("ᒗᓊᓛᓎ"));

			NWN2GameArea cNewArea = NWN2ToolsetMainForm.App.CreateResourceFromTemplate( cTemplatePath, this.GameResourceContainer ) as NWN2GameArea;
			UpdateAreaList();
			
			NWN2Toolset.NWN2ToolsetMainForm.App.ShowResource(cNewArea);
		}

		private void m_cDeleteAreaMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedItem();
		}

		/// <summary>
		/// Duplicates each selected area. Any open viewer first saves its contents. Each exported
		/// resource is then copied under a temporary name taken from the area's name, and a new
		/// area built from that name is added to the container.
		/// </summary>
		private void m_cExportMenuItem_Click(object sender, EventArgs e)
		{
			if (m_cListView.SelectedItems.Count == 0)
				return;
		
			OEIMessageBoxResult eResult = default(OEIMessageBoxResult);

			foreach( ListViewItem cLvi in m_cListView.SelectedItems )
			{
				NWN2GameArea cArea = cLvi.Tag as NWN2GameArea;

				INWN2Viewer cViewer = NWN2ToolsetMainForm.App.GetViewerForResource( cArea );
				if (cViewer != null)
				{
					cViewer.SaveContents( false, eResult );
				}

				string sTempName = GameResourceContainer.GetTemporaryName(ModuleResourceType.Area, cArea.Name);

				foreach( IResourceEntry cEntry in cArea.GetResourcesToExport() )
				{
					((ResourceRepository)GameResourceContainer.Repository).CopyResource( cEntry, new OEIResRef(sTempName) );
				}

				GameResourceContainer.AddResource( new NWN2GameArea( sTempName, 
					GameResourceContainer.Repository.DirectoryName, 
					GameResourceContainer.Repository as IResourceRepository ) );
			}

			this.UpdateAreaList();
		}

		private void MainPanel_Load(object sender, EventArgs e)
		{
			RebuildAreaList();
		}

		private void DeleteSelectedItem()
		{
			// Does nothing when nothing is selected, or when the user cancels the confirmation
			// box.
			if (m_cListView.SelectedItems.Count == 0)
				return;

			if (MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒶᓘᓍᓞᓕᓎᒪᓛᓎᓊᒵᓒᓜᓝᓈᒻᓎᓖᓘᓟᓎᒼᓎᓕᓎᓌᓝᓎᓍᒪᓛᓎᓊᓜᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")),
				OEILocalization.RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Warning) == DialogResult.Cancel)
				return;

			foreach (ListViewItem cLvi in m_cListView.SelectedItems)
			{
				// Rows are not removed here; the container's Removed event leads to
				// UpdateAreaList.
				GameResourceContainer.RemoveResource(cLvi.Tag);
			}
		}

		private void m_cListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a Delete key with no modifiers deletes, and the key is then marked handled.
			if( e.KeyCode == Keys.Delete && e.Modifiers == Keys.None )
			{
				this.DeleteSelectedItem();
				e.Handled = true;
			}
		}

		private void m_cCopyToModuleMenuItem_Click(object sender, EventArgs e)
		{
			// Copy and move open the same property panel and differ only by the move flag.
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel( this.GetAreaPropertyGridObjects(), this.GameResourceContainer, false, this.GetAreaNameString() );
		}

		private void m_cMoveToModuleMenuItem_Click(object sender, EventArgs e)
		{
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel( this.GetAreaPropertyGridObjects(), this.GameResourceContainer, true, this.GetAreaNameString() );
		}

		private void m_cListView_MouseClick(object sender, MouseEventArgs e)
		{
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel( this.GetAreaPropertyGridObjects(), this.GameResourceContainer, false, this.GetAreaNameString() );
		}

		/// <summary>
		/// Returns an array that parallels the selected rows, holding each area's property-grid
		/// object.
		/// </summary>
		private object[] GetAreaPropertyGridObjects()
		{
			object[] cObject = new object[ m_cListView.SelectedItems.Count ];

			for( int i = 0; i < m_cListView.SelectedItems.Count; ++i )
			{
				NWN2GameArea cGA = ( m_cListView.SelectedItems[i].Tag as NWN2GameArea );
				cObject[i] = cGA.PropertyGridObject;
			}


			return cObject;
		}

		/// <summary>
		/// Joins each selected area's name with a fixed separator and then adds a localized suffix,
		/// for the panel's title.
		/// </summary>
		private string GetAreaNameString()
		{
			StringBuilder cBuilder = new StringBuilder();

			for( int i = 0; i < m_cListView.SelectedItems.Count; ++i )
			{
				NWN2GameArea cGA = ( m_cListView.SelectedItems[i].Tag as NWN2GameArea );
				cBuilder.Append( cGA.Name + Demeanor.StringEncryptor.ᐁ("ᒉ") );
			}

			cBuilder.Append( OEILocalization.RMManager.GetString( this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒶᓘᓍᓞᓕᓎᒪᓛᓎᓊᒵᓒᓜᓝᓈᒸᓙᓎᓗᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒰᓛᓒᓍᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ") ) );

			return cBuilder.ToString();
		}

		private void m_cListView_Resize(object sender, EventArgs e)
		{
			System.Windows.Forms.Control cControl = (System.Windows.Forms.Control)sender;
			// The column header is hidden, so the single column is stretched to the list's client
			// width.
			m_cListView.Columns[0].Width = cControl.ClientRectangle.Width;
		}

		private void m_cRenameAreaMenuItem_Click(object sender, EventArgs e)
		{
			if (m_cListView.SelectedItems.Count == 0)
			{
				return;
			}
			// Starts in-place editing of the first selected row; the new name is checked in
			// AfterLabelEdit.
			m_cListView.SelectedItems[0].BeginEdit();
		}

		private void m_cListView_ItemActivate(object sender, EventArgs e)
		{
			OpenAreaResource();
		}

		private void m_cListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel( this.GetAreaPropertyGridObjects(), this.GameResourceContainer, false, this.GetAreaNameString() );
		}

		#endregion
	}
}

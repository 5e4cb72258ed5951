/*
 * A list control that shows the scripts of an INWN2GameResourceContainer, one per row, and keeps
 * them in step with the container. Assigning GameResourceContainer raises
 * GameResourceContainerChanged. The constructor handles that event itself: it rebuilds the list
 * and subscribes to the new container's Scripts dictionary. Later Cleared, Inserted and Removed
 * events from that dictionary are marshalled to the UI thread with Invoke, where they trigger a
 * full rebuild or a diff-style RefreshList. A Hashtable keyed by script name maps each row to its
 * ListViewItem, and the script's NameChanged event keeps that key current. Menu, mouse and key
 * handlers act on the selected rows through NWN2ToolsetMainForm.App.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;

using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Summary description for NWN2ModuleScriptList.
	/// </summary>
	public class NWN2ModuleScriptList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listViewResources;
		private System.Windows.Forms.ContextMenu cmListRightClick;
		private System.Windows.Forms.MenuItem mnuOpen;
		private System.Windows.Forms.MenuItem mnuRename;
		private System.Windows.Forms.MenuItem mnuCreateFromTemplate;
		private System.Windows.Forms.MenuItem mnuProperties;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuCreateNewFile;
		private System.Windows.Forms.MenuItem mnuMakeTemplate;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuRevertToDefault;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Backing delegate for the GameResourceContainerChanged event; the custom add/remove
		/// accessors below store handlers here.
		/// </summary>
		GameResourceContainerChangedEventHandler gameResourceContainerChanged;
		private INWN2GameResourceContainer resourceContainer;

		/// <summary>
		/// Set only by the public BeginUpdate and cleared only by EndUpdate, so repeated
		/// BeginUpdate calls do not stack ListView.BeginUpdate calls that would each need a
		/// matching EndUpdate.
		/// </summary>
		bool isUpdating = false;

		// have a hash table for faster name to list item lookups
		Hashtable nameToItemTable = new Hashtable();

		public NWN2ModuleScriptList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The control subscribes to its own event, so every assignment of
			// GameResourceContainer also wires the new container's script events.
			GameResourceContainerChanged += new GameResourceContainerChangedEventHandler(NWN2ModuleSoundSetList_GameResourceContainerChanged);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ModuleScriptList));
			this.listViewResources = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.cmListRightClick = new System.Windows.Forms.ContextMenu();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuRename = new System.Windows.Forms.MenuItem();
			this.mnuCreateFromTemplate = new System.Windows.Forms.MenuItem();
			this.mnuCreateNewFile = new System.Windows.Forms.MenuItem();
			this.mnuMakeTemplate = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuRevertToDefault = new System.Windows.Forms.MenuItem();
			this.mnuProperties = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listViewResources
			// 
			this.listViewResources.Columns.AddRange(new ColumnHeader[] {
						this.columnHeader1});
			this.listViewResources.ContextMenu = this.cmListRightClick;
			resources.ApplyResources(this.listViewResources, "listViewResources");
			this.listViewResources.HeaderStyle = ColumnHeaderStyle.None;
			this.listViewResources.HideSelection = false;
			this.listViewResources.LabelEdit = true;
			this.listViewResources.Name = "listViewResources";
			this.listViewResources.Sorting = SortOrder.Ascending;
			this.listViewResources.UseCompatibleStateImageBehavior = false;
			this.listViewResources.View = View.Details;
			this.listViewResources.ItemActivate += new System.EventHandler(this.listViewResources_ItemActivate);
			this.listViewResources.MouseClick += new MouseEventHandler(this.listViewResources_MouseClick);
			this.listViewResources.Resize += new System.EventHandler(this.listViewResources_Resize);
			this.listViewResources.SelectedIndexChanged += new System.EventHandler(this.mnuProperties_Click);
			this.listViewResources.KeyDown += new KeyEventHandler(this.listViewResources_KeyDown);
			this.listViewResources.AfterLabelEdit += new LabelEditEventHandler(this.listViewResources_AfterLabelEdit);
			// 
			// cmListRightClick
			// 
			this.cmListRightClick.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						this.mnuOpen,
						this.mnuCreateNewFile,
						this.mnuCreateFromTemplate,
						this.mnuMakeTemplate,
						this.menuItem1,
						this.mnuRename,
						this.mnuDelete,
						this.mnuProperties,
						this.mnuRevertToDefault});
			this.cmListRightClick.Popup += new System.EventHandler(this.cmListRightClick_Popup);
			// 
			// mnuOpen
			// 
			this.mnuOpen.DefaultItem = true;
			this.mnuOpen.Index = 0;
			resources.ApplyResources(this.mnuOpen, "mnuOpen");
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuRename
			// 
			this.mnuRename.Index = 5;
			resources.ApplyResources(this.mnuRename, "mnuRename");
			this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
			// 
			// mnuCreateFromTemplate
			// 
			this.mnuCreateFromTemplate.Index = 2;
			resources.ApplyResources(this.mnuCreateFromTemplate, "mnuCreateFromTemplate");
			// 
			// mnuCreateNewFile
			// 
			this.mnuCreateNewFile.Index = 1;
			resources.ApplyResources(this.mnuCreateNewFile, "mnuCreateNewFile");
			this.mnuCreateNewFile.Click += new System.EventHandler(this.mnuCreateNewFile_Click);
			// 
			// mnuMakeTemplate
			// 
			this.mnuMakeTemplate.Index = 3;
			resources.ApplyResources(this.mnuMakeTemplate, "mnuMakeTemplate");
			this.mnuMakeTemplate.Click += new System.EventHandler(this.mnuMakeTemplate_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 6;
			resources.ApplyResources(this.mnuDelete, "mnuDelete");
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuRevertToDefault
			// 
			this.mnuRevertToDefault.Index = 8;
			resources.ApplyResources(this.mnuRevertToDefault, "mnuRevertToDefault");
			this.mnuRevertToDefault.Click += new System.EventHandler(this.mnuRevertToDefault_Click);
			// 
			// mnuProperties
			// 
			this.mnuProperties.Index = 7;
			resources.ApplyResources(this.mnuProperties, "mnuProperties");
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// NWN2ModuleScriptList
			// 
			this.Controls.Add(this.listViewResources);
			this.Name = "NWN2ModuleScriptList";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NWN2ModuleScriptList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties

		public INWN2GameResourceContainer GameResourceContainer
		{
			get
			{
				return resourceContainer;
			}
			set
			{
				// The old value is captured before the field is overwritten, so handlers receive
				// both the previous and the new container.
				INWN2GameResourceContainer lastValue = resourceContainer;
				resourceContainer = value;
				if(gameResourceContainerChanged != null)
					gameResourceContainerChanged(this, new GameResourceContainerChangedEventArgs(lastValue, resourceContainer));

				// Rebuilds the rows from scratch; if the handle is not created yet, only the name
				// table is cleared and the Load handler fills the list later.
				CreateItemList();
			}
		}

		public event GameResourceContainerChangedEventHandler GameResourceContainerChanged
		{
			// Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
			// calls do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				gameResourceContainerChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				gameResourceContainerChanged -= value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Used when adding/removing resources to the list, to prevent multiple requests to
		/// redraw the scrollbar when it's not necessary.
		/// </summary>
		public void BeginUpdate()
		{
			// Only the first of several BeginUpdate calls reaches the ListView; EndUpdate likewise
			// acts once and resets the flag.
			if(!isUpdating)
			{
				isUpdating = true;
				listViewResources.BeginUpdate();
			}
		}

		public void EndUpdate()
		{
			if(isUpdating)
			{
				listViewResources.EndUpdate();
				isUpdating = false;
			}
		}

		#endregion

		#region Private Methods

		private void OnStartContainerUpdate()
		{
			if (!isUpdating)
				listViewResources.BeginUpdate();
		}

		private void OnEndContainerUpdate()
		{
			if (!isUpdating)
				listViewResources.EndUpdate();
		}

		private void NWN2ModuleScriptList_Load(object sender, System.EventArgs e)
		{
			CreateItemList();
		}

		/// <summary>
		/// Update the contents of the grid
		/// </summary>
		private void RefreshList()
		{
			if (GameResourceContainer == null)
				return;

			try
			{
				listViewResources.BeginUpdate();

				// Every row starts as a candidate for removal and is struck off when a script with
				// the same name is found, so only rows with no matching script remain. Example:
				// rows A,B and scripts A,C give C added and B removed.
				ArrayList resourcesToRemove = new ArrayList(listViewResources.Items);

				foreach (DictionaryEntry resourceEntry in GameResourceContainer.Scripts)
				{
					NWN2GameScript scriptResource = resourceEntry.Value as NWN2GameScript;
					ListViewItem item = FindItemByName(scriptResource.Name);
					// A new script gets a row tagged with the script, a NameChanged subscription
					// and a table entry; Hashtable.Add throws if the name is already a key, so
					// names must be unique in the table.
					if (item == null)
					{
						item = listViewResources.Items.Add(scriptResource.Name);
						item.Tag = scriptResource;
						scriptResource.NameChanged += new NWN2Toolset.Data.NameChangedEventHandler(OnScriptNameChanged);
						nameToItemTable.Add(scriptResource.Name, item);
					}
					else
					{
						// The comparison is case-sensitive, so a change only in letter case still
						// re-keys the table entry.
						if (String.Compare(item.Text, scriptResource.Name) != 0)
						{
							nameToItemTable.Remove(item.Text);
							item.Text = scriptResource.Name;
							nameToItemTable.Add(item.Text, item);
						}
						resourcesToRemove.Remove(item);
					}
				}

				// Unsubscribing with a new delegate instance works because delegate removal
				// matches on target and method.
				foreach (ListViewItem item in resourcesToRemove)
				{
					NWN2GameScript resource = item.Tag as NWN2GameScript;
					resource.NameChanged -= new NWN2Toolset.Data.NameChangedEventHandler(OnScriptNameChanged);
					listViewResources.Items.Remove(item);
					nameToItemTable.Remove(resource.Name);
				}
			}
			finally
			{
				listViewResources.EndUpdate();
			}

		}

		private ListViewItem FindItemByName(string name)
		{
			if (nameToItemTable.Contains(name))
				return nameToItemTable[name] as ListViewItem;

			return null;
		}

		private void CreateItemList()
		{
			MethodInvoker updateItemListDelegate = null;
			// The name table is cleared even when no handle exists, so FindItemByName cannot
			// return rows from a previous container.
			nameToItemTable.Clear();

			// Invoke throws without a window handle; when it succeeds it runs ActualCreateItemList
			// synchronously on the UI thread.
			if (this.IsHandleCreated)
			{
				if (updateItemListDelegate == null)
				{
					updateItemListDelegate = new MethodInvoker(this.ActualCreateItemList);
				}
				this.Invoke(updateItemListDelegate);
			}
		}


		private void NWN2ModuleSoundSetList_GameResourceContainerChanged(object sender, GameResourceContainerChangedEventArgs e)
		{
			CreateItemList();

			// A null new container leaves the list empty with nothing subscribed.
			if (e.NewContainer != null)
			{

				NWN2GameScriptDictionary scriptList = e.NewContainer.Scripts;
				scriptList.Cleared +=new OEIDictionaryWithEvents.ClearHandler(ScriptList_ContentsCleared);
				scriptList.Inserted += new OEIDictionaryWithEvents.ChangeHandler(ScriptList_ContentsChanged);
				scriptList.Removed +=new OEIDictionaryWithEvents.ChangeHandler(ScriptList_ContentsChanged);
			}
		}

		private delegate void ListClearedDelegate();

		private void ScriptList_ContentsCleared(OEIDictionaryWithEvents sender)
		{
			// Dictionary events may arrive on another thread, so the work is marshalled to the UI
			// thread; with no handle the event is ignored.
			if (this.IsHandleCreated)
			{
				this.Invoke(new ListClearedDelegate(OnScriptsListCleared));
			}
		}

		private delegate void ListChangedDelegate();

		private void ScriptList_ContentsChanged(OEIDictionaryWithEvents sender, object key, object value)
		{
			if (this.IsHandleCreated)
			{
				this.Invoke(new ListChangedDelegate(OnScriptsListContentsChanged));
			}
		}

		private void OnScriptsListContentsChanged()
		{
			RefreshList();
		}

		private void OnScriptsListCleared()
		{
			CreateItemList();
		}

		private void OnScriptNameChanged(object source, NWN2Toolset.Data.NameChangedEventArgs e)
		{
			// Looks up the row by the old name, then re-keys it under the new name and updates its
			// text, keeping table keys equal to row texts.
			ListViewItem item = FindItemByName(e.OldName);
			if (item != null)
			{
				nameToItemTable.Remove(item.Text);
				item.Text = e.NewName;
				nameToItemTable.Add(item.Text, item);
			}
		}


		private void listViewResources_ItemActivate(object sender, System.EventArgs e)
		{
			ShowResourceOverview();
		}

		private void listViewResources_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// A null label means the user ended the edit without changing the text.
			if (e.Label == null)
			{
				e.CancelEdit = true;
				return;
			}

			// Names longer than 32 characters are rejected: a 33-character label shows the error
			// and cancels the edit, and the later check then skips the rename.
			if (e.Label.Length > 32)
			{
				MessageBox.Show(string.Format(
					OEILocalization.RMManager.GetString(this.GetType(), "AfterLabelEditMaxLength"),
					32),
					OEILocalization.RMManager.GetString(this.GetType(), "AfterLabelEditTitle"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				e.CancelEdit = true;
			}

			NWN2GameScript script = listViewResources.Items[e.Item].Tag as NWN2GameScript;

			// The ListView only shows the new label if CancelEdit stays false, so every rejected
			// path sets it.
			if (script != null && e.Label != null && e.CancelEdit == false)
			{
				// We can't change the scriptName to an occupied name!
				if (!GameResourceContainer.IsNameOccupied(ModuleResourceType.Script, e.Label))
				{
					// Setting Name raises NameChanged, which OnScriptNameChanged handles to re-key
					// the table entry for this row.
					script.Name = e.Label;
					NWN2ToolsetMainForm.App.RefreshAllPropertyGrids();

				}
				else
				{
					MessageBox.Show(
						OEILocalization.RMManager.GetString(this.GetType(), "AfterLabelEditScriptNameOccupied"),
						OEILocalization.RMManager.GetString(this.GetType(), "AfterLabelEditTitle"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					e.CancelEdit = true;
				}
			}
		}

		private void ShowResourceOverview()
		{
			// Passes the NWN2GameScript objects stored in the row tags, not the rows, to the main
			// form.
			ICollection items = listViewResources.SelectedItems;

			ArrayList scriptList = new ArrayList(items.Count);
			foreach (ListViewItem item in items)
			{
				scriptList.Add(item.Tag);
			}

			NWN2ToolsetMainForm.App.ShowResources(scriptList);
		}

		private void mnuOpen_Click(object sender, System.EventArgs e)
		{
			ShowResourceOverview();
		}

		private void mnuCreateNewFile_Click(object sender, System.EventArgs e)
		{
			// The temporary name comes from the container, and the new script is stored in the
			// container repository's directory before it is added and opened.
			string tempName = GameResourceContainer.GetTemporaryName(ModuleResourceType.Script);
			NWN2GameScript script = new NWN2GameScript(tempName, GameResourceContainer.Repository.DirectoryName, GameResourceContainer.Repository);
			GameResourceContainer.AddResource(script);

			RefreshList();
			NWN2ToolsetMainForm.App.ShowResource(script);
		}

		private void mnuFileFromTemplateClick(object sender, System.EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			// The template file is the menu item's text plus the script extension, inside
			// the templates directory. This mirrors the pattern used to list templates in the
			// popup.
			NWN2GameScript script = NWN2ToolsetMainForm.App.CreateResourceFromTemplate(System.IO.Path.Combine(NWN2ToolsetMainForm.TemplatesDirectory, item.Text + ".nss"),GameResourceContainer) as NWN2GameScript;
			RefreshList();
			NWN2ToolsetMainForm.App.ShowResource(script);
		}

		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			DeleteCurrentSelection();
		}

		private void mnuMakeTemplate_Click(object sender, System.EventArgs e)
		{
			if (listViewResources.SelectedItems.Count == 0)
				return;

			foreach (ListViewItem item in listViewResources.SelectedItems)
			{
				NWN2GameScript script = item.Tag as NWN2GameScript;
				// An open viewer saves first so the copy includes edits that have not been written
				// yet.
				INWN2Viewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource(script);
				if (viewer != null)
				{
					viewer.SaveContents(false, OEIMessageBoxResult.OK);
				}

				// Each selected script is duplicated inside the module: every exported resource is
				// copied under a new temporary name derived from the script's name, and a script
				// with that name is added.
				string tempName = GameResourceContainer.GetTemporaryName(ModuleResourceType.Script, script.Name);
				foreach (IResourceEntry resource in script.GetResourcesToExport())
				{
					GameResourceContainer.Repository.CopyResource(resource, new OEIResRef(tempName));
				}
				GameResourceContainer.AddResource(new NWN2GameScript(tempName, GameResourceContainer.Repository.DirectoryName, GameResourceContainer.Repository));
			}
			RefreshList();
		}
		
		private void cmListRightClick_Popup(object sender, System.EventArgs e)
		{
			
			// First enables or disables every item by whether a container is set, then, with a
			// container present, narrows the items by selection.
			bool bHasValidModule = (GameResourceContainer != null);
			mnuOpen.Enabled = bHasValidModule;
			mnuCreateNewFile.Enabled = bHasValidModule;
			mnuCreateFromTemplate.Enabled = bHasValidModule;
			mnuDelete.Enabled = bHasValidModule;
			mnuMakeTemplate.Enabled = bHasValidModule;
			mnuProperties.Enabled = bHasValidModule;
			mnuRevertToDefault.Enabled = bHasValidModule;
			mnuRename.Enabled = bHasValidModule;
			menuItem1.Enabled = bHasValidModule;
			if (GameResourceContainer == null)
				return;
			
			bool resourceSelected = (listViewResources.SelectedItems.Count > 0);
			mnuOpen.Enabled = resourceSelected;
			mnuDelete.Enabled = resourceSelected;
			mnuProperties.Enabled = resourceSelected;
			mnuRevertToDefault.Enabled = resourceSelected;
			mnuMakeTemplate.Enabled = resourceSelected;
			menuItem1.Enabled = resourceSelected;

			// Rename needs exactly one selected row because it begins a label edit on the first
			// selected row.
			mnuRename.Enabled = (this.listViewResources.SelectedItems.Count == 1);

			// The template submenu is rebuilt on every popup so it reflects the .nss files
			// currently in the templates directory and never collects duplicate entries.
			mnuCreateFromTemplate.MenuItems.Clear();
			MenuItem[] submenus = CommonUtils.CreateMenuItemsForFiles("*" + ".nss", NWN2ToolsetMainForm.TemplatesDirectory);
			// With no template files the submenu is disabled instead of being shown empty.
			if (submenus == null || submenus.Length == 0)
			{
				mnuCreateFromTemplate.Enabled = false;
			}
			else
			{
				mnuCreateFromTemplate.Enabled = true;
				for (int i = 0; i < submenus.Length; i++)
				{
					submenus[i].Click+=new System.EventHandler(mnuFileFromTemplateClick);
				}
				mnuCreateFromTemplate.MenuItems.AddRange(submenus);
			}

		}

		private void mnuProperties_Click(object sender, System.EventArgs e)
		{
			AddSelectedScriptsToPropertyWindow(false);
		}

		private void mnuRevertToDefault_Click(object sender, System.EventArgs e)
		{
			AddSelectedScriptsToPropertyWindow(true);
		}

		private void mnuRename_Click(object sender, System.EventArgs e)
		{
			if (listViewResources.SelectedItems.Count == 0)
				return;

			listViewResources.SelectedItems[0].BeginEdit();
		}

		private void AddSelectedScriptsToPropertyWindow(bool forceRevertToDefault)
		{
			PropertyGrid dummyPropertyGrid = new PropertyGrid();
			// One property object per selected script; the tab label joins the names and the
			// localized title, e.g. scripts a and b give "a b " followed by the title.
			object[] properties = new object[listViewResources.SelectedItems.Count];
			System.Text.StringBuilder tabLabel = new System.Text.StringBuilder();

			for (int i = 0; i < listViewResources.SelectedItems.Count; i++)
			{
				NWN2GameScript script = listViewResources.SelectedItems[i].Tag as NWN2GameScript;

				properties[i] = script.PropertyGridObject;
				tabLabel.Append(script.Name + " ");
			}
			tabLabel.Append(OEILocalization.RMManager.GetString(this.GetType(), "PropertyTabTitle"));
			NWN2ToolsetMainForm.App.CreateNewPropertyPanel(properties, GameResourceContainer, forceRevertToDefault, tabLabel.ToString());
		}

		private void DeleteCurrentSelection()
		{
			if (listViewResources.SelectedItems.Count == 0)
				return; //no selection, nothing to delete

			// Deletion happens only after the user confirms; Cancel leaves everything unchanged.
			DialogResult result = MessageBox.Show(
				OEILocalization.RMManager.GetString(this.GetType(),"DeleteWarning"),
				OEILocalization.RMManager.GetString(this.GetType(), "DeleteWarningTitle"),
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Warning);

			if (result == DialogResult.Cancel)
				return;

			ArrayList items = new ArrayList(listViewResources.SelectedItems);

			// Resources are removed from the container only; rows leave the list when the Scripts
			// dictionary raises Removed and RefreshList runs.
			foreach (ListViewItem item in listViewResources.SelectedItems)
			{
				GameResourceContainer.RemoveResource(item.Tag);
			}
		}

		private void listViewResources_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a plain Delete key deletes; Handled stops the key from being processed further.
			if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None)
			{
				DeleteCurrentSelection();
				e.Handled = true;
			}
		}

		private void listViewResources_MouseClick(object sender, MouseEventArgs e)
		{
			AddSelectedScriptsToPropertyWindow(false);
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Exports each selected script's text as a template file, asking for a name once
				// per selected row.
				for (int i = 0; i < listViewResources.SelectedItems.Count; i++)
				{
					OEIStringInputDialog inputDialog = new OEIStringInputDialog();
					DialogResult result = inputDialog.ShowMessageBox(
						OEILocalization.RMManager.GetString(this.GetType(), "MakeTemplatePrompt"),
						OEILocalization.RMManager.GetString(this.GetType(), "MakeTemplateTitle"));

					if (result == DialogResult.OK)
					{
						// The name is sanitized and loses any extension before .nss is appended,
						// e.g. input "my.thing" becomes "my.nss"; a name that ends up empty skips
						// that script.
						string resrefName = OEIShared.Utils.CommonUtils.StripIllegalPathChars(inputDialog.TextResult);
						resrefName = System.IO.Path.GetFileNameWithoutExtension(resrefName);
						if (resrefName == String.Empty)
							continue;

						resrefName = resrefName + ".nss";

						string outputPath = Path.Combine(ResourceManager.Instance.BaseDirectory, "Templates");
						outputPath = System.IO.Path.Combine(outputPath, resrefName);

						NWN2GameScript script = listViewResources.SelectedItems[i].Tag as NWN2GameScript;
						// For an existing file, Yes overwrites it, No skips this script and Cancel
						// stops the remaining exports.
						if (File.Exists(outputPath))
						{
							DialogResult overwrite = MessageBox.Show(String.Format(
								OEILocalization.RMManager.GetString(this.GetType(), "ExportTemplatePrompt"),
								resrefName),
								OEILocalization.RMManager.GetString(this.GetType(), "ExportTemplateTitle"),
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Warning);
							if (overwrite == DialogResult.No)
								continue;
							if (overwrite == DialogResult.Cancel)
								return;
						}
						// Any exception stops the loop; it is logged and reported in a single
						// error box.
						File.WriteAllText(outputPath, script.Data);

					}
				}
			}
			catch (Exception ex)
			{
				OEIExceptionLogger.LogException(ex);
				MessageBox.Show(
					OEILocalization.RMManager.GetString(this.GetType(), "ExportFailurePrompt"),
					OEILocalization.RMManager.GetString(this.GetType(), "ExportFailureTitle"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void listViewResources_Resize(object sender, System.EventArgs e)
		{
			Control control = (Control)sender;
			// Keeps the only column as wide as the control's client area, since the header is
			// hidden.
			this.listViewResources.Columns[0].Width = control.ClientRectangle.Width;
		}

		private void ActualCreateItemList()
		{
			// Clears every row, then RefreshList re-adds all scripts because both the list and the
			// name table are empty.
			listViewResources.Items.Clear();
			OnScriptsListContentsChanged();
		}

		#endregion
	}
}

/*
 * Opens resources as tabs in the main form's tabbed groups and manages the property grid panels
 * that sit next to them. ShowResources takes each resource and looks for a tab already showing it
 * through GetTabPageForObject; if there is none, it builds a viewer of the matching kind and adds
 * it to the first leaf. Every lookup walks each leaf from FirstLeaf through NextLeaf and compares
 * each tab's viewer resource by reference. A file path string for a merged script is matched to an
 * object already in the module or active campaign, and those objects are shown by a second
 * recursive call after the loop. Property grids are docking contents: the main m_PropertyWindow is
 * reused, floating grids are added beside it, and the cleanup and counting methods skip the main
 * one.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Drawing;
using OEIShared.Actions;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using System.Windows.Forms;
using OEILocalization;
using OEIShared.UI;
using TD.SandBar;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2.Wizards;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace NWN2Toolset
{
	public partial class NWN2ToolsetMainForm : Form
	{
		#region Window creation
		/// <summary>
		/// The module is marked dirty before anything loads, even if every resource is then
		/// skipped. Each item is tested against six viewer kinds and a path string, and an item
		/// matching none of them gets no tab. An exception thrown inside the try, including the one
		/// for an unknown merged extension, is shown in a message box instead of reaching the
		/// caller.
		/// </summary>
		public void ShowResources(System.Collections.ICollection cResources)
		{
			try
			{
			using (OEIWaitCursor kWaitCursor = new OEIWaitCursor())
			{
			Module.Dirty = true;

			// Created only when a path string is met; if it is non-null after the loop, a second
			// pass runs.
			ArrayList aMergedScripts = null;
			
			foreach (object oResource in cResources)
			{
				// When version control returns false the resource is skipped entirely: no tab is
				// made and OnResourceLoaded is not called for it.
				if ( !VersionControlManager.OnResourceLoading(oResource) )
				    continue;
				
				NWN2GameArea oArea = oResource as NWN2GameArea;
				NWN2GameConversation oConversation = oResource as NWN2GameConversation;
				NWN2GameScript oScript = oResource as NWN2GameScript;
				NWN2Journal oJournal = oResource as NWN2Journal;
				NWN2FactionData oFactionData = oResource as NWN2FactionData;
				TwoDAFile o2DA = oResource as TwoDAFile;
				string sResourceFile = oResource as string;

				// New tabs go into the first leaf; if the layout has no leaf, one is added to the
				// root sequence so the Add calls below have a target.
				TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
				if (kTargetLeaf == null)
					kTargetLeaf = m_TabbedGroups.RootSequence.AddNewLeaf();
				
				TabPage kNewPage = null;	
				if (oArea != null)
				{
					kNewPage = GetTabPageForObject(oArea);
					if (kNewPage == null)
					{
						List<NWN2AreaViewer> aAllAreaViewers = GetAllAreaViewers();
						// At three or more open area viewers an error is shown, with 3 formatted
						// into the text, and kNewPage stays null, so nothing is selected for this
						// area.
						if (aAllAreaViewers.Count >= 3)
						{
							MessageBox.Show(
								String.Format(RMManager.GetString(GetType(), "@toolset_too_many_areas_body"), 3),
								RMManager.GetString(GetType(), "@toolset_too_many_areas_title"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
						}
						else
						{
							// Each viewer keeps a reference to its own page. Each kind uses its
							// own icon index into imageListIcons: 0 for areas, 1 for conversations
							// and 2 for scripts; journal, faction and 2DA tabs get no icon.
							NWN2AreaViewer oNewAreaViewer = new NWN2AreaViewer(oArea);
							kNewPage = new TabPage(oArea.Name, oNewAreaViewer);
							kNewPage.ImageList = imageListIcons;
							kNewPage.ImageIndex = 0;
							oNewAreaViewer.TabPage = kNewPage;
							kTargetLeaf.TabPages.Add(kNewPage);
							m_TabbedGroups.RootSequence.Reposition();
						}
					}
				}
				if (oConversation != null)
				{
					kNewPage = GetTabPageForObject(oConversation);
					if (kNewPage == null)
					{
						NWN2ConversationViewer oNewConversation = new NWN2ConversationViewer(oConversation);
						kNewPage = new TabPage(oConversation.Name, oNewConversation);
						kNewPage.ImageList = imageListIcons;
						kNewPage.ImageIndex = 1;
						oNewConversation.TabPage = kNewPage;
						kTargetLeaf.TabPages.Add(kNewPage);
						m_TabbedGroups.RootSequence.Reposition();
					}
				}
				if (oScript != null)
				{
					kNewPage = GetTabPageForObject(oScript);
					if (kNewPage == null)
					{
						NWN2ScriptViewer oNewScript = new NWN2ScriptViewer(oScript);
						kNewPage = new TabPage(oScript.Name, oNewScript);
						kNewPage.ImageList = imageListIcons;
						kNewPage.ImageIndex = 2;
						oNewScript.TabPage = kNewPage;
						kTargetLeaf.TabPages.Add(kNewPage);
						m_TabbedGroups.RootSequence.Reposition();
					}
				}
				if (oJournal != null)
				{
					kNewPage = GetTabPageForObject(oJournal);
					if (kNewPage == null)
					{
						NWN2JournalViewer oNewJournalViewer = new NWN2JournalViewer(oJournal);
						string sTabTitle;
						// This is a reference comparison: only the module's own journal gets the
						// module title, and any other journal gets the campaign journal title.
						if (oJournal == Module.Journal)
							//create module journal view
							sTabTitle = RMManager.GetString(GetType(), "@toolset_tab_title_journal_module");
						else
							//create campaign journal view
							sTabTitle = RMManager.GetString(GetType(), "@toolset_tab_title_journal_campaign");
		
						kNewPage = new TabPage(sTabTitle, oNewJournalViewer);
						oNewJournalViewer.TabPage = kNewPage;
						kTargetLeaf.TabPages.Add(kNewPage);
						m_TabbedGroups.RootSequence.Reposition();
					}
				}
				if (oFactionData != null)
				{
					kNewPage = GetTabPageForObject(oFactionData);
					if (kNewPage == null)
					{
						NWN2FactionViewer oNewFactionViewer = new NWN2FactionViewer(oFactionData);

						kNewPage = new TabPage(RMManager.GetString(GetType(), "@toolset_tab_title_factions_campaign"), oNewFactionViewer);
						oNewFactionViewer.TabPage = kNewPage;
						kTargetLeaf.TabPages.Add(kNewPage);
						m_TabbedGroups.RootSequence.Reposition();
					}
				}

				if (o2DA != null)
				{
					kNewPage = GetTabPageForObject(o2DA);
					if (kNewPage == null)
					{
						// Unlike the other viewers, the 2DA viewer is built empty and receives its
						// file through the File property after the page exists.
						NWN2TwoDAViewer kNew2daViewer = new NWN2TwoDAViewer();
						kNewPage = new TabPage(o2DA.Name, kNew2daViewer);
						kNew2daViewer.File = o2DA;
						kNew2daViewer.TabPage = kNewPage;
						kTargetLeaf.TabPages.Add(kNewPage);
						m_TabbedGroups.RootSequence.Reposition();
					}
				}

				// A string is treated as a file path. Its name without extension becomes the
				// resref, and its extension without the dot picks the resource type for the
				// lookup. For example, "C:\mod\foo.nss" gives resref "foo" and type "nss", and the
				// switch uppercases the extension to ".NSS".
				if (sResourceFile != null)
				{
					OEIResRef oResRef = new OEIResRef(Path.GetFileNameWithoutExtension(sResourceFile));

					if (aMergedScripts == null)
						aMergedScripts = new ArrayList();

					// We got a merged script.  We need to create tabs for each file of this type found associated with the merged script.
					IResourceEntry kEntry = ResourceManager.Instance.GetEntry(oResRef, BWResourceTypes.GetResourceType(Path.GetExtension(sResourceFile).Remove(0, 1)));

					switch (Path.GetExtension(sResourceFile).ToUpper())
					{
						case ".ARE":
							// In each case the module collection is checked before the active
							// campaign's. An object already there is queued for the second pass
							// instead of being loaded again. Otherwise a new object is built from
							// the file's directory and the entry's repository and passed to
							// App.ShowResource.
							if (Module.Areas.Contains(oResRef.Value)) // Is there already a module area open with this resref?
								aMergedScripts.Add(Module.Areas[oResRef.Value]);
							else if (NWN2CampaignManager.Instance.ActiveCampaign != null && NWN2CampaignManager.Instance.ActiveCampaign.Areas.Contains(oResRef.Value)) // Is there already a campaign area open with this resref?
								aMergedScripts.Add(NWN2CampaignManager.Instance.ActiveCampaign.Areas[oResRef.Value]); 
							else // This is a new area.  Open a new tab for it.
							{
								NWN2GameArea kArea = new NWN2GameArea(oResRef.Value, Path.GetDirectoryName(sResourceFile), kEntry.Repository);
								kArea.Module = App.Module;
								App.ShowResource(kArea);
							}
							break;
						case ".DLG":
							if (Module.Conversations.Contains(oResRef.Value)) // Is there already a module Conversation open with this resref?
								aMergedScripts.Add(Module.Conversations[oResRef.Value]);
							else if (NWN2CampaignManager.Instance.ActiveCampaign != null && NWN2CampaignManager.Instance.ActiveCampaign.Conversations.Contains(oResRef.Value)) // Is there already a campaign Conversation open with this resref?
								aMergedScripts.Add(NWN2CampaignManager.Instance.ActiveCampaign.Conversations[oResRef.Value]);
							else // This is a new Conversation.  Open a new tab for it.
							{
								NWN2GameConversation kConv = new NWN2GameConversation(oResRef.Value, Path.GetDirectoryName(sResourceFile), kEntry.Repository);
								kConv.Module = App.Module;
								App.ShowResource(kConv);
							}
							break;
						case ".NSS":
							if (Module.Scripts.Contains(oResRef.Value)) // Is there already a module Script open with this resref?
								aMergedScripts.Add(Module.Scripts[oResRef.Value]);
							else if (NWN2CampaignManager.Instance.ActiveCampaign != null && NWN2CampaignManager.Instance.ActiveCampaign.Scripts.Contains(oResRef.Value)) // Is there already a campaign Script open with this resref?
								aMergedScripts.Add(NWN2CampaignManager.Instance.ActiveCampaign.Scripts[oResRef.Value]);
							else // This is a new Script.  Open a new tab for it.
							{
								NWN2GameScript kScript = new NWN2GameScript(oResRef.Value, Path.GetDirectoryName(sResourceFile), kEntry.Repository);
								kScript.Module = App.Module;
								App.ShowResource(kScript);
							}
							break;
						default:
							// Any other extension stops the whole call: the catch below reports
							// it, and the remaining resources are not processed.
							throw new Exception("@toolset_unknown_merged_script_type");
					}
				}

				// The page is selected only if it is in the target leaf, so a reused tab that sits
				// in another leaf is left unselected.
				if ( kTargetLeaf != null && kNewPage != null && kTargetLeaf.TabPages.Contains(kNewPage) )
					kTargetLeaf.TabControl.SelectedTab = kNewPage;
					
				VersionControlManager.OnResourceLoaded(oResource);
			    }

			// Second pass over the objects taken from the module or campaign collections, so their
			// existing tabs are reused or new ones are made by the typed branches above.
			if (aMergedScripts != null)
				ShowResources(aMergedScripts);
			}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(
					OEILocalization.RMManager.GetString(GetType(), "@toolset_error_displaying_resources") + e.ToString(),
					OEILocalization.RMManager.GetString(GetType(), "@toolset_too_many_areas_title"),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// True when some tab's viewer shows this same object by reference.
		/// </summary>
		public bool IsResourceShown(object oObject)
		{
			return GetViewerForResource(oObject) != null;
		}
		
		/// <summary>
		/// Walks the leaves in order and returns the first viewer whose ViewedResource is the same
		/// reference, or null if none is.
		/// </summary>
		public INWN2Viewer GetViewerForResource(object oObject)
		{
			TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
			while (kTargetLeaf != null)
			{
				foreach (TabPage kTab in kTargetLeaf.TabPages)
				{
					INWN2Viewer kViewer = kTab.Control as INWN2Viewer;
					if (kViewer != null && kViewer.ViewedResource == oObject)
						return kViewer;
				}
				kTargetLeaf = m_TabbedGroups.NextLeaf(kTargetLeaf);
			}
			
			return null;
		}
		
		/// <summary>
		/// Matches the name against the FullName of each entry that the viewed resource returns
		/// from GetResourcesToExport; a viewer whose resource is not INWN2Exportable can never
		/// match.
		/// </summary>
		public INWN2Viewer GetViewerForResource(string sName)
		{
			TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
			while (kTargetLeaf != null)
			{
				foreach (TabPage kTab in kTargetLeaf.TabPages)
				{
					INWN2Viewer kViewer = kTab.Control as INWN2Viewer;
					if (kViewer != null)
					{
						INWN2Exportable kExportable = kViewer.ViewedResource as INWN2Exportable;
						if (kExportable != null)
						{
							foreach (IResourceEntry kEntry in kExportable.GetResourcesToExport())
							{
								if (kEntry.FullName == sName)
									return kViewer;
							}
						}
					}
				}
				kTargetLeaf = m_TabbedGroups.NextLeaf(kTargetLeaf);
			}
			
			return null;
		}
		
		/// <summary>
		/// Same walk as GetViewerForResource(object) but returns the page. ShowResources uses it to
		/// reuse tabs, and OnCollectionItemRemoved uses it to close them.
		/// </summary>
		private TabPage GetTabPageForObject(Object oObject)
		{
			TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
			while (kTargetLeaf != null)
			{
				foreach (TabPage kTab in kTargetLeaf.TabPages)
				{
					INWN2Viewer kViewer = kTab.Control as INWN2Viewer;
					if (kViewer != null && kViewer.ViewedResource == oObject)
						return kTab;
				}
				kTargetLeaf = m_TabbedGroups.NextLeaf(kTargetLeaf);
			}
			
			return null;
		}
		
		/// <summary>
		/// Null when no tab is active or the active tab's control is not a viewer.
		/// </summary>
		public INWN2Viewer GetActiveViewer()
		{
			if (m_TabbedGroups.ActiveTabPage != null)
				return m_TabbedGroups.ActiveTabPage.Control as INWN2Viewer;

			return null;
		}

		/// <summary>
		/// Filters GetAllViewers by type; ShowResources counts this list to enforce the three-area
		/// limit.
		/// </summary>
		public List<NWN2AreaViewer> GetAllAreaViewers()
		{
			List<INWN2Viewer> kAllViewers = GetAllViewers();
			List<NWN2AreaViewer> kResult = new List<NWN2AreaViewer>();
			for (int i = 0; i < kAllViewers.Count; i++)
			{
				if (kAllViewers[i] is NWN2AreaViewer)
					kResult.Add(kAllViewers[i] as NWN2AreaViewer);
			}
			return kResult;
		}
		
		/// <summary>
		/// Collects viewers in leaf order, then tab order, skipping tabs whose control is not a
		/// viewer.
		/// </summary>
		public List<INWN2Viewer> GetAllViewers()
		{
			TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
			List<INWN2Viewer> kResult = new List<INWN2Viewer>();
			while (kTargetLeaf != null)
			{
				foreach (TabPage kTab in kTargetLeaf.TabPages)
				{
					INWN2Viewer kViewer = kTab.Control as INWN2Viewer;
					if (kViewer != null)
						kResult.Add(kViewer);
				}
				kTargetLeaf = m_TabbedGroups.NextLeaf(kTargetLeaf);
			}
			
			return kResult;
		}
		
		/// <summary>
		/// Only forwards to PromptToSaveTabs on m_NWN2PropertyGrid.
		/// </summary>
		public void WaitForPanelsToSave()
		{
			m_NWN2PropertyGrid.PromptToSaveTabs();
		}
		
		// Create a new side panel if it's not floating or the current side panel is in use
		public void CreateNewPropertyPanel(object[] oObjects, object oUndoAssociatedObject, bool bFloating, string sName)
		{
			// A non-floating request reuses the one main property window: it replaces the
			// selection, undo object and title, and shows the window if hidden. No new content is
			// created.
			if (!bFloating)
			{
				// m_PropertyWindow is assumed to hold a property grid; a different control would make this null
				// and the next line throw.
				NWN2PropertyGrid mainPropertyGrid = m_PropertyWindow.Control as NWN2PropertyGrid;
				mainPropertyGrid.SelectedObjects = oObjects;
				mainPropertyGrid.UndoObject = oUndoAssociatedObject;
				m_PropertyWindow.FullTitle = sName;
				if ( !m_PropertyWindow.Visible )
					m_DockingManager.ShowContent(m_PropertyWindow);
			}
			else
			{
				// A floating grid gets the same m_propertyGrid_ValueChanged handler as the main
				// grid plus the preview handler below. It is then added as a 250 by 600 floating
				// content, and CloseOnHide makes hiding it close it.
				NWN2PropertyGrid panel = new NWN2PropertyGrid();
				panel.SelectedObjects = oObjects;
				panel.UndoObject = oUndoAssociatedObject;
				panel.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(m_propertyGrid_ValueChanged);
				panel.ValueChanged += new NWN2PropertyGrid.NWN2PropertyValueChangedHandler(OnPreviewPropertyChangedHandler);
				Content cContent = m_DockingManager.Contents.Add(panel, sName);
				cContent.FloatingSize = new Size(250, 600);
				cContent.CloseOnHide = true;
				m_DockingManager.AddContentWithState(cContent, State.Floating);
			}
		}
		
		/// <summary>
		/// Any change marks the module dirty. When an area's Size, EditableSize or Resource changes
		/// and that area is open in a viewer, the viewer's scene is resized to the new width and
		/// height. An area without terrain also has its tile grid resized, and the shared action
		/// manager is cleared afterwards.
		/// </summary>
		private void OnPreviewPropertyChangedHandler(object o, NWN2PropertyValueChangedEventArgs kArgs)
		{
			Module.Dirty = true;
			foreach (object oChangedObject in kArgs.ChangedObjects)
			{
				object oObject = oChangedObject;
				NWN2GameArea oArea = oObject as NWN2GameArea;
				if (oArea != null)
				{
					if (kArgs.PropertyName == "Size" || kArgs.PropertyName == "EditableSize" || kArgs.PropertyName == "Resource")
					{
						using (OEIWaitCursor kCursor = new OEIWaitCursor())
						{
							NWN2AreaViewer oAreaViewer = App.GetViewerForResource(oArea) as NWN2AreaViewer;
							if (oAreaViewer != null)
							{
								// The terrain flag passed to the display is the negation of
								// HasTerrain, read from the viewer's area; the size comes from the
								// changed object.
								NWN2NetDisplayManager.Instance.AreaResize(oAreaViewer.Area.Name, oAreaViewer.AreaNetDisplayWindow.Scene, true, !oAreaViewer.Area.HasTerrain, false, oArea.Size.Width, oArea.Size.Height, 0, 0, 0, 0);
								if ( !oArea.HasTerrain )
									oArea.Tiles.Resize(oArea.Size.Width, oArea.Size.Height);
								ActionManager.Manager.Clear();
							}
						}
					}
				}
				// Reassign the selection so the grid shows the changed values
				if (kArgs.PropertyName == "Area")
				{
					// Runs once per changed object. It casts the sender to a property grid, so the
					// handler must be attached to grids, as CreateNewPropertyPanel does.
					NWN2PropertyGrid gridControl = (o as NWN2PropertyGrid);
					gridControl.SelectedObjects = gridControl.SelectedObjects;
				}

			}
		}
		
		/// <summary>
		/// Empty body: no graph panel is made.
		/// </summary>
		public void CreateNewGraphPanel(object[] oObjects)
		{
		}
		#endregion

		#region NWN2 Events
		/// <summary>
		/// Called when an item leaves a watched collection. Version control is told first. If a tab
		/// shows the item, it is removed from whichever leaf holds it and then disposed; with no
		/// such tab, the method returns early.
		/// </summary>
		private void OnCollectionItemRemoved(OEIDictionaryWithEvents kCollection, object key, object value)
		{
			VersionControlManager.OnResourceRemoved(value);

			TabPage kTab = GetTabPageForObject(value);
			if (kTab == null)
				return;

			TabGroupLeaf kTargetLeaf = m_TabbedGroups.FirstLeaf();
			while (kTargetLeaf != null)
			{
				if (kTargetLeaf.TabPages.Contains(kTab))
				{
					kTargetLeaf.TabPages.Remove(kTab);
					break;
				}
				kTargetLeaf = m_TabbedGroups.NextLeaf(kTargetLeaf);
			}
			kTab.Dispose();
		}
		#endregion

		/// <summary>
		/// Refreshes every content whose control is a property grid, the main one included.
		/// </summary>
		public void RefreshAllPropertyGrids()
		{
			foreach (Content content in m_DockingManager.Contents)
			{
				NWN2PropertyGrid grid = content.Control as NWN2PropertyGrid;
				
				if ( grid != null )
				    grid.RefreshGrid();
			}
		}

		/// <summary>
		/// Removes every property grid content except the main window, and leaves other content
		/// kinds in place.
		/// </summary>
		private void PropertyGridCleanup()
		{
			// Cleanup deletable property grids
			ArrayList aContentsWithoutMain = new ArrayList();
			foreach (Content content in m_DockingManager.Contents)
			{
				if (content.Equals(m_PropertyWindow))
					continue;
				
				NWN2PropertyGrid grid = content.Control as NWN2PropertyGrid;
				
				if (grid != null)
					aContentsWithoutMain.Add(content);
			}
			
			// The collection is messed with when we close a Content.  Create a temp array
			// so it doesn't break.
			foreach (Content kContent in aContentsWithoutMain)
				m_DockingManager.Contents.Remove(kContent);
		}
		
		/// <summary>
		/// Counts only the extra grids, so the result is 0 when no grid other than the main one
		/// exists.
		/// </summary>
		public int GetNumberOfOpenPropertyGrids()
		{
			int iResult = 0;
			foreach (Content content in m_DockingManager.Contents)
			{
				if (content.Equals(m_PropertyWindow))
					continue;
				
				if (content.Control is NWN2PropertyGrid)
					iResult++;
			}
			return iResult;
		}
		
		/// <summary>
		/// Returns an undocked content that holds focus if there is one. Otherwise it returns the
		/// form itself when focus is anywhere inside it, and null if neither holds. A null docking
		/// manager gives null before the loop.
		/// </summary>
		private Control GetActivePopupWindow()
		{
			if ( m_DockingManager == null )
				return null;
			
			foreach (Content content in m_DockingManager.Contents)
			{
				if (content.Control != null && !content.IsDocked && content.Control.ContainsFocus)
					return content.Control;
			}
			
			if ( ContainsFocus )
				return this;
			
			return null;
		}
		
		protected override void Dispose(bool disposing)
		{
			// Releases components only on explicit disposal, before the base form tears down its controls.
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
	}
}

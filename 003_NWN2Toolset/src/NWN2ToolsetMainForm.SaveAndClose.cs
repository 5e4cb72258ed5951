using System;
using System.ComponentModel;
using System.IO;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Crownwood.DotNetMagic.Controls;
using Demeanor;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;
using OEILocalization;
using OEIShared.Actions;
using OEIShared.Downloader;
using OEIShared.IO;
using OEIShared.IO.TalkTable;
using OEIShared.NetDisplay;
using OEIShared.UI;
using OEIShared.Utils;
using QWhale.Editor;
using TD.SandBar;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace NWN2Toolset
{
	/// <summary>
	/// The main toolset mainform
	/// </summary>
	public partial class NWN2ToolsetMainForm : System.Windows.Forms.Form
	{
		[Browsable(false)]
		public NWN2.Views.NWN2PropertyGrid DefaultPropertyGrid
		{
			get { return m_NWN2PropertyGrid; }
		}

		private bool m_bDirty = false;

		/// <summary>
		/// Basic Satuses
		/// </summary>
		[Browsable(false)]
		public bool Dirty
		{
			get { return m_bDirty; }
			set { m_bDirty = value; }
		}

		/// <summary>
		/// Disables or enables the toolbar items in the view, which
		/// are disabled by default.
		/// </summary>
		private void UpdateCutCopyPasteUndoRedo()
		{
			// Every command item is disabled first, so each branch below only needs to switch on
			// what applies. With no focused control, all five stay off.
			System.Windows.Forms.Control cActiveControl = GetActivePopupWindow();
			
			if(undoToolStripMenuItem != null)
			{
				undoToolStripMenuItem.Enabled = false;
			}

			if(redoToolStripMenuItem != null)
			{
				redoToolStripMenuItem.Enabled = false;
			}

			if(cutToolStripMenuItem != null)
			{
				cutToolStripMenuItem.Enabled = false;
			}

			if(copyToolStripMenuItem != null)
			{
				copyToolStripMenuItem.Enabled = false;
			}

			if(pasteToolStripMenuItem != null)
			{
				pasteToolStripMenuItem.Enabled = false;
			}

			if(cActiveControl != null)
			{
				System.Windows.Forms.Control cClipboard;

				// A script editor in the focus chain takes precedence and answers undo, redo and
				// clipboard state from its own buffer instead of the shared action manager.
				if(CommonUtils.DoesFocusChainContainTypes(cActiveControl, out cClipboard,
					new System.Type[]{typeof(SyntaxEdit)}))
				{
					if (cClipboard is SyntaxEdit)
					{
						SyntaxEdit sectEditor = cClipboard as SyntaxEdit;

						// The five edit items are dereferenced here without the null checks used
						// above. So this branch and the one below assume all five items exist.
						undoToolStripMenuItem.Enabled = sectEditor.Source.CanUndo();
						redoToolStripMenuItem.Enabled = sectEditor.Source.CanRedo();
						cutToolStripMenuItem.Enabled = sectEditor.Selection.CanCut();
						copyToolStripMenuItem.Enabled = sectEditor.Selection.CanCopy();
						pasteToolStripMenuItem.Enabled = sectEditor.Selection.CanPaste();
					}
				}
				else
				{
					bool bCut = true;
					bool bPaste = true;

					bool bControlCanCut = false;
					bool bControlCanPaste = false;

					//get some informatino about the control stuff first
					if(CommonUtils.HandleDefaultCanPaste(cActiveControl, out 
						bControlCanPaste))
					{
						if(bControlCanPaste)
						{
							bPaste = false;
						}
					}

					if(CommonUtils.HandleDefaultCanCut(cActiveControl,out 
						bControlCanCut))
					{
						if(bControlCanCut)
						{
							bCut = false;
						}
					}
					
					// Outside a script editor, undo and redo follow the global action manager,
					// whose context is switched per viewer tab.
					undoToolStripMenuItem.Enabled = ActionManager.Manager.HasUndoAction;
					
					redoToolStripMenuItem.Enabled = ActionManager.Manager.HasRedoAction;


					if(CommonUtils.DoesFocusChainContainTypes(cActiveControl, out cClipboard,
						new System.Type[]{typeof(IClipboardSupport)}))
					{
						IClipboardSupport cSupport = cClipboard as IClipboardSupport;

						if(bCut)
						{
							cutToolStripMenuItem.Enabled = cSupport.CanCut;
							copyToolStripMenuItem.Enabled = cSupport.CanCopy;
						}
						else
						{
							// Copy is enabled from the cut answer here, so copy and cut always
							// toggle together on this path.
							cutToolStripMenuItem.Enabled = bControlCanCut;
							copyToolStripMenuItem.Enabled = bControlCanCut;
						}

						if(bPaste)
						{
							pasteToolStripMenuItem.Enabled = cSupport.CanPaste;
						}
						else
						{
							pasteToolStripMenuItem.Enabled = bControlCanPaste;
						}
					}
					else
					{
						cutToolStripMenuItem.Enabled = bControlCanCut;
						copyToolStripMenuItem.Enabled = bControlCanCut;
						pasteToolStripMenuItem.Enabled = bControlCanPaste;
					}
				}
			}
		}

		/// <summary>
		/// Disables or enables the face contraint tools
		/// </summary>
		private void EnableFaceContraintTools()
		{
			if(m_FaceConstraintToolItem != null)
			{				
				if(NWN2CampaignManager.Instance.ActiveCampaign != null)
				{
					m_FaceConstraintToolItem.Enabled = true;					
				}
				else
				{
					m_FaceConstraintToolItem.Enabled = false;		
				}
			}			
		}		

		/// <summary>
		/// MUST use this function to ensure the file you're saving is not READONLY.
		/// 
		/// Will return true if saving is ok
		/// </summary>
		bool IsFileOverWritable(string sFilename)
		{
			// A file that does not exist yet can always be written, so a first save is never
			// blocked.
			if(!File.Exists(sFilename))
				return true;

			FileAttributes atts = File.GetAttributes(sFilename);

			if((atts & FileAttributes.ReadOnly) != 0)
				return false;

			return true;
		} //IsFileOverWritable
	
		//---------------------------------------------------------------------
		public bool CloseModule(bool bUseVersionControlManager)
		{		
			// Version control may veto the close, and that veto is taken before any state is torn
			// down. A false return leaves the module fully open.
			if(bUseVersionControlManager)
			{
				if(false == VersionControlManager.OnModuleClosing())
				{
					return false;
				}
			}
			
			// Teardown order: drop the campaign and the tab sequence, then undo history and the
			// clipboard commands, then content and the property panel. The module itself is closed
			// last of these.
			NWN2CampaignManager.Instance.ActiveCampaign = null;
			m_TabbedGroups.RootSequence.Clear();
			
			ActionManager.Manager.Clear();
			UpdateCutCopyPasteUndoRedo();
			ContentManager.Clear();
			
			CreateNewPropertyPanel(null, null, false, RMManager.GetString(this.GetType(), "Property_Panel_Nothing_Selected" ));		
			
			Module.CloseModule();

			if(bUseVersionControlManager)
			{
				// The closed notification is only sent after the module has actually closed, and
				// only when the closing notification was sent as well.
				VersionControlManager.OnModuleClosed();
			}

			ClearHandlersForGameResourceContainer(Module);
	
			// Module is used unguarded above, so this null check only protects the Dispose call.
			if(Module != null)
			{
				Module.Dispose();
			}
			
			return true;
		} //CloseModule
		
		/// <summary>
		/// Saves all active files to the save dir.
		/// </summary>
		private void SaveActiveFiles(bool bAutoSave)
		{
			TabGroupLeaf firstLeaf = m_TabbedGroups.FirstLeaf();

			if(firstLeaf == null)
			{
				// The exception is thrown and caught straight away just to show its text and stack
				// in a message box. The loop below then runs zero times.
				try
				{
					throw new System.Exception(StringEncryptor.ᐁ ("ᒽᓛᓢᓒᓗᓐᒉᓝᓘᒉᓜᓊᓟᓎᒉᓊᓕᓕᒉᓟᓒᓎᓠᓎᓛᓜᒕᒉᓋᓞᓝᒉᓝᓑᓎᓛᓎᒉᓊᓛᓎᒉᓗᓘᒉᓕᓎᓊᓟᓎᓜᒉᓒᓗᒉᓝᓑᓎᒉᓝᓊᓋᒉᓖᓊᓗᓊᓐᓎᓛᒊᒉᒽᓑᓒᓜᒉᓠᓒᓕᓕᒉᓛᓎᓜᓞᓕᓝᒉᓒᓗᒉᓝᓑᓒᓗᓐᓜᒉᓗᓘᓝᒉᓋᓎᓒᓗᓐᒉᓜᓊᓟᓎᓍᒗᒉᒲᒉᓜᓞᓐᓐᓎᓜᓝᒉᓢᓘᓞᒉᓝᓛᓢᒉᓜᓊᓟᓒᓗᓐᒉᓋᓢᒉᓖᓊᓗᓞᓊᓕᓕᓢᒉᓌᓕᓘᓜᓒᓗᓐᒉᓝᓊᓋᓜᒗ"));
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.ToString());
				}
			}
			
			// The last answer from one viewer's save prompt is passed to the next viewer. This
			// lets a choice made once carry across all open tabs.
			OEIMessageBoxResult eResult = OEIMessageBoxResult.None;
			
			while(firstLeaf != null)
			{
				foreach(TabPage page in firstLeaf.TabPages)
				{
					INWN2Viewer pViewer = page.Control as INWN2Viewer;
					
					if(pViewer != null)
					{
						eResult = pViewer.SaveContents(bAutoSave, eResult);
					}
				}
				
				firstLeaf = m_TabbedGroups.NextLeaf(firstLeaf);
			}
		} //SaveActiveFiles
		
		/// <summary>
		/// Saves all the active files in the viewers directory
		/// </summary>
		private void BakeActiveFiles()
		{
			TabGroupLeaf pLeaf = m_TabbedGroups.FirstLeaf();

			if(pLeaf == null)
			{
				try
				{
					throw new System.Exception(StringEncryptor.ᐁ("ᒽᓛᓢᓒᓗᓐᒉᓝᓘᒉᓜᓊᓟᓎᒉᓊᓕᓕᒉᓟᓒᓎᓠᓎᓛᓜᒕᒉᓋᓞᓝᒉᓝᓑᓎᓛᓎᒉᓊᓛᓎᒉᓗᓘᒉᓕᓎᓊᓟᓎᓜᒉᓒᓗᒉᓝᓑᓎᒉᓝᓊᓋᒉᓖᓊᓗᓊᓐᓎᓛᒊᒉᒽᓑᓒᓜᒉᓠᓒᓕᓕᒉᓛᓎᓜᓞᓕᓝᒉᓒᓗᒉᓝᓑᓒᓗᓐᓜᒉᓗᓘᓝᒉᓋᓎᓒᓗᓐᒉᓜᓊᓟᓎᓍᒗᒉᒲᒉᓜᓞᓐᓐᓎᓜᓝᒉᓢᓘᓞᒉᓝᓛᓢᒉᓜᓊᓟᓒᓗᓐᒉᓋᓢᒉᓖᓊᓗᓞᓊᓕᓕᓢᒉᓌᓕᓘᓜᓒᓗᓐᒉᓝᓊᓋᓜᒗ"));
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.ToString());
				}
			}
			
			while(pLeaf != null)
			{
				foreach(TabPage page in pLeaf.TabPages)
				{
					// Only area viewers are baked; other viewer types are skipped.
					NWN2AreaViewer pViewer = page.Control as NWN2AreaViewer;
					
					if(pViewer != null)
					{
						pViewer.BakeContents();
					}
				}
				
				pLeaf = m_TabbedGroups.NextLeaf(pLeaf);
			}
		} //BakeActiveFiles
		
		/// <summary>
		/// This function will save the working module to the current save area
		/// </summary>
		public void SaveModule(string sFilename, ModuleLocationType eType, 
			bool bAutoSave)
		{
			// The warning about converting a directory module to a single file appears only on
			// manual saves. Autosave proceeds silently.
			if( eType == ModuleLocationType.File &&
				Module.LocationType == ModuleLocationType.Directory 
				&& !bAutoSave)
			{
				if (MessageBox.Show(RMManager.GetString(this.GetType(),"ModuleUpgradeToSingleFileQuestion"), 
					RMManager.GetString(this.GetType(), "ModuleUpgradeToSingleFileTitle"), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}
			
			// The entry area counts as missing when it is unset, has an empty resref, is a
			// missing-resource placeholder, or is not a directory entry whose file exists on disk.
			bool bDoesNotHaveEntryArea = Module.ModuleInfo.EntryArea == null ||
				Module.ModuleInfo.EntryArea.ResRef.IsEmpty() || 
				(Module.ModuleInfo.EntryArea is MissingResourceEntry);
			
			if(!bDoesNotHaveEntryArea)
			{
				DirectoryResourceEntry drEntryArea = Module.ModuleInfo.
					EntryArea as DirectoryResourceEntry;
				
				if(drEntryArea == null ||
					!File.Exists(drEntryArea.Filename))
				{
					bDoesNotHaveEntryArea = true;
				}
			}
			
			// Unlike the conversion prompt, this warning also appears during autosave. Choosing No
			// aborts the save before anything is written.
			if(bDoesNotHaveEntryArea)
			{
				if (MessageBox.Show(RMManager.GetString(this.GetType(),
					"MissingEntryAreaWarning"), 
					RMManager.GetString(this.GetType(), "MissingEntryAreaTitle"), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}

			using(new OEIWaitCursor())
			{
				// Open viewers are saved before campaign data and the module serialization, so the
				// written module includes unsaved editor changes.
				SaveActiveFiles(bAutoSave);
				
				if(NWN2CampaignManager.Instance.ActiveCampaign != null)
				{
					NWN2CampaignManager.Instance.ActiveCampaign.SaveBlueprints();
					this.ContentManager.SaveCampaignList(NWN2CampaignManager.Instance.ActiveCampaign.Repository, true);
				}
				
				// to do a fast-verification before saving
				RunVerification(NWN2ModuleVerificationType.Fast);
				
				switch(eType)
				{
					case ModuleLocationType.File:
					{
						Module.ChangeToFileAndSave(sFilename);
					}break;
					
					case ModuleLocationType.Directory:
					{
						Module.ChangeToDirectoryAndSave(sFilename);
					}break;
					
					case ModuleLocationType.Temporary:
					{
						Module.OEISerialize(sFilename);
					}break;
					
					default:
					{
						throw new Exception(StringEncryptor.ᐁ ("ᒾᓗᓔᓗᓘᓠᓗᒉᓖᓘᓍᓞᓕᓎᒉᓕᓘᓌᓊᓝᓒᓘᓗᒉᓝᓢᓙᓎ"));
					}
				}

				// Copying dtNow into dtTestTime resets the autosave reference time that AutoSavetimerMayRun
				// measures the interval from.
				dtTestTime = dtNow;
				
				Module.Name = Path.GetFileNameWithoutExtension(sFilename);

				//at this point we know we successfully saved so make sure the content manager knows about any new files
				ContentManager.InitializeModule(Module.Repository);
			}
		} //SaveModule
		
		/// <summary>
		/// Save the working module to the read-only save area
		/// </summary>
		public void BakeModule(string sFilename, ModuleLocationType eType, bool bSaveModule)
		{
			// Baking asks this question whenever the module is a directory and the target is a
			// single file, including when bSaveModule is false.
			if( eType == ModuleLocationType.File && 
				Module.LocationType == ModuleLocationType.Directory)
			{
				if (MessageBox.Show(RMManager.GetString(this.GetType(),
					"ModuleJournalBakeAndSaveToSingleFileQuestion"), 
					RMManager.GetString(this.GetType(), "ModuleJournalBakeAndSaveToSingleFileTitle"), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return ;
				}
			}

			using(new OEIWaitCursor())
			{
				BakeActiveFiles();
				
				if(bSaveModule)
				{
					if(NWN2CampaignManager.Instance.ActiveCampaign != null)
					{
						NWN2CampaignManager.Instance.ActiveCampaign.SaveBlueprints();
						App.ContentManager.SaveCampaignList(NWN2CampaignManager.Instance.ActiveCampaign.Repository, true);
					}
					
					// to do a fast-verification before saving
					RunVerification(NWN2ModuleVerificationType.Fast);
					
					switch(eType)
					{
						case ModuleLocationType.File:
						{
							Module.ChangeToFileAndSave(sFilename);
						}break;
						
						case ModuleLocationType.Directory:
						{
							Module.ChangeToDirectoryAndSave(sFilename);
						}break;
						
						// For a temporary location, baking writes no module file, but ca and
						// Module.Name are still updated below.
						case ModuleLocationType.Temporary:
						{
						}break;
						
						default:
						{
							throw new Exception(StringEncryptor.ᐁ ("ᒾᓗᓔᓗᓘᓠᓗᒉᓖᓘᓍᓞᓕᓎᒉᓕᓘᓌᓊᓝᓒᓘᓗᒉᓝᓢᓙᓎ"));
						}
					}

					dtTestTime = dtNow;

					Module.Name = Path.GetFileNameWithoutExtension(sFilename);
				}
			}
		} //BakeModule
		
		/// <summary>
		/// Updates the active display window, the undo context and the
		/// property panel for the newly selected viewer page
		/// </summary>
		void tabbedViewers_PageChanged(TabbedGroups lTab, TabPage lPage)
		{
			// A null page is ignored, so the undo context and the property panel keep their
			// previous state.
			if(lPage == null)
				return;

			INWN2Viewer pViewer = lPage.Control as INWN2Viewer;

			NWN2AreaViewer pAreaViewer = lPage.Control as NWN2AreaViewer;
			NWN2ConversationViewer pConversationViewer = lPage.Control as NWN2ConversationViewer;
			NWN2ScriptViewer pScriptViewer = lPage.Control as NWN2ScriptViewer;
			NWN2JournalViewer pJournalViewer = lPage.Control as NWN2JournalViewer;
			NWN2FactionViewer pFactionViewer = lPage.Control as NWN2FactionViewer;
			NWN2TwoDAViewer pTWODAViewer = lPage.Control as NWN2TwoDAViewer;

			object[] oSelected = new object[1];
			oSelected[0] = null;
			object oAssociatedObject = null;
			string sPropertyPanelHeader = RMManager.GetString(this.GetType(), "Property_Panel_Nothing_Selected" );

			//set the netdisplay window to active so the Scene tab gets the 
			//properties
			NetDisplayWindow pWindow = null;
			// Only the area viewer on the newly shown page gets an active display window. Every
			// other area viewer in the active leaf is marked inactive below.
			if(pAreaViewer != null)
			{
				pWindow = pAreaViewer.ElectronPanel.NDWindow;
				if(pWindow != null)
					pWindow.ActiveWindow = true;
			}

			//look at all current viewers, and set windows to inactive
			for(int nIndex = 0; nIndex < lTab.ActiveLeaf.TabPages.Count; nIndex++)
			{
				TabPage pPage = lTab.ActiveLeaf.TabPages[nIndex];
				if(pPage != lPage)
				{
					NWN2AreaViewer pView = pPage.Control as NWN2AreaViewer;
					if(pView != null && pView.ElectronPanel.NDWindow != null)
					{
						NetDisplayWindow pTmp = pView.ElectronPanel.NDWindow;
						// Skipping pWindow keeps the window activated above active even if another
						// page shares it.
						if(pTmp != pWindow)
							pTmp.ActiveWindow = false;
					}
				}
			}

			bool bEnabled = true;

			if(pAreaViewer != null)
			{
				oSelected[0] = pAreaViewer.Area;
				m_View_AreaContents.Area = pAreaViewer.Area;
					
				sPropertyPanelHeader = pAreaViewer.Area.Name + StringEncryptor.ᐁ("ᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = m_View_AreaContents.Area;

				// When objects are already selected in the area, the property panel is left as it
				// is rather than being replaced by the area's properties.
				bEnabled = (pAreaViewer.SelectedNDOs.Count == 0);
			}

			if(pConversationViewer != null)
			{
				oSelected[0] = pConversationViewer.Conversation;
					
				sPropertyPanelHeader = pConversationViewer.Conversation.Name +
					StringEncryptor.ᐁ("ᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = pConversationViewer.Conversation;
			}

			if(pScriptViewer != null)
			{
				oSelected[0] = pScriptViewer.Script;
					
				sPropertyPanelHeader = pScriptViewer.Script.Name +
					StringEncryptor.ᐁ("ᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = pScriptViewer.Script;
			}

			if(pJournalViewer != null)
			{
				oSelected[0] = pJournalViewer.Journal;
					
				sPropertyPanelHeader = StringEncryptor.ᐁ("ᒳᓘᓞᓛᓗᓊᓕᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = pJournalViewer.Journal;
			}

			if(pFactionViewer != null)
			{
				oSelected[0] = pFactionViewer.Faction;
					
				sPropertyPanelHeader = StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = pFactionViewer.Faction;
			}

			// If a control matched more than one viewer type, the later blocks would overwrite the
			// earlier ones, so the last match wins.
			if(pTWODAViewer != null)
			{
				oSelected[0] = pTWODAViewer.File;
				sPropertyPanelHeader = pTWODAViewer.File.Name +	StringEncryptor.ᐁ("ᒉᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
				oAssociatedObject = pTWODAViewer.File;
			}

			//Set up Undo to work with this context
			ActionManager.Manager.SwitchContext(oAssociatedObject);
			
			if (pViewer != null)
				pViewer.OnViewerFocused();

			// A page that is not a known viewer leaves the property panel unchanged, but the undo
			// context still switches to null.
			if(oSelected[0] != null)
			{
				if(bEnabled)
					CreateNewPropertyPanel(oSelected, oAssociatedObject, false, sPropertyPanelHeader );
			}
		} //tabbedViewers_PageChanged

		/// <summary>
		/// Event that handles closing the tabbed views
		/// </summary>
		private void tabbedViewers_TabGroupCloseRequest(TabbedGroups sender, 
			TGCloseRequestEventArgs e)
		{
			e.Cancel = !CloseViewer(e.TabPage, true);
		} //tabbedViewers_TabGroupCloseRequest
		
		public void tabbedViewers_OnContextMenuShowing(TabbedGroups tg, 
			TGCloseRequestEventArgs e)
		{
			e.Cancel = false;
		} 
		
		/// <summary>
		/// Will try to close a viewer.
		/// </summary>
		public void CloseViewer(INWN2Viewer cViewer, bool bForceNoSave)
		{
			TabGroupLeaf leaf = m_TabbedGroups.FirstLeaf();
			
			while(leaf != null)
			{
				foreach(TabPage page in leaf.TabPages)
				{
					if(page.Control == cViewer)
					{
						// The flag is inverted because the private overload takes "allow save
						// dialog". Forcing no save therefore suppresses the dialog.
						if(CloseViewer(page, !bForceNoSave))
						{
							leaf.TabPages.Remove(page);
						}
                        // Returns after the first matching page whether or not it closed, so at
                        // most one tab is affected.
                        return;
					}
				}
				
				leaf = m_TabbedGroups.NextLeaf(leaf);
			}
		} //CloseViewer

		/// <summary>
		/// Will try to close a viewer.  Returns true if viewer closed
		/// </summary>
		bool CloseViewer(TabPage page, bool bAllowSaveDialog)
		{
			// pViewer is used unguarded further down, so this path expects every page control to
			// be an INWN2Viewer.
			INWN2Viewer pViewer = page.Control as INWN2Viewer;

			if (pViewer != null)
			{
				if (false == VersionControlManager.OnResourceClosing(pViewer.ViewedResource))
				{
					return false;
				}
			}

			NWN2AreaViewer pAreaViewer = page.Control as NWN2AreaViewer;
			
			using(new OEIWaitCursor())
			{
				if(pAreaViewer != null)
				{
					// Selections are cleared and the property grid is emptied before the viewer
					// closes, so neither keeps referring to objects that are about to be disposed.
					pAreaViewer.SelectedNDOs.Clear();
					pAreaViewer.SelectedInstances.Clear();
				}
				
				m_NWN2PropertyGrid.SelectedObjects = null;
				
				if(pViewer.Close(bAllowSaveDialog))
				{
					if(pAreaViewer != null)
					{
						m_View_AreaContents.Area = null;
					}
					
					VersionControlManager.OnResourceClosed(pViewer.ViewedResource);
					
					ActionManager.Manager.RemoveContext(pViewer.UndoAssociatedObject);
					// The page is detached from its control before the viewer is disposed. A
					// forced collection then runs to release the viewer's resources straight away.
					page.Control = null;
					((IDisposable)pViewer).Dispose();
					
					GC.Collect();
					
					return true;
				}
			}

			return false;
		} //CloseViewer
		
		/// <summary>
		/// Notification on quit
		/// </summary>
		private void OnMainQuit(object o, EventArgs e)
		{
		} //OnMainQuit

		/// <summary>
		/// Called during quit
		/// </summary>
		private static void OnMainForm_Exit(object o, EventArgs e)
		{
			// Exit may also be raised on other threads. Teardown runs only on the thread whose id
			// is stored in m_iLoadingThread.
			if (System.Threading.Thread.CurrentThread.ManagedThreadId == m_iLoadingThread)
			{
				App.Module.CloseModule();
				
				if(ScriptCompiler != null)
				{
					((IDisposable)ScriptCompiler).Dispose();
					ScriptCompiler = null;
				}
				
				// Plugins are unloaded after the display manager shuts down, the module is
				// disposed, and plugin shutdown comes last of all.
				NWN2NetDisplayManager.Instance.Shutdown();
				s_cPluginManager.UnloadPlugins();
				
				TalkTable.Instance.Dispose();

				App.Module.Dispose(true);										
				
				s_cPluginManager.ShutdownPlugins();
			}
		} //OnMainForm_Exit

		/// <summary>
		/// Update the Managed Display
		/// </summary>
		private static void OnDisplayUpdate(object o, EventArgs e)
		{			
			NWN2NetDisplayManager.Instance.Update();
			
			DirectInputWrapper.Instance.Update();
		} //OnDisplayUpdate

		/// <summary>
		/// File autosaving timer
		/// </summary>
		private void OnAutoSaveTimer(object o, EventArgs e)	
		{	
			// dtBeat keeps the previous tick time before dtNow records the current one.
			dtBeat =  dtNow;	

			dtNow =  DateTime.Now;

			// An autosave is skipped if one is already running, if the interval has not passed, or
			// if any threaded progress dialog is already open.
			if(NWN2ToolsetPreferences.Instance.General.Autosave && AutoSavetimerMayRun() && 
				OEIShared.UI.ThreadedProgressDialog.RunningInstance == null)
			{
				try
				{
					// Invoke runs the autosave on the UI thread and blocks this handler until the
					// dialog closes.
					this.Invoke(new AutosaveDelegate(AutosaveTimerThread));
				}
				catch(Exception exc)
				{
					MessageBox.Show(RMManager.GetString(this.GetType(),"AutoSaveError_DispositionIndeterminateTitle") + exc.ToString(), 
						RMManager.GetString(this.GetType(),"AutoSaveError_DispositionIndeterminateMessage"));
				}
			}
		} //OnAutoSaveTimer

		/// <summary>
		/// Returns true when no autosave is running and the autosave
		/// interval has passed since the last save
		/// </summary>
		private static bool AutoSavetimerMayRun()
		{
			if(App.m_bAutosaveDisabled)
			{
				return false;
			}

			// The interval is in minutes. For example, with ca at 10:00 and an interval of 15,
			// this returns true only when dtNow is after 10:15.
			if(dtTestTime.AddMinutes(NWN2ToolsetPreferences.Instance.General.AutosaveInterval).CompareTo(dtNow) < 0)
			{
				return true;
			}

			return false;
		} //AutoSavetimerMayRun

		/// <summary>
		/// Runs the autosave behind a progress dialog
		/// </summary>
		private void AutosaveTimerThread()
		{
			try
			{
				// m_bAutosaveDisabled stays true while the dialog is shown, which blocks re-entrant autosaves. The
				// finally block clears it even if the dialog throws.
				m_bAutosaveDisabled = true;

				ThreadedProgressDialog cDialog = new ThreadedProgressDialog();
				cDialog.Text = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒪᓞᓝᓘᒼᓊᓟᓎᓈᓌᒹᓛᓘᓐᓛᓎᓜᓜᒭᓒᓊᓕᓘᓐᓈᒽᓎᓡᓝ"));
				cDialog.Message = RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒪᓞᓝᓘᒼᓊᓟᓎᓈᓌᒹᓛᓘᓐᓛᓎᓜᓜᒭᓒᓊᓕᓘᓐᓈᒶᓎᓜᓜᓊᓐᓎ"));
				cDialog.WorkerThread = new ThreadedProgressDialog.WorkerThreadDelegate(DoAutosave);
				cDialog.ShowDialog();
			}
			finally
			{
				m_bAutosaveDisabled = false;
			}
		} //AutosaveTimerThread

		/// <summary>
		/// Called when the module changes
		/// </summary>
		private void OnModuleChanged(object o, ModuleChangedEventArgs e)
		{
			NWN2GlobalBlueprintManager.Instance.Module = Module;
			
			m_View_Blueprint.Module = Module;
			
			m_View_GameModuleExplorer.GameResourceContainer = Module;
			m_View_GameModuleExplorer_ConversationOnly.GameResourceContainer = Module;
			m_View_GameModuleExplorer_ScriptOnly.GameResourceContainer = Module;
			
			m_View_AreaContents.Area = null;
			
			// The old module's undo context is removed so its history cannot be replayed against
			// the new module.
			ActionManager.Manager.RemoveContext(e.OldModule);
			this.Invoke(new ChangeNameDelegate(ChangeApplicationNameThread), new object[]{RMManager.GetString(this.GetType(),"AppNameWithModule") + Module.Name});
			// The name handler is attached to each new module on every change.
			Module.NameChanged += new NWN2Toolset.Data.NameChangedEventHandler(Module_NameChanged);
		} //OnModuleChanged

		private void Module_NameChanged(object sender, NWN2Toolset.Data.NameChangedEventArgs e)
		{
			// Goes through Invoke because the name change may be raised off the UI thread.
			this.Invoke(new ChangeNameDelegate(ChangeApplicationNameThread), new object[]{RMManager.GetString(this.GetType(),"AppNameWithModule") + e.NewName});
		}

		private void ChangeApplicationNameThread(string sName)
		{
			this.Text = sName;
		}

		void OnCurrentCampaignChanged(NWN2.Data.Campaign.NWN2Campaign sender, NWN2.Data.Campaign.NWN2Campaign cNewCampaign)
		{
			m_View_ConversationList.GameResourceContainer = cNewCampaign;
			m_View_ScriptList.GameResourceContainer = cNewCampaign;
		}
	}
}

/*
 * Handles autosave, closing the form, creating resources from templates, verification, and keeping
 * toolbar and menu check marks in step with viewer state. DoAutosave keeps a numbered, rotating
 * set of module copies in a savecache folder under the module's repository, then restores the
 * module's name and location type. The close handler can save or cancel, then clears selections
 * and stores the toolbar layout before preferences shut down. Mouse-mode and show/hide handlers
 * write to the static NWN2AreaViewer.MouseMode and the display manager; their popup handlers read
 * state back into the check marks. Blueprint selection feeds UpdateGhostObjectAndMouseMode, which
 * sets the ghost object the active area viewer paints with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using GlacialComponents.Controls;
using NWN2Toolset;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Plugins;
using OEILocalization;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.IO;
using TD.SandBar;

namespace NWN2Toolset
{
	public partial class NWN2ToolsetMainForm : Form
	{
		#region AutoSave and verification    
		/// <summary>
		/// Saves a copy of the current module to the first free numbered autosave file, or rotates
		/// the existing copies when every slot is taken. Errors are shown to the user and are not
		/// rethrown.
		/// </summary>
		private void DoAutosave()
		{
			// The autosave writes the module under another path, so the finally block renames it
			// back to this name afterwards.
			string strOriginalModuleName = m_Module.FileName;
			try
			{
				string filePath = null;
				// The base path gets no extension; copy numbers and ".mod" are added later. For a
				// module named "Keep", copy 2 is savecache\Keep_autosaved_module2.mod; a module
				// with an empty name uses unnamed_autosaved_module.
				if (m_Module.Name == string.Empty)
				{
					filePath = Path.Combine(m_Module.Repository.DirectoryName, "savecache");
					filePath = Path.Combine(filePath, "unnamed_autosaved_module");
				}
				else
				{
					filePath = Path.Combine(m_Module.Repository.DirectoryName, "savecache");
					filePath = Path.Combine(filePath, m_Module.Name) + "_autosaved_module";
				}

				// -1 means no free slot was found.
				int saveCopy = -1;
				// The lowest missing number wins, so gaps are filled first: with copies 1 and 3 on
				// disk, copy 2 is written.
				for (int i = 0; i < NWN2ToolsetPreferences.Instance.General.AutosaveCopies; ++i)
				{
					string path = filePath + (i + 1) + ".mod";
					if (!File.Exists(path))
					{
						saveCopy = i + 1;
						break;
					}
				}

				// if we didn't find an open spot, rename all the files        
				if (saveCopy == -1)
				{
					// Rotation drops the oldest copy and shifts the rest down one. With
					// AutosaveCopies = 3: file 1 is deleted, 2 becomes 1, 3 becomes 2, and the new
					// save goes to 3.
					File.Delete(filePath + 1 + ".mod");

					for (int i = 1; i < NWN2ToolsetPreferences.Instance.General.AutosaveCopies; ++i)
					{
						File.Move(filePath + (i + 1) + ".mod", filePath + i + ".mod");
					}
					saveCopy = NWN2ToolsetPreferences.Instance.General.AutosaveCopies;
				}

				// SaveModule is called with its own location type, so the previous value is
				// written back once the save is done.
				ModuleLocationType eOldLocationType = Module.LocationType;

				GC.Collect();

				// Directory-based modules are autosaved as a single .mod file, while temporary
				// modules keep the Temporary type. Any other location type saves nothing.
				switch (Module.LocationType)
				{
					case ModuleLocationType.File:
					{
						SaveModule(filePath + saveCopy + ".mod", ModuleLocationType.File, true);
						break;
					}
					case ModuleLocationType.Directory:
					{
						SaveModule(filePath + saveCopy + ".mod", ModuleLocationType.File, true);
						break;
					}
					case ModuleLocationType.Temporary:
					{
						SaveModule(filePath + saveCopy + ".mod", ModuleLocationType.Temporary, true);
						break;
					}
				}
				Module.LocationType = eOldLocationType;
			}
			catch (Exception e)
			{
				// The full exception text is appended to the localized message.
				MessageBox.Show(RMManager.GetString(GetType(), "IDS_AUTOSAVE_MODULE_ERROR") + e.ToString(), 
					RMManager.GetString(GetType(), "IDS_TITLE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// This has its own try so that a failed rename shows its own message and does not
				// hide the earlier one. It runs even when the save threw.
				try
				{
					// module might have switched to in-temp view mode
					// so need to switch it back
					Module.RenameModule(strOriginalModuleName);
				}
				catch (Exception e)
				{
					MessageBox.Show(RMManager.GetString(GetType(), "IDS_MODULE_RENAME_ERROR") + e.ToString(), 
						RMManager.GetString(GetType(), "IDS_TITLE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Set in finally, so it is updated after a failed autosave as well as after a
				// successful one.
				dtTestTime = dtNow;
			}
		}

		#endregion

		#region save and dispose
		private void NWN2ToolsetMainForm_Closing(object sender, CancelEventArgs e)
		{
			// Closing goes ahead unless the user picks Cancel at the prompt or the save fails.
			// Answering No closes without saving.
			e.Cancel = false;

			if (Module.Dirty)
			{
				DialogResult oResult = MessageBox.Show(RMManager.GetString(GetType(), "IDS_MODULE_DIRTY_NEED_TO_RESAVE"),
					RMManager.GetString(GetType(), "IDS_TITLE_WARN"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if (oResult == DialogResult.Yes)
				{
					// A failed or cancelled save keeps the toolset open, so the changes are not lost.
					if (false == DoMenuFileSave())
					{
						e.Cancel = true;
						return;
					}
				}
				else if (oResult == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}

			// Selections in every area viewer are emptied before the form goes away.
			List<NWN2AreaViewer> aViewers = GetAllAreaViewers();

			for (int i = 0; i < aViewers.Count; i++)
			{
				aViewers[i].SelectedNDOs.Clear();
				aViewers[i].SelectedInstances.Clear();
			}

			//This will prevent errors from happening if winforms tries to show the property grid on form closing (which isn't supposed to happen)
			m_NWN2PropertyGrid.SelectedObjects = null;

			//Need to save off the current layout before we get distracted by campaigns.
			NWN2ToolsetPreferences.Instance.General.ToolbarLayout = sandBarManager1.GetLayout(true);

			// Runs last, after the toolbar layout has been stored into the preferences it shuts
			// down.
			NWN2ToolsetPreferences.Instance.Shutdown(App.m_DockingManager);
		}
		#endregion

		#region CreateResourceFromTemplate
		/// <summary>
		/// Copies a template file into the container's repository directory under a fresh temporary
		/// name, registers it, and returns the new area, conversation or script. Only .ARE, .DLG
		/// and .NSS are accepted, in any case; other extensions throw. If a file already exists at
		/// the target path, nothing is copied and null is returned.
		/// </summary>
		public object CreateResourceFromTemplate(string sFilename, INWN2GameResourceContainer cContainer)
		{
			// Example: "blank.are" gives "ARE". The extension is upper-cased here, so the exact,
			// case-sensitive checks further down still match.
			string sExtension = Path.GetExtension(sFilename).TrimStart(new char[] { '.' }).ToUpper();
			string sTemporaryName = null;

			if (string.Compare(sExtension, "ARE", true) == 0)
			{
				sTemporaryName = cContainer.GetTemporaryName(ModuleResourceType.Area);
			}
			else if (string.Compare(sExtension, "DLG", true) == 0)
			{
				sTemporaryName = cContainer.GetTemporaryName(ModuleResourceType.Conversation);
			}
			else if (string.Compare(sExtension, "NSS", true) == 0)
			{
				sTemporaryName = cContainer.GetTemporaryName(ModuleResourceType.Script);
			}
			else
			{
				throw new Exception("ERROR: CreateNewFile type is not setup.");
			}

			// The new file keeps the template's extension in upper case, for example "<temporary
			// name>.ARE".
			string sNewPath = Path.Combine(cContainer.Repository.DirectoryName, sTemporaryName + "." + sExtension);
			if (!File.Exists(sNewPath))
			{
				File.Copy(sFilename, sNewPath);
				// Clears the read-only flag copied from the template so the new resource can be
				// written to.
				File.SetAttributes(sNewPath, File.GetAttributes(sNewPath) & ~FileAttributes.ReadOnly);

				// The file is entered in the repository's resource list before the typed object is
				// built and added to the container.
				cContainer.Repository.Resources.Add(new DirectoryResourceEntry(sTemporaryName + "." + sExtension, cContainer.Repository));

				if (sExtension == "ARE")
				{
					NWN2GameArea cArea = new NWN2GameArea(sTemporaryName, cContainer.Repository.DirectoryName, cContainer.Repository);
					// The container's AddResource result is what gets returned; the "as" cast
					// gives null if it returns another type.
					cArea = cContainer.AddResource(cArea) as NWN2GameArea;

					return cArea;
				}
				else if (sExtension == "DLG")
				{
					NWN2GameConversation cConversation = new NWN2GameConversation(sTemporaryName, cContainer.Repository.DirectoryName, cContainer.Repository);
					cConversation = cContainer.AddResource(cConversation) as NWN2GameConversation;

					return cConversation;
				}
				else if (sExtension == "NSS")
				{
					NWN2GameScript cScript = new NWN2GameScript(sTemporaryName, cContainer.Repository.DirectoryName, cContainer.Repository);
					cScript = cContainer.AddResource(cScript) as NWN2GameScript;

					return cScript;
				}
				else
				{
					throw new Exception("ERROR: CreateNewFile type is not setup.");
				}
			}

			return null;
		}
		#endregion

		#region Verification

		/// <summary>
		/// Invoke runs the verification on the form's UI thread and blocks the caller until it
		/// finishes.
		/// </summary>
		public void RunVerification(NWN2ModuleVerificationType cType)
		{
			Invoke(new RunVerificationDelegate(RunVerificationImpl), new object[] { cType });
		}

		/// <summary>
		/// Shows and clears the results window, then gives every loaded plugin that implements
		/// INWN2VerifyPlugin the same output sink, in plugin order. The wait cursor lasts for the
		/// whole loop.
		/// </summary>
		private void RunVerificationImpl(NWN2ModuleVerificationType type)
		{
			m_DockingManager.ShowContent(m_VerifyResultsWindow);
			m_VerifyOutput.ClearVerifyOutput();

			using (OEIWaitCursor waitCursor = new OEIWaitCursor())
			{
				foreach (INWN2Plugin plugin in s_cPluginManager.Plugins)
				{
					INWN2VerifyPlugin verifyPlugin = plugin as INWN2VerifyPlugin;
					if (verifyPlugin != null)
					{
						verifyPlugin.Verify(App, Module, type, m_VerifyOutput);
					}
				}
			}
		}
		#endregion

		#region Surface Mesh
		/// <summary>
		/// Reads and writes straight through to the graphics preferences toolbar; nothing is stored
		/// here.
		/// </summary>
		public bool SurfaceMeshVisible
		{
			get
			{
				return graphicsPreferencesToolBar.SurfaceMeshVisible;
			}
			set
			{
				graphicsPreferencesToolBar.SurfaceMeshVisible = value;
			}
		}
		#endregion

		#region Show/hide routines
		/// <summary>
		/// Toggles the clicked item, then rebuilds the whole filter from all fifteen items rather
		/// than flipping one flag.
		/// </summary>
		private void m_showHideButtonItem_Click(object obj, EventArgs args)
		{
			MenuButtonItem pItem = obj as MenuButtonItem;
			pItem.Checked = !pItem.Checked;


			NWN2InstanceFilter eFilter = NWN2InstanceFilter.None; ;

			if (dropDown1MenuItem3.Checked) eFilter |= NWN2InstanceFilter.Creature;
			if (dropDown1MenuItem4.Checked) eFilter |= NWN2InstanceFilter.Door;
			if (dropDown1MenuItem5.Checked) eFilter |= NWN2InstanceFilter.Encounter;
			if (dropDown1MenuItem6.Checked) eFilter |= NWN2InstanceFilter.Item;
			if (dropDown1MenuItem7.Checked) eFilter |= NWN2InstanceFilter.Placeable;
			if (dropDown1MenuItem8.Checked) eFilter |= NWN2InstanceFilter.Sound;
			if (dropDown1MenuItem9.Checked) eFilter |= NWN2InstanceFilter.StaticCamera;
			if (dropDown1MenuItem10.Checked) eFilter |= NWN2InstanceFilter.Store;
			if (dropDown1MenuItem11.Checked) eFilter |= NWN2InstanceFilter.Trigger;
			if (dropDown1MenuItem12.Checked) eFilter |= NWN2InstanceFilter.Waypoint;
			if (dropDown1MenuItem13.Checked) eFilter |= NWN2InstanceFilter.Tree;
			if (dropDown1MenuItem14.Checked) eFilter |= NWN2InstanceFilter.Environment;
			if (dropDown1MenuItem15.Checked) eFilter |= NWN2InstanceFilter.Light;
			if (dropDown1MenuItem16.Checked) eFilter |= NWN2InstanceFilter.PlacedEffect;
			if (dropDown1MenuItem17.Checked) eFilter |= NWN2InstanceFilter.PlacedEffectHelper;

			// Unchecking lights also turns light spheres off; checking lights again does not turn
			// them back on.
			if (!dropDown1MenuItem15.Checked)
			{
				NWN2NetDisplayManager.Instance.ShowLightSpheres = false;
			}

			// spawn points
			NWN2NetDisplayManager.Instance.SetSpawnPointVisibility(dropDown1MenuItem5.Checked);

			NWN2NetDisplayManager.Instance.InstanceFilter = eFilter;
		}

		/// <summary>
		/// Fills the check marks from the instance filter stored in graphics preferences; each item
		/// is checked when its flag bit is set.
		/// </summary>
		private void NWN2ToolsetMainForm_ShowHideMenuPopup(object obj, MenuPopupEventArgs args)
		{
			NWN2InstanceFilter eFilter = NWN2ToolsetPreferences.Instance.Graphics.InstanceFilter;

			dropDown1MenuItem3.Checked = ((eFilter & NWN2InstanceFilter.Creature          ) > 0);
			dropDown1MenuItem4.Checked = ((eFilter & NWN2InstanceFilter.Door              ) > 0);
			dropDown1MenuItem5.Checked = ((eFilter & NWN2InstanceFilter.Encounter         ) > 0);
			dropDown1MenuItem6.Checked = ((eFilter & NWN2InstanceFilter.Item              ) > 0);
			dropDown1MenuItem7.Checked = ((eFilter & NWN2InstanceFilter.Placeable         ) > 0);
			dropDown1MenuItem8.Checked = ((eFilter & NWN2InstanceFilter.Sound             ) > 0);
			dropDown1MenuItem9.Checked = ((eFilter & NWN2InstanceFilter.StaticCamera      ) > 0);
			dropDown1MenuItem10.Checked = ((eFilter & NWN2InstanceFilter.Store             ) > 0);
			dropDown1MenuItem11.Checked = ((eFilter & NWN2InstanceFilter.Trigger           ) > 0);
			dropDown1MenuItem12.Checked = ((eFilter & NWN2InstanceFilter.Waypoint          ) > 0);
			dropDown1MenuItem13.Checked = ((eFilter & NWN2InstanceFilter.Tree              ) > 0);
			dropDown1MenuItem14.Checked = ((eFilter & NWN2InstanceFilter.Environment       ) > 0);
			dropDown1MenuItem15.Checked = ((eFilter & NWN2InstanceFilter.Light             ) > 0);
			dropDown1MenuItem16.Checked = ((eFilter & NWN2InstanceFilter.PlacedEffect      ) > 0);
			dropDown1MenuItem17.Checked  = ((eFilter & NWN2InstanceFilter.PlacedEffectHelper) > 0);
		}
		#endregion

		#region Mouse Mode Stuff
		/// <summary>
		/// Maps toolbar items to static mouse modes, so the change applies to all area viewers. The
		/// terrain paint item picks paint-objects or paint-polygon from the focused blueprint. A
		/// sender not listed leaves the mode unchanged.
		/// </summary>
		private void m_toolBarMouseMode_ButtonClick(object obj, EventArgs args)
		{
			if (obj == selectToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.SelectObjects;
			}
			else if (obj == terrainPaintToolbarItem)
			{
				UpdateGhostObjectAndMouseMode();
			}
			else if (obj == triggerBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.PaintSpawnPoint;
			}
			else if (obj == placeableBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.SelectTerrain;
			}
			else if (obj == creatureBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.PaintTerrain;
			}
			else if (obj == soundBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.SetStartLocation;
			}
			else if (obj == tileBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.SelectTiles;
			}
			else if (obj == storeBrowserToolbarItem)
			{
				NWN2AreaViewer.MouseMode = MouseMode.CreateTransition;
			}
		}

		private void m_toolBarMouseMode_PopupMenu(object obj, EventArgs args)
		{
			// The select item stands for three modes, and the item below it for the two modes that
			// UpdateGhostObjectAndMouseMode can set. A mode with no item leaves every item
			// unchecked.
			selectToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.SelectObjects ||
				             NWN2AreaViewer.MouseMode == MouseMode.MoveObjects ||
				             NWN2AreaViewer.MouseMode == MouseMode.SelectCameras);

			terrainPaintToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.PaintObjects ||
                             NWN2AreaViewer.MouseMode == MouseMode.PaintPolygon);

            triggerBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.PaintSpawnPoint);
			placeableBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.SelectTerrain);
			creatureBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.PaintTerrain);
			soundBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.SetStartLocation);
			tileBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.SelectTiles);
			storeBrowserToolbarItem.Checked = (NWN2AreaViewer.MouseMode == MouseMode.CreateTransition);
		}
		#endregion

		#region Toolbar snapping
		/// <summary>
		/// Snapping is stored only as the check state of this toolbar item, which m_mouseSnap_Click
		/// toggles.
		/// </summary>
		public bool SnapOn
		{
			get
			{
				return doorBrowserToolbarItem.Checked;
			}
		}

		private void m_mouseSnap_Click(object sender, EventArgs e)
		{
			doorBrowserToolbarItem.Checked = !doorBrowserToolbarItem.Checked;
		}
		#endregion

		#region Script Generation
		private void UpdateCompilerDebugInfo()
		{
			// Copies the debug-information preference to the compiler; the settings-changed
			// handler re-applies it every time it fires.
			Compiler.GenerateDebugInfo = NWN2ToolsetPreferences.Instance.Script.GenerateDebugInformation;
		}

		private void NWN2ToolsetMainForm_CompilerSettingsChanged(object sender, EventArgs e)
		{
			UpdateCompilerDebugInfo();
		}
		#endregion

		#region GFF Conversion
		private void NWN2MainToolsetWindow_DisplayConversionProgress(byte[] loadData, ref bool exitProgram)
		{
			// The first four bytes of the payload are read as an Int32 progress code. A shorter
			// payload makes ReadInt32 throw before the switch.
			BinaryReader reader = new BinaryReader(new MemoryStream(loadData));
			ConvertGFFProgress progress = (ConvertGFFProgress)reader.ReadInt32();
			reader.Close();
			switch (progress)
			{
				case ConvertGFFProgress.IN_PROGRESS:
					// An in-progress code shows a modal notice, complete does nothing, and any
					// other value throws. exitProgram is left unchanged.
					MessageBox.Show(RMManager.GetString(GetType(), "IDS_TERRAIN_DIALOG_TEXT"),
						RMManager.GetString(GetType(), "IDS_TITLE_TERRAIN_DIALOG"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;
				case ConvertGFFProgress.COMPLETE:
					break;
				default:
					throw new Exception("ERROR: This conversion type is not setup for this program.");
			}
		}
		#endregion

		#region Compile
		public string Compile(string sFilename, string sDirectoryName)
		{
			return Compiler.CompileFile(sFilename, sDirectoryName);
		}
		#endregion

		#region Ticks
		//Used so property grid tick stops when toolset not active
		public static void StopTickTimer()
		{
			// Static, so it can be called without a form instance; it stops the shared
			// cAutoSaveTimer.
			cAutoSaveTimer.Stop();
		}
		#endregion

		#region Tools->Options Menu
		private void NWN2ToolsetMainForm_OptionsFormFinished(object obj, EventArgs args)
		{
			// The sender is expected to be the module. Any other sender gives null here, and the
			// next line throws.
			NWN2GameModule m = obj as NWN2GameModule;
			// The active campaign becomes the manager's entry for the module's CampaignID.
			NWN2CampaignManager.Instance.ActiveCampaign = NWN2CampaignManager.Instance[m.ModuleInfo.CampaignID];
		}
		#endregion

		#region OpenResourceManagerResource
		private void OpenResourceManagerResource(IResourceEntry cEntry)
		{
			ShowResource(cEntry.FullName);
		}
		#endregion

		#region PropertyGrid Stuff
		private void NWN2ToolsetMainForm_PreviewWindowStateChanged(object obj, EventArgs args)
		{
			NWN2ToolsetPreferences.Instance.PropertyGrid.DefaultPreviewWindow = m_NWN2PropertyGrid.ShowPreview;
		}
		#endregion

		#region PaintObjects

		private void m_blueprintView_PaintObjectSelectionChanged(object obj, BlueprintSelectionChangedEventArgs args)
		{
			NWN2BlueprintView bluePrintView = obj as NWN2BlueprintView;
			if (bluePrintView == null) return;

			if (args.Selection.Length == 0)
			{
				CreateNewPropertyPanel(null, null, false, RMManager.GetString(GetType(), "IDS_NOTHING_SELECTED"));
				return;
			}
			else
			{
				System.Text.StringBuilder output = new System.Text.StringBuilder();
				// Names are joined without a separator to form the panel title. Objects that are
				// not INWN2Object still go to the panel but add no name.
				foreach (object o in args.Selection)
				{
					if (o is INWN2Object)
					{
						INWN2Object inwn = o as INWN2Object;
						output.Append(inwn.LocalizedName[BWLanguages.CurrentLanguage]);
					}
				}
				CreateNewPropertyPanel(args.Selection, Module, false, output.ToString());
			}

			UpdateGhostObjectAndMouseMode();
		}

		/// <summary>
		/// Uses the same GetLayout(true) call that the closing handler stores in preferences.
		/// </summary>
		public string ToolbarLayout
		{
			set { sandBarManager1.SetLayout(value); }
			get { return sandBarManager1.GetLayout(true); }
		}

		/// <summary>
		/// Only acts when the active viewer is an area viewer. The mode is set before the blueprint
		/// check, so it changes even when nothing is selected.
		/// </summary>
		public void UpdateGhostObjectAndMouseMode()
		{
            NWN2AreaViewer ava = GetActiveViewer() as NWN2AreaViewer;
			if (ava != null)
			{
				NWN2ObjectType eType = m_View_Blueprint.GetFocusedListObjectType();

                // Set default mode to paint objects
                NWN2AreaViewer.MouseMode = MouseMode.PaintObjects;

                // Reset mouse mode to paint polygon if one is needed
                if (eType == NWN2ObjectType.Trigger || eType == NWN2ObjectType.Encounter)
				{
					NWN2AreaViewer.MouseMode = MouseMode.PaintPolygon;
				}

				NWN2BlueprintCollection bpc = m_View_Blueprint.GetFocusedListSelectedBlueprints();
                
                // One non-prefab blueprint is turned into a new instance to use as the ghost, and
                // the blueprint is stored too. For prefabs or several blueprints, the first
                // blueprint itself is used through an "as" cast and the ghost blueprint is left as
                // it was. With none selected, the ghost is left untouched.
                if (bpc.Count == 1 && eType != NWN2ObjectType.Prefab)
                {
                    INWN2Instance miInst = NWN2GlobalBlueprintManager.CreateInstanceFromBlueprint(bpc[0]);
                    ava.PaintObjectInput.MouseGhostObject = miInst as INWN2Object;
			        ava.PaintObjectInput.MouseGhostBlueprint = bpc[0];
                }
                else if (bpc.Count > 0)
                {
                    ava.PaintObjectInput.MouseGhostObject = bpc[0] as INWN2Object;
                }
			}
		}

        /// <summary>
        /// Puts the whole list on the mouse in paint-objects mode and shows them together in one
        /// property panel, titled with their joined names. An empty list gives an empty panel and
        /// title; without an active area viewer nothing happens.
        /// </summary>
        public void AttachInstancesToMouse(List<INWN2Object> pCollection)
        {
            NWN2AreaViewer ava = GetActiveViewer() as NWN2AreaViewer;
            if (ava != null)
            {
                NWN2AreaViewer.MouseMode = MouseMode.PaintObjects;
                ava.PaintObjectInput.MouseGhostObjects = pCollection;

                // Create a focused property grid
                object[] myobj = new object[pCollection.Count];
                System.Text.StringBuilder output = new System.Text.StringBuilder();
                for (int i = 0; i < pCollection.Count; i++)
                {
                    output.Append(pCollection[i].LocalizedName[BWLanguages.CurrentLanguage]);
                    myobj[i] = pCollection[i];
                }

                CreateNewPropertyPanel(myobj, Module, false, output.ToString());
            }
        }
        #endregion
    }
}

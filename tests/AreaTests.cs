/*
 * Tests areas by driving the running toolset's main form, mostly through reflection. Areas are
 * made through the new-area wizard's last step, changed through menus, panels, palettes and type
 * editors, then saved and read back from disk. The Call and Field helpers reach private handlers
 * and fields. Modal dialogs are answered by timers that poll the open forms while the dialog's own
 * message loop runs. All tests share one toolset fixture, so most start a new module through
 * NewArea, and Dispose closes the area viewers GetAllAreaViewers returns so the next test starts
 * without them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NWN2Toolset.Data;
using Microsoft.DirectX;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using Xunit;

namespace NWN2Toolset.Tests
{
	/// <summary>
	/// Tests in the Toolset collection get the same ToolsetFixture instance through the
	/// constructor, and xUnit does not run them in parallel with one another, so one test at a time
	/// uses the shared main form.
	/// </summary>
	[Collection("Toolset")]
	public class AreaTests : IDisposable
	{
		/// <summary>
		/// The fixture's App is the one main form every test here acts on, so state such as the
		/// open module carries from test to test.
		/// </summary>
		private readonly ToolsetFixture m_cToolset;

		public AreaTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>The area viewers a test opened are closed, as at most three may be open.</summary>
		public void Dispose()
		{
			// Each viewer is closed with true as the second argument, unlike the close with false
			// that the failing-save test answers with a Yes box.
			foreach (NWN2AreaViewer cViewer in m_cToolset.App.GetAllAreaViewers())
			{
				m_cToolset.App.CloseViewer(cViewer, true);
			}
		}

		/// <summary>
		/// Invokes an instance method by name, public or not, and returns its result (null for a
		/// void method). A missing name makes GetMethod return null, so the call throws
		/// NullReferenceException; an overloaded name makes GetMethod throw
		/// AmbiguousMatchException.
		/// </summary>
		private static object Call(object oTarget, string sMethod, params object[] aArgs)
		{
			return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(oTarget, aArgs);
		}

		/// <summary>A new module and in it a new area as the wizard's Finish makes it (the viewer opens without an error).</summary>
		private NWN2GameArea NewArea(string sName, Size cSize, bool bInterior = false)
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			// Each new area goes into a fresh module, so areas made by earlier tests on the same
			// fixture are not in Module.Areas.
			cApp.DoNewModule(true);
			// An error in the viewer's Load is taken from the modal exception dialog and fails the test.
			Exception cError = null;
			// While attached, the handler keeps the last error raised on the UI thread; it is
			// removed right after DoEvents so later errors are not caught here.
			ThreadExceptionEventHandler dHandler = (o, e) => { cError = e.Exception; };
			Application.ThreadException += dHandler;
			// The wizard's final step is called directly with the name, the size in tiles and the
			// interior flag, skipping its pages; "testarea" at 8 by 12, for example, must read
			// back as 8 by 12.
			Call(cApp, "OnCompleteWizardStep4", sName, cSize, bInterior);
			// Runs the queued messages, such as the new viewer's load, so an error they raise
			// reaches the handler before the null check.
			Application.DoEvents();
			Application.ThreadException -= dHandler;
			Assert.Null(cError);
			return cApp.Module.Areas[sName];
		}

		[Fact]
		public void NewAreaWizardMakesAnAreaThatOpensSavesAndReopens()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("testarea", new Size(8, 12));
			Assert.Contains(cApp.GetAllAreaViewers(), v => v.Area == cArea);
			Assert.NotNull(cArea);
			cApp.Module.ModuleInfo.EntryArea = cArea.AreaResource;
			// 8 by 12 is not a square, so a width and height swapped anywhere in the save or read
			// would fail this check.
			Assert.Equal(new Size(8, 12), SaveAndReadArea("testarea").Size);
		}

		/// <summary>The start area resized by its Size property while its viewer is closed: the start location moves with the area's objects.</summary>
		[Fact]
		public void StartAreaResizedWithItsViewerClosedMovesTheStartLocation()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("sizearea", new Size(8, 8));
			// The area's viewer closed.
			Dispose();
			cApp.Module.ModuleInfo.EntryArea = cArea.AreaResource;
			// The entry position 20,20 lies inside the 8 by 8 area; after the width grows from 8
			// to 9 tiles it is expected at 29,20, that is x + 9 with y unchanged.
			cApp.Module.ModuleInfo.EntryPosition = new Vector3(20, 20, 0);
			// The context stands in for the property grid: Instance is the area, and GetService
			// hands back the context itself as the editor service, whose ShowDialog shows the
			// editor's form modally.
			SizePropertyContext cContext = new SizePropertyContext(cArea);
			Size cSize = cArea.Size;
			// While the editor's dialog is modal, the callback sets the dialog's last
			// NumericUpDown to 1 and closes it with OK, so 8 by 8 becomes 9 by 8, as the next
			// assert checks.
			using (CampaignAndPluginTests.WhenModal(f => { f.Controls.OfType<NumericUpDown>().Last().Value = 1; f.DialogResult = DialogResult.OK; }))
				new NWN2AreaSizeUITypeEditor().EditValue(cContext, cContext, cArea.Size);
			Assert.Equal(new Size(cSize.Width + 1, cSize.Height), cArea.Size);
			// One tile step (9 units) onto the west side.
			Assert.False(cArea.HasTerrain);
			Assert.Equal(new Vector3(29, 20, 0), cApp.Module.ModuleInfo.EntryPosition);
		}

		/// <summary>The area viewer closed with Yes (save) while the area's file cannot be written stays open.</summary>
		[Fact]
		public void AreaViewerClosedWithYesWhileItsSaveFailsStaysOpen()
		{
			NWN2GameArea cArea = NewArea("failarea", new Size(8, 8));
			NWN2AreaViewer cViewer = m_cToolset.App.GetAllAreaViewers().Single(v => v.Area == cArea);
			string sFile = ((OEIShared.IO.DirectoryResourceEntry)cArea.AreaResource).Filename;
			File.Delete(sFile);
			// A folder now sits at the area file's own path, so writing the file there fails and
			// the save answered Yes cannot complete.
			Directory.CreateDirectory(sFile);
			using (new MessageBoxAnswer(DialogResult.Yes))
			{
				// The viewer is closed with false as the second argument, and the message box it
				// shows is answered Yes.
				m_cToolset.App.CloseViewer(cViewer, false);
			}
			Assert.Contains(cViewer, m_cToolset.App.GetAllAreaViewers());
			// The folder is removed so the file's path is free again.
			Directory.Delete(sFile);
		}

		/// <summary>What the property grid hands a type editor for the area's Size: the area, and a service that shows the editor's dialog.</summary>
		private sealed class SizePropertyContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			private readonly object m_oInstance;
			public SizePropertyContext(object oInstance) { m_oInstance = oInstance; }
			public object Instance { get { return m_oInstance; } }
			public IContainer Container { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			/// <summary>
			/// Changes are always allowed, and no change notification does anything.
			/// </summary>
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			/// <summary>
			/// Returns itself for any requested type, so a request for IWindowsFormsEditorService
			/// gets this object; a request for any other service gets it too.
			/// </summary>
			public object GetService(Type cType) { return this; }
			public void CloseDropDown() { }
			public void DropDownControl(Control cControl) { }
			public DialogResult ShowDialog(Form cDialog) { return cDialog.ShowDialog(); }
		}

		/// <summary>Saves the module as a folder and reads the area from there. The module's scan names the area extension by a
		/// hidden string, so the area is read the way that scan builds it.</summary>
		private NWN2GameArea SaveAndReadArea(string sArea)
		{
			// Format N gives 32 hex digits with no hyphens, so each save lands in a folder name no
			// earlier save has used.
			string sName = "area" + Guid.NewGuid().ToString("N");
			m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			// A separate module object opens the saved folder, so the area is read from disk and
			// not from the module in memory.
			NWN2GameModule cModule = new NWN2GameModule();
			cModule.OpenModuleDirectory(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName));
			NWN2GameArea cOpened = new NWN2GameArea(sArea, cModule.Repository.DirectoryName, cModule.Repository);
			cOpened.Demand();
			return cOpened;
		}

		/// <summary>
		/// Reads an instance field, public or not, by name; a missing name gives a null FieldInfo
		/// and so a NullReferenceException. Private fields declared only on a base type are not
		/// found this way.
		/// </summary>
		private static object Field(object oTarget, string sField)
		{
			return oTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oTarget);
		}

		/// <summary>Clicks a View menu item: its handler runs with the item as sender.</summary>
		private static void Click(string sHandler, string sItem)
		{
			NWN2ToolsetMainForm cApp = NWN2ToolsetMainForm.App;
			// The handler's sender is the menu item read from the named field, or the main form
			// itself when no item is named.
			Call(cApp, sHandler, sItem == null ? cApp : Field(cApp, sItem), EventArgs.Empty);
		}

		[Fact]
		public void ViewMenuSetsMouseModeFiltersHookPointsAndLightSpheres()
		{
			NWN2NetDisplayManager cDisplay = NWN2NetDisplayManager.Instance;
			// Each click is checked at once against the mouse mode it leaves, here PaintTerrain,
			// then SelectObjects.
			Click("MouseMode_Click", "viewSubMenu2Item4");
			Assert.Equal(MouseMode.PaintTerrain, NWN2AreaViewer.MouseMode);
			Click("MouseMode_Click", "viewSubMenu2Item1");
			Assert.Equal(MouseMode.SelectObjects, NWN2AreaViewer.MouseMode);

			// Selection filter: "none", then creatures and doors.
			Click("OnMenuViewFiltersChecked", "dropDown2MenuItem2");
			Assert.Equal(NWN2InstanceFilter.None, cDisplay.SelectionFilter);
			Click("OnMenuViewFiltersChecked", "dropDown2MenuItem3");
			Click("OnMenuViewFiltersChecked", "dropDown2MenuItem4");
			// The two filter items clicked after "none" combine as flags, so the result is
			// Creature | Door and not just the last one.
			Assert.Equal(NWN2InstanceFilter.Creature | NWN2InstanceFilter.Door, cDisplay.SelectionFilter);

			// Show/hide object types.
			Click("OnMenuViewFiltersHideAll", null);
			Assert.Equal(NWN2InstanceFilter.None, cDisplay.InstanceFilter);
			Click("OnMenuViewFiltersShowAll", null);
			// Show all is checked by masking single flags, so the assert does not depend on which
			// other flags are set.
			Assert.Equal(NWN2InstanceFilter.Creature, cDisplay.InstanceFilter & NWN2InstanceFilter.Creature);
			Assert.Equal(NWN2InstanceFilter.PlacedEffectHelper, cDisplay.InstanceFilter & NWN2InstanceFilter.PlacedEffectHelper);

			// The hook-point item's state is read before the toggle, so the check holds whichever
			// way it started.
			bool bHooks = ((TD.SandBar.MenuButtonItem)Field(NWN2ToolsetMainForm.App, "dropDown1MenuItem18")).Checked;
			Click("OnMenuViewToggleShowHardpoints", null);
			Assert.NotEqual(bHooks, ((TD.SandBar.MenuButtonItem)Field(NWN2ToolsetMainForm.App, "dropDown1MenuItem18")).Checked);
			Click("OnMenuViewToggleShowLightSpheres", null);
			// Only the light-sphere item's state after the toggle is checked.
			Assert.False(((TD.SandBar.MenuButtonItem)Field(NWN2ToolsetMainForm.App, "dropDown1MenuItem19")).Checked);
		}

		[Fact]
		public void PlacedObjectIsListedEditedSavedAndDeletedFromTheContentsPanel()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("placearea", new Size(4, 4));
			NWN2TriggerInstance cInstance = NWN2TriggerInstance.CreateFromBlueprint(new NWN2TriggerBlueprint());
			cInstance.Position = new Vector3(12, 14, 0);
			cArea.AddInstance(cInstance);
			cInstance.Tag = "chest1";
			// The tag is set after the trigger is added, so the written file must carry a change
			// made to an instance already in the area.
			cArea.OEISerialize();

			// A second area object on the same repository reads what OEISerialize wrote, apart
			// from the open area.
			NWN2GameArea cOpened = new NWN2GameArea("placearea", cApp.Module.Repository.DirectoryName, cApp.Module.Repository);
			cOpened.Demand();
			NWN2TriggerInstance cRead = (NWN2TriggerInstance)Assert.Single(cOpened.Triggers);
			Assert.Equal("chest1", cRead.Tag);
			Assert.Equal(new Vector3(12, 14, 0), cRead.Position);

			Assert.Same(cArea, cApp.AreaContents.Area);
			cApp.AreaContents.SelectInstances(new INWN2Instance[] { cInstance });
			// The trigger is selected in the contents panel and deleted through it, which must
			// also remove it from the area's Triggers.
			cApp.AreaContents.DeleteSelectedInstances(true);
			Assert.Empty(cArea.Triggers);

			// A creature that carries an item is taken out of the area and put back: its node is listed again.
			NWN2CreatureInstance cCreature = NWN2CreatureInstance.CreateFromBlueprint(new NWN2CreatureBlueprint());
			cCreature.Inventory.Add(new NWN2InstanceInventoryItem());
			cArea.AddInstance(cCreature);
			cArea.RemoveInstance(cCreature);
			cArea.AddInstance(cCreature);
			// FindNodeForObject takes null as its first argument; a non-null node shows the
			// creature list holds the creature again after the re-add.
			Assert.NotNull(Call(Field(cApp.AreaContents, "trlCreatureObject"), "FindNodeForObject", null, cCreature));
		}

		/// <summary>Fills in the file name of the next (modal) file dialog and presses its Save/Open button.</summary>
		private static System.Windows.Forms.Timer AnswerFileDialog(string sPath)
		{
			// A Windows Forms timer ticks on the UI thread through whatever message loop is
			// running, so its ticks come through the file dialog's modal loop while the caller is
			// blocked in it.
			System.Windows.Forms.Timer cTimer = new System.Windows.Forms.Timer();
			// Polls every 100 ms until a modal form with a Save or Open button is open.
			cTimer.Interval = 100;
			cTimer.Tick += delegate
			{
				foreach (Form cForm in Application.OpenForms)
				{
					// Non-modal forms and message boxes are passed over, so only the file dialog
					// is filled in.
					if (!cForm.Modal || cForm.GetType().Name == "MessageBoxForm")
						continue;
					Button cButton = null;
					// Walks the form's controls depth first with an explicit stack, reaching
					// controls nested in panels.
					Stack<Control> aControls = new Stack<Control>(new Control[] { cForm });
					while (aControls.Count > 0)
					{
						Control cControl = aControls.Pop();
						foreach (Control cChild in cControl.Controls)
							aControls.Push(cChild);
						ComboBox cCombo = cControl as ComboBox;
						// Only an editable combo box takes the path; combo boxes in DropDownList
						// style are left alone.
						if (cCombo != null && cCombo.DropDownStyle == ComboBoxStyle.DropDown)
							cCombo.Text = sPath;
						// When several buttons match, the last one the walk reaches is the one
						// clicked.
						if (cControl is Button && (cControl.Text.Contains("Save") || cControl.Text.Contains("Open")))
							cButton = (Button)cControl;
					}
					if (cButton != null)
					{
						// The timer stops before the click, so another tick cannot click again
						// while the dialog closes.
						cTimer.Stop();
						cButton.PerformClick();
					}
					// Returns after the first modal form whether a button was found or not;
					// without a button the next tick tries again.
					return;
				}
			};
			cTimer.Start();
			// The caller disposes the timer with using once the dialog call returns, which also
			// stops it if it never clicked.
			return cTimer;
		}

		[Fact]
		public void TerrainPanelBrushPresetAndWaterSettingsSaveAndLoad()
		{
			NWN2TerrainEditorForm cPanel = m_cToolset.App.TerrainEditor;
			Call(cPanel, "BrushSizePreset3_Click", cPanel, EventArgs.Empty);
			// Brush preset 3 must set the inner brush radius slider to 10.
			Assert.Equal(10, ((TrackBar)Field(cPanel, "TerrainInnerBrushRadiusSlider")).Value);

			TrackBar cRipple = (TrackBar)Field(cPanel, "TrackBar_WaterRippleX0");
			// The ripple is set to its maximum before the save and to its minimum before the load,
			// so only a real load brings back fSaved.
			cRipple.Value = cRipple.Maximum;
			float fSaved = cPanel.RippleX;
			string sFile = Path.Combine(ToolsetFixture.NewFolder(), "water.xml");
			using (AnswerFileDialog(sFile))
				Call(cPanel, "WaterSaveToolStripMenuItem_Click", cPanel, EventArgs.Empty);
			Assert.True(File.Exists(sFile));
			cRipple.Value = cRipple.Minimum;
			using (AnswerFileDialog(sFile))
				Call(cPanel, "WaterLoadToolStripMenuItem_Click", cPanel, EventArgs.Empty);
			// Compared to two decimal places, as the value makes a round trip through the file.
			Assert.Equal(fSaved, cPanel.RippleX, 2);
		}

		[Fact]
		public void AreaListRenamesOnlyToAFreeNameShowsPropertiesAndDeletesAfterConfirming()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("listarea", new Size(4, 4));
			NWN2GameArea cOther = new NWN2GameArea();
			cApp.Module.AddResource(cOther);
			cOther.InitializeArea("otherarea", cApp.Module.TempDirectory, cApp.Module.Repository);
			object cList = Field(cApp, "m_View_GameModuleExplorer");
			ListView cListView = (ListView)Field(cList, "m_cListView");
			Call(cList, "UpdateAreaList");
			// Finds the list row whose Tag is the area; if there is no such row, the index runs
			// past the end and Items throws.
			int iItem = 0;
			while (cListView.Items[iItem].Tag != cArea)
				iItem++;

			// "OTHERAREA" differs from the existing "otherarea" only by case, so the rename must
			// be refused: the message box is answered OK, CancelEdit is set and the name stays
			// "listarea".
			LabelEditEventArgs cTaken = new LabelEditEventArgs(iItem, "OTHERAREA");
			using (new MessageBoxAnswer(DialogResult.OK))
				Call(cList, "m_cListView_AfterLabelEdit", cListView, cTaken);
			Assert.True(cTaken.CancelEdit);
			Assert.Equal("listarea", cArea.Name);
			// A free name is taken, and the module's Areas lookup must then find the same area
			// object under it.
			Call(cList, "m_cListView_AfterLabelEdit", cListView, new LabelEditEventArgs(iItem, "renamed"));
			Assert.Equal("renamed", cArea.Name);
			Assert.Same(cArea, cApp.Module.Areas["renamed"]);

			// Properties: the selected (open, so loaded) area itself goes into the property panel.
			cListView.Items[iItem].Selected = true;
			Call(cList, "m_cCopyToModuleMenuItem_Click", cList, EventArgs.Empty);
			Crownwood.DotNetMagic.Docking.Content cWindow = (Crownwood.DotNetMagic.Docking.Content)Field(cApp, "m_PropertyWindow");
			Assert.Same(cArea, Assert.Single(((NWN2PropertyGrid)cWindow.Control).SelectedObjects));

			using (new MessageBoxAnswer(DialogResult.OK))
				Call(cList, "DeleteSelectedItem");
			Assert.False(cApp.Module.Areas.ContainsCaseInsensitive("renamed"));
			Assert.True(cApp.Module.Areas.ContainsCaseInsensitive("otherarea"));
		}

		[Fact]
		public void GroupSavesWithItsAreaAndIsDroppedOnceEmptied()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("grouparea", new Size(4, 4));
			NWN2InstanceCollection cBoth = new NWN2InstanceCollection();
			// Two triggers go both into the area and into cBoth, which is then grouped as "pair".
			for (int i = 0; i < 2; i++)
			{
				NWN2TriggerInstance cTrigger = NWN2TriggerInstance.CreateFromBlueprint(new NWN2TriggerBlueprint());
				cArea.AddInstance(cTrigger);
				cBoth.Add(cTrigger);
			}
			NWN2Group cGroup = NWN2GroupManager.Instance.GroupInstances(cBoth, "pair");
			Assert.True(NWN2GroupManager.Instance.CheckIfAllInstancesAreInSameGroup(cBoth));
			// Written right after grouping, so the area file must hold the group with its tag and
			// both members.
			cArea.OEISerialize();

			NWN2GameArea cOpened = new NWN2GameArea("grouparea", cApp.Module.Repository.DirectoryName, cApp.Module.Repository);
			cOpened.Demand();
			NWN2Group cRead = (NWN2Group)Assert.Single(cOpened.Groups);
			Assert.Equal("pair", cRead.Tag);
			Assert.Equal(2, cRead.GroupCollection.Count);

			NWN2InstanceCollection cFirst = new NWN2InstanceCollection();
			cFirst.Add(cBoth[0]);
			// Ungrouping one of the two members leaves the same group in the area; only ungrouping
			// both removes it.
			NWN2GroupManager.Instance.UngroupInstances(cFirst);
			Assert.False(NWN2GroupManager.Instance.CheckIfAllInstancesAreInSameGroup(cBoth));
			Assert.Same(cGroup, Assert.Single(cArea.Groups));
			NWN2GroupManager.Instance.UngroupInstances(cBoth);
			Assert.Empty(cArea.Groups);
		}

		[Fact]
		public void GroupExportedAsPrefabReadsBackWithItsKindsAtTheirPlaces()
		{
			NWN2GameArea cArea = NewArea("prefabarea", new Size(4, 4));
			NWN2InstanceCollection cBoth = new NWN2InstanceCollection();
			for (int i = 0; i < 2; i++)
			{
				NWN2TriggerInstance cTrigger = NWN2TriggerInstance.CreateFromBlueprint(new NWN2TriggerBlueprint());
				// Triggers at x = 10 and x = 15, both at y = 12, so a read-back in the wrong order
				// shows the wrong positions.
				cTrigger.Position = new Vector3(10 + 5 * i, 12, 0);
				cArea.AddInstance(cTrigger);
				cBoth.Add(cTrigger);
			}
			NWN2Group cGroup = NWN2GroupManager.Instance.GroupInstances(cBoth, "pair");
			string sFile = Path.Combine(ToolsetFixture.NewFolder(), "pair.prefab");
			// ExportGroup asks for a file name in a modal dialog, which the timer fills with
			// sFile.
			using (AnswerFileDialog(sFile))
				NWN2GroupManager.Instance.ExportGroup(cGroup);

			// The prefab is read as a GFF file, and a new group is built from its top-level
			// struct, apart from the area.
			NWN2Group cRead = new NWN2Group(new OEIShared.IO.GFF.GFFFile(sFile).TopLevelStruct);
			Assert.Equal(2, cRead.GroupCollection.Count);
			for (int i = 0; i < 2; i++)
				Assert.Equal(((NWN2TriggerInstance)cBoth[i]).Position, Assert.IsType<NWN2TriggerInstance>(cRead.GroupCollection[i]).Position);
		}

		[Fact]
		public void SnapAndGraphicsToolbarTogglesFollowThePreferences()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			bool bSnap = cApp.SnapOn;
			Click("m_mouseSnap_Click", null);
			// Compared with the value before the click, so the check holds whichever way snap
			// started.
			Assert.NotEqual(bSnap, cApp.SnapOn);

			NWN2ToolsetGraphicsPreferences cGraphics = NWN2ToolsetPreferences.Instance.Graphics;
			GraphicsPreferencesToolBar cBar = (GraphicsPreferencesToolBar)Field(cApp, "graphicsPreferencesToolBar");
			TD.SandBar.ButtonItem cGrid = (TD.SandBar.ButtonItem)Field(cBar, "buttonGrid");
			bool bGrid = cGraphics.DisplayGrid;
			Call(cBar, "OnButtonActivate", cGrid, EventArgs.Empty);
			Assert.NotEqual(bGrid, cGraphics.DisplayGrid);
			// The button's Checked state must follow the preference the click changed.
			Assert.Equal(cGraphics.DisplayGrid, cGrid.Checked);

			// Showing the surface mesh hides the baked one.
			cGraphics.DisplaySurfaceMeshBaked = true;
			cBar.SurfaceMeshVisible = true;
			Assert.False(cGraphics.DisplaySurfaceMeshBaked);
		}

		/// <summary>Job 16: the tile palette lists the tileset's tiles under their terrain groups and hands the one selected to the open interior area's viewer.</summary>
		[Fact]
		public void TilePaletteListsTilesUnderTheirTerrainGroup()
		{
			NWN2GameArea cArea = NewArea("tilearea", new Size(4, 4), true);
			NWN2TileView cView = m_cToolset.App.TileView;
			GlacialTreeList cTree = (GlacialTreeList)Field(Field(cView, "m_UserTiles"), "glacialTreeList");
			// Nodes[1], the second top-level node, is expected to be the Castle terrain group
			// holding exactly one tile.
			GTLTreeNode cGroup = cTree.Nodes[1];
			Assert.Equal("Castle", cGroup.Text);
			GTLTreeNode cTile = (GTLTreeNode)Assert.Single(cGroup.Nodes);
			// The selection is cleared first, so the tile is the only selected node when
			// GetSelectedTile reads it.
			cTree.ClearSelection();
			cTile.Selected = true;
			Assert.Equal("Castle Floor (1)", cView.GetSelectedTile().ToString());
			// The tree's click handler is called directly; it must put the tile input in Paint
			// mode and give the active viewer a ghost tile.
			Call(Field(cView, "m_UserTiles"), "TreeClick", cTree, EventArgs.Empty);
			Assert.Equal(NWN2Toolset.NWN2.Views.Input.TileInputReceiver.TileMode.Paint, NWN2Toolset.NWN2.Views.Input.TileInputReceiver.Mode);
			NWN2AreaViewer cViewer = (NWN2AreaViewer)m_cToolset.App.GetActiveViewer();
			Assert.NotNull(cViewer.TileInput.MouseGhostTile);
			// Leaving tile placing takes the ghost tile away without a message.
			List<Form> aShown = new List<Form>();
			// Any modal form shown while the mouse mode changes is recorded and closed with OK, so
			// a message fails the Empty check and does not block the test.
			using (CampaignAndPluginTests.WhenModal(f => { aShown.Add(f); f.DialogResult = DialogResult.OK; }))
				NWN2AreaViewer.MouseMode = MouseMode.SelectObjects;
			Assert.Empty(aShown);
			Assert.Null(cViewer.TileInput.MouseGhostTile);

			// One column off the west edge and one row onto the south edge: each cell of the 3x5 grid has a tile.
			cArea.Tiles.Resize(3, 5, 0, 0, 1, -1);
			// All 15 cells of the 3 by 5 grid are checked.
			for (int x = 0; x < 3; x++)
				for (int y = 0; y < 5; y++)
					Assert.NotNull(cArea.Tiles[x, y]);
		}

		/// <summary>
		/// Depth-first search through nested controls for a button with exactly this text,
		/// returning the first match or null; BlueprintTests uses it too.
		/// </summary>
		internal static Button FindButton(Control cParent, string sText)
		{
			foreach (Control cChild in cParent.Controls)
			{
				// A child that is not a matching button is searched in turn, so a button inside a
				// panel is still found.
				Button cFound = cChild is Button && cChild.Text == sText ? (Button)cChild : FindButton(cChild, sText);
				if (cFound != null)
					return cFound;
			}
			return null;
		}

		[Fact]
		public void NewAreaWizardShowsFinishOnItsSizePageAndFinishMakesTheArea()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			bool bFinishShown = false;
			System.Windows.Forms.Timer cTimer = new System.Windows.Forms.Timer();
			cTimer.Interval = 100;
			// This tick runs while OnMenuFileNewArea is still in progress with the wizard open, so
			// the wizard's pages are driven from here.
			cTimer.Tick += delegate
			{
				foreach (Form cForm in Application.OpenForms)
				{
					if (!(cForm is NWN2Toolset.NWN2.Wizards.NWN2NewAreaWizard))
						continue;
					// Stopped first, so a later tick cannot drive the wizard again.
					cTimer.Stop();
					// A name, Next from the setup page to the size page, then Finish there.
					((TextBox)Field(cForm, "m_AreaNameTB")).Text = "wizardarea";
					FindButton(cForm, "Next >").PerformClick();
					// Read before the click, while the size page is showing.
					bFinishShown = FindButton(cForm, "Finish").Visible;
					FindButton(cForm, "Finish").PerformClick();
					// Closes the wizard if Finish left it open, so OnMenuFileNewArea can return.
					if (cForm.Visible)
						cForm.Close();
					return;
				}
			};
			cTimer.Start();
			Call(cApp, "OnMenuFileNewArea", cApp, EventArgs.Empty);
			cTimer.Dispose();
			Assert.True(bFinishShown);
			// No size was entered, so the area keeps the size page's starting value, expected to
			// be 8 by 8.
			Assert.Equal(new Size(8, 8), cApp.Module.Areas["wizardarea"].Size);
		}

		[Fact]
		public void NewExteriorAndInteriorAreasOpenAndListAnAddedWaypointAndTrigger()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cOutside = NewArea("outside", new Size(4, 4));
			Assert.Contains(cApp.GetAllAreaViewers(), v => v.Area == cOutside);
			// Closed here: the next new module drops its tab without disposing the viewer.
			Dispose();
			NWN2GameArea cArea = NewArea("inside", new Size(4, 4), true);
			Assert.Contains(cApp.GetAllAreaViewers(), v => v.Area == cArea);

			NWN2WaypointInstance cWaypoint = NWN2WaypointInstance.CreateFromBlueprint(new NWN2WaypointBlueprint());
			NWN2TriggerInstance cTrigger = NWN2TriggerInstance.CreateFromBlueprint(new NWN2TriggerBlueprint());
			cArea.AddInstance(cWaypoint);
			cArea.AddInstance(cTrigger);
			Assert.Same(cArea, cApp.AreaContents.Area);
			Assert.NotNull(Call(Field(cApp.AreaContents, "trlWaypointObject"), "FindNodeForObject", null, cWaypoint));
			Assert.NotNull(Call(Field(cApp.AreaContents, "trlTriggerObject"), "FindNodeForObject", null, cTrigger));
		}

		/// <summary>Job 15: a module blueprint of each kind is picked in the palette and placed by the paint's own final calls (hooked items included); the contents panel lists each, shows the one selected there once (a waypoint has several display objects) and leaves the property grid on a delete; the area's files read the rest back.</summary>
		[Fact]
		public void OneInstanceOfEachKindIsPlacedListedAndReadBack()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameArea cArea = NewArea("kindsarea", new Size(4, 4));
			NWN2BlueprintView cView = cApp.BlueprintView;
			NWN2AreaViewer cViewer = (NWN2AreaViewer)cApp.GetActiveViewer();
			// The palette's buttons and the contents panel's lists go in the same order of kinds.
			string[] aButtons = { "items", "creatures", "doors", "stores", "placeables", "triggers", "encounters", "sounds", "waypoints", "statcams", "trees", "lights", "placedeffects", "environments" };
			System.Collections.IList aLists = (System.Collections.IList)Field(cApp.AreaContents, "mPaletteList");
			List<INWN2Instance> aPlaced = new List<INWN2Instance>();
			for (int i = 0; i < aButtons.Length; i++)
			{
				// The popup handler, called with the button's field as sender, focuses that kind's
				// list; a new module blueprint is then made for the kind held in the list's Tag.
				Call(cView, "palettecontext_Popup2", Field(cView, aButtons[i]), EventArgs.Empty);
				NWN2PaletteTreeView cPalette = cView.GetFocusedList();
				INWN2Blueprint cBlueprint = (INWN2Blueprint)Call(cView, "CreateNewBlueprint", (NWN2ObjectType)cPalette.Tag, NWN2BlueprintLocationType.Module);
				cPalette.AddObjectToSelection((INWN2Object)cBlueprint);
				// Selecting the blueprint in the palette hands it to the viewer's paint input,
				// which must then hold ghost objects.
				cPalette.UpdateSelection();
				Assert.NotEmpty(cViewer.PaintObjectInput.MouseGhostObjects);

				// The instance is made from the ghost's blueprint and placed at x = 10 + i, y = 12
				// (the waypoint, for example, at 18,12), so each kind has its own position to
				// check after the read-back.
				INWN2Instance cInstance = NWN2GlobalBlueprintManager.CreateInstanceFromBlueprint(cViewer.PaintObjectInput.MouseGhostBlueprint);
				((INWN2SituatedInstance)cInstance).Position = new Vector3(10 + i, 12, 0);
				cInstance.Area = ((NWN2AreaViewer)cApp.GetActiveViewer()).Area;
				cInstance.Area.AddInstance(cInstance);
				// Kinds with hook points get their default hooked items, as a paint gives them.
				if (cInstance is INWN2HookPointContainer)
				{
					((INWN2HookPointContainer)cInstance).CreateDefaultHookedItems();
				}
				Assert.NotNull(Call(aLists[i], "FindNodeForObject", null, cInstance));
				aPlaced.Add(cInstance);
			}

			// The waypoint (shown by several display objects) is clicked in its list and shown once; the placeable is
			// clicked in its list and deleted there with the Delete key.
			NWN2AreaContentsView cContents = cApp.AreaContents;
			NWN2PropertyGrid cGrid = (NWN2PropertyGrid)cApp.PropertiesView.Control;
			NWN2PaletteTreeView cList = null;
			// Waypoint (8) first, then placeable (4); after the loop cList is the placeables list,
			// which the Delete key below acts on.
			foreach (int i in new[] { 8, 4 })
			{
				cList = (NWN2PaletteTreeView)aLists[i];
				Call(cContents, "OnPaletteTab_Clicked", Field(cContents, i == 8 ? "button_WaypointPaletteToolbar" : "button_PlaceablePaletteToolbar"), EventArgs.Empty);
				GTLTreeNode cNode = (GTLTreeNode)Call(cList, "FindNodeForObject", null, aPlaced[i]);
				cNode.Selected = true;
				Call(cContents, "handleSelectionChanged", cList, new GTSelectionChangedEventArgs(cNode, false, true));
				Assert.Same(aPlaced[i], Assert.Single(cGrid.SelectedObjects));
			}
			// Delete in the key-up handler removes the selected placeable: its node goes and the
			// grid is emptied.
			Call(cContents, "AreaInstances_Tree_KeyUp", cList, new KeyEventArgs(Keys.Delete));
			Assert.Null(Call(cList, "FindNodeForObject", null, aPlaced[4]));
			Assert.Empty(cGrid.SelectedObjects);

			NWN2GameArea cOpened = SaveAndReadArea("kindsarea");
			for (int i = 0; i < aPlaced.Count; i++)
			{
				NWN2InstanceCollection cRead = cOpened.GetInstancesForInstanceType(aPlaced[i]);
				// Index 4 is the deleted placeable, so none of its kind reads back; every other
				// kind reads back one instance at its placed position.
				if (i == 4)
					Assert.Empty(cRead);
				else
					Assert.Equal(((INWN2SituatedInstance)aPlaced[i]).Position, ((INWN2SituatedInstance)Assert.Single(cRead)).Position);
			}
			cApp.CloseViewer(cViewer, true);
		}
	}
}

/*
 * Hosts one game area in an ElectronPanel 3D view and keeps the scene and the area data in step in
 * both directions. Model events (rename, north direction, module entry area and entry point)
 * update display objects, and the panel's ObjectTransformChanged and SelectionChanged events write
 * transforms and selection back to instances and to the area contents list. The mouse mode is
 * static and shared by every open viewer: setting MouseMode raises the static MouseModeChanged
 * event, and each viewer then swaps which input receiver is attached to its panel. Loading runs in
 * two stages: the control's Load connects events and tags receivers, then the panel's Load builds
 * the scene and places the entry marker, the north marker and the camera. The area is demanded in
 * the constructor and released in Dispose, and Close and Dispose detach the display and events
 * before that release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.DirectX;

using TD.SandBar;

using OEIShared.NetDisplay;
using OEIShared.Utils;
using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.OEIMath;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views.Input;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Wizards;
using NWN2Toolset.NWN2.Groups;
using NWN2Toolset.Plugins;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Displays and edits a game area in a 3D view.
	/// </summary>
	public class NWN2AreaViewer : System.Windows.Forms.UserControl, INWN2Viewer, OEIShared.UI.IClipboardSupport
	{
        #region Member Variables
        /// <summary>
        /// Container for the designer-made components; disposed in Dispose whether or not in design
        /// mode.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Static, so one subscription list is shared by every open viewer. The MouseMode setter
        /// raises it with the new mode as the sender, and each viewer subscribes its
        /// HandleMouseModeChanged in ConnectEvents.
        /// </summary>
        public static EventHandler MouseModeChanged;

        /// <summary>
        /// The area being edited. Demand is called on it in the constructor and Release in Dispose,
        /// after which the field is null and Area returns null.
        /// </summary>
        NWN2GameArea m_Area = null;
        /// <summary>
        /// Static backing for both MouseMode and AreaMouseMode, so a mode change made in any viewer
        /// applies to all of them. Starts as SelectObjects.
        /// </summary>
        private static MouseMode m_oMouseMode = MouseMode.SelectObjects;

        Vector3       m_vLastClickedLocation = new Vector3( 0, 0, 0 );

        /// <summary>
        /// Tab hosting this viewer, if any; HandleNameChanged writes the area's new name to its
        /// title, and nothing happens while it is null.
        /// </summary>
        public Crownwood.DotNetMagic.Controls.TabPage TabPage = null;

        /// <summary>
        /// Copied from the preferences object each time GeneralPreferencesChanged fires.
        /// </summary>
        private NWN2ToolsetGeneralPreferences.ThreeDControlScheme m_eControlScheme;

        private TD.SandBar.ToolBar m_cMouseModeToolBar;
        private TD.SandBar.ToolBar m_cStandardToolBar;
        private TD.SandBar.ToolBar m_cStatusBarToolBar;

        /// <summary>
        /// Marker model for the module's entry point. It exists only while the module's EntryArea
        /// is this area, and HandleEntryLocationChanged creates, moves or removes it.
        /// </summary>
        private NetDisplayObject m_pcStartLocationDisplay;
        /// <summary>
        /// Marker model showing the area's north direction; it exists only while
        /// m_bShowNorthDirection is true.
        /// </summary>
        private NetDisplayObject m_pcNorthDirectionDisplay;

        private OEIShared.UI.ElectronPanel m_cElectronPanel;
        private TD.SandBar.SandBarManager m_cSandBarManager;
        private TD.SandBar.ToolBarContainer topLevelMenuItemBase1;
        private TD.SandBar.ToolBarContainer topLevelMenuItemBase2;
        private TD.SandBar.ToolBarContainer m_cBottomToolBarContainer;
        private TD.SandBar.ToolBarContainer m_cTopToolBarContainer;
        private TD.SandBar.ToolBar m_cMainToolBar;
        private TD.SandBar.ButtonItem m_cTranslateMouseModeButtonItem;
        private TD.SandBar.ButtonItem m_cResetOrientationMouseModeButtonItem;
        private TD.SandBar.ButtonItem m_cResetPitchAndYawMouseModeButtonItem;

        /// <summary>
        /// Re-entrancy guard. It is set while this viewer writes the entry orientation into
        /// ModuleInfo and while HandleStartLocationChanged moves the marker, so an
        /// EntryPointChanged raised by that write does not move the marker again.
        /// </summary>
        private bool m_bEntryPointUpdating;
        /// <summary>
        /// Set when the last SaveContents failed with an error.
        /// </summary>
        private bool m_bSaveFailed;
        /// <summary>
        /// Set while HandleObjectTransformChanged writes the north marker's heading back into
        /// Area.NorthDirection.
        /// </summary>
        private bool m_bInNorthModelPositionUpdate;
        /// <summary>
        /// Toggled by the north-direction toolbar button. It starts false, so no north marker is
        /// built when the area loads.
        /// </summary>
        private bool m_bShowNorthDirection;

        private System.Windows.Forms.ContextMenu m_cContextMenu;
        private System.Windows.Forms.MenuItem m_cEditRegionMenuItem;
        private System.Windows.Forms.MenuItem m_cCreateNewGroupItem;
        private System.Windows.Forms.MenuItem m_cRemoveSelectionFromGroupItem;
        private System.Windows.Forms.MenuItem m_cExportGroupToModuleItem;
        private System.Windows.Forms.MenuItem m_cEditRegionSeparator;
        private System.Windows.Forms.MenuItem m_cGroupSeparator;
        private System.Windows.Forms.MenuItem m_cAddSelectionToGroupItem;
        private System.Windows.Forms.MenuItem m_cWaypointSeparator;
        private System.Windows.Forms.MenuItem m_cToolsMenu;
        private System.Windows.Forms.MenuItem m_cPropertiesNewWindowMenuItem;
        private System.Windows.Forms.MenuItem m_cCreateWaypointsMenuItem;
        private System.Windows.Forms.MenuItem m_cRenameWaypointSetMenuItem;
        private System.Windows.Forms.MenuItem m_cExportGroupSeparator;
        private System.Windows.Forms.MenuItem m_cRunModuleFromWaypointMenuItem;
        private TD.SandBar.ButtonItem m_cRotateLeftMouseModeButtonItem;
        private TD.SandBar.ButtonItem m_cRotateRightMouseModeButtonItem;
        private TD.SandBar.ButtonItem m_cShowNorthDirectionButtonItem;
        private TD.SandBar.DropDownMenuItem m_cSelectionModeMenu;
        private TD.SandBar.MenuButtonItem m_cSelectObjectsMouseModeMenuItem;
        private TD.SandBar.MenuButtonItem m_cSelectCamerasMouseModeMenuItem;
        private System.Windows.Forms.MenuItem m_cConvertMenu;
        private System.Windows.Forms.MenuItem m_cConvertToEnvironmentMenuItem;
        private System.Windows.Forms.MenuItem m_cConvertToPlaceableMenuItem;
        private System.Windows.Forms.MenuItem m_cDisassembleMenuItem;
        private System.Windows.Forms.MenuItem m_cDisassembleSeparator;
        private System.Windows.Forms.MenuItem m_cPropertyDisplayMenuItem;
        private System.Windows.Forms.ContextMenuStrip m_cStaticAreaViewContextMenu;
        private System.Windows.Forms.MenuItem m_cEditAppearanceMenu;
        private System.Windows.Forms.MenuItem m_cBlueprintizeMenuItem;

        /// <summary>
        /// Encounter whose spawn-point collection this viewer is subscribed to. While selected, its
        /// visible spawn-point list is emptied, and it gets its full list back when the selection
        /// moves away. DisconnectEvents unsubscribes it and clears the field.
        /// </summary>
        private NWN2EncounterInstance m_cSelectedEncounterInstance;

        /// <summary>
        /// Red spawn-point markers drawn for m_cSelectedEncounterInstance. The list is rebuilt on
        /// selection and kept in step by the spawn-point Inserted, Removed and Cleared handlers.
        /// </summary>
        private NetDisplayObjectCollection m_cEncounterSpawnPointNDOs = new NetDisplayObjectCollection();
        #endregion

        #region Input Receivers

        /// <summary>
        /// One receiver per mode, created once with the viewer and reused. HandleMouseModeChanged
        /// detaches the mode receivers and attaches the one for the new mode.
        /// </summary>
        PaintObjectInputReceiver            m_cPaintObjectInputReceiver                 = new PaintObjectInputReceiver();
        PaintPolygonInputReceiver           m_cPaintPolygonInputReceiver                = new PaintPolygonInputReceiver();
        PaintEncounterSpawnPointInputReceiver  m_cPaintEncounterSpawnPointInputReceiver       = new PaintEncounterSpawnPointInputReceiver();
        PaintTerrainInputReceiver           m_cPaintTerrainInputReceiver                = new PaintTerrainInputReceiver();
        SelectTerrainInputReceiver          m_cSelectTerrainInputReceiver               = new SelectTerrainInputReceiver();
        SetStartLocationInputReceiver       m_cSetStartLocationInputReceiver            = new SetStartLocationInputReceiver();
        /// <summary>
        /// Attached once in InternalForm_Load and never detached by HandleMouseModeChanged, so it
        /// stays active in every mode.
        /// </summary>
        AreaViewerKeysInputReceiver         m_cAreaViewerKeysInputReceiver              = new AreaViewerKeysInputReceiver();
        SelectCameraInputReceiver           m_cSelectCameraInputReceiver                = new SelectCameraInputReceiver();
        TileInputReceiver                   m_cTileInputReceiver                        = new TileInputReceiver();
        /// <summary>
        /// Not tied to a mouse mode: ShowEncounterSpawnPointsForSelectedEncounter attaches it while
        /// every selected object is hookable in SelectObjects mode and detaches it otherwise.
        /// </summary>
        MoveHookableInstanceInputReceiver   m_cMoveHookableInstanceInputReceiver        = new MoveHookableInstanceInputReceiver();
        CreateTransitionInputReceiver       m_cCreateTransitionInputReceiver            = new CreateTransitionInputReceiver();
        EyedropTerrainInputReceiver         m_cEyedropTerrainInputReceiver              = new EyedropTerrainInputReceiver();


        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Demands the area before building the controls; the matching Release is in Dispose. The
        /// scene itself is not loaded here but when the panel raises its Load event.
        /// </summary>
        public                      NWN2AreaViewer( NWN2GameArea cArea )
        {
            m_Area = cArea;
            m_Area.Demand();

            Initialize();
        }
        #endregion
        #region Initialization/Filling
        /// <summary>
        /// First load stage, run from the control's Load event. It wires model and preference
        /// events, puts this viewer into the receivers' Tag, hooks the panel's context-menu,
        /// transform and selection events, and attaches the keys receiver. The stage is skipped in
        /// design mode, and any exception is shown in a message box, abandoning the rest of the
        /// stage.
        /// </summary>
        private void InternalForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (OEIShared.Utils.CommonUtils.DesignMode)
                {
                    return;
                }

                ConnectEvents();


                m_cPaintObjectInputReceiver.Tag             = (object) this;
                m_cPaintPolygonInputReceiver.Tag            = (object) this;
                m_cPaintEncounterSpawnPointInputReceiver.Tag   = (object) this;
                m_cPaintTerrainInputReceiver.Tag            = (object) this;
                m_cSelectTerrainInputReceiver.Tag           = (object) this;
                m_cSetStartLocationInputReceiver.Tag        = (object) this;
                m_cAreaViewerKeysInputReceiver.Tag          = (object) this;
                m_cTileInputReceiver.Tag                    = (object) this;
                m_cMoveHookableInstanceInputReceiver.Tag    = (object) this;
                m_cCreateTransitionInputReceiver.Tag        = (object) this;
                m_cEyedropTerrainInputReceiver.Tag          = (object) this;

                // DisplayContextMenu is routed to ContextMenu_Popup_ElectronPanel, which builds
                // and shows m_cContextMenu. ObjectTransformChanged is also raised by this viewer's
                // own rotate, reset and translate methods, so their results reach
                // HandleObjectTransformChanged as well.
                m_cElectronPanel.DisplayContextMenu += new EventHandler(ContextMenu_Popup_ElectronPanel);
                m_cElectronPanel.ObjectTransformChanged += new NDOChangedHandler(HandleObjectTransformChanged);
                m_cElectronPanel.SelectionChanged += new EventHandler(HandleSelectionChanged);
				


                m_cElectronPanel.AddInputReceiver(m_cAreaViewerKeysInputReceiver);
            }
            catch (Exception ex)
            {
                MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_VIEWERFAILURE_") + @"  " + ex.ToString(), OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_VIEWERFAILURE_CAPTION_"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Area this viewer edits; null after Dispose.
        /// </summary>
        [Browsable(false)]
        public NWN2GameArea Area
        {
            get
            {
                return m_Area;
            }
        }

        /// <summary>
        /// Same static field as MouseMode, but setting it through this property does not raise
        /// MouseModeChanged, so no viewer re-wires its input receivers.
        /// </summary>
        [Browsable(false)]
        public static MouseMode AreaMouseMode
        {
            get
            {
                return m_oMouseMode;
            }
            set
            {
                m_oMouseMode = value;
            }
        }


        /// <summary>
        /// Second load stage, run from the panel's Load event. The panel window is closed before
        /// the scene is attached and reopened after, and only then does the manager start rendering
        /// the area into that scene. The entry and north markers are placed next because they add
        /// objects to the now-attached scene. The camera goes to the entry marker when one was
        /// made, otherwise to the area centre.
        /// </summary>
        private void InternalForm_Load_NetDisplay(object sender, EventArgs e)
        {
            if (OEIShared.Utils.CommonUtils.DesignMode)
            {
                return;
            }

            m_cElectronPanel.CloseWindow();
            // LoadArea returns the scene for this area; it is assigned to the panel before the
            // window is opened again.
            NetDisplayScene cScene = NWN2NetDisplayManager.Instance.LoadArea(Area);

            m_cElectronPanel.Scene = cScene;

            m_cElectronPanel.OpenWindow();
            NWN2NetDisplayManager.Instance.StartRenderingAreaToScene(Area, cScene);

            using (OEIWaitCursor cWait = new OEIWaitCursor())
            {
                // Both handlers add objects to NDWindow.Scene, so they run only after the scene is
                // attached above.
                HandleEntryLocationChanged();
                HandleNorthDirectionChanged();
                
                if( m_pcStartLocationDisplay != null )
                {
                    SetCameraLocation( new Vector3( m_pcStartLocationDisplay.Position.X, m_pcStartLocationDisplay.Position.Y, 0 ) );
                }
                else
                {
                    // Area centre: each size value is multiplied by 10 and halved, and areas with
                    // terrain get an 80 offset on both axes. For a size of 8 by 6 with terrain
                    // this gives (8*10/2+80, 6*10/2+80) = (120, 110); without terrain it gives
                    // (40, 30).
                    float fAreaBorder = (Area.HasTerrain ? 80.0f : 0.0f);
                    SetCameraLocation( new Vector3( m_Area.Size.Width * 10.0f / 2.0f + fAreaBorder, m_Area.Size.Height * 10.0f / 2.0f + fAreaBorder, 0 ) );
                }
            }

            (m_cElectronPanel.CameraMovementReceiver as NWN1InputCameraReceiver).MouseWheelSpeed = NWN2ToolsetPreferences.Instance.General.MouseWheelSpeed;

            // Goes through the static setter, so every open viewer returns to object selection and
            // re-wires its receivers.
            MouseMode = MouseMode.SelectObjects;

            // Assigning the property to itself runs its setter with the current value.
            Area.DirectionalLightCastsShadows = Area.DirectionalLightCastsShadows;
            
        }
        #endregion

        #region Update Event Handlers
        /// <summary>
        /// Subscribes to the area's rename and north events, and to the module's entry-area and
        /// entry-point events when the module is an NWN2GameModule with ModuleInfo. It also
        /// subscribes to the static mouse-mode event, polygon completion and general preferences.
        /// DisconnectEvents undoes each of these.
        /// </summary>
        private void ConnectEvents()
        {
            m_Area.NameChanged      += new NWN2Toolset.Data.NameChangedEventHandler(HandleNameChanged);
            m_Area.NorthDirectionChanged += new EventHandler(HandleNorthDirectionChanged);

            NWN2GameModule cModule = m_Area.Module as NWN2GameModule;

            if (cModule != null && cModule.ModuleInfo != null)
            {
                cModule.ModuleInfo.EntryAreaChanged  += new EventHandler(HandleEntryLocationChanged);
                cModule.ModuleInfo.EntryPointChanged += new EventHandler(HandleStartLocationChanged);
            }

            MouseModeChanged     += new EventHandler(HandleMouseModeChanged);

            m_cPaintPolygonInputReceiver.PolygonCompleted += new EventHandler(m_cPaintPolygonInputReceiver_PolygonCompleted);
            NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged += new EventHandler(NWN2ToolsetGeneralPreferences_GeneralPreferencesChanged);

        }

        /// <summary>
        /// Undoes ConnectEvents and also unhooks the selected encounter's spawn-point events.
        /// Removing with a new delegate works because delegates compare equal by target and method.
        /// Removing a handler that is not attached does nothing, so a second call from Dispose
        /// after Close causes no change.
        /// </summary>
        private void DisconnectEvents()
        {
            if (m_Area != null)
            {
                m_Area.NameChanged      -= new NWN2Toolset.Data.NameChangedEventHandler(HandleNameChanged);
                m_Area.NorthDirectionChanged -= new EventHandler(HandleNorthDirectionChanged);

                NWN2GameModule cModule = m_Area.Module as NWN2GameModule;

                if (cModule != null && cModule.ModuleInfo != null)
                {
                    cModule.ModuleInfo.EntryAreaChanged  -= new EventHandler(HandleEntryLocationChanged);
                    cModule.ModuleInfo.EntryPointChanged -= new EventHandler(HandleStartLocationChanged);
                }
            }

            if (m_cSelectedEncounterInstance != null)
            {
                m_cSelectedEncounterInstance.SpawnPoints.Inserted -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointAdded);
                m_cSelectedEncounterInstance.SpawnPoints.Removed  -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointRemoved);
                m_cSelectedEncounterInstance.SpawnPoints.Cleared  -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(HandleSpawnPointsCleared);
                m_cSelectedEncounterInstance = null;
            }

            if (MouseModeChanged != null)
            {
                MouseModeChanged     -= new EventHandler(HandleMouseModeChanged);
            }

            if (m_cPaintPolygonInputReceiver != null)
            {
                m_cPaintPolygonInputReceiver.PolygonCompleted -= new EventHandler(m_cPaintPolygonInputReceiver_PolygonCompleted);
            }

            NWN2ToolsetGeneralPreferences.GeneralPreferencesChanged -= new EventHandler(NWN2ToolsetGeneralPreferences_GeneralPreferencesChanged);
        }

        /// <summary>
        /// Closes the panel window first, then asks the display manager to close this area's scene.
        /// It is called from Close and from Dispose.
        /// </summary>
        public void DisconnectFromNetDisplay()
        {
            m_cElectronPanel.CloseWindow();
            NWN2NetDisplayManager.Instance.CloseArea(Area);
        }
        /// <summary>
        /// Outside design mode, this unsubscribes events, closes the display and releases the area
        /// demanded in the constructor. It then nulls the field so Area returns null afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!OEIShared.Utils.CommonUtils.DesignMode)
                {
                    // Events are dropped before the display closes and before the area is
                    // released.
                    DisconnectEvents();
                    DisconnectFromNetDisplay();

                    if (m_Area != null) m_Area.Release();
                    m_Area = null;
                }
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void HandleNameChanged(object oSender, NWN2Toolset.Data.NameChangedEventArgs eArgs)
        {
            if (TabPage != null)
                TabPage.Title = eArgs.NewName;
        }
        /// <summary>
        /// Event adapter for the parameterless overload, which load also calls directly.
        /// </summary>
        private void HandleEntryLocationChanged(object oSender, EventArgs eArgs)
        {
            HandleEntryLocationChanged();
        }
        /// <summary>
        /// Event adapter for the parameterless overload, which load and the north toggle also call
        /// directly.
        /// </summary>
        private void HandleNorthDirectionChanged(object oSender, EventArgs eArgs)
        {
            HandleNorthDirectionChanged();
        }


        /// <summary>
        /// Keeps m_pcStartLocationDisplay in line with the module's entry point. Three cases apply.
        /// If the entry area is this area, the marker is created on first need, then moved and
        /// turned to EntryPosition and EntryOrientation. If there is no entry area yet, this area
        /// is claimed with its centre and identity orientation, and the method runs again to reach
        /// the first case. If the entry area is another area, any marker here is taken out of the
        /// scene and out of the manager. It returns at once without an NWN2GameModule or
        /// ModuleInfo.
        /// </summary>
        private void HandleEntryLocationChanged()
        {
            NWN2GameModule cModule = m_Area.Module as NWN2GameModule;
            if (cModule == null || cModule.ModuleInfo == null)
            {
                return;
            }

            // There is an existing start location
            if (cModule.ModuleInfo.EntryArea != null && cModule.ModuleInfo.EntryArea.Equals(m_Area.AreaResource))
            {
                // The marker is made once and reused. It is added to both the panel's scene and
                // the manager's object list and given the start-location appearance.
                if( m_pcStartLocationDisplay == null )
                {
                    m_pcStartLocationDisplay = new NetDisplayModel();
                    m_pcStartLocationDisplay.ID = NetDisplayManager.Instance.NextObjectID;
                    m_pcStartLocationDisplay.Tag = (object)m_pcStartLocationDisplay;
                    // The panel's scene object list is changed under its SyncRoot.
                    lock (m_cElectronPanel.NDWindow.Scene.Objects.SyncRoot)
                    {
                        m_cElectronPanel.NDWindow.Scene.Objects.Add(m_pcStartLocationDisplay);
                    }

                    NWN2NetDisplayManager.Instance.Objects.Add(m_pcStartLocationDisplay);
                    NWN2NetDisplayManager.Instance.UpdateAppearanceForStartLocation(m_pcStartLocationDisplay as NetDisplayModel);
                }
                m_pcStartLocationDisplay.Position = cModule.ModuleInfo.EntryPosition;
                m_pcStartLocationDisplay.Orientation = cModule.ModuleInfo.EntryOrientation;

                NetDisplayObjectCollection cCollection = new NetDisplayObjectCollection();
                cCollection.Add(m_pcStartLocationDisplay);
                NetDisplayManager.Instance.MoveObjects(cCollection, ChangeType.Absolute, true, m_pcStartLocationDisplay.Position);
                NetDisplayManager.Instance.RotateObjects(cCollection, ChangeType.Absolute, m_pcStartLocationDisplay.Orientation);

            }
            // New location.  Fill in all the fields.
            else if (cModule.ModuleInfo.EntryArea == null)
            {

                // Worked example: a 10 by 10 area with terrain puts the default entry point at
                // (10*10/2+80, 10*10/2+80, 0) = (130, 130, 0).
                float fAreaBorder = (Area.HasTerrain ? 80.0f : 0.0f);
                cModule.ModuleInfo.EntryArea = Area.AreaResource;
                cModule.ModuleInfo.EntryPosition = new Vector3(Area.Size.Width * 10.0f / 2.0f + fAreaBorder, Area.Size.Height * 10.0f / 2.0f + fAreaBorder, 0);
                cModule.ModuleInfo.EntryOrientation = RHQuaternion.Identity;

                // EntryArea now equals this area's resource, so the recursive call takes the first
                // branch and builds the marker. The version-control notice at the end therefore
                // runs once for the inner call and once for this one.
                HandleEntryLocationChanged();
            }
            // Existing start location in a different area
            else
            {
                // The marker is removed from both lists under their SyncRoots and the field is
                // nulled, so a later change back to this area creates a fresh marker.
                if (m_pcStartLocationDisplay != null)
                {
                    lock (m_cElectronPanel.NDWindow.Scene.Objects.SyncRoot)
                    {
                        m_cElectronPanel.NDWindow.Scene.Objects.Remove(m_pcStartLocationDisplay);
                    }
                    lock (NWN2NetDisplayManager.Instance.Objects.SyncRoot)
                    {
                        NWN2NetDisplayManager.Instance.Objects.Remove(m_pcStartLocationDisplay);
                    }
                    m_pcStartLocationDisplay = null;
                }
            }
            // Reached on every path except the early return, including after the recursion.
            NWN2ToolsetMainForm.VersionControlManager.OnModuleStartLocationChanged();
        }
        /// <summary>
        /// Builds, updates or removes the north marker according to m_bShowNorthDirection. The
        /// marker is placed once at the area centre, using the same formula as the default entry
        /// point. After that, only its orientation follows NorthDirection.
        /// </summary>
        private void HandleNorthDirectionChanged()
        {
            if (m_bShowNorthDirection)
            {
                if (m_pcNorthDirectionDisplay == null)
                {
                    m_pcNorthDirectionDisplay = new NetDisplayModel();
                    m_pcNorthDirectionDisplay.ID = NetDisplayManager.Instance.NextObjectID;
                    m_pcNorthDirectionDisplay.Tag = (object)m_pcNorthDirectionDisplay;
                    lock (m_cElectronPanel.NDWindow.Scene.Objects.SyncRoot)
                    {
                        m_cElectronPanel.NDWindow.Scene.Objects.Add(m_pcNorthDirectionDisplay);
                    }
                    lock (NWN2NetDisplayManager.Instance.Objects.SyncRoot)
                    {
                        NWN2NetDisplayManager.Instance.Objects.Add(m_pcNorthDirectionDisplay);
                    }
                    NWN2NetDisplayManager.Instance.UpdateAppearanceForNorthDirection(m_pcNorthDirectionDisplay as NetDisplayModel);
                    float fAreaBorder = (Area.HasTerrain ? 80.0f : 0.0f);
                    m_pcNorthDirectionDisplay.Position = new Vector3(m_Area.Size.Width * 10.0f/2.0f + fAreaBorder, m_Area.Size.Height * 10.0f/2.0f + fAreaBorder, 0.0f);
                }

                // The heading is flattened to the ground plane and turned into an orientation by a
                // right-handed look-at from the origin toward it, with +Z up.
                // HandleObjectTransformChanged does the reverse and maps the marker's orientation
                // back to a 2D direction.
                Vector3 vDirection = new Vector3(m_Area.NorthDirection.X, m_Area.NorthDirection.Y, 0);
                m_pcNorthDirectionDisplay.Orientation = OEIShared.OEIMath.RHQuaternion.RotationMatrix(OEIShared.OEIMath.RHMatrix.LookAtRH(new Vector3(0,0,0),
                    vDirection, new Vector3(0, 0, 1)));

                NetDisplayObjectCollection cCollection = new NetDisplayObjectCollection();
                cCollection.Add(m_pcNorthDirectionDisplay);
                NetDisplayManager.Instance.MoveObjects(cCollection, ChangeType.Absolute, true, 
                    m_pcNorthDirectionDisplay.Position);
                NetDisplayManager.Instance.RotateObjects(cCollection, ChangeType.Absolute, m_pcNorthDirectionDisplay.Orientation);
            }
            else
            {
                // When hidden, the marker is removed from both lists and dropped, so showing it
                // again rebuilds it at the area centre.
                if (m_pcNorthDirectionDisplay != null)
                {
                    lock (m_cElectronPanel.NDWindow.Scene.Objects.SyncRoot)
                    {
                        m_cElectronPanel.NDWindow.Scene.Objects.Remove(m_pcNorthDirectionDisplay);
                    }
                    lock (NWN2NetDisplayManager.Instance.Objects.SyncRoot)
                    {
                        NWN2NetDisplayManager.Instance.Objects.Remove(m_pcNorthDirectionDisplay);
                    }
                    m_pcNorthDirectionDisplay = null;
                }
            }
        }

        /// <summary>
        /// Follows ModuleInfo's EntryPointChanged. It does nothing without a marker or while
        /// m_bEntryPointUpdating is set. The flag is held for the update and cleared in finally, so
        /// the early return when ModuleInfo is missing also clears it.
        /// </summary>
        private void HandleStartLocationChanged( object oSender, EventArgs eArgs )
        {
            if (m_pcStartLocationDisplay != null && !m_bEntryPointUpdating)
            {
                try
                {
                    m_bEntryPointUpdating = true;

                    NWN2GameModule cModule = m_Area.Module as NWN2GameModule;

                    if (cModule == null || cModule.ModuleInfo == null)
                    {
                        return;
                    }

                    NetDisplayObjectCollection cCollection = new NetDisplayObjectCollection();
                    cCollection.Add(m_pcStartLocationDisplay);
                    m_pcStartLocationDisplay.Position    = cModule.ModuleInfo.EntryPosition;
                    m_pcStartLocationDisplay.Orientation = cModule.ModuleInfo.EntryOrientation;
                    NetDisplayManager.Instance.MoveObjects(cCollection, ChangeType.Absolute, true, m_pcStartLocationDisplay.Position);
                    NetDisplayManager.Instance.RotateObjects(cCollection, ChangeType.Absolute, m_pcStartLocationDisplay.Orientation);
                }
                finally
                {
                    m_bEntryPointUpdating = false;
                }
            }
        }

        /// <summary>
        /// Builds the toolbars, the custom context menu and the ElectronPanel, and applies
        /// localized resources to each. The Index given to each m_cContextMenu item matches its
        /// position in the AddRange list. Each Activate or Click line below shows which method an
        /// item actually runs.
        /// </summary>
        private void Initialize()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2AreaViewer));
			this.m_cStatusBarToolBar = new TD.SandBar.ToolBar();
			this.m_cMouseModeToolBar = new TD.SandBar.ToolBar();
			this.m_cStandardToolBar = new TD.SandBar.ToolBar();
			this.m_cStaticAreaViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_cSandBarManager = new TD.SandBar.SandBarManager(this.components);
			this.topLevelMenuItemBase1 = new TD.SandBar.ToolBarContainer();
			this.topLevelMenuItemBase2 = new TD.SandBar.ToolBarContainer();
			this.m_cBottomToolBarContainer = new TD.SandBar.ToolBarContainer();
			this.m_cTopToolBarContainer = new TD.SandBar.ToolBarContainer();
			this.m_cMainToolBar = new TD.SandBar.ToolBar();
			this.m_cTranslateMouseModeButtonItem = new TD.SandBar.ButtonItem();
			this.m_cResetOrientationMouseModeButtonItem = new TD.SandBar.ButtonItem();
			this.m_cShowNorthDirectionButtonItem = new TD.SandBar.ButtonItem();
			this.m_cResetPitchAndYawMouseModeButtonItem = new TD.SandBar.ButtonItem();
			this.m_cRotateLeftMouseModeButtonItem = new TD.SandBar.ButtonItem();
			this.m_cRotateRightMouseModeButtonItem = new TD.SandBar.ButtonItem();
			this.m_cSelectionModeMenu = new TD.SandBar.DropDownMenuItem();
			this.m_cSelectObjectsMouseModeMenuItem = new TD.SandBar.MenuButtonItem();
			this.m_cSelectCamerasMouseModeMenuItem = new TD.SandBar.MenuButtonItem();
			this.m_cContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_cEditRegionMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cEditRegionSeparator = new System.Windows.Forms.MenuItem();
			this.m_cCreateNewGroupItem = new System.Windows.Forms.MenuItem();
			this.m_cRemoveSelectionFromGroupItem = new System.Windows.Forms.MenuItem();
			this.m_cAddSelectionToGroupItem = new System.Windows.Forms.MenuItem();
			this.m_cGroupSeparator = new System.Windows.Forms.MenuItem();
			this.m_cExportGroupToModuleItem = new System.Windows.Forms.MenuItem();
			this.m_cExportGroupSeparator = new System.Windows.Forms.MenuItem();
			this.m_cCreateWaypointsMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cRenameWaypointSetMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cRunModuleFromWaypointMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cWaypointSeparator = new System.Windows.Forms.MenuItem();
			this.m_cDisassembleMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cDisassembleSeparator = new System.Windows.Forms.MenuItem();
			this.m_cToolsMenu = new System.Windows.Forms.MenuItem();
			this.m_cConvertMenu = new System.Windows.Forms.MenuItem();
			this.m_cConvertToEnvironmentMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cConvertToPlaceableMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cPropertiesNewWindowMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cPropertyDisplayMenuItem = new System.Windows.Forms.MenuItem();
			this.m_cEditAppearanceMenu = new System.Windows.Forms.MenuItem();
			this.m_cElectronPanel = new OEIShared.UI.ElectronPanel();
			this.m_cBlueprintizeMenuItem = new System.Windows.Forms.MenuItem();
			// Layout is suspended while controls are created and added, and resumed at the end
			// without forcing an immediate layout pass.
			this.m_cTopToolBarContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_cStatusBarToolBar
			// 
			this.m_cStatusBarToolBar.Guid = new System.Guid("7d0a9d2d-bb02-4dd5-9c48-a3f0762b7899");
			resources.ApplyResources(this.m_cStatusBarToolBar, "m_cStatusBarToolBar");
			this.m_cStatusBarToolBar.Name = "m_cStatusBarToolBar";
			// 
			// m_cMouseModeToolBar
			// 
			this.m_cMouseModeToolBar.Guid = new System.Guid("95c0c028-4bd9-4c75-afda-fc2c752cc4f7");
			resources.ApplyResources(this.m_cMouseModeToolBar, "m_cMouseModeToolBar");
			this.m_cMouseModeToolBar.Name = "m_cMouseModeToolBar";
			// 
			// m_cStandardToolBar
			// 
			this.m_cStandardToolBar.Guid = new System.Guid("aa32bc4b-385c-4825-ab1e-5c9157e92fba");
			resources.ApplyResources(this.m_cStandardToolBar, "m_cStandardToolBar");
			this.m_cStandardToolBar.Name = "m_cStandardToolBar";
			// 
			// m_cStaticAreaViewContextMenu
			// 
			this.m_cStaticAreaViewContextMenu.Name = "m_cStaticAreaViewContextMenu";
			resources.ApplyResources(this.m_cStaticAreaViewContextMenu, "m_cStaticAreaViewContextMenu");
			// 
			// m_cSandBarManager
			// 
			this.m_cSandBarManager.OwnerForm = null;
			// 
			// topLevelMenuItemBase1
			// 
			resources.ApplyResources(this.topLevelMenuItemBase1, "topLevelMenuItemBase1");
			this.topLevelMenuItemBase1.Guid = new System.Guid("bcb27d57-2138-4a2d-964f-4bc048758974");
			this.topLevelMenuItemBase1.Manager = this.m_cSandBarManager;
			this.topLevelMenuItemBase1.Name = "topLevelMenuItemBase1";
			// 
			// topLevelMenuItemBase2
			// 
			resources.ApplyResources(this.topLevelMenuItemBase2, "topLevelMenuItemBase2");
			this.topLevelMenuItemBase2.Guid = new System.Guid("4368cfee-f96c-420e-9c2a-6e95f3c66f0b");
			this.topLevelMenuItemBase2.Manager = this.m_cSandBarManager;
			this.topLevelMenuItemBase2.Name = "topLevelMenuItemBase2";
			// 
			// m_cBottomToolBarContainer
			// 
			resources.ApplyResources(this.m_cBottomToolBarContainer, "m_cBottomToolBarContainer");
			this.m_cBottomToolBarContainer.Guid = new System.Guid("3a34d02b-83df-4ad9-9465-1ac86235531c");
			this.m_cBottomToolBarContainer.Manager = this.m_cSandBarManager;
			this.m_cBottomToolBarContainer.Name = "m_cBottomToolBarContainer";
			// 
			// m_cTopToolBarContainer
			// 
			this.m_cTopToolBarContainer.Controls.Add(this.m_cMainToolBar);
			resources.ApplyResources(this.m_cTopToolBarContainer, "m_cTopToolBarContainer");
			this.m_cTopToolBarContainer.Guid = new System.Guid("f1d7bd11-7027-48d7-8e2b-9c2058559173");
			this.m_cTopToolBarContainer.Manager = this.m_cSandBarManager;
			this.m_cTopToolBarContainer.Name = "m_cTopToolBarContainer";
			// 
			// m_cMainToolBar
			// 
			this.m_cMainToolBar.DockLine = 1;
			this.m_cMainToolBar.Guid = new System.Guid("0ce2f9b7-e95b-4cd4-a97f-53e095cb7dd0");
			this.m_cMainToolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.m_cTranslateMouseModeButtonItem,
            this.m_cResetOrientationMouseModeButtonItem,
            this.m_cShowNorthDirectionButtonItem,
            this.m_cResetPitchAndYawMouseModeButtonItem,
            this.m_cRotateLeftMouseModeButtonItem,
            this.m_cRotateRightMouseModeButtonItem,
            this.m_cSelectionModeMenu});
			resources.ApplyResources(this.m_cMainToolBar, "m_cMainToolBar");
			this.m_cMainToolBar.Name = "m_cMainToolBar";
			// 
			// m_cTranslateMouseModeButtonItem
			// 
			resources.ApplyResources(this.m_cTranslateMouseModeButtonItem, "m_cTranslateMouseModeButtonItem");
			// This button runs mtoolbarSetStartingLocation_Click, which focuses the camera on the
			// entry marker or the area centre; it does not change the mouse mode.
			this.m_cTranslateMouseModeButtonItem.Activate += new System.EventHandler(this.mtoolbarSetStartingLocation_Click);
			// 
			// m_cResetOrientationMouseModeButtonItem
			// 
			resources.ApplyResources(this.m_cResetOrientationMouseModeButtonItem, "m_cResetOrientationMouseModeButtonItem");
			// Hidden. Its handler focuses the camera on the area centre.
			this.m_cResetOrientationMouseModeButtonItem.Visible = false;
			this.m_cResetOrientationMouseModeButtonItem.Activate += new System.EventHandler(this.mtoolbarGotoStartingLocation_Click);
			// 
			// m_cShowNorthDirectionButtonItem
			// 
			resources.ApplyResources(this.m_cShowNorthDirectionButtonItem, "m_cShowNorthDirectionButtonItem");
			this.m_cShowNorthDirectionButtonItem.Activate += new System.EventHandler(this.mtoolbarShowNorthDirection_Click);
			// 
			// m_cResetPitchAndYawMouseModeButtonItem
			// 
			this.m_cResetPitchAndYawMouseModeButtonItem.BeginGroup = true;
			this.m_cResetPitchAndYawMouseModeButtonItem.Enabled = false;
			this.m_cResetPitchAndYawMouseModeButtonItem.Padding.Right = 5;
			resources.ApplyResources(this.m_cResetPitchAndYawMouseModeButtonItem, "m_cResetPitchAndYawMouseModeButtonItem");
			// Sets the orientation of each selected situated instance to identity.
			this.m_cResetPitchAndYawMouseModeButtonItem.Activate += new System.EventHandler(this.mtoolbarResetRotation_Click);
			// 
			// m_cRotateLeftMouseModeButtonItem
			// 
			this.m_cRotateLeftMouseModeButtonItem.Enabled = false;
			this.m_cRotateLeftMouseModeButtonItem.Padding.Right = 5;
			resources.ApplyResources(this.m_cRotateLeftMouseModeButtonItem, "m_cRotateLeftMouseModeButtonItem");
			this.m_cRotateLeftMouseModeButtonItem.Activate += new System.EventHandler(this.m_cRotateLeftMouseModeButtonItem_Click);
			// 
			// m_cRotateRightMouseModeButtonItem
			// 
			this.m_cRotateRightMouseModeButtonItem.Enabled = false;
			this.m_cRotateRightMouseModeButtonItem.Padding.Right = 5;
			resources.ApplyResources(this.m_cRotateRightMouseModeButtonItem, "m_cRotateRightMouseModeButtonItem");
			this.m_cRotateRightMouseModeButtonItem.Activate += new System.EventHandler(this.m_cRotateRightMouseModeButtonItem_Click);
			// 
			// m_cSelectionModeMenu
			// 
			resources.ApplyResources(this.m_cSelectionModeMenu, "m_cSelectionModeMenu");
			this.m_cSelectionModeMenu.BeginGroup = true;
			this.m_cSelectionModeMenu.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.m_cSelectObjectsMouseModeMenuItem,
            this.m_cSelectCamerasMouseModeMenuItem});
			// Activating the drop-down opens it, and BeforePopup refreshes which entries are
			// enabled from the current selection.
			this.m_cSelectionModeMenu.Activate += new System.EventHandler(this.mtoolbarPopup_Click);
			this.m_cSelectionModeMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.m_cSelectionModeMenu_BeforePopup);
			// 
			// m_cSelectObjectsMouseModeMenuItem
			// 
			resources.ApplyResources(this.m_cSelectObjectsMouseModeMenuItem, "m_cSelectObjectsMouseModeMenuItem");
			// The two entries in this drop-down run the placeable and environment conversions, not
			// selection modes.
			this.m_cSelectObjectsMouseModeMenuItem.Activate += new System.EventHandler(this.m_cSelectObjectsMouseModeMenuItem_Click);
			// 
			// m_cSelectCamerasMouseModeMenuItem
			// 
			resources.ApplyResources(this.m_cSelectCamerasMouseModeMenuItem, "m_cSelectCamerasMouseModeMenuItem");
			this.m_cSelectCamerasMouseModeMenuItem.Activate += new System.EventHandler(this.m_cSelectCamerasMouseModeMenuItem_Click);
			// 
			// m_cContextMenu
			// 
			this.m_cContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_cEditRegionMenuItem,
            this.m_cEditRegionSeparator,
            this.m_cCreateNewGroupItem,
            this.m_cRemoveSelectionFromGroupItem,
            this.m_cAddSelectionToGroupItem,
            this.m_cGroupSeparator,
            this.m_cExportGroupToModuleItem,
            this.m_cExportGroupSeparator,
            this.m_cCreateWaypointsMenuItem,
            this.m_cRenameWaypointSetMenuItem,
            this.m_cRunModuleFromWaypointMenuItem,
            this.m_cWaypointSeparator,
            this.m_cDisassembleMenuItem,
            this.m_cDisassembleSeparator,
            this.m_cToolsMenu,
            this.m_cConvertMenu,
            this.m_cPropertiesNewWindowMenuItem,
            this.m_cPropertyDisplayMenuItem,
            this.m_cEditAppearanceMenu,
            this.m_cBlueprintizeMenuItem});
			this.m_cContextMenu.Popup += new System.EventHandler(this.m_cContextMenu_Popup);
			// 
			// m_cEditRegionMenuItem
			// 
			this.m_cEditRegionMenuItem.Index = 0;
			resources.ApplyResources(this.m_cEditRegionMenuItem, "m_cEditRegionMenuItem");
			this.m_cEditRegionMenuItem.Click += new System.EventHandler(this.m_cEditRegionMenuItem_Click);
			// 
			// m_cEditRegionSeparator
			// 
			this.m_cEditRegionSeparator.Index = 1;
			resources.ApplyResources(this.m_cEditRegionSeparator, "m_cEditRegionSeparator");
			// 
			// m_cCreateNewGroupItem
			// 
			this.m_cCreateNewGroupItem.Index = 2;
			resources.ApplyResources(this.m_cCreateNewGroupItem, "m_cCreateNewGroupItem");
			this.m_cCreateNewGroupItem.Click += new System.EventHandler(this.m_cCreateNewGroupItem_Click);
			// 
			// m_cRemoveSelectionFromGroupItem
			// 
			this.m_cRemoveSelectionFromGroupItem.Index = 3;
			resources.ApplyResources(this.m_cRemoveSelectionFromGroupItem, "m_cRemoveSelectionFromGroupItem");
			this.m_cRemoveSelectionFromGroupItem.Click += new System.EventHandler(this.m_cRemoveSelectionFromGroupItem_Click);
			// 
			// m_cAddSelectionToGroupItem
			// 
			this.m_cAddSelectionToGroupItem.Index = 4;
			resources.ApplyResources(this.m_cAddSelectionToGroupItem, "m_cAddSelectionToGroupItem");
			this.m_cAddSelectionToGroupItem.Click += new System.EventHandler(this.m_cAddSelectionToGroupItem_Click);
			// 
			// m_cGroupSeparator
			// 
			this.m_cGroupSeparator.Index = 5;
			resources.ApplyResources(this.m_cGroupSeparator, "m_cGroupSeparator");
			// 
			// m_cExportGroupToModuleItem
			// 
			this.m_cExportGroupToModuleItem.Index = 6;
			resources.ApplyResources(this.m_cExportGroupToModuleItem, "m_cExportGroupToModuleItem");
			this.m_cExportGroupToModuleItem.Click += new System.EventHandler(this.m_cExportGroupToModuleItem_Click);
			// 
			// m_cExportGroupSeparator
			// 
			this.m_cExportGroupSeparator.Index = 7;
			resources.ApplyResources(this.m_cExportGroupSeparator, "m_cExportGroupSeparator");
			// 
			// m_cCreateWaypointsMenuItem
			// 
			this.m_cCreateWaypointsMenuItem.Index = 8;
			resources.ApplyResources(this.m_cCreateWaypointsMenuItem, "m_cCreateWaypointsMenuItem");
			this.m_cCreateWaypointsMenuItem.Click += new System.EventHandler(this.m_cCreateWaypointsMenuItem_Click);
			// 
			// m_cRenameWaypointSetMenuItem
			// 
			this.m_cRenameWaypointSetMenuItem.Index = 9;
			resources.ApplyResources(this.m_cRenameWaypointSetMenuItem, "m_cRenameWaypointSetMenuItem");
			this.m_cRenameWaypointSetMenuItem.Click += new System.EventHandler(this.m_cRenameWaypointSetMenuItem_Click);
			// 
			// m_cRunModuleFromWaypointMenuItem
			// 
			this.m_cRunModuleFromWaypointMenuItem.Index = 10;
			resources.ApplyResources(this.m_cRunModuleFromWaypointMenuItem, "m_cRunModuleFromWaypointMenuItem");
			this.m_cRunModuleFromWaypointMenuItem.Click += new System.EventHandler(this.m_cRunModuleFromWaypointMenuItem_Click);
			// 
			// m_cWaypointSeparator
			// 
			this.m_cWaypointSeparator.Index = 11;
			resources.ApplyResources(this.m_cWaypointSeparator, "m_cWaypointSeparator");
			// 
			// m_cDisassembleMenuItem
			// 
			this.m_cDisassembleMenuItem.Index = 12;
			resources.ApplyResources(this.m_cDisassembleMenuItem, "m_cDisassembleMenuItem");
			this.m_cDisassembleMenuItem.Click += new System.EventHandler(this.m_cDisassembleMenuItem_Click);
			// 
			// m_cDisassembleSeparator
			// 
			this.m_cDisassembleSeparator.Index = 13;
			resources.ApplyResources(this.m_cDisassembleSeparator, "m_cDisassembleSeparator");
			// 
			// m_cToolsMenu
			// 
			this.m_cToolsMenu.Index = 14;
			// Filled with one entry per processor plugin each time m_cContextMenu pops up.
			resources.ApplyResources(this.m_cToolsMenu, "m_cToolsMenu");
			// 
			// m_cConvertMenu
			// 
			this.m_cConvertMenu.Index = 15;
			this.m_cConvertMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_cConvertToEnvironmentMenuItem,
            this.m_cConvertToPlaceableMenuItem});
			resources.ApplyResources(this.m_cConvertMenu, "m_cConvertMenu");
			// 
			// m_cConvertToEnvironmentMenuItem
			// 
			this.m_cConvertToEnvironmentMenuItem.Index = 0;
			resources.ApplyResources(this.m_cConvertToEnvironmentMenuItem, "m_cConvertToEnvironmentMenuItem");
			// Shares its handler with the drop-down's first entry, so it converts selected
			// placeables to environment instances.
			this.m_cConvertToEnvironmentMenuItem.Click += new System.EventHandler(this.m_cSelectObjectsMouseModeMenuItem_Click);
			// 
			// m_cConvertToPlaceableMenuItem
			// 
			this.m_cConvertToPlaceableMenuItem.Index = 1;
			resources.ApplyResources(this.m_cConvertToPlaceableMenuItem, "m_cConvertToPlaceableMenuItem");
			// Shares its handler with the drop-down's second entry, so it converts selected
			// environment instances to static placeables.
			this.m_cConvertToPlaceableMenuItem.Click += new System.EventHandler(this.m_cSelectCamerasMouseModeMenuItem_Click);
			// 
			// m_cPropertiesNewWindowMenuItem
			// 
			this.m_cPropertiesNewWindowMenuItem.Index = 16;
			resources.ApplyResources(this.m_cPropertiesNewWindowMenuItem, "m_cPropertiesNewWindowMenuItem");
			this.m_cPropertiesNewWindowMenuItem.Click += new System.EventHandler(this.m_cPropertiesNewWindowMenuItem_Click);
			// 
			// m_cPropertyDisplayMenuItem
			// 
			this.m_cPropertyDisplayMenuItem.Index = 17;
			resources.ApplyResources(this.m_cPropertyDisplayMenuItem, "m_cPropertyDisplayMenuItem");
			// Shows the main form's default property grid.
			this.m_cPropertyDisplayMenuItem.Click += new System.EventHandler(this.m_cEditObjectMenuItem_Click);
			// 
			// m_cEditAppearanceMenu
			// 
			this.m_cEditAppearanceMenu.Index = 18;
			resources.ApplyResources(this.m_cEditAppearanceMenu, "m_cEditAppearanceMenu");
			this.m_cEditAppearanceMenu.Click += new System.EventHandler(this.m_mEditAppearanceMenu_Click);
			// 
			// m_cElectronPanel
			// 
			this.m_cElectronPanel.ContextMenuStrip = this.m_cStaticAreaViewContextMenu;
			resources.ApplyResources(this.m_cElectronPanel, "m_cElectronPanel");
			this.m_cElectronPanel.Name = "m_cElectronPanel";
			// Hook for the second load stage.
			this.m_cElectronPanel.Load += new System.EventHandler(this.InternalForm_Load_NetDisplay);
			// 
			// m_cBlueprintizeMenuItem
			// 
			this.m_cBlueprintizeMenuItem.Index = 19;
			resources.ApplyResources(this.m_cBlueprintizeMenuItem, "m_cBlueprintizeMenuItem");
			this.m_cBlueprintizeMenuItem.Click += new System.EventHandler(this.m_cBlueprintizeMenuItem_Click);
			// 
			// NWN2AreaViewer
			// 
			this.Controls.Add(this.m_cElectronPanel);
			this.Controls.Add(this.topLevelMenuItemBase1);
			this.Controls.Add(this.topLevelMenuItemBase2);
			this.Controls.Add(this.m_cBottomToolBarContainer);
			this.Controls.Add(this.m_cTopToolBarContainer);
			this.Name = "NWN2AreaViewer";
			resources.ApplyResources(this, "$this");
			// Hook for the first load stage.
			this.Load += new System.EventHandler(this.InternalForm_Load);
			this.m_cTopToolBarContainer.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        #region INWN2Editor Members

        /// <summary>
        /// On focus, the viewer republishes its selected instances to the area contents list so
        /// that list shows this area's selection.
        /// </summary>
        public void OnViewerFocused()
        {
            setMToolbarVisibleSelection();
        }

        /// <summary>
        /// Full save plus terrain bake, gated on version control's OnResourceSaving. Unlike
        /// SaveContents, it always reports to version control with the default result and does not
        /// set m_bSaveFailed. Any exception is only shown.
        /// </summary>
        public void BakeContents()
        {
            try
            {
                if (NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
                {
                    // Serializes the area, writes its .ttr file, then bakes the .trn file, in that
                    // order.
                    Area.OEISerialize();
                    SaveTerrain(false);
                    BakeTerrain();
                    NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, OEIShared.UI.OEIMessageBoxResult.Default);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Autosave skips both version-control hooks. A manual save reports to version control and
        /// returns its result, so one answer can carry across several saves. Errors are shown,
        /// recorded for Close, and the incoming result is returned unchanged.
        /// </summary>
        public OEIShared.UI.OEIMessageBoxResult SaveContents(bool bAutoSave, OEIShared.UI.OEIMessageBoxResult globalResult)
        {
            try
            {
                // Reset up front so Close sees the outcome of this save alone.
                m_bSaveFailed = false;
                // For autosave the || short-circuits, so OnResourceSaving is not called at all.
                if (bAutoSave || NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
                {
                    Area.OEISerialize();
                    SaveTerrain(false);
                    if (!bAutoSave)
                        globalResult = NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, globalResult);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                m_bSaveFailed = true;
            }

            return globalResult;
        }
        #endregion

        #region Terrain I/O
        /// <summary>
        /// Writes the area's .ttr file through a display-side TerrainIO request and waits for its
        /// reply. The file is named after the area and sits in the repository's directory.
        /// bForceSave and whether the area lacks terrain are passed through to that request, and
        /// the reply bytes are not used.
        /// </summary>
        public void SaveTerrain(bool bForceSave)
        {
            // remove read only attribute from it first if necessary
            INWN2GameResourceContainer cContainer = this.Area.GameResourceContainer;
            // Example: an area named Town gives Town.ttr in the repository directory.
            string strFilename = Path.Combine(cContainer.Repository.DirectoryName, Area.Name + @".ttr");
            if (File.Exists(strFilename)) 
            {
                FileAttributes attribs = File.GetAttributes(strFilename);
                if ((attribs & FileAttributes.ReadOnly) != 0)
                {
                    File.SetAttributes(strFilename, attribs & ~(FileAttributes.ReadOnly));
                }
            }

            byte[] aResult = null;
            
            System.GC.Collect();            
            // The request runs between BeginSynchronizedOperation and EndSynchronizedOperation,
            // and WaitForMessageSynchronous waits for the TerrainIO reply that matches the index
            // the request returned. Afterwards the area refreshes its terrain resource.
            NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
            int nMessageIndex = NetDisplayManager.Instance.TerrainIO(m_cElectronPanel.NDWindow.Scene, 1, 
                                                                     bForceSave, !Area.HasTerrain, strFilename);
            NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.TerrainIO, out aResult, nMessageIndex);
            NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
            Area.RefreshTerrainResource();
        }

        /// <summary>
        /// Works like SaveTerrain, but writes the .trn file, always passes true for the force flag,
        /// and sends a different TerrainIO mode value. While it runs, debug messages from the
        /// display are forwarded to the progress dialog. That handler is removed again before the
        /// synchronized operation ends.
        /// </summary>
        public void BakeTerrain()
        {
            // remove read only attribute from it first if necessary
            INWN2GameResourceContainer cContainer = Area.GameResourceContainer;
            string strFilename = Path.Combine(cContainer.Repository.DirectoryName, Area.Name + @".trn");
            if (File.Exists(strFilename)) 
            {
                FileAttributes attribs = File.GetAttributes(strFilename);
                if ((attribs & FileAttributes.ReadOnly) != 0)
                {
                    File.SetAttributes(strFilename, attribs & ~(FileAttributes.ReadOnly));
                }
            }

            byte[] aResult = null;
            NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
            NWN2NetDisplayManager.Instance.PrintDebugMessageReceived += new NetDisplayMessageHandler(HandleNetDisplaySubMessage);
            int nMessageIndex = NetDisplayManager.Instance.TerrainIO(m_cElectronPanel.NDWindow.Scene, 2, 
                                                                     true, !Area.HasTerrain, strFilename);
            NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.TerrainIO, out aResult, nMessageIndex);
            NWN2NetDisplayManager.Instance.PrintDebugMessageReceived -= new NetDisplayMessageHandler(HandleNetDisplaySubMessage);
            NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
            Area.RefreshTerrainResource();
        }

        /// <summary>
        /// Reads a length-prefixed string from the message with CommonUtils.ReadPascalIntString and
        /// shows it as the running progress dialog's sub-message. bHandled is left unchanged.
        /// </summary>
        private void HandleNetDisplaySubMessage(byte[] aMessage, ref bool bHandled)
        {
            using( BinaryReader sReader = new BinaryReader( new MemoryStream( aMessage ) ) )
            {
                string strText = CommonUtils.ReadPascalIntString( sReader );
                ThreadedProgressDialog.RunningInstance.SubMessage = strText;
            }
        }
        #endregion

        #region Viewing/URHO Methods
        /// <summary>
        /// Returns true when the viewer may close. Cancel returns false and changes nothing. No
        /// closes without saving. Yes saves, then closes, or returns false when the save fails.
        /// Any exception is shown and returns false.
        /// </summary>
        public bool Close(bool bAttemptToSave)
        {
            try
            {
                if (bAttemptToSave)
                {
                    DialogResult eResult = MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_SAVE_AREA_BEFORE_CLOSING_"),
                                                           OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_SAVE_OPEN_CAPTION_"),
                                                           MessageBoxButtons.YesNoCancel,
                                                           MessageBoxIcon.Question,
                                                           MessageBoxDefaultButton.Button1);
                    switch (eResult)
                    {
                        case DialogResult.Cancel:
                            return false;
                        case DialogResult.Yes:
                        // The result returned by SaveContents is discarded here; only
                        // m_bSaveFailed decides whether closing goes on.
                        SaveContents(false, OEIShared.UI.OEIMessageBoxResult.Default);
                            if (m_bSaveFailed)
                                return false;
                            break;
                    }
                }
                
                // Reached for No, or for Yes after a successful save. The display is closed before
                // events are dropped.
                DisconnectFromNetDisplay();

                DisconnectEvents();
                
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            return false;
        }
        #endregion

        #region Clip Board Stuff
        /// <summary>
        /// Cut, and through it Copy, is available when at least one instance is selected.
        /// </summary>
        [Browsable(false)]
        public         bool CanCut
        {
            get
            {
                return SelectedInstances.Count > 0;
            }
        }

        [Browsable(false)]
        public         bool CanCopy
        {
            get
            {
                return this.CanCut;
            }
        }
        /// <summary>
        /// True only when the clipboard holds data in the instance-collection format.
        /// </summary>
        [Browsable(false)]
        public       bool CanPaste
        {
            get
            {
                IDataObject cDataObject = System.Windows.Forms.Clipboard.GetDataObject();

                if (cDataObject != null && cDataObject.GetDataPresent(NWN2InstanceCollection.ClipboardFormat.Name))
                    return true;

                return false;
           }
        }

        /// <summary>
        /// Copies the selection to the clipboard, then removes each selected instance from the
        /// area. The instances are first gathered into a separate collection and removed from that
        /// one.
        /// </summary>
        public void Cut()
        {
            using (OEIWaitCursor cWait = new OEIWaitCursor())
            {
                Copy();

                NWN2InstanceCollection cInstances = new NWN2InstanceCollection();
                foreach (INWN2Instance cInstance in SelectedInstances)
                    cInstances.Add(cInstance);

                foreach (INWN2Instance cInstance in cInstances)
                {
                    Area.RemoveInstance( cInstance );
                }
            }
        }

        /// <summary>
        /// Puts serialization clones of the selected instances on the clipboard, so edits made
        /// after copying do not change what is pasted. Passing true to SetDataObject keeps the data
        /// on the clipboard after the application exits.
        /// </summary>
        public void Copy()
        {
            using (OEIWaitCursor cWait = new OEIWaitCursor())
            {
                 NWN2InstanceCollection cInstances = new NWN2InstanceCollection();
                 foreach (INWN2Instance cInstance in SelectedInstances)
                 {
                     cInstances.Add(CommonUtils.SerializationClone(cInstance) as INWN2Instance);
                 }

                 System.Windows.Forms.Clipboard.SetDataObject(new DataObject(NWN2InstanceCollection.ClipboardFormat.Name, cInstances), true);
            }
       }

        /// <summary>
        /// Selects the clipboard instances in the scene, then hands those that are INWN2Object to
        /// the main form to attach to the mouse; nothing is added to the area here. It returns
        /// quietly if the format is absent or the data is not an instance collection.
        /// </summary>
        public void Paste()
        {
            IDataObject cDataObject = System.Windows.Forms.Clipboard.GetDataObject();

            if (cDataObject == null || !cDataObject.GetDataPresent(NWN2InstanceCollection.ClipboardFormat.Name))
                return;

            NWN2InstanceCollection cInstances = cDataObject.GetData(NWN2InstanceCollection.ClipboardFormat.Name) as NWN2InstanceCollection;

            if (cInstances == null)
                return;

            object[] aInstances = new object[cInstances.Count];

            for (int i = 0; i < cInstances.Count; ++i)
            {
                aInstances[i] = cInstances[i];
            } 

            SetSelection(aInstances);

            List<INWN2Object> toAdd = new List<INWN2Object>();
            for (int i=0; i<cInstances.Count; ++i)
            {
                if (cInstances[i] is INWN2Object)
                    toAdd.Add(cInstances[i] as INWN2Object);
            }

            NWN2ToolsetMainForm.App.AttachInstancesToMouse(toAdd);
        }
        #endregion

        #region Selection

        #region INWN2Editor Members

        /// <summary>
        /// Both undo and version control key on the area itself.
        /// </summary>
        [Browsable(false)]
        public object UndoAssociatedObject
        {
            get { return this.Area; }
        }

        [Browsable(false)]
        public object ViewedResource
        {
            get { return this.Area; }
        }

        #endregion

        /// <summary>
        /// Focuses the camera on the instance's position, copied into a new vector.
        /// </summary>
        public void MoveCameraTo(INWN2SituatedInstance cInstance)
        {
            MoveCameraTo(new Vector3(cInstance.Position.X, cInstance.Position.Y, cInstance.Position.Z));
        }

		public void MoveCameraTo(Vector3 cNewPosition)
		{
			SetCameraLocation(cNewPosition);
		}

        /// <summary>
        /// Sets the scene selection directly, then refreshes encounter spawn markers, mouse mode
        /// and rotate buttons for the new selection.
        /// </summary>
        public void SetSelection(object[] oSelection)
        {
            m_cElectronPanel.NDWindow.Scene.SetSelection(oSelection);
            ShowEncounterSpawnPointsForSelectedEncounter();
        }

        /// <summary>
        /// Pushes the instances behind the scene selection to the area contents list. The first
        /// pass counts the NDOs whose Tag is an instance to size the array, and the second fills it
        /// in selection order. NDOs whose Tag is not an instance are skipped.
        /// </summary>
        private void setMToolbarVisibleSelection()
        {
            int nCount = 0;
            foreach (NetDisplayObject ndo in m_cElectronPanel.NDWindow.Scene.Selection)
            {
                if (ndo.Tag is INWN2Instance)
                {
                    ++nCount;
                }
            }

            INWN2Instance[] aList = new INWN2Instance[nCount];
            int nIndex = 0;
            for (int i = 0; i < m_cElectronPanel.NDWindow.Scene.Selection.Count; ++i)
            {
                if (m_cElectronPanel.NDWindow.Scene.Selection[i].Tag is INWN2Instance)
                {
                    aList[nIndex++] = m_cElectronPanel.NDWindow.Scene.Selection[i].Tag as INWN2Instance;
                }
            }


            NWN2ToolsetMainForm.App.AreaContents.SelectInstances(aList);
        }

        /// <summary>
        /// Built fresh on every read from the Tag of each selected NDO that is an instance, in
        /// selection order. It is empty in design mode or before the panel has a window. Callers
        /// that add or remove instances while looping over it are iterating this copy, not the live
        /// selection.
        /// </summary>
        [Browsable(false)]
        public NWN2InstanceCollection SelectedInstances
        {
            get
            {
                if (CommonUtils.DesignMode || this.m_cElectronPanel.NDWindow == null)
                    return new NWN2InstanceCollection();

                NWN2InstanceCollection aList = new NWN2InstanceCollection();

                int nCount = 0;
                foreach (NetDisplayObject ndo in m_cElectronPanel.NDWindow.Scene.Selection)
                {
                    if (ndo.Tag is INWN2Instance)
                    {
                        ++nCount;
                    }
                }

                for (int i = 0; i < m_cElectronPanel.NDWindow.Scene.Selection.Count; ++i)
                {
                    if (m_cElectronPanel.NDWindow.Scene.Selection[i].Tag is INWN2Instance)
                    {
                        aList.Add(m_cElectronPanel.NDWindow.Scene.Selection[i].Tag as INWN2Instance);
                    }
                }

                return aList;
            }
        }

        /// <summary>
        /// Unlike SelectedInstances, this is the live selection collection, including objects whose
        /// Tag is not an instance.
        /// </summary>
        [Browsable(false)]
        public NetDisplayObjectCollection SelectedNDOs
        {
            get
            {
                if (this.m_cElectronPanel.NDWindow == null)
                    return new NetDisplayObjectCollection();

                return m_cElectronPanel.NDWindow.Scene.Selection;
            }
        }

        /// <summary>
        /// Focuses the camera on the area centre, with the same 80 offset for terrain areas as
        /// elsewhere.
        /// </summary>
        private void mtoolbarGotoStartingLocation_Click( object oSender, EventArgs eArgs )
        {
            if (m_Area != null)
            {
                float fAreaBorder = (Area.HasTerrain ? 80.0f : 0.0f);
                SetCameraLocation(new Vector3(m_Area.Size.Width * 10.0f/2.0f + fAreaBorder, m_Area.Size.Height * 10.0f/2.0f + fAreaBorder, 0.0f));
            }
        }
        /// <summary>
        /// Non-situated instances in the selection are skipped.
        /// </summary>
        private void mtoolbarResetRotation_Click( object oSender, EventArgs eArgs )
        {
            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                INWN2SituatedInstance cSituatedInstance = cInstance as INWN2SituatedInstance;
                if (cSituatedInstance != null)
                {
                    cSituatedInstance.Orientation = RHQuaternion.Identity;
                }
            }
		}
        /// <summary>
        /// Every camera move in this viewer goes through the panel's FocusOn.
        /// </summary>
        private void SetCameraLocation( Vector3 vCameraPosition )
        {
            m_cElectronPanel.FocusOn( vCameraPosition );
        }


        /// <summary>
        /// Writes scene-side transforms back to the model, one changed object at a time. For the
        /// entry marker, only its orientation goes into ModuleInfo, with m_bEntryPointUpdating set
        /// so the resulting EntryPointChanged does not move it again. For the north marker, its
        /// orientation becomes Area.NorthDirection. Any other object whose Tag is a situated
        /// instance gets the NDO's position, through PositionNoSnap, and its orientation.
        /// </summary>
        public void HandleObjectTransformChanged(NetDisplayObjectCollection cObjects)
        {
            foreach( NetDisplayObject ndo in cObjects )
            {
                if( ndo == m_pcStartLocationDisplay && m_pcStartLocationDisplay != null )
                {
                    m_bEntryPointUpdating = true;
                    NWN2GameModule cModule = m_Area.Module as NWN2GameModule;
                    if (cModule != null && cModule.ModuleInfo != null)
                    {
                        cModule.ModuleInfo.EntryOrientation = ndo.Orientation;
                        NWN2NetDisplayManager.Instance.RotateObject(ndo, ChangeType.Absolute, ndo.Orientation);
                    }
                    m_bEntryPointUpdating = false;
                }
                else if( ndo == m_pcNorthDirectionDisplay && m_pcNorthDirectionDisplay != null )
                {
                    m_bInNorthModelPositionUpdate = true;

                    // The marker's forward axis is +Y. Rotating (0,1,0) by the orientation,
                    // dropping Z and normalizing gives the heading; with identity orientation the
                    // result is (0,1).
                    Vector3 vDirection = new Vector3(0, 1, 0);
                    vDirection.TransformCoordinate(RHMatrix.ToDXMatrix(RHMatrix.RotationQuaternion(m_pcNorthDirectionDisplay.Orientation)));
                    vDirection.Z = 0;
                    vDirection.Normalize();
                    Area.NorthDirection = new Vector2(vDirection.X, vDirection.Y);
                    m_bInNorthModelPositionUpdate = false;
                }
                else
                {
                    INWN2SituatedInstance cObject = ndo.Tag as INWN2SituatedInstance;
                    if( cObject != null )
                    {
                        cObject.PositionNoSnap = ndo.Position;
                        cObject.Orientation    = ndo.Orientation;
                    }
                }
            }
        }

        /// <summary>
        /// Panel selection handler. It republishes the selection to the area contents list, then
        /// updates spawn markers, mouse mode, the hookable receiver and the rotate buttons.
        /// </summary>
        public void HandleSelectionChanged(object oSender, System.EventArgs eArgs)
        {
            setMToolbarVisibleSelection();
            ShowEncounterSpawnPointsForSelectedEncounter();
        }


        /// <summary>
        /// Runs on every selection change. In SelectObjects mode it first decides whether the
        /// selection is an encounter selection. If the first selected object is an encounter, its
        /// spawn points are drawn as red markers, and the previous encounter gets its full visible
        /// list back. A selection that is not an encounter selection restores and forgets the
        /// previous encounter and removes the markers. After that it switches between SelectObjects
        /// and SelectCameras to match an all-camera selection. It attaches the hookable receiver
        /// only for an all-hookable selection and enables the rotate buttons whenever anything is
        /// selected.
        /// </summary>
        private void ShowEncounterSpawnPointsForSelectedEncounter()
        {
            if (MouseMode == MouseMode.SelectObjects)
            {
                NetDisplayObjectCollection cSelectedNDOs = m_cElectronPanel.NDWindow.Scene.Selection;
                bool bIsEncounter = cSelectedNDOs.Count == 1;

                if( bIsEncounter )
                {
                    // A single object counts only if its tag is an encounter or a spawn point.
                    if (!(cSelectedNDOs[0].Tag is NWN2EncounterInstance || cSelectedNDOs[0].Tag is NWN2EncounterSpawnPoint))
                    {
                        bIsEncounter = false;
                    }
                }
                else
                {
                    // With no objects selected this stays false, so an empty selection is not an
                    // encounter selection.
                    bool bIsAllEncounterSpawnPoints = cSelectedNDOs.Count > 0;
                    if( bIsAllEncounterSpawnPoints)
                    {
                        foreach( NetDisplayObject ndo in cSelectedNDOs )
                        {
                            if( !( ndo.Tag is NWN2EncounterSpawnPoint ) )
                            {
                                bIsAllEncounterSpawnPoints = false;
                                break;
                            }
                        }
                    }
                    if( bIsAllEncounterSpawnPoints )
                    {
                        bIsEncounter = true;
                    }
                }

                if (bIsEncounter)
                {

                    // When the selection is spawn points rather than the encounter, this cast
                    // gives null, and the current encounter and markers are left as they are.
                    NWN2EncounterInstance cSelectedEncouner = cSelectedNDOs[ 0 ].Tag as NWN2EncounterInstance;

                    if (cSelectedEncouner != null)
                    {
                        // Old markers are removed first, so reselecting the same encounter does
                        // not draw them twice.
                        if (EncounterSpawnPointNDOs.Count > 0)
                        {
                            NWN2NetDisplayManager.Instance.RemoveObjects(EncounterSpawnPointNDOs);
                            EncounterSpawnPointNDOs.Clear();
                        }

                        foreach (NWN2EncounterSpawnPoint cSpawnPoint in cSelectedEncouner.SpawnPoints)
                        {
                            // Each marker is created through the display manager and tracked in
                            // EncounterSpawnPointNDOs, so the markers can be removed together.
                            NetDisplayObject cNDO = NWN2NetDisplayManager.Instance.CreateNDOForEncounterSpawnPoint(cSpawnPoint, this.Area, 0, Color.Red);
                            EncounterSpawnPointNDOs.Add(cNDO);
                        }

                        // The previous encounter is unhooked and its visible list restored to its
                        // full SpawnPoints before the new one takes over. When the same encounter
                        // is reselected, this unhook and rehook leaves exactly one subscription.
                        if (m_cSelectedEncounterInstance != null)
                        {
                            m_cSelectedEncounterInstance.SpawnPoints.Inserted -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointAdded);
                            m_cSelectedEncounterInstance.SpawnPoints.Removed  -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointRemoved);
                            m_cSelectedEncounterInstance.SpawnPoints.Cleared  -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(HandleSpawnPointsCleared);

                            m_cSelectedEncounterInstance.SpawnPointsVisible = m_cSelectedEncounterInstance.SpawnPoints;
                            NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance(m_cSelectedEncounterInstance);
                        }

                        m_cSelectedEncounterInstance = cSelectedEncouner;

                        m_cSelectedEncounterInstance.SpawnPoints.Inserted += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointAdded);
                        m_cSelectedEncounterInstance.SpawnPoints.Removed  += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointRemoved);
                        m_cSelectedEncounterInstance.SpawnPoints.Cleared  += new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(HandleSpawnPointsCleared);

                        // While the encounter is selected, its own visible spawn-point list is
                        // empty, and its points appear as the red markers built above.
                        m_cSelectedEncounterInstance.SpawnPointsVisible = new NWN2EncounterSpawnPointCollection();
                        NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance(m_cSelectedEncounterInstance);
                    }
                }
                else
                {
                    if (m_cSelectedEncounterInstance != null)
                    {
                        m_cSelectedEncounterInstance.SpawnPoints.Inserted -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointAdded);
                        m_cSelectedEncounterInstance.SpawnPoints.Removed  -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler(HandleSpawnPointRemoved);
                        m_cSelectedEncounterInstance.SpawnPoints.Cleared  -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler(HandleSpawnPointsCleared);

                        m_cSelectedEncounterInstance.SpawnPointsVisible = m_cSelectedEncounterInstance.SpawnPoints;
                        NWN2NetDisplayManager.Instance.UpdateAppearanceForInstance(m_cSelectedEncounterInstance);
                    }
                    
                    m_cSelectedEncounterInstance = null;

                    if (EncounterSpawnPointNDOs.Count > 0)
                    {
                        NWN2NetDisplayManager.Instance.RemoveObjects(EncounterSpawnPointNDOs);
                        EncounterSpawnPointNDOs.Clear();
                    }
                }
            }

            // Switch between object and camera selection depending on what is selected
            if (MouseMode == MouseMode.SelectObjects)
            {
                // An empty selection does not count as all cameras. Setting MouseMode goes through
                // the static setter, so every viewer re-wires its receivers. The two branches are
                // exclusive, so at most one switch happens per call.
                bool bAllCameras = m_cElectronPanel.NDWindow.Scene.Selection.Count > 0;
                foreach (NetDisplayObject ndo in m_cElectronPanel.NDWindow.Scene.Selection)
                {
                    if (!(ndo.Tag is NWN2StaticCameraInstance))
                    {
                        bAllCameras = false;
                        break;
                    }
                }
                if (bAllCameras)
                {
                    MouseMode = MouseMode.SelectCameras;
                }
            }
            else if (MouseMode == MouseMode.SelectCameras)
            {
                bool bAllCameras = m_cElectronPanel.NDWindow.Scene.Selection.Count > 0;
                foreach (NetDisplayObject ndo in m_cElectronPanel.NDWindow.Scene.Selection)
                {
                    if (!(ndo.Tag is NWN2StaticCameraInstance))
                    {
                        bAllCameras = false;
                        break;
                    }
                }
                if (!bAllCameras)
                {
                    MouseMode = MouseMode.SelectObjects;
                }
            }

            // Hookable instances get their own move receiver
            if (MouseMode == MouseMode.SelectObjects)
            {
                // The hookable receiver is added only for a non-empty selection made entirely of
                // INWN2HookableInstance tags. In every other case, and in every other mode, it is
                // removed.
                bool bAllHookable = m_cElectronPanel.NDWindow.Scene.Selection.Count > 0;
                foreach (NetDisplayObject ndo in m_cElectronPanel.NDWindow.Scene.Selection)
                {
                    INWN2HookableInstance cHookable = ndo.Tag as INWN2HookableInstance;
                    if (cHookable == null)
                    {
                        bAllHookable = false;
                        break;
                    }
                }
                if (bAllHookable)
                {
                    m_cElectronPanel.AddInputReceiver( m_cMoveHookableInstanceInputReceiver );
                }
                else
                {
                    m_cElectronPanel.RemoveInputReceiver( m_cMoveHookableInstanceInputReceiver );
                }
            }
            else
            {
                m_cElectronPanel.RemoveInputReceiver( m_cMoveHookableInstanceInputReceiver );
            }

            // Rotate left, rotate right and reset are enabled whenever anything is selected,
            // instance or not.
            m_cRotateLeftMouseModeButtonItem.Enabled = m_cRotateRightMouseModeButtonItem.Enabled = m_cResetPitchAndYawMouseModeButtonItem.Enabled = m_cElectronPanel.NDWindow.Scene.Selection.Count > 0;
        }
    
        /// <summary>
        /// Runs in every viewer when the shared mode changes. All mode receivers, including the
        /// hookable one, are detached first, while the keys receiver stays attached. The new mode
        /// then attaches its own receiver (SelectObjects attaches none) and sets the cursor.
        /// PaintTerrain and CreateTransition load a cursor resource through the main form's type. A
        /// mode not listed throws.
        /// </summary>
        public void HandleMouseModeChanged(object oSender, System.EventArgs eArgs)
        {
            // Remove the current
            m_cElectronPanel.RemoveInputReceiver( m_cPaintObjectInputReceiver  );
            m_cElectronPanel.RemoveInputReceiver( m_cPaintPolygonInputReceiver );

            m_cElectronPanel.RemoveInputReceiver( m_cPaintEncounterSpawnPointInputReceiver  );
            m_cElectronPanel.RemoveInputReceiver( m_cPaintTerrainInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cSelectTerrainInputReceiver  );
            m_cElectronPanel.RemoveInputReceiver( m_cSetStartLocationInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cSelectCameraInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cTileInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cMoveHookableInstanceInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cCreateTransitionInputReceiver );
            m_cElectronPanel.RemoveInputReceiver( m_cEyedropTerrainInputReceiver );

            // Set the new one, if possible.
            switch( MouseMode )
            {
            case MouseMode.SelectObjects:
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Default;
                break;
            case MouseMode.SelectTerrain:
                m_cElectronPanel.AddInputReceiver( m_cSelectTerrainInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Default;
                break;
            case MouseMode.SelectCameras:
                m_cElectronPanel.AddInputReceiver( m_cSelectCameraInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Default;
                break;
            case MouseMode.SetStartLocation:
                m_cElectronPanel.AddInputReceiver( m_cSetStartLocationInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Cross;
                break;
            case MouseMode.PaintTerrain:
				m_cElectronPanel.AddInputReceiver( m_cPaintTerrainInputReceiver );
				// Cursor loaded from an embedded resource located through the type named
				// NWN2Toolset.NWN2ToolsetMainForm.
				m_cElectronPanel.Cursor = new Cursor(Type.GetType(@"NWN2Toolset.NWN2ToolsetMainForm"), @"NWN2Toolset.Resources.resources.WorldEdit16x16.cur");
                break;
            case MouseMode.PaintObjects:
                m_cElectronPanel.AddInputReceiver( m_cPaintObjectInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Cross;
                break;
            case MouseMode.PaintPolygon:
                m_cElectronPanel.AddInputReceiver( m_cPaintPolygonInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Cross;
                break;
            case MouseMode.PaintSpawnPoint:
                m_cElectronPanel.AddInputReceiver( m_cPaintEncounterSpawnPointInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Cross;
                break;
            case MouseMode.SelectTiles:
                m_cElectronPanel.AddInputReceiver( m_cTileInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Default;
                break;
            case MouseMode.CreateTransition:
                m_cElectronPanel.AddInputReceiver( m_cCreateTransitionInputReceiver );
                m_cElectronPanel.Cursor = new Cursor(Type.GetType(@"NWN2Toolset.NWN2ToolsetMainForm"), @"NWN2Toolset.Resources.resources.WorldEdit16x16.cur");
                break;
            case MouseMode.EyeDropTerrain:
                m_cElectronPanel.AddInputReceiver( m_cEyedropTerrainInputReceiver );
                m_cElectronPanel.Cursor = System.Windows.Forms.Cursors.Cross;
                break;
            default:
                throw new Exception(@"Programming Error (UI): An unknown mouse mode was passed to HandleMouseModeChanged!  Time to submit a bug.. :/");
            }
        }

        /// <summary>
        /// Focuses on the entry marker when this area has one. Otherwise the last FocusOn call
        /// leaves the camera on the area centre with the terrain offset applied.
        /// </summary>
        private void mtoolbarSetStartingLocation_Click( object oSender, EventArgs eArgs )
        {
            if( m_pcStartLocationDisplay != null )
                SetCameraLocation( m_pcStartLocationDisplay.Position );
            else if( m_Area != null )
            {
                SetCameraLocation( new Vector3( m_Area.Size.Width * 10.0f/2.0f, m_Area.Size.Height * 10.0f/2.0f, 0 ) );
                float fAreaBorder = (Area.HasTerrain ? 80.0f : 0.0f);
                SetCameraLocation( new Vector3( m_Area.Size.Width * 10.0f/2.0f + fAreaBorder, m_Area.Size.Height * 10.0f/2.0f + fAreaBorder, 0 ) );
            }
        }

        /// <summary>
        /// Finishing a polygon returns every viewer to object selection.
        /// </summary>
        private void m_cPaintPolygonInputReceiver_PolygonCompleted(object oSender, EventArgs eArgs)
        {
            MouseMode = MouseMode.SelectObjects;
        }

        /// <summary>
        /// Clears the scene selection collection directly.
        /// </summary>
        public void ClearSelection()
        {
            m_cElectronPanel.NDWindow.Scene.Selection.Clear();
        }

        #region MouseMode Toolbar Callbacks
        /// <summary>
        /// Yaw by -π/4, that is 45 degrees, about world +Z; the right button uses +π/4.
        /// </summary>
        private void m_cRotateLeftMouseModeButtonItem_Click(object oSender, EventArgs eArgs)
        {
            rotateSelectedObjectsYaw(-(float)Math.PI / 4.0f, false);
        }

        private void m_cRotateRightMouseModeButtonItem_Click(object oSender, EventArgs eArgs)
        {
            rotateSelectedObjectsYaw((float)Math.PI / 4.0f, false);
        }
        #endregion

        #region Selection Mode Toolbar Callbacks
        private void mtoolbarPopup_Click(object oSender, EventArgs eArgs)
        {
            m_cSelectionModeMenu.Show();
        }

        private void m_cSelectionModeMenu_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {
            DetermineSelectionModeChoices();
        }

        /// <summary>
        /// Scans the selected instances for placeables and environment instances and stops once
        /// both kinds are found. Placeables enable the convert-to-environment entries in both
        /// menus, and environment instances enable the convert-to-placeable entries.
        /// </summary>
        private void DetermineSelectionModeChoices()
        {
            bool bHave_Placeable = false;
            bool bHave_Environment = false;
            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                if (cInstance is NWN2PlaceableInstance)
                {
                    bHave_Placeable = true;
                }
                else if (cInstance is NWN2EnvironmentInstance)
                {
                    bHave_Environment = true;
                }

                if (bHave_Placeable && bHave_Environment)
                { 
                    break; 
                }
            }

            m_cSelectObjectsMouseModeMenuItem.Enabled = bHave_Placeable;
            m_cSelectCamerasMouseModeMenuItem.Enabled = bHave_Environment;
            m_cConvertToEnvironmentMenuItem.Enabled = bHave_Placeable;
            m_cConvertToPlaceableMenuItem.Enabled = bHave_Environment;
        }

        /// <summary>
        /// Converts each selected placeable into an environment instance. If any placeable has
        /// inventory, has scripts or is usable, a Yes/No warning defaulting to No is shown for each
        /// such condition, and any No cancels before anything changes. Each conversion copies the
        /// listed appearance, transform, naming and display settings and clones the localized
        /// strings. It then removes the placeable and adds the new instance. A message reports the
        /// count, which may be zero.
        /// </summary>
        private void m_cSelectObjectsMouseModeMenuItem_Click(object oSender, EventArgs eArgs)
        {
            bool bHasInventory = false;
            bool bHasScript = false;
            bool bIsUsable = false;
            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                NWN2PlaceableInstance cPlaceableInstance = cInstance as NWN2PlaceableInstance;
                if (cPlaceableInstance != null)
                {
                    if (cPlaceableInstance.Inventory.Count > 0)
                    {
                        bHasInventory = true;
                    }
                    if (NWN2TemplateUtils.HasScript(cPlaceableInstance))
                    {
                        bHasScript = true;
                    }
                    if (cPlaceableInstance.Usable)
                    {
                        bIsUsable = true;
                    }
                }
            }

            if (bHasInventory)
            {
                if (MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_WARNING_OBJECTS_IN_INVENTORY_"), 
                    OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_CAPTION_"), 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            if (bHasScript)
            {
                if (MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_WARNING_SCRIPTS_"),
                    OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_CAPTION_"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            if (bIsUsable)
            {
                if (MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_WARNING_USABLE_"),
                    OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_CAPTION_"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            int nConverted = 0;
            using (OEIWaitCursor cWait = new OEIWaitCursor())
            {
                // SelectedInstances is a fresh collection, so removing and adding instances inside
                // this loop does not disturb the enumeration.
                foreach (INWN2Instance cInstance in SelectedInstances)
                {
                    NWN2PlaceableInstance cPlaceableInstance = cInstance as NWN2PlaceableInstance;
                    if (cPlaceableInstance != null)
                    {
                        // Convert to environment instance
                        NWN2EnvironmentInstance cEnvironmentInstance = new NWN2EnvironmentInstance();
                        cEnvironmentInstance.Appearance.Row = cPlaceableInstance.Appearance.Row;
                        cEnvironmentInstance.PositionNoSnap = cPlaceableInstance.Position;
                        cEnvironmentInstance.Orientation   = cPlaceableInstance.Orientation;
                        cEnvironmentInstance.Tag = cPlaceableInstance.Tag;
                        cEnvironmentInstance.LocalizedName = cPlaceableInstance.LocalizedName.Clone() as OEIExoLocString;
                        cEnvironmentInstance.LocalizedDescription = cPlaceableInstance.LocalizedDescription.Clone() as OEIExoLocString;
                        cEnvironmentInstance.Classification = cPlaceableInstance.Classification;
                        cEnvironmentInstance.Scale = cPlaceableInstance.Scale;
                        cEnvironmentInstance.Tint = cPlaceableInstance.Tint;
                        cEnvironmentInstance.Stackable = cPlaceableInstance.Stackable;
                        cEnvironmentInstance.HeightLock          = cPlaceableInstance.HeightLock;
                        cEnvironmentInstance.PositionLock        = cPlaceableInstance.PositionLock;
                        cEnvironmentInstance.UVScroll            = cPlaceableInstance.UVScroll;
                        cEnvironmentInstance.CastsShadow         = cPlaceableInstance.CastsShadow;
                        cEnvironmentInstance.ReceivesShadows     = cPlaceableInstance.ReceivesShadows;
                        Area.RemoveInstance( cPlaceableInstance );
                        Area.AddInstance( cEnvironmentInstance );
                        ++nConverted;
                    } 
                }
            }
            string sConverted = OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_OBJECTS_CONVERTED_");
            MessageBox.Show(string.Format(sConverted, nConverted), 
                OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_PLACEABLE_CAPTION_"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Converts each selected environment instance into a placeable. Beyond the settings the
        /// reverse conversion copies, it carries over the template. There are no warnings, and a
        /// count is shown at the end.
        /// </summary>
        private void m_cSelectCamerasMouseModeMenuItem_Click(object oSender, EventArgs eArgs)
        {
            int nConverted = 0;
            using (OEIWaitCursor cWait = new OEIWaitCursor())
            {
                foreach (INWN2Instance cInstance in SelectedInstances)
                {
                    NWN2EnvironmentInstance cEnvironmentInstance = cInstance as NWN2EnvironmentInstance;
                    if (cEnvironmentInstance != null)
                    {
                        // Convert to placeable instance
                        NWN2PlaceableInstance cPlaceableInstance = new NWN2PlaceableInstance();

                        cPlaceableInstance.Template = cEnvironmentInstance.Template;
                        cPlaceableInstance.Appearance.Row = cEnvironmentInstance.Appearance.Row;
                        cPlaceableInstance.PositionNoSnap = cEnvironmentInstance.Position;
                        cPlaceableInstance.Orientation   = cEnvironmentInstance.Orientation;
                        cPlaceableInstance.Tag = cEnvironmentInstance.Tag;
                        cPlaceableInstance.LocalizedName = cEnvironmentInstance.LocalizedName.Clone() as OEIExoLocString;
                        cPlaceableInstance.LocalizedDescription = cEnvironmentInstance.LocalizedDescription.Clone() as OEIExoLocString;
                        cPlaceableInstance.Classification = cEnvironmentInstance.Classification;
                        cPlaceableInstance.Scale = cEnvironmentInstance.Scale;
                        cPlaceableInstance.Tint = cEnvironmentInstance.Tint;
                        // Placeables made by this conversion are always Static.
                        cPlaceableInstance.Static = true;
                        cPlaceableInstance.Stackable = cEnvironmentInstance.Stackable;
                        cPlaceableInstance.HeightLock          = cEnvironmentInstance.HeightLock;
                        cPlaceableInstance.PositionLock        = cEnvironmentInstance.PositionLock;
                        cPlaceableInstance.UVScroll            = cEnvironmentInstance.UVScroll;
                        cPlaceableInstance.CastsShadow         = cEnvironmentInstance.CastsShadow;
                        cPlaceableInstance.ReceivesShadows     = cEnvironmentInstance.ReceivesShadows;
                        
                        Area.RemoveInstance( cEnvironmentInstance );
                        Area.AddInstance(cPlaceableInstance);
                        ++nConverted;
                    }
                }
            }

            string sConverted = OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_ENVIRONMENT_CONVERTED_");
            MessageBox.Show(string.Format(sConverted, nConverted), 
                    OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_CONVERT_TO_ENVIRONMENT_CAPTION_"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #endregion

        #region ContextMenu Callbacks
        /// <summary>
        /// Raised when m_cContextMenu is shown, after ContextMenu_Popup_ElectronPanel has set the
        /// enables. The Tools submenu is rebuilt each time with one item per processor plugin, or a
        /// single (none) item. With no selected instances it returns after that, leaving the other
        /// enables as they were set. Otherwise, properties in a new window is allowed only while
        /// fewer than 3 property grids are open, and appearance editing only for a single selected
        /// creature.
        /// </summary>
        private void m_cContextMenu_Popup(object oSender, EventArgs eArgs)
        {
            m_cToolsMenu.MenuItems.Clear();

            if (SelectedInstances.Count == 0)
            {
                m_cToolsMenu.MenuItems.Add(@"(none)");
                return;
            }

            bool bFoundPlugin = false;
            foreach (INWN2Plugin cPlugin in NWN2ToolsetMainForm.PluginHost.Plugins)
            {
                INWN2ProcessorPlugin cProcessor = cPlugin as INWN2ProcessorPlugin;
                if (cProcessor != null)
                {
                    System.Windows.Forms.MenuItem cItem = new System.Windows.Forms.MenuItem(cProcessor.DisplayName, new EventHandler(HandleProcessorPluginClick));
                    m_cToolsMenu.MenuItems.Add(cItem);
                    bFoundPlugin = true;
                }
            }

            if (!bFoundPlugin)
            {
                m_cToolsMenu.MenuItems.Add(@"(none)");
            }

            m_cPropertiesNewWindowMenuItem.Enabled = NWN2ToolsetMainForm.App.GetNumberOfOpenPropertyGrids() < 3;
            m_cPropertyDisplayMenuItem.Enabled = true;
            m_cEditAppearanceMenu.Enabled = false;
            m_cBlueprintizeMenuItem.Enabled = true;

            if (SelectedInstances.Count == 1)
            {
                NWN2CreatureInstance cCreature = SelectedInstances[0] as NWN2CreatureInstance;
                if (cCreature != null)
                {
                    m_cEditAppearanceMenu.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Finds the clicked plugin by counting only processor plugins. The item's Index in the
        /// Tools submenu must equal the plugin's position among the processors, and its text must
        /// equal the display name. Example: with plugins [A, P1, B, P2], where P1 and P2 are
        /// processors, the Tools item with Index 1 maps to P2. After OK in the processor dialog,
        /// the plugin processes each selected instance.
        /// </summary>
        private void HandleProcessorPluginClick(object oSender, EventArgs eArgs)
        {
            System.Windows.Forms.MenuItem cItem = oSender as System.Windows.Forms.MenuItem;
            int nProcessorIndex = 0;
            INWN2ProcessorPlugin cSelectedPlugin = null;

            for (int i = 0; i < NWN2ToolsetMainForm.PluginHost.Plugins.Count; ++i)
            {
                INWN2ProcessorPlugin cProcessor = NWN2ToolsetMainForm.PluginHost.Plugins[i] as INWN2ProcessorPlugin;
                if (cProcessor != null)
                {
                    if (cItem.Index == nProcessorIndex && cItem.Text == cProcessor.DisplayName)
                    {
                        cSelectedPlugin = cProcessor;
                        break;
                    }
                    nProcessorIndex++;
                }
            }

            if (cSelectedPlugin == null)
            {
                return;
            }

            NWN2SimpleProcessorDialog cDialog = new NWN2SimpleProcessorDialog();
            cDialog.Plugin = cSelectedPlugin;
            if (cDialog.ShowDialog() == DialogResult.OK)
            {
                using (OEIWaitCursor cWait = new OEIWaitCursor())
                {
                    foreach (INWN2Instance cInstance in SelectedInstances)
                    {
                        cSelectedPlugin.Process(cInstance);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new property panel for the selection, titled with each instance name followed by
        /// a space and then a localized suffix.
        /// </summary>
        private void m_cPropertiesNewWindowMenuItem_Click(object oSender, EventArgs eArgs)
        {
            StringBuilder cTitle = new StringBuilder();
            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                cTitle.Append(cInstance.Name + @" ");
            }
            cTitle.Append(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_MULTIPLE_PROPERTIES_SUFFIX_"));

            NWN2ToolsetMainForm.App.CreateNewPropertyPanel(SelectedInstances.ToArray(), Area, true, cTitle.ToString());
        }

        /// <summary>
        /// For each selected creature, adds a waypoint tagged with the first free
        /// WP_&lt;tag&gt;_NN, compared without case against this area's waypoints. Example: tag
        /// Guard with WP_Guard_01 taken gives WP_Guard_02. The waypoint sits one unit along the
        /// creature's rotated +Y axis and shares its orientation. The new waypoints' display
        /// objects then replace the selection.
        /// </summary>
        private void m_cCreateWaypointsMenuItem_Click(object oSender, EventArgs eArgs)
        {
            ArrayList alNewNDOs = new ArrayList();

            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                NWN2CreatureInstance cCreature = cInstance as NWN2CreatureInstance;
                if (cCreature != null)
                {
                    int nIndex = 1;
                    bool bFoundTag = false;
                    string strTag = string.Empty;

                    while (!bFoundTag)
                    {
                        // The index is formatted with at least two digits, so 9 gives 09 and 100
                        // gives 100.
                        string strCandidate = @"WP_" + cCreature.Tag + @"_" + nIndex.ToString(@"00");
                        bool bTagInUse = false;
                        foreach (NWN2WaypointInstance cWaypoint in Area.Waypoints)
                        {
                            if (string.Compare(cWaypoint.Tag, strCandidate, true) == 0)
                            {
                                bTagInUse = true;
                                break;
                            }
                        }

                        if (!bTagInUse)
                        {
                            bFoundTag = true;
                            strTag = strCandidate;
                        }
                        else
                        {
                            nIndex++;
                        }
                    }

                    NWN2WaypointInstance cNewWaypoint = new NWN2WaypointInstance();
                    cNewWaypoint.Tag = strTag;
                    cNewWaypoint.Position = cCreature.Position + Vector3.TransformCoordinate(new Vector3(0, 1, 0), RHMatrix.ToDXMatrix(RHMatrix.RotationQuaternion(cCreature.Orientation)));
                    cNewWaypoint.Orientation = cCreature.Orientation;
                    Area.Waypoints.Add(cNewWaypoint);

                    // The display object is looked up by its tag object right after the waypoint
                    // is added; if none is found, that waypoint is not selected.
                    NetDisplayObject cNDO = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(cNewWaypoint);
                    if (cNDO != null)
                    {
                        alNewNDOs.Add(cNDO);
                    }
                }
            }

            m_cElectronPanel.NDWindow.Scene.Selection.Clear();
            foreach (NetDisplayObject cNDO in alNewNDOs)
            {
                m_cElectronPanel.NDWindow.Scene.Selection.Add(cNDO);
            }
        }

        /// <summary>
        /// Runs only when CommonUtils.IsCollectionOfType accepts the selection's tags as waypoints.
        /// After the naming dialog, the waypoints are renamed in selection order: the name Patrol
        /// gives Patrol_01, Patrol_02 and so on. Other waypoints already holding those tags are not
        /// checked.
        /// </summary>
        private void m_cRenameWaypointSetMenuItem_Click(object oSender, EventArgs eArgs)
        {
            ArrayList alTags = m_cElectronPanel.NDWindow.Scene.Selection.GetTags();
            if (!CommonUtils.IsCollectionOfType(alTags, typeof(NWN2WaypointInstance)))
            {
                return;
            }

            NWN2WaypointSetDialog cDialog = new NWN2WaypointSetDialog();
            if (cDialog.ShowDialog() == DialogResult.OK)
            {
                int nIndex = 1;
                foreach (NWN2WaypointInstance cWaypoint in alTags)
                {
                    cWaypoint.Tag = cDialog.SetName + @"_" + nIndex.ToString(@"00");
                    nIndex++;
                }
            }
        }

        /// <summary>
        /// Requires exactly one selected waypoint. Its tag must contain no space, dot, tab,
        /// carriage return or line feed, and no other waypoint in any module area may share it
        /// regardless of case. Each area is demanded for the check and released in finally, even on
        /// the early return. After confirmation and the quick-launch dialog, the module runs from
        /// that tag with the dialog's options.
        /// </summary>
        private void m_cRunModuleFromWaypointMenuItem_Click(object oSender, EventArgs eArgs)
        {
            if (SelectedInstances.Count != 1)
            {
                return;
            }

            NWN2WaypointInstance cWaypoint = SelectedInstances[0] as NWN2WaypointInstance;
            if (cWaypoint == null)
            {
                return;
            }

            string strTag = cWaypoint.Tag;
            // Example: a tag such as WP Start or Start.1 is rejected with a message naming the
            // tag.
            if (strTag.IndexOfAny(new char[] { ' ', '.', '\t', '\r', '\n' }) >= 0)
            {
                string strInvalid = OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_INVALID_TAG_");
                MessageBox.Show(string.Format(strInvalid, cWaypoint.Tag),
                    OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_CAPTION_"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (NWN2GameArea cArea in NWN2ToolsetMainForm.App.Module.Areas.Values)
            {
                try
                {
                    cArea.Demand();
                    foreach (NWN2WaypointInstance cOtherWaypoint in cArea.Waypoints)
                    {
                        if (cOtherWaypoint != cWaypoint && string.Compare(cOtherWaypoint.Tag, cWaypoint.Tag, true) == 0)
                        {
                            string strDuplicate = OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_DUPLICATE_TAG_");
                            MessageBox.Show(string.Format(strDuplicate, cWaypoint.Tag),
                                OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_CAPTION_"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                finally
                {
                    cArea.Release();
                }
            }

            if (MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_CONFIRM_"),
                OEILocalization.RMManager.GetString(GetType(), @"_NWN2_UI_RUN_FROM_WAYPOINT_CAPTION_"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }

            QuickLaunchModuleDialog cDialog = new QuickLaunchModuleDialog();
            if (cDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            NWN2ToolsetMainForm.App.RunModule(cWaypoint.Tag, cDialog.DisableOnClientEnter, cDialog.AlwaysPaused, cDialog.StartInFreeCamera);
        }

        /// <summary>
        /// Clears the spawn points of each selected encounter. For the encounter this viewer is
        /// subscribed to, the Cleared handler also removes the red markers.
        /// </summary>
        private void m_cDisassembleMenuItem_Click(object oSender, EventArgs eArgs)
        {
            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                NWN2EncounterInstance cEncounter = cInstance as NWN2EncounterInstance;
                if (cEncounter != null)
                {
                    cEncounter.SpawnPoints.Clear();
                }
            }
        }

        /// <summary>
        /// Builds the custom menu for the panel's DisplayContextMenu event. Every top-level item is
        /// disabled, then enabled by rule. One selected polygon enables region editing, and one
        /// situated instance with a group enables the group item. For several objects, a shared
        /// group enables remove and export, otherwise create group. A waypoint as the first
        /// selected instance enables running from it. Disassemble, create waypoints and rename set
        /// follow CommonUtils.IsCollectionOfType on the tags. The menu shows at the panel's mouse
        /// position.
        /// </summary>
        void ContextMenu_Popup_ElectronPanel(object oSender, EventArgs eArgs)
		{
            DisableContextMenu();

            m_cToolsMenu.Enabled = true;
            m_cPropertiesNewWindowMenuItem.Enabled = m_cElectronPanel.NDWindow.Scene.Selection.Count >= 1;
            m_cConvertMenu.Enabled = true;
            DetermineSelectionModeChoices();

			if (m_cElectronPanel.NDWindow.Scene.Selection.Count == 1)
			{
				if (m_cElectronPanel.NDWindow.Scene.Selection[0] is NetDisplayPolygon)
				{
                    m_cEditRegionMenuItem.Enabled = true;
				}

				if ((m_cElectronPanel.NDWindow.Scene.Selection[0].Tag is INWN2SituatedInstance) &&
					((m_cElectronPanel.NDWindow.Scene.Selection[0].Tag as INWN2SituatedInstance).Group != null))
				{
                    m_cAddSelectionToGroupItem.Enabled = true;
				}
			}
			else if (m_cElectronPanel.NDWindow.Scene.Selection.Count > 1)
			{
				NWN2InstanceCollection cInstances = new NWN2InstanceCollection();

				foreach(NetDisplayObject ndoObject in m_cElectronPanel.NDWindow.Scene.Selection)
				{
					if(ndoObject.Tag is INWN2Instance)
					{
						cInstances.Add(ndoObject.Tag as INWN2Instance);
					}
				}

				// The group manager decides whether all collected instances share one group;
				// objects whose Tag is not an instance are left out of that check.
				if(NWN2GroupManager.Instance.CheckIfAllInstancesAreInSameGroup(cInstances))
				{
                    m_cRemoveSelectionFromGroupItem.Enabled = true;
                    m_cExportGroupToModuleItem.Enabled = true;	
				}
				else
				{
                    m_cCreateNewGroupItem.Enabled = true;
				}
			}


            if ((SelectedInstances.Count > 0) && (SelectedInstances[0] is NWN2WaypointInstance))
            {
                m_cRunModuleFromWaypointMenuItem.Enabled = true;
            }

            ArrayList alTags = m_cElectronPanel.NDWindow.Scene.Selection.GetTags();
            m_cDisassembleMenuItem.Enabled = CommonUtils.IsCollectionOfType(alTags, typeof(NWN2EncounterInstance));
            m_cCreateWaypointsMenuItem.Enabled = CommonUtils.IsCollectionOfType(alTags, typeof(NWN2CreatureInstance));
            m_cRenameWaypointSetMenuItem.Enabled = CommonUtils.IsCollectionOfType(alTags, typeof(NWN2WaypointInstance));

            // Uses the panel's last recorded mouse coordinates, with this control as the
            // reference.
            m_cContextMenu.Show(this, new Point(m_cElectronPanel.MousePanel.MouseX, m_cElectronPanel.MousePanel.MouseY));
		}

        /// <summary>
        /// Only top-level items are disabled; submenu entries keep their own state.
        /// </summary>
        private void DisableContextMenu()
        {
            foreach (System.Windows.Forms.MenuItem cItem in m_cContextMenu.MenuItems)
            {
                cItem.Enabled = false;
            }
        }

        #endregion

        #region Spawn Points
        /// <summary>
        /// A spawn point inserted into the subscribed encounter gets a red marker, which is tracked
        /// with the others.
        /// </summary>
        private void HandleSpawnPointAdded(OEIShared.Utils.OEICollectionWithEvents cCollection, int nIndex, object oElement)
        {
            OEIShared.NetDisplay.NetDisplayObject cNDO = NWN2NetDisplayManager.Instance.CreateNDOForEncounterSpawnPoint( oElement as NWN2EncounterSpawnPoint, this.Area, 0, Color.Red);
            EncounterSpawnPointNDOs.Add(cNDO);
        }
        /// <summary>
        /// Finds the marker by its tag, which is the spawn point itself, and removes it from the
        /// display and from the tracked list.
        /// </summary>
        private void HandleSpawnPointRemoved(OEIShared.Utils.OEICollectionWithEvents cCollection, int nIndex, object oElement)
        {
            NetDisplayObject cNDO = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag( oElement );
            NWN2NetDisplayManager.Instance.RemoveObject( cNDO );
            EncounterSpawnPointNDOs.Remove(cNDO);
        }
        /// <summary>
        /// When the collection is cleared, all tracked markers are removed at once.
        /// </summary>
        private void HandleSpawnPointsCleared(OEIShared.Utils.OEICollectionWithEvents cCollection)
        {
            NWN2NetDisplayManager.Instance.RemoveObjects(EncounterSpawnPointNDOs);
            EncounterSpawnPointNDOs.Clear();
        }
        /// <summary>
        /// The panel's display window; null until the panel has created one.
        /// </summary>
        [Browsable(false)]
        public NetDisplayWindow AreaNetDisplayWindow
        {
            get
            {
                return m_cElectronPanel.NDWindow;
            }
        }
        #endregion

        #region Static Stuff
        /// <summary>
        /// Setting the mode raises MouseModeChanged with the mode as sender, even when the value is
        /// unchanged, so every viewer re-wires its receivers.
        /// </summary>
        [Browsable(false)]
        public static MouseMode MouseMode
        {
            get
            {
                return m_oMouseMode;
            }
            set
            {
                m_oMouseMode = value;
                
                if (MouseModeChanged != null)
                {
                    MouseModeChanged(m_oMouseMode, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Input Receivers
        [Browsable(false)]
        public TileInputReceiver TileInput
        {
            get
            {
                return m_cTileInputReceiver;
            }
        }

        [Browsable(false)]
        public PaintObjectInputReceiver PaintObjectInput
        {
            get
            {
                return m_cPaintObjectInputReceiver;
            }
        }

        #endregion
        /// <summary>
        /// The sender is taken as the preferences object. The new control scheme is stored, and the
        /// mouse wheel speed is applied when the camera receiver is an NWN1InputCameraReceiver.
        /// </summary>
        private void NWN2ToolsetGeneralPreferences_GeneralPreferencesChanged( object sender, EventArgs e )
        {
            NWN2ToolsetGeneralPreferences prefs = sender as NWN2ToolsetGeneralPreferences;

            m_eControlScheme = prefs.ControlScheme;

            NWN1InputCameraReceiver receiver = m_cElectronPanel.CameraMovementReceiver as NWN1InputCameraReceiver;

            if (receiver != null)
            {
                receiver.MouseWheelSpeed = prefs.MouseWheelSpeed;
            }
        }

		/// <summary>
		/// Region editing applies only to a single selected polygon.
		/// </summary>
		private void m_cEditRegionMenuItem_Click(object sender, EventArgs e)
		{
            if (m_cElectronPanel.NDWindow.Scene.Selection.Count == 1 && m_cElectronPanel.NDWindow.Scene.Selection[0] is NetDisplayPolygon)
            {
                RepaintTrigger(m_cElectronPanel.NDWindow.Scene.Selection[0] as NetDisplayPolygon);
            }
		}

        /// <summary>
        /// The mode switch comes first, so the polygon receiver is attached before it starts
        /// redrawing the given polygon. Completion then sets the mode back to SelectObjects.
        /// </summary>
        public void RepaintTrigger(NetDisplayPolygon cPolygon)
        {
            MouseMode = MouseMode.PaintPolygon;
            m_cPaintPolygonInputReceiver.StartRedrawPolygon(cPolygon);
        }

        #region Camera Movement
        /// <summary>
        /// Yaw, pitch and roll rotate about +Z, +X and +Y respectively, and all three forward to
        /// rotateSelectedObjects.
        /// </summary>
        public void rotateSelectedObjectsYaw(float fYaw, bool bInObjectSpace)
        {
            Vector3 vAxis = new Vector3(0.0f, 0.0f, 1.0f);

            this.rotateSelectedObjects(vAxis, fYaw, bInObjectSpace);
        }

        public void rotateSelectedObjectsPitch(float fPitch, bool bInObjectSpace)
        {
            Vector3 vAxis = new Vector3(1.0f, 0.0f, 0.0f);

            this.rotateSelectedObjects(vAxis, fPitch, bInObjectSpace);
        }

        public void rotateSelectedObjectsRoll(float fRoll, bool bInObjectSpace)
        {
            Vector3 vAxis = new Vector3(0.0f, 1.0f, 0.0f);

            this.rotateSelectedObjects(vAxis, fRoll, bInObjectSpace);
        }

        /// <summary>
        /// Rotates the selection by fAngle radians about vAxis. In object space, the axis is first
        /// turned by the first selected object's orientation, and that axis is used for all
        /// objects. Only a final axis of exactly (0,0,1) applies to every object; any other axis
        /// moves static camera objects only. Each object swings around its group rotation point, or
        /// its own position when it is the only selection, and its orientation is multiplied by the
        /// rotation. ObjectTransformChanged then pushes the result into the instances.
        /// </summary>
        public void rotateSelectedObjects(Vector3 vAxis, float fAngle, bool bInObjectSpace)
        {
            if (bInObjectSpace && this.m_cElectronPanel.NDWindow.Scene.Selection.Count > 0)
            {
                vAxis = this.m_cElectronPanel.NDWindow.Scene.Selection[0].Orientation.TransformCoordinate(vAxis);
            }

            // Equals is an exact comparison, so an object-space axis counts as world +Z only when
            // the first object's orientation leaves it exactly unchanged.
            bool bRotationIsNotLimited = vAxis.Equals(new Vector3(0, 0, 1));

            RHQuaternion qRotation = RHQuaternion.RotationAxis(vAxis, fAngle);     

            foreach(NetDisplayObject ndObject in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                if (bRotationIsNotLimited || ndObject.Tag is NWN2StaticCameraInstance)
                {
                    Vector3 vGroupRot = NetDisplayManager.Instance.GetGroupRotationPoint(ndObject);
                    if (this.m_cElectronPanel.NDWindow.Scene.Selection.Count == 1)
                    { vGroupRot = ndObject.Position; }
                    // Example: an object at (10,0,0) with pivot (0,0,0) and a 90-degree yaw stays
                    // 10 from the pivot but moves a quarter turn around it, and its orientation
                    // turns by the same quarter turn.
                    Vector3 vDifference = ndObject.Position - vGroupRot;
                    vDifference = qRotation.TransformCoordinate(vDifference);
                    ndObject.Position = vGroupRot + vDifference;
                    ndObject.Orientation = RHQuaternion.Multiply(ndObject.Orientation, qRotation);
                }
            }

            if (this.m_cElectronPanel.ObjectTransformChanged != null)
            {
                this.m_cElectronPanel.ObjectTransformChanged(this.m_cElectronPanel.NDWindow.Scene.Selection);
            }
        }

        /// <summary>
        /// Sets every selected object, markers included, to identity orientation and reports the
        /// change so the model is updated.
        /// </summary>
        public void resetRotationSelectedObjects()
        {
            RHQuaternion rotationReset = RHQuaternion.Identity;
            foreach (NetDisplayObject ndObject in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                ndObject.Orientation = rotationReset;
            }
            if (this.m_cElectronPanel.ObjectTransformChanged != null)
            {
                this.m_cElectronPanel.ObjectTransformChanged(this.m_cElectronPanel.NDWindow.Scene.Selection);
            }
        }

        /// <summary>
        /// For each selected object, reads yaw, pitch and roll from its orientation, then calls
        /// RotateYawPitchRoll on its Orientation with the yaw alone. The selection is then reported
        /// as changed.
        /// </summary>
        public void resetPitchAndYawSelectedObjects()
        {
            RHQuaternion rotationReset = RHQuaternion.Identity;

            float fPitch = 0, fYaw = 0, fRoll = 0;

            foreach (NetDisplayObject ndObject in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                fPitch = 0;
                fYaw = 0;
                fRoll = 0;

                RHQuaternion qCurrentRotation = ndObject.Orientation;
                qCurrentRotation.GetYawPitchRoll(out fYaw, out fPitch, out fRoll);
                ndObject.Orientation.RotateYawPitchRoll(fYaw, 0, 0);
            }

            if (this.m_cElectronPanel.ObjectTransformChanged != null)
            {
                this.m_cElectronPanel.ObjectTransformChanged(this.m_cElectronPanel.NDWindow.Scene.Selection);
            }
        }

        /// <summary>
        /// Moves every selected static camera object to the panel's current camera position and
        /// orientation. Other objects are left alone but are still included in the change report.
        /// </summary>
        public void setObjectsToViewMatrix()
        {
            foreach (NetDisplayObject ndObject in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                if (ndObject.Tag is NWN2StaticCameraInstance)
                {
                    ndObject.Orientation = this.m_cElectronPanel.CameraOrientation;
                    ndObject.Position = this.m_cElectronPanel.CameraPosition;
                }
            }
            if (this.m_cElectronPanel.ObjectTransformChanged != null)
            {
                this.m_cElectronPanel.ObjectTransformChanged(this.m_cElectronPanel.NDWindow.Scene.Selection);
            }
        }

        /// <summary>
        /// Moves the selection by cTranslation. Every selected object except the entry marker pulls
        /// in all scene objects sharing its tag. These are split by whether the instance is
        /// height-locked. In object-relative mode, the translation is turned by the first normal
        /// object's orientation. Normal objects take the full vector, and height-locked ones the
        /// same vector with Z zeroed. With identity orientation, (1,0,2) moves normal objects +1 in
        /// X and +2 in Z, and height-locked ones +1 in X only.
        /// </summary>
        public void translateSelectedObjects(Vector3 cTranslation, bool bMakeObjectRelative)
        {
            NWN2InstanceCollection cInstances = this.SelectedInstances;

            NetDisplayObjectCollection cNormalCollection = new NetDisplayObjectCollection();
            NetDisplayObjectCollection cHeightLockedCollection = new NetDisplayObjectCollection();

            foreach (NetDisplayObject cObject in this.SelectedNDOs)
            {
                INWN2SituatedInstance cInstance = cObject.Tag as INWN2SituatedInstance;

                // Handle start points and fronts
                if (cObject == this.StartLocation) 
                {                     
                    // The entry marker is moved alone and relative, with Z forced to 0 so its
                    // height does not change. It is not added to either collection.
                    Vector3 cStartLocationTranslation = cTranslation;
                    cStartLocationTranslation.Z = 0;
                    NWN2NetDisplayManager.Instance.MoveObjects(new NetDisplayObjectCollection(cObject), ChangeType.Relative, false, cStartLocationTranslation);
                    continue;
                }

                // Divide up the height-locked ones and normal ones.
                NetDisplayObjectCollection cObjects = m_cElectronPanel.NDWindow.Scene.Objects.GetObjectsByTag(cObject.Tag);

                if (cInstance != null && cInstance.HeightLock)
                {
                    cHeightLockedCollection.MergeCollection(cObjects);
                }
                else
                {
                    cNormalCollection.MergeCollection(cObjects);
                }
            }

            if (bMakeObjectRelative && cNormalCollection.Count > 0)
            {
                // A single orientation, that of the first normal object, is used for the whole
                // move.
                cTranslation = cNormalCollection[0].Orientation.TransformCoordinate(cTranslation);
            }
            NetDisplayManager.Instance.MoveObjects(cNormalCollection, ChangeType.Relative, false, cTranslation);
            // Z is zeroed after any object-relative turn, so height-locked objects move along the
            // turned vector's ground projection.
            cTranslation.Z = 0.0f;
            NetDisplayManager.Instance.MoveObjects(cHeightLockedCollection, ChangeType.Relative, false, cTranslation);

            // Reporting the change makes HandleObjectTransformChanged copy the new positions into
            // the instances.
            if (this.m_cElectronPanel.ObjectTransformChanged != null)
            {
                this.m_cElectronPanel.ObjectTransformChanged(this.m_cElectronPanel.NDWindow.Scene.Selection);
            }
        }

        float StableModAngle(float angle)
        {
            float retVal = angle % (float)(Math.PI/4);

            if (retVal > .001f)
            {
                if (retVal > Math.PI/8)
                {
                    return retVal;
                }
                else
                {
                    return -retVal;
                }
            }
            else
                return 0;
        }
		#endregion

        /// <summary>
        /// Shows the main form's default property grid.
        /// </summary>
        private void m_cEditObjectMenuItem_Click(object sender, EventArgs e)
        {
			NWN2ToolsetMainForm.App.DefaultPropertyGrid.ShowPropertyGrid();
        }

		/// <summary>
		/// For a single selected creature, runs the appearance wizard modally between
		/// BeginAppearanceUpdate and EndAppearanceUpdate.
		/// </summary>
		private void m_mEditAppearanceMenu_Click(object sender, EventArgs e)
		{
			if(this.SelectedInstances.Count == 1)
			{
				NWN2CreatureInstance cEncounterInstance = this.SelectedInstances[0] as NWN2CreatureInstance;
				if(cEncounterInstance != null)
				{
					cEncounterInstance.BeginAppearanceUpdate();
					NWN2AppearanceWizard cWizard = new NWN2AppearanceWizard(cEncounterInstance);
					cWizard.ShowDialog(NWN2ToolsetMainForm.App);
					cEncounterInstance.EndAppearanceUpdate();

				}

				return;
			}
		}

        /// <summary>
        /// Creates a blueprint of each selected instance in the module's repository.
        /// </summary>
        private void m_cBlueprintizeMenuItem_Click(object sender, EventArgs e)
        {
            NWN2GameModule cModule = this.Area.Module as NWN2GameModule;

            foreach (INWN2Instance cInstance in SelectedInstances)
            {
                NWN2GlobalBlueprintManager.CreateBlueprintOfInstance(cInstance, cModule, cModule.Repository ,true);
            }
        }
        #region Grouping
        /// <summary>
        /// Opens the group-name dialog seeded with a temporary group name; CreateNewGroup runs when
        /// the dialog reports the chosen name.
        /// </summary>
        private void m_cCreateNewGroupItem_Click(object sender, EventArgs e)
        {
            NWN2GroupName cNameDialog = new NWN2GroupName(this.Area.Groups.GetTemporaryGroupName());
            cNameDialog.GroupNameSet += new NWN2GroupName.GroupNameHandler(CreateNewGroup);
            cNameDialog.ShowDialog();
        }
        /// <summary>
        /// Groups the instances behind the current scene selection under the given name.
        /// </summary>
        private void CreateNewGroup(string strName)
        {
            NWN2InstanceCollection cInstances = new NWN2InstanceCollection();
            foreach (NetDisplayObject cNDO in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                if (cNDO.Tag is INWN2Instance)
                {
                    cInstances.Add(cNDO.Tag as INWN2Instance);
                }
            }

            NWN2GroupManager.Instance.GroupInstances(cInstances, strName);
        }

        /// <summary>
        /// Ungroups the instances behind the current scene selection.
        /// </summary>
        private void m_cRemoveSelectionFromGroupItem_Click(object sender, EventArgs e)
        {
            NWN2InstanceCollection cInstances = new NWN2InstanceCollection();
            foreach (NetDisplayObject cNDO in this.m_cElectronPanel.NDWindow.Scene.Selection)
            {
                if (cNDO.Tag is INWN2Instance)
                {
                    cInstances.Add(cNDO.Tag as INWN2Instance);
                }
            }

            NWN2GroupManager.Instance.UngroupInstances(cInstances);
        }

        /// <summary>
        /// With one selected instance, removes it from the group that contains it, if any.
        /// </summary>
        private void m_cAddSelectionToGroupItem_Click(object sender, EventArgs e)
        {
            if (this.m_cElectronPanel.NDWindow.Scene.Selection.Count == 1)
            {
                INWN2Instance cObject = this.m_cElectronPanel.NDWindow.Scene.Selection[0].Tag as INWN2Instance;
                if (cObject != null)
                {
                    NWN2Group cGroup = NWN2GroupManager.Instance.GetGroupThatContainsInstance(cObject);
                    if (cGroup != null)
                    {
                        cGroup.RemoveObjectFromGroup(cObject);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// With several objects selected, exports the group of the first one, whose Tag is read as
        /// a situated instance.
        /// </summary>
        private void m_cExportGroupToModuleItem_Click(object sender, EventArgs e)
        {
            if (this.m_cElectronPanel.NDWindow.Scene.Selection.Count > 1)
            {
                NWN2GroupManager.Instance.ExportGroup( ((this.m_cElectronPanel.NDWindow.Scene.Selection[0]).Tag as INWN2SituatedInstance).Group ); 
            }
        }

        /// <summary>
        /// Turns the north marker on or off, mirrors the state on the button, and rebuilds or
        /// removes the marker.
        /// </summary>
        private void mtoolbarShowNorthDirection_Click(object sender, EventArgs e)
        {
            m_bShowNorthDirection = !m_bShowNorthDirection;
            this.m_cShowNorthDirectionButtonItem.Checked = m_bShowNorthDirection;
            HandleNorthDirectionChanged();
        }

        /// <summary>
        /// The same live collection that the spawn-point handlers change.
        /// </summary>
        [Browsable(false)]
        public NetDisplayObjectCollection EncounterSpawnPointNDOs
        {
            get { return m_cEncounterSpawnPointNDOs; }
        }

        [Browsable(false)]
        public NWN2EncounterInstance SelectedEncounter
        {
            get { return m_cSelectedEncounterInstance; }
        }

        /// <summary>
        /// Null when the module's entry point is in another area.
        /// </summary>
        [Browsable(false)]
        public NetDisplayObject StartLocation
        {
            get
            {
                return this.m_pcStartLocationDisplay;
            }
        }

        /// <summary>
        /// Null while the north marker is hidden.
        /// </summary>
        [Browsable(false)]
        public NetDisplayObject NorthDirectionModel
        {
            get
            {
                return this.m_pcNorthDirectionDisplay;
            }
        }

        [Browsable(false)]
        public ElectronPanel ElectronPanel
        {
            get { return m_cElectronPanel; }
        }
    }


}

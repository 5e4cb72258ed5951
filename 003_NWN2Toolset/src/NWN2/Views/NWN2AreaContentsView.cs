/*
 * Shows the placed objects of one game area as fourteen tree palettes, one per kind of object, and
 * keeps them in step with the area and its area viewer. Setting Area detaches handlers from the
 * old area's collections, attaches handlers to the new one, and fills mCollectionMap so that each
 * insert, remove or clear event reaches the matching tree. Fourteen parallel arrays tie each
 * toolbar button, panel, tree and area collection together by index, and every one of them must
 * keep the same order. A selection made in a tree is sent to the area viewer and the property
 * panel. A selection made in the viewer comes back through SelectInstances, and the
 * mbSelectingFromArea flag stops the two directions from feeding each other. Clipboard commands
 * are passed on to the area viewer that belongs to the current area.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.RenderEngine;
using OEIShared.Actions;
using OEIShared.NetDisplay;

using GlacialComponents.Controls.GlacialTreeList;
using TD.SandBar;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.Views
{
    /// <summary>
    /// Form hosted as docked panel content, and an IClipboardSupport target that forwards its
    /// commands to the area viewer.
    /// </summary>
    public class NWN2AreaContentsView : System.Windows.Forms.Form, IClipboardSupport
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The area being shown; replace it only through the Area setter so event handlers and
        /// mCollectionMap stay consistent.
        /// </summary>
        private NWN2GameArea m_Area;

        // Context Menus
        private ContextMenu instanceContextMenu;
        private MenuItem MenuItem_PropertySelected;

        // Tool box
        private TD.SandBar.ToolBar AreaTools;
        private ButtonItem button_CreaturePaletteToolbar;
        private ButtonItem button_DoorPaletteToolbar;
        private ButtonItem button_ItemPaletteToolbar;
        private ButtonItem button_PlaceablePaletteToolbar;
        private ButtonItem button_SoundsPaletteToolbar;
        private ButtonItem button_StorePaletteToolbar;
        private ButtonItem button_TriggerPaletteToolbar;
        private ButtonItem button_WaypointPaletteToolbar;
        private ButtonItem button_EncounterPaletteToolbar;
        private ButtonItem button_StaticCameraPaletteToolbar;
        private ButtonItem button_LightsPaletteToolbar;
        private ButtonItem button_Environment;

        private System.Windows.Forms.Panel pnlCreatureObject;
        private System.Windows.Forms.Panel pnlDoorObject;
        private System.Windows.Forms.Panel pnlItemObject;
        private System.Windows.Forms.Panel pnlPlaceableObject;
        private System.Windows.Forms.Panel pnlSoundObject;
        private System.Windows.Forms.Panel pnlStoreObject;
        private System.Windows.Forms.Panel pnlTriggerObject;
        private System.Windows.Forms.Panel pnlWaypointObject;
        private System.Windows.Forms.Panel pnlEncounterObject;
        private System.Windows.Forms.Panel pnlStaticCamera;
        private System.Windows.Forms.Panel pnlLight;
        private System.Windows.Forms.Panel pnlPlacedEffectPalette;
        private System.Windows.Forms.Panel pnlTreePalette;
        private System.Windows.Forms.Panel pnlEnvironmentObject;

        private NWN2PaletteTreeView trlCreatureObject;
        private NWN2PaletteTreeView trlDoorObject;
        private NWN2PaletteTreeView trlItemObject;
        private NWN2PaletteTreeView trlPlaceableObject;
        private NWN2PaletteTreeView trlSoundObject;
        private NWN2PaletteTreeView trlStoreObject;
        private NWN2PaletteTreeView trlTriggerObject;
        private NWN2PaletteTreeView trlWaypointObject;
        private NWN2PaletteTreeView trlEncounterObject;
        private NWN2PaletteTreeView trlStaticCamera;
        private NWN2PaletteTreeView trlLightObject;
        private NWN2PaletteTreeView trlPlacedEffect;
        private NWN2PaletteTreeView trlTreeObject;
        private NWN2PaletteTreeView trlEnvironmentObject;

        private ButtonItem button_TreesPaletteToolbar;
        private ButtonItem button_PlacedEffectsPaletteToolbar;
        /// <summary>
        /// The fourteen palette trees in the order items, creatures, doors, stores, placeables,
        /// triggers, encounters, sounds, waypoints, cameras, trees, lights, placed effects,
        /// environment; used wherever all trees are walked.
        /// </summary>
        private ArrayList mPaletteList = new ArrayList();
        private System.Windows.Forms.MenuItem MenuItem_RepaintTrigger;
        /// <summary>
        /// Maps each area instance collection to its palette tree; rebuilt by SetupCollectionEvents
        /// and read by the collection handlers and by UpdateAreaViewAfterLoadComplete.
        /// </summary>
        private Hashtable mCollectionMap = new Hashtable();
        private System.Windows.Forms.ImageList imageListAreaContentsView;
        private MenuItem MenuItem_ParamGraph;
        /// <summary>
        /// True while selections are changed from code, so that handleSelectionChanged ignores the
        /// SelectedIndexChanged events those changes raise.
        /// </summary>
        private bool mbSelectingFromArea = false;
        private ButtonItem AreaInstancesLabel;

        public NWN2AreaContentsView()
        {
            InitializeComponent();
            // Docked as panel content, so it must be a visible child window without a frame,
            // not a top-level one.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Visible = true;

            // The order here matches the button, panel and collection arrays elsewhere in this
            // class.
            mPaletteList.Add(trlItemObject);
            mPaletteList.Add(trlCreatureObject);
            mPaletteList.Add(trlDoorObject);
            mPaletteList.Add(trlStoreObject);
            mPaletteList.Add(trlPlaceableObject);
            mPaletteList.Add(trlTriggerObject);
            mPaletteList.Add(trlEncounterObject);
            mPaletteList.Add(trlSoundObject);
            mPaletteList.Add(trlWaypointObject);
            mPaletteList.Add(trlStaticCamera);
            mPaletteList.Add(trlTreeObject);
            mPaletteList.Add(trlLightObject);
            mPaletteList.Add(trlPlacedEffect);
            mPaletteList.Add(trlEnvironmentObject);

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                if (tree != null)
                {
                    // Each palette hides the Instance column and shows the Name column with a
                    // localized heading.
                    tree.Tree.Columns[StringTable.eStrings.AppColumn_Instance.ToLocalizedString()].Visible = false;
                    tree.Tree.Columns[StringTable.eStrings.AppColumn_Name.ToLocalizedString()].Visible = true;
                    tree.Tree.Columns[StringTable.eStrings.AppColumn_Name.ToLocalizedString()].Text = OEILocalization.RMManager.GetString(this.GetType(), StringTable.eStrings.ColumnHeading_Name.ToString());
                }
            }

            ButtonItem[] barButtonItems = new ButtonItem[] {
                button_ItemPaletteToolbar,
                button_CreaturePaletteToolbar,
                button_DoorPaletteToolbar,
                button_StorePaletteToolbar,
                button_PlaceablePaletteToolbar,
                button_TriggerPaletteToolbar,
                button_EncounterPaletteToolbar,
                button_SoundsPaletteToolbar,
                button_WaypointPaletteToolbar,
                button_StaticCameraPaletteToolbar,
                button_TreesPaletteToolbar,
                button_LightsPaletteToolbar,
                button_PlacedEffectsPaletteToolbar,
                button_Environment,
            };

            Panel[] panels = new Panel[] {
                pnlItemObject,
                pnlCreatureObject,
                pnlDoorObject,
                pnlStoreObject,
                pnlPlaceableObject,
                pnlTriggerObject,
                pnlEncounterObject,
                pnlSoundObject,
                pnlWaypointObject,
                pnlStaticCamera,
                pnlTreePalette,
                pnlLight,
                pnlPlacedEffectPalette,
                pnlEnvironmentObject,
            };

            // The buttons and panels are matched by index, so each button's Tag holds its own
            // panel for OnPaletteTab_Clicked to show or hide. All panels start hidden, and none is
            // shown until a tab is activated.
            for (int i = 0; i < barButtonItems.Length; i++)
            {
                barButtonItems[i].Tag = panels[i];
                panels[i].Hide();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NWN2Toolset.NWN2.Data.NWN2GameArea Area
        {
            get
            {
                return m_Area;
            }
            set
            {
                // Handlers are removed from the old area before the field changes; otherwise the
                // old area's collection events would keep editing these trees.
                ClearCollectionEvents();
                m_Area = value;

                // The map must be filled before RefreshTrees, because
                // UpdateAreaViewAfterLoadComplete finds each tree through mCollectionMap. When
                // value is null, no handlers are attached and RefreshTrees clears all palettes.
                SetupCollectionEvents();
                RefreshTrees();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NWN2AreaViewer AreaViewer
        {
            get
            {
                // Null when no viewer is open for Area or when the open viewer is not an
                // NWN2AreaViewer.
                return NWN2ToolsetMainForm.App.GetViewerForResource(Area) as NWN2AreaViewer;
            }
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

        #region IClipboardSupport Members

        /// <summary>
        /// Reads AreaViewer once into a local, because every read of that property repeats the
        /// viewer lookup.
        /// </summary>
        public bool CanCut
        {
            get
            {
                NWN2AreaViewer areaViewer = AreaViewer;
                return areaViewer != null && areaViewer.CanCut;
            }
        }

        public bool CanCopy
        {
            get
            {
                // Copy is allowed under exactly the same conditions as cut.
                return CanCut;
            }
        }

        public bool CanPaste
        {
            get
            {
                NWN2AreaViewer areaViewer = AreaViewer;
                return areaViewer != null && areaViewer.CanPaste;
            }
        }

        public void Copy()
        {
            // Each clipboard command does nothing when no area viewer is open for the current
            // area.
            NWN2AreaViewer areaViewer = AreaViewer;
            if (areaViewer != null)
            {
                areaViewer.Copy();
            }
        }

        public void Cut()
        {
            NWN2AreaViewer areaViewer = AreaViewer;
            if (areaViewer != null)
            {
                areaViewer.Cut();
            }
        }

        public void Paste()
        {
            NWN2AreaViewer areaViewer = AreaViewer;
            if (areaViewer != null)
            {
                areaViewer.Paste();
            }
        }

        #endregion

        #region collection management
        /// <summary>
        /// Control.Invoke runs the rebuild synchronously on the thread that owns this control's
        /// handle, so a collection event raised on another thread can still update the trees.
        /// </summary>
        private void RefreshTrees()
        {
            Invoke(new MethodInvoker(UpdateAreaViewAfterLoadComplete));
        }

        /// <summary>
        /// Replaces the tree's contents with one entry per instance in the collection. An instance
        /// that is not an INWN2Object is passed on as null.
        /// </summary>
        private void PopulatePaletteTree(NWN2InstanceCollection collection, NWN2PaletteTreeView tree)
        {
            tree.ClearPalette();

            foreach (INWN2Instance instance in collection)
                tree.AddToPalette(instance as INWN2Object);
        }

        /// <summary>
        /// Does nothing when no area is set. Otherwise it detaches from the same fourteen
        /// collections that SetupCollectionEvents attaches to.
        /// </summary>
        private void ClearCollectionEvents()
        {
            if (m_Area == null)
            {
                return;
            }

            NWN2InstanceCollection[] collections = new NWN2InstanceCollection[] { m_Area.Items,
                                                                                  m_Area.Creatures,
                                                                                  m_Area.Doors,
                                                                                  m_Area.Stores,
                                                                                  m_Area.Placeables,
                                                                                  m_Area.Triggers,
                                                                                  m_Area.Encounters,
                                                                                  m_Area.Sounds,
                                                                                  m_Area.Waypoints,
                                                                                  m_Area.StaticCameras,
                                                                                  m_Area.Trees,
                                                                                  m_Area.Lights,
                                                                                  m_Area.PlacedEffects,
                                                                                  m_Area.EnvironmentObjects
            };

            foreach (NWN2InstanceCollection collection in collections)
            {
                collection.Cleared -= handleCollectionCleared;
                collection.Inserted -= handleCollectionInsert;
                collection.Removed -= handleCollectionRemoved;
            }
        }

        /// <summary>
        /// Attaches the three change handlers to each collection of the area and records which tree
        /// belongs to that collection.
        /// </summary>
        private void SetupCollectionEvents()
        {
            if (m_Area == null)
            {
                return;
            }

            // The map is cleared first so that entries for the previous area's collections do not
            // survive.
            mCollectionMap.Clear();

            NWN2InstanceCollection[] collections = new NWN2InstanceCollection[] { m_Area.Items,
                                                                                  m_Area.Creatures,
                                                                                  m_Area.Doors,
                                                                                  m_Area.Stores,
                                                                                  m_Area.Placeables,
                                                                                  m_Area.Triggers,
                                                                                  m_Area.Encounters,
                                                                                  m_Area.Sounds,
                                                                                  m_Area.Waypoints,
                                                                                  m_Area.StaticCameras,
                                                                                  m_Area.Trees,
                                                                                  m_Area.Lights,
                                                                                  m_Area.PlacedEffects,
                                                                                  m_Area.EnvironmentObjects
            };

            NWN2PaletteTreeView[] treeViews = new NWN2PaletteTreeView[] { trlItemObject,
                                                                          trlCreatureObject,
                                                                          trlDoorObject,
                                                                          trlStoreObject,
                                                                          trlPlaceableObject,
                                                                          trlTriggerObject,
                                                                          trlEncounterObject,
                                                                          trlSoundObject,
                                                                          trlWaypointObject,
                                                                          trlStaticCamera,
                                                                          trlTreeObject,
                                                                          trlLightObject,
                                                                          trlPlacedEffect,
                                                                          trlEnvironmentObject,
            };

            // collections and treeViews are parallel arrays, so index i pairs, for example,
            // m_Area.Doors with trlDoorObject.
            for (int i = 0; i < collections.Length; i++)
            {
                NWN2InstanceCollection collection = collections[i];
                collection.Cleared += handleCollectionCleared;
                collection.Inserted += handleCollectionInsert;
                collection.Removed += handleCollectionRemoved;

                mCollectionMap.Add(collection, treeViews[i]);
            }
        }

        /// <summary>
        /// A cleared collection triggers a rebuild of all fourteen trees, not just the tree for
        /// that collection.
        /// </summary>
        private void handleCollectionCleared(OEICollectionWithEvents collection)
        {
            RefreshTrees();
        }

        /// <summary>
        /// Adds only the inserted instance to its tree; the index argument is not used.
        /// </summary>
        private void handleCollectionInsert(OEICollectionWithEvents collection, int index, object value)
        {
            NWN2PaletteTreeView tree = mCollectionMap[collection] as NWN2PaletteTreeView;
            INWN2Instance instance = value as INWN2Instance;

            tree.AddToPalette(instance as INWN2Object);
        }

        /// <summary>
        /// Removes only that instance from the tree mapped to the collection that raised the event.
        /// </summary>
        private void handleCollectionRemoved(OEICollectionWithEvents collection, int index, object value)
        {
            NWN2PaletteTreeView tree = mCollectionMap[collection] as NWN2PaletteTreeView;
            INWN2Instance instance = value as INWN2Instance;

            tree.RemoveFromPalette(instance as INWN2Object);
        }
        #endregion

        #region Context Menu stuff
        /// <summary>
        /// Handles SelectedIndexChanged from every palette tree. It returns at once while a
        /// selection is being set from code, which also covers the events raised by the
        /// ClearSelection calls below.
        /// </summary>
        void handleSelectionChanged(object sender, GTSelectionChangedEventArgs e)
        {
            if (mbSelectingFromArea)
            {
                return;
            }

            // Clear other tree's selection

            if ((Control.ModifierKeys & Keys.Shift) == 0 && (Control.ModifierKeys & Keys.Control) == 0)
            {
                mbSelectingFromArea = true;

                foreach (NWN2PaletteTreeView tree in mPaletteList)
                {
                    if (tree != sender)
                    {
                        tree.Tree.ClearSelection();
                    }
                }

                mbSelectingFromArea = false;
            }

            // Inform the appropriate areaViewer

            object[] instances = GetSelectedInstances();
            // The property panel is only reused here (forceCreate false); the context menu command
            // is the path that forces a new one.
            buildPropertyPanel(instances, false);

            NWN2AreaViewer areaViewer = NWN2ToolsetMainForm.App.GetViewerForResource(Area) as NWN2AreaViewer;
            if (areaViewer != null)
                areaViewer.SetSelection(instances);
        }

        /// <summary>
        /// Uses two passes, the first counting and the second filling, so the array is exactly the
        /// right size. For example, two creatures and one door selected give an array of three,
        /// with items first, then creatures and doors in mPaletteList order. Nodes whose Tag is not
        /// an INWN2Object are skipped.
        /// </summary>
        private object[] GetSelectedInstances()
        {
            int nSelectedCount = 0;

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                foreach (GTLTreeNode node in tree.Tree.SelectedNodes)
                {
                    if (node.Tag is INWN2Object)
                    {
                        nSelectedCount++;
                    }
                }
            }

            object[] selectedItems = new object[nSelectedCount];
            nSelectedCount = 0;

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                foreach (GTLTreeNode node in tree.Tree.SelectedNodes)
                {
                    if (node.Tag is INWN2Object)
                        selectedItems[nSelectedCount++] = node.Tag;
                }
            }

            return selectedItems;
        }

        /// <summary>
        /// Called when the selection changes elsewhere; mirrors that selection in the trees without
        /// reporting it back.
        /// </summary>
        public void SelectInstances(INWN2Instance[] cInstances)
        {
            mbSelectingFromArea = true;

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                // BeginUpdate on every tree delays repainting until all selections have been
                // applied in the EndUpdate loop below.
                tree.Tree.BeginUpdate();
                tree.Tree.ClearSelection();
            }

            // Each instance is offered to all fourteen trees, and AddObjectToSelection decides
            // which tree selects it.
            for (int i = 0; i < cInstances.Length; i++)
            {
                foreach (NWN2PaletteTreeView tree in mPaletteList)
                {
                    tree.AddObjectToSelection(cInstances[i] as INWN2Object);
                }
            }

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                tree.Tree.EndUpdate();
            }

            buildPropertyPanel(cInstances, false);

            // The flag is reset only after the property panel has been built, so events raised
            // while it is built are ignored as well.
            mbSelectingFromArea = false;
        }

        /// <summary>
        /// Builds a window title from the instance names followed by a localized suffix. For
        /// example, instances named Guard and Chest produce "Guard, Chest, " plus the suffix. Each
        /// element must implement INWN2Instance for the foreach cast.
        /// </summary>
        private void buildPropertyPanel(object[] selectedObjects, bool forceCreate)
        {
            StringBuilder titleBuilder = new StringBuilder();
            foreach (INWN2Instance instance in selectedObjects)
            {
                titleBuilder.Append(instance.Name + ", ");
            }
            titleBuilder.Append(OEILocalization.RMManager.GetString(this.GetType(), StringTable.eStrings.WindowTitle_OpenProperties.ToString()));

            NWN2ToolsetMainForm.App.CreateNewPropertyPanel(selectedObjects, Area, forceCreate, titleBuilder.ToString());
        }

        void handleTreeDoubleClick(object sender, System.EventArgs e)
        {
            NWN2PaletteTreeView tree = sender as NWN2PaletteTreeView;
            if (tree == null || tree.Tree.SelectedNodes.Count == 0)
            {
                return;
            }
            // Only the first selected node counts when a double click happens with several nodes
            // selected.
            INWN2Instance instance = (tree.Tree.SelectedNodes[0] as GTLTreeNode).Tag as INWN2Instance;


            // Only situated instances have a place the camera can move to; other instances are
            // ignored.
            INWN2SituatedInstance instanceSituated = instance as INWN2SituatedInstance;
            if (instanceSituated != null)
            {
                // Move the camera to the first selected instance

                NWN2AreaViewer areaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
                if (areaViewer != null)
                {
                    areaViewer.MoveCameraTo(instanceSituated);
                }
            }
        }

        /// <summary>
        /// One context menu is shared by all trees, so SourceControl tells which tree it opened on,
        /// and that tree's selection decides the item states.
        /// </summary>
        private void contextMenuPopup(object sender, EventArgs e)
        {
            ContextMenu menu = sender as ContextMenu;
            NWN2PaletteTreeView tree = menu.SourceControl as NWN2PaletteTreeView;

            // Disable the MenuItem_PropertySelected if too many property grids are already open
            if (tree.Tree.SelectedNodes.Count > 0 && NWN2ToolsetMainForm.App.GetNumberOfOpenPropertyGrids() < 3)
            {
                MenuItem_PropertySelected.Enabled = true;
            }
            else
            {
                MenuItem_PropertySelected.Enabled = false;
            }

            // Only offer repainting for a single selected trigger or encounter
            MenuItem_RepaintTrigger.Visible = false;
            // Repaint appears only for exactly one selected node that is a trigger or an
            // encounter; it is hidden for multi-selections even when all are triggers.
            if (tree.Tree.SelectedNodes.Count == 1)
            {
                GTLTreeNode node = tree.Tree.SelectedNodes[0] as GTLTreeNode;
                if (node.Tag is NWN2TriggerInstance || node.Tag is NWN2EncounterInstance)
                {
                    MenuItem_RepaintTrigger.Visible = true;
                }
            }
        }

        private void OnOpenPropertyGridClick(object sender, System.EventArgs e)
        {
            object[] instanceArray = GetSelectedInstances();
            // forceCreate true asks for a new property panel even where the selection path would
            // reuse an existing one.
            buildPropertyPanel(instanceArray, true);
        }

        private void OnContextInstanceMenu_OpenParamGraphClicked(object sender, System.EventArgs e)
        {
            object[] instances = GetSelectedInstances();
            NWN2ToolsetMainForm.App.CreateNewGraphPanel(instances);
        }

        /// <summary>
        /// Makes the toolbar behave like tabs: the activated button is checked and its panel shown,
        /// while all others are unchecked and hidden. For example, activating Doors shows
        /// pnlDoorObject, and ActivePalette then returns trlDoorObject.
        /// </summary>
        void OnPaletteTab_Clicked(object sender, EventArgs e)
        {
            ButtonItem itemClicked = sender as ButtonItem;

            ButtonItem[] barButtonItems = new ButtonItem[] {
                button_ItemPaletteToolbar,
                button_CreaturePaletteToolbar,
                button_DoorPaletteToolbar,
                button_StorePaletteToolbar,
                button_PlaceablePaletteToolbar,
                button_TriggerPaletteToolbar,
                button_EncounterPaletteToolbar,
                button_SoundsPaletteToolbar,
                button_WaypointPaletteToolbar,
                button_StaticCameraPaletteToolbar,
                button_TreesPaletteToolbar,
                button_LightsPaletteToolbar,
                button_PlacedEffectsPaletteToolbar,
                button_Environment
            };

            itemClicked.Checked = true;
            foreach (ButtonItem item in barButtonItems)
            {
                if (item != itemClicked)
                {
                    item.Checked = false;
                    (item.Tag as Panel).Hide();
                }
            }

            (itemClicked.Tag as Panel).Show();

            // Checked states are set before this call, because ActivePalette finds the palette
            // from them.
            ActivePalette.PaletteChange();
        }

        /// <summary>
        /// Delete in any tree removes only what is selected in the active palette.
        /// </summary>
        private void AreaInstances_Tree_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedInstances(false);
            }
        }

        /// <summary>
        /// When bFromAreaViewer is true, the selections of all fourteen trees are deleted;
        /// otherwise only the active palette's selection is, and nothing at all if no palette is
        /// active.
        /// </summary>
        public void DeleteSelectedInstances(bool bFromAreaViewer)
        {
            // Instances are first copied into a separate collection. Removing them raises Removed
            // events that drop nodes from the trees, and those trees' SelectedNodes are being
            // walked here.
            NWN2InstanceCollection instanceCollectionSelected = new NWN2InstanceCollection();

            // Get the selected instances from the palettes

            if (bFromAreaViewer)
            {
                foreach (NWN2PaletteTreeView tree in mPaletteList)
                {
                    foreach (GTLTreeNode node in tree.Tree.SelectedNodes)
                    {
                        if (node.Tag is INWN2Instance)
                        {
                            instanceCollectionSelected.Add(node.Tag as INWN2Instance);
                        }
                    }
                }
            }
            else if (ActivePalette != null)
            {
                foreach (GTLTreeNode node in ActivePalette.Tree.SelectedNodes)
                {
                    if (node.Tag is INWN2Instance)
                    {
                        instanceCollectionSelected.Add(node.Tag as INWN2Instance);
                    }
                }
            }

            // Delete the selected instances

            foreach (INWN2Instance instance in instanceCollectionSelected)
            {
                // The undo record needs the collection that actually holds the instance, for
                // example Doors for a door.
                NWN2InstanceCollection instancesSelectedOfType = Area.GetInstancesForInstanceType(instance);

                // The undo action captures the instance's index before RemoveInstance runs,
                // because after removal IndexOf would no longer find it.
                ActionManager.Manager.AddAction(
                    new ListChangeAction(instancesSelectedOfType,
                                         instance,
                                         instancesSelectedOfType.IndexOf(instance),
                                         ListChangeType.Delete));

                Area.RemoveInstance(instance);
            }

            // Deselect everything - results in closing the property grid

            NWN2AreaViewer areaViewer = NWN2ToolsetMainForm.App.GetViewerForResource(Area) as NWN2AreaViewer;
            if (areaViewer != null)
            {
                // Setting an empty selection on the viewer deselects everything after the
                // deletion.
                areaViewer.SetSelection(new object[0]);
            }
        }

        /// <summary>
        /// Starts repainting for the first trigger or encounter found in the selections of all
        /// trees, then stops; at most one shape is repainted per click.
        /// </summary>
        private void MenuItem_RepaintTrigger_Click(object sender, System.EventArgs e)
        {
            NWN2AreaViewer areaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
            if (areaViewer == null)
            {
                return;
            }

            foreach (NWN2PaletteTreeView tree in mPaletteList)
            {
                foreach (GTLTreeNode node in tree.Tree.SelectedNodes)
                {
                    if ((node.Tag is NWN2TriggerInstance) || (node.Tag is NWN2EncounterInstance))
                    {
                        // Finds the drawn shape for the instance by using the instance itself as
                        // the lookup tag. If that shape is not a NetDisplayPolygon, the viewer
                        // receives null.
                        NetDisplayObject netDisplay = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(node.Tag);
                        areaViewer.RepaintTrigger(netDisplay as NetDisplayPolygon);
                        return;
                    }
                }
            }
        }
        #endregion

        [Browsable(false)]
        public NWN2PaletteTreeView ActivePalette
        {
            get
            {
                // In design mode the toolbar state has no meaning, so no palette is reported.
                if (OEIShared.Utils.CommonUtils.DesignMode)
                {
                    return null;
                }

                ButtonItem[] barButtonItems = new ButtonItem[] {
                    button_ItemPaletteToolbar,
                    button_CreaturePaletteToolbar,
                    button_DoorPaletteToolbar,
                    button_StorePaletteToolbar,
                    button_PlaceablePaletteToolbar,
                    button_TriggerPaletteToolbar,
                    button_EncounterPaletteToolbar,
                    button_SoundsPaletteToolbar,
                    button_WaypointPaletteToolbar,
                    button_StaticCameraPaletteToolbar,
                    button_TreesPaletteToolbar,
                    button_LightsPaletteToolbar,
                    button_PlacedEffectsPaletteToolbar,
                    button_Environment
                };

                NWN2PaletteTreeView[] treeViews = new NWN2PaletteTreeView[] { trlItemObject,
                                                                              trlCreatureObject,
                                                                              trlDoorObject,
                                                                              trlStoreObject,
                                                                              trlPlaceableObject,
                                                                              trlTriggerObject,
                                                                              trlEncounterObject,
                                                                              trlSoundObject,
                                                                              trlWaypointObject,
                                                                              trlStaticCamera,
                                                                              trlTreeObject,
                                                                              trlLightObject,
                                                                              trlPlacedEffect,
                                                                              trlEnvironmentObject,
                };

                // Returns the tree that pairs by index with the first checked button. It returns
                // null when no button is checked, which is the case after construction until a tab
                // is activated.
                for (int i = 0; i < barButtonItems.Length; i++)
                {
                    if (barButtonItems[i].Checked)
                    {
                        return treeViews[i];
                    }
                }
                return null;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2AreaContentsView));
            this.instanceContextMenu = new System.Windows.Forms.ContextMenu();
            this.MenuItem_PropertySelected = new System.Windows.Forms.MenuItem();
            this.MenuItem_RepaintTrigger = new System.Windows.Forms.MenuItem();
            this.MenuItem_ParamGraph = new System.Windows.Forms.MenuItem();
            this.AreaTools = new TD.SandBar.ToolBar();
            this.imageListAreaContentsView = new System.Windows.Forms.ImageList(this.components);
            this.button_ItemPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_CreaturePaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_DoorPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_StorePaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_PlaceablePaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_TriggerPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_EncounterPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_SoundsPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_WaypointPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_StaticCameraPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_LightsPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_TreesPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_PlacedEffectsPaletteToolbar = new TD.SandBar.ButtonItem();
            this.button_Environment = new TD.SandBar.ButtonItem();
            this.AreaInstancesLabel = new TD.SandBar.ButtonItem();
            this.pnlStoreObject = new System.Windows.Forms.Panel();
            this.pnlPlaceableObject = new System.Windows.Forms.Panel();
            this.pnlTriggerObject = new System.Windows.Forms.Panel();
            this.pnlSoundObject = new System.Windows.Forms.Panel();
            this.pnlWaypointObject = new System.Windows.Forms.Panel();
            this.pnlTreePalette = new System.Windows.Forms.Panel();
            this.pnlStaticCamera = new System.Windows.Forms.Panel();
            this.pnlItemObject = new System.Windows.Forms.Panel();
            this.pnlEncounterObject = new System.Windows.Forms.Panel();
            this.pnlDoorObject = new System.Windows.Forms.Panel();
            this.pnlCreatureObject = new System.Windows.Forms.Panel();
            this.pnlLight = new System.Windows.Forms.Panel();
            this.pnlPlacedEffectPalette = new System.Windows.Forms.Panel();
            this.pnlEnvironmentObject = new System.Windows.Forms.Panel();
            this.trlWaypointObject = new NWN2PaletteTreeView();
            this.trlTriggerObject = new NWN2PaletteTreeView();
            this.trlStoreObject = new NWN2PaletteTreeView();
            this.trlStaticCamera = new NWN2PaletteTreeView();
            this.trlSoundObject = new NWN2PaletteTreeView();
            this.trlPlaceableObject = new NWN2PaletteTreeView();
            this.trlItemObject = new NWN2PaletteTreeView();
            this.trlEncounterObject = new NWN2PaletteTreeView();
            this.trlDoorObject = new NWN2PaletteTreeView();
            this.trlCreatureObject = new NWN2PaletteTreeView();
            this.trlTreeObject = new NWN2PaletteTreeView();
            this.trlLightObject = new NWN2PaletteTreeView();
            this.trlPlacedEffect = new NWN2PaletteTreeView();
            this.trlEnvironmentObject = new NWN2PaletteTreeView();
            this.pnlStoreObject.SuspendLayout();
            this.pnlPlaceableObject.SuspendLayout();
            this.pnlTriggerObject.SuspendLayout();
            this.pnlSoundObject.SuspendLayout();
            this.pnlWaypointObject.SuspendLayout();
            this.pnlTreePalette.SuspendLayout();
            this.pnlStaticCamera.SuspendLayout();
            this.pnlItemObject.SuspendLayout();
            this.pnlEncounterObject.SuspendLayout();
            this.pnlDoorObject.SuspendLayout();
            this.pnlCreatureObject.SuspendLayout();
            this.pnlLight.SuspendLayout();
            this.pnlPlacedEffectPalette.SuspendLayout();
            this.pnlEnvironmentObject.SuspendLayout();
            this.SuspendLayout();
            // 
            // instanceContextMenu
            // 
            this.instanceContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem_PropertySelected,
            this.MenuItem_RepaintTrigger,
            this.MenuItem_ParamGraph});
            this.instanceContextMenu.Popup += new System.EventHandler(this.contextMenuPopup);
            // 
            // MenuItem_PropertySelected
            // 
            this.MenuItem_PropertySelected.Index = 0;
            resources.ApplyResources(this.MenuItem_PropertySelected, "MenuItem_PropertySelected");
            this.MenuItem_PropertySelected.Click += new System.EventHandler(this.OnOpenPropertyGridClick);
            // 
            // MenuItem_RepaintTrigger
            // 
            this.MenuItem_RepaintTrigger.Index = 1;
            resources.ApplyResources(this.MenuItem_RepaintTrigger, "MenuItem_RepaintTrigger");
            this.MenuItem_RepaintTrigger.Click += new System.EventHandler(this.MenuItem_RepaintTrigger_Click);
            // 
            // MenuItem_ParamGraph
            // 
            this.MenuItem_ParamGraph.Index = 2;
            resources.ApplyResources(this.MenuItem_ParamGraph, "MenuItem_ParamGraph");
            this.MenuItem_ParamGraph.Click += new System.EventHandler(this.OnContextInstanceMenu_OpenParamGraphClicked);
            // 
            // AreaTools
            // 
            this.AreaTools.Closable = false;
            this.AreaTools.Guid = new System.Guid("2a2a1f23-2195-41a8-8e2c-4f666f853b5b");
            this.AreaTools.ImageList = this.imageListAreaContentsView;
            this.AreaTools.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.button_ItemPaletteToolbar,
            this.button_CreaturePaletteToolbar,
            this.button_DoorPaletteToolbar,
            this.button_StorePaletteToolbar,
            this.button_PlaceablePaletteToolbar,
            this.button_TriggerPaletteToolbar,
            this.button_EncounterPaletteToolbar,
            this.button_SoundsPaletteToolbar,
            this.button_WaypointPaletteToolbar,
            this.button_StaticCameraPaletteToolbar,
            this.button_LightsPaletteToolbar,
            this.button_TreesPaletteToolbar,
            this.button_PlacedEffectsPaletteToolbar,
            this.button_Environment,
            this.AreaInstancesLabel});
            resources.ApplyResources(this.AreaTools, "AreaTools");
            this.AreaTools.Movable = false;
            this.AreaTools.Name = "AreaTools";
            this.AreaTools.Overflow = TD.SandBar.ToolBarOverflow.None;
            this.AreaTools.Tearable = false;
            this.AreaTools.Visible = true;
            // 
            // imageListAreaContentsView
            // 
            this.imageListAreaContentsView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAreaContentsView.ImageStream")));
            this.imageListAreaContentsView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAreaContentsView.Images.SetKeyName(0, "creature.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(1, "door.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(2, "placeable.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(3, "sound.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(4, "store.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(5, "points.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(6, "item.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(7, "trigger.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(8, "waypoint.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(9, "encounter.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(10, "camera.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(11, "page.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(12, "effect.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(13, "environment.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(14, "instance.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(15, "light.bmp");
            this.imageListAreaContentsView.Images.SetKeyName(16, "NetDisplayArrowsRotate.ico");
            // 
            // button_ItemPaletteToolbar
            // 
            this.button_ItemPaletteToolbar.ImageIndex = 5;
            resources.ApplyResources(this.button_ItemPaletteToolbar, "button_ItemPaletteToolbar");
            this.button_ItemPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_CreaturePaletteToolbar
            // 
            this.button_CreaturePaletteToolbar.ImageIndex = 0;
            resources.ApplyResources(this.button_CreaturePaletteToolbar, "button_CreaturePaletteToolbar");
            this.button_CreaturePaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_DoorPaletteToolbar
            // 
            this.button_DoorPaletteToolbar.ImageIndex = 1;
            resources.ApplyResources(this.button_DoorPaletteToolbar, "button_DoorPaletteToolbar");
            this.button_DoorPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_StorePaletteToolbar
            // 
            this.button_StorePaletteToolbar.ImageIndex = 4;
            resources.ApplyResources(this.button_StorePaletteToolbar, "button_StorePaletteToolbar");
            this.button_StorePaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_PlaceablePaletteToolbar
            // 
            this.button_PlaceablePaletteToolbar.ImageIndex = 6;
            resources.ApplyResources(this.button_PlaceablePaletteToolbar, "button_PlaceablePaletteToolbar");
            this.button_PlaceablePaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_TriggerPaletteToolbar
            // 
            this.button_TriggerPaletteToolbar.ImageIndex = 11;
            resources.ApplyResources(this.button_TriggerPaletteToolbar, "button_TriggerPaletteToolbar");
            this.button_TriggerPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_EncounterPaletteToolbar
            // 
            this.button_EncounterPaletteToolbar.ImageIndex = 2;
            resources.ApplyResources(this.button_EncounterPaletteToolbar, "button_EncounterPaletteToolbar");
            this.button_EncounterPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_SoundsPaletteToolbar
            // 
            this.button_SoundsPaletteToolbar.ImageIndex = 7;
            resources.ApplyResources(this.button_SoundsPaletteToolbar, "button_SoundsPaletteToolbar");
            this.button_SoundsPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_WaypointPaletteToolbar
            // 
            this.button_WaypointPaletteToolbar.ImageIndex = 10;
            resources.ApplyResources(this.button_WaypointPaletteToolbar, "button_WaypointPaletteToolbar");
            this.button_WaypointPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_StaticCameraPaletteToolbar
            // 
            this.button_StaticCameraPaletteToolbar.ImageIndex = 12;
            resources.ApplyResources(this.button_StaticCameraPaletteToolbar, "button_StaticCameraPaletteToolbar");
            this.button_StaticCameraPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_LightsPaletteToolbar
            // 
            this.button_LightsPaletteToolbar.ImageIndex = 13;
            resources.ApplyResources(this.button_LightsPaletteToolbar, "button_LightsPaletteToolbar");
            this.button_LightsPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_TreesPaletteToolbar
            // 
            this.button_TreesPaletteToolbar.ImageIndex = 14;
            resources.ApplyResources(this.button_TreesPaletteToolbar, "button_TreesPaletteToolbar");
            this.button_TreesPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_PlacedEffectsPaletteToolbar
            // 
            this.button_PlacedEffectsPaletteToolbar.ImageIndex = 15;
            resources.ApplyResources(this.button_PlacedEffectsPaletteToolbar, "button_PlacedEffectsPaletteToolbar");
            this.button_PlacedEffectsPaletteToolbar.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // button_Environment
            // 
            this.button_Environment.ImageIndex = 16;
            resources.ApplyResources(this.button_Environment, "button_Environment");
            this.button_Environment.Activate += new System.EventHandler(this.OnPaletteTab_Clicked);
            // 
            // AreaInstancesLabel
            // 
            this.AreaInstancesLabel.BeginGroup = true;
            resources.ApplyResources(this.AreaInstancesLabel, "AreaInstancesLabel");
            this.AreaInstancesLabel.Activate += new System.EventHandler(this.ActivateSearchPalette);
            // 
            // pnlStoreObject
            // 
            this.pnlStoreObject.Controls.Add(this.trlStoreObject);
            resources.ApplyResources(this.pnlStoreObject, "pnlStoreObject");
            this.pnlStoreObject.Name = "pnlStoreObject";
            // 
            // pnlPlaceableObject
            // 
            this.pnlPlaceableObject.Controls.Add(this.trlPlaceableObject);
            resources.ApplyResources(this.pnlPlaceableObject, "pnlPlaceableObject");
            this.pnlPlaceableObject.Name = "pnlPlaceableObject";
            // 
            // pnlTriggerObject
            // 
            this.pnlTriggerObject.Controls.Add(this.trlTriggerObject);
            resources.ApplyResources(this.pnlTriggerObject, "pnlTriggerObject");
            this.pnlTriggerObject.Name = "pnlTriggerObject";
            // 
            // pnlSoundObject
            // 
            this.pnlSoundObject.Controls.Add(this.trlSoundObject);
            resources.ApplyResources(this.pnlSoundObject, "pnlSoundObject");
            this.pnlSoundObject.Name = "pnlSoundObject";
            // 
            // pnlWaypointObject
            // 
            this.pnlWaypointObject.Controls.Add(this.trlWaypointObject);
            resources.ApplyResources(this.pnlWaypointObject, "pnlWaypointObject");
            this.pnlWaypointObject.Name = "pnlWaypointObject";
            // 
            // pnlTreePalette
            // 
            this.pnlTreePalette.Controls.Add(this.trlTreeObject);
            resources.ApplyResources(this.pnlTreePalette, "pnlTreePalette");
            this.pnlTreePalette.Name = "pnlTreePalette";
            // 
            // pnlStaticCamera
            // 
            this.pnlStaticCamera.Controls.Add(this.trlStaticCamera);
            resources.ApplyResources(this.pnlStaticCamera, "pnlStaticCamera");
            this.pnlStaticCamera.Name = "pnlStaticCamera";
            // 
            // pnlItemObject
            // 
            this.pnlItemObject.Controls.Add(this.trlItemObject);
            resources.ApplyResources(this.pnlItemObject, "pnlItemObject");
            this.pnlItemObject.Name = "pnlItemObject";
            // 
            // pnlEncounterObject
            // 
            this.pnlEncounterObject.Controls.Add(this.trlEncounterObject);
            resources.ApplyResources(this.pnlEncounterObject, "pnlEncounterObject");
            this.pnlEncounterObject.Name = "pnlEncounterObject";
            // 
            // pnlDoorObject
            // 
            this.pnlDoorObject.Controls.Add(this.trlDoorObject);
            resources.ApplyResources(this.pnlDoorObject, "pnlDoorObject");
            this.pnlDoorObject.Name = "pnlDoorObject";
            // 
            // pnlCreatureObject
            // 
            this.pnlCreatureObject.Controls.Add(this.trlCreatureObject);
            resources.ApplyResources(this.pnlCreatureObject, "pnlCreatureObject");
            this.pnlCreatureObject.Name = "pnlCreatureObject";
            // 
            // pnlLight
            // 
            this.pnlLight.Controls.Add(this.trlLightObject);
            resources.ApplyResources(this.pnlLight, "pnlLight");
            this.pnlLight.Name = "pnlLight";
            // 
            // pnlPlacedEffectPalette
            // 
            this.pnlPlacedEffectPalette.Controls.Add(this.trlPlacedEffect);
            resources.ApplyResources(this.pnlPlacedEffectPalette, "pnlPlacedEffectPalette");
            this.pnlPlacedEffectPalette.Name = "pnlPlacedEffectPalette";
            // 
            // pnlEnvironmentObject
            // 
            this.pnlEnvironmentObject.Controls.Add(this.trlEnvironmentObject);
            resources.ApplyResources(this.pnlEnvironmentObject, "pnlEnvironmentObject");
            this.pnlEnvironmentObject.Name = "pnlEnvironmentObject";
            // 
            // trlWaypointObject
            // 
            this.trlWaypointObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlWaypointObject, "trlWaypointObject");
            this.trlWaypointObject.MultiSelect = true;
            this.trlWaypointObject.Name = "trlWaypointObject";
            this.trlWaypointObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlWaypointObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlWaypointObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlTriggerObject
            // 
            this.trlTriggerObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlTriggerObject, "trlTriggerObject");
            this.trlTriggerObject.MultiSelect = true;
            this.trlTriggerObject.Name = "trlTriggerObject";
            this.trlTriggerObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlTriggerObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlTriggerObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlStoreObject
            // 
            this.trlStoreObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlStoreObject, "trlStoreObject");
            this.trlStoreObject.MultiSelect = true;
            this.trlStoreObject.Name = "trlStoreObject";
            this.trlStoreObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlStoreObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlStoreObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlStaticCamera
            // 
            this.trlStaticCamera.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlStaticCamera, "trlStaticCamera");
            this.trlStaticCamera.MultiSelect = true;
            this.trlStaticCamera.Name = "trlStaticCamera";
            this.trlStaticCamera.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlStaticCamera.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlStaticCamera.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlSoundObject
            // 
            this.trlSoundObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlSoundObject, "trlSoundObject");
            this.trlSoundObject.MultiSelect = true;
            this.trlSoundObject.Name = "trlSoundObject";
            this.trlSoundObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlSoundObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlSoundObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlPlaceableObject
            // 
            this.trlPlaceableObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlPlaceableObject, "trlPlaceableObject");
            this.trlPlaceableObject.MultiSelect = true;
            this.trlPlaceableObject.Name = "trlPlaceableObject";
            this.trlPlaceableObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlPlaceableObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlPlaceableObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlItemObject
            // 
            this.trlItemObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlItemObject, "trlItemObject");
            this.trlItemObject.MultiSelect = true;
            this.trlItemObject.Name = "trlItemObject";
            this.trlItemObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlItemObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlItemObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlEncounterObject
            // 
            this.trlEncounterObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlEncounterObject, "trlEncounterObject");
            this.trlEncounterObject.MultiSelect = true;
            this.trlEncounterObject.Name = "trlEncounterObject";
            this.trlEncounterObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlEncounterObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlEncounterObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlDoorObject
            // 
            this.trlDoorObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlDoorObject, "trlDoorObject");
            this.trlDoorObject.MultiSelect = true;
            this.trlDoorObject.Name = "trlDoorObject";
            this.trlDoorObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlDoorObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlDoorObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlCreatureObject
            // 
            this.trlCreatureObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlCreatureObject, "trlCreatureObject");
            this.trlCreatureObject.MultiSelect = true;
            this.trlCreatureObject.Name = "trlCreatureObject";
            this.trlCreatureObject.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.trlObject_QueryContinueDrag);
            this.trlCreatureObject.DragOver += new System.Windows.Forms.DragEventHandler(this.trlCreatureObject_DragOver);
            this.trlCreatureObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlCreatureObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlCreatureObject.DragDrop += new System.Windows.Forms.DragEventHandler(this.trlCreatureObject_DragDrop);
            this.trlCreatureObject.DragEnter += new System.Windows.Forms.DragEventHandler(this.trlCreatureObject_DragEnter);
            this.trlCreatureObject.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.trlObject_GiveFeedback);
            this.trlCreatureObject.DragLeave += new System.EventHandler(this.trlCreatureObject_DragLeave);
            this.trlCreatureObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlTreeObject
            // 
            this.trlTreeObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlTreeObject, "trlTreeObject");
            this.trlTreeObject.MultiSelect = true;
            this.trlTreeObject.Name = "trlTreeObject";
            this.trlTreeObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlTreeObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlTreeObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlLightObject
            // 
            this.trlLightObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlLightObject, "trlLightObject");
            this.trlLightObject.MultiSelect = true;
            this.trlLightObject.Name = "trlLightObject";
            this.trlLightObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlLightObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlLightObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlPlacedEffect
            // 
            this.trlPlacedEffect.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlPlacedEffect, "trlPlacedEffect");
            this.trlPlacedEffect.MultiSelect = true;
            this.trlPlacedEffect.Name = "trlPlacedEffect";
            this.trlPlacedEffect.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlPlacedEffect.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlPlacedEffect.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // trlEnvironmentObject
            // 
            this.trlEnvironmentObject.ContextMenu = this.instanceContextMenu;
            resources.ApplyResources(this.trlEnvironmentObject, "trlEnvironmentObject");
            this.trlEnvironmentObject.MultiSelect = true;
            this.trlEnvironmentObject.Name = "trlEnvironmentObject";
            this.trlEnvironmentObject.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.handleSelectionChanged);
            this.trlEnvironmentObject.TreeKeyUp += new System.Windows.Forms.KeyEventHandler(this.AreaInstances_Tree_KeyUp);
            this.trlEnvironmentObject.TreeDoubleClick += new System.EventHandler(this.handleTreeDoubleClick);
            // 
            // NWN2AreaContentsView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlWaypointObject);
            this.Controls.Add(this.pnlTriggerObject);
            this.Controls.Add(this.pnlStoreObject);
            this.Controls.Add(this.pnlStaticCamera);
            this.Controls.Add(this.pnlSoundObject);
            this.Controls.Add(this.pnlPlaceableObject);
            this.Controls.Add(this.pnlItemObject);
            this.Controls.Add(this.pnlEncounterObject);
            this.Controls.Add(this.pnlDoorObject);
            this.Controls.Add(this.pnlCreatureObject);
            this.Controls.Add(this.pnlTreePalette);
            this.Controls.Add(this.pnlLight);
            this.Controls.Add(this.pnlPlacedEffectPalette);
            this.Controls.Add(this.pnlEnvironmentObject);
            this.Controls.Add(this.AreaTools);
            this.Name = "NWN2AreaContentsView";
            this.pnlStoreObject.ResumeLayout(false);
            this.pnlPlaceableObject.ResumeLayout(false);
            this.pnlTriggerObject.ResumeLayout(false);
            this.pnlSoundObject.ResumeLayout(false);
            this.pnlWaypointObject.ResumeLayout(false);
            this.pnlTreePalette.ResumeLayout(false);
            this.pnlStaticCamera.ResumeLayout(false);
            this.pnlItemObject.ResumeLayout(false);
            this.pnlEncounterObject.ResumeLayout(false);
            this.pnlDoorObject.ResumeLayout(false);
            this.pnlCreatureObject.ResumeLayout(false);
            this.pnlLight.ResumeLayout(false);
            this.pnlPlacedEffectPalette.ResumeLayout(false);
            this.pnlEnvironmentObject.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The AreaInstancesLabel toolbar item opens the search box of whichever palette is active,
        /// if any.
        /// </summary>
        void ActivateSearchPalette(object sender, EventArgs e)
        {
            NWN2PaletteTreeView trlObject = ActivePalette;
            if (trlObject != null)
            {
                trlObject.ShowSearch();
            }
        }

        #region DragAndDropHandler
        private void trlCreatureObject_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point clientPoint = new Point(e.X, e.Y);
            clientPoint = trlCreatureObject.PointToClient(clientPoint);

            GTLTreeNode node = trlCreatureObject.GetNodeAt(clientPoint.X, clientPoint.Y);
            object targetObject = node.Tag;

            // Dropped data is read only when it carries the inventory item collection clipboard
            // format, fetched by that format's name.
            if (e.Data.GetDataPresent(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name))
            {
                NWN2InstanceInventoryItemCollection droppedInventory = e.Data.GetData(NWN2InstanceInventoryItemCollection.ClipboardFormat.Name) as NWN2InstanceInventoryItemCollection;

                foreach (NWN2InstanceInventoryItem item in droppedInventory)
                {
                    NWN2InstanceInventoryItem currentItem = item;
                }
            }
        }

        private void trlCreatureObject_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        private void trlCreatureObject_DragLeave(object sender, System.EventArgs e)
        {
        }

        private void trlCreatureObject_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        /// <summary>
        /// Escape cancels the drag. Bit value 1 of KeyState is the left mouse button, so releasing
        /// it drops and holding it continues the drag.
        /// </summary>
        private void trlObject_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
            else
            {
                if ((e.KeyState & 1) == 0)
                {
                    e.Action = DragAction.Drop;
                }
                else
                {
                    e.Action = DragAction.Continue;
                }
            }
        }

        private void trlObject_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Leaves the drag cursor to Windows Forms instead of drawing a custom one.
			e.UseDefaultCursors = true;
		}
        #endregion

        #region Data Roundtripping
        /// <summary>
        /// Rebuilds every palette from the current area's collections, or empties them all when no
        /// area is set.
        /// </summary>
        void UpdateAreaViewAfterLoadComplete()
        {
            if (m_Area != null)
            {
                NWN2InstanceCollection[] collections = new NWN2InstanceCollection[] { m_Area.Items,
                                                                                      m_Area.Creatures,
                                                                                      m_Area.Doors,
                                                                                      m_Area.Stores,
                                                                                      m_Area.Placeables,
                                                                                      m_Area.Triggers,
                                                                                      m_Area.Encounters,
                                                                                      m_Area.Sounds,
                                                                                      m_Area.Waypoints,
                                                                                      m_Area.StaticCameras,
                                                                                      m_Area.Trees,
                                                                                      m_Area.Lights,
                                                                                      m_Area.PlacedEffects,
                                                                                      m_Area.EnvironmentObjects
                };

                foreach (NWN2InstanceCollection collection in collections)
                {
                    // The tree comes from mCollectionMap, so this relies on SetupCollectionEvents
                    // having run for the current area, as the Area setter ensures.
                    NWN2PaletteTreeView tree = mCollectionMap[collection] as NWN2PaletteTreeView; 
                    try
                    {
                        // The finally block ends update mode even if filling the tree throws, so
                        // the tree does not stay frozen without repainting.
                        tree.BeginUpdate();

                        // clears tree and stuff
                        PopulatePaletteTree(collection, mCollectionMap[collection] as NWN2PaletteTreeView);
                    }
                    finally
                    {
                        tree.EndUpdate();
                    }
                }
                return;
            }

            // With no area there is no map to use, so each of the fourteen trees is emptied
            // directly.
            trlItemObject.ClearPalette();
            trlCreatureObject.ClearPalette();
            trlDoorObject.ClearPalette();
            trlStoreObject.ClearPalette();
            trlPlaceableObject.ClearPalette();
            trlTriggerObject.ClearPalette();
            trlEncounterObject.ClearPalette();
            trlSoundObject.ClearPalette();
            trlWaypointObject.ClearPalette();
            trlStaticCamera.ClearPalette();
            trlTreeObject.ClearPalette();
            trlLightObject.ClearPalette();
            trlPlacedEffect.ClearPalette();
            trlEnvironmentObject.ClearPalette();
        }
        #endregion
    }
}

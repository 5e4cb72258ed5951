/*
 * Shows the blueprints of three sources (the global blueprint manager, the current module and the
 * active campaign) in fifteen palette trees, one per object type, each inside a panel that a
 * toolbar button brings forward. ResetContents fills the palettes, keeping only the sources that
 * pass filterType; the bGlobalDone, bModuleDone and bCampaignDone flags record which sources are
 * already loaded. Handlers attached to each source's blueprint collections keep the trees in step
 * with later inserts and removals. Selecting in a palette raises SelectionChanged. Context menu
 * commands create, copy, export and delete blueprints. CreateNewInstance and InsertPrefab place
 * the selected blueprints into the active area viewer and record undo actions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using OEIShared.Utils;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using GlacialComponents.Controls.GTLCommon;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Groups;
using OEIShared.UI;
using NWN2Toolset.NWN2.NetDisplay;
using OEIShared.NetDisplay;
using OEIShared.Actions;
using OEIShared.IO;
using OEIShared.IO.GFF;
using System.IO;
using NWN2Toolset.NWN2.IO;
using Microsoft.DirectX;
using OEILocalization;
using TD.SandBar;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// A user control that owns the fifteen palette views and the toolbars that switch between them
	/// and filter them; its Load handler must run before the palettes take part in any content
	/// loading.
	/// </summary>
	public class NWN2BlueprintView : UserControl
	{
		#region Member Variables
		/// <summary>
		/// Raised by RaiseSelectionChanged with the new selection array and the one passed on the
		/// previous raise.
		/// </summary>
		public event EventHandler<BlueprintSelectionChangedEventArgs> SelectionChanged;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Only the Module setter writes this. It is one of the three blueprint sources, and its
		/// collections carry this control's handlers while it is set.
		/// </summary>
		private NWN2GameModule curModule = null;
		private NWN2PaletteTreeView itemList;
		private NWN2PaletteTreeView creatureList;
		private NWN2PaletteTreeView doorList;
		private NWN2PaletteTreeView storeList;
		private NWN2PaletteTreeView placeableList;
		private NWN2PaletteTreeView triggerList;
		private NWN2PaletteTreeView encounterList;
		private NWN2PaletteTreeView soundsList;
		private NWN2PaletteTreeView waypointList;
		private NWN2PaletteTreeView staticcameraList;
		private NWN2PaletteTreeView placedEffectList;
		private NWN2PaletteTreeView envmapList;
		private System.Windows.Forms.Panel itemContainer;
		private System.Windows.Forms.Panel createureContainer;
		private System.Windows.Forms.Panel doorContainer;
		private System.Windows.Forms.Panel storeContainer;
		private System.Windows.Forms.Panel placeableContainer;
		private System.Windows.Forms.Panel triggerContainer;
		private System.Windows.Forms.Panel encounterContainer;
		private System.Windows.Forms.Panel soundsContainer;
		private System.Windows.Forms.Panel waypointContainer;
		private System.Windows.Forms.Panel staticcameraContainer;
		private System.Windows.Forms.Panel placedEffectContainer;
		private System.Windows.Forms.Panel environmentObjectContainer;
		private TD.SandBar.ToolBar paletteToolBar;
		private ButtonItem items;
		private ButtonItem creatures;
		private ButtonItem doors;
		private ButtonItem stores;
		private ButtonItem placeables;
		private ButtonItem triggers;
		private ButtonItem encounters;
		private ButtonItem sounds;
		private ButtonItem waypoints;
		private ButtonItem statcams;
		private ButtonItem typeall;
		private ButtonItem typeresources;
		private ButtonItem typemodule;
		/// <summary>
		/// Read by ShouldThisBeFiltered when a source is added to the palettes. Changing it through
		/// FilterChanged_Click clears every done flag, so all three sources are reloaded under the
		/// new filter.
		/// </summary>
		private NWN2BlueprintFilterType filterType = NWN2BlueprintFilterType.All;
		private ButtonItem trees;
		private NWN2PaletteTreeView treeList;
		private System.Windows.Forms.Panel treeContainer;
		private ButtonItem lights;
		private System.Windows.Forms.Panel lightContainer;
		private NWN2PaletteTreeView lightList;
		/// <summary>
		/// True once the global set has gone through the add step of ResetContents or
		/// ResetPrefabContents, whether or not the filter let it through. While it is true, those
		/// methods neither remove nor re-add that set.
		/// </summary>
		private bool bGlobalDone = false;
		/// <summary>
		/// The Module setter clears this so that the next ResetContents loads the newly assigned
		/// module.
		/// </summary>
		private bool bModuleDone = false;
		/// <summary>
		/// Instance_ActiveCampaignChanged does not touch this flag, because that handler swaps the
		/// campaign's blueprints in the palettes directly.
		/// </summary>
		private bool bCampaignDone = false;
		private TD.SandBar.ToolBar filterToolBar;
		private ButtonItem toolStripButtoncampaign;
		private System.Windows.Forms.ContextMenu blueprint_context;
		private System.Windows.Forms.MenuItem objectDialogToolbarItem;
		private System.Windows.Forms.MenuItem copyToModuleMenuItem;
		private System.Windows.Forms.MenuItem allOverridesToolStripMenuItem;
		private System.Windows.Forms.MenuItem newModuleBlueprintMenuItem;
		private System.Windows.Forms.MenuItem importAllFromAllOverridesToolStripMenuItem;
		private System.Windows.Forms.MenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.MenuItem newBlueprintMenuItem;
		private System.Windows.Forms.MenuItem campaignToolStripMenuItem;
		private System.Windows.Forms.MenuItem directoryOverrideToolStripMenuItem;
		private SandBarManager sandBarManager;
		private ToolBarContainer leftSandBarDock;
		private ToolBarContainer rightSandBarDock;
		private ToolBarContainer bottomSandBarDock;
		private ToolBarContainer topSandBarDock;
		private MenuBarItem menuBarItem1;
		private MenuBarItem menuBarItem2;
		private MenuBarItem menuBarItem3;
		private MenuBarItem menuBarItem4;
		private ButtonItem placedeffects;
		private ButtonItem environments;
		private ButtonItem prefabs;
		private System.Windows.Forms.Panel prefabContainer;
		private NWN2PaletteTreeView prefabList;
		private System.Windows.Forms.MenuItem editIFOContentsToolStripMenuItem;
		private MenuBarItem menuBarItem5;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.MenuItem expandAllMenuItem;
		private System.Windows.Forms.MenuItem collapseAllMenuItem;
		private System.Windows.Forms.MenuItem separatorMenuItem1;
		private System.Windows.Forms.MenuItem separatorMenuItem2;
		private ButtonItem expandAll;
		private ButtonItem collapseAll;
		private ButtonItem findInPalette;
		private System.Windows.Forms.MenuItem appearanceToolstripItem;
		/// <summary>
		/// The previous selection, handed to subscribers as the old value on the next
		/// SelectionChanged. Null until the first raise.
		/// </summary>
		private object[] bpSelection;
		/// <summary>
		/// Filled in Load with the fifteen palette views, in the same order as the allViews arrays.
		/// Until Load runs it is empty, so loops over it affect no view.
		/// </summary>
		private ArrayList alPalettes = new ArrayList();
		/// <summary>
		/// All is the first member and so has the value 0, which ShouldThisBeFiltered tests
		/// directly as filterType == 0.
		/// </summary>
		public enum NWN2BlueprintFilterType
		{
			All,
			Global,
			Module,
			Campaign,
		}


		#endregion

		#region Constructor

		public NWN2BlueprintView()
		{
			// Must come first: it creates the palette views that the following lines subscribe to.
			InitializeComponent();

			// Catch the ItemSelected event on the palette panels themselves
			creatureList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			doorList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			envmapList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			encounterList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			itemList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			lightList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			placeableList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			placedEffectList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			prefabList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			soundsList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			staticcameraList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			storeList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			treeList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			triggerList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
			waypointList.ItemSelected += new EventHandler( palettePanel_ItemSelected );
		}

		#endregion

		#region Event/Delegate Handlers

		/// <summary>
		/// Detaches only from the global blueprint manager. Module handlers are detached by the
		/// Module setter and campaign handlers by Instance_ActiveCampaignChanged or RemoveHandlers.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Matches Load, which returns early in design mode and so never attaches these
				// handlers.
				if ( !CommonUtils.DesignMode )
				{
					RemoveBlueprintSetCollectionHandlers( NWN2Toolset.NWN2.Data.Blueprints.NWN2GlobalBlueprintManager.Instance );
				}

				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Runs once when the control loads. It pairs each palette button with its panel, tags each
		/// view with its object type, fills alPalettes and starts listening to the global blueprint
		/// set.
		/// </summary>
		private void NWN2BlueprintView_Load( object sender, EventArgs e )
		{
			if ( CommonUtils.DesignMode )
				return;

			// The buttons and panels arrays must stay index-aligned. Button i's Tag becomes panel
			// i, and palettecontext_Popup2 shows or hides panels through those tags.
			ButtonItem[] buttons = new ButtonItem[] { items, creatures, doors, stores, placeables, triggers, encounters, sounds, waypoints, statcams, trees, lights, placedeffects, environments, prefabs };
			Panel[] panels = new Panel[] { itemContainer, createureContainer, doorContainer, storeContainer, placeableContainer, triggerContainer, encounterContainer, soundsContainer, waypointContainer, staticcameraContainer, treeContainer, lightContainer, placedEffectContainer, environmentObjectContainer, prefabContainer };

			for ( int i = 0; i < buttons.Length; ++i )
			{
				// For example, index 0 pairs items with itemContainer and index 10 pairs trees
				// with treeContainer.
				buttons[i].Tag = panels[i];
			}

			// Each view's Tag is its NWN2ObjectType. Every add, remove and event-routing path
			// passes this value to GetBlueprintCollectionForType or compares it with a
			// collection's tuple, so a view without a Tag would break the casts.
			NWN2PaletteTreeView[] allViews = new NWN2PaletteTreeView[] { itemList, creatureList, doorList, storeList, placeableList, triggerList, encounterList, soundsList, waypointList, staticcameraList, treeList, lightList, placedEffectList, envmapList, prefabList };
			itemList.Tag = NWN2ObjectType.Item;
			creatureList.Tag = NWN2ObjectType.Creature;
			doorList.Tag = NWN2ObjectType.Door;
			storeList.Tag = NWN2ObjectType.Store;
			placeableList.Tag = NWN2ObjectType.Placeable;
			triggerList.Tag = NWN2ObjectType.Trigger;
			encounterList.Tag = NWN2ObjectType.Encounter;
			soundsList.Tag = NWN2ObjectType.Sound;
			waypointList.Tag = NWN2ObjectType.Waypoint;
			staticcameraList.Tag = NWN2ObjectType.StaticCamera;
			treeList.Tag = NWN2ObjectType.Tree;
			lightList.Tag = NWN2ObjectType.Light;
			placedEffectList.Tag = NWN2ObjectType.PlacedEffect;
			envmapList.Tag = NWN2ObjectType.Environment;
			prefabList.Tag = NWN2ObjectType.Prefab;

			// alPalettes receives the views in allViews order. TryRetrieveView and the event
			// handlers take the first view whose type matches.
			foreach ( NWN2PaletteTreeView tree in allViews )
			{
				alPalettes.Add( tree );
			}

			// Only the global set is attached here. Module collections are attached through the
			// Module setter and campaign collections through AddCampaignHandlers or a campaign
			// change.
			AddBlueprintSetCollectionHandlers( NWN2Toolset.NWN2.Data.Blueprints.NWN2GlobalBlueprintManager.Instance );

			// Start with the creature palette
			creatures.Checked = true;
			// Setting creatures.Checked makes ActivePalette return creatureList, because
			// ActivePalette picks the view whose button is checked.
			createureContainer.Show();

		}

		/// <summary>
		/// Setting this swaps the module whose blueprints appear in the palettes. The setter
		/// detaches and removes the old module's blueprints, then attaches the new module and
		/// reloads through ResetContents.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
		public NWN2GameModule Module
		{
			get
			{
				return curModule;
			}
			set
			{
				if ( CommonUtils.DesignMode )
					return;

				// Detaching before the swap stops the old module's collection events from adding
				// or removing palette entries after it is gone. A null module returns immediately
				// inside the helper.
				RemoveBlueprintSetCollectionHandlers( curModule );
				// RemoveListContent also ignores null, and it marshals to the UI thread through
				// Invoke.
				if ( curModule != null )
				{
					RemoveListContent( curModule );
				}
				
				// Assigning null is allowed: later steps skip a null set, so the palettes end up
				// holding only global and campaign blueprints.
				curModule = value;
				AddBlueprintSetCollectionHandlers( curModule );

				// With only this flag cleared, ResetContents removes and re-adds the new module's
				// blueprints and leaves already-loaded global and campaign content alone.
				bModuleDone = false;
				ResetContents();
			}
		}

		/// <summary>
		/// Subscribes to campaign switches and attaches collection handlers to the campaign that is
		/// already active, if there is one. Each call adds another subscription to
		/// ActiveCampaignChanged.
		/// </summary>
		public void AddCampaignHandlers()
		{
			NWN2CampaignManager.Instance.ActiveCampaignChanged += new ActiveCampaignChangedHandler( Instance_ActiveCampaignChanged );

			// When no campaign is active, only the change event is watched, and the first campaign
			// arrives through Instance_ActiveCampaignChanged.
			if (NWN2CampaignManager.Instance.ActiveCampaign != null)
				AddBlueprintSetCollectionHandlers( NWN2CampaignManager.Instance.ActiveCampaign );
		}

		/// <summary>
		/// Reloads every source whose done flag is false. First it removes that source's blueprints
		/// from the palettes, then it adds back what the filter allows, sets the flag and resorts.
		/// Example: after the Module filter is chosen all three flags are false. Global, module and
		/// campaign entries are all removed, AddListContent keeps only the module set, and all
		/// three flags become true.
		/// </summary>
		public void ResetContents()
		{
			using ( OEIWaitCursor wait = new OEIWaitCursor() )
			{
				NWN2GlobalBlueprintManager global = NWN2GlobalBlueprintManager.Instance;

				foreach ( NWN2PaletteTreeView view in alPalettes )
				{
					try
					{
						// BeginUpdate and EndUpdate bracket the removals for this view. The
						// RemoveListContent overload used here walks every palette in alPalettes
						// by itself.
						view.BeginUpdate();
						if ( !bGlobalDone )
							RemoveListContent( global );

						if ( !bModuleDone )
							RemoveListContent( Module );

						if ( !bCampaignDone )
							RemoveListContent( NWN2CampaignManager.Instance.ActiveCampaign );
					}
					finally
					{
						// Runs in finally so the view resumes updating even if a removal throws.
						view.EndUpdate();
					}
				}

				// Adding happens only after all removals. The flag is set even when
				// ShouldThisBeFiltered rejects the set, so the set is not reconsidered until
				// something clears the flag again.
				if ( !bGlobalDone )
				{
					AddListContent( global );
					bGlobalDone = true;
				}
				if ( !bModuleDone )
				{
					AddListContent( curModule );
					bModuleDone = true;
				}
				if ( !bCampaignDone )
				{
					AddListContent( NWN2CampaignManager.Instance.ActiveCampaign );
					bCampaignDone = true;
				}

				// Sort after everything has been added
				Resort();
			}
		}

		// Refreshes only the prefab palette
		public void ResetPrefabContents()
		{
			// Same remove-then-add sequence as ResetContents, restricted to prefabList. The done
			// flags are shared, so once this sets them true, a later ResetContents will not reload
			// those sources into the other palettes until the flags are cleared.
			using ( OEIWaitCursor wait = new OEIWaitCursor() )
			{
				NWN2PaletteTreeView view = prefabList;
				NWN2GlobalBlueprintManager global = NWN2GlobalBlueprintManager.Instance;

				try
				{
					view.BeginUpdate();

					// These are the single-view overloads. Each returns at once if either argument
					// is null.
					if ( !bGlobalDone )
						RemoveListContent( global, view );

					if ( !bModuleDone )
						RemoveListContent( Module, view );

					if ( !bCampaignDone )
						RemoveListContent( NWN2CampaignManager.Instance.ActiveCampaign, view );
				}
				finally
				{
					view.EndUpdate();
				}

				if ( !bGlobalDone )
				{
					AddListContent( global, view );
					bGlobalDone = true;
				}
				if ( !bModuleDone )
				{
					AddListContent( curModule, view );
					bModuleDone = true;
				}
				if ( !bCampaignDone )
				{
					AddListContent( NWN2CampaignManager.Instance.ActiveCampaign, view );
					bCampaignDone = true;
				}

				// Only this palette is resorted, not every palette as in Resort.
				view.Resort();
			}
		}

		/// <summary>
		/// Returns true when a set from this location should be shown under the current filter.
		/// filterType 0 (All) admits Campaign, Global and Module. Example: with filterType Module,
		/// a Global set returns false and AddListContent skips it.
		/// </summary>
		private bool ShouldThisBeFiltered( NWN2BlueprintLocationType type )
		{
			switch ( type )
			{
				case NWN2BlueprintLocationType.Campaign:
					{
						// Comparing against 0 is the same as comparing against
						// NWN2BlueprintFilterType.All.
						if ( filterType == 0 || filterType == NWN2BlueprintFilterType.Campaign )
							return true;
					} break;
				case NWN2BlueprintLocationType.Global:
					{
						if ( filterType == 0 || filterType == NWN2BlueprintFilterType.Global )
							return true;
					} break;
				case NWN2BlueprintLocationType.Module:
					{
						if ( filterType == 0 || filterType == NWN2BlueprintFilterType.Module )
							return true;
					} break;
				default:
					{
						// Any other location value, such as DataBIF, is treated as an error rather
						// than filtered out.
						throw new Exception( "Unknown BlueprintLocation!" );
					}
			}
			return false;
		}

		/// <summary>
		/// Adds every blueprint of the set to every palette, taking the collection for each
		/// palette's object type. A null set is ignored, and nothing is added when the filter
		/// rejects the set's location.
		/// </summary>
		private void AddListContent( INWN2BlueprintSet cSet )
		{
			if ( cSet == null )
				return;

			// The filter is applied per set, never per blueprint: a set either adds all its
			// blueprints or none.
			if ( ShouldThisBeFiltered( cSet.BlueprintLocation ) )
			{
				// I need to take the OBJECT TYPE into account for the blueprint collection's that are returned from SetList
				foreach ( NWN2PaletteTreeView blueprintPanelHandler in alPalettes )
				{
					try
					{
						blueprintPanelHandler.BeginUpdate();
						// The view's Tag selects the collection, so the creature palette only ever
						// receives the set's creature collection.
						foreach ( INWN2Blueprint sceneBP in cSet.GetBlueprintCollectionForType( (NWN2ObjectType)blueprintPanelHandler.Tag ) )
						{
							// The as-cast yields null for a blueprint that is not an INWN2Object.
							// That null is passed on to AddToPalette unchanged.
							INWN2Object path = sceneBP as INWN2Object;
							blueprintPanelHandler.AddToPalette( path );
						}
					}
					finally
					{
						blueprintPanelHandler.EndUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Single-view form of AddListContent, used by ResetPrefabContents. It returns at once when
		/// either argument is null.
		/// </summary>
		private void AddListContent( INWN2BlueprintSet cSet, NWN2PaletteTreeView cView )
		{
			if ( cSet == null || cView == null)
				return;

			if ( ShouldThisBeFiltered( cSet.BlueprintLocation ) )
			{
				try
				{
					cView.BeginUpdate();

					foreach ( INWN2Blueprint sceneBP in cSet.GetBlueprintCollectionForType( (NWN2ObjectType)cView.Tag ) )
					{
						INWN2Object path = sceneBP as INWN2Object;
						cView.AddToPalette( path );
					}
				}
				finally
				{
					cView.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Removes each blueprint of the set from the palette of its type. It does not consult the
		/// filter, so entries are removed whatever filter added them. The work is marshalled to the
		/// control's thread.
		/// </summary>
		private void RemoveListContent( INWN2BlueprintSet cSet )
		{
			INWN2BlueprintSet cSetLocal = cSet;
			if ( cSetLocal == null )
				return;

			// Control.Invoke runs the delegate on the UI thread and blocks until it finishes. When
			// the caller is already on that thread, the delegate runs directly.
			this.Invoke( new MethodInvoker(   
			    delegate { 
						// I need to take the OBJECT TYPE into account for the blueprint collection's that are returned from SetList
						foreach ( NWN2PaletteTreeView blueprintPanelHandler in alPalettes )
						{
							NWN2BlueprintCollection col = cSetLocal.GetBlueprintCollectionForType( (NWN2ObjectType)blueprintPanelHandler.Tag );
							// A set may have no collection for a given type; that palette is then
							// skipped instead of throwing.
							if ( col != null )
							{
								foreach ( INWN2Blueprint sceneBP in col )
								{
									INWN2Object path = sceneBP as INWN2Object;
									blueprintPanelHandler.RemoveFromPalette( path );
								}
							}
						}
					} 
			    ) 
			);
		}

		/// <summary>
		/// Single-view form of RemoveListContent. It copies its arguments to locals captured by the
		/// delegate and skips a missing collection.
		/// </summary>
		private void RemoveListContent( INWN2BlueprintSet cSet, NWN2PaletteTreeView cView )
		{
			NWN2PaletteTreeView cViewLocal = cView;
			INWN2BlueprintSet cSetLocal = cSet;

			if ( cSetLocal == null || cViewLocal == null )
				return;

			// Marshalled like the all-palette version, so it can be called from a non-UI thread as
			// long as the control's handle exists.
			this.Invoke( new MethodInvoker(   
			    delegate { 
						NWN2BlueprintCollection col = cSetLocal.GetBlueprintCollectionForType( (NWN2ObjectType)cViewLocal.Tag );
						if ( col != null )
						{
							foreach ( INWN2Blueprint sceneBP in col )
							{
								INWN2Object path = sceneBP as INWN2Object;
								cViewLocal.RemoveFromPalette( path );
							}
						}
					} 
			    ) 
			);
		}

		/// <summary>
		/// Detaches this control from the global set, the main form's current module and the active
		/// campaign. Null sources are skipped by the helper.
		/// </summary>
		public void RemoveHandlers()
		{
			RemoveBlueprintSetCollectionHandlers( NWN2GlobalBlueprintManager.Instance );
			// This reads NWN2ToolsetMainForm.App.Module, not curModule. The two refer to the same
			// module only when the main form has assigned it through the Module property.
			RemoveBlueprintSetCollectionHandlers( NWN2ToolsetMainForm.App.Module );
			RemoveBlueprintSetCollectionHandlers( NWN2CampaignManager.Instance.ActiveCampaign );
		}

		/// <summary>
		/// Unsubscribes the three collection handlers from every collection in the set. A null set
		/// returns immediately.
		/// </summary>
		private void RemoveBlueprintSetCollectionHandlers( INWN2BlueprintSet cList )
		{
			if ( cList == null )
				return;

			foreach ( NWN2BlueprintCollection bpCol in cList.BlueprintCollections )
			{
				bpCol.Cleared -= bp_list_Cleared;
				bpCol.Inserted -= bp_list_Inserted;
				bpCol.Removed -= bp_list_Removed;
			}
		}

		/// <summary>
		/// Subscribes the Cleared, Inserted and Removed handlers to every collection of the set.
		/// Attaching the same set twice subscribes twice, so each event would then reach the
		/// handlers twice.
		/// </summary>
		private void AddBlueprintSetCollectionHandlers( INWN2BlueprintSet cList )
		{
			if ( cList == null )
				return;

			foreach ( NWN2BlueprintCollection bpCol in cList.BlueprintCollections )
			{
				bpCol.Cleared += bp_list_Cleared;
				bpCol.Inserted += bp_list_Inserted;
				bpCol.Removed += bp_list_Removed;
			}
		}

		// Something's changed with the campaign - we need to find the new blueprints and load them
		private void Instance_ActiveCampaignChanged( NWN2Campaign OldCampaign, NWN2Campaign NewCampaign )
		{
			// Runs the campaign swap on the UI thread. The old campaign is detached and its
			// blueprints removed; the new one is attached and its blueprints added, subject to the
			// filter; the palettes are then resorted. Either argument may be null, for example
			// when a campaign is first opened or closed.
			this.Invoke( new MethodInvoker( 
				 delegate 
				 { 
					if ( OldCampaign != null )
					{
						RemoveBlueprintSetCollectionHandlers( OldCampaign );
						RemoveListContent( OldCampaign );
					}

					if ( NewCampaign != null )
					{
						AddBlueprintSetCollectionHandlers( NewCampaign );
						AddListContent( NewCampaign );
					}

					Resort();
				} ) );
		}

		/// <summary>
		/// A cleared collection leads to a rebuild through ResetContents, which reloads only the
		/// sources whose done flag is false.
		/// </summary>
		private void bp_list_Cleared( OEICollectionWithEvents List )
		{
			ResetContents();
		}

		/// <summary>
		/// Adds a newly inserted blueprint to the palette of its type. The collection's Tag tuple
		/// supplies the object type, and the work runs on the UI thread through Invoke.
		/// </summary>
		private void bp_list_Inserted( OEICollectionWithEvents List, int index, object value )
		{
			this.Invoke( new MethodInvoker(   
			    delegate { 
					  INWN2Blueprint blueprint = value as INWN2Blueprint;

					  // Insertions are not shown while the filter is Global. Under every other
					  // filter value the blueprint is added to its palette.
					  if ( filterType != NWN2BlueprintFilterType.Global )
					  {
						  // We need to check Creature, Door, Item etc
						  NWN2PaletteTreeView view = null;
						  // Each blueprint collection is expected to carry an
						  // NWN2BlueprintSetInfoTuple in its Tag. Its ObjectType picks the
						  // palette.
						  NWN2BlueprintSetInfoTuple tuple = List.Tag as NWN2BlueprintSetInfoTuple;

						  // Need to find view with the correct tag

						  foreach ( NWN2PaletteTreeView blueprintPanelHandler in alPalettes )
						  {
							  // Compares against each view's NWN2ObjectType Tag, set in Load. The
							  // first match wins.
							  if ( tuple.ObjectType == (NWN2ObjectType)blueprintPanelHandler.Tag )
							  {
								  view = blueprintPanelHandler;
								  break;
							  }
						  }

						  // we shouldn't come out with any old or dead views.
						  INWN2Object path = blueprint as INWN2Object;
						  // No view matches when the type has no palette. The insertion is then
						  // ignored.
						  if ( view != null )
							  view.AddToPalette( path );
					  }
				  } ) );
		}

		/// <summary>
		/// Removes the blueprint from the palette of its collection's object type. Unlike the
		/// insert handler, it never checks the filter, so a removal is always attempted.
		/// </summary>
		private void bp_list_Removed( OEICollectionWithEvents List, int index, object value )
		{
			this.Invoke( new MethodInvoker(   
			    delegate { 
					  INWN2Blueprint blueprint = value as INWN2Blueprint;
					  NWN2PaletteTreeView view = null;

					  // Need to find view with the correct tag
					  NWN2BlueprintSetInfoTuple tuple = List.Tag as NWN2BlueprintSetInfoTuple;
					  foreach ( NWN2PaletteTreeView blueprintPanelHandler in alPalettes )
					  {
						  // Same lookup as the insert handler: the collection's tuple type is
						  // matched against each palette's Tag.
						  if ( tuple.ObjectType == (NWN2ObjectType)blueprintPanelHandler.Tag )
						  {
							  view = blueprintPanelHandler;
							  break;
						  }
					  }

					  // we shouldn't come out with any old or dead views.
					  INWN2Object path = blueprint as INWN2Object;
					  if ( view != null )
						  view.RemoveFromPalette( path );
				  } ) );
		}

		/// <summary>
		/// Creates area instances from the blueprints selected in the given palette and places them
		/// at vNewPosition in the active area viewer. Returns null when the active viewer is not an
		/// area viewer or the palette is the prefab one. Every selected blueprint of the palette's
		/// type is placed, all at the same position, but newInstance and area end up holding the
		/// last one created. Only that instance gets hook handling and an undo action, and only it
		/// is returned.
		/// </summary>
		public INWN2Instance CreateNewInstance( NWN2PaletteTreeView cList, Vector3 vNewPosition )
		{
			NWN2AreaViewer view = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			// Without an NWN2AreaViewer there is no area whose instance lists could receive the
			// new objects.
			if ( view == null )
				return null;

			INWN2Instance newInstance = null;
			IList area = null;

			// The palette is identified by reference, so this must be one of the fields of this
			// control. Any other list falls through every branch with a null newInstance.
			if ( cList == creatureList )
			{
				// Nodes whose Tag is not a creature blueprint, such as folders, fail the as-cast
				// and are skipped.
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2CreatureBlueprint creature = selectedNode.Tag as NWN2CreatureBlueprint;
					if ( creature != null )
					{
						area = view.Area.Creatures;
						newInstance = NWN2CreatureInstance.CreateFromBlueprint( creature );
						area.Add( newInstance );
						NWN2CreatureInstance creInst = newInstance as NWN2CreatureInstance;
						creInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == doorList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2DoorBlueprint door = selectedNode.Tag as NWN2DoorBlueprint;
					if ( door != null )
					{
						area = view.Area.Doors;
						newInstance = NWN2DoorInstance.CreateFromBlueprint( door );
						area.Add( newInstance );
						NWN2DoorInstance dorInst = newInstance as NWN2DoorInstance;
						dorInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == itemList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2ItemBlueprint item = selectedNode.Tag as NWN2ItemBlueprint;
					if ( item != null )
					{
						area = view.Area.Items;
						newInstance = NWN2ItemInstance.CreateFromBlueprint( item );
						area.Add( newInstance );
						NWN2ItemInstance iteInst = newInstance as NWN2ItemInstance;
						iteInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == placeableList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2PlaceableBlueprint placeable = selectedNode.Tag as NWN2PlaceableBlueprint;
					if ( placeable != null )
					{
						area = view.Area.Placeables;
						newInstance = NWN2PlaceableInstance.CreateFromBlueprint( placeable );
						// This branch sets the position before adding to the area; the other
						// branches add first and then set the position.
						NWN2PlaceableInstance plcInst = newInstance as NWN2PlaceableInstance;
						plcInst.Position = vNewPosition;
						area.Add( newInstance );
					}
				}
			}
			else if ( cList == soundsList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2SoundBlueprint sound = selectedNode.Tag as NWN2SoundBlueprint;
					if ( sound != null )
					{
						area = view.Area.Sounds;
						newInstance = NWN2SoundInstance.CreateFromBlueprint( sound );
						area.Add( newInstance );
						NWN2SoundInstance sndInst = newInstance as NWN2SoundInstance;
						sndInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == staticcameraList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2StaticCameraBlueprint sCam = selectedNode.Tag as NWN2StaticCameraBlueprint;
					if ( sCam != null )
					{
						area = view.Area.StaticCameras;
						newInstance = NWN2StaticCameraInstance.CreateFromBlueprint( sCam );
						area.Add( newInstance );

						NWN2StaticCameraInstance camInst = newInstance as NWN2StaticCameraInstance;
						camInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == storeList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2StoreBlueprint storeBP = selectedNode.Tag as NWN2StoreBlueprint;
					if ( storeBP != null )
					{
						area = view.Area.Stores;
						newInstance = NWN2StoreInstance.CreateFromBlueprint( storeBP );
						area.Add( newInstance );
						NWN2StoreInstance storeInst = newInstance as NWN2StoreInstance;
						storeInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == treeList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2TreeBlueprint treeBP = selectedNode.Tag as NWN2TreeBlueprint;
					if ( treeBP != null )
					{
						area = view.Area.Trees;
						newInstance = NWN2TreeInstance.CreateFromBlueprint( treeBP );
						area.Add( newInstance );
						NWN2TreeInstance treeInst = newInstance as NWN2TreeInstance;
						treeInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == triggerList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2TriggerBlueprint triggerBP = selectedNode.Tag as NWN2TriggerBlueprint;
					if ( triggerBP != null )
					{
						area = view.Area.Triggers;
						newInstance = NWN2TriggerInstance.CreateFromBlueprint( triggerBP );
						area.Add( newInstance );
						NWN2TriggerInstance triggerInst = newInstance as NWN2TriggerInstance;
						// The new trigger's geometry becomes a one-point list holding
						// Vector3.Empty, replacing whatever CreateFromBlueprint produced. The
						// encounter branch does the same.
						Vector3Collection templist = new Vector3Collection();
						templist.Add( Microsoft.DirectX.Vector3.Empty );
						triggerInst.Position = vNewPosition;
						// Assigned after Position, so the position is in place when the geometry
						// is set.
						triggerInst.Geometry = templist;
					}
				}
			}
			else if ( cList == waypointList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2WaypointBlueprint waypointBP = selectedNode.Tag as NWN2WaypointBlueprint;
					if ( waypointBP != null )
					{
						area = view.Area.Waypoints;
						newInstance = NWN2WaypointInstance.CreateFromBlueprint( waypointBP );
						area.Add( newInstance );
						NWN2WaypointInstance waypointInst = newInstance as NWN2WaypointInstance;
						waypointInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == encounterList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2EncounterBlueprint encounterBP = selectedNode.Tag as NWN2EncounterBlueprint;
					if ( encounterBP != null )
					{
						area = view.Area.Encounters;
						newInstance = NWN2EncounterInstance.CreateFromBlueprint( encounterBP );
						area.Add( newInstance );
						NWN2EncounterInstance encInst = newInstance as NWN2EncounterInstance;
						Vector3Collection templist = new Vector3Collection();
						templist.Add( Microsoft.DirectX.Vector3.Empty );
						encInst.Position = vNewPosition;
						encInst.Geometry = templist;
					}
				}
			}
			else if ( cList == lightList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2LightBlueprint lightBP = selectedNode.Tag as NWN2LightBlueprint;
					if ( lightBP != null )
					{
						area = view.Area.Lights;
						newInstance = NWN2LightInstance.CreateFromBlueprint( lightBP );
						area.Add( newInstance );
						NWN2LightInstance light = newInstance as NWN2LightInstance;
						light.Position = vNewPosition;
					}
				}
			}
			else if ( cList == placedEffectList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2PlacedEffectBlueprint placedEffectBP = selectedNode.Tag as NWN2PlacedEffectBlueprint;
					if ( placedEffectBP != null )
					{
						area = view.Area.PlacedEffects;
						newInstance = NWN2PlacedEffectInstance.CreateFromBlueprint( placedEffectBP );
						area.Add( newInstance );
						NWN2PlacedEffectInstance placedEffectInst = newInstance as NWN2PlacedEffectInstance;
						placedEffectInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == envmapList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					NWN2EnvironmentBlueprint environmentBP = selectedNode.Tag as NWN2EnvironmentBlueprint;
					if ( environmentBP != null )
					{
						area = view.Area.EnvironmentObjects;
						newInstance = NWN2EnvironmentInstance.CreateFromBlueprint( environmentBP );
						area.Add( newInstance );
						NWN2EnvironmentInstance environmentInst = newInstance as NWN2EnvironmentInstance;
						environmentInst.Position = vNewPosition;
					}
				}
			}
			else if ( cList == prefabList )
			{
				foreach ( GTLTreeNode selectedNode in cList.Tree.SelectedNodes )
				{
					// Prefab palette nodes hold NWN2Group objects. Each is placed by InsertPrefab,
					// which adds its own undo actions and grouping.
					NWN2Group prefabBP = selectedNode.Tag as NWN2Group;
					if ( prefabBP != null )
					{
						InsertPrefab( prefabBP, vNewPosition );
					}
				}

				// Returning here skips the shared hook and undo steps below, since InsertPrefab
				// has already done both for every member.
				return null;
			}

			// Safe to call with null: the is-test fails, so nothing happens when no instance was
			// created.
			AddSpecialNonGroupHandling( newInstance );

			if ( area != null && newInstance != null )
			{
				// The undo action records the index the instance now occupies. An index of -1
				// means the instance is not in the list, and no action is recorded.
				int index = area.IndexOf( newInstance );
				if ( index != -1 )
				{
					ActionManager.Manager.AddAction( new ListChangeAction( area, newInstance, index, ListChangeType.Add ) );
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Only instances that implement INWN2HookPointContainer get their default hooked items
		/// created; other instances are left as they are.
		/// </summary>
		private void AddSpecialNonGroupHandling( INWN2Instance instance )
		{
			if ( instance is NWN2Toolset.NWN2.Data.Templates.INWN2HookPointContainer )
				(instance as NWN2Toolset.NWN2.Data.Templates.INWN2HookPointContainer).CreateDefaultHookedItems();
		}

		/// <summary>
		/// Places a copy of every member of the group into the active area and returns without
		/// doing anything if the active viewer is not an area viewer. Each copy is offset from
		/// vNewPosition by its member's group offset and recorded for undo. Finally the copies are
		/// gathered into a new group named after the prefab.
		/// </summary>
		private void InsertPrefab( NWN2Group group, Vector3 vNewPosition )
		{
			NWN2AreaViewer view = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if ( view == null )
				return;

			NWN2InstanceCollection GroupInstances = new NWN2InstanceCollection();

			foreach ( INWN2Instance instance in group.GroupCollection )
			{
				IList area = null;
				area = view.Area.GetInstancesForInstanceType( instance );

				// SerializationClone gives each placement its own instance, so editing a placed
				// copy leaves the prefab's stored members unchanged.
				INWN2Instance newInstance = CommonUtils.SerializationClone( instance ) as INWN2Instance;
				// A fresh ObjectID keeps the copy from sharing its identity with the prefab member
				// or with earlier placements of the same prefab.
				newInstance.ObjectID = Guid.NewGuid();
				area.Add( newInstance );
				GroupInstances.Add( newInstance );

				INWN2SituatedInstance situatedInstance = newInstance as INWN2SituatedInstance;
				// Example: vNewPosition (10, 0, 5) with a member offset of (2, 0, -1) puts the
				// copy at (12, 0, 4), keeping the members' layout relative to one another.
				situatedInstance.PositionNoSnap = vNewPosition + group.GetObjectGroupOffset( instance );

				AddSpecialNonGroupHandling( newInstance );

				if ( area != null && newInstance != null )
				{
					int index = area.IndexOf( newInstance );
					if ( index != -1 )
					{
						ActionManager.Manager.AddAction( new ListChangeAction( area, newInstance, index, ListChangeType.Add ) );
					}
				}

				NetDisplayObjectCollection displayedObjects = ( NWN2NetDisplayManager.Instance as NetDisplayManager ).Objects.GetObjectsByTag( newInstance );
				( NWN2NetDisplayManager.Instance as NetDisplayManager ).SetFloatyHeight( displayedObjects, false );
			}

			// The copies collected in GroupInstances are grouped under the prefab's name once
			// every member has been placed.
			NWN2GroupManager.Instance.GroupInstances( GroupInstances, group.Name );
		}

		/// <summary>
		/// Enables the context menu items according to the selection in the palette that opened the
		/// menu. count tallies selected INWN2Object nodes and creatureCount tallies creature
		/// blueprints. Example: two creatures and a door selected give count 3 and creatureCount 2,
		/// so delete and properties are enabled but appearance is not.
		/// </summary>
		void palettecontext_Popup( object sender, EventArgs e )
		{
			ContextMenu contextMenu = sender as ContextMenu;

			NWN2PaletteTreeView currentView = contextMenu.SourceControl as NWN2PaletteTreeView;
			NWN2AreaViewer view = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;

			int count = 0;
			int creatureCount = 0;

			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				if ( selectedNode.Tag is INWN2Object )
				{
					count++;
				}
				if ( selectedNode.Tag is NWN2CreatureBlueprint )
				{
					creatureCount++;
				}
			}

			// Appearance starts disabled and is re-enabled below only when exactly one selected
			// node is a creature blueprint.
			appearanceToolstripItem.Enabled = false;

			/* instance */
			if ( count > 0 )
			{
				// The properties item is enabled only while fewer than three property grids are
				// open.
				if ( NWN2ToolsetMainForm.App.GetNumberOfOpenPropertyGrids() < 3 )
				{
					objectDialogToolbarItem.Enabled = true;
				}
				else
				{
					objectDialogToolbarItem.Enabled = false;
				}
				deleteToolStripMenuItem.Enabled = true;
				editIFOContentsToolStripMenuItem.Enabled = true;
				// Other selected object types do not block this, so one creature plus a door still
				// enables appearance.
				if ( creatureCount == 1 )
				{
					appearanceToolstripItem.Enabled = true;
				}
			}
			else
			{
				objectDialogToolbarItem.Enabled = false;
				deleteToolStripMenuItem.Enabled = false;
				editIFOContentsToolStripMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Opens a property panel for the INWN2Object nodes selected in the palette that opened the
		/// menu. The first pass counts them so the second can fill an array of exactly that size.
		/// </summary>
		void objectDialogToolbarItem_Click( object sender, EventArgs e )
		{
			MenuItem tToolStrip = sender as MenuItem;
			ContextMenu tMenu = tToolStrip.Parent as ContextMenu;
			NWN2PaletteTreeView currentView = tMenu.SourceControl as NWN2PaletteTreeView;

			int count = 0;
			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				if ( selectedNode.Tag is INWN2Object )
				{
					count++;
				}
			}

			// Sized to the count from the first pass. Both loops apply the same is-test, so every
			// slot gets filled.
			object[] refSelection = new object[count];
			int i = 0;

			StringBuilder titleBar = new StringBuilder();

			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				if ( selectedNode.Tag is INWN2Object )
				{
					refSelection[i] = selectedNode.Tag;
					// Names are appended with no separator. Example: "Orc" and "Goblin" give the
					// title "OrcGoblin".
					titleBar.Append( ( selectedNode.Tag as INWN2Object ).LocalizedName[BWLanguages.CurrentLanguage] );
					i++;
				}
			}

			NWN2ToolsetMainForm.App.CreateNewPropertyPanel( refSelection, NWN2ToolsetMainForm.App.Module, true, titleBar.ToString() );
		}

		/// <summary>
		/// Runs when deleteToolStripMenuItem's submenu opens. directoryOverrideToolStripMenuItem
		/// (which runs blueprintCampaignMenu) needs an active campaign, and
		/// allOverridesToolStripMenuItem (which runs blueprintUserOverrideDirectoryMenu) follows
		/// the global-blueprint editing preference.
		/// </summary>
		void blueprint_context_ExportMenuToggleMenu( object sender, EventArgs e )
		{
			// Without this check blueprintCampaignMenu would read the Repository of a null
			// campaign.
			directoryOverrideToolStripMenuItem.Enabled = ( NWN2CampaignManager.Instance.ActiveCampaign != null );
			allOverridesToolStripMenuItem.Enabled = NWN2ToolsetPreferences.Instance.General.AllowEditingGlobalBlueprints;
		}

		/// <summary>
		/// Same gating for the new-blueprint submenu: the campaign entry needs an active campaign
		/// and the global entry needs the editing preference.
		/// </summary>
		void exportToCampaignToolStripMenuItem_Popup( object sender, EventArgs e )
		{
			campaignToolStripMenuItem.Enabled = ( NWN2CampaignManager.Instance.ActiveCampaign != null );
			importAllFromAllOverridesToolStripMenuItem.Enabled = NWN2ToolsetPreferences.Instance.General.AllowEditingGlobalBlueprints;
		}

		/// <summary>
		/// Copies each selected blueprint into the current module's set and repository. Nodes that
		/// are not blueprints, such as folders, are skipped.
		/// </summary>
		void blueprintOverrideDirectoryMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				INWN2Blueprint sourceBlueprint = selectedNode.Tag as INWN2Blueprint;
				if ( sourceBlueprint == null )
					continue;

				// The new blueprint enters the module's collection, so the Inserted handler can
				// add it to its palette.
				NWN2GlobalBlueprintManager.CreateCopyOfBlueprint( sourceBlueprint, this.Module, this.Module.Repository, true );
			}
		}

		/// <summary>
		/// Copies each selected blueprint into the global set, stored in the user override
		/// directory or, when that is null, the override directory. A failed copy shows a message
		/// and the loop continues with the next blueprint. A ResetContents call follows at the end.
		/// </summary>
		void blueprintUserOverrideDirectoryMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				INWN2Blueprint sourceBlueprint = selectedNode.Tag as INWN2Blueprint;
				if ( sourceBlueprint == null )
					continue;

				IResourceRepository repository = null;
				NWN2ResourceManager resourceManager = NWN2ResourceManager.Instance;

				// The folder
				repository = resourceManager.UserOverrideDirectory;
				if ( repository == null )
					repository = resourceManager.OverrideDirectory;

				if ( repository != null )
				{
					try
					{
						NWN2GlobalBlueprintManager.CreateCopyOfBlueprint( sourceBlueprint, NWN2GlobalBlueprintManager.Instance, repository, true );
					}
					catch ( Exception exp )
					{
						// The exception text fills the localized message's format placeholder, so
						// the user sees the full error for that blueprint.
						MessageBox.Show( string.Format( RMManager.GetString( this.GetType(), "BlueprintViewMoveError" ), exp.ToString() ) );
					}
				}
			}

			// Runs once after the whole loop, even when no blueprint was copied.
			ResetContents();
		}

		/// <summary>
		/// Copies each selected blueprint into the active campaign's set and repository. The menu
		/// entry is enabled only while a campaign is active.
		/// </summary>
		void blueprintCampaignMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			NWN2Campaign currentCampaign = NWN2CampaignManager.Instance.ActiveCampaign;

			foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
			{
				INWN2Blueprint sourceBlueprint = selectedNode.Tag as INWN2Blueprint;
				if ( sourceBlueprint == null )
					continue;

				// currentCampaign is read once before the loop, so every copy goes to the same
				// campaign.
				NWN2GlobalBlueprintManager.CreateCopyOfBlueprint( sourceBlueprint, currentCampaign, currentCampaign.Repository, true );
			}
		}

		/// <summary>
		/// Creates a resource named resourceRefString in the repository, binds it to the blueprint
		/// and writes the blueprint into it as a GFF file. ResourceType sets both the resource type
		/// and the header file type.
		/// </summary>
		void CreateNewTempResource( INWN2Blueprint blueprint, string resourceRefString, IResourceRepository repository, ushort ResourceType )
		{
			// The resource must exist before TemplateResRef is taken from it, because the resref
			// comes from blueprint.Resource.
			blueprint.Resource = repository.CreateResource( new OEIResRef( resourceRefString ), ResourceType );
			// The template resref is copied from the created resource, so it matches whatever name
			// the repository assigned.
			blueprint.TemplateResRef = new OEIResRef( blueprint.Resource.ResRef.Value );

			// Serialize to the file
			GFFFile gffFile = new GFFFile();
			// The GFF header type is the file extension for the resource type. Example: the type
			// from GetResourceType("utc") maps back to the extension "utc".
			gffFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( ResourceType );

			( (INWN2Template)blueprint ).SaveEverythingIntoGFFStruct( gffFile.TopLevelStruct, true );

			using ( Stream stream = blueprint.Resource.GetStream( true ) )
			{
				gffFile.Save( stream );
				// Release is called after the save while the stream is still inside the using
				// block.
				blueprint.Resource.Release();
			}
		}



		/// <summary>
		/// Creates, registers and saves an empty blueprint of the given type at the given location.
		/// It returns null without creating anything when no repository or destination set is
		/// available, for example a Campaign location with no active campaign.
		/// </summary>
		private INWN2Blueprint CreateNewBlueprint( NWN2ObjectType ObjectType, NWN2BlueprintLocationType BlueprintLocation )
		{
			INWN2Blueprint NWN2Blueprint = null;
			IResourceRepository ResourceRepository = null;
			NWN2Campaign campaign = NWN2CampaignManager.Instance.ActiveCampaign;
			INWN2BlueprintSet destinationBlueprintManager = null;

			switch ( BlueprintLocation )  
			{
				case NWN2BlueprintLocationType.Global:
					{
						// Global blueprints go to the user override directory when it exists,
						// otherwise to the override directory.
						ResourceRepository = NWN2ResourceManager.Instance.UserOverrideDirectory; //Default to the path we defined
						if ( ResourceRepository == null )
							ResourceRepository = NWN2ResourceManager.Instance.OverrideDirectory;
						destinationBlueprintManager = NWN2GlobalBlueprintManager.Instance;
						break;
					}
				case NWN2BlueprintLocationType.Module:
					{
						ResourceRepository = this.Module.Repository;
						destinationBlueprintManager = this.Module;
						break;
					}
				case NWN2BlueprintLocationType.Campaign:
					{		
						// With no campaign both values stay null, and the check after the switch
						// skips creation.
						if ( campaign != null )
							ResourceRepository = campaign.Repository;

						destinationBlueprintManager = campaign;
						break;
					}

				default:
					throw new Exception( "Unknown BlueprintLocationType: " + BlueprintLocation.ToString() );
			}



			// Both a repository to write to and a set to register in are required. Otherwise null
			// is returned and nothing is written.
			if ( ResourceRepository != null && destinationBlueprintManager != null )
			{
				switch ( ObjectType )
				{
					case NWN2ObjectType.Creature:
						NWN2Blueprint = new NWN2CreatureBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Creature, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utc") );
						break;

					case NWN2ObjectType.Door:
						NWN2Blueprint = new NWN2DoorBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Door, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utd") );
						break;

					case NWN2ObjectType.Encounter:
						NWN2Blueprint = new NWN2EncounterBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Encounter, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("ute") );
						break;

					case NWN2ObjectType.Item:
						NWN2Blueprint = new NWN2ItemBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Item, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("uti") );
						break;

					case NWN2ObjectType.Light:
						NWN2Blueprint = new NWN2LightBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Light, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("ulf") );
						break;

					case NWN2ObjectType.Placeable:
						NWN2Blueprint = new NWN2PlaceableBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Placeable, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utp") );
						break;

					case NWN2ObjectType.Sound:
						NWN2Blueprint = new NWN2SoundBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Sound, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("uts") );
						break;

					case NWN2ObjectType.StaticCamera:
						NWN2Blueprint = new NWN2StaticCameraBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.StaticCamera, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utt") );
						break;

					case NWN2ObjectType.Store:
						NWN2Blueprint = new NWN2StoreBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Store, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utm") );
						break;                                    

					case NWN2ObjectType.Tree:
						NWN2Blueprint = new NWN2TreeBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Tree, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utt-tree") );
						break;

					case NWN2ObjectType.Trigger:
						NWN2Blueprint = new NWN2TriggerBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Trigger, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utr") );
						break;

					case NWN2ObjectType.Waypoint:
						NWN2Blueprint = new NWN2WaypointBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Waypoint, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("utw") );
						break;

					case NWN2ObjectType.Environment:
						NWN2Blueprint = new NWN2EnvironmentBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Environment, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("env") );
						break;

					case NWN2ObjectType.PlacedEffect:
						NWN2Blueprint = new NWN2PlacedEffectBlueprint();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.PlacedEffect, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("pfx") );
						break;

					case NWN2ObjectType.Prefab:
						NWN2Blueprint = new NWN2Group();
						CreateNewTempResource( NWN2Blueprint,
							NWN2GlobalBlueprintManager.GetTemporaryBlueprintName( NWN2ObjectType.Prefab, BlueprintLocation ), ResourceRepository, BWResourceTypes.GetResourceType("prefab") );
						break;


					default:
						throw new Exception( "Unknown NWN2ObjectType: " + ObjectType.ToString() );
				}

				// The destination's collection for this type receives the blueprint. When this
				// control has handlers attached to that collection, its Inserted handler adds the
				// blueprint to the palette.
				NWN2BlueprintCollection list = destinationBlueprintManager.GetBlueprintCollectionForType( ObjectType );
				INWN2Object templateAsNWN2Object = NWN2Blueprint as INWN2Object;
				// Tag and localized name both start as the generated resource name.
				templateAsNWN2Object.Tag = NWN2Blueprint.ResourceName.Value;
				templateAsNWN2Object.LocalizedName[BWLanguages.CurrentLanguage] = NWN2Blueprint.ResourceName.Value;
				// The location is taken from the destination set, so delete and filter code see
				// where the blueprint lives.
				NWN2Blueprint.BlueprintLocation = destinationBlueprintManager.BlueprintLocation;
				// The blueprint is added only after its name and location are set, so palette code
				// reached through the Inserted handler sees the final values.
				list.Add( NWN2Blueprint );

				// Serialize to the file
				GFFFile gffFile = new GFFFile();
				// Written a second time because the save in CreateNewTempResource ran before Tag,
				// name and location were assigned. This pass stores those values in the file.
				gffFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( NWN2Blueprint.Resource.ResourceType );

				( (INWN2Template)NWN2Blueprint ).SaveEverythingIntoGFFStruct( gffFile.TopLevelStruct, true );

				using ( Stream stream = NWN2Blueprint.Resource.GetStream( true ) )
				{
					gffFile.Save( stream );
					NWN2Blueprint.Resource.Release();
				}
			}

			return NWN2Blueprint;
		}

		/// <summary>
		/// Creates a module blueprint of the palette's object type, then selects the last top-level
		/// node of that palette and updates its selection.
		/// </summary>
		void addNewBlueprintToolMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			INWN2Blueprint newBP  = CreateNewBlueprint( (NWN2ObjectType)currentView.Tag, NWN2BlueprintLocationType.Module );

			// The selection is cleared first, so only the node selected next remains selected.
			currentView.Tree.ClearSelection();
			// The last top-level node is the one shown and selected.
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].EnsureVisible();
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].Selected = true;
			(blueprint_context.SourceControl as NWN2PaletteTreeView).UpdateSelection();
		}

		/// <summary>
		/// Creates a global blueprint of the palette's type, reloads through ResetContents and then
		/// selects the last top-level node.
		/// </summary>
		void blueprintMenuNewGlobalItem_Click( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			INWN2Blueprint newBP = CreateNewBlueprint( (NWN2ObjectType)currentView.Tag, NWN2BlueprintLocationType.Global );

			// Runs before the selection, so any palette changes made by the reload happen before
			// the last node is picked.
			ResetContents();

			currentView.Tree.ClearSelection();
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].EnsureVisible();
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].Selected = true;
			(blueprint_context.SourceControl as NWN2PaletteTreeView).UpdateSelection();
		}

		void blueprintMenuNewCampaignItem_Click( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			INWN2Blueprint newBP = CreateNewBlueprint( (NWN2ObjectType)currentView.Tag, NWN2BlueprintLocationType.Campaign );

			currentView.Tree.ClearSelection();
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].EnsureVisible();
			currentView.Tree.Nodes[currentView.Tree.Nodes.Count - 1].Selected = true;
			(blueprint_context.SourceControl as NWN2PaletteTreeView).UpdateSelection();
		}

		/// <summary>
		/// Saves each selected blueprint to a file the user chooses. Cancelling any dialog stops
		/// the export of the remaining blueprints. ResetContents runs in finally, so it follows
		/// both a completed export and an early return.
		/// </summary>
		void blueprintMenuExportItem_Click( object sender, EventArgs e )
		{
			try
			{
				// Pending property panel edits are awaited before the blueprints are written, and
				// a property panel is then created with null objects.
				NWN2ToolsetMainForm.App.WaitForPanelsToSave();
				NWN2ToolsetMainForm.App.CreateNewPropertyPanel( null, null, false, "" );

				NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
				foreach ( GTLTreeNode selectedNode in currentView.Tree.SelectedNodes )
				{
					INWN2Blueprint blueprint = selectedNode.Tag as INWN2Blueprint;
					SaveFileDialog chooseFile;

					if ( blueprint != null )
					{
						chooseFile = new SaveFileDialog();
						// Example: a blueprint whose extension is "utc" gets the filter
						// "FileExportutc|*.utc", which offers only files of that extension.
						chooseFile.Filter = "FileExport" + BWResourceTypes.GetFileExtension( blueprint.Resource.ResourceType ) + "|*." + BWResourceTypes.GetFileExtension( blueprint.Resource.ResourceType );
						// Returning inside try still runs the finally block's ResetContents.
						if ( chooseFile.ShowDialog() == DialogResult.Cancel )
							return;

						IOEISerializable cmd = blueprint;

						if ( cmd == null )
						{
							MessageBox.Show( RMManager.GetString( this.GetType(), "BlueprintViewExportNoMethodError" ), RMManager.GetString( this.GetType(), "BlueprintViewExportTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							cmd.OEISerialize( chooseFile.FileName );
						}
					}
				}
			}
			finally
			{
				ResetContents();
			}
		}

		/// <summary>
		/// Collects the INWN2Object tags of the given nodes into an exact-size array, raises
		/// SelectionChanged with it and the previous array, and stores it as the new previous.
		/// Example: three selected nodes, one of them a folder without an object tag, give an array
		/// of two.
		/// </summary>
		private void RaiseSelectionChanged( ArrayList selectedList )
		{
			using ( OEIWaitCursor wait = new OEIWaitCursor() )
			{
				int selectedItemsCount = 0;
				foreach ( GTLTreeNode selectedNode in selectedList )
				{
					if ( selectedNode.Tag is INWN2Object )
					{
						++selectedItemsCount;
					}
				}

				// Sized by the first pass, which uses the same is-test as the fill loop below.
				object[] referencedSelection = new object[selectedItemsCount];
				int selectedItemsCount2 = 0;

				foreach ( GTLTreeNode selectedNode in selectedList )
				{
					if ( selectedNode.Tag is INWN2Object )
					{
						referencedSelection[selectedItemsCount2++] = selectedNode.Tag;
					}
				}

				if ( this.SelectionChanged != null )
				{
					BlueprintSelectionChangedEventArgs temp2 = new BlueprintSelectionChangedEventArgs( referencedSelection, bpSelection );
					SelectionChanged( this, temp2 );
				}
				
				// Stored even when there are no subscribers, so the next raise reports an accurate
				// previous selection.
				bpSelection = referencedSelection;
			}
		}

		/// <summary>
		/// Shared ItemSelected handler for all fifteen palettes, subscribed in the constructor. A
		/// sender that is not a palette view is ignored.
		/// </summary>
		void palettePanel_ItemSelected( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentView = sender as NWN2PaletteTreeView;
			if ( currentView == null )
				return;

			RaiseSelectionChanged( currentView.Tree.SelectedNodes );
		}

		/// <summary>
		/// Handles the palette toolbar buttons. The clicked button is checked and its panel shown;
		/// every other button is unchecked and its panel hidden. The newly active palette is then
		/// notified.
		/// </summary>
		void palettecontext_Popup2( object sender, EventArgs e )
		{
			ButtonItem itemBase = sender as ButtonItem;
			ButtonItem[] buttons = new ButtonItem[] { items, creatures, doors, stores, placeables, triggers, encounters, sounds, waypoints, statcams, trees, lights, placedeffects, environments, prefabs };
			// Checked must be set before the ActivePalette call below, because ActivePalette finds
			// the palette by its checked button.
			itemBase.Checked = true;

			foreach ( ButtonItem buttonitem in buttons )
			{
				if ( buttonitem != itemBase )
				{
					buttonitem.Checked = false;
					( buttonitem.Tag as Panel ).Hide();
				}
			}

			( itemBase.Tag as Panel ).Show();

			// ActivePalette now returns the view matching itemBase, so PaletteChange reaches the
			// palette that was just shown.
			this.ActivePalette.PaletteChange();
		}

		/// <summary>
		/// The Delete key asks for confirmation, showing the number of blueprints selected in the
		/// focused palette, before deleting them. Nothing happens when no blueprint is selected.
		/// </summary>
		void blueprint_viewer_KeyUp( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Delete )
			{
				NWN2BlueprintCollection bpCollection = GetFocusedListSelectedBlueprints();
				if ( bpCollection != null && bpCollection.Count > 0 )
				{
					string queryText = string.Format( RMManager.GetString( this.GetType(), "BlueprintViewDeleteQueryText" ), bpCollection.Count );
					// MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter does
					// not delete.
					if ( MessageBox.Show( queryText, RMManager.GetString( this.GetType(), "BlueprintViewDeleteQueryTitle" ), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
					{
						DeleteSelectedBlueprints();
					}
				}
			}
		}

		/// <summary>
		/// Gathers the selected blueprints from every palette, not just the visible one. Nodes
		/// without a blueprint tag are skipped.
		/// </summary>
		public NWN2BlueprintCollection GetAllSelectedBlueprints()
		{
			NWN2BlueprintCollection totalBpCollection = new NWN2BlueprintCollection();
			foreach ( NWN2PaletteTreeView blueprintPanel in alPalettes )
			{
				foreach ( GTLTreeNode selectedNode in blueprintPanel.Tree.SelectedNodes )
				{
					if ( selectedNode.Tag is INWN2Blueprint )
					{
						totalBpCollection.Add( selectedNode.Tag as INWN2Blueprint );
					}
				}
			}

			return totalBpCollection;
		}

		/// <summary>
		/// Returns the blueprints selected in the visible palette, or an empty collection when no
		/// palette is visible.
		/// </summary>
		public NWN2BlueprintCollection GetFocusedListSelectedBlueprints()
		{
			NWN2PaletteTreeView focusedList = GetFocusedList();
			NWN2BlueprintCollection bpCollection = new NWN2BlueprintCollection();
			if ( focusedList != null )
			{
				foreach ( GTLTreeNode selectedNode in focusedList.Tree.SelectedNodes )
				{
					INWN2Blueprint blueprint = selectedNode.Tag as INWN2Blueprint;
					if ( blueprint != null )
					{
						bpCollection.Add( blueprint );
					}
				}
			}

			return bpCollection;
		}

		/// <summary>
		/// Returns the first palette whose Visible property is true, checked in allViews order.
		/// Visible reports false while any parent panel is hidden, so this is the palette in the
		/// panel currently shown. Returns null when none is visible.
		/// </summary>
		public NWN2PaletteTreeView GetFocusedList()
		{
			NWN2PaletteTreeView[] allViews = new NWN2PaletteTreeView[] { itemList, creatureList, doorList, storeList, placeableList, triggerList, encounterList, soundsList, waypointList, staticcameraList, treeList, lightList, placedEffectList, envmapList, prefabList };

			foreach ( NWN2PaletteTreeView view in allViews )
			{
				// If more than one palette were visible, the earliest in this array's order would
				// win.
				if ( view.Visible )
				{
					return view;
				}
			}

			return null;
		}

		/// <summary>
		/// Gives the object type of the visible palette, or Creature when no palette is visible.
		/// </summary>
		public NWN2ObjectType GetFocusedListObjectType()
		{
			NWN2PaletteTreeView focusedList = GetFocusedList();
			if (focusedList != null)
				return (NWN2ObjectType)focusedList.Tag;
			else
				return NWN2ObjectType.Creature; //arbitrary default
		}

		/// <summary>
		/// Deletes the selected blueprints of the visible palette. Each is removed from its set
		/// with an undo action, and its file is deleted from its directory repository. Blueprints
		/// with no resource, from DataBIF, or in a repository other than a directory are skipped.
		/// </summary>
		public void DeleteSelectedBlueprints()
		{
			NWN2BlueprintCollection bpCollection = GetFocusedListSelectedBlueprints();

			foreach ( INWN2Blueprint blueprint in bpCollection )
			{
				// Don't delete the base game blueprints.
				if ( blueprint.Resource == null || blueprint.BlueprintLocation == NWN2BlueprintLocationType.DataBIF )
				{
					// Skipping here also makes the switch below never see DataBIF, which it would
					// otherwise throw on.
					continue;
				}

				// Can I modify it?
				DirectoryResourceRepository repository = blueprint.Resource.Repository as DirectoryResourceRepository;
				// Only DirectoryResourceRepository exposes the DirectoryName needed to build the
				// file path below.
				if ( repository == null )
				{
					continue;
				}

				// Remove the actual blueprint
				INWN2BlueprintSet setToModify = null;
				// The set is chosen by the blueprint's own location, not by the current filter.
				switch ( blueprint.BlueprintLocation )
				{
					case NWN2BlueprintLocationType.Global:
						setToModify = NWN2GlobalBlueprintManager.Instance;
						break;

					case NWN2BlueprintLocationType.Campaign:
						setToModify =  NWN2CampaignManager.Instance.ActiveCampaign;
						break;

					case NWN2BlueprintLocationType.Module:
						setToModify = this.Module;
						break;

					default:
						throw new Exception( "Unknown BlueprintLocation type!" );
				}

				// A campaign blueprint is skipped when no campaign is active, so ActiveCampaign
				// can be null here.
				if (setToModify != null)
				{
					NWN2BlueprintCollection bpColToModify = setToModify.GetBlueprintCollectionForType( ( (INWN2Template)blueprint ).ObjectType );
					// The undo action is built before the removal, while IndexOf still returns the
					// blueprint's position.
					ActionManager.Manager.AddAction( new ListChangeAction( bpColToModify, blueprint, bpColToModify.IndexOf( blueprint ), ListChangeType.Remove ));

					// The file path joins the repository's directory with the resource's FullName.
					string fullPath = Path.Combine( repository.DirectoryName, blueprint.Resource.FullName );

					// Delete the file
					try
					{
						// The resource leaves the repository only when its file existed and was
						// deleted. Any exception in this step is swallowed, so the blueprint is
						// still removed from its set below.
						if ( File.Exists( fullPath ) )
						{
							File.Delete( fullPath );

							repository.Resources.Remove( blueprint.Resource );
						}
					}
					catch ( Exception )
					{
					}

					// Removing from the set's collection raises Removed, and the handler then
					// takes the entry out of the palette.
					bpColToModify.Remove( blueprint );
				}
			}
		}

		/// <summary>
		/// Resorts every palette while layout is suspended, so the control is laid out once
		/// afterward.
		/// </summary>
		private void Resort()
		{
			this.SuspendLayout();

			foreach ( NWN2PaletteTreeView view in alPalettes )
			{
				view.Resort();
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// Applies the filter button that was clicked. All three done flags are cleared, filterType
		/// is set, ResetContents reloads everything under the new filter, and only the clicked
		/// button is left checked. An unknown sender throws.
		/// </summary>
		private void FilterChanged_Click( object sender, EventArgs e )
		{
			bGlobalDone = false;
			bModuleDone = false;
			bCampaignDone = false;

			// Change stuff
			if ( sender == this.typeall )
			{
				// ResetContents runs before the check marks change, so the palettes are rebuilt
				// under the new filter before the buttons show it.
				this.filterType = NWN2BlueprintFilterType.All;
				ResetContents();
				this.typeall.Checked = true;
				this.typeresources.Checked = false;
				this.typemodule.Checked = false;
				this.toolStripButtoncampaign.Checked = false;
			}
			else if ( sender == this.typeresources )
			{
				this.filterType = NWN2BlueprintFilterType.Global;
				ResetContents();
				this.typeall.Checked = false;
				this.typeresources.Checked = true;
				this.typemodule.Checked = false;
				this.toolStripButtoncampaign.Checked = false;
			}
			else if ( sender == this.typemodule )
			{
				this.filterType = NWN2BlueprintFilterType.Module;
				ResetContents();
				this.typeall.Checked = false;
				this.typeresources.Checked = false;
				this.typemodule.Checked = true;
				this.toolStripButtoncampaign.Checked = false;
			}
			else if ( sender == this.toolStripButtoncampaign )
			{
				this.filterType = NWN2BlueprintFilterType.Campaign;
				ResetContents();
				this.typeall.Checked = false;
				this.typeresources.Checked = false;
				this.typemodule.Checked = false;
				this.toolStripButtoncampaign.Checked = true;
			} 
			else
				throw new Exception( "Unknown filter type!" );
		}

		/// <summary>
		/// Returns the first palette whose Tag equals the given type, or null when none matches.
		/// </summary>
		private NWN2PaletteTreeView TryRetrieveView( NWN2ObjectType type )
		{
			foreach ( NWN2PaletteTreeView view in alPalettes )
			{
				if ( (NWN2ObjectType)view.Tag == type )
					return view;
			}

			return null;
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// The palette whose toolbar button is checked, or null in design mode or when no button is
		/// checked.
		/// </summary>
		[Browsable( false )]
		public NWN2PaletteTreeView ActivePalette
		{
			get
			{
				if ( CommonUtils.DesignMode )
					return null;

				ButtonItem[] buttons = new ButtonItem[] { items, creatures, doors, stores, placeables, triggers, encounters, sounds, waypoints, statcams, trees, lights, placedeffects, environments, prefabs };
				NWN2PaletteTreeView[] allViews = new NWN2PaletteTreeView[] { itemList, creatureList, doorList, storeList, placeableList, triggerList, encounterList, soundsList, waypointList, staticcameraList, treeList, lightList, placedEffectList, envmapList, prefabList };
				// buttons and allViews must stay index-aligned. Example: if buttons[1] (creatures)
				// is checked, allViews[1] (creatureList) is returned.
				for ( int i = 0; i < buttons.Length; ++i )
				{
					if ( buttons[i].Checked )
					{
						return allViews[i];
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Multi-selection across the palettes. The getter reads creatureList alone as the
		/// representative value; the setter writes every palette.
		/// </summary>
		[Browsable( false )]
		public bool MultiSelect
		{
			get
			{
				// False when creatureList has not been created yet.
				return creatureList != null && creatureList.MultiSelect;
			}
			// Applies the value to every palette that exists, so all of them stay in agreement
			// with the getter.
			set
			{
				NWN2PaletteTreeView[] allViews = new NWN2PaletteTreeView[] { itemList, creatureList, doorList, storeList, placeableList, triggerList, encounterList, soundsList, waypointList, staticcameraList, treeList, lightList, placedEffectList, envmapList, prefabList };
				for ( int i = 0; i < allViews.Length; ++i )
				{
					if ( allViews[i] != null )
					{
						allViews[i].MultiSelect = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets the blueprints selected in the visible palette; setting it hands the same array to
		/// every palette.
		/// </summary>
		public object[] Selection
		{
			get
			{
				// ToArray copies the collection, so callers get a fresh array each time.
				return GetFocusedListSelectedBlueprints().ToArray();
			}
			// Every palette receives the full array; handling of objects that are not its own type
			// is left to each palette's Selection setter.
			set
			{
				NWN2PaletteTreeView[] allViews = new NWN2PaletteTreeView[] { itemList, creatureList, doorList, storeList, placeableList, triggerList, encounterList, soundsList, waypointList, staticcameraList, treeList, lightList, placedEffectList, envmapList, prefabList };
				for ( int i = 0; i < allViews.Length; ++i )
				{
					if ( allViews[i] != null )
					{
						allViews[i].Selection = value;
					}
				}
			}
		}

		#endregion

		#region Menu handlers

		/// <summary>
		/// Expands the active palette starting from its first selected node, or its top node when
		/// nothing is selected. Each node reached by following NextNode is expanded as well.
		/// Example: selecting the third of five top-level nodes expands the third through the
		/// fifth.
		/// </summary>
		private void itemExpandAllMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentList = this.ActivePalette;

			if ( currentList == null )
				return;

			GTLTreeNode node;

			// With no selection the walk starts at TopNode, which covers the whole first level.
			if ( currentList.Tree.SelectedNodes.Count == 0 )
				node = currentList.Tree.TopNode;
			else
				node = currentList.Tree.SelectedNodes[0] as GTLTreeNode;

			// The loop ends when NextNode returns null.
			while ( node != null )
			{
				node.ExpandAll();
				node = node.NextNode;
			}
		}

		/// <summary>
		/// Mirror of itemExpandAllMenu that collapses instead: it starts at the first selected node
		/// or the top node and follows NextNode.
		/// </summary>
		private void itemCollapseAllMenu( object sender, EventArgs e )
		{
			NWN2PaletteTreeView currentList = this.ActivePalette;
			if ( currentList == null )
				return;

			GTLTreeNode node;
			if ( currentList.Tree.SelectedNodes.Count == 0 )
				node = currentList.Tree.TopNode;
			else
				node = currentList.Tree.SelectedNodes[0] as GTLTreeNode;

			while ( node != null )
			{
				node.CollapseAll();
				node = node.NextNode;
			}
		}

		/// <summary>
		/// The toolbar button reuses the context menu handler, which works on ActivePalette
		/// regardless of sender.
		/// </summary>
		private void expandAll_Click( object sender, EventArgs e )
		{
			itemExpandAllMenu( sender, e );
		}

		private void collapseAll_Click( object sender, EventArgs e )
		{
			itemCollapseAllMenu( sender, e );
		}

		/// <summary>
		/// Opens the search of the palette whose button is checked.
		/// </summary>
		private void findInPalette_Click( object sender, EventArgs e )
		{
			this.ActivePalette.ShowSearch();
		}

		private void blueprint_viewer_Click( object sender, EventArgs e )
		{
			// Lose focus from search
			this.Focus();
		}

		/// <summary>
		/// Opens the appearance wizard for the creature blueprint selected in the palette that
		/// opened the menu. It does nothing unless exactly one node is selected and that node holds
		/// a creature blueprint.
		/// </summary>
		private void appearanceToolstripItem_OnClick(object sender, EventArgs e)
		{
			NWN2PaletteTreeView currentView = blueprint_context.SourceControl as NWN2PaletteTreeView;
			// This mirrors the popup rule that enables the item only for a single creature, and
			// also guards against a direct call.
			if (currentView.Tree.SelectedNodes.Count != 1)
				return;

			GTLTreeNode firstSelectedNode = currentView.Tree.SelectedNodes[0] as GTLTreeNode;
			NWN2CreatureBlueprint creature = firstSelectedNode.Tag as NWN2CreatureBlueprint;
			if ( creature == null )
				return;

			// Shown modally with the main form as owner, so the toolset waits until the wizard
			// closes.
			NWN2Toolset.NWN2.Wizards.NWN2AppearanceWizard appWiz = new Wizards.NWN2AppearanceWizard(creature);
			appWiz.ShowDialog(NWN2ToolsetMainForm.App);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer-generated setup. It builds the context menu, whose delete and new-blueprint
		/// entries carry the copy and create submenus, the filter and palette toolbars, and the
		/// fifteen panel and palette pairs. It also wires each event to the handlers in this class.
		/// Every palette gets multi-select and the Delete-key handler; prefabList is the only one
		/// that receives no context menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NWN2BlueprintView ) );
			this.blueprint_context = new System.Windows.Forms.ContextMenu();
			this.expandAllMenuItem = new System.Windows.Forms.MenuItem();
			this.collapseAllMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem1 = new System.Windows.Forms.MenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.copyToModuleMenuItem = new System.Windows.Forms.MenuItem();
			this.allOverridesToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.directoryOverrideToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.newBlueprintMenuItem = new System.Windows.Forms.MenuItem();
			this.newModuleBlueprintMenuItem = new System.Windows.Forms.MenuItem();
			this.importAllFromAllOverridesToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.campaignToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.editIFOContentsToolStripMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem2 = new System.Windows.Forms.MenuItem();
			this.objectDialogToolbarItem = new System.Windows.Forms.MenuItem();
			this.appearanceToolstripItem = new System.Windows.Forms.MenuItem();
			this.itemContainer = new System.Windows.Forms.Panel();
			this.itemList = new NWN2PaletteTreeView();
			this.createureContainer = new System.Windows.Forms.Panel();
			this.creatureList = new NWN2PaletteTreeView();
			this.doorContainer = new System.Windows.Forms.Panel();
			this.doorList = new NWN2PaletteTreeView();
			this.storeContainer = new System.Windows.Forms.Panel();
			this.storeList = new NWN2PaletteTreeView();
			this.placeableContainer = new System.Windows.Forms.Panel();
			this.placeableList = new NWN2PaletteTreeView();
			this.triggerContainer = new System.Windows.Forms.Panel();
			this.triggerList = new NWN2PaletteTreeView();
			this.encounterContainer = new System.Windows.Forms.Panel();
			this.encounterList = new NWN2PaletteTreeView();
			this.soundsContainer = new System.Windows.Forms.Panel();
			this.soundsList = new NWN2PaletteTreeView();
			this.waypointContainer = new System.Windows.Forms.Panel();
			this.waypointList = new NWN2PaletteTreeView();
			this.staticcameraContainer = new System.Windows.Forms.Panel();
			this.staticcameraList = new NWN2PaletteTreeView();
			this.placedEffectContainer = new System.Windows.Forms.Panel();
			this.placedEffectList = new NWN2PaletteTreeView();
			this.environmentObjectContainer = new System.Windows.Forms.Panel();
			this.envmapList = new NWN2PaletteTreeView();
			this.filterToolBar = new TD.SandBar.ToolBar();
			this.typeall = new TD.SandBar.ButtonItem();
			this.typeresources = new TD.SandBar.ButtonItem();
			this.typemodule = new TD.SandBar.ButtonItem();
			this.toolStripButtoncampaign = new TD.SandBar.ButtonItem();
			this.expandAll = new TD.SandBar.ButtonItem();
			this.collapseAll = new TD.SandBar.ButtonItem();
			this.findInPalette = new TD.SandBar.ButtonItem();
			this.paletteToolBar = new TD.SandBar.ToolBar();
			this.imageList = new System.Windows.Forms.ImageList( this.components );
			this.items = new TD.SandBar.ButtonItem();
			this.creatures = new TD.SandBar.ButtonItem();
			this.doors = new TD.SandBar.ButtonItem();
			this.stores = new TD.SandBar.ButtonItem();
			this.placeables = new TD.SandBar.ButtonItem();
			this.triggers = new TD.SandBar.ButtonItem();
			this.encounters = new TD.SandBar.ButtonItem();
			this.sounds = new TD.SandBar.ButtonItem();
			this.waypoints = new TD.SandBar.ButtonItem();
			this.statcams = new TD.SandBar.ButtonItem();
			this.lights = new TD.SandBar.ButtonItem();
			this.trees = new TD.SandBar.ButtonItem();
			this.placedeffects = new TD.SandBar.ButtonItem();
			this.environments = new TD.SandBar.ButtonItem();
			this.prefabs = new TD.SandBar.ButtonItem();
			this.treeContainer = new System.Windows.Forms.Panel();
			this.treeList = new NWN2PaletteTreeView();
			this.lightContainer = new System.Windows.Forms.Panel();
			this.lightList = new NWN2PaletteTreeView();
			this.sandBarManager = new TD.SandBar.SandBarManager( this.components );
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.menuBarItem1 = new TD.SandBar.MenuBarItem();
			this.menuBarItem2 = new TD.SandBar.MenuBarItem();
			this.menuBarItem3 = new TD.SandBar.MenuBarItem();
			this.menuBarItem4 = new TD.SandBar.MenuBarItem();
			this.menuBarItem5 = new TD.SandBar.MenuBarItem();
			this.prefabContainer = new System.Windows.Forms.Panel();
			this.prefabList = new NWN2PaletteTreeView();
			this.itemContainer.SuspendLayout();
			this.createureContainer.SuspendLayout();
			this.doorContainer.SuspendLayout();
			this.storeContainer.SuspendLayout();
			this.placeableContainer.SuspendLayout();
			this.triggerContainer.SuspendLayout();
			this.encounterContainer.SuspendLayout();
			this.soundsContainer.SuspendLayout();
			this.waypointContainer.SuspendLayout();
			this.staticcameraContainer.SuspendLayout();
			this.placedEffectContainer.SuspendLayout();
			this.environmentObjectContainer.SuspendLayout();
			this.treeContainer.SuspendLayout();
			this.lightContainer.SuspendLayout();
			this.topSandBarDock.SuspendLayout();
			this.prefabContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// blueprint_context
			// 
			this.blueprint_context.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.expandAllMenuItem,
				this.collapseAllMenuItem,
				this.separatorMenuItem1,
				this.deleteToolStripMenuItem,
				this.newBlueprintMenuItem,
				this.editIFOContentsToolStripMenuItem,
				this.separatorMenuItem2,
				this.objectDialogToolbarItem,
				this.appearanceToolstripItem} );
			this.blueprint_context.Popup += new System.EventHandler( this.palettecontext_Popup );
			// 
			// expandAllMenuItem
			// 
			this.expandAllMenuItem.Index = 0;
			resources.ApplyResources( this.expandAllMenuItem, "expandAllMenuItem" );
			this.expandAllMenuItem.Click += new System.EventHandler( this.itemExpandAllMenu );
			// 
			// collapseAllMenuItem
			// 
			this.collapseAllMenuItem.Index = 1;
			resources.ApplyResources( this.collapseAllMenuItem, "collapseAllMenuItem" );
			this.collapseAllMenuItem.Click += new System.EventHandler( this.itemCollapseAllMenu );
			// 
			// separatorMenuItem1
			// 
			this.separatorMenuItem1.Index = 2;
			resources.ApplyResources( this.separatorMenuItem1, "separatorMenuItem1" );
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Index = 3;
			this.deleteToolStripMenuItem.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.copyToModuleMenuItem,
				this.allOverridesToolStripMenuItem,
				this.directoryOverrideToolStripMenuItem} );
			resources.ApplyResources( this.deleteToolStripMenuItem, "deleteToolStripMenuItem" );
			this.deleteToolStripMenuItem.Popup += new System.EventHandler( this.blueprint_context_ExportMenuToggleMenu );
			// 
			// copyToModuleMenuItem
			// 
			this.copyToModuleMenuItem.Index = 0;
			resources.ApplyResources( this.copyToModuleMenuItem, "copyToModuleMenuItem" );
			this.copyToModuleMenuItem.Click += new System.EventHandler( this.blueprintOverrideDirectoryMenu );
			// 
			// allOverridesToolStripMenuItem
			// 
			this.allOverridesToolStripMenuItem.Index = 1;
			resources.ApplyResources( this.allOverridesToolStripMenuItem, "allOverridesToolStripMenuItem" );
			this.allOverridesToolStripMenuItem.Click += new System.EventHandler( this.blueprintUserOverrideDirectoryMenu );
			// 
			// directoryOverrideToolStripMenuItem
			// 
			this.directoryOverrideToolStripMenuItem.Index = 2;
			resources.ApplyResources( this.directoryOverrideToolStripMenuItem, "directoryOverrideToolStripMenuItem" );
			this.directoryOverrideToolStripMenuItem.Click += new System.EventHandler( this.blueprintCampaignMenu );
			// 
			// newBlueprintMenuItem
			// 
			this.newBlueprintMenuItem.Index = 4;
			this.newBlueprintMenuItem.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
				this.newModuleBlueprintMenuItem,
				this.importAllFromAllOverridesToolStripMenuItem,
				this.campaignToolStripMenuItem} );
			resources.ApplyResources( this.newBlueprintMenuItem, "newBlueprintMenuItem" );
			this.newBlueprintMenuItem.Popup += new System.EventHandler( this.exportToCampaignToolStripMenuItem_Popup );
			// 
			// newModuleBlueprintMenuItem
			// 
			this.newModuleBlueprintMenuItem.Index = 0;
			resources.ApplyResources( this.newModuleBlueprintMenuItem, "newModuleBlueprintMenuItem" );
			this.newModuleBlueprintMenuItem.Click += new System.EventHandler( this.addNewBlueprintToolMenu );
			// 
			// importAllFromAllOverridesToolStripMenuItem
			// 
			this.importAllFromAllOverridesToolStripMenuItem.Index = 1;
			resources.ApplyResources( this.importAllFromAllOverridesToolStripMenuItem, "importAllFromAllOverridesToolStripMenuItem" );
			this.importAllFromAllOverridesToolStripMenuItem.Click += new System.EventHandler( this.blueprintMenuNewGlobalItem_Click );
			// 
			// campaignToolStripMenuItem
			// 
			this.campaignToolStripMenuItem.Index = 2;
			resources.ApplyResources( this.campaignToolStripMenuItem, "campaignToolStripMenuItem" );
			this.campaignToolStripMenuItem.Click += new System.EventHandler( this.blueprintMenuNewCampaignItem_Click );
			// 
			// editIFOContentsToolStripMenuItem
			// 
			this.editIFOContentsToolStripMenuItem.Index = 5;
			resources.ApplyResources( this.editIFOContentsToolStripMenuItem, "editIFOContentsToolStripMenuItem" );
			this.editIFOContentsToolStripMenuItem.Click += new System.EventHandler( this.blueprintMenuExportItem_Click );
			// 
			// separatorMenuItem2
			// 
			this.separatorMenuItem2.Index = 6;
			resources.ApplyResources( this.separatorMenuItem2, "separatorMenuItem2" );
			// 
			// objectDialogToolbarItem
			// 
			this.objectDialogToolbarItem.Index = 7;
			resources.ApplyResources( this.objectDialogToolbarItem, "objectDialogToolbarItem" );
			this.objectDialogToolbarItem.Click += new System.EventHandler( this.objectDialogToolbarItem_Click );
			// 
			// appearanceToolstripItem
			// 
			this.appearanceToolstripItem.Index = 8;
			resources.ApplyResources( this.appearanceToolstripItem, "appearanceToolstripItem" );
			this.appearanceToolstripItem.Click += new System.EventHandler( this.appearanceToolstripItem_OnClick );
			// 
			// itemContainer
			// 
			this.itemContainer.Controls.Add( this.itemList );
			resources.ApplyResources( this.itemContainer, "itemContainer" );
			this.itemContainer.Name = "itemContainer";
			// 
			// itemList
			// 
			this.itemList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.itemList, "itemList" );
			this.itemList.MultiSelect = true;
			this.itemList.Name = "itemList";
			this.itemList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// createureContainer
			// 
			this.createureContainer.Controls.Add( this.creatureList );
			resources.ApplyResources( this.createureContainer, "createureContainer" );
			this.createureContainer.Name = "createureContainer";
			// 
			// creatureList
			// 
			this.creatureList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.creatureList, "creatureList" );
			this.creatureList.MultiSelect = true;
			this.creatureList.Name = "creatureList";
			this.creatureList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// doorContainer
			// 
			this.doorContainer.Controls.Add( this.doorList );
			resources.ApplyResources( this.doorContainer, "doorContainer" );
			this.doorContainer.Name = "doorContainer";
			// 
			// doorList
			// 
			this.doorList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.doorList, "doorList" );
			this.doorList.MultiSelect = true;
			this.doorList.Name = "doorList";
			this.doorList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// storeContainer
			// 
			this.storeContainer.Controls.Add( this.storeList );
			resources.ApplyResources( this.storeContainer, "storeContainer" );
			this.storeContainer.Name = "storeContainer";
			// 
			// storeList
			// 
			this.storeList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.storeList, "storeList" );
			this.storeList.MultiSelect = true;
			this.storeList.Name = "storeList";
			this.storeList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// placeableContainer
			// 
			this.placeableContainer.Controls.Add( this.placeableList );
			resources.ApplyResources( this.placeableContainer, "placeableContainer" );
			this.placeableContainer.Name = "placeableContainer";
			// 
			// placeableList
			// 
			this.placeableList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.placeableList, "placeableList" );
			this.placeableList.MultiSelect = true;
			this.placeableList.Name = "placeableList";
			this.placeableList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// triggerContainer
			// 
			this.triggerContainer.Controls.Add( this.triggerList );
			resources.ApplyResources( this.triggerContainer, "triggerContainer" );
			this.triggerContainer.Name = "triggerContainer";
			// 
			// triggerList
			// 
			this.triggerList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.triggerList, "triggerList" );
			this.triggerList.MultiSelect = true;
			this.triggerList.Name = "triggerList";
			this.triggerList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// encounterContainer
			// 
			this.encounterContainer.Controls.Add( this.encounterList );
			resources.ApplyResources( this.encounterContainer, "encounterContainer" );
			this.encounterContainer.Name = "encounterContainer";
			// 
			// encounterList
			// 
			this.encounterList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.encounterList, "encounterList" );
			this.encounterList.MultiSelect = true;
			this.encounterList.Name = "encounterList";
			this.encounterList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// soundsContainer
			// 
			this.soundsContainer.Controls.Add( this.soundsList );
			resources.ApplyResources( this.soundsContainer, "soundsContainer" );
			this.soundsContainer.Name = "soundsContainer";
			// 
			// soundsList
			// 
			this.soundsList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.soundsList, "soundsList" );
			this.soundsList.MultiSelect = true;
			this.soundsList.Name = "soundsList";
			this.soundsList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// waypointContainer
			// 
			this.waypointContainer.Controls.Add( this.waypointList );
			resources.ApplyResources( this.waypointContainer, "waypointContainer" );
			this.waypointContainer.Name = "waypointContainer";
			// 
			// waypointList
			// 
			this.waypointList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.waypointList, "waypointList" );
			this.waypointList.MultiSelect = true;
			this.waypointList.Name = "waypointList";
			this.waypointList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// staticcameraContainer
			// 
			this.staticcameraContainer.Controls.Add( this.staticcameraList );
			resources.ApplyResources( this.staticcameraContainer, "staticcameraContainer" );
			this.staticcameraContainer.Name = "staticcameraContainer";
			// 
			// staticcameraList
			// 
			this.staticcameraList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.staticcameraList, "staticcameraList" );
			this.staticcameraList.MultiSelect = true;
			this.staticcameraList.Name = "staticcameraList";
			this.staticcameraList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// placedEffectContainer
			// 
			this.placedEffectContainer.Controls.Add( this.placedEffectList );
			resources.ApplyResources( this.placedEffectContainer, "placedEffectContainer" );
			this.placedEffectContainer.Name = "placedEffectContainer";
			// 
			// placedEffectList
			// 
			this.placedEffectList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.placedEffectList, "placedEffectList" );
			this.placedEffectList.MultiSelect = true;
			this.placedEffectList.Name = "placedEffectList";
			this.placedEffectList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// environmentObjectContainer
			// 
			this.environmentObjectContainer.Controls.Add( this.envmapList );
			resources.ApplyResources( this.environmentObjectContainer, "environmentObjectContainer" );
			this.environmentObjectContainer.Name = "environmentObjectContainer";
			// 
			// envmapList
			// 
			this.envmapList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.envmapList, "envmapList" );
			this.envmapList.MultiSelect = true;
			this.envmapList.Name = "envmapList";
			this.envmapList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// filterToolBar
			// 
			this.filterToolBar.DockLine = 1;
			this.filterToolBar.Guid = new System.Guid( "00000000-0000-0000-0000-000000000001" );
			this.filterToolBar.Items.AddRange( new TD.SandBar.ToolbarItemBase[] {
				this.typeall,
				this.typeresources,
				this.typemodule,
				this.toolStripButtoncampaign,
				this.expandAll,
				this.collapseAll,
				this.findInPalette} );
			resources.ApplyResources( this.filterToolBar, "filterToolBar" );
			this.filterToolBar.Movable = false;
			this.filterToolBar.Name = "filterToolBar";
			this.filterToolBar.Overflow = TD.SandBar.ToolBarOverflow.Wrap;
			this.filterToolBar.Resizable = false;
			this.filterToolBar.Tearable = false;
			// 
			// typeall
			// 
			this.typeall.BeginGroup = true;
			this.typeall.Checked = true;
			resources.ApplyResources( this.typeall, "typeall" );
			this.typeall.Activate += new System.EventHandler( this.FilterChanged_Click );
			// 
			// typeresources
			// 
			resources.ApplyResources( this.typeresources, "typeresources" );
			this.typeresources.Activate += new System.EventHandler( this.FilterChanged_Click );
			// 
			// typemodule
			// 
			resources.ApplyResources( this.typemodule, "typemodule" );
			this.typemodule.Activate += new System.EventHandler( this.FilterChanged_Click );
			// 
			// toolStripButtoncampaign
			// 
			resources.ApplyResources( this.toolStripButtoncampaign, "toolStripButtoncampaign" );
			this.toolStripButtoncampaign.Activate += new System.EventHandler( this.FilterChanged_Click );
			// 
			// expandAll
			// 
			this.expandAll.BeginGroup = true;
			resources.ApplyResources( this.expandAll, "expandAll" );
			this.expandAll.Activate += new System.EventHandler( this.expandAll_Click );
			// 
			// collapseAll
			// 
			resources.ApplyResources( this.collapseAll, "collapseAll" );
			this.collapseAll.Activate += new System.EventHandler( this.collapseAll_Click );
			// 
			// findInPalette
			// 
			this.findInPalette.BeginGroup = true;
			resources.ApplyResources( this.findInPalette, "findInPalette" );
			this.findInPalette.Activate += new System.EventHandler( this.findInPalette_Click );
			// 
			// paletteToolBar
			// 
			this.paletteToolBar.Guid = new System.Guid( "00000000-0000-0000-0000-000000000002" );
			this.paletteToolBar.ImageList = this.imageList;
			this.paletteToolBar.Items.AddRange( new TD.SandBar.ToolbarItemBase[] {
				this.items,
				this.creatures,
				this.doors,
				this.stores,
				this.placeables,
				this.triggers,
				this.encounters,
				this.sounds,
				this.waypoints,
				this.statcams,
				this.lights,
				this.trees,
				this.placedeffects,
				this.environments,
				this.prefabs} );
			resources.ApplyResources( this.paletteToolBar, "paletteToolBar" );
			this.paletteToolBar.Movable = false;
			this.paletteToolBar.Name = "paletteToolBar";
			this.paletteToolBar.Overflow = TD.SandBar.ToolBarOverflow.Wrap;
			this.paletteToolBar.Resizable = false;
			this.paletteToolBar.Tearable = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList.ImageStream" ) ) );
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// items
			// 
			this.items.ImageIndex = 5;
			resources.ApplyResources( this.items, "items" );
			this.items.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// creatures
			// 
			this.creatures.ImageIndex = 0;
			resources.ApplyResources( this.creatures, "creatures" );
			this.creatures.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// doors
			// 
			this.doors.ImageIndex = 1;
			resources.ApplyResources( this.doors, "doors" );
			this.doors.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// stores
			// 
			this.stores.ImageIndex = 4;
			resources.ApplyResources( this.stores, "stores" );
			this.stores.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// placeables
			// 
			this.placeables.ImageIndex = 6;
			resources.ApplyResources( this.placeables, "placeables" );
			this.placeables.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// triggers
			// 
			this.triggers.ImageIndex = 11;
			resources.ApplyResources( this.triggers, "triggers" );
			this.triggers.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// encounters
			// 
			this.encounters.ImageIndex = 2;
			resources.ApplyResources( this.encounters, "encounters" );
			this.encounters.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// sounds
			// 
			this.sounds.ImageIndex = 7;
			resources.ApplyResources( this.sounds, "sounds" );
			this.sounds.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// waypoints
			// 
			this.waypoints.ImageIndex = 10;
			resources.ApplyResources( this.waypoints, "waypoints" );
			this.waypoints.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// statcams
			// 
			this.statcams.ImageIndex = 12;
			resources.ApplyResources( this.statcams, "statcams" );
			this.statcams.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// lights
			// 
			this.lights.ImageIndex = 13;
			resources.ApplyResources( this.lights, "lights" );
			this.lights.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// trees
			// 
			this.trees.ImageIndex = 14;
			resources.ApplyResources( this.trees, "trees" );
			this.trees.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// placedeffects
			// 
			this.placedeffects.ImageIndex = 15;
			resources.ApplyResources( this.placedeffects, "placedeffects" );
			this.placedeffects.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// environments
			// 
			this.environments.ImageIndex = 16;
			resources.ApplyResources( this.environments, "environments" );
			this.environments.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// prefabs
			// 
			resources.ApplyResources( this.prefabs, "prefabs" );
			this.prefabs.Activate += new System.EventHandler( this.palettecontext_Popup2 );
			// 
			// treeContainer
			// 
			this.treeContainer.Controls.Add( this.treeList );
			resources.ApplyResources( this.treeContainer, "treeContainer" );
			this.treeContainer.Name = "treeContainer";
			// 
			// treeList
			// 
			this.treeList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.treeList, "treeList" );
			this.treeList.MultiSelect = true;
			this.treeList.Name = "treeList";
			this.treeList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// lightContainer
			// 
			this.lightContainer.Controls.Add( this.lightList );
			resources.ApplyResources( this.lightContainer, "lightContainer" );
			this.lightContainer.Name = "lightContainer";
			// 
			// lightList
			// 
			this.lightList.ContextMenu = this.blueprint_context;
			resources.ApplyResources( this.lightList, "lightList" );
			this.lightList.MultiSelect = true;
			this.lightList.Name = "lightList";
			this.lightList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// sandBarManager
			// 
			this.sandBarManager.OwnerForm = null;
			// 
			// leftSandBarDock
			// 
			resources.ApplyResources( this.leftSandBarDock, "leftSandBarDock" );
			this.leftSandBarDock.Guid = new System.Guid( "00000000-0000-0000-0000-000000000003" );
			this.leftSandBarDock.Manager = this.sandBarManager;
			this.leftSandBarDock.Name = "leftSandBarDock";
			// 
			// rightSandBarDock
			// 
			resources.ApplyResources( this.rightSandBarDock, "rightSandBarDock" );
			this.rightSandBarDock.Guid = new System.Guid( "00000000-0000-0000-0000-000000000004" );
			this.rightSandBarDock.Manager = this.sandBarManager;
			this.rightSandBarDock.Name = "rightSandBarDock";
			// 
			// bottomSandBarDock
			// 
			resources.ApplyResources( this.bottomSandBarDock, "bottomSandBarDock" );
			this.bottomSandBarDock.Guid = new System.Guid( "00000000-0000-0000-0000-000000000005" );
			this.bottomSandBarDock.Manager = this.sandBarManager;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add( this.filterToolBar );
			this.topSandBarDock.Controls.Add( this.paletteToolBar );
			resources.ApplyResources( this.topSandBarDock, "topSandBarDock" );
			this.topSandBarDock.Guid = new System.Guid( "00000000-0000-0000-0000-000000000006" );
			this.topSandBarDock.Manager = this.sandBarManager;
			this.topSandBarDock.Name = "topSandBarDock";
			this.topSandBarDock.Click += new System.EventHandler( this.blueprint_viewer_Click );
			// 
			// menuBarItem1
			// 
			resources.ApplyResources( this.menuBarItem1, "menuBarItem1" );
			// 
			// menuBarItem2
			// 
			resources.ApplyResources( this.menuBarItem2, "menuBarItem2" );
			// 
			// menuBarItem3
			// 
			resources.ApplyResources( this.menuBarItem3, "menuBarItem3" );
			// 
			// menuBarItem4
			// 
			this.menuBarItem4.MdiWindowList = true;
			resources.ApplyResources( this.menuBarItem4, "menuBarItem4" );
			// 
			// menuBarItem5
			// 
			resources.ApplyResources( this.menuBarItem5, "menuBarItem5" );
			// 
			// prefabContainer
			// 
			this.prefabContainer.Controls.Add( this.prefabList );
			resources.ApplyResources( this.prefabContainer, "prefabContainer" );
			this.prefabContainer.Name = "prefabContainer";
			// 
			// prefabList
			// 
			resources.ApplyResources( this.prefabList, "prefabList" );
			this.prefabList.MultiSelect = true;
			this.prefabList.Name = "prefabList";
			this.prefabList.TreeKeyUp += new System.Windows.Forms.KeyEventHandler( this.blueprint_viewer_KeyUp );
			// 
			// NWN2BlueprintView
			// 
			this.Controls.Add( this.staticcameraContainer );
			this.Controls.Add( this.waypointContainer );
			this.Controls.Add( this.soundsContainer );
			this.Controls.Add( this.encounterContainer );
			this.Controls.Add( this.triggerContainer );
			this.Controls.Add( this.placeableContainer );
			this.Controls.Add( this.storeContainer );
			this.Controls.Add( this.doorContainer );
			this.Controls.Add( this.createureContainer );
			this.Controls.Add( this.itemContainer );
			this.Controls.Add( this.treeContainer );
			this.Controls.Add( this.lightContainer );
			this.Controls.Add( this.placedEffectContainer );
			this.Controls.Add( this.environmentObjectContainer );
			this.Controls.Add( this.prefabContainer );
			this.Controls.Add( this.leftSandBarDock );
			this.Controls.Add( this.rightSandBarDock );
			this.Controls.Add( this.bottomSandBarDock );
			this.Controls.Add( this.topSandBarDock );
			this.Name = "NWN2BlueprintView";
			resources.ApplyResources( this, "$this" );
			this.Load += new System.EventHandler( this.NWN2BlueprintView_Load );
			this.Click += new System.EventHandler( this.blueprint_viewer_Click );
			this.itemContainer.ResumeLayout( false );
			this.createureContainer.ResumeLayout( false );
			this.doorContainer.ResumeLayout( false );
			this.storeContainer.ResumeLayout( false );
			this.placeableContainer.ResumeLayout( false );
			this.triggerContainer.ResumeLayout( false );
			this.encounterContainer.ResumeLayout( false );
			this.soundsContainer.ResumeLayout( false );
			this.waypointContainer.ResumeLayout( false );
			this.staticcameraContainer.ResumeLayout( false );
			this.placedEffectContainer.ResumeLayout( false );
			this.environmentObjectContainer.ResumeLayout( false );
			this.treeContainer.ResumeLayout( false );
			this.lightContainer.ResumeLayout( false );
			this.topSandBarDock.ResumeLayout( false );
			this.prefabContainer.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion
	}
}

/*
 * Lets the property grid edit a game area's size through a modal NWN2AreaSizeEditor dialog. After
 * the user confirms, EditValue asks the display engine to resize the area and waits for it to
 * finish, then clears undo history. It resizes the area data, and also the tiles when the area has
 * no terrain. The module entry position and every placed instance are shifted by the growth on the
 * west and south edges, and instances are clamped back inside the new bounds. The method returns
 * area.Size, which holds the new size when confirmed and the old one otherwise.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;
using OEIShared.Actions;
using OEIShared.NetDisplay;
using OEIShared.UI;


namespace NWN2Toolset.NWN2.UI
{
	public class NWN2AreaSizeUITypeEditor : UITypeEditor
	{
		#region Fields (1) 

		/// <summary>
		/// Set on each EditValue call from the provider, and used only within that call.
		/// </summary>
		private IWindowsFormsEditorService service;

		#endregion Fields 

		#region Constructors (1) 

		public NWN2AreaSizeUITypeEditor()
		{
		}

		#endregion Constructors 

		#region Methods (2)

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			// Modal makes the property grid offer a button that opens a dialog, not an inline
			// drop-down.
			return UITypeEditorEditStyle.Modal;
		}	

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Each early return hands back the incoming value unchanged, so the grid keeps the old
			// size.
			if ((context == null) || (provider == null) || (context.Instance == null)) 
			{
				return value;
			}

			service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
 
			if (service == null)
			{
				return value;
			}

			// Only a System.Drawing.Size value is edited; any other type comes back unchanged.
			if (value.GetType() != typeof(System.Drawing.Size))
			{
				return value;
			}
 
			NWN2GameArea area = context.Instance as NWN2GameArea;

			if (area==null)
			{
				return value;
			}

			NWN2AreaSizeEditor editor = new NWN2AreaSizeEditor();
			editor.AreaSize = area.Size;
			editor.HasTerrain = area.HasTerrain;

			// ShowDialog blocks until the editor closes, and its DialogResult then decides whether
			// anything changes.
			service.ShowDialog(editor);

			using (new OEIWaitCursor())
			{
				if (editor.DialogResult==DialogResult.OK)
				{
					float dx;
					float dy;
					float maxx;
					float maxy;
					// Offsets and bounds use 10 per unit for terrain areas, with 160 added to the
					// bounds, and 9 per unit for tile areas. For example, West 2 and width 4 give
					// dx 20 and maxx 200 with terrain, or dx 18 and maxx 36 without.
					if (area.HasTerrain)
					{
						dx = editor.West * 10.0f; 
						dy = editor.South * 10.0f;
						maxx = editor.NewSize.Width * 10.0f + 160.0f;
						maxy = editor.NewSize.Height * 10.0f + 160.0f;
					}
					else
					{
						dx = editor.West * 9.0f;
						dy = editor.South * 9.0f;
						maxx = editor.NewSize.Width * 9.0f;
						maxy = editor.NewSize.Height * 9.0f;
					}

					byte[] data = null;
					// The resize returns a change id, and waiting for LOCAL_AREA_RESIZE_EVENT with
					// that id inside the synchronized block makes the display side finish before
					// area data is changed. The returned data is not used.
					NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
					int changeID = NWN2NetDisplayManager.Instance.AreaResize(area.Name, NWN2NetDisplayManager.Instance.Scenes.GetSceneByTag(area), false, area.HasTerrain==false, false, editor.NewSize.Width, editor.NewSize.Height, editor.North, editor.East, editor.South, editor.West);
					NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.LOCAL_AREA_RESIZE_EVENT, out data, changeID);
					NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

					// Clear Actions, since we can't undo vertex editing
					ActionManager.Manager.Clear();

					// Do the resizing
					area.Size = editor.NewSize;
					// Only tile-based areas keep a tile grid, so only they resize it with the same
					// edge amounts.
					if (area.HasTerrain == false)
					{
						area.Tiles.Resize(editor.NewSize.Width, editor.NewSize.Height,editor.North,editor.East,editor.South,editor.West);
					}
					
					// Set the new position of the start location
					NWN2GameModule module = area.Module as NWN2GameModule;

					// Only the module's entry area moves the entry position by the same offset. If
					// a viewer is open, its start-location object is also moved so the display
					// matches.
					if (module.ModuleInfo.EntryArea != null && module.ModuleInfo.EntryArea.Equals(area.AreaResource))
					{
						NWN2Toolset.NWN2.Views.NWN2AreaViewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource(area) as NWN2Toolset.NWN2.Views.NWN2AreaViewer;
						module.ModuleInfo.EntryPosition = module.ModuleInfo.EntryPosition + new Vector3(dx, dy, 0);

						if (viewer != null)
						{
							viewer.StartLocation.Position = module.ModuleInfo.EntryPosition;
	
							NetDisplayObjectCollection objects = new NetDisplayObjectCollection();
							objects.Add(viewer.StartLocation);
							NWN2NetDisplayManager.Instance.MoveObjects(objects, ChangeType.Ignore, false, viewer.StartLocation.Position);
						}
					}

					// Check all the instances
					NWN2InstanceCollection[] instColls = new NWN2InstanceCollection[] 
					{ 
						area.Items, 
						area.Creatures,
						area.Doors, 
						area.Stores,
						area.Placeables, 
						area.Treasures, 
						area.Triggers, 
						area.Encounters, 
						area.Sounds, 
						area.Waypoints,
						area.StaticCameras,
						area.EnvironmentObjects,
						area.Trees,
						area.Lights,
						area.PlacedEffects
					};

					// Covers the fifteen instance collections listed above.
					foreach (NWN2InstanceCollection coll in instColls)
					{
						foreach (INWN2SituatedInstance inst in coll)
						{
							// The lock is saved and cleared so the position can be changed, then
							// restored after clamping.
							bool change = inst.PositionLock;
							inst.PositionLock = false;
							inst.PositionNoSnap = inst.PositionNoSnap + new Vector3(dx, dy, 0);

							// Each axis is clamped separately: below 0 goes to 2.5, above the
							// bound goes to bound minus 2.5. For example, with maxx 200, an
							// instance at x 195 shifted by 20 lands at 215 and is set to 197.5.
							if (inst.Position.X < 0)
								inst.PositionNoSnap = new Vector3(2.5f, inst.Position.Y, inst.Position.Z);
							else if (inst.Position.X > maxx)
								inst.PositionNoSnap = new Vector3(maxx-2.5f, inst.Position.Y, inst.Position.Z);

							if (inst.Position.Y < 0)
								inst.PositionNoSnap = new Vector3(inst.Position.X, 2.5f, inst.Position.Z);
							else if (inst.Position.Y > maxy)
								inst.PositionNoSnap = new Vector3(inst.Position.X, maxy-2.5f, inst.Position.Z);

							inst.PositionLock = change;
						}
					}

					// Resets the terrain editor's selected tile, since it may no longer exist, and
					// raises the area's size-change event so listeners refresh.
					NWN2ToolsetMainForm.App.TerrainEditor.ResetSelectedTile();
					area.TriggerSizeChangeEvent();
				}
			}
			return area.Size;
		}
		#endregion Methods 
	}
}

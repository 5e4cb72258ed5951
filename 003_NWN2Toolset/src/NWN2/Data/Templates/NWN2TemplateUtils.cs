/*
 * Static helpers for hook points. They find which hookable instance in an area is attached to a
 * given hook point of a container, create default doors and placeables named by a 2DA appearance
 * row, and place a hooked instance in world space from the container's position, orientation and
 * scale. Two reflection-based helpers scan an object's public properties: one tells whether any
 * script resource is set, and one gathers resource dependencies by following exportables into
 * their own dependencies. Another helper checks an item property row against the iprp_itemsets 2DA
 * for a base item type. Each Attach method records the link and then calls the matching Reset
 * method, which does the positioning.
 */
using System;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public abstract class NWN2TemplateUtils
	{
		/// <summary>
		/// Walks every instance collection of the container's area and returns the first hookable
		/// instance whose HookedTo is this same container object (reference comparison) and whose
		/// HookedToPoint equals cHookPoint. Returns null when the area is null or nothing matches.
		/// cContainer must also be an INWN2Instance, because its Area is read directly from the
		/// cast.
		/// </summary>
		public static INWN2HookableInstance GetHookPointOccupant( INWN2HookPointContainer cContainer, OEIShared.Utils.OEIHookPoint cHookPoint )
		{
			INWN2Instance cInstance = cContainer as INWN2Instance;

			NWN2GameArea cArea = cInstance.Area;

			if ( cArea == null )
				return null;

			foreach ( NWN2InstanceCollection cInstances in cArea.AllInstances )
			{
				foreach ( INWN2Instance cOtherInstance in cInstances )
				{
					INWN2HookableInstance cHookableInstance = cOtherInstance as INWN2HookableInstance;

					if ( cHookableInstance != null )
						if ( cHookableInstance.HookedTo == cContainer )
						{
							if ( cHookableInstance.HookedToPoint.Equals( cHookPoint ) )
							{
								return cHookableInstance;
							}
						}
				}
			}
			return null;
		}

		/// <summary>
		/// Runs the same search as GetHookPointOccupant but returns a bool.
		/// </summary>
		public static bool IsHookPointOccupied( INWN2HookPointContainer cContainer, OEIShared.Utils.OEIHookPoint cHookPoint )
		{
			INWN2Instance cInstance = cContainer as INWN2Instance;

			NWN2GameArea cArea = cInstance.Area;

			if ( cArea == null )
				return false;

			bool bOccupied = false;

			foreach ( NWN2InstanceCollection cInstances in cArea.AllInstances )
			{
				foreach ( INWN2Instance cOtherInstance in cInstances )
				{
					INWN2HookableInstance cHookableInstance = cOtherInstance as INWN2HookableInstance;

					if ( cHookableInstance != null )
						if ( cHookableInstance.HookedTo == cContainer )
						{
							if ( cHookableInstance.HookedToPoint.Equals( cHookPoint ) )
							{
								bOccupied = true;
								// This break leaves only the inner loop, so the outer loop still
								// visits the remaining collections after a match; the result stays
								// true because bOccupied is never cleared.
								break;
							}
						}
				}
			}

			return bOccupied;
		}

		/// <summary>
		/// Calls CreateDefaultHookedItem for each hook point in HookPoints order; hook points with
		/// no default item are skipped inside that call.
		/// </summary>
		public static void CreateDefaultHookedItems( INWN2HookPointContainer cContainer, OEIShared.IO.TwoDA.TwoDAFile cFile, int iAppearance )
		{
			foreach ( OEIShared.Utils.OEIHookPoint cHookPoint in cContainer.HookPoints )
			{
				CreateDefaultHookedItem( cContainer, cFile, iAppearance, cHookPoint );
			}
		}
		
		/// <summary>
		/// Reads the model name for iAppearance from the VisibleDoorModel or PlaceableModel column,
		/// has the hook point turn it into a blueprint resref, and, if a global blueprint with that
		/// resref exists, creates an instance, adds it to the container's area and attaches it.
		/// Nothing is created if the column is missing, the resref is empty or no blueprint is
		/// found, and hook types other than Door and Placeable are ignored.
		/// </summary>
		public static void CreateDefaultHookedItem( INWN2HookPointContainer cContainer, OEIShared.IO.TwoDA.TwoDAFile cFile, int iAppearance, OEIShared.Utils.OEIHookPoint cHookPoint )
		{
			NWN2GameArea cArea;

			// The container can be an instance or an area tile, and any other kind throws. The
			// area found here is the one that receives the new instance.
			if ( cContainer is INWN2Instance )
				cArea = (cContainer as INWN2Instance).Area;
			else if ( cContainer is NWN2GameAreaTileData )
				cArea = (cContainer as NWN2GameAreaTileData).Area;
			else
				throw new Exception( "" );
			
			OEIShared.IO.TwoDA.TwoDAColumn cDoorAppearance = cFile.Columns[@"VisibleDoorModel"];
			OEIShared.IO.TwoDA.TwoDAColumn cPlaceableAppearance = cFile.Columns[@"PlaceableModel"];
			
			switch ( cHookPoint.HookType )
			{
				case OEIShared.IO.MDB.HookPointType.Door:
					if ( cDoorAppearance == null )
						return;
					string sDoorResRef = cHookPoint.GetDefaultHookableThingNameForHookPoint( cDoorAppearance[iAppearance] );
					if ( sDoorResRef != string.Empty )
					{
						NWN2DoorBlueprint cDoorBlueprint = NWN2GlobalBlueprintManager.FindBlueprint( NWN2ObjectType.Door, new OEIShared.Utils.OEIResRef( sDoorResRef ) ) as NWN2DoorBlueprint;
						if ( cDoorBlueprint != null )
						{
							NWN2DoorInstance cDoor = NWN2Toolset.NWN2.Data.Instances.NWN2DoorInstance.CreateFromBlueprint( cDoorBlueprint );
							// The new door joins the area's Doors collection first; the attach
							// call then links it and moves it onto the hook point.
							cArea.Doors.Add( cDoor );
							AttachHookableInstanceToHookPointContainer( cDoor, cContainer, cHookPoint );
						}
					}
					break;
				case OEIShared.IO.MDB.HookPointType.Placeable:
					if ( cPlaceableAppearance == null )
						return;
					string sPlaceableResRef = cHookPoint.GetDefaultHookableThingNameForHookPoint( cPlaceableAppearance[iAppearance] );
					if ( sPlaceableResRef != string.Empty )
					{
						NWN2PlaceableBlueprint cPlaceableBlueprint = NWN2GlobalBlueprintManager.FindBlueprint( NWN2ObjectType.Placeable, new OEIShared.Utils.OEIResRef( sPlaceableResRef ) ) as NWN2PlaceableBlueprint;
						if ( cPlaceableBlueprint != null )
						{
							NWN2PlaceableInstance cPlaceable = NWN2Toolset.NWN2.Data.Instances.NWN2PlaceableInstance.CreateFromBlueprint( cPlaceableBlueprint );
							cArea.Placeables.Add( cPlaceable );
							AttachHookableInstanceToHookPointContainer( cPlaceable, cContainer, cHookPoint );
						}
					}
					break;
			}
		}

		/// <summary>
		/// Sets HookedTo and HookedToPoint except for Placeable hook points, where this call only
		/// positions the item. A placeable attached this way is therefore found by the occupancy
		/// searches only if HookedTo was set elsewhere.
		/// </summary>
		public static void AttachHookableInstanceToHookPointContainer( INWN2HookableInstance cHookable,
																	   INWN2HookPointContainer cContainer,
																	   OEIShared.Utils.OEIHookPoint cHookPoint )
		{
			if ( cHookPoint.HookType != OEIShared.IO.MDB.HookPointType.Placeable )
			{
				cHookable.HookedTo = cContainer;
				cHookable.HookedToPoint = cHookPoint;
			}

			ResetHookableInstanceOnHookPointContainer( cHookable, cContainer, cHookPoint );
		}

		/// <summary>
		/// The hook point's local position is scaled per axis by the container's scale (1,1,1 when
		/// the container is not scalable), rotated by the container's orientation and offset by its
		/// position. For example, point (1,0,2) on a container scaled (2,2,0.5) gives the local
		/// offset (2,0,1) before rotation. The new orientation combines the hook point's
		/// orientation with the container's. Both arguments must be situated instances, since the
		/// casts are used directly.
		/// </summary>
		public static void ResetHookableInstanceOnHookPointContainer( INWN2HookableInstance cHookable,
																	  INWN2HookPointContainer cContainer,
																	  OEIShared.Utils.OEIHookPoint cHookPoint )
		{
			INWN2SituatedInstance cItem = cHookable as INWN2SituatedInstance;
			INWN2SituatedInstance cItemContainer = cContainer as INWN2SituatedInstance;

			INWN2ScalableObject cScalable = cItemContainer as INWN2ScalableObject;
			Microsoft.DirectX.Vector3 vScale = new Microsoft.DirectX.Vector3( 1.0f, 1.0f, 1.0f );

			if ( cScalable != null )
				vScale = cScalable.Scale;

			Microsoft.DirectX.Vector3 vPosition = cHookPoint.Position;
			vPosition.X = vPosition.X * vScale.X;
			vPosition.Y = vPosition.Y * vScale.Y;
			vPosition.Z = vPosition.Z * vScale.Z;

			cItem.PositionNoSnap = cItemContainer.Orientation.TransformCoordinate( vPosition ) + cItemContainer.Position;

			// The position above uses only the container's orientation, so setting the item's
			// orientation afterwards does not change it.
			cItem.Orientation = OEIShared.OEIMath.RHQuaternion.Multiply( cHookPoint.Orientation, cItemContainer.Orientation );
		}

		/// <summary>
		/// Uses the same linking rule as AttachHookableInstanceToHookPointContainer, with no link
		/// stored for Placeable hook points, and then positions the item so that cHookablePoint
		/// meets cHookPoint.
		/// </summary>
		public static void AttachHookableInstanceToHookPointContainerAtPoint( INWN2HookableInstance cHookable,
																			  INWN2HookPointContainer cContainer,
																			  OEIShared.Utils.OEIHookPoint cHookPoint,
																			  OEIShared.Utils.OEIHookPoint cHookablePoint )
		{
			if ( cHookPoint.HookType != OEIShared.IO.MDB.HookPointType.Placeable )
			{
				cHookable.HookedTo = cContainer;
				cHookable.HookedToPoint = cHookPoint;
			}

			ResetHookableInstanceOnHookPointContainerAtPoint( cHookable, cContainer, cHookPoint, cHookablePoint );
		}

		/// <summary>
		/// Aligns a point on the hookable instead of its origin: the hookable's own hook point,
		/// scaled by the hookable's scale and rotated by its orientation, is subtracted from the
		/// container's world-space hook point. For example, with identity orientations, unit
		/// scales, the container at (10,0,0), container point (0,0,2) and hookable point (0,0,1),
		/// the item ends up at (10,0,1).
		/// </summary>
		public static void ResetHookableInstanceOnHookPointContainerAtPoint( INWN2HookableInstance cHookable,
																			 INWN2HookPointContainer cContainer,
																			 OEIShared.Utils.OEIHookPoint cHookPoint,
																			 OEIShared.Utils.OEIHookPoint cHookablePoint )
		{
			INWN2SituatedInstance cItem = cHookable as INWN2SituatedInstance;
			INWN2SituatedInstance cItemContainer = cContainer as INWN2SituatedInstance;
			INWN2ScalableObject cContainerScalable = cItemContainer as INWN2ScalableObject;
			INWN2ScalableObject cHookableScalable = cHookable as INWN2ScalableObject;

			Microsoft.DirectX.Vector3 vScale = new Microsoft.DirectX.Vector3( 1.0f, 1.0f, 1.0f );

			if ( cContainerScalable != null )
				vScale = cContainerScalable.Scale;

			Microsoft.DirectX.Vector3 vPosition = cHookPoint.Position;
			vPosition.X = vPosition.X * vScale.X;
			vPosition.Y = vPosition.Y * vScale.Y;
			vPosition.Z = vPosition.Z * vScale.Z;

			Microsoft.DirectX.Vector3 vHookableScale = new Microsoft.DirectX.Vector3( 1.0f, 1.0f, 1.0f);

			if ( cHookableScalable != null )
				vHookableScale = cHookableScalable.Scale;

			Microsoft.DirectX.Vector3 vHookablePosition = cHookablePoint.Position;
			vHookablePosition.X = vHookablePosition.X * vHookableScale.X;
			vHookablePosition.Y = vHookablePosition.Y * vHookableScale.Y;
			vHookablePosition.Z = vHookablePosition.Z * vHookableScale.Z;

			// cItem.Orientation is read here, before the next statement replaces it, so the
			// hookable point's offset is rotated by the orientation the item had on entry.
			cItem.PositionNoSnap = cItemContainer.Orientation.TransformCoordinate(vPosition) + cItemContainer.Position -
									cItem.Orientation.TransformCoordinate( vHookablePosition );

			cItem.Orientation = OEIShared.OEIMath.RHQuaternion.Multiply( cHookPoint.Orientation, cItemContainer.Orientation );
		}

		/// <summary>
		/// Checks each public property whose type is IResourceEntry or derived from it and that
		/// carries a ResourceEntryAttribute whose extension maps to the ncs type. Returns true as
		/// soon as one such property holds a non-null entry with a non-empty resref, and false
		/// otherwise.
		/// </summary>
		public static bool HasScript( INWN2Template cTemplate )
		{
			System.Reflection.PropertyInfo[] arrProperties = cTemplate.GetType().GetProperties();
			System.Type cResourceInterface = typeof( OEIShared.IO.IResourceEntry );
			foreach ( System.Reflection.PropertyInfo cProp in arrProperties )
			{
				if ( cResourceInterface.IsAssignableFrom( cProp.PropertyType ) )
				{
					OEIShared.Utils.ResourceEntryAttribute attrResourceEntry;
					ushort usTypeID = 0;

					// Passing true includes inherited attributes in the search for
					// ResourceEntryAttribute.
					object[] arrAttributes = cProp.GetCustomAttributes( true );

					foreach ( System.Attribute attribute in arrAttributes )
					{
						attrResourceEntry = attribute as OEIShared.Utils.ResourceEntryAttribute;
						if ( attrResourceEntry != null )
						{
							usTypeID = OEIShared.Utils.BWResourceTypes.GetResourceType( attrResourceEntry.Extension );
							if ( usTypeID == OEIShared.Utils.BWResourceTypes.GetResourceType( "ncs" ) )
							{
								OEIShared.IO.IResourceEntry script = cProp.GetValue( cTemplate, null ) as OEIShared.IO.IResourceEntry;
								if ( script != null && !script.ResRef.IsEmpty() )
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the base item's StorePanel value from baseitems, then takes the first
		/// iprp_itemsets column whose title starts with that value followed by "_*". The result is
		/// whether iPropertyRow is a valid literal value in that column, or false if no column
		/// matches.
		/// </summary>
		public static bool IsItemPropertyAllowed( int iPropertyRow, int iBaseItemType )
		{
			OEIShared.IO.TwoDA.TwoDAFile cItemTypes = OEIShared.IO.TwoDA.TwoDAManager.Instance.Get(@"baseitems");
			OEIShared.IO.TwoDA.TwoDAColumn cItemStatRefCol = cItemTypes[@"StorePanel"];

			OEIShared.IO.TwoDA.TwoDAFile cPropertiesFile = OEIShared.IO.TwoDA.TwoDAManager.Instance.Get(@"iprp_itemsets");

			OEIShared.IO.TwoDA.TwoDAColumn cPropertiesCol = null;
			// StartsWith compares text literally, so the asterisk must appear in the column title
			// as a character; it does not act as a wildcard.
			string sColName = cItemStatRefCol[iBaseItemType] + @"_*";

			foreach ( OEIShared.IO.TwoDA.TwoDAColumn cCol in cPropertiesFile.Columns )
			{
				if ( cCol.Title.StartsWith( sColName ) )
				{
					cPropertiesCol = cCol;
					break;
				}
			}

			if ( cPropertiesCol == null )
				return false;

			if ( cPropertiesCol.IsLiteralValueValid( iPropertyRow ) == true )
				return true;

			return false;
		}

		/// <summary>
		/// Reads every public property of oObject by reflection and collects the resource entries
		/// held directly or inside ResourceEntryCollection properties, adding each entry only if it
		/// is not already present. When the current module maps a newly added entry to an
		/// exportable, that exportable's own dependencies and resources to export are merged in as
		/// well. NWN2ToolsetMainForm.App.Module must be available when this runs.
		/// </summary>
		public static OEIShared.IO.ResourceEntryCollection GetBasicDependencies( object oObject )
		{
			OEIShared.IO.ResourceEntryCollection cDependencies = new OEIShared.IO.ResourceEntryCollection();
			System.Type cOType = oObject.GetType();

			foreach ( System.Reflection.PropertyInfo cProp in cOType.GetProperties() )
			{
				object oItem = cProp.GetValue( oObject, null );

				// Skipping a property that returns the object itself keeps the object from being
				// treated as one of its own dependencies.
				if ( oItem == oObject )
				{
					// This is just a check in case some object finds its way here.
					//  That would be bad, and we don't want to hit it.
					continue;
				}
				if ( oItem is OEIShared.IO.IResourceEntry )
				{
					OEIShared.IO.IResourceEntry cItem = oItem as OEIShared.IO.IResourceEntry;

					if ( cItem != null && !cDependencies.Contains( cItem ) )
					{
						cDependencies.Add( cItem );
						INWN2Exportable cExportable = NWN2ToolsetMainForm.App.Module.GetExportableForResource( cItem );
						if ( cExportable != null )
						{
							if ( cExportable != oObject ) // Prevent infinite loop in the case that e.g. the blueprint has its own resource as a property
							{
								cDependencies.Merge( cExportable.GetResourceDependencies() );
								cDependencies.Merge( cExportable.GetResourcesToExport() );
							}
						}
					}
				}
				if ( oItem is OEIShared.IO.ResourceEntryCollection )
				{
					OEIShared.IO.ResourceEntryCollection cItems = oItem as OEIShared.IO.ResourceEntryCollection;
					// Each entry of a collection property is handled like a single entry: it is
					// added if new and then expanded through its exportable.
					foreach ( OEIShared.IO.IResourceEntry cItem in cItems )
					{
						if ( !cDependencies.Contains( cItem ) )
						{
							cDependencies.Add( cItem );
							INWN2Exportable cExportable = NWN2ToolsetMainForm.App.Module.GetExportableForResource( cItem );
							if ( cExportable != null )
							{
								cDependencies.Merge( cExportable.GetResourceDependencies() );
								cDependencies.Merge( cExportable.GetResourcesToExport() );
							}
						}
					}
				}
			}
			return cDependencies;
		}
	}
}

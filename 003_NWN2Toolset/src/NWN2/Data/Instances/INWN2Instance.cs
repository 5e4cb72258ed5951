/*
 * Declares the contracts for objects placed in a game area. INWN2Instance extends INWN2Template
 * with the source template resource, a comment, the owning area, a Guid identity and a comparison
 * against a blueprint. INWN2SituatedInstance covers position, orientation, lock flags, grouping
 * and change notifications. The LockPropertiesChangedHandler delegate carries the three lock flags
 * to listeners.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Microsoft.DirectX;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.OEIMath;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Instances
{
	public interface INWN2Instance : INWN2Template
	{
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Misc")]
		IResourceEntry Template { get; }

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Misc")]
		string Comment { get; set; }

		/// <summary>
		/// Browsable(false) keeps DebugStruct out of the property grid, while the other members are
		/// tagged with the "Misc" category.
		/// </summary>
		[Browsable(false)]
		GFFStruct DebugStruct { get; set; }

        /// <summary>
        /// The result is an untyped ArrayList, so callers must cast each element.
        /// </summary>
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Misc")]
        ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint);

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Misc")]
        NWN2GameArea Area { get; set; }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Misc")]
        Guid ObjectID { get; set; }

	}

	public interface INWN2SituatedInstance
	{
		Vector3 Position { get; set; }
        [ReadOnly(true)]
		RHQuaternion Orientation { get; set; }
		bool HeightLock { get; set; }
		bool PositionLock { get; set; }
		bool Stackable { get; set; }
		NWN2Toolset.NWN2.Groups.NWN2Group Group { get; set; }
		Vector3 PositionNoSnap { get; set; }

		void SyncPosition(Vector3 cPosition);
		
		/// <summary>
		/// These handler slots are hidden from the grid, and the Instance and Static handlers are
		/// stored as separate properties.
		/// </summary>
		[Browsable(false)]
		PositionChangedHandler InstancePositionChanged { get; set; }
		[Browsable(false)]
		OrientationChangedHandler InstanceOrientationChanged { get; set; }
		[Browsable(false)]
		LockPropertiesChangedHandler InstanceLockPropertiesChanged { get; set; }
		[Browsable(false)]
		PositionChangedHandler StaticPositionChangedHandler { get; set; }
		[Browsable(false)]
		OrientationChangedHandler StaticOrientationChangedHandler { get; set; }
		[Browsable(false)]
		LockPropertiesChangedHandler StaticLockPropertiesChangedHandler { get; set; }
	}

	/// <summary>
	/// The boolean arguments come in the order z-lock, position lock, stackable, matching
	/// HeightLock, PositionLock and Stackable.
	/// </summary>
	public delegate void LockPropertiesChangedHandler(INWN2SituatedInstance cInstance, bool bZLock, bool bLockPosition, bool bStackable);
}

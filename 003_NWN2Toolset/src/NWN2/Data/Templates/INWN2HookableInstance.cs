/*
 * Describes both sides of hook-point attachment. INWN2HookableInstance records the container and
 * point an object is hooked to, plus its hook type and size. INWN2HookPointContainer owns the hook
 * points, the objects hooked to them and a move notification, and it loads the points and creates
 * default hooked items.
 */
using System.ComponentModel;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2HookableInstance
	{
		[Browsable(false)]
		INWN2HookPointContainer HookedTo { get; set; }
		[Browsable(false)]
		OEIHookPoint HookedToPoint { get; set; }

		void FixupHookedTo(NWN2InstanceCollection cInstances, NWN2GameAreaTileDataCollection cTiles);

		[Browsable(false)]
		OEIShared.IO.MDB.HookPointType HookableInstanceType { get; }
		[Browsable(false)]
		OEIShared.IO.MDB.HookPointSize HookableInstanceSize { get; }
	}


	public interface INWN2HookPointContainer
	{
		OEIShared.OEIMath.PositionChangedHandler HookContainerMoved { get; set; }

		HookPointCollection HookPoints { get; set; }

		void LoadHookPoints();
		void CreateDefaultHookedItems();

		NWN2InstanceCollection HookedObjects { get; set; }
	}

}

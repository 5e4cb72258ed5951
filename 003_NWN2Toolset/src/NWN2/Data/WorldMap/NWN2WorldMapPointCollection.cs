using System;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.WorldMap
{
	/// <summary>
	/// The points of a world map, in the order they are saved.
	/// </summary>
	public class NWN2WorldMapPointCollection : OEICollectionWithEvents
	{
		public NWN2WorldMapPointCollection()
		{
		}

		public int Add(NWN2WorldMapPoint cPoint)
		{
			return List.Add(cPoint);
		}
	}
}

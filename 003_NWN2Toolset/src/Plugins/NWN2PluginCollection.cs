/*
 * Typed list of INWN2Plugin objects over OEICollectionWithEvents. Removing by object does nothing
 * when the plugin is absent and still returns the argument; removing by index returns the removed
 * plugin.
 */
using System;

using OEIShared.Utils;

namespace NWN2Toolset.Plugins
{
	public class NWN2PluginCollection : OEICollectionWithEvents
	{
		public NWN2PluginCollection()
		{
		}

		public int Add(INWN2Plugin cPlugin)
		{
			return List.Add(cPlugin);
		}

		public INWN2Plugin Remove(INWN2Plugin cPlugin)
		{
			if (List.Contains(cPlugin))
				List.Remove(cPlugin);
			return cPlugin;
		}

		public INWN2Plugin Remove(int iIndex)
		{
			INWN2Plugin cPlugin = this[iIndex];
			List.RemoveAt(iIndex);
			return cPlugin;
		}
		public bool Contains(INWN2Plugin cPlugin)
		{
			return List.Contains(cPlugin);
		}

		public INWN2Plugin this[int iIndex]
		{
			get
			{
				return List[iIndex] as INWN2Plugin;
			}
		}		
	}
}

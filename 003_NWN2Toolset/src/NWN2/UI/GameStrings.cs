using System;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Column and control names of the equipment panel; the column names address its sub-items.
	/// </summary>
	internal static class GameStrings
	{
		internal const string s_Unintent = "slot";
		internal const string s_Eggspanded = "item";
		internal const string s_Desatomized = "droppable";
		internal const string s_Sopholographed = "pickpocketable";
		internal const string s_Priesthoods = "m_TreeView";
		internal const string s_Androerythrophilous = "NWN2EquipmentCollectionPanel";
	}
}

using System;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Column and control names of the equipment panel; the column names address its sub-items.
	/// </summary>
	internal static class GameStrings
	{
		internal const string s_SlotColumn = "slot";
		internal const string s_ItemColumn = "item";
		internal const string s_DroppableColumn = "droppable";
		internal const string s_PickpocketableColumn = "pickpocketable";
		internal const string s_TreeViewName = "m_TreeView";
		internal const string s_PanelName = "NWN2EquipmentCollectionPanel";
	}
}

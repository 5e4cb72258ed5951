// OEIShared.Utils.CommonUtils tree-list helpers: working replacement of the maker's shared library
using GlacialComponents.Controls.GlacialTreeList;

namespace OEIShared.Utils
{
	public static partial class CommonUtils
	{
		// Gives the node one sub-item per column of the tree list.
		public static void CreateSubItemsForTreeItem(GTLTreeNode cNode, GlacialTreeList cTreeList)
		{
			while (cNode.SubItems.Count < cTreeList.Columns.Count)
				cNode.SubItems.Add(string.Empty);
		}

		// Deselects the node and every node below it.
		public static void ClearGlacialTreeListSelection(GTLTreeNode cNode)
		{
			if (cNode == null)
				return;
			cNode.Selected = false;
			foreach (GTLTreeNode cChild in cNode.Nodes)
				ClearGlacialTreeListSelection(cChild);
		}

		public static bool IsTreeNodeUnderneath(GTLTreeNode cNode, GTLTreeNode cAncestor)
		{
			for (GTLTreeNode c = cNode == null ? null : cNode.Parent; c != null; c = c.Parent)
			{
				if (c == cAncestor)
					return true;
			}
			return false;
		}
	}
}

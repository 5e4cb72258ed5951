/*
 * Drives the conversation tree's context menus, column menus and keyboard shortcuts, and turns
 * each choice into changes on the selected connectors and their lines. Every handler that changes
 * the conversation follows one pattern under m_cLock. It builds an
 * NWN2ConversationRecordStateAction before the change, edits the connectors, calls
 * RecordModifiedState, hooks OnRedo and OnUndo, and hands the action to ActionManager.Manager. A
 * line stored by the copy-line handler in InitialPropertyGridConversationLine is what the paste
 * handler links under each selected node. The same thirteen column keys are repeated in both
 * column popups and in ViewOptionChecked, so those three lists must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.Actions;

using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Blueprints;

using NWN2Toolset;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Dialogs;


using NWN2Toolset.Actions;
using OEILocalization;
using TD.SandBar;
using Demeanor;

namespace NWN2Toolset.NWN2.Views
{
    public partial class NWN2ConversationViewer : UserControl, INWN2Viewer, IClipboardSupport
    {
        /// <summary>
        /// Sets each context menu item's enabled state from the current selection just before the
        /// menu opens, so the menu never offers a command that its handler would ignore.
        /// </summary>
        private void treeListContextMenu_Popup(object sender, EventArgs e)
        {
            // Both navigation items are switched off first so a state left over from the previous
            // popup cannot survive when the selection is not a single connector.
            menuItem7.Enabled = false;
            menuItem8.Enabled = false;

            // The paste-link item is enabled only while a copied line is held.
            menuItem6.Enabled = (InitialPropertyGridConversationLine != null);
            menuItem11.Enabled = (root_GlacialTreeList.SelectedNodes.Count > 0);
            menuItem12.Enabled = IsRealNodeSelected;

            // Navigation only makes sense for exactly one selected node; with several selected,
            // menuItem7 and menuItem8 stay disabled.
            if (root_GlacialTreeList.SelectedNodes.Count == 1)
            {
                GTLTreeNode n = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;
                NWN2ConversationConnector c = n.Tag as NWN2ConversationConnector;

                if (c != null)
                {
                    // The two cases exclude each other. A link connector enables menuItem7, and a
                    // non-link connector whose line has a non-empty MainQuestionNodeLink enables
                    // menuItem8 instead.
                    if (c.Link)
                    {
                        menuItem7.Enabled = true;
                    }
                    else if (c.Line.MainQuestionNodeLink != Guid.Empty)
                    {
                        menuItem8.Enabled = true;
                    }
                }
            }

            // Cut and copy also need IsRealNodeSelected, but paste depends only on CanPaste, so it
            // can be offered with no real node selected.
            menuItem1.Enabled = IsRealNodeSelected && CanCut;
            menuItem2.Enabled = IsRealNodeSelected && CanCopy;
            menuItem3.Enabled = CanPaste;

            // menuItem15 needs at least two selected nodes, while menuItem16 needs only one.
            menuItem15.Enabled = (root_GlacialTreeList.SelectedNodes.Count > 1);
            menuItem16.Enabled = (root_GlacialTreeList.SelectedNodes.Count > 0);
        }

        /// <summary>
        /// Syncs the check marks of the toolbar column dropdown with the current visibility of the
        /// thirteen tree columns, each looked up by the key StringEncryptor.ᐁ returns.
        /// </summary>
        private void cmuColumns_MenuPopup(object sender, MenuPopupEventArgs e)
        {
            // Each button's index pairs with one column key, and ViewOptionChecked uses the same
            // pairing to decide which column a click toggles.
            columnButtonItem1.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓒᓖᓊᓝᓒᓘᓗ")].Visible;
            columnButtonItem2.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ")].Visible;
            columnButtonItem3.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓌᓝᓒᓘᓗᓜ")].Visible;
            columnButtonItem4.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ")].Visible;
            columnButtonItem5.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ")].Visible;
            columnButtonItem6.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ")].Visible;
            columnButtonItem7.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝᓎᓍ")].Visible;
            columnButtonItem8.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝ")].Visible;
            columnButtonItem9.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓑᓘᓠᒸᓗᓌᓎ")].Visible;
            columnButtonItem10.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛ")].Visible;
            columnButtonItem11.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒵᓒᓜᓝᓎᓗᓎᓛ")].Visible;
            columnButtonItem12.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ")].Visible;
            columnButtonItem13.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ")].Visible;
        }

        /// <summary>
        /// Does the same sync as cmuColumns_MenuPopup for the context-menu version of the column
        /// list, using the same thirteen keys in the same order.
        /// </summary>
        private void contextMenuColumns_Popup(object sender, EventArgs e)
        {
            columnMenuItem1.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓒᓖᓊᓝᓒᓘᓗ")].Visible;
            columnMenuItem2.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ")].Visible;
            columnMenuItem3.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓌᓝᓒᓘᓗᓜ")].Visible;
            columnMenuItem4.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ")].Visible;
            columnMenuItem5.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ")].Visible;
            columnMenuItem6.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ")].Visible;
            columnMenuItem7.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝᓎᓍ")].Visible;
            columnMenuItem8.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝ")].Visible;
            columnMenuItem9.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓑᓘᓠᒸᓗᓌᓎ")].Visible;
            columnMenuItem10.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛ")].Visible;
            columnMenuItem11.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒵᓒᓜᓝᓎᓗᓎᓛ")].Visible;
            columnMenuItem12.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ")].Visible;
            columnMenuItem13.Checked = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ")].Visible;
        }

        /// <summary>
        /// Jumps from a selected link connector to the node that owns the linked line;
        /// SelectLinkNode ignores anything that is not a link.
        /// </summary>
        private void menuItemGoToLinkNode_Click(object sender, EventArgs e)
        {
            if (root_GlacialTreeList.SelectedNodes.Count == 1)
            {
                GTLTreeNode n = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;
                SelectLinkNode(n.Tag as NWN2ConversationConnector);
            }
        }

        /// <summary>
        /// Stores the line of the first selected connector so a later paste can add links to it;
        /// with nothing selected the stored line is left as it was.
        /// </summary>
        private void menuItemCopyTreeToClipboard_Click(object sender, EventArgs e)
        {
            if (root_GlacialTreeList.SelectedNodes.Count > 0)
            {
                // Only the first selected node is used. When it has no connector, the stored copy
                // is cleared, which also disables the paste-link item.
                InitialPropertyGridConversationLine = null;
                GTLTreeNode firstNode = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;
                NWN2ConversationConnector firstConnector = firstNode.Tag as NWN2ConversationConnector;

                if (firstConnector != null)
                {
                    NWN2ConversationLine line = firstConnector.Line;
                    InitialPropertyGridConversationLine = line;
                }
                else
                {
                    InitialPropertyGridConversationLine = null;
                }
            }
        }

        /// <summary>
        /// Pastes the stored line as a link under every selected node, recorded as one undoable
        /// step.
        /// </summary>
        private void menuItemPasteLineChildren_Click(object sender, EventArgs e)
        {
            NWN2ConversationRecordStateAction action;
            // The snapshot is taken under the lock before the links are added, which lets undo
            // put back the state from before the paste. An undo step is added even when no line
            // was copied.
            lock (m_cLock)
            {
                action = new NWN2ConversationRecordStateAction(Conversation);
                if (InitialPropertyGridConversationLine != null)
                {
                    foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                    {
                        // Each selected node receives a link to the copied line, and no check is
                        // made here that the node carries a connector.
                        var connector = (node.Tag as NWN2ConversationConnector);
                        AddOldLine(connector, InitialPropertyGridConversationLine);
                    }
                }

                // The modified state is captured only after all links are added, so a single undo
                // reverses the whole multi-node paste.
                action.RecordModifiedState();
                action.OnRedo += new EventHandler(OnActionRedone);
                action.OnUndo += new EventHandler(OnActionAcitivity);
                ActionManager.Manager.AddAction(action);
            }
        }

        private void menuItemCutTreeNodeToClipboard_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void menuItemCopyTreeNodeToClipboard_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void menuItemPasteTreeNodeFromClipboard_Click(object sender, EventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// Moves the selection from a non-link connector to the connector that owns the line named
        /// by its MainQuestionNodeLink.
        /// </summary>
        private void menuItemGoToReplyNode_Click(object sender, EventArgs e)
        {
            if (root_GlacialTreeList.SelectedNodes.Count == 0)
            {
                return;
            }

            GTLTreeNode treeItem = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;

            NWN2ConversationConnector connector = treeItem.Tag as NWN2ConversationConnector;
            if ((connector == null) || (connector.Link == true))
            {
                return;
            }

            // A lookup that fails, or a line with no owning connector or tree node, ends the
            // command quietly with the selection unchanged.
            NWN2ConversationLine gotoLine = Conversation.GetLineFromGUID(connector.Line.MainQuestionNodeLink);

            if ((gotoLine == null) ||
                (gotoLine.OwningConnector == null) ||
                (gotoLine.OwningConnector.TreeNode == null))
            {
                return;
            }

            // The selection is cleared first so only the target node is left selected, then it is
            // focused and scrolled into view.
            root_GlacialTreeList.ClearSelection();
            gotoLine.OwningConnector.TreeNode.Selected = true;
            root_GlacialTreeList.FocusedNode = gotoLine.OwningConnector.TreeNode;
            gotoLine.OwningConnector.TreeNode.EnsureVisible();
        }

        /// <summary>
        /// Chains the selected connectors into a ring of paired conditionals and actions that all
        /// share one key string, and replaces any such pair they already hold.
        /// </summary>
        private void menuItemCycleSelectedNodes_Click(object sender, EventArgs e)
        {
            if (root_GlacialTreeList.SelectedNodes.Count < 2)
            {
                return;
            }

            // The first selected node must carry a connector, because later its line GUID supplies
            // the shared key; otherwise the command does nothing.
            NWN2ConversationConnector firstconnector = (root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode).Tag as NWN2ConversationConnector;
            if (firstconnector == null)
            {
                return;
            }

            NWN2ConversationRecordStateAction recordConversationStateAction;
            // The first pass strips old ring entries from every selected connector before any new
            // ones are added, so running the command twice does not stack duplicates.
            lock (m_cLock)
            {
                recordConversationStateAction = new NWN2ConversationRecordStateAction(Conversation);

                // An entry is treated as old ring data only when its script matches the fixed
                // ResRef (case-insensitive), it has exactly three parameters, and its first
                // parameter is a string with the ring prefix.
                foreach (GTLTreeNode n in root_GlacialTreeList.SelectedNodes)
                {
                    NWN2ConversationConnector l = n.Tag as NWN2ConversationConnector;
                    if (l != null)
                    {
                        NWN2ConditionalFunctorCollection conds = new NWN2ConditionalFunctorCollection();

                        // Selected nodes' conditionals
                        foreach (NWN2ConditionalFunctor f in l.Conditions)
                        {
                            if ((f.Script != null) && (String.Compare(f.Script.ResRef.Value, StringEncryptor.ᐁ("ᓐᓌᓈᓕᓘᓌᓊᓕᓈᓒᓗᓝ"), true) == 0))
                            {
                                if (f.Parameters.Count == 3 &&
                                    f.Parameters[0].ParameterType == NWN2ScriptParameterType.String)
                                {
                                    string conditionParameter = f.Parameters[0].ValueString;
                                    if (conditionParameter.StartsWith(StringEncryptor.ᐁ("ᒷᓀᒷᒛᒫᒪᒻᒴ")))
                                    {
                                        conds.Add(f);
                                    }
                                }
                            }
                        }

                        // Matches are gathered in a separate collection and removed afterwards, so
                        // the collection is not changed while it is being enumerated.
                        foreach (NWN2ConditionalFunctor f in conds)
                        {
                            l.Conditions.Remove(f);
                        }

                        NWN2ScriptFunctorCollection acts = new NWN2ScriptFunctorCollection();

                        // Selected nodes' actions
                        foreach (NWN2ScriptFunctor f in l.Actions)
                        {
                            if ((f.Script != null) && (String.Compare(f.Script.ResRef.Value, StringEncryptor.ᐁ("ᓐᓊᓈᓕᓘᓌᓊᓕᓈᓒᓗᓝ"), true) == 0))
                            {
                                if (f.Parameters.Count == 3 &&
                                    f.Parameters[0].ParameterType == NWN2ScriptParameterType.String)
                                {
                                    string actionParameter = f.Parameters[0].ValueString;
                                    if (actionParameter.StartsWith(StringEncryptor.ᐁ("ᒷᓀᒷᒛᒫᒪᒻᒴ")))
                                    {
                                        acts.Add(f);
                                    }
                                }
                            }
                        }

                        foreach (NWN2ScriptFunctor f in acts)
                        {
                            l.Actions.Remove(f);
                        }
                    }
                }

                // index counts only nodes that carry a connector, so selected nodes without one
                // leave no gap in the numbering.
                int index = 0;
                NWN2ScriptFunctor lastAction = null;
                string parentString = string.Empty;
                for (int i = 0; i < root_GlacialTreeList.SelectedNodes.Count; i++)
                {
                    NWN2ConversationConnector l = (root_GlacialTreeList.SelectedNodes[i] as GTLTreeNode).Tag as NWN2ConversationConnector;

                    if (l != null)
                    {
                        // The key is built once from the first connector's line GUID: the prefix
                        // followed by the Base64 of the GUID's 16 bytes. All pairs in this ring
                        // share it.
                        if (parentString == string.Empty)
                        {
                            parentString = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒫᒪᒻᒴ") + Convert.ToBase64String(l.Line.LineGuid.ToByteArray());
                        }

                        // Each connector gets a conditional with parameters (key, index, empty).
                        // For three connectors the conditionals carry 0, 1 and 2.
                        NWN2ConditionalFunctor conditional = new NWN2ConditionalFunctor();
                        conditional.Script = ResourceManager.Instance.GetEntry(new OEIResRef(StringEncryptor.ᐁ("ᓐᓌᓈᓕᓘᓌᓊᓕᓈᓒᓗᓝ")), BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒷᒼᒼ")));

                        NWN2ScriptParameter conparameter1 = new NWN2ScriptParameter();
                        conparameter1.ValueString = parentString;

                        NWN2ScriptParameter conparameter2 = new NWN2ScriptParameter();
                        conparameter2.ValueString = index.ToString();

                        NWN2ScriptParameter conparameter3 = new NWN2ScriptParameter();
                        conparameter3.ValueString = string.Empty;

                        conditional.Parameters.Add(conparameter1);
                        conditional.Parameters.Add(conparameter2);
                        conditional.Parameters.Add(conparameter3);

                        l.Conditions.Add(conditional);

                        NWN2ScriptFunctor func = new NWN2ScriptFunctor();
                        func.Script = ResourceManager.Instance.GetEntry(new OEIResRef(StringEncryptor.ᐁ("ᓐᓊᓈᓕᓘᓌᓊᓕᓈᓒᓗᓝ")), BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒷᒼᒼ")));

                        NWN2ScriptParameter parameter2 = new NWN2ScriptParameter();
                        // The matching action carries index plus one, so for three connectors the
                        // actions carry 1, 2 and 3 before the fix-up below.
                        parameter2.ValueString = (index + 1).ToString();

                        lastAction = func;

                        // The first and third parameters are cloned, not reused, so the
                        // conditional and the action do not share one parameter object.
                        func.Parameters.Add(CommonUtils.SerializationClone(conparameter1) as NWN2ScriptParameter);
                        func.Parameters.Add(parameter2);
                        func.Parameters.Add(CommonUtils.SerializationClone(conparameter3) as NWN2ScriptParameter);
                        l.Actions.Add(func);

                        index++;
                    }
                }

                // Only the last action is rewritten, changing its 3 to 0, so the sequence 1, 2, 0
                // points back to the first connector and closes the ring.
                if (lastAction != null)
                {
                    if (lastAction.Parameters.Count == 3)
                    {
                        // watch for index == "last index" and change that to index == "first index"
                        lastAction.Parameters[1].ValueString = "0";
                    }
                }

                // Tree items are refreshed after both passes so each row shows its new conditions
                // and actions.
                foreach (GTLTreeNode n in root_GlacialTreeList.SelectedNodes)
                {
                    NWN2ConversationConnector l = n.Tag as NWN2ConversationConnector;

                    if (l != null)
                    {
                        RefreshTreeItemForConnector(l);
                    }
                }

                recordConversationStateAction.RecordModifiedState();
                recordConversationStateAction.OnRedo += new EventHandler(OnActionRedone);
                recordConversationStateAction.OnUndo += new EventHandler(OnActionAcitivity);
                ActionManager.Manager.AddAction(recordConversationStateAction);
            }

            // The information box appears once the lock is released and the undo step has been
            // registered.
            MessageBox.Show(RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓖᓎᓗᓞᒶᓊᓔᓎᒫᓊᓛᓔᒬᓢᓌᓕᓎᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), RMManager.GetString(this.GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checks each voice-over submenu item only when every selected subtree has that flag set;
        /// with no selection both stay checked.
        /// </summary>
        private void menuItemVoiceOver_Popup(object sender, EventArgs e)
        {
            // Each flag stays true until one node's subtree fails, and the loop stops early once
            // both have become false.
            bool allNeedsVO = true;
            bool allVONeedsToBeRecorded = true;

            foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
            {
                if (allNeedsVO == true)
                {
                    allNeedsVO = GetIsNeedsVOTagOn(node, true);
                }

                if (allVONeedsToBeRecorded == true)
                {
                    allVONeedsToBeRecorded = GetIsNeedsVOTagOn(node, false);
                }

                if ((allNeedsVO == false) && (allVONeedsToBeRecorded == false))
                {
                    break;
                }
            }

            subMenuItem1.Checked = allNeedsVO;
            subMenuItem2.Checked = allVONeedsToBeRecorded;
        }

        /// <summary>
        /// Walks a node's subtree and tells whether the chosen flag is set: NeedsVO when NeedsVO is
        /// true, otherwise VONeedsToBeRecorded.
        /// </summary>
        bool GetIsNeedsVOTagOn(GTLTreeNode node, bool NeedsVO)
        {
            NWN2ConversationConnector connector = node.Tag as NWN2ConversationConnector;
            // Nodes with no connector, and link nodes, count as passing and are not searched
            // below, so they never clear the result.
            if ((connector == null) || (connector.Link == true))
            {
                return true;
            }

            bool allNeedsVO = true;
            // The first child subtree that fails ends the search, since one failure already makes
            // the whole result false.
            foreach (GTLTreeNode child in node.Nodes)
            {
                allNeedsVO = GetIsNeedsVOTagOn(child, NeedsVO);
                if (allNeedsVO == false)
                {
                    break;
                }
            }

            // The node's own flag is combined with its children's result, so a node passes only
            // when it and its whole subtree qualify.
            if (NeedsVO)
            {
                return (allNeedsVO && connector.NeedsVO);
            }
            return (allNeedsVO && connector.VONeedsToBeRecorded);
        }

        /// <summary>
        /// Toggles NeedsVO on every selected subtree as one undoable step.
        /// </summary>
        private void menuItemVoiceOverNeeded_Click(object sender, EventArgs e)
        {
            NWN2ConversationRecordStateAction recordConversationStateAction;
            lock (m_cLock)
            {
                recordConversationStateAction = new NWN2ConversationRecordStateAction(Conversation);

                foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                {
                    // The new value is the opposite of the check mark set at popup time: if every
                    // subtree had it, it is cleared everywhere, otherwise it is set everywhere.
                    SetNeedsVO(node, !subMenuItem1.Checked, true);
                }

                RefreshResults();

                recordConversationStateAction.RecordModifiedState();
                recordConversationStateAction.OnRedo += new EventHandler(OnActionRedone);
                recordConversationStateAction.OnUndo += new EventHandler(OnActionAcitivity);
                ActionManager.Manager.AddAction(recordConversationStateAction);
            }
        }

        /// <summary>
        /// Toggles VONeedsToBeRecorded the same way as menuItemVoiceOverNeeded_Click, using
        /// subMenuItem2's check mark.
        /// </summary>
        private void menuItemVoiceOverToBeRecorded_Click(object sender, EventArgs e)
        {
            NWN2ConversationRecordStateAction recordConversationStateAction;
            lock (m_cLock)
            {
                recordConversationStateAction = new NWN2ConversationRecordStateAction(Conversation);

                foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                {
                    SetNeedsVO(node, !subMenuItem2.Checked, false);
                }

                RefreshResults();

                recordConversationStateAction.RecordModifiedState();
                recordConversationStateAction.OnRedo += new EventHandler(OnActionRedone);
                recordConversationStateAction.OnUndo += new EventHandler(OnActionAcitivity);
                ActionManager.Manager.AddAction(recordConversationStateAction);
            }
        }

        /// <summary>
        /// Writes one voice-over flag, picked by NeedsVOTag, on a connector and all its
        /// descendants.
        /// </summary>
        void SetNeedsVO(GTLTreeNode node, bool NeedsVO, bool NeedsVOTag)
        {
            NWN2ConversationConnector connector = node.Tag as NWN2ConversationConnector;
            // Link nodes and nodes with no connector are skipped together with everything under
            // them, which matches how GetIsNeedsVOTagOn reads the flags.
            if ((connector == null) || (connector.Link == true))
            {
                return;
            }

            if (NeedsVOTag)
            {
                connector.NeedsVO = NeedsVO;
            }
            else
            {
                connector.VONeedsToBeRecorded = NeedsVO;
            }

            foreach (GTLTreeNode child in node.Nodes)
            {
                SetNeedsVO(child, NeedsVO, NeedsVOTag);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Forwards to the copy-line handler so that this menu item and the tree context menu
        /// behave the same way.
        /// </summary>
        private void menuItemCopyLine_Click(object sender, EventArgs e)
        {
            menuItemCopyTreeToClipboard_Click(sender, e);
        }

        /// <summary>
        /// Forwards to the paste-links handler, which also means it adds an undo step.
        /// </summary>
        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            menuItemPasteLineChildren_Click(sender, e);
        }

        /// <summary>
        /// Handles Delete and Return in the tree and marks the key as handled so the tree does not
        /// act on it again.
        /// </summary>
        private void treeListConversation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            // Delete removes lines through the same handler as the remove-line command.
            if (e.KeyCode == Keys.Delete)
            {
                tsie_RemoveLine_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Return jumps to the first selected link's target; when no link is selected,
                // focus moves to the text editor instead.
                bool changedNode = false;
                foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                {
                    if (node.Tag != null)
                    {
                        NWN2ConversationConnector l = node.Tag as NWN2ConversationConnector;
                        if (l.Link)
                        {
                            SelectLinkNode(l);
                            changedNode = true;
                            break;
                        }
                    }
                }

                if (changedNode == false)
                {
                    exoLocStringEditControl.Focus();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles Insert, Ctrl+A and Ctrl+F on key release; a key already handled elsewhere is
        /// ignored.
        /// </summary>
        private void treeListConversation_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            // Insert or Ctrl+A adds a new line under each selected connector, and this is wrapped as an undoable
            // action.
            if ((e.KeyCode == Keys.Insert) || (e.KeyCode == Keys.A && e.Control))
            {
                NWN2ConversationRecordStateAction recordConversationStateAction;
                lock (m_cLock)
                {
                    recordConversationStateAction = new NWN2ConversationRecordStateAction(Conversation);
                    foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                    {
                        NWN2ConversationConnector l = node.Tag as NWN2ConversationConnector;
                        AddNewLine(l);
                    }
                    recordConversationStateAction.RecordModifiedState();
                    recordConversationStateAction.OnRedo += new EventHandler(OnActionRedone);
                    recordConversationStateAction.OnUndo += new EventHandler(OnActionAcitivity);
                    ActionManager.Manager.AddAction(recordConversationStateAction);
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.F && Control.ModifierKeys == Keys.Control)
            {
                // Ctrl+F checks Control.ModifierKeys for Control alone, so adding Shift or Alt
                // does not open the search, unlike the Ctrl+A test, which uses e.Control.
                SearchToolMenuItemClick(sender, e);
                e.Handled = true;
            }
        }

        private void menuItemRefresh_Click(object sender, EventArgs e)
        {
            RefreshTreeItems(RootTreeNode);
        }

        /// <summary>
        /// A link connector's Line is the linked line, and its OwningConnector is the real node
        /// that holds it, so selecting that node's TreeNode jumps to the original.
        /// </summary>
        void SelectLinkNode(NWN2ConversationConnector connector)
        {
            if (connector != null && connector.Link == true)
            {
                // The selection is cleared even when the line has no owning connector, which
                // leaves nothing selected in that case.
                root_GlacialTreeList.ClearSelection();
                if (connector.Line.OwningConnector != null)
                {
                    // The focused node is set before it is marked selected and scrolled into view.
                    root_GlacialTreeList.FocusedNode = connector.Line.OwningConnector.TreeNode;

                    connector.Line.OwningConnector.TreeNode.Selected = true;
                    connector.Line.OwningConnector.TreeNode.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Reacts to a selection change by looking only at the first selected node, and ignores the
        /// root node and nodes with no connector.
        /// </summary>
        private void treeListConversation_SelectedNodesChanged(object sender, EventArgs e)
        {
            if (root_GlacialTreeList.SelectedNodes.Count == 0)
            {
                return;
            }

            GTLTreeNode node = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;

            if (node == RootTreeNode)
            {
                return;
            }

            NWN2ConversationConnector connector = node.Tag as NWN2ConversationConnector;
            if (connector == null)
            {
                return;
            }

            // Selecting a link sends the selection straight on to its target, while a real line
            // moves focus into the text editor for editing.
            if (connector.Link)
            {
                SelectLinkNode(connector);
            }
            else
            {
                exoLocStringEditControl.Focus();
            }
        }

        /// <summary>
        /// Opens the columns dropdown, whose check marks cmuColumns_MenuPopup fills in.
        /// </summary>
        private void menuItemViewOptions_Click(object sender, EventArgs e)
        {
            columnsDropDown.Show();
        }

        /// <summary>
        /// Re-runs each selected connector's OnChanged callback and redraws its row under the lock.
        /// </summary>
        private void menuItemEdit_Click(object sender, EventArgs e)
        {
            lock (m_cLock)
            {
                foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                {
                    NWN2ConversationConnector conToUpdate = node.Tag as NWN2ConversationConnector;

                    // call the on changed
                    if (conToUpdate.OnChanged != null)
                    {
                        conToUpdate.OnChanged();
                    }

                    RefreshTreeItemForConnector(conToUpdate);

                    // When the edited node is a link, every connector that links to the same line
                    // is redrawn as well, so all copies of the shared line show the same state.
                    if (conToUpdate.Link)
                    {
                        NWN2ConversationConnectorCollection otherConnectors = Conversation.GetLinksToNode(conToUpdate.Line);
                        foreach (NWN2ConversationConnector connector in otherConnectors)
                        {
                            RefreshTreeItemForConnector(connector);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the visibility of the column that pairs with whichever toolbar button or context
        /// menu item sent the event.
        /// </summary>
        private void ViewOptionChecked(object sender, EventArgs e)
        {
            GTLColumn c = null;

            // Each branch accepts both the button and the menu item of the same index, so the two
            // column lists control the same thirteen columns.
            if ((sender == columnButtonItem1) || (sender == columnMenuItem1))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓗᓒᓖᓊᓝᓒᓘᓗ")];
            }
            else if ((sender == columnButtonItem2) || (sender == columnMenuItem2))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ")];
            }
            else if ((sender == columnButtonItem3) || (sender == columnMenuItem3))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒪᓌᓝᓒᓘᓗᓜ")];
            }
            else if ((sender == columnButtonItem4) || (sender == columnMenuItem4))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ")];
            }
            else if ((sender == columnButtonItem5) || (sender == columnMenuItem5))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ")];
            }
            else if ((sender == columnButtonItem6) || (sender == columnMenuItem6))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒭᓎᓕᓊᓢ")];
            }
            else if ((sender == columnButtonItem7) || (sender == columnMenuItem7))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝᓎᓍ")];
            }
            else if ((sender == columnButtonItem8) || (sender == columnMenuItem8))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒺᓞᓎᓜᓝ")];
            }
            else if ((sender == columnButtonItem9) || (sender == columnMenuItem9))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓑᓘᓠᒸᓗᓌᓎ")];
            }
            else if ((sender == columnButtonItem10) || (sender == columnMenuItem10))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒼᓙᓎᓊᓔᓎᓛ")];
            }
            else if ((sender == columnButtonItem11) || (sender == columnMenuItem11))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒵᓒᓜᓝᓎᓗᓎᓛ")];
            }
            else if ((sender == columnButtonItem12) || (sender == columnMenuItem12))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ")];
            }
            else if ((sender == columnButtonItem13) || (sender == columnMenuItem13))
            {
                c = root_GlacialTreeList.Columns[StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ")];
            }

            // The tree is redrawn only when a column was found, but SetTreeWidth runs in every
            // case, even for a sender that matched no column.
            if (c != null)
            {
                c.Visible = !c.Visible;
                RefreshTreeItems(RootTreeNode);
            }

            SetTreeWidth();
        }
        #endregion
    }
}

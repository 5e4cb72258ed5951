/*
 * Keeps the conversation tree list in step with the conversation data and carries out the tree's
 * editing commands. RefreshTreeItemForConnector paints one row from its connector: dialogue text
 * with a speaker and listener prefix, colour, underline and the per-column values.
 * RefreshTreeItems applies it to a whole subtree. The add, remove and reorder handlers take
 * m_cLock and wrap their edits in a NWN2ConversationRecordStateAction, which records the modified
 * state after the edits and is then registered with the action manager for undo and redo.
 * UpdateSelectedTreeItems pushes the selected connectors into the property grid, text editor,
 * actions and conditions controls and script picker. Edits made there flow back through
 * OnPropertyValueChange and awm_Changed, which repaint the connector and every link to its line.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using ManagedElectron;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using OEIShared.IO;
using OEIShared.IO.TalkTable;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.Actions;
using NWN2Toolset.Actions;
using NWN2Toolset.NWN2.Data.ConversationData;

namespace NWN2Toolset.NWN2.Views
{
    public partial class NWN2ConversationViewer : System.Windows.Forms.UserControl, INWN2Viewer, System.IDisposable, IClipboardSupport
    {
        /// <summary>
        /// Rebuilds every column of one connector's row from the connector and its line, so it can
        /// be called again after any change. Columns are looked up by name on each call, so their
        /// order in the list does not matter. The connector must already have a TreeNode.
        /// </summary>
        public void RefreshTreeItemForConnector(NWN2ConversationConnector cConnector)
        {
        	GTLTreeNode item = cConnector.TreeNode;

            int dialogueColumn = this.root_GlacialTreeList.Columns.GetColumnIndex("Dialogue");

            // The dialogue cell is first set to the current-language text filtered by
            // TextFromInside. The steps below read it back from the cell and wrap it, so this
            // assignment must come first.
            item.SubItems[dialogueColumn].Text = TextFromInside(cConnector.Line.Text.GetSafeString(BWLanguages.CurrentLanguage).Value);

            // Builds the speaker and listener prefix. Speaker "A" with listener "B" gives
            // "<A<>B..", listener "B" alone gives "<>B..", speaker "A" alone gives "<A..", and
            // neither gives no prefix.
            string line = string.Empty;
            if (cConnector.Speaker != string.Empty)
            {
                line = "<" + cConnector.Speaker;
            }

            if (cConnector.Listener != string.Empty)
            {
                if (line == string.Empty)
                {
                    line = "<>" + cConnector.Listener;
                }
                else
                {
                    line += "<>" + cConnector.Listener;
                }
            }

            if (line != string.Empty)
            {
                line += "..";
            }

            item.SubItems[dialogueColumn].Text = line + item.SubItems[dialogueColumn].Text;

            // A line with no children gets the end-of-dialog format wrapped around it. The
            // empty-line format is only tried when the line has children, so an empty leaf shows
            // the end marker rather than the empty marker.
            if (cConnector.Line.Children.Count == 0)
            {
                item.SubItems[dialogueColumn].Text = string.Format(OEILocalization.RMManager.GetString(this.GetType(), "String_EndOfDialog"), item.SubItems[dialogueColumn].Text); 
            }
            else if (cConnector.Line.Text.Empty)
            {
                item.SubItems[dialogueColumn].Text = string.Format(OEILocalization.RMManager.GetString(this.GetType(), "String_EmptyLine"), item.SubItems[dialogueColumn].Text);
            }

            // Underline marks two cases: a non-link whose line has a MainQuestionNodeLink, and a
            // link that was created automatically. Every other row is reset to the plain list
            // font, so an underline from an earlier refresh does not linger.
            if (    (!cConnector.Link && cConnector.Line.MainQuestionNodeLink != Guid.Empty) 
                ||  (cConnector.Link && cConnector.AutomaticallyCreated)
                )
            {
                item.SubItems[dialogueColumn].Font = new Font(root_GlacialTreeList.Font, FontStyle.Underline);
            }
            else
            {
                item.SubItems[dialogueColumn].Font = root_GlacialTreeList.Font;
            }

            // Non-link replies are blue and all other non-link types are red. Links are gray
            // whatever their type.
            if (!cConnector.Link)
            {
                if (cConnector.Type == NWN2ConversationConnectorType.Reply)
                {
                    item.ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    item.ForeColor = System.Drawing.Color.Red;
                }
            }
            else
            {
                item.ForeColor = System.Drawing.Color.Gray;
            }

            int colHasAnim = this.root_GlacialTreeList.Columns.GetColumnIndex("HasAnim");
            int colSound = this.root_GlacialTreeList.Columns.GetColumnIndex("Sound");
            int colActions = this.root_GlacialTreeList.Columns.GetColumnIndex("Actions");
            int colConditions = this.root_GlacialTreeList.Columns.GetColumnIndex("Conditions");
            int colCameraInfo = this.root_GlacialTreeList.Columns.GetColumnIndex("CameraInfo");
            int colDelay = this.root_GlacialTreeList.Columns.GetColumnIndex("Delay");
            int colHasComment = this.root_GlacialTreeList.Columns.GetColumnIndex("Comment");
            int colHasQuest = this.root_GlacialTreeList.Columns.GetColumnIndex("HasQuest");
            int colShowOnce = this.root_GlacialTreeList.Columns.GetColumnIndex("ShowOnce");
            int colSpeaker = this.root_GlacialTreeList.Columns.GetColumnIndex("Speaker");
            int colListener = this.root_GlacialTreeList.Columns.GetColumnIndex("Listener");
            int colNeedsVO = this.root_GlacialTreeList.Columns.GetColumnIndex("NeedsVO");
            int colVONeedsToBeRecorded = this.root_GlacialTreeList.Columns.GetColumnIndex("VONeedsToBeRecorded");
            
            string hasAnim = OEILocalization.RMManager.GetString(this.GetType(), "String_HasAnim");
            bool showHasAnim = false;
            // The anim marker shows when either an animation type other than Invalid is set or the
            // line reports animation data. With neither, the cell is blanked so an old marker is
            // removed.
            if (cConnector.Line.Animation != NWN2_AnimType.Invalid || cConnector.Line.IsAnimDataPresent())
            {
                showHasAnim = true;
            }
            if (showHasAnim)
            {
                item.SubItems[colHasAnim].Text = hasAnim;
            }
            else
            {
                item.SubItems[colHasAnim].Text = string.Empty;
            }
            // The remaining cells show the ToString of the connector and line values. The comment
            // column is a check box, ticked when the comment has at least one character.
            item.SubItems[colSound].Text = ResourceEntry.SafeResRef(cConnector.Line.Sound).Value;
            item.SubItems[colActions].Text = cConnector.Line.Actions.ToString();
            item.SubItems[colConditions].Text = cConnector.Conditions.ToString();
            item.SubItems[colCameraInfo].Text = cConnector.CameraInfo.ToString();
            item.SubItems[colDelay].Text = cConnector.Delay.ToString();
            item.SubItems[colHasComment].CheckState = (cConnector.Comment.Length > 0) ? CheckState.Checked : CheckState.Unchecked;
            item.SubItems[colHasQuest].Text = cConnector.Quest.ToString();
            item.SubItems[colShowOnce].Text = cConnector.ShowOnce.ToString();
            item.SubItems[colSpeaker].Text = cConnector.Speaker;
            item.SubItems[colListener].Text = cConnector.Listener;
            // Unhook AfterCheck while the two check boxes are set, so setting them here does not
            // re-enter ChecksTreeListCheckStateChange and toggle the flags back. The handler is
            // hooked back right after, so it stays attached exactly once.
            this.root_GlacialTreeList.AfterCheck -= this.ChecksTreeListCheckStateChange;
            item.SubItems[colNeedsVO].Checked = cConnector.NeedsVO;
            item.SubItems[colVONeedsToBeRecorded].Checked = cConnector.VONeedsToBeRecorded;
            this.root_GlacialTreeList.AfterCheck += this.ChecksTreeListCheckStateChange;
        }

        /// <summary>
        /// This walks the tree depth-first and refreshes every row under item. The node RootTreeNode is
        /// skipped but its children are still visited, because RootTreeNode is not backed by a connector.
        /// </summary>
        private void RefreshTreeItems(GTLTreeNode item)
        {
            if (item != this.RootTreeNode)
            {
                this.RefreshTreeItemForConnector(item.Tag as NWN2ConversationConnector);
            }
            
            foreach (GTLTreeNode childItem in item.Nodes)
            {
                this.RefreshTreeItems(childItem);
            }
        }

        /// <summary>
        /// Newlines are stripped so the row stays on one line. Dialogue comments are processed only
        /// when m_bShowComments is false; when it is true the text is shown as it is apart from the newline
        /// removal.
        /// </summary>
        private string TextFromInside(string baseString)
        {
            // Only the exact Environment.NewLine sequence is removed. For example, on Windows
            // "a\r\nb" becomes "ab".
            string temp = baseString.Replace(System.Environment.NewLine, "");

            if (m_bShowComments)
            {
                return temp;
            }

            temp = CommonUtils.ProcessDialogueComments(temp, null, null, false, false);

            return temp;
        }

        /// <summary>
        /// Asks for the text of a new line, inserts it as a child of cParentConnector through
        /// Conversation.InsertChild, then selects and focuses its row. Returns the new connector,
        /// or null when the dialog is cancelled.
        /// </summary>
        private NWN2ConversationConnector AddNewLine(NWN2ConversationConnector cParentConnector)
        {
            NWN2Toolset.NWN2.UI.NWN2ConversationNewLineDialog dialog = new NWN2Toolset.NWN2.UI.NWN2ConversationNewLineDialog();
            OEIExoLocString localizedText = new OEIExoLocString();
            
            // The dialog is seeded with a talk-table string. It is kept in firstdText so that,
            // after the dialog closes, an unchanged seed can be told apart from text the user
            // typed.
            string firstdText = TalkTable.Instance[10336].String;
            localizedText.Add(BWLanguages.CurrentLanguage, BWLanguages.Gender.Male).Value = firstdText;
            dialog.LocalizedText = localizedText;

            // The prompt depends on the parent: one text when there is no parent connector, one
            // when the parent is an entry or starting entry, and another for any other parent
            // type.
            if (cParentConnector == null)
            {
                dialog.labelPrompt.Text = TalkTable.Instance[67058].String;
            }
            else if (
                        (cParentConnector.Type == NWN2ConversationConnectorType.Entry) 
                    ||  (cParentConnector.Type == NWN2ConversationConnectorType.StartingEntry)
                    )
            {
                dialog.labelPrompt.Text = TalkTable.Instance[67056].String;
            }
            else
            {
                dialog.labelPrompt.Text = TalkTable.Instance[67057].String;
            }

            // On Cancel nothing is inserted into the conversation, and callers must handle the
            // null result.
            if (dialog.ShowDialog() == DialogResult.Cancel)
                return null;

            NWN2ConversationConnector childConnector = Conversation.InsertChild(cParentConnector);
            
            GTLTreeNode item = childConnector.TreeNode;

            // The comparison covers only the current language. If the user left the seed as it
            // was, the new line gets a fresh empty OEIExoLocString so the seed text is not stored
            // as dialogue.
            if (dialog.LocalizedText[BWLanguages.CurrentLanguage] != firstdText)
            {
                childConnector.Line.Text =  CommonUtils.SerializationClone(dialog.LocalizedText) as OEIExoLocString;
            }
            else
            {
                childConnector.Line.Text = new OEIExoLocString();
            }
            // The whole tree is refreshed, not just the new row. Other rows also depend on the
            // insertion; for example, the parent no longer shows the end-of-dialog marker once it
            // has a child.
            RefreshTreeItems(this.RootTreeNode);

            // The new row is scrolled into view and made the only selection and the focused node.
            // UpdateSelectedTreeItems then loads it into the editors, and the word count is
            // requested because text may have been added.
            item.EnsureVisible();
            root_GlacialTreeList.ClearSelection();
            item.Selected = true;
            root_GlacialTreeList.FocusedNode = item;
            root_GlacialTreeList.Focus();
            this.UpdateSelectedTreeItems();
            this.RequestWordCount();
            return childConnector;
        }

        /// <summary>
        /// Links an existing line under cParentConnector through Conversation.InsertLink. A null
        /// line does nothing. A null parent skips the type checks and links directly.
        /// </summary>
        private void AddOldLine(NWN2ConversationConnector cParentConnector, NWN2ConversationLine cLineToConnect)
        {
            if (cLineToConnect == null)
                return;

            if (cParentConnector != null)
            {
                // A link cannot take children, so linking under a link is refused with an error
                // box.
                if (cParentConnector.Link)
                {
                    MessageBox.Show(     
                        OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_LinkOntoLinkWarning"),
                        OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_NodeConnectionErrorCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The parent and the linked line's owner must be of opposite kinds, with Entry and
                // StartingEntry counted as the same kind. For example, a Reply parent linking to a
                // line owned by an Entry passes, while an Entry parent linking to a line owned by
                // a StartingEntry is refused.
                if (
                    (cParentConnector.Type == cLineToConnect.OwningConnector.Type)
                    ||
                   (cParentConnector.Type == NWN2ConversationConnectorType.Entry 
                     && cLineToConnect.OwningConnector.Type == NWN2ConversationConnectorType.StartingEntry)
                    ||
                    (cLineToConnect.OwningConnector.Type == NWN2ConversationConnectorType.Entry 
                     && cParentConnector.Type == NWN2ConversationConnectorType.StartingEntry)
                    )
                {
                    MessageBox.Show(     
                        OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_LinkOntoLinkWarning"),
                        OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_NodeConnectionErrorCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            NWN2ConversationConnector childConnector = Conversation.InsertLink(cParentConnector, cLineToConnect);
            GTLTreeNode item = childConnector.TreeNode;

            // After the new link row is painted, the full tree refresh updates the other rows
            // affected by the new child. The link is then focused and made the only selection, and
            // UpdateSelectedTreeItems loads it into the editors.
            RefreshTreeItemForConnector(childConnector);
            RefreshTreeItems(this.RootTreeNode);
            item.EnsureVisible();
            root_GlacialTreeList.FocusedNode = item;
            root_GlacialTreeList.ClearSelection();
            item.Selected = true;
            root_GlacialTreeList.Focus();
            this.UpdateSelectedTreeItems();
        }

        /// <summary>
        /// Automatically created connectors are never removed here. If the removed line is the one
        /// held in InitialPropertyGridConversationLine, that reference is cleared so it does not point at a deleted line.
        /// </summary>
        private void RemoveNode(NWN2ConversationConnector node)
        {
            if (node.AutomaticallyCreated)
                return;

            if (node.Line == this.InitialPropertyGridConversationLine)
            {
                InitialPropertyGridConversationLine = null;
            }

            // The conversation data performs the removal itself; this method only guards automatic
            // connectors and the property grid reference.
            m_cConversation.RemoveNode(node);
        }

        /// <summary>
        /// Acts only when the dialogue column is the sole visible column. The width becomes the
        /// larger of its current width and the widest cell found by CalculateDesiredWidth, so it
        /// can grow but never shrinks. For example, a current width of 300 and a widest cell of 450
        /// give 450, while a widest cell of 200 leaves 300.
        /// </summary>
        private void SetTreeWidth()
        {
            //only one column is visible, make the dialogue column as wide as possible
            if (this.root_GlacialTreeList.Columns.VisibleColumns.Count != 1)
                return;
            int dialogueColumn = this.root_GlacialTreeList.Columns.GetColumnIndex("Dialogue");
            int width = Math.Max(this.root_GlacialTreeList.Columns[dialogueColumn].Width, CalculateDesiredWidth(this.root_GlacialTreeList.Nodes, dialogueColumn));

            this.root_GlacialTreeList.BeginUpdate();
            try
            {
                // The width change sits between BeginUpdate and EndUpdate, and EndUpdate is in
                // finally so the list is not left frozen if setting the width throws. Afterwards
                // the focused line is scrolled back into view, since resizing can move it.
                this.root_GlacialTreeList.Columns[dialogueColumn].Width = width;
            }
            finally
            {
                this.root_GlacialTreeList.EndUpdate();
                this.root_GlacialTreeList.Invalidate();
            }
            this.JumpToLine();
        }

        /// <summary>
        /// Brings the focused line back into view.
        /// </summary>
        private void JumpToLine()
        {
            if (this.root_GlacialTreeList.FocusedNode != null)
            {
                this.root_GlacialTreeList.FocusedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Recursively takes the maximum LastMaxWidth of the given column over every node at every
        /// depth, including children of collapsed nodes. An empty collection gives 0.
        /// </summary>
        private int CalculateDesiredWidth(GTLTreeNodeCollection nodes, int columnIndex)
        {
            int max = 0;

            foreach (GTLTreeNode tn in nodes)
            {
                max = Math.Max(tn.SubItems[columnIndex].LastMaxWidth, max);
                max = Math.Max(CalculateDesiredWidth(tn.Nodes, columnIndex), max);
            }

            return max;
        }

        /// <summary>
        /// Loads the new selection into the editors, then gives focus back to the tree list.
        /// </summary>
        private void awd_SelectionChanged(object sender, GTSelectionChangedEventArgs e)
        {
            this.UpdateSelectedTreeItems();
            this.root_GlacialTreeList.Focus();
        }

        /// <summary>
        /// Loads the current selection into the editors. The property grid gets every selected
        /// node's Tag, while the text, actions, conditions and animation editors follow the first
        /// one.
        /// </summary>
        private void UpdateSelectedTreeItems()
        {
            // With nothing selected, or only RootTreeNode selected, every editor is cleared and disabled,
            // since there is no connector to edit.
            if (root_GlacialTreeList.SelectedNodes.Count == 0 || (root_GlacialTreeList.SelectedNodes.Count == 1 && (GTLTreeNode)root_GlacialTreeList.SelectedNodes[0] == this.RootTreeNode))
            {
                exoLocStringEditControl.Enabled = false;
                exoLocStringEditControl.LocalizedText = null;
                propertyGrid.SelectedObjects = null;
                actionsControl.Functors = null;
                conditionsControl.Functors = null;
                actionsControl.Enabled = false;
                conditionsControl.Enabled = false;
                return;
            }

            // The selection is copied into an array. Nodes whose Tag is null, such as RootTreeNode
            // within a larger selection, are then filtered out in two passes: one to size
            // selectedTags and one to fill it. Selecting RootTreeNode plus two lines gives two
            // tags.
            int tagCount = 0;

            object[] selectedNodeArray = new object[root_GlacialTreeList.SelectedNodes.Count];
            for (int i = 0; i < root_GlacialTreeList.SelectedNodes.Count; ++i)
            {
                selectedNodeArray[i] = root_GlacialTreeList.SelectedNodes[i];
            }

            for (int i = 0; i < selectedNodeArray.Length; ++i)
            {
                if ((selectedNodeArray[i] as GTLTreeNode).Tag != null)
                {
                    tagCount++;
                }
            }

            object[] selectedTags = new object[tagCount];
            int searchIndex = 0;

            for (int i = 0; i < selectedNodeArray.Length; ++i)
            {
                if ((selectedNodeArray[i] as GTLTreeNode).Tag != null)
                {
                    selectedTags[searchIndex++] = (selectedNodeArray[i] as GTLTreeNode).Tag;
                }
            }

            propertyGrid.SelectedObjects = selectedTags;

            // The text editor is enabled for any remaining selection. Only the first tag's text is
            // loaded, and only when that connector is not a link.
            exoLocStringEditControl.Enabled = true;
            
            // no point in assigning the text of the actions control since its not enabled when multiple things are selected...
            NWN2ConversationConnector selConnector = selectedTags[0] as NWN2ConversationConnector;

            if (selConnector != null && selConnector.Link == false)
            {
                exoLocStringEditControl.LocalizedText = (selectedTags[0] as NWN2ConversationConnector).Text;
            }

            // The actions and conditions editors work on a single connector. With several rows
            // selected, or a first tag that is not a connector, both are cleared and disabled. A
            // single link is shown but kept disabled.
            if (root_GlacialTreeList.SelectedNodes.Count > 1 || selConnector == null)
            {
                actionsControl.Functors = null;
                conditionsControl.Functors = null;
                actionsControl.Enabled = false;
                conditionsControl.Enabled = false;
            }
            else
            {
                actionsControl.Functors = selConnector.Actions;
                conditionsControl.Functors = selConnector.Conditions;
                actionsControl.Enabled = !selConnector.Link;
                conditionsControl.Enabled = !selConnector.Link;
            }

            // The script picker is off when the first tag is not a connector. With one connector
            // it is on unless that connector is a link. In both connector cases the animation list
            // is filled from the first selected connector's line.
            if (selConnector == null)
            {
                link_script_entry_picker.Enabled = false;
            }
            else if (root_GlacialTreeList.SelectedNodes.Count > 1)
            {
                int linkCount = 0;
                foreach (GTLTreeNode selectedNode in root_GlacialTreeList.SelectedNodes)
                {
                    NWN2ConversationConnector connector = selectedNode.Tag as NWN2ConversationConnector;
                    if (connector != null && connector.Link)
                    {
                        linkCount++;
                    }
                }
                
                // With several nodes selected, link_script_entry_picker is disabled only when every one of them is a
                // link.
                if (linkCount == root_GlacialTreeList.SelectedNodes.Count)
                {
                    link_script_entry_picker.Enabled = false;
                }
                else
                {
                    link_script_entry_picker.Enabled = true;
                }

                InitAnimList(selConnector.Line);
            }
            else
            {
                link_script_entry_picker.Enabled = !selConnector.Link;
                InitAnimList( selConnector.Line);
            }
            // m_bLoading is raised while the three lists are cleared, so their selection handlers can
            // tell this clearing apart from a user change. It must be reset afterwards.
            m_bLoading = true;
            // These three lists are cleared on every selection change, so no stale animation, link
            // or branch choice carries over to the new row.
            AnimTagList.SelectedIndices.Clear();
            m_cLinkListView.SelectedItems.Clear();
            m_cBranchTree.SelectedItems.Clear();
            m_bLoading = false;


        } 

        
        /// <summary>
        /// Returns true without asking when the ConfirmDeletion preference is off. Otherwise it
        /// returns true only when the user presses OK.
        /// </summary>
        private bool GetDeleteConfirmation()
        {
            if (NWN2ToolsetPreferences.Instance.Conversation.ConfirmDeletion == false)
            {
                return true;
            }

            if (MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_ConfirmDeleteMessage"),
                OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_ConfirmCaption"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Returns false only if the user declines the linked-line warning. Every connector in the
        /// selected subtrees is gathered first and passed to IsNodeLinkedFromAnywhere for each
        /// selected non-link connector.
        /// </summary>
        private bool CheckDeletionForLinked()
        {
            NWN2ConversationConnectorCollection connectors = new NWN2ConversationConnectorCollection();

            foreach (GTLTreeNode item in this.root_GlacialTreeList.SelectedNodes)
            {
                NWN2ConversationConnector connector = item.Tag as NWN2ConversationConnector;
                if (connector != null)
                {
                    connectors.AddRange(NWN2ConversationConnectorCollection.FromSubtree(connector));
                }
            }
            
            foreach (GTLTreeNode item in this.root_GlacialTreeList.SelectedNodes)
            {
                NWN2ConversationConnector selConnector = item.Tag as NWN2ConversationConnector;
                if (selConnector != null && selConnector.Link == false && m_cConversation.IsNodeLinkedFromAnywhere(selConnector, connectors))
                {
                    DialogResult result = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_ConfirmDeleteLinkedMessage"),
                            OEILocalization.RMManager.GetString(this.GetType(), "String_Conversation_ConfirmCaption"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    // At most one warning is shown: the first Yes accepts the deletion for the
                    // whole selection and stops the search. No is the default button, so pressing
                    // Enter keeps the lines.
                    if (result == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            
            return true;
        }

        

        private void tsie_ExpandAll_Click(object sender, System.EventArgs e)
        {
            root_GlacialTreeList.ExpandAll();
        }

        private void tsie_CollapseAll_Click(object sender, System.EventArgs e)
        {
            root_GlacialTreeList.CollapseAll();
        }

        /// <summary>
        /// Expands or collapses each selected node together with its whole subtree, not just one
        /// level.
        /// </summary>
        private void tsie_ExpandSelectedItem_Click(object sender, System.EventArgs e)
        {
            foreach (GTLTreeNode item in root_GlacialTreeList.SelectedNodes)
            {
                item.ExpandAll();
            }
        }

        private void tsie_CollapseSelectedItem_Click(object sender, System.EventArgs e)
        {
            foreach (GTLTreeNode item in root_GlacialTreeList.SelectedNodes)
            {
                item.CollapseAll();
            }
        }

        /// <summary>
        /// Adds one new child per selected row, showing a separate dialog for each. A row whose Tag
        /// is not a connector, such as RootTreeNode, passes null, so AddNewLine uses its prompt for
        /// a line without a parent. Cancelling one dialog skips only that row.
        /// </summary>
        private void tsie_AddLine_Click(object sender, System.EventArgs e)
        {
            lock (this.m_cLock)
            {
                // The action is created before any edit and RecordModifiedState is called after
                // all of them, so one undo step covers every line added by this click.
                NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(this.Conversation);
            
                foreach (GTLTreeNode selItem in this.root_GlacialTreeList.SelectedNodes)
                {
                    NWN2ConversationConnector childConnector = AddNewLine(selItem.Tag as NWN2ConversationConnector);

                    // The parent row is repainted because its end-of-dialog marker and colouring
                    // depend on its child count.
                    if (childConnector != null && childConnector.Parent != null)
                    {
                        this.RefreshTreeItemForConnector(childConnector.Parent);
                    }
                }

                action.RecordModifiedState();
                action.OnRedo += new EventHandler(OnActionRedone);
                action.OnUndo += new EventHandler(OnActionAcitivity);
                OEIShared.Actions.ActionManager.Manager.AddAction(action);
            }
        }

        private void tsie_RemoveLine_Click(object sender, System.EventArgs e)
        {
            // Confirmation is asked only when something is selected. Either refusal cancels the
            // whole removal before the lock is taken or any state is recorded.
            if (root_GlacialTreeList.SelectedNodes.Count > 0)
            {
                if (!GetDeleteConfirmation() || !CheckDeletionForLinked())
                {
                    return;
                }
            }
            
            lock (this.m_cLock)
            {                
                NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(this.Conversation);

                //  keep track of items to delete
                List<GTLTreeNode> itemsToDelete = new List<GTLTreeNode>();
                foreach (GTLTreeNode item in root_GlacialTreeList.SelectedNodes)
                {
                    itemsToDelete.Add(item);
                }
                
                foreach (GTLTreeNode item in itemsToDelete)
                {
                    if (item.Tag != null)
                    {
                        NWN2ConversationConnector connector = item.Tag as NWN2ConversationConnector;
                        if (connector != null)
                        {
                            // The parent is captured before removal so its row can be repainted
                            // afterwards. For example, it shows the end-of-dialog marker once its
                            // last child is gone.
                            NWN2ConversationConnector parentConnector = connector.Parent;
                        
                            // Automatically created connectors are skipped here as well as in
                            // RemoveNode, so their parent rows are not repainted either.
                            if (!connector.AutomaticallyCreated)
                            {
                                this.RemoveNode(connector);

                                if (parentConnector != null)
                                {
                                    this.RefreshTreeItemForConnector(parentConnector);
                                }
                            }
                        }
                    }
                }

                action.RecordModifiedState();
                action.OnRedo += new EventHandler(OnActionRedone);
                action.OnUndo += new EventHandler(OnActionAcitivity);
                OEIShared.Actions.ActionManager.Manager.AddAction(action);
            }

        }

        /// <summary>
        /// Moves each selected connector one place up, first in the conversation data through
        /// Conversation.MoveUp and then in the tree. The tree node moves only when it is not
        /// already first; a row at index 2 is removed and reinserted at 1, while a row at index 0
        /// stays. Drawing is suspended for the whole batch, and EndUpdate is in finally so the list
        /// redraws even if a move throws.
        /// </summary>
        private void tsie_SortUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.root_GlacialTreeList.BeginUpdate();
                lock (this.m_cLock)
                {                
                    NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(this.Conversation);
                    foreach (GTLTreeNode selItem in this.root_GlacialTreeList.SelectedNodes)
                    {
                        NWN2ConversationConnector conn = selItem.Tag as NWN2ConversationConnector;

                        if (conn != null)
                        {
                            Conversation.MoveUp(conn);

                            GTLTreeNode parent = conn.TreeNode.Parent;
                            int index = parent.Nodes.IndexOf(conn.TreeNode);
                            if (index > 0)
                            {
                                conn.TreeNode.Remove();
                                index--;
                                parent.Nodes.Insert(index, conn.TreeNode);
                            }
                        }
                    }

                    action.RecordModifiedState();
                    action.OnRedo += new EventHandler(OnActionRedone);
                    action.OnUndo += new EventHandler(OnActionAcitivity);
                    OEIShared.Actions.ActionManager.Manager.AddAction(action);
                }
            }
            finally
            {
                this.root_GlacialTreeList.EndUpdate();
                this.root_GlacialTreeList.Invalidate();
            }
           
        }

        /// <summary>
        /// Mirrors tsie_SortUp_Click in the other direction. The tree node moves down one place
        /// unless it is already the last child of its parent; for example, index 1 of 3 becomes
        /// index 2, and index 2 stays.
        /// </summary>
        private void tsie_SortDown_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.root_GlacialTreeList.BeginUpdate();
                lock (this.m_cLock)
                {
                    
                    NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(this.Conversation);
                    foreach (GTLTreeNode selItem in this.root_GlacialTreeList.SelectedNodes)
                    {
                        NWN2ConversationConnector conn = selItem.Tag as NWN2ConversationConnector;

                        if (conn != null)
                        {
                            Conversation.MoveDown(conn);
                            GTLTreeNode parent = conn.TreeNode.Parent;
                            int index = parent.Nodes.IndexOf(conn.TreeNode);
                            if (index < parent.Nodes.Count - 1)
                            {
                                conn.TreeNode.Remove();
                                index++;
                                parent.Nodes.Insert(index, conn.TreeNode);
                            }
                        }
                    }
                    action.RecordModifiedState();
                    action.OnRedo += new EventHandler(OnActionRedone);
                    action.OnUndo += new EventHandler(OnActionAcitivity);
                    OEIShared.Actions.ActionManager.Manager.AddAction(action);
                }
            }
            finally
            {
                this.root_GlacialTreeList.EndUpdate();
                this.root_GlacialTreeList.Invalidate();
            }
            
        }

        /// <summary>
        /// Links display their target line's text and data, so after a property edit the connector
        /// is repainted and so is every link connector that Conversation.GetLinksToNode returns for
        /// its line.
        /// </summary>
        private void OnPropertyValueChange(object sender, NWN2PropertyValueChangedEventArgs e)
        {
            NWN2PropertyGrid grid = sender as NWN2PropertyGrid;

            foreach (NWN2ConversationConnector conn in grid.SelectedObjects)
            {
                RefreshTreeItemForConnector(conn);
                NWN2ConversationConnectorCollection links = Conversation.GetLinksToNode(conn.Line);
                foreach (NWN2ConversationConnector link in links)
                {
                    RefreshTreeItemForConnector(link);
                }
            }
         }

        /// <summary>
        /// Runs after the line text is edited. For each selected connector it calls the OnChanged
        /// callback when one is set, flags the line's text as changed since export, and repaints
        /// the connector and every link to its line. Selected objects that are not connectors are
        /// skipped.
        /// </summary>
        private void awm_Changed(object sender, System.EventArgs e)
        {
            foreach (object obj in propertyGrid.SelectedObjects)
            {
                NWN2ConversationConnector conn = obj as NWN2ConversationConnector;

                if (conn != null)
                {
                    if (conn.OnChanged != null)
                        conn.OnChanged();
                    conn.Line.HasTextChangedSinceExport = true;
                    RefreshTreeItemForConnector(conn);
                    NWN2ConversationConnectorCollection links = Conversation.GetLinksToNode(conn.Line);
                    foreach (NWN2ConversationConnector link in links)
                    {
                        RefreshTreeItemForConnector(link);
                    }
                }
              
            }
            // The word count is requested once after the loop, because the edited text changes it.
            this.RequestWordCount();
        }

    }
}

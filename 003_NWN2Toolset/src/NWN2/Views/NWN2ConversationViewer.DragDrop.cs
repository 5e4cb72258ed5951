using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset;
using NWN2Toolset.Actions;
using NWN2Toolset.Plugins;
using NWN2Toolset.NWN2;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Views;

using OEIShared.Actions;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.IO;

using OEILocalization;

using Demeanor;

using QWhale.Syntax;

using Microsoft.DirectX.AudioVideoPlayback;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// The control that will display conversations in the conversation editing area.
	/// </summary>
	public partial class NWN2ConversationViewer : UserControl, INWN2Viewer, OEIShared.UI.IClipboardSupport
	{
		/// <summary>
		/// Should we display DM designer comments on each node
		/// </summary>
		public bool ShowComments
		{
			set
			{
				m_bShowComments = value;
				RefreshTreeItems( RootTreeNode );
			}
			get
			{
				return m_bShowComments;
			}
		}

		/// <summary>
		/// Called when the play sound button is clicked - plays the sound of the first selected line
		/// </summary>
		private void ChecksItemNeedVOCheckedChanged(object sender, EventArgs e)
		{
			if (SelectedTreeNodes.Count == 0)
			{
				return;
			}

			GTLTreeNode node = SelectedTreeNodes[0] as GTLTreeNode;
			if (node.Tag == null)
			{
				return;
			}

			NWN2ConversationConnector conn = node.Tag as NWN2ConversationConnector;
			if (conn == null ||
				conn.Sound == null)
			{
				return;
			}

			if (m_cSoundResource != conn.Sound)
			{
				StopSound();
				StreamNodeTo(conn.Sound);
				m_cSoundResource = conn.Sound;
			}

			if (m_cAudio != null)
			{
				if (m_cAudio.Playing == true)
				{
					m_cAudio.Stop();
				}
			}
			else
			{
				try
				{
					m_cAudio = new Audio(tempPlayingSoundFileName, false);
				}
				catch (Exception ex)
				{
					OEIExceptionLogger.LogException(ex);
					MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒼᓘᓞᓗᓍᒹᓛᓎᓟᓒᓎᓠᓎᓛᓈᒹᓛᓎᓟᓒᓎᓠᒽᓊᓛᓐᓎᓝᓈᒶᓎᓜᓜᓊᓐᓎᓋᓘᓡ")), RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			

			if (m_cAudio != null)
			{
				m_cAudio.Play();
			}
		}

		// callback for toggling comments
		private void ToggleCommentsClick(object sender, EventArgs e)
		{
			ShowComments = !ShowComments;
			buttonItem11.Checked = ShowComments;
		}

		private void SearchToolMenuItemClick(object sender, EventArgs e)
		{
			// create and show
			m_cSearchDialog = new NWN2ConversationSearchDialog( ParentForm );
			m_cSearchDialog.Show();
		}

		//The CheckStateChange event handler for the GlacialTreeList control
		private void ChecksTreeListCheckStateChange(object sender, GlacialComponents.Controls.GlacialTreeList.GTLEventArgs e)
		{
			if (VOCheckboxUpdating == true)
			{
				return;
			}

			try
			{
				VOCheckboxUpdating = true;

				NWN2ConversationConnector connector = e.TreeNode.Tag as NWN2ConversationConnector;

				if (connector == null)
				{
					return;
				}

				lock(m_cLock)
				{
					NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);

					int recordColumn = root_GlacialTreeList.Columns.GetColumnIndex( StringEncryptor.ᐁ("ᒷᓎᓎᓍᓜᒿᒸ") );
					int recordVOColumn = root_GlacialTreeList.Columns.GetColumnIndex( StringEncryptor.ᐁ("ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ") );

					if (e.Column == recordColumn)
					{
						connector.NeedsVO = !connector.NeedsVO;
					}
					else if (e.Column == recordVOColumn)
					{
						connector.VONeedsToBeRecorded = !connector.VONeedsToBeRecorded;
					}

					RefreshTreeItemForConnector(connector);
					propertyGrid.Refresh();

					act.RecordModifiedState();

					act.OnRedo += new EventHandler(OnActionRedone);
					act.OnUndo += new EventHandler(OnActionAcitivity);

					ActionManager.Manager.AddAction(act);
				}
			}
			finally
			{
				VOCheckboxUpdating = false;
			}
		}

		/// <summary>
		/// Called when one of the keys is pressed in the view - for handling shortcut key behavior
		/// </summary>
		private void ConversationTreeKeyUp(object sender, KeyEventArgs e)
		{
		}
		
		/// <summary>
		/// Called when we are to start dragging nodes
		/// </summary>
		private void TreeListDragStart(object sender, GTLEventArgs e)
		{
			// only allow cutting in dialog editing mode
			if (!CanCut)
			{
				return;
			}
		
			// save out our nodes now
			NWN2ConversationConnectorCollection col = null; 
			DraggingTreeNodes = CreateClipboardObject(out col, out DraggingConnectors, false);
			DragDropHasAddedNodeAlready = false;

			root_GlacialTreeList.HotNodeTracking = true;
			DragDropEffects effectPerformed = root_GlacialTreeList.DoDragDrop(col, DragDropEffects.Copy | DragDropEffects.Move );
			root_GlacialTreeList.HotNodeTracking = false;

			if (effectPerformed == DragDropEffects.Move)
			{
				// a move operation
				if (!DragDropHasAddedNodeAlready)
				{
					// we are the drag source, and we didn't drop back onto ourselves - therefore, we have to delete the nodes that we were dragging!
					foreach (object connObj in DraggingConnectors)
					{
						RemoveNode(connObj as NWN2ConversationConnector);
					}
				}

			}

			// reset our state
			DraggingTreeNodes = null;
			DraggingConnectors = null;
		}

		/// <summary>
		/// Called when the user drag and drops a connector tree node onto a valid spot to drop it
		/// </summary>
		private void ChecksTreeListDragDrop(object sender, DragEventArgs e)
		{
			Point pt = new Point( e.X, e.Y );
			pt = root_GlacialTreeList.PointToClient( pt );
			GTLTreeNode dropDestination = root_GlacialTreeList.GetNodeAt( pt.X, pt.Y );
			if (dropDestination == null)
			{
				return;
			}

			if (!e.Data.GetDataPresent( NWN2ConversationConnectorCollection.ClipboardFormat.Name ))
			{
				return;
			}

			if ((ModifierKeys & Keys.Control) == 0 &&
				(ModifierKeys & Keys.Shift) == 0 &&
				MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓝᓛᓎᓎᒵᓒᓜᓝᒻᓎᓜᓞᓕᓝᓜᓈᒭᓛᓊᓐᒭᓛᓘᓙᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")), RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
				e.Effect = DragDropEffects.None;
				return;
			}

			// grab the connector collection from our clipboard
			NWN2ConversationConnectorCollection collection = (NWN2ConversationConnectorCollection) e.Data.GetData( NWN2ConversationConnectorCollection.ClipboardFormat.Name );
			collection = CommonUtils.SerializationClone( collection ) as NWN2ConversationConnectorCollection;

			NWN2ConversationConnector destinationConnector = dropDestination.Tag as NWN2ConversationConnector;
			NWN2ConversationConnector destParent = null;
			if (destinationConnector != null)
			{
				destParent = destinationConnector.TreeNode.Parent.Tag as NWN2ConversationConnector;
			}

			try
			{
				// update our state
				this.root_GlacialTreeList.BeginUpdate();

				lock(m_cLock)
				{
					NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);
					if (collection.Count > 0 &&
						e.Effect == DragDropEffects.Move &&
						collection[0].ConnectorID.ConversationHash == Conversation.GetDataHashCode())
					{
						// a move operation
						DragDropHasAddedNodeAlready = true;

						// we are the drag source, and we dropped back onto ourselves - therefore, we have to reparent the nodes
						foreach (NWN2ConversationConnector conn in DraggingConnectors)
						{
							// need to manually parent to point to the new parent
							if (conn.TreeNode != null)
							{
								try
								{
									if (conn.TreeNode != null && conn.TreeNode.GlacialTreeList != null)
									{
										conn.TreeNode.Selected = false;
										conn.TreeNode.Remove();
									}
								}
								catch(Exception ex)
								{
									MessageBox.Show( ex.ToString() );
								}

								conn.TreeNode = null;
							}

							Conversation.ReparentNode( conn, dropDestination.Tag != null ? (dropDestination.Tag as NWN2ConversationConnector).Line : null );
							CreateTreeNodeForConnector(conn, dropDestination.Tag != null ? (dropDestination.Tag as NWN2ConversationConnector).TreeNode : RootTreeNode, true);
							RefreshTreeItems(conn.TreeNode);
						
						}


						ArrayList assignedGUIDs = new ArrayList();
						if (destParent != null)
						{
							destParent.Line.GenerateNewGUIDsRecursive( assignedGUIDs );
						}
						Conversation.UpdateMainQuestionNodeDependents();

						act.RecordModifiedState();

						act.OnRedo += new EventHandler(OnActionRedone);
						act.OnUndo += new EventHandler(OnActionAcitivity);

						ActionManager.Manager.AddAction(act);
						return;
					}
					else
					{
						// install the connector as a child of the specified node
						ArrayList assignedGUIDs = new ArrayList();
						foreach (NWN2ConversationConnector connector in collection)
						{
							if (connector.Link == false)
							{
								connector.Line.GenerateNewGUIDsRecursive( assignedGUIDs );
							}

							// need to do this before we parent it up
							connector.FixupLinkRecursive( Conversation, NWN2ConversationConnectorCollection.FromSubtrees(collection) );
						}
						foreach (NWN2ConversationConnector connector in collection)
						{
							if (connector.Link == false)
							{
								connector.Line.FixupGUIDsAndMQNRecursive( assignedGUIDs );
							}

							Conversation.InsertChild( dropDestination.Tag as NWN2ConversationConnector, connector );
						}
						foreach (NWN2ConversationConnector connector in collection)
						{
							if (connector.Link == false)
							{
								Conversation.SetupMainQuestionNodeRecursive( connector.Line );
							}
						}
					}

					Conversation.UpdateMainQuestionNodeDependents();
					
					act.RecordModifiedState();

					act.OnRedo += new EventHandler(OnActionRedone);
					act.OnUndo += new EventHandler(OnActionAcitivity);

					ActionManager.Manager.AddAction(act);
				}
			}
			finally
			{
				// process the changes now
				this.root_GlacialTreeList.EndUpdate();
				this.root_GlacialTreeList.Invalidate();
			}
		}


		/// <summary>
		/// Called when the user has entered our viewer and dragged with the intent to actually drop something on us
		/// </summary>
		private void ChecksTreeListDragEnter(object sender, DragEventArgs e)
		{
		
		}

		/// <summary>
		/// Called repeatedly when the user is hovering a drag over our viewer, to determine if drop should be allowed or not at the particular location
		/// </summary>
		private void ChecksTreeListDragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;

			Point pt = root_GlacialTreeList.PointToClient( new Point( e.X, e.Y ) );
			GTLCoords coords = root_GlacialTreeList.InterpretCoords( pt.X, pt.Y );
			if (coords.Node == null)
			{
				return;
			}

			// can't drop ONTO links
			NWN2ConversationConnector conn = coords.Node.Tag as NWN2ConversationConnector;
			if (conn != null && conn.Link)
			{
				return;
			}

			// is the data present that we need?
			if (e.Data.GetDataPresent( NWN2ConversationConnectorCollection.ClipboardFormat.Name ))
			{
				// only allow drops that make sense
				bool bValidDrop = true;

				// cannot drop on anything underneath the start of the drag operation; nodes dragged in
				// from another viewer have no tree nodes here, so only their connectors are checked
				IEnumerable dragged = DraggingTreeNodes != null ? (IEnumerable)DraggingTreeNodes : (IEnumerable)e.Data.GetData( NWN2ConversationConnectorCollection.ClipboardFormat.Name );
				foreach (object oDragged in dragged)
				{
					GTLTreeNode node = oDragged as GTLTreeNode;
					if (node != null && (coords.Node == node || CommonUtils.IsTreeNodeUnderneath(coords.Node, node) == true))
					{
						bValidDrop = false;
						break;
					}

					NWN2ConversationConnector connSrc = node != null ? node.Tag as NWN2ConversationConnector : oDragged as NWN2ConversationConnector;
					if (conn != null)
					{
						if (conn.IsCompatibleChild(connSrc) == false)
						{
							bValidDrop = false;
							break;
						}
					}
					else
					{
						if (connSrc.Type == NWN2ConversationConnectorType.Reply)
						{
							bValidDrop = false;
							break;
						}
					}
				}

				if ((e.KeyState & 8) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					if (bValidDrop)
					{
						e.Effect = DragDropEffects.Copy;
						return;
					}
				}
				
				if ((e.AllowedEffect & DragDropEffects.Move) != 0)
				{
					if (bValidDrop)
					{
						e.Effect = DragDropEffects.Move;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Called to optionally indicate some UI feedback during a drag / drop operation.  Tells windows we want it to do what it does by default for cursor display
		/// </summary>
		private void ChecksTreeListGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			e.UseDefaultCursors = true;
		}

		/// <summary>
		/// Called to determine if we should continue with the drag operation or not
		/// </summary>
		private void ChecksTreeListQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed)
			{
				e.Action = DragAction.Cancel;
			}
			else if ((e.KeyState & 1) == 0)		// left mouse button not down
			{
				// drop
				e.Action = DragAction.Drop;
			}
			else
			{
				// continue drag operation
				e.Action = DragAction.Continue;
			}
		}

		/// <summary>
		/// Called when we are to install new connector - must be spread out as a message to our owner
		/// </summary>
		/// <param name="conversation">Sender's conversation</param>
		/// <param name="e">The connectors being installed</param>
		private void ConversationInstallConnector( NWN2GameConversation conversation, NWN2ConversationConnectorEventArgs e )
		{
			foreach (NWN2ConversationConnector conn in e.Connectors)
			{
				int index = 0;
				if (conn.Parent != null)
				{
					index = conn.Parent.Line.Children.IndexOf( conn );
				}
				else
				{
					index = conversation.StartingList.IndexOf( conn );
				}

				CreateTreeNodeForConnector(conn, conn.Parent == null ? this.RootTreeNode : conn.Parent.TreeNode, false, index);
				RefreshTreeItems( conn.Parent == null ? conn.TreeNode : conn.Parent.TreeNode);
			}
		}

		/// <summary>
		/// Called when we are to delete a connector and all of it's children - must be spread out as a message to our owner
		/// </summary>
		private void ConversationDeleteConnector( NWN2GameConversation conversation, NWN2ConversationConnectorEventArgs e )
		{
			try
			{
				this.root_GlacialTreeList.BeginUpdate();

				// hack - remove all nodes in the same selection as us
				ArrayList selectedNodes = new ArrayList();
				foreach (NWN2ConversationConnector conn in e.Connectors)
				{
					selectedNodes.Add( conn.TreeNode );
				}

				// now when were removing nodes...if we attempt to access a node that is in the selected nodes collection prior to being removed
				// a nasty exception will be thrown - therefore, we cannot remove the selected nodes first if they are also slated for individual removal
				foreach (NWN2ConversationConnector conn in e.Connectors)
				{
					if (selectedNodes.Contains( conn.TreeNode ))
					{
						try
						{
							if (conn.TreeNode != null && conn.TreeNode.GlacialTreeList != null)
							{
								conn.TreeNode.Selected = false;
								conn.TreeNode.Remove();
							}
						}
						catch(Exception ex)
						{
							MessageBox.Show( ex.ToString() );
						}
					}
				}

				RefreshTreeItems( RootTreeNode );

				// select the first node found
				SelectNode( RootTreeNode );
				root_GlacialTreeList.Focus();
			}
			catch (Exception ex)
			{
				MessageBox.Show( ex.ToString() );
			}
			finally
			{
				this.root_GlacialTreeList.EndUpdate();
				this.root_GlacialTreeList.Invalidate();
			}
		}

		/// <summary>
		/// Makes node the only selected and the focused node, scrolled into view
		/// </summary>
		private void SelectNode( GTLTreeNode node )
		{
			root_GlacialTreeList.ClearSelection();
			node.Selected = true;
			root_GlacialTreeList.FocusedNode = node;
			node.EnsureVisible();
		}

		/// <summary>
		/// Called when the user tells the editor to set the selected nodes as anchored to a main question node
		/// </summary>
		private void SetMQNodeAnchorClick(object sender, EventArgs e)
		{
			if (InitialPropertyGridConversationLine == null)
			{
				return;
			}

			// must be lock at this level because serialization may interfere with us!
			lock(m_cLock)
			{
				// record our state
				NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);
				foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
				{
					NWN2ConversationConnector conn = node.Tag as NWN2ConversationConnector;
					if (conn != null &&
						conn.Link == false)
					{
						if (InitialPropertyGridConversationLine.OwningConnector.Type == NWN2ConversationConnectorType.Reply &&
							conn.Type != NWN2ConversationConnectorType.Reply)
						{
							// skip this one
							continue;
						}

						Conversation.SetMainQuestionNodeForLine( conn.Line, InitialPropertyGridConversationLine );
						RefreshTreeItemForConnector( conn );
					}
				}
				act.RecordModifiedState();

				act.OnRedo += new EventHandler(OnActionRedone);
				act.OnUndo += new EventHandler(OnActionAcitivity);

				ActionManager.Manager.AddAction(act);
			}
		}

		/// <summary>
		/// Called when the user tells us to make the selected nodes not an MQ node dependent at all
		/// </summary>
		private void ClearMQNodeAnchorClick(object sender, EventArgs e)
		{
			// must be lock at this level because serialization may interfere with us!
			lock(m_cLock)
			{
				NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);
				foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
				{
					NWN2ConversationConnector conn = node.Tag as NWN2ConversationConnector;
					if (conn != null &&
						conn.Link == false)
					{
						Conversation.SetMainQuestionNodeForLine( conn.Line, null );
						RefreshTreeItems( conn.TreeNode );
					}
				}
				act.RecordModifiedState();

				act.OnRedo += new EventHandler(OnActionRedone);
				act.OnUndo += new EventHandler(OnActionAcitivity);

				ActionManager.Manager.AddAction(act);
			}
		}

		/// <summary>
		/// Menu handler that anchors the selected nodes to the main question node
		/// </summary>
		private void SetMQNodeAnchorMenuClick(object sender, EventArgs e)
		{
			SetMQNodeAnchorClick(sender, e);
		}

		/// <summary>
		/// Menu handler that clears the main question node anchor of the selected nodes
		/// </summary>
		private void ClearMQNodeAnchorMenuClick(object sender, EventArgs e)
		{
			ClearMQNodeAnchorClick(sender, e);
		}

		/// <summary>
		/// Handler for an action being undone
		/// </summary>
		private void OnActionAcitivity(object sender, EventArgs e)
		{
			RefreshResults();
		}

		/// <summary>
		/// Handler for an action being redone
		/// </summary>
		private void OnActionRedone(object sender, EventArgs e)
		{
			RefreshResults();
		}

		/// <summary>
		/// Are any of the main viewer tree nodes selected (not the root tree node?)
		/// </summary>
		public bool IsRealNodeSelected
		{
			get
			{
				return (root_GlacialTreeList.SelectedNodes.Count > 0 && root_GlacialTreeList.SelectedNodes.Contains( RootTreeNode ) == false );
			}
		}

		/// <summary>
		/// Is one and only one tree node selected
		/// </summary>
		public bool IsOneRealNodeSelected
		{
			get
			{
				return (root_GlacialTreeList.SelectedNodes.Count == 1 && root_GlacialTreeList.SelectedNodes[0] != RootTreeNode);
			}
		}

		/// <summary>
		/// Returns the array of tree nodes that are selected
		/// </summary>
		public ArrayList SelectedTreeNodes
		{
			get
			{
				return root_GlacialTreeList.SelectedNodes;
			}
		}

		/// <summary>
		/// Returns the tree node that is the root node.  Do not delete this node!
		/// </summary>
		public GTLTreeNode TreeRootNode
		{
			get
			{
				return RootTreeNode;
			}
		}

		/// <summary>
		/// Record add anim tag button clicked
		/// </summary>
		private void ToolStripButtonAddClick( object sender, System.EventArgs e )
		{
			if (Conversation == null)
			{
				return;
			}

			string tag = AnimTagName.Text;
			if (tag == string.Empty)
			{
				return;
			}

			if (AnimTagList.Items.ContainsKey( tag ))
			{
				MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒪᓍᓍᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")));
				return;
			}

			lock(m_cLock)
			{
				NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);

				ListViewItem item = new ListViewItem(tag);
				item.Name = tag;
				item.Tag = tag;
				AnimTagList.Items.Add( item );

				Conversation.AddAnimTag( tag );
				AnimTagName.Text = string.Empty;

				act.RecordModifiedState();

				act.OnRedo += new EventHandler(OnActionRedone);
				act.OnUndo += new EventHandler(OnActionAcitivity);

				ActionManager.Manager.AddAction(act);
			}
		}

		/// <summary>
		/// Record remove tag button clicked
		/// </summary>
		private void ToolStripButtonRemoveClick( object sender, System.EventArgs e )
		{
			if (Conversation == null)
			{
				return;
			}

			if (AnimTagList.SelectedItems.Count == 0)
			{
				MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒻᓎᓖᓘᓟᓎᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")));
				return;
			}

			// remove any specials that are in our selection
			foreach (ListViewItem item in AnimTagList.SelectedItems)
			{
				if (item.Name == StringEncryptor.ᐁ("ᒥᒸᓀᒷᒮᒻᒧ") ||
					item.Name == StringEncryptor.ᐁ("ᒥᒹᒵᒪᓂᒮᒻᒧ"))
				{
					item.Selected = false;
				}
			}
			if (AnimTagList.SelectedItems.Count == 0)
			{
				return;
			}

			string message = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒻᓎᓖᓘᓟᓎᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᓜᒶᓎᓜᓜᓊᓐᓎ"));
			for (int i = 0; i < AnimTagList.SelectedItems.Count; i++)
			{
				ListViewItem item = AnimTagList.SelectedItems[i];
				string str = item.Name;
				message += str + StringEncryptor.ᐁ("ᑳ");
			}

			// confirm they want to do this
			DialogResult result = MessageBox.Show(message, StringEncryptor.ᐁ(""), MessageBoxButtons.YesNo);

			if (result == DialogResult.Yes)
			{
				lock(m_cLock)
				{
					NWN2ConversationRecordStateAction act = new NWN2ConversationRecordStateAction(Conversation);

					while (AnimTagList.SelectedItems.Count > 0)
					{
						ListViewItem item = AnimTagList.SelectedItems[0];

						bool needsConfirm = false;
						bool wasDeclined = false;

						// search our lines
						foreach (NWN2ConversationLine line in Conversation.Entries)
						{
							if (line.HasAnimDataForTag( item.Name ))
							{
								if (needsConfirm == false)
								{
									// confirm they want to do this
									message = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒻᓎᓖᓘᓟᓎᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᓜᒶᓎᓜᓜᓊᓐᓎᒛ"));
									message += item.Name;
									message += RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒻᓎᓖᓘᓟᓎᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᒼᓝᓛᓒᓗᓐ"));

									result = MessageBox.Show(message, RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo);
									if (result == DialogResult.Yes)
									{
										needsConfirm = true;
									}
									else
									{
										wasDeclined = true;
										break;
									}
								}

								// clear the tag data
								line.ClearAnimData( item.Name );
							}
						}
						// search our replies
						if (wasDeclined == false)
						{
							// search our lines
							foreach (NWN2ConversationLine line in Conversation.Replies)
							{
								if (line.HasAnimDataForTag( item.Name ))
								{
									if (needsConfirm == false)
									{
										// confirm they want to do this
										message = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᓋᒻᓎᓖᓘᓟᓎᒪᓗᓒᓖᒽᓊᓐᓈᒬᓕᓒᓌᓔᓈᓜᒶᓎᓜᓜᓊᓐᓎᒜ"));

										result = MessageBox.Show(message, RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.YesNo);
										if (result == DialogResult.Yes)
										{
											needsConfirm = true;
										}
										else
										{
											wasDeclined = true;
											break;
										}
									}

									// clear the tag data
									line.ClearAnimData( item.Name );
								}
							}
						}

						if (wasDeclined == false)
						{
							Conversation.RemoveAnimTag( item.Name );
							AnimTagList.Items.Remove( item );
						}
						else
						{
							item.Selected = false;
						}
					}

					act.RecordModifiedState();

					act.OnRedo += new EventHandler(OnActionRedone);
					act.OnUndo += new EventHandler(OnActionAcitivity);

					ActionManager.Manager.AddAction(act);
				}
			}
		}

	}
}

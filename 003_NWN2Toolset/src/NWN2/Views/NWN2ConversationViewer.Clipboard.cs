/*
 * Saves and closes a conversation viewer, routes clipboard commands, counts words in the
 * background and rebuilds the conversation tree. Cut, Copy and Paste first check focus: if the
 * tree list has it, they act on the selected tree nodes, and otherwise they hand off to a focused
 * NWN2ScriptFunctorCollectionControl. Cut and Paste hold m_cLock while editing and register an
 * undo action afterwards; Copy takes no lock. A word-count thread waits on m_cTreeEvent,
 * RequestWordCount signals it, and Close aborts it. RefreshResults clears the tree list and
 * rebuilds it from the conversation's starting list below a root placeholder node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.UI;
using OEIShared.Actions;

using NWN2Toolset;
using NWN2Toolset.Actions;

using NWN2Toolset.Data;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.UI;


using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;

namespace NWN2Toolset.NWN2.Views
{
	public partial class NWN2ConversationViewer : System.Windows.Forms.UserControl, INWN2Viewer, IClipboardSupport
	{
		#region INWN2Viewer Members


		public void OnViewerFocused()
		{
			//
			// Not something that has to be done for conversations.
			//
		}

		/// <summary>
		/// Version control is consulted only for manual saves; autosaves serialize directly and
		/// return globalResult unchanged.
		/// </summary>
		public OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult globalResult)
		{
			try
			{
				// Cleared on entry so that Close reads the outcome of this save alone.
				m_bSaveFailed = false;
				if (!bAutoSave)
				{
					// When version control refuses the save, nothing is serialized and the
					// caller's result comes back untouched, with m_bSaveFailed still false.
					if (!NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
					{
						return globalResult;
					}
				}
				
				Conversation.OEISerialize(bAutoSave);
				
				if(!bAutoSave)
				{
					// The manager's return value replaces the value passed in, and that value is
					// what the caller gets back.
					globalResult =  NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, globalResult);
				}
			}
			catch (Exception e)
			{
				// Any failure, including from version control, is shown to the user and recorded
				// for Close; the save returns the caller's result.
				MessageBox.Show(e.ToString());
				m_bSaveFailed = true;
			}

			return globalResult;
		}

		/// <summary>
		/// Copies the visibility and width of sixteen named columns into the shared conversation
		/// preferences. Columns are looked up by their exact names, so a new column needs its own
		/// visibility line and its own width line here.
		/// </summary>
		void SaveConversationPreferences()
		{
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Text"] = root_GlacialTreeList.Columns["Text"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Type"] = root_GlacialTreeList.Columns["Type"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Character"] = root_GlacialTreeList.Columns["Character"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Portrait"] = root_GlacialTreeList.Columns["Portrait"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Animation"] = root_GlacialTreeList.Columns["Animation"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Animation Length"] = root_GlacialTreeList.Columns["Animation Length"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Sound"] = root_GlacialTreeList.Columns["Sound"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Sound Length"] = root_GlacialTreeList.Columns["Sound Length"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Delay"] = root_GlacialTreeList.Columns["Delay"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Conditional Script"] = root_GlacialTreeList.Columns["Conditional Script"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Success Action"] = root_GlacialTreeList.Columns["Success Action"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Failure Action"] = root_GlacialTreeList.Columns["Failure Action"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Scripted Conversation Actions"] = root_GlacialTreeList.Columns["Scripted Conversation Actions"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["ID"] = root_GlacialTreeList.Columns["ID"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Meta Data"] = root_GlacialTreeList.Columns["Meta Data"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible["Metadata + Conversation Actions"] = root_GlacialTreeList.Columns["Metadata + Conversation Actions"].Visible;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Text"] = root_GlacialTreeList.Columns["Text"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Type"] = root_GlacialTreeList.Columns["Type"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Character"] = root_GlacialTreeList.Columns["Character"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Portrait"] = root_GlacialTreeList.Columns["Portrait"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Animation"] = root_GlacialTreeList.Columns["Animation"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Animation Length"] = root_GlacialTreeList.Columns["Animation Length"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Sound"] = root_GlacialTreeList.Columns["Sound"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Sound Length"] = root_GlacialTreeList.Columns["Sound Length"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Delay"] = root_GlacialTreeList.Columns["Delay"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Conditional Script"] = root_GlacialTreeList.Columns["Conditional Script"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Success Action"] = root_GlacialTreeList.Columns["Success Action"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Failure Action"] = root_GlacialTreeList.Columns["Failure Action"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Scripted Conversation Actions"] = root_GlacialTreeList.Columns["Scripted Conversation Actions"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["ID"] = root_GlacialTreeList.Columns["ID"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Meta Data"] = root_GlacialTreeList.Columns["Meta Data"].Width;
			NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth["Metadata + Conversation Actions"] = root_GlacialTreeList.Columns["Metadata + Conversation Actions"].Width;
		}

		/// <summary>
		/// Returns false when the user cancels or a save fails. A failed save returns at once and
		/// skips the teardown below.
		/// </summary>
		public bool Close(bool bAttemptToSave)
		{
			// Stays true unless the user answers Cancel. An exception is shown to the user, and
			// whatever bOK holds at that point is returned.
			bool bOK = true;
			try
			{
				// Done before the prompt, so the column layout is stored whatever the user
				// answers.
				SaveConversationPreferences();


				// The prompt appears only when a save was requested and the conversation has
				// unsaved changes. Answering No drops the changes and closing goes on.
				if (bAttemptToSave && Conversation.HasChanged)
				{
					DialogResult result = MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(),"SaveBeforeClosing"), OEILocalization.RMManager.GetString(this.GetType(),"SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Yes)
					{
						// A refused save still lets the viewer close; a failed one keeps it open, so
						// its changes are not lost.
						SaveContents(false, OEIMessageBoxResult.None);
						if (m_bSaveFailed)
						{
							return false;
						}
					}
					else if (result == DialogResult.Cancel)
					{
						bOK = false;
					}
				}

				//We are closing, kill the word count thread
				if (m_cTreeThread != null)
				{
					// Abort raises ThreadAbortException inside DoWordCounting, which catches it
					// and returns. Setting the field to null afterwards makes RequestWordCount do
					// nothing from then on.
					m_cTreeThread.Abort();
					m_cTreeThread = null;
				}

				if (!CommonUtils.DesignMode)
				{
					// ConversationViewerPreferencesChanged is reached through the type, so it is a
					// static event. It keeps a reference to this viewer until the handler is
					// removed.
					NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged -= OnConversationViewerPreferencesChanged;

					m_cConversation.NameChanged -= OnConversationNameChanged;

					m_cConversation.ConnectorAdded -= ConversationInstallConnector;
					m_cConversation.ConnectorRemoved -= ConversationDeleteConnector;

				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}

			return bOK;
		}

		#endregion

		
		#region IClipboardSupport Members

		/// <summary>
		/// When the tree list has focus, cutting needs a real, non-root node to be selected.
		/// Otherwise the focused functor collection control decides, and with neither, the answer
		/// is false.
		/// </summary>
		public bool CanCut
		{
			get
			{
				Control c = null;
				if (root_GlacialTreeList.Focused)
				{
					return IsRealNodeSelected;
				}
				else if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
				{
					NWN2ScriptFunctorCollectionControl collectionControl = c as NWN2ScriptFunctorCollectionControl;
					return collectionControl.CanCut;
				}

				return false;
			}
		}

		public bool CanCopy
		{
			get
			{
                return CanCut; // Same conditions as cut
			}
		}

		/// <summary>
		/// For the tree, only the presence of the connector-collection clipboard format is checked.
		/// Whether the pasted items fit under the target is decided later in PasteToTree, so a
		/// permitted paste can still insert nothing.
		/// </summary>
		public bool CanPaste
		{
			get
			{
				Control c = null;
				if (root_GlacialTreeList.Focused)
				{
					IDataObject iData = Clipboard.GetDataObject();

					// Check if it is of the type of the database format and if not return.
					if ((iData == null)
						|| (!iData.GetDataPresent(NWN2ConversationConnectorCollection.ClipboardFormat.Name)))
					{
						return false;
					}

					return true;
				}
				else if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
				{
					NWN2ScriptFunctorCollectionControl collectionControl = c as NWN2ScriptFunctorCollectionControl;
					return collectionControl.CanPaste;
				}

				return false;
			}
		}

		/// <summary>
		/// For each selected node other than the root placeholder, adds a replica of its connector
		/// and subtree to oOutCopy, adds the original connector to oOriginalCopies and adds the
		/// tree node to the returned list. The three collections keep the same order.
		/// </summary>
		private ArrayList CreateClipboardObject(out NWN2ConversationConnectorCollection oOutCopy, out NWN2ConversationConnectorCollection oOriginalCopies, bool bLinkData)
		{
			oOutCopy = new NWN2ConversationConnectorCollection();
			oOriginalCopies = new NWN2ConversationConnectorCollection();

			ArrayList treeNodeForCut = new ArrayList();

			NWN2ConversationConnector cConnector;
			foreach(GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
			{
				// The root placeholder has no connector in its Tag, so it is skipped.
				if(node != RootTreeNode)
				{
					cConnector = node.Tag as NWN2ConversationConnector;
					
					// Create the copy of the node object, with sub nodes
					oOutCopy.Add(NWN2ConversationConnector.Replicate(cConnector, Conversation, bLinkData));

					// Create an array of original objects to be used for later reattachment to the tree,
					//   in the case that the 'paste' which follows this 'copy' target the same conversation...
					oOriginalCopies.Add(cConnector);

					treeNodeForCut.Add(node);
				}
			}

			return treeNodeForCut;
		}

		/// <summary>
		/// m_cLock keeps the word-count thread from reading the conversation while nodes are
		/// removed.
		/// </summary>
		public void Cut()
		{
			lock (m_cLock)
			{
				using (OEIWaitCursor waitcursor = new OEIWaitCursor())
				{
					// The undo action is created before the change. RecordModifiedState is called
					// after the change, and only then is the action registered.
					NWN2ConversationRecordStateAction cAction = new NWN2ConversationRecordStateAction(Conversation);

					// Uses ContainsFocus, which also counts child controls, whereas CanCut tests
					// Focused on the tree list itself.
					if (root_GlacialTreeList.ContainsFocus)
					{
						DeleteTreeSelection();

						cAction.RecordModifiedState();
						cAction.OnRedo += OnActionRedone;
						cAction.OnUndo += OnActionAcitivity;
						ActionManager.Manager.AddAction(cAction);
					}
					else
					{
						Control c = null;
						if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
						{
							DeleteCollectionControlSelection();

							cAction.RecordModifiedState();
							cAction.OnRedo += OnActionRedone;
							cAction.OnUndo += OnActionAcitivity;
							ActionManager.Manager.AddAction(cAction);
						}
					}
				}
			}
		}
        void DeleteTreeSelection()
        {
            // Puts the selection on the clipboard and then removes each selected connector from
            // the conversation. The conversation is edited directly, and the tree list is only
            // wrapped in BeginUpdate and EndUpdate around the removals.
            if (!IsRealNodeSelected)
            {
                return; // no selection
            }

            // Cut the selection to the clipboard
            Copy();

            try
            {
                root_GlacialTreeList.BeginUpdate();

                // Delete the selection
                NWN2ConversationConnector oGTLUITreeNode;
                foreach (GTLTreeNode node in root_GlacialTreeList.SelectedNodes)
                {
                    oGTLUITreeNode = node.Tag as NWN2ConversationConnector;
                    // A null Tag, such as the one on the root placeholder when it is part of a
                    // multi-selection, is skipped.
                    if (oGTLUITreeNode != null)
                    {
                        m_cConversation.RemoveNode(oGTLUITreeNode);
                    }
                }
            }
            finally
            {
                // Runs in finally, so the tree list resumes drawing even if a removal throws.
                root_GlacialTreeList.EndUpdate();
                root_GlacialTreeList.Invalidate();
            }
        }
        void DeleteCollectionControlSelection()
        {
            Control c = null;
            if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
            {
                NWN2ScriptFunctorCollectionControl collectionControl = c as NWN2ScriptFunctorCollectionControl;
                collectionControl.Cut(); // ScriptFunctorCollection has no delete method, only cut, so we're reusing cut.
            }
        }

		/// <summary>
		/// Takes no lock. DeleteTreeSelection calls it while Cut already holds m_cLock.
		/// </summary>
		public void Copy()
		{
			using (OEIWaitCursor waitcursor = new OEIWaitCursor())
			{
				if (root_GlacialTreeList.ContainsFocus)
				{
					CopyTreeSelection();
				}
				else
				{
					Control c = null;
					if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
					{
						CopyCollectionControlSelection();
					}
				}
			}
		}
        /// <summary>
        /// Puts the replicas, made with link data included, on the clipboard under the
        /// connector-collection format, leaving the live connectors in place.
        /// </summary>
        void CopyTreeSelection()
        {
            NWN2ConversationConnectorCollection oOutCollection = null, oDummyCollection = null;

            // Prep the copy object.
            CreateClipboardObject(out oOutCollection, out oDummyCollection, true);

            // Copy to the clipboard
            IDataObject iData = new DataObject(NWN2ConversationConnectorCollection.ClipboardFormat.Name, oOutCollection);
            // Passing true asks Windows Forms to keep the data on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(iData, true);
        }

        void CopyCollectionControlSelection()
        {
            Control c = null;
            if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
            {
                NWN2ScriptFunctorCollectionControl collectionControl = c as NWN2ScriptFunctorCollectionControl;
                collectionControl.Copy();
            }
        }

		/// <summary>
		/// Uses the same lock and undo pattern as Cut: the undo action is created first, the paste
		/// happens, and then the state is recorded and the action registered.
		/// </summary>
		public void Paste()
		{
			lock (m_cLock)
			{
				using (OEIWaitCursor waitcursor = new OEIWaitCursor())
				{
					NWN2ConversationRecordStateAction cAction = new NWN2ConversationRecordStateAction(Conversation);

					if (root_GlacialTreeList.ContainsFocus)
					{
						PasteToTree();

						cAction.RecordModifiedState();
						cAction.OnRedo += OnActionRedone;
						cAction.OnUndo += OnActionAcitivity;
						ActionManager.Manager.AddAction(cAction);
					}
					else
					{
						Control c = null;
						if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
						{
							PasteToCollectionControl();

							cAction.RecordModifiedState();
							cAction.OnRedo += OnActionRedone;
							cAction.OnUndo += OnActionAcitivity;
							ActionManager.Manager.AddAction(cAction);
						}
					}
				}
			}
		}
        /// <summary>
        /// Pastes the clipboard connectors under the first selected node, or at the top level when
        /// nothing or only the root is selected. Links are fixed and new GUIDs are created for
        /// every connector first. Each connector that is allowed at the target is then renumbered,
        /// fixed up and inserted, and a final pass sets up main question nodes once all insertions
        /// are done.
        /// </summary>
        void PasteToTree()
        {
            IDataObject iData = Clipboard.GetDataObject();

            // Check if it is of the type of the database format and if not return.
            if ((iData == null)
                || (!iData.GetDataPresent(NWN2ConversationConnectorCollection.ClipboardFormat.Name)))
            {
                return;
            }

            // Found the type, so insert the duplicated object in the clipboard into the tree.
            NWN2ConversationConnectorCollection cConnectorCollection = iData.GetData(NWN2ConversationConnectorCollection.ClipboardFormat.Name) as NWN2ConversationConnectorCollection;

            GTLTreeNode targetNode = null;
            // Only the first selected node is used as the target, even when several are selected.
            if (root_GlacialTreeList.SelectedNodes.Count > 0)
            {
                targetNode = root_GlacialTreeList.SelectedNodes[0] as GTLTreeNode;

            }


            try
            {
                root_GlacialTreeList.BeginUpdate();

                // The same list instance goes to both GenerateNewGUIDsRecursive and
                // FixupGUIDsAndMQNRecursive, so it has to live across both loops.
                ArrayList alConvIDsToPreserve = new ArrayList();
				foreach (NWN2ConversationConnector cConnector in cConnectorCollection)
				{
					// Links are resolved against both the open conversation and the subtrees being
					// pasted, so a link that points inside the pasted set can find its target.
					cConnector.FixupLinkRecursive(Conversation, NWN2ConversationConnectorCollection.FromSubtrees(cConnectorCollection));

					// Link connectors keep their line as it is. New GUIDs are created only for
					// lines that are actually copied.
					if (!cConnector.Link)
					{
						cConnector.Line.GenerateNewGUIDsRecursive(alConvIDsToPreserve);
					}
				}

                // At the top level, Reply connectors are left out. For example, pasting one Entry
                // and one Reply at the root inserts only the Entry.
                if (targetNode == RootTreeNode || targetNode == null)
                {
					// Insert the existing connector links first so that it is easier to check
					// for all conversation IDs and make sure none of them conflict with each other...

					foreach (NWN2ConversationConnector cConnector in cConnectorCollection)
					{
						if (cConnector.Type != NWN2ConversationConnectorType.Reply)
						{
							cConnector.RenumberIDsRecursive(Conversation);

							if (!cConnector.Link)
							{
								cConnector.Line.FixupGUIDsAndMQNRecursive(alConvIDsToPreserve);
							}

							Conversation.InsertChild(null, cConnector);
						}
                    }

					// Runs as a separate pass after every insertion, so main question setup sees
					// all the pasted lines already in the conversation.
					foreach (NWN2ConversationConnector cConnector in cConnectorCollection)
					{
						if (!cConnector.Link)
						{
							Conversation.SetupMainQuestionNodeRecursive(cConnector.Line);
						}
					}
                }
                else
                {
					NWN2ConversationConnector cParentConn = targetNode.Tag as NWN2ConversationConnector;

					// Insert the existing connector links first so that it is easier to check
					// for all conversation IDs and make sure none of them conflict with each other...
					foreach (NWN2ConversationConnector cConnector in cConnectorCollection)
					{
						// Connectors that cannot be children of the target are skipped without any
						// message.
						if (cParentConn.IsCompatibleChild(cConnector))
						{
							cConnector.RenumberIDsRecursive(Conversation);

							if (!cConnector.Link)
							{
								cConnector.Line.FixupGUIDsAndMQNRecursive(alConvIDsToPreserve);
							}

							Conversation.InsertChild(cParentConn, cConnector);
						}
					}

					foreach (NWN2ConversationConnector cConnector in cConnectorCollection)
                    {
                        if (!cConnector.Link)
                        {
                            Conversation.SetupMainQuestionNodeRecursive(cConnector.Line);
                        }
                    }
                }
            }
            finally
            {
                root_GlacialTreeList.EndUpdate();
                root_GlacialTreeList.Invalidate();
            }
        }
        void PasteToCollectionControl()
        {
            Control c = null;
            if (CommonUtils.DoesFocusChainContainTypes(this, out c, new Type[] { typeof(NWN2ScriptFunctorCollectionControl) }))
            {
                NWN2ScriptFunctorCollectionControl collectionControl = c as NWN2ScriptFunctorCollectionControl;
                collectionControl.Paste();
            }
        }
		#endregion

		/// <summary>
		/// Undo actions are tied to the conversation itself rather than to this viewer.
		/// </summary>
		public object UndoAssociatedObject
		{
			get
			{
				return this.Conversation;
			}
		}

		public Object ViewedResource
		{
			get
			{
				return Conversation;
			}
		}

		/// <summary>
		/// This thread will count all the words in convo
		/// </summary>
		void DoWordCounting()
		{
			// Runs for the life of the viewer: one count per signal of m_cTreeEvent, then blocks until
			// RequestWordCount sets it again.
			while (true)
			{
				// Reset comes before the count, so a Set that arrives during counting leaves the
				// event signalled. WaitOne then returns at once and another count runs, so no
				// request is lost.
				try
				{			
					//Reset the word count reset event so we dont need to
					m_cTreeEvent.Reset();
					
					int iWordCount;
					lock (m_cLock)
					{
						// Counted under m_cLock, so Cut and Paste cannot change the conversation
						// partway through the count.
						iWordCount = Conversation.GetWordCount();
							
						// Invoke runs UpdateWordCount on the UI thread and blocks this thread
						// until that call finishes.
						statusBar.Invoke(new WordCounterTextUpdateDelegate(UpdateWordCount), new object[] { iWordCount });
					}

					//Wait for something to say reset
					m_cTreeEvent.WaitOne();
				}
				catch (ThreadAbortException)
				{
					//Attempt to self clean up
					return;
				}
				catch (Exception)
				{
				}
			}
		}

		void UpdateWordCount(int iWordCount)
		{
			try
			{
				// RootTreeNode is the root placeholder; while it is null the tree has not been built and
				// the label is left as it is.
				if (RootTreeNode != null)
				{
					// The label is the localized prefix followed by the number. For example, a
					// count of 120 shows the "Words" string followed directly by "120".
					statusBarPanel.Text = OEILocalization.RMManager.GetString(this.GetType(),"Words") + iWordCount;
				}
			}
			catch (Exception)
			{
				//Likely we got closed in the middle of the Close call and the window doesnt exist yet
			}
		}

		/// <summary>
		/// Only signals the event; the count itself runs later on the worker thread.
		/// </summary>
		void RequestWordCount()
		{
			//Make sure the thread actually exists
			if (m_cTreeThread != null)
			{
				//Request a signal that will invoke a word count
				m_cTreeEvent.Set();
			}
		}
		
		/// <summary>
		/// This little function handles changing the node tree when preferences change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnConversationViewerPreferencesChanged(object sender, EventArgs e)
		{
			// Assumes the sender is the preferences object. Its font is applied to the tree list
			// and the tree is then rebuilt.
			NWN2ToolsetConversationPreferences preference = sender as NWN2ToolsetConversationPreferences;
			root_GlacialTreeList.Font = preference.Font;
			RefreshResults();
		}

		private void OnConversationNameChanged(object sender, NameChangedEventArgs e)
		{
			// TabPage can be null, and in that case the new name is not shown anywhere.
			if (TabPage != null)
			{
				TabPage.Title = e.NewName;
			}
		}

		/// <summary>
		/// Rebuilds the tree list completely: it clears it, makes a new root placeholder with one
		/// sub-item per column, labels that placeholder in the "ID_qp" column, and adds each
		/// starting connector with its descendants. With no conversation, only the placeholder
		/// remains.
		/// </summary>
		public void RefreshResults()
		{
			try
			{
				root_GlacialTreeList.BeginUpdate();

				root_GlacialTreeList.Nodes.Clear();

				int ID_MasterIndex = root_GlacialTreeList.Columns.GetColumnIndex("ID_qp");

				RootTreeNode = new GTLTreeNode();

				CommonUtils.CreateSubItemsForTreeItem(RootTreeNode, root_GlacialTreeList);

				RootTreeNode.SubItems[ID_MasterIndex].Text = OEILocalization.RMManager.GetString(this.GetType(), "RootAssigned");
				root_GlacialTreeList.Nodes.Add(RootTreeNode);

				if (m_cConversation != null)
				{
					foreach (NWN2ConversationConnector cConn in Conversation.StartingList)
					{
						RecursiveCreateTreeNodesFromConnector(cConn, RootTreeNode);
					}
				}
			}
			finally
			{
				root_GlacialTreeList.EndUpdate();
				root_GlacialTreeList.Invalidate();
			}
		}

		/// <summary>
		/// Passes position -1, so the new node is always appended after its siblings.
		/// </summary>
		public GTLTreeNode CreateTreeNodeForConnector(NWN2ConversationConnector cConnector, GTLTreeNode cParentTreeNode, bool bRecursive)
		{
			return CreateTreeNodeForConnector(cConnector, cParentTreeNode, bRecursive, -1);
		}

		/// <summary>
		/// Iterate through and create UI nodes as tags of GTLTreeNodes
		/// </summary>
		/// <param name="cConnector"></param>
		/// <param name="cParentTreeNode"></param>
		/// <returns></returns>
		private GTLTreeNode CreateTreeNodeForConnector(NWN2ConversationConnector cConnector, GTLTreeNode cParentTreeNode, bool bRecursive, int iPosition)
		{
			// Links each connector and its tree node both ways, through TreeNode and Tag. A
			// position of -1 or any value at or beyond the child count appends the node. For
			// example, position 2 under a parent with five children inserts the node as the third
			// child.
			GTLTreeNode cNewTreeNode = new GTLTreeNode();
			
			// properly create subitems
			CommonUtils.CreateSubItemsForTreeItem(cNewTreeNode, root_GlacialTreeList);

			cConnector.TreeNode = cNewTreeNode;
			cNewTreeNode.Tag = cConnector;

			if (cParentTreeNode != null)
			{
				if ((iPosition < 0) || (iPosition >= cParentTreeNode.Nodes.Count))
				{
					cParentTreeNode.Nodes.Add(cNewTreeNode);
				}
				else
				{
					cParentTreeNode.Nodes.Insert(iPosition, cNewTreeNode);
				}
			}
			else
			{
				// Only the root placeholder may have no parent, and it is never built through this
				// method.
				throw new ArgumentException("CreateTreeNodeForConnector(): All nodes expect root should have a parent...");
			}

			// Link connectors are not expanded, so a link back to an earlier line adds one node
			// instead of repeating its subtree. Child calls go through the public overload and are
			// appended.
			if ((bRecursive) && (!cConnector.Link))
			{
				foreach (NWN2ConversationConnector cChildConnector in cConnector.Line.Children)
				{
					CreateTreeNodeForConnector(cChildConnector, cNewTreeNode, bRecursive);
				}
			}

			return cNewTreeNode;
		}

		/// <summary>
		/// Iterate through and create tree nodes
		/// </summary>
		/// <param name="cConnector"></param>
		/// <param name="cParentTreeNode"></param>
		private void RecursiveCreateTreeNodesFromConnector(NWN2ConversationConnector cConnector, GTLTreeNode cParentTreeNode)
		{	
			//create an ui node for the connector line
			GTLTreeNode cNewTreeNode = CreateTreeNodeForConnector(cConnector, cParentTreeNode, false);
			
			//Create the UI nodes in the UI bag
			RefreshTreeItemForConnector(cConnector);

			//Get all the children of this guy

			if (!cConnector.Link)
			{
				// Each node is created on its own, filled by RefreshTreeItemForConnector, and then
				// its children are added by recursion. Links stop the recursion here in the same
				// way they do in CreateTreeNodeForConnector.
				foreach (NWN2ConversationConnector cChildConnector in cConnector.Line.Children)
				{
					RecursiveCreateTreeNodesFromConnector(cChildConnector, cNewTreeNode);
				}
			}
		}
	}
}

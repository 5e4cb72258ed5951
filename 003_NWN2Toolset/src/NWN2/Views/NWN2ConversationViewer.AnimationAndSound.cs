using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;
using ManagedElectron;
using Microsoft.DirectX.AudioVideoPlayback;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.Actions;
using OEILocalization;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.Actions;
using OEIShared.UI;


namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Summary description for NWN2ConversationViewer
	/// </summary>
	public partial class NWN2ConversationViewer : UserControl, INWN2Viewer, IClipboardSupport
	{
		#region Events
		/// <summary>
		/// Each list change is recorded as one undoable action unless m_bLoading is set, which marks
		/// changes made by code rather than the user.
		/// </summary>
		private void OnListSelectionChanged(object src, EventArgs e)
		{
			if (!m_bLoading)
			{
				NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(Conversation);
				// ApplyToLine and the state snapshot happen together under m_cLock, so the recorded
				// state matches what was just written to the lines.
				lock (m_cLock)
				{
					ApplyToLine();
					action.RecordModifiedState();
					action.OnRedo += new EventHandler(this.OnActionRedone);
					action.OnUndo += new EventHandler(this.OnActionAcitivity);
					ActionManager.Manager.AddAction(action);
				}
			}
			// button2 is enabled only while at least one m_cLinkListView item is selected.
			if(m_cLinkListView.SelectedItems == null || m_cLinkListView.SelectedItems.Count <= 0) button2.Enabled = false;
			else button2.Enabled = true;
		}
		/// <summary>
		/// Same as OnListSelectionChanged, but for m_cBranchTree, and it toggles button1.
		/// </summary>
		private void OnFaceSelectionChanged( object src, EventArgs e )
		{
			
			if (!m_bLoading)
			{
				NWN2ConversationRecordStateAction action = new NWN2ConversationRecordStateAction(Conversation);
				lock (m_cLock)
				{
					ApplyToLine();
					action.RecordModifiedState();
					action.OnRedo += new EventHandler(this.OnActionRedone);
					action.OnUndo += new EventHandler(this.OnActionAcitivity);
					ActionManager.Manager.AddAction(action);
				}
			}
			if(m_cBranchTree.SelectedItems == null || m_cBranchTree.SelectedItems.Count <= 0) button1.Enabled = false;
			else button1.Enabled = true;
		}
		/// <summary>
		/// This only deselects items. Each deselection raises OnListSelectionChanged, which records
		/// the cleared state as undoable steps.
		/// </summary>
		private void OnWipeBody( object src, EventArgs e )
		{
			for(int i=0; i<m_cLinkListView.Items.Count; ++i)
			{
				ListViewItem cItem = m_cLinkListView.Items[i] as ListViewItem;
				if( cItem.Selected ) cItem.Selected = false;
			}
		}
		private void OnWipeFace( object src, EventArgs e )
		{
			for(int i=0; i<m_cBranchTree.Items.Count; ++i)
			{
				ListViewItem cItem = m_cBranchTree.Items[i] as ListViewItem;
				if( cItem.Selected ) cItem.Selected = false;
			}
		}
		/// <summary>
		/// This syncs m_cLinkListView and m_cBranchTree to the animations of the selected lines and AnimTagList tags. If they do
		/// not all agree, both lists are cleared instead.
		/// </summary>
		private void OnSelectionChanged( object src, EventArgs e )
		{
			bool bOkayToProceed = true;
			GTLTreeNode cNode;
			NWN2ConversationConnector cConnector;
			NWN2ConversationLine cLine;
			// -2 means nothing has been seen yet and -1 means a tag has no anim data, so -1 and -2
			// must stay distinct from every valid anim value.
			int iBodyAnim = -2;
			int iFaceAnim = -2;

			NWN2ConversationLine.AnimData cData;

			IEnumerator itor = root_GlacialTreeList.SelectedNodes.GetEnumerator();
			while(itor.MoveNext())
			{
				cNode = itor.Current as GTLTreeNode;
				cConnector = cNode.Tag as NWN2ConversationConnector;
				// Link connectors are skipped, so only the line each real connector owns is
				// inspected.
				if( cConnector != null && !cConnector.Link )
				{
					cLine = cConnector.Line;
					if(cLine != null)
					{
						// Example: two tags with body anims 5 and 5 keep iBodyAnim at 5. A third
						// tag with 7, or one with no data (-1), stops the scan.
						foreach( ListViewItem cItem in AnimTagList.SelectedItems )
						{
							if( cLine.HasAnimDataForTag( cItem.Name ) )
							{
								cData = cLine.GetAnimDataCopy  (cItem.Name);
								if( iBodyAnim == -2 )
									iBodyAnim = cData.nBodyAnim;
								else if( iBodyAnim != cData.nBodyAnim )
								{
									bOkayToProceed = false;
									break;
								}
								if( iFaceAnim == -2 )
									iFaceAnim = cData.nFacialAnim;
								else if( iFaceAnim != cData.nFacialAnim )
								{
									bOkayToProceed = false;
									break;
								}
							}
							else
							{
								// A tag with no anim data counts as -1, so mixing it with a tag
								// that has data is a mismatch.
								if( iBodyAnim == -2 )
									iBodyAnim = -1;
								else if( iBodyAnim != -1 )
								{
									bOkayToProceed = false;
									break;
								}
								if( iFaceAnim == -2 )
									iFaceAnim = -1;
								else if( iFaceAnim != -1 )
								{
									bOkayToProceed = false;
									break;
								}
							}
						}
						// The inner break only leaves the tag loop, so this second break also ends
						// the node loop.
						if( !bOkayToProceed )
							break;
					}
				}
			} 
			// m_bLoading is raised so that clearing the lists does not write back into the lines or add
			// undo actions.
			if( !bOkayToProceed )
			{
				m_bLoading = true;
				m_cLinkListView.SelectedItems.Clear();
				m_cBranchTree.SelectedItems.Clear();
				m_bLoading = false;
				return;
			}
			m_bLoading = true;
			// If the loop never ran, iBodyAnim stays -2. No Tag equals -2, so nothing gets
			// selected.
			if( iBodyAnim == -1 )
				m_cLinkListView.SelectedItems.Clear();
			else
			{
				foreach( ListViewItem cItem in m_cLinkListView.Items )
				{
					// Tags hold the boxed int set in InitAnimTypes, so this unboxing cast relies
					// on every item coming from there.
					if( (int)cItem.Tag == iBodyAnim )
					{
						cItem.Selected = true;
						m_cLinkListView.TopItem = cItem;
					}
				}
			}
			if( iFaceAnim == -1 )
				m_cBranchTree.SelectedItems.Clear();
			else
			{
				foreach( ListViewItem cItem in m_cBranchTree.Items )
				{
					if( (int)cItem.Tag == iFaceAnim )
					{
						cItem.Selected = true;
						m_cBranchTree.TopItem = cItem;
					}
				}
			}
			m_bLoading = false;
		}
		private void OnIgnoredEvent( object src, EventArgs e )
		{
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// This rebuilds AnimTagList from the conversation's tag list, then adds the fixed BodyType and
		/// FacialType entries. Tags with anim data on cLine get a " *" suffix.
		/// </summary>
		private void InitAnimList( NWN2ConversationLine cLine )
		{
			string sBody = RMManager.GetString( this.GetType(), "StrModBody" );
			string sFace = RMManager.GetString( this.GetType(), "StrModFace" );
			

			// Clearing AnimTagList under m_bLoading keeps the selection changes it raises from being applied to
			// lines.
			m_bLoading = true;
			AnimTagList.Items.Clear();
			m_bLoading = false;

			if( cLine == null )
			{
				//we have a null line
				for(int i=0; i<Conversation.AnimTagList.Count; ++i)
				{
					ListViewItem cItem = new ListViewItem(Conversation.AnimTagList[i]);
					cItem.Name = Conversation.AnimTagList[i];
					cItem.Tag = Conversation.AnimTagList[i];
					AnimTagList.Items.Add( cItem );
				}
				ListViewItem cLineItem = new ListViewItem(sBody);
				// Name is the key passed to the line's anim calls, while Tag holds the display
				// text without the " *" suffix.
				cLineItem.Name = "BodyType";
				cLineItem.Tag = sBody;
				AnimTagList.Items.Add( cLineItem );
				cLineItem = new ListViewItem(sFace);
				cLineItem.Name = "FacialType";
				cLineItem.Tag = sFace;
				AnimTagList.Items.Add( cLineItem );
			} 
			else
			{
				for(int i=0; i<Conversation.AnimTagList.Count; ++i)
				{
					//if it has anim data, add a * to its name
					if(cLine.HasAnimDataForTag( Conversation.AnimTagList[i] ))
					{
						ListViewItem cItem = new ListViewItem(Conversation.AnimTagList[i] + " *");
						cItem.Name = Conversation.AnimTagList[i];
						cItem.Tag = Conversation.AnimTagList[i];
						AnimTagList.Items.Add( cItem );
					}
					else
					{
						ListViewItem cItem = new ListViewItem(Conversation.AnimTagList[i]);
						cItem.Name = Conversation.AnimTagList[i];
						cItem.Tag = Conversation.AnimTagList[i];
						AnimTagList.Items.Add( cItem );
					}
				}
				//Body & Face
				string body;
				if(cLine.HasAnimDataForTag("BodyType"))
					body = sBody + " *";
				else
					body = sBody;
				ListViewItem cLineitem = new ListViewItem(body);
				cLineitem.Name = "BodyType";
				// Tag stays unsuffixed so that ApplyToLine can rebuild Text with or without " *".
				cLineitem.Tag = sBody;
				AnimTagList.Items.Add(cLineitem);
				string face;
				if(cLine.HasAnimDataForTag("FacialType"))
					face = sFace + " *";
				else
					face = sFace;
				cLineitem = new ListViewItem(face);
				cLineitem.Name = "FacialType";
				cLineitem.Tag = sFace;
				AnimTagList.Items.Add(cLineitem);
			}
		}

		/// <summary>
		/// Each anim type value goes to one list by its numeric value. Values from 237 up to but
		/// not including 281 go to m_cBranchTree, and all others go to m_cLinkListView.
		/// </summary>
		private void InitAnimTypes()
		{
			foreach(int iValue in Enum.GetValues(typeof(NWN2_ConversationAnimType)))
			{
				string animtype = LocalizedEnumTypeConverter.GetLocalizedEnumString((Enum)(NWN2_ConversationAnimType)iValue);
				animtype = animtype.Trim();
				ListViewItem list = new ListViewItem(animtype);
				list.Tag = iValue;
				if(iValue >= 237 && iValue < 281 )
					m_cBranchTree.Items.Add(list);
				else
					m_cLinkListView.Items.Add(list);
			}
		}


		/// <summary>
		/// This writes the first selected item of m_cLinkListView and of m_cBranchTree to every selected AnimTagList tag on each
		/// selected non-link line. Empty selections give -1.
		/// </summary>
		private void ApplyToLine()
		{
			int body = -1;
			int face = -1;
			if(m_cLinkListView.SelectedItems.Count > 0)
			{
				ListViewItem list = m_cLinkListView.SelectedItems [0];
				body = (int)list.Tag;
			}
			if(m_cBranchTree.SelectedItems.Count > 0)
			{
				ListViewItem list = m_cBranchTree.SelectedItems [0];
				face = (int)list.Tag;
			}

			GTLTreeNode cNode;
			
			NWN2ConversationConnector cConnector;
			NWN2ConversationLine cLine;
			IEnumerator itor = root_GlacialTreeList.SelectedNodes.GetEnumerator();
			while(itor.MoveNext())
			{
				cNode = itor.Current as GTLTreeNode;
				cConnector = cNode.Tag as NWN2ConversationConnector;
				if( cConnector != null && !cConnector.Link )
				{
					cLine = cConnector.Line;
					if(cLine != null)
					{
						foreach( ListViewItem cItem in AnimTagList.SelectedItems )
						{
							// If neither list has a selection, the tag's data is cleared rather
							// than set to -1/-1. The " *" marker is removed to match.
							if(body == -1 && face == -1 )
							{ //tag was clicked with none selected
								cLine.ClearAnimData( cItem.Name );
								cItem.Text = (string)cItem.Tag;
							}
							else
							{
								// If only one list has a selection, the other value is passed as
								// -1.
								cLine.SetAnimData( cItem.Name , body, face );
								cItem.Text = (string)cItem.Tag + " *";
							}
						}
					}
				}
			}
		}
		#region Sound Play & Record Methods

		private void UpdateAnimTypesSelection()
		{
			// Only the first selected node is used. A node with no Tag or no Sound leaves tempPlayingSoundFileName
			// unchanged.
			if( SelectedTreeNodes.Count == 0 ) return;
			GTLTreeNode cNode = SelectedTreeNodes[0] as GTLTreeNode;
			if(cNode.Tag == null) return;
			NWN2ConversationConnector cConnector = cNode.Tag as NWN2ConversationConnector;
			if( cConnector != null && cConnector.Sound != null )
			{
				StreamNodeTo(cConnector.Sound);
			}
		}

		/// <summary>
		/// This copies the sound resource into a new temp file whose path is stored in tempPlayingSoundFileName.
		/// StopSound deletes that file later.
		/// </summary>
		private void StreamNodeTo(IResourceEntry cSoundEntry)
		{
			// GetTempFileName creates the file. The write stream below then truncates it with
			// FileMode.Create.
			tempPlayingSoundFileName = Path.GetTempFileName();
			Stream stream = cSoundEntry.GetStream(false);
			using(FileStream tempStream = CommonUtils.CreateWriteStreamOverwriteReadOnly( this.tempPlayingSoundFileName, FileMode.Create, FileAccess.Write, FileShare.None ) )
			{
				byte[] binaryData = new byte[16384];
				bool bDone = false;
				while(!bDone)
				{
					int size = stream.Read(binaryData, 0, binaryData.Length);
					// On the final read, size is 0, so the Write after it writes nothing.
					if(size == 0)
					{
						bDone = true;
					}
					tempStream.Write(binaryData, 0, size);
				}
				stream.Close();
				// The stream is closed before the entry is released.
				cSoundEntry.Release();
				tempStream.Close();
			}
		}

		/// <summary>
		/// Playback is stopped and disposed before the temp file is deleted. Deleting while the
		/// player still has the file open would fail.
		/// </summary>
		private void StopSound()
		{
			if(m_cAudio != null)
			{
				if(m_cAudio.Playing == true)
					m_cAudio.Stop();
				m_cAudio.Dispose();
				m_cAudio = null;
			}
			if(tempPlayingSoundFileName != String.Empty)
			{
				// Delete errors are swallowed, so a file still in use is just left behind. tempPlayingSoundFileName is
				// reset either way.
				try
				{
                    File.Delete(tempPlayingSoundFileName);
				}
				catch (System.Exception)
				{
					// ignore any exceptions
				}
				tempPlayingSoundFileName = string.Empty;
			}
		}

		private string GetBitRateMode()
		{
			switch(m_cMP3Header.ModeIndex)
			{
				// ModeIndex 0, and any value outside 1–3, falls back to the stereo string.
				default:
					return RMManager.GetString( typeof(NWN2ToolsetResourceDummy), "StrMP3BitRateStereo");
				case 1:
					return RMManager.GetString( typeof(NWN2ToolsetResourceDummy), "StrMP3BitRateJointStereo");
				case 2:
					return RMManager.GetString( typeof(NWN2ToolsetResourceDummy), "StrMP3BitRateCanada");
				case 3:
					return RMManager.GetString( typeof(NWN2ToolsetResourceDummy), "StrMP3BitRateMono");
			}
		}
		#endregion
		#endregion

		private delegate void WordCounterTextUpdateDelegate(int iWords);
	}
}

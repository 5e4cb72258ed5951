using System.Windows.Forms;
using System;
using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.Utils;
using Microsoft.DirectX;
using System.IO;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.NetDisplay;



namespace NWN2Toolset.NWN2.Views.Input
{
	/// <summary>
	/// Summary description for SelectTerrainInputReceiver.
	/// </summary>
	public class SelectTerrainInputReceiver : IElectronPanelInputReceiver
	{
		
		#region Private Fields
		
		private object m_objTag				= null;					// NOT USED.  Tag: Potential use: Storing secondary data, or a label, etc.
		/// <summary>
		/// Null until Attach; OnMouseUp dereferences it, so the receiver must be attached before a
		/// mouse-up arrives.
		/// </summary>
		private ElectronPanel	mPanel		= null;			// The ElectronPanel we are attached to.
		
		#endregion
		
//-------------------------------------
// CONSTRUCTOR
//-------------------------------------

		#region Constructor

		public SelectTerrainInputReceiver()
		{
		}

		#endregion
		
		#region IElectronPanelInputReceiver Implementation
		
//-------------------------------------
// METHODS
//-------------------------------------
	
		#region IElectronPanelInputReceiver Methods
		
		///<summary>
		///Handle the MouseDown event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnMouseDown( object oSender, EPMouseEventArgs eArgs )
		{
			// Both buttons held without Ctrl are swallowed here, so no later receiver acts on that
			// press.
			if( eArgs.Right && eArgs.Left && ( (Control.ModifierKeys & Keys.Control) == 0) )
			{
				eArgs.Handled = true;
				return;
			}
		}
		
		/// <summary>
		/// This function will be called when the control gets focus
		/// </summary>
		/// <param name="cPanel"></param>
		public void Attach( ElectronPanel cPanel )
		{
			mPanel		= cPanel;
		}

		/// <summary>
		/// This function will be called when the control gets focus
		/// </summary>
		public void Detach()
		{
			mPanel			= null;
		}
		
		///<summary>
		///Handle the MouseUp event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnMouseUp( object oSender, EPMouseEventArgs eArgs )
		{
			// LEFT-CLICK (only when the CTRL key is not down)
			if( eArgs.Left && ( (Control.ModifierKeys & Keys.Control) == 0) ) 
			{
				byte[] msgData				= null;
				bool bPickSuccessful		= false;
				// The request and the blocking wait share one synchronized section; the sequence
				// number ties the reply to this request.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				
				// Send the necessary message to NWN2Main, and get back a sequence number, indicating a picking operation has been queued up!
				int sequenceNum = NWN2NetDisplayManager.Instance.TerrainPick( mPanel.NDWindow, eArgs.X, eArgs.Y);
				
				// Let's just wait for the pick results to come back... (A bit yucky, but absolutely necessary for the moment...
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.TerrainPick, out msgData, sequenceNum );							
				
				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				// A null reply means nothing came back, so nothing is selected.
				if( msgData != null )
				{
					HandleSelectTerrainResults( msgData, ref bPickSuccessful );
				}
				
				// Marked handled so a plain left click is consumed here, whether or not the pick
				// found anything.
				eArgs.Handled = true;
				return;
			}
			else if( eArgs.Right ) 
			{
				// Right click returns to terrain painting, but only while the active viewer is an
				// area viewer.
				NWN2AreaViewer activeViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
				if(activeViewer != null)
					NWN2AreaViewer.MouseMode = MouseMode.PaintTerrain;
				
				eArgs.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Public accessor/mutator for object tag.  Just stores data.
		/// </summary>
		public object Tag
		{
			get
			{
				return m_objTag;
			}
			set
			{
				m_objTag = value;
			}
		}

		///<summary>
		///Handle the MouseWheel event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnMouseWheel( object oSender, EPMouseEventArgs eArgs )
		{
		}

		///<summary>
		///Handle the MouseDrag event of the Panel.
		///</summary>
		///<param name="cPanel">The panel which has had a drag operation started upon it</param>
		///<param name="bCancel">Whether to cancel the drag-and-drop operation</param>
		public void OnMouseDrag( OEIShared.UI.MousePanel cPanel, ref bool bCancel )
		{
			// Only a left-button drag without Ctrl is cancelled; any other drag goes ahead.
			if(!(cPanel.LeftButton && ((Control.ModifierKeys & Keys.Control) == 0)))
				return;

			bCancel = true;
		}
		
		///<summary>
		///Handle the MouseMove event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnMouseMove( object oSender, EPMouseEventArgs eArgs )
		{			
		}

		///<summary>
		///Handle the KeyUp event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnKeyUp( object oSender, EPKeyEventArgs eArgs )
		{
		}

		///<summary>
		///Handle the KeyDown event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnKeyDown( object oSender, EPKeyEventArgs eArgs )
		{
		}

		///<summary>
		///Handle the KeyPress event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnKeyPress( object oSender, EPKeyPressEventArgs eArgs )
		{
		}

		///<summary>
		///Handle the MouseButtonHeld event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="bCancel">Event Arguments</param>
		public void OnMouseButtonHeld( object oSender, ref bool bCancel )
		{
		}

		///<summary>
		///Handle the LostFocus event of the Panel.
		///</summary>
		///<param name="oSender">Event Sender</param>
		///<param name="eArgs">Event Arguments</param>
		public void OnLostFocus( object oSender, System.EventArgs eArgs )
		{
		}

		///<summary>
		///Handle the FocusOn event of the Panel.
		///</summary>
		///<param name="cPosition">The position being looked on.</param>
		///<returns>Whether this InputReceiver can handle it</returns>
		public bool FocusOn( Vector3 cPosition )
		{
			// Always reports that this receiver cannot focus on a position.
			return false;
		}

		///<summary>
		///Handle the FormKey event of the Panel.
		///</summary>
		///<param name="keyData">Data for the key that's being processed.</param>
		///<returns>Whether this InputReceiver has handled it.</returns>
		public bool ProcessDialogKey( Keys keyData )
		{
			// Reports every dialog key as handled.
			return true;
		}
		#endregion

		#endregion
		
//-------------------------------------
// PRIVATE METHODS
//-------------------------------------
	
		#region Private Methods
		
			private void HandleSelectTerrainResults( byte[] msgData, ref bool bPickSuccessful )
			{
				// A true flag makes this a no-op; the mouse-up caller always passes false.
				if( bPickSuccessful )
					return;

				// Don't do anything if a pick fails, or sequence numbers don't match.
				using (BinaryReader br = new BinaryReader( new MemoryStream(msgData)))
				{
					// The reply starts with an Int32 scene ID, then an Int32 query result, then
					// three floats.
					int sceneID					= br.ReadInt32();
					// A reply for any scene other than this panel's throws instead of being
					// applied.
					if ( sceneID != mPanel.NDWindow.Scene.ID )
					{
						throw new System.Exception( "String" );
					}
					//unsigned int, not clear what this is, so put it into a variable myself
					int queryResult = br.ReadInt32();
					
					// The floats go into the Vector3 in the order they were read; the names only
					// label them.
					float globalPosX	= br.ReadSingle();
					float posZ			= br.ReadSingle();
					float posY			= br.ReadSingle();
					
					// A query result of zero means nothing was hit, and nothing is selected.
					if (queryResult != 0)
					{
						byte[] ptr = null;
						bool selectionchanged = false;
						// Water or liquid mode selects water at the hit point; every other mode
						// selects terrain.
						if (NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.Water || NWN2ToolsetMainForm.App.TerrainEditor.TerrainMode == TerrainModificationType.Liquid)
						{
							NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
							
							// Send the necessary message to NWN2Main, and get back a sequence number, indicating a picking operation has been queued up!
							int nWaterSequenceNum = NWN2NetDisplayManager.Instance.WaterSelection(mPanel.NDWindow.Scene, new Vector3(globalPosX, posZ, posY));
							
							// Let's just wait for the pick results to come back... (A bit yucky, but absolutely necessary for the moment...
							
							NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.SelectedWater, out ptr, nWaterSequenceNum );
							NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

							if(ptr!=null)
								NWN2ToolsetMainForm.App.TerrainEditor.HandleSelectWater(ptr, ref selectionchanged );
						}
						else
						{
							NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
							
							// Send the necessary message to NWN2Main, and get back a sequence number, indicating a picking operation has been queued up!
							int nSelectionSequenceNum = NWN2NetDisplayManager.Instance.TerrainSelection(mPanel.NDWindow.Scene, new Vector3(globalPosX, posZ, posY));
			
							// Let's just wait for the pick results to come back... (A bit yucky, but absolutely necessary for the moment...
							NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.SelectedTerrain, out ptr, nSelectionSequenceNum );
							NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

							if(ptr!=null)
								NWN2ToolsetMainForm.App.TerrainEditor.HandleSelectTerrain(ptr, ref selectionchanged );
						}
					}						
				}
			}
			
		#endregion

	}

}

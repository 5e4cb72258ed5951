using System;
using OEIShared.UI.Input;
using OEIShared.UI;
using System.Windows.Forms;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.Views.Input
{
	/// <summary>
	/// Input receiver for the Move Hookable Instance Mode
	/// </summary>
	public class MoveHookableInstanceInputReceiver
		: IElectronPanelInputReceiver
	{
		/// <summary>
		/// Create a new MoveHookableInstanceInputReceiver
		/// </summary>
		public MoveHookableInstanceInputReceiver()
		{
		}

		#region IElectronPanelInputReceiver Members

		/// <summary>
		/// Called to process a dialog key
		/// </summary>
		public bool ProcessDialogKey( System.Windows.Forms.Keys keyData )
		{
			return true;
		}

		/// <summary>
		/// Called on MouseDown
		/// </summary>
		public void OnMouseDown( object oSender,
								  EPMouseEventArgs eArgs )
		{
			m_bFoundClickSelection = false;
			m_bWasDragging = false;
			SynchronousNetDisplayManager syncndMan = NetDisplayManager.Instance as SynchronousNetDisplayManager;
			// Any held modifier key ends the handler here, so only an unmodified press goes on to
			// pick.
			if ( syncndMan == null ||
				eArgs.Button == MouseButtons.Middle ||
				(eArgs.Button == MouseButtons.Right && ( Control.ModifierKeys & Keys.Shift ) == 0 ) ||
				Control.ModifierKeys != Keys.None )
			{
				return;
			}

			byte[] anData = null;
			bool bFoundSelection = false;
			// The pick request and the wait for its results stay inside one synchronized
			// operation, so the reply is matched to this request by its message ID.
			syncndMan.BeginSynchronizedOperation();
			int iMessageID = syncndMan.Pick( m_cPanel.NDWindow, eArgs.X, eArgs.Y, false );
			syncndMan.WaitForMessageSynchronous( NetDisplayMessageType.NETDISPLAY_PICK_RESULTS, out anData, iMessageID );
			syncndMan.EndSynchronizedOperation();
			if ( anData != null )
			{
				HandleFoundClickSelectableHook( anData, ref bFoundSelection );
			}
		}

		/// <summary>
		/// Called on Attach
		/// </summary>
		public void Attach(	ElectronPanel cPanel )
		{
			m_cPanel = cPanel;
		}

		/// <summary>
		/// Called on MouseUp
		/// </summary>
		public void OnMouseUp( object oSender,
								EPMouseEventArgs eArgs )
		{
			SynchronousNetDisplayManager syncndMan = NetDisplayManager.Instance as SynchronousNetDisplayManager;
			if ( syncndMan == null ||
				eArgs.Button == MouseButtons.Middle ||
				(eArgs.Button == MouseButtons.Right && ( Control.ModifierKeys & Keys.Shift ) == 0 ) ||
				Control.ModifierKeys != Keys.None )
			{
				m_cFoundClickSelection = null;
				return;
			}

			// Keep the object found on mouse down, because the repick below overwrites
			// m_cFoundClickSelection.
			NetDisplayObject cOldSel = m_cFoundClickSelection;

			byte[] anData = null;
			bool bFoundSelection = false;

			syncndMan.BeginSynchronizedOperation();
			int iMessageID = syncndMan.Pick( m_cPanel.NDWindow, eArgs.X, eArgs.Y, false );
			syncndMan.WaitForMessageSynchronous( NetDisplayMessageType.NETDISPLAY_PICK_RESULTS, out anData, iMessageID );
			syncndMan.EndSynchronizedOperation();
			if ( anData != null )
			{
				HandleFoundClickSelectableHook( anData, ref bFoundSelection );
			}

			if ( m_bFoundClickSelection || m_bAttachHookToStack )
			{
				// The event is marked handled only if the release picks the same object as the
				// press, and that object is not null.
				if ( cOldSel == m_cFoundClickSelection && cOldSel != null )
				{
					eArgs.Handled = true;
				}
			}
			// Per-gesture state is reset on every release, so the next press starts with no
			// selection and no attachment.
			m_cFoundClickSelection = null;
			m_bAttachHookToStack = false;
		}

		/// <summary>
		/// Called on Losing Focus
		/// </summary>
		public void OnLostFocus(	object		oSender,
									EventArgs	eArgs )
		{
		}

		/// <summary>
		/// Called on Focus ON
		/// </summary>
		public bool FocusOn( Vector3 cPosition )
		{
			return false;
		}

		/// <summary>
		/// Called on KeyDown
		/// </summary>
		public void OnKeyDown(	object		oSender,
								EPKeyEventArgs eArgs  )
		{
		}

		/// <summary>
		/// Called on Detach
		/// </summary>
		public void Detach()
		{
			m_cPanel = null;
		}

		/// <summary>
		/// Called on KeyUp
		/// </summary>
		public void OnKeyUp(	object		oSender,
								EPKeyEventArgs  eArgs  )
		{
		}

		/// <summary>
		/// mouse move time
		/// </summary>
		public void OnMouseMove(	object				oSender,
									EPMouseEventArgs	eArgs )
		{
		}

		/// <summary>
		/// Tag
		/// </summary>
		public object Tag
		{
			get { return m_cTag; }
			set { m_cTag = value; }
		}

		/// <summary>
		/// Called on mouse button held down
		/// </summary>
		public void OnMouseButtonHeld( object oSender, ref bool bCancel )
		{
		}

		#endregion

		/// <summary>
		/// OnKeyPress
		/// </summary>
		public void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
		{
		}
		
		/// <summary>
		/// OnMouseWheel
		/// </summary>
		public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}
		
		/// <summary>
		/// OnMouseDrag
		/// </summary>
		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			NWN2NetDisplayManager mgrND = NWN2NetDisplayManager.Instance;
			// Dragging acts only with the left button held, no modifier keys, and a selected
			// hookable object found under the press.
			if ( !m_cPanel.MousePanel.LeftButton ||
				Control.ModifierKeys != Keys.None ||
				m_cFoundClickSelection == null )
			{
				return;
			}

			//We are hovering over the container we want to select and attach this hook point to.
			//Check it for selectability first, then make sure that there are open slots
			//on the container and that the hook point fits on the slot
			m_cFoundHookContainer.Clear();
			bool bCancelAttachment = false;
			// Objects already hooked into the dragged object, at any depth, are collected here and
			// handed to the finder below.
			if ( m_cFoundClickSelection.Tag is INWN2HookPointContainer )
			{
				FindHooksInContainerHook( m_cFoundClickSelection.Tag as INWN2HookPointContainer );
			}

			if( !bCancelAttachment )
			{
				NDFindHookPointContainerHelper foundHookHelper = 
					new NDFindHookPointContainerHelper( 
									m_cPanel.NDWindow, 
									cPanel.MouseX, 
									cPanel.MouseY,
									m_cFoundHookContainer, 
									new NWN2InstanceCollection( new INWN2Instance[1] { ( GetSelectedHookEnabled() as INWN2Instance) } ) );
				if ( foundHookHelper.Success == true )
				{
					//Snap only to previously existing hooks if the snap button is not depressed
					if ( NWN2ToolsetMainForm.App.SnapOn ||
						foundHookHelper.FoundHookPoint.HookType != OEIShared.IO.MDB.HookPointType.Generic )
					{
						//We found the hook, now attach it
						INWN2HookableInstance cHookableOriginalObject = m_cFoundClickSelection.Tag as INWN2HookableInstance;
						
						INWN2HookPointContainer cFoundHookableContainerIW = foundHookHelper.FoundHookPointContainer;
						
						NWN2TemplateUtils.AttachHookableInstanceToHookPointContainerAtPoint( cHookableOriginalObject,
															foundHookHelper.FoundHookPointContainer,
															foundHookHelper.FoundHookPoint,
															foundHookHelper.HookableSnapPoint );
						m_bAttachHookToStack = true;
					}
					else
					{
						bCancelAttachment = true;
					}
				}
				else
				{
					bCancelAttachment = true;
				}
			}
			else
			{
				bCancelAttachment = true;
			}

			// Any failed attempt on this drag step detaches the dragged object instead of leaving
			// its previous hook.
			if( bCancelAttachment )
			{
				INWN2HookableInstance cHookableOriginalObject = m_cFoundClickSelection.Tag as INWN2HookableInstance;
				cHookableOriginalObject.HookedTo = null;
				m_bAttachHookToStack = false;
			}
			
			// bCancel reports whether an attachment was made on this drag step.
			bCancel = m_bAttachHookToStack;
		}

		private void HandleFoundClickSelectableHook( byte[] anData, ref bool bFoundSelectedObject )
		{
			NDPickResultsMessage anMessage = new NDPickResultsMessage( anData );

			//clear out the old selection
			m_cFoundClickSelection = null;

			// Pick results for another scene are ignored, and bFoundSelectedObject stays false.
			if ( anMessage.SceneID == m_cPanel.NDWindow.Scene.ID )
			{
				for ( int i = 0; i < anMessage.Count; ++ i )
				{
					NetDisplayObject anOldObject = m_cPanel.NDWindow.Scene.Objects.GetObjectByID( anMessage.ObjectIDs[i] );

					// Only hookable objects already in the scene selection qualify. When several
					// qualify, the last one in pick order wins.
					if ( m_cPanel.NDWindow.Scene.Selection.Contains( anOldObject ) &&
						anOldObject.Tag is INWN2HookableInstance )
					{
						m_cFoundClickSelection = anOldObject;
					}
				}
				bFoundSelectedObject = true;
			}
		}

		private INWN2HookableInstance GetSelectedHookEnabled()
		{
			INWN2HookableInstance cFoundHook = null;
			// Returns the first hookable object in selection order, or null if none is hookable.
			foreach( NetDisplayObject anSelectedObject in m_cPanel.NDWindow.Scene.Selection )
			{
				cFoundHook = ( anSelectedObject.Tag as INWN2HookableInstance );
				if( cFoundHook != null )
				{
					break;
				}
			}
			return cFoundHook;
		}

		/// <summary>
		/// Finds all of the available hooks on this container, and then recursively find
		/// any from hooks hooked into it
		/// </summary>
		private void FindHooksInContainerHook( INWN2HookPointContainer cHookContainer )
		{
			// Each object is added before its own hooked objects, so the list ends up in
			// depth-first pre-order.
			foreach( INWN2HookableInstance cHookable in cHookContainer.HookedObjects )
			{
				m_cFoundHookContainer.Add( cHookable as INWN2Instance );
				if( cHookable is INWN2HookPointContainer )
				{ 
					FindHooksInContainerHook( cHookable as INWN2HookPointContainer );
				}
			}
		}
		private bool m_bFoundClickSelection							= false;
		private object m_cTag										= null;
		private NetDisplayObject m_cFoundClickSelection				= null;
		private ElectronPanel m_cPanel								= null;
		private bool m_bWasDragging									= false;
		private NWN2InstanceCollection m_cFoundHookContainer		= new NWN2InstanceCollection();
		private bool m_bAttachHookToStack							= false;
	}
}

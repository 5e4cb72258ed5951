/*
 * Turns left clicks in an area view into the vertices of a trigger or encounter polygon. Each
 * click is resolved to a terrain point through a blocking request and reply with the display
 * manager. If no polygon is in progress, the first click creates a new instance from the active
 * blueprint palette at that point. If a polygon was handed in through StartRedrawPolygon, the
 * first click moves its instance there and clears its geometry. Later clicks append vertices, and
 * a right click ends drawing through Reset and raises PolygonCompleted. After Attach, removing or
 * clearing the polygon's instance in the area's trigger or encounter collections drops the polygon
 * and resets the state.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using OEIShared.UI;
using OEIShared.UI.Input;
using OEIShared.NetDisplay;
using OEILocalization;

using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using OEIShared.IO;
using System.IO;

namespace NWN2Toolset.NWN2.Views.Input
{
	public class PaintPolygonInputReceiver : IElectronPanelInputReceiver
	{
		/// <summary>
		/// Backing delegate for PolygonCompleted, which is raised only by a right click while a
		/// polygon is in progress.
		/// </summary>
		private EventHandler	m_PolygonCompleted;
		private Object			m_Tag = null;

		private ElectronPanel	m_Panel = null;

		/// <summary>
		/// False until the first click of a drawing has placed the instance; while true, each click
		/// appends a vertex instead of creating or moving an instance.
		/// </summary>
		private bool			m_bRedrawing = false;

		/// <summary>
		/// Polygon being drawn; its Tag is the trigger or encounter instance, whose Geometry is
		/// kept in step with the polygon's own vertex list.
		/// </summary>
		private NetDisplayPolygon m_polyRedrawing = null;

		/// <summary>
		/// Viewer found at Attach, kept so DetachEvents unsubscribes from the same collections that
		/// were subscribed to.
		/// </summary>
		private NWN2AreaViewer m_AreaViewer = null;

		public PaintPolygonInputReceiver()
		{
			
		}

		#region IElectronPanelInputReceiver Members

		public void OnMouseDown( object oSender, EPMouseEventArgs eArgs )
		{
			// A left click with Control held is not handled here, so eArgs.Handled stays unset for
			// it.
			if( eArgs.Button == MouseButtons.Left && ( Form.ModifierKeys & Keys.Control ) == 0 )
			{
				byte[]	bytes = null;
				bool	bHandled = false;
				// The pick is a blocking round trip: begin the synchronized operation, send
				// TerrainPick, wait for the TerrainPickToPoint reply with the same message id,
				// then end. If no reply arrives, bytes stays null and the click adds nothing.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				int	iMessageID = NWN2NetDisplayManager.Instance.TerrainPick( m_Panel.NDWindow, eArgs.X, eArgs.Y );
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous( NetDisplayMessageType.TerrainPickToPoint, out bytes, iMessageID );
				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();
				if( bytes != null )
				{
					HandlePickMessage( bytes, ref bHandled );
				}

				eArgs.Handled = true;
			}
			else if( eArgs.Button == MouseButtons.Right )
			{
				// Captured before Reset clears the polygon, so PolygonCompleted fires only when a
				// drawing was actually in progress.
				bool bReset = ( m_polyRedrawing != null );

				Reset();

				eArgs.Handled = true;

				if( bReset && m_PolygonCompleted != null )
				{
					m_PolygonCompleted( this, EventArgs.Empty );
				}
			}
		}

		public void Attach( ElectronPanel cPanel )
		{
			m_Panel = cPanel;

			// Attaching again first unsubscribes from the previous viewer's collections, so the
			// handlers are never registered twice.
			if( m_AreaViewer != null )
			{
				DetachEvents();
			}

			// Subscriptions are made only when the active viewer is an area viewer; any other
			// viewer leaves m_AreaViewer null.
			m_AreaViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;

			// Subscribe to events if they are appropriate
			if( m_AreaViewer != null )
			{
				m_AreaViewer.Area.Triggers.Removed	+= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler( Instances_Removed );
				m_AreaViewer.Area.Encounters.Removed += new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler( Instances_Removed );
				m_AreaViewer.Area.Triggers.Clearing  += new OEIShared.Utils.OEICollectionWithEvents.ClearHandler( Instances_Clearing );
				m_AreaViewer.Area.Encounters.Clearing += new OEIShared.Utils.OEICollectionWithEvents.ClearHandler( Instances_Clearing );
			}
		}

		public void Detach()
		{
			// Clears drawing state without raising PolygonCompleted.
			Reset();

			DetachEvents();

			m_AreaViewer = null;

			m_Panel = null;
		}

		private void DetachEvents()
		{
			// Unsubscribe from events if they were subscribed
			if( m_AreaViewer != null )
			{
				// A fresh delegate removes the earlier one because delegates compare equal when
				// their target and method match.
				m_AreaViewer.Area.Triggers.Removed	-= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler( Instances_Removed );
				m_AreaViewer.Area.Encounters.Removed -= new OEIShared.Utils.OEICollectionWithEvents.ChangeHandler( Instances_Removed );
				m_AreaViewer.Area.Triggers.Clearing  -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler( Instances_Clearing );
				m_AreaViewer.Area.Encounters.Clearing -= new OEIShared.Utils.OEICollectionWithEvents.ClearHandler( Instances_Clearing );
			}
		}

		public void OnMouseUp( object oSender, EPMouseEventArgs eArgs )
		{
			// Uses the same filter as OnMouseDown, so the release of each consumed press is
			// consumed too.
			if( eArgs.Button == MouseButtons.Left && ( Form.ModifierKeys & Keys.Control ) == 0 )
			{
				eArgs.Handled = true;
			}
			else if( eArgs.Button == MouseButtons.Right)
			{
				eArgs.Handled = true;
			}
		}

		public Object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}

		#endregion

		#region IElectronPanelInputReceiver Members

		public void OnMouseWheel( object oSender, EPMouseEventArgs eArgs )
		{				
		}

		#endregion

		#region IElectronPanelInputReceiver Members

		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			// Cancels the drag for a plain left press, so it is treated only as the click that
			// places a vertex.
			if( cPanel.LeftButton && ( Form.ModifierKeys & Keys.Control ) == 0)
			{
				bCancel = true;
			}
		}

		public void OnMouseMove( object oSender, EPMouseEventArgs eArgs )
		{	
		}

		public void OnKeyUp( object oSender, EPKeyEventArgs eArgs )
		{
		}

		public void OnKeyDown( object oSender, EPKeyEventArgs eArgs )
		{
			if( eArgs.KeyCode == Keys.Escape )
			{
				// Escape switches the static mouse mode back to object selection; this method does
				// not call Reset itself.
				NWN2AreaViewer.MouseMode = MouseMode.SelectObjects;
			}
		}

		public void OnKeyPress( object oSender, EPKeyPressEventArgs eArgs )
		{
		}

		#endregion

		#region IElectronPanelInputReceiver Members


		public void  OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		#endregion

		#region IElectronPanelInputReceiver Members


		public void OnLostFocus(object oSender, EventArgs eArgs)
		{
		}

		#endregion

		#region IInputReceiver Members


		public bool FocusOn(Vector3 cPosition)
		{
			return false;
		}

		#endregion

		public bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			return true;
		}

		/// <summary>
		/// Reply layout: Int32 scene id, Int32 hit flag, then three Singles for the picked x, y and
		/// z. Returns at once if bHandled is already set.
		/// </summary>
		private void HandlePickMessage( byte[] bytes, ref bool bHandled )
		{
			if( bHandled )
				return;

			BinaryReader	reader = new BinaryReader( new MemoryStream( bytes ) );

			int iNDID = reader.ReadInt32();

			// A reply for a different scene throws instead of placing a vertex in the wrong area.
			if( iNDID != m_Panel.NDWindow.Scene.ID )
				throw new Exception( "SceneID response mismatch!" );

			int	iResult = reader.ReadInt32();
			float	fTX = reader.ReadSingle();
			float	fTY = reader.ReadSingle();
			float	fTZ = reader.ReadSingle();

			// A zero hit flag means the pick found no terrain, so the click changes nothing.
			if( iResult == 0 )
			{
				return;
			}
			else
			{
				if( m_bRedrawing )
				{
					if( m_polyRedrawing.Tag is NWN2TriggerInstance )
					{
						// Need to add the new vertex in relation to the point position, not the world space position.
						Vector3	vNewVertex = new Vector3( fTX, fTY, fTZ );
						// Geometry holds offsets from the instance position: a position of
						// (10,20,0) and a pick at (13,24,0) store (3,4,0).
						vNewVertex.Subtract( (m_polyRedrawing.Tag as NWN2TriggerInstance).Position );

						(m_polyRedrawing.Tag as NWN2TriggerInstance).Geometry.Add( vNewVertex );
						// The vertex goes into both the instance geometry and the display polygon
						// before the update is sent, so on an error both are undone.
						m_polyRedrawing.AddVertex( vNewVertex );
						SynchronousNetDisplayManager	sndmInstance = NetDisplayManager.Instance as SynchronousNetDisplayManager;
						sndmInstance.BeginSynchronizedOperation();
						int iMessageID = NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, ( m_polyRedrawing.Tag as NWN2TriggerInstance ).Geometry );
						bytes = null;
						// Waits for the PolygonCreate reply to this update. Its first Int32 is an
						// error code, and any nonzero code is passed to Remove on both vertex
						// lists before the invalid-vertex message is shown.
						sndmInstance.WaitForMessageSynchronous( NetDisplayMessageType.PolygonCreate, out bytes, iMessageID );
						sndmInstance.EndSynchronizedOperation();
						if( bytes != null )
						{
							MemoryStream	ms = new MemoryStream( bytes );

							reader = new BinaryReader( ms );

							int errorCode = reader.ReadInt32();

							if( errorCode != 0 )
							{
								m_polyRedrawing.VertexList.Remove( errorCode );
								( m_polyRedrawing.Tag as NWN2TriggerInstance ).Geometry.Remove( errorCode );

								System.Windows.Forms.MessageBox.Show(
									RMManager.GetString( GetType(), "$$InvalidVertexAdd" ),
									RMManager.GetString( GetType(), "$$InvalidVertexAdd_Title" ),
									MessageBoxButtons.OK, MessageBoxIcon.Information );

								return;
							}
						}
					}
					else if( m_polyRedrawing.Tag is NWN2EncounterInstance )
					{
						// Need to add the new vertex in relation to the point position, not the world space position.
						Vector3	vNewVertex = new Vector3( fTX, fTY, fTZ );
						// Same steps as the trigger branch, applied to an encounter instance.
						vNewVertex.Subtract( ( m_polyRedrawing.Tag as NWN2EncounterInstance ).Position );

						( m_polyRedrawing.Tag as NWN2EncounterInstance ).Geometry.Add( vNewVertex );
						m_polyRedrawing.AddVertex( vNewVertex );
						SynchronousNetDisplayManager	sndmInstance = NetDisplayManager.Instance as SynchronousNetDisplayManager;
						sndmInstance.BeginSynchronizedOperation();
						int iMessageID = NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, ( m_polyRedrawing.Tag as NWN2EncounterInstance ).Geometry );
						bytes = null;
						sndmInstance.WaitForMessageSynchronous( NetDisplayMessageType.PolygonCreate, out bytes, iMessageID );
						sndmInstance.EndSynchronizedOperation();
						if( bytes != null )
						{
							MemoryStream	ms = new MemoryStream( bytes );

							reader = new BinaryReader( ms );

							int errorCode = reader.ReadInt32();

							if( errorCode != 0 )
							{
								m_polyRedrawing.VertexList.Remove( errorCode );
								( m_polyRedrawing.Tag as NWN2EncounterInstance ).Geometry.Remove( errorCode );

								System.Windows.Forms.MessageBox.Show(
									RMManager.GetString( GetType(), "$$InvalidVertexAdd" ),
									RMManager.GetString( GetType(), "$$InvalidVertexAdd_Title" ),
									MessageBoxButtons.OK, MessageBoxIcon.Information );

								return;
							}
						}
					}
				}
				else
				{
					// A polygon given by StartRedrawPolygon whose drawing has not begun: this
					// click relocates its instance rather than adding to it.
					if( m_polyRedrawing != null )
					{
						if( m_polyRedrawing.Tag is NWN2TriggerInstance )
						{
							// Moves the instance to the click and resets its geometry to one
							// vertex at the local origin, which is the new position itself.
							Vector3	vPoint = new Vector3( fTX, fTY, fTZ );
							(m_polyRedrawing.Tag as NWN2TriggerInstance).Position = vPoint;
							(m_polyRedrawing.Tag as NWN2TriggerInstance).Geometry.Clear();
							(m_polyRedrawing.Tag as NWN2TriggerInstance).Geometry.Add( Vector3.Empty );
							m_polyRedrawing.VertexList.Clear();
							m_polyRedrawing.AddVertex( Vector3.Empty );
							// This update is sent without waiting for a reply, unlike the
							// encounter branch below.
							NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, (m_polyRedrawing.Tag as NWN2TriggerInstance).Geometry );
						}
						else if( m_polyRedrawing.Tag is NWN2EncounterInstance )
						{
							Vector3	vPoint = new Vector3( fTX, fTY, fTZ );
							(m_polyRedrawing.Tag as NWN2EncounterInstance).Position = vPoint;
							(m_polyRedrawing.Tag as NWN2EncounterInstance).Geometry.Clear();
							(m_polyRedrawing.Tag as NWN2EncounterInstance).Geometry.Add( Vector3.Empty );
							m_polyRedrawing.VertexList.Clear();
							m_polyRedrawing.AddVertex( Vector3.Empty );
							SynchronousNetDisplayManager	sndmInstance = NetDisplayManager.Instance as SynchronousNetDisplayManager;
							sndmInstance.BeginSynchronizedOperation();
							int iMessageID = NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, (m_polyRedrawing.Tag as NWN2EncounterInstance).Geometry );
							bytes = null;
							sndmInstance.WaitForMessageSynchronous( NetDisplayMessageType.PolygonCreate, out bytes, iMessageID );
							sndmInstance.EndSynchronizedOperation();
							if( bytes != null )
							{
								MemoryStream	ms = new MemoryStream( bytes );

								reader = new BinaryReader( ms );

								int errorCode = reader.ReadInt32();

								if( errorCode != 0 )
								{
									m_polyRedrawing.VertexList.Remove( errorCode );
									( m_polyRedrawing.Tag as NWN2EncounterInstance ).Geometry.Remove( errorCode );

									System.Windows.Forms.MessageBox.Show(
										RMManager.GetString( GetType(), "$$InvalidVertexAdd" ),
										RMManager.GetString( GetType(), "$$InvalidVertexAdd_Title" ),
										MessageBoxButtons.OK, MessageBoxIcon.Information );
								}
							}
						}
						// Set after either branch, so the next click appends vertices.
						m_bRedrawing = true;
						return;
					}
					else
					{
						// With no polygon yet, creates an instance from the active palette at the
						// picked point. It then looks up the display object tagged with that
						// instance in this panel's scene.
						INWN2Instance	instNew = NWN2ToolsetMainForm.App.BlueprintView.CreateNewInstance( NWN2ToolsetMainForm.App.BlueprintView.ActivePalette , new Vector3( fTX, fTY, fTZ ) );
						NetDisplayScene	cScene = NWN2NetDisplayManager.Instance.Scenes.GetSceneByID( m_Panel.NDWindow.Scene.ID );
						NetDisplayObject	newNDO = cScene.Objects.GetObjectByTag( instNew );

						m_polyRedrawing = newNDO as NetDisplayPolygon;

						// If the created object is not drawn as a polygon, drawing does not start
						// and m_bRedrawing stays false.
						if( m_polyRedrawing == null ) return;

						// Seeds the polygon with one vertex at the local origin, that is, at the
						// instance position.
						m_polyRedrawing.AddVertex( Vector3.Empty );

						if( m_polyRedrawing.Tag is NWN2TriggerInstance )
						{
							NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, (m_polyRedrawing.Tag as NWN2TriggerInstance).Geometry );
						}
						else if( m_polyRedrawing.Tag is NWN2EncounterInstance )
						{
							NWN2NetDisplayManager.Instance.PolygonUpdate( m_polyRedrawing, (m_polyRedrawing.Tag as NWN2EncounterInstance).Geometry );
						}

						m_bRedrawing = true;

						// Applies the floaty height to every display object tagged with the new
						// instance, then reports them as added with a zero offset.
						if( instNew != null )
						{
							NetDisplayObjectCollection	objectCollection = NWN2NetDisplayManager.Instance.Objects.GetObjectsByTag( instNew );
							NWN2NetDisplayManager.Instance.SetFloatyHeight( objectCollection, true );
							NetDisplayManager.Instance.MoveObjects( objectCollection, OEIShared.NetDisplay.ChangeType.ObjectAdded, true, new Vector3( 0, 0, 0 ) );
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears only the drawing state, without touching the scene or raising events; the next
		/// click starts a new instance.
		/// </summary>
		public void Reset()
		{
			m_bRedrawing = false;
			m_polyRedrawing = null;
		}

		private void Instances_Removed(OEIShared.Utils.OEICollectionWithEvents sender, int index, object item)
		{
			// Compares references, so only the removal of this polygon's own instance drops it.
			if ( m_polyRedrawing != null && m_polyRedrawing.Tag == item )
			{
				if ( m_polyRedrawing.Scene != null )
				{
					// Removes the polygon from its scene while holding the scene object
					// collection's SyncRoot.
					lock ( m_polyRedrawing.Scene.Objects.SyncRoot )
					{
						m_polyRedrawing.Scene.Objects.Remove( m_polyRedrawing );
					}
				}
				m_polyRedrawing = null;
				m_bRedrawing = false;
			}
		}

		private void Instances_Clearing( OEIShared.Utils.OEICollectionWithEvents sender )
		{
			if ( m_AreaViewer == null )
			{
				return;
			}

			if( m_polyRedrawing != null &&
				m_polyRedrawing.Tag != null )
			{
				bool	shouldReset = false;

				// Clearing a collection resets only when it is the collection that holds the
				// polygon instance's type.
				if ( m_polyRedrawing.Tag is NWN2TriggerInstance &&
					sender == m_AreaViewer.Area.Triggers )
				{
					shouldReset = true;
				}
				if ( m_polyRedrawing.Tag is NWN2EncounterInstance &&
					sender == m_AreaViewer.Area.Encounters )
				{
					shouldReset = true;
				}

				if ( shouldReset == true )
				{
					if ( m_polyRedrawing.Scene != null )
					{
						lock ( m_polyRedrawing.Scene.Objects.SyncRoot )
						{
							m_polyRedrawing.Scene.Objects.Remove( m_polyRedrawing );
						}
					}
					m_polyRedrawing = null;
					m_bRedrawing = false;
				}
			}
		}
		
		/// <summary>
		/// Only stores the polygon; m_bRedrawing stays as it was, so after Reset the next left
		/// click moves the instance and clears its geometry instead of appending.
		/// </summary>
		public void StartRedrawPolygon( NetDisplayPolygon cPolygon )
		{
			m_polyRedrawing = cPolygon;
		}

		public event EventHandler PolygonCompleted
		{
			// Synchronized accessors lock on this instance while the delegate is combined or
			// removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_PolygonCompleted += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_PolygonCompleted -= value;
			}
		}
	}

}

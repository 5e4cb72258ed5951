/*
 * Handles mouse and keyboard input on an area panel, for selecting tiles and painting them. Each
 * mouse position becomes a tile through a synchronous pick: a PlaceTile request is sent, the
 * matching pick-results message is awaited, and the reply is read as scene ID, count, tile x and
 * y, then two floats. A left click selects a tile, with Shift adding to the list, or, while a
 * ghost tile follows the mouse, paints a copy of that ghost into the area. A left drag builds a
 * rectangular multi-selection. The ghost hides the area tiles under its footprint and shows them
 * again when it moves, rotates or is removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using OEIShared.UI.Input;
using OEIShared.NetDisplay;
using OEIShared.IO.TwoDA;
using OEIShared.UI;

using Microsoft.DirectX;

using NWN2Toolset;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Views.Input
{
	/// <summary>
	/// Input receiver for selecting and painting tiles in an area.
	/// </summary>
	public class TileInputReceiver : IElectronPanelInputReceiver
	{

		/// <summary>
		/// Raised by the DragSelectionEnabled setter with a null sender, so handlers cannot tell
		/// which receiver, if any, caused the change.
		/// </summary>
		public static event EventHandler	DragSelectionSettingChanged;

		public enum TileMode
		{
			Paint = 0,
			Select,
		}

		/// <summary>
		/// Size of one tile in world units. A tile at grid cell (3, 0) is centred at 3*9+4.5 = 31.5
		/// on x and 4.5 on y.
		/// </summary>
		private const float WORLD_UNITS_PER_TILE = 9.0f;

		//fields
		private Object					m_cTag = null;
		/// <summary>
		/// Set by Attach and cleared by Detach; almost every handler dereferences it, so input must
		/// only arrive between those calls.
		/// </summary>
		private ElectronPanel			m_cPanel = null;
		/// <summary>
		/// Tile that arrow keys act on when there is no ghost tile or the mode is Select; it is
		/// reset to null at the start of every pick handler.
		/// </summary>
		private NWN2GameAreaTileData	m_hSelectedTile = null;
		/// <summary>
		/// Tile that follows the mouse in Paint mode. Its display object is created hidden and is
		/// shown on the first mouse move.
		/// </summary>
		private NWN2GameAreaTileData	m_hMouseGhostTile = null;
		/// <summary>
		/// Area tiles currently hidden under the ghost's footprint, kept so they can be made
		/// visible again before the footprint moves.
		/// </summary>
		private ArrayList				m_hReplacedTiles = new ArrayList();
		/// <summary>
		/// Tiles that make up the current click or drag selection. Shift-clicks and Shift-drags add
		/// to it; other picks clear it first.
		/// </summary>
		private ArrayList				m_hDraggedTiles = new ArrayList();

		/// <summary>
		/// Static, so every receiver instance reads and writes the same mode.
		/// </summary>
		private static TileMode			ms_eChosenMode = TileMode.Select;

		//flags
		private bool					m_bMarqeeMode = false;
		/// <summary>
		/// Captured in OnMouseUp before the pick handlers run, because
		/// SelectionModePickResultsHandler reads this field instead of the live key state.
		/// </summary>
		private bool					m_bShiftKey = false;
		private bool					m_bContinuousTilePlacing = false;


		/// <summary>
		/// Static setting shared by all instances; when false, left drags are swallowed without
		/// drawing a marquee.
		/// </summary>
		private static bool ms_bDragSelectionEnabled = true;
		/// <summary>
		/// Snapshot of the scene selection taken when a drag first passes the marquee threshold.
		/// </summary>
		private NetDisplayObjectCollection	m_hPreMarqeeSelection		= new NetDisplayObjectCollection();

		/// <summary>
		/// Screen point of the last left press, used as the fixed corner of the marquee and as the
		/// origin of the drag-distance check.
		/// </summary>
		Point	m_cStartingMarqueePoint = new Point(0, 0);
		/// <summary>
		/// Tile grid cell picked at the last left press, used as the anchor corner of a drag
		/// selection; it may hold -1 or out-of-area values.
		/// </summary>
		Point m_cStartingTile = new Point(0, 0);

		//constructor
		public TileInputReceiver()
		{
		}

		public void OnMouseDown(object oSender, EPMouseEventArgs eArgs)
		{
			// Input already consumed by another receiver is ignored.
			if(eArgs.Handled)
			{
				return;
			}

			// Ctrl+left is left to other receivers; a plain left press starts a possible click or
			// drag.
			if(eArgs.Button == MouseButtons.Left && ((Control.ModifierKeys & Keys.Control) == 0))
			{
				byte[] bResult = null;

				// A new press always starts outside marquee mode, so a drag has to cross the
				// distance threshold again before a marquee appears.
				m_bMarqeeMode = false;

				m_cStartingMarqueePoint = new Point(eArgs.X, eArgs.Y);


				// The PlaceTile request and the wait for its reply are wrapped in one synchronized
				// operation, so the reply is matched to this message ID.
				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
					int nMsgID;
					nMsgID = NWN2NetDisplayManager.Instance.PlaceTile(m_cPanel.NDWindow, eArgs.X, eArgs.Y);
					NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.NDMT_PICK_RESULTS, out bResult, nMsgID);
				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();


				// The reply is read without checking the count, so the x and y that follow are
				// taken as the anchor even when nothing was hit.
				BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

				int nSceneID = cReader.ReadInt32();
				// A reply for a different scene means the pick cannot be mapped onto this panel,
				// so it is treated as a fatal error instead of being ignored.
				if(nSceneID != m_cPanel.NDWindow.Scene.ID)
				{
					throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
				}

				//skip the count
				cReader.ReadInt32();


				//x then y
				int nX = cReader.ReadInt32();
				int nY = cReader.ReadInt32();


				// Stores the anchor tile for ReselectPartTileSelection, which fills the rectangle
				// from here to the tile under the cursor.
				m_cStartingTile = new Point(nX, nY);
				
				eArgs.Handled = true;

			}
			else if(eArgs.Button == MouseButtons.Right && ((Control.ModifierKeys & Keys.Control) == 0))
			{
				// The right press is consumed so the matching release reaches OnMouseUp, where it
				// rotates the ghost tile.
				eArgs.Handled = true;
			}

		}


		public void Attach(ElectronPanel cPanel)
		{
			m_cPanel = cPanel;
			// Attaching always resets the shared mode to Select, so a newly attached panel never
			// starts in Paint mode.
			ms_eChosenMode = TileMode.Select;
		}

		public void Detach()
		{
			// Removes the ghost's display object and shows the tiles it hid before the panel
			// reference is dropped.
			RemoveMouseGhostTile();

			m_cPanel = null;
		}

		public void OnMouseUp(object oSender, EPMouseEventArgs eArgs)
		{
			// The end of a marquee drag commits the dragged tiles and skips the click handling
			// below.
			if(m_bMarqeeMode)
			{
				eArgs.Handled = true;
				FinalizeMarqueeSelection();
				return;
			}


			//eat the marquee rect
			m_cPanel.NDWindow.DrawMarquee = false;
			// Sends the window change, with the marquee turned off, to the display manager.
			NetDisplayManager.Instance.SetWindowProperty(m_cPanel.NDWindow);


			byte[] bResult = null;
			bool bCancel = false;


			// Records Shift so that SelectionModePickResultsHandler can add to the existing
			// selection.
			if((Control.ModifierKeys & Keys.Shift) != 0)
			{
				m_bShiftKey = true;
			}
			else
			{
				m_bShiftKey = false;
			}
			if(eArgs.Button == MouseButtons.Left && ((Control.ModifierKeys & Keys.Control) == 0))
			{

				// With no ghost the click selects; with a ghost the same pick paints the ghost at
				// the clicked spot.
				if(m_hMouseGhostTile == null)
				{
					NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
						int nMsgID;
						nMsgID = NWN2NetDisplayManager.Instance.PlaceTile(m_cPanel.NDWindow, eArgs.X, eArgs.Y);
						NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.NDMT_PICK_RESULTS, out bResult, nMsgID);
					NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

					if(bResult != null)
					{
						SelectionModePickResultsHandler(bResult, ref bCancel);
					}
				}
				else
				{
					NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
						int nMsgID;
						nMsgID = NWN2NetDisplayManager.Instance.PlaceTile(m_cPanel.NDWindow, eArgs.X, eArgs.Y);
						NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.NDMT_PICK_RESULTS, out bResult, nMsgID);
					NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

					if(bResult != null)
					{
						PaintModePickResultsHandler(bResult, ref bCancel);
					}
				}
				

				eArgs.Handled = true;
				return;
			}

			//If we are holding down a tile, right clicking will rotate it
			else if(eArgs.Button == MouseButtons.Right && ((Control.ModifierKeys & Keys.Control) == 0))
			{
				// Rotation steps through the four orientations and wraps from 3 back to 0. Show
				// runs before Hide so the tiles hidden under the old footprint come back before
				// the new footprint is hidden.
				if(m_hMouseGhostTile != null)
				{
					//Switch the orientation
					m_hMouseGhostTile.Orientation = (TileOrientation)(((int)m_hMouseGhostTile.Orientation+1)%4);
					
					//Move the ghost in the window
					PositionGhostTile();

					//Show the tiles we were covering
					Show_MouseTilesUnderGhost();
					
					//Hide the tiles now under the ghost
					Hide_MouseTilesUnderGhost();
					eArgs.Handled = true;
				}

			}
		}
		#region IElectronPanelInputReceiver Members

		public object Tag
		{
			set
			{
				m_cTag = value;
			}
			get
			{
				return m_cTag;
			}
		}


		/// <summary>
		/// Mouse wheel input is left unhandled by this receiver.
		/// </summary>
		public void OnMouseWheel(object oSender, EPMouseEventArgs eArgs)
		{
		}

		
		public void OnMouseDrag(MousePanel cPanel, ref bool bCancel)
		{
			if(bCancel)
			{
				return;
			}

			// Compared against a squared pixel distance. A 34-pixel drag (1156) starts a marquee;
			// a 33-pixel drag (1089) does not.
			const float FAR_ENOUGH_TO_MARQEE = 1152.0f;
			if(cPanel.LeftButton && ((Control.ModifierKeys & Keys.Control) == 0))
			{
				// Left drags are claimed here even when they end up doing nothing.
				bCancel = true;

				// While a ghost tile is held, dragging neither selects nor draws a marquee.
				if(m_hMouseGhostTile!=null)
				{
					return;
				}

				// Drag selection depends on the synchronous display manager; with any other
				// manager it does nothing.
				SynchronousNetDisplayManager	cNDManager = NetDisplayManager.Instance as SynchronousNetDisplayManager;


				if(cNDManager == null)
				{
					return;
				}

				if(!DragSelectionEnabled)
				{
					return;
				}

				bCancel = true;


				// A second button, Ctrl or Alt during the drag ends the marquee and commits the
				// tiles gathered so far.
				if(!cPanel.LeftButton || cPanel.RightButton || cPanel.MiddleButton || cPanel.ControlKey || (Control.ModifierKeys & Keys.Alt) != 0)
				{
					FinalizeMarqueeSelection();
					return;
				}

				// The first time the drag crosses the threshold, the existing scene selection is
				// copied into m_hPreMarqeeSelection.
				if(!m_bMarqeeMode)
				{
					Vector2 vTravelDistance = new Vector2(cPanel.MouseX-m_cStartingMarqueePoint.X, cPanel.MouseY-m_cStartingMarqueePoint.Y);

					if(vTravelDistance.LengthSq() < FAR_ENOUGH_TO_MARQEE)
					{
						return;
					}

					m_hPreMarqeeSelection.Clear();
					foreach(NetDisplayObject cOldObject in m_cPanel.NDWindow.Scene.Selection)
					{
						m_hPreMarqeeSelection.Add(cOldObject);
					}
				}


				m_bMarqeeMode = true;

				Point	cNewMarqueePoint = new Point(cPanel.MouseX, cPanel.MouseY);

				m_cPanel.NDWindow.DrawMarquee = true;
				// The size is the current point minus the start point, so dragging up or left
				// gives a negative width or height.
				m_cPanel.NDWindow.MarqueeRectangle = new Rectangle(m_cStartingMarqueePoint, new Size(cNewMarqueePoint.X-m_cStartingMarqueePoint.X, cNewMarqueePoint.Y-m_cStartingMarqueePoint.Y));
				NetDisplayManager.Instance.SetWindowProperty(m_cPanel.NDWindow);


				byte[] bResult = null;

				bool bContinue = false;
				// Passes a null buffer and false; the callee makes its own pick at the current
				// mouse position and rebuilds the selection.
				ReselectPartTileSelection(bResult, ref bContinue, cPanel);
			}
		}
		/// <summary>
		/// Builds a selection from the object IDs in a pick-results message. With
		/// m_bContinuousTilePlacing set it starts from the pre-marquee snapshot and toggles each
		/// picked tile in or out; otherwise it only adds picked tiles. Objects whose tag is not a
		/// tile are skipped, and the tile tags are handed to SetSelection.
		/// </summary>
		private void OnMarqueeSelectPickResultsHandler(byte[] bResult, ref bool bContinue, MousePanel cPanel)
		{
			NDPickResultsMessage	cResults = new NDPickResultsMessage(bResult);

			// Results for another scene are dropped quietly here, unlike the byte readers, which
			// throw.
			if(cResults.SceneID != m_cPanel.NDWindow.Scene.ID)
			{
				return;
			}

			NetDisplayObjectCollection	hCurrentSelection = new NetDisplayObjectCollection();
			if(m_bContinuousTilePlacing)
			{
				foreach(NetDisplayObject cNDO in m_hPreMarqeeSelection)
				{
					hCurrentSelection.Add(cNDO);
				}
			}

			for(int i=0; i<cResults.Count; i++)
			{
				NetDisplayObject	cObject = m_cPanel.NDWindow.Scene.Objects.GetObjectByID(cResults.ObjectIDs[i]);

				//toggle it
				if(cObject.Tag is NWN2GameAreaTileData)
				{
					if(m_bContinuousTilePlacing)
					{
						if(!hCurrentSelection.Contains(cObject))
						{
							hCurrentSelection.Add(cObject);
						}
						else
						{
							hCurrentSelection.Remove(cObject);
						}
					}
					else
					{
						if(!hCurrentSelection.Contains(cObject))
						{
							hCurrentSelection.Add(cObject);
						}
					}
				}
			}


			//finish the selection up with the update
			Object[] aoSelectionTags = new Object[hCurrentSelection.Count];
			for(int i=0; i<hCurrentSelection.Count; i++)
			{
				aoSelectionTags[i] = hCurrentSelection[i].Tag;
			}
			m_cPanel.NDWindow.Scene.SetSelection(aoSelectionTags);
		}

		/// <summary>
		/// Selects every placed tile in the rectangle between the anchor tile and the tile now
		/// under the mouse, both ends included. A true bCancel instead returns to Select mode and
		/// drops the ghost.
		/// </summary>
		private void ReselectPartTileSelection(byte[] bResult, ref bool bCancel, MousePanel cPanel)
		{
			if(bCancel == true)
			{
				Mode = TileMode.Select;
				RemoveMouseGhostTile();
				return;
			}

			// A cursor within two pixels of the right or bottom edge, or at the left or top edge,
			// skips the update.
			if(cPanel.MouseX >= (cPanel.Width-2) ||
				cPanel.MouseY >= (cPanel.Height-2) ||
				cPanel.MouseX < 1 ||
				cPanel.MouseY < 1 )
			{
				return;
			}

			bResult = null;
			NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				int nMsgID;
				nMsgID = NWN2NetDisplayManager.Instance.PlaceTile(m_cPanel.NDWindow, cPanel.MouseX, cPanel.MouseY);
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.NDMT_PICK_RESULTS, out bResult, nMsgID);
			NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

			BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

			int nSceneID = cReader.ReadInt32();
			if(nSceneID != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
			}

			//skip the count
			cReader.ReadInt32();
			// Tile x and y are read in that order straight after the scene ID and the count.
			Point hTilePosition = new Point(cReader.ReadInt32(), cReader.ReadInt32());


			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			// Areas with terrain are not tile based, so there is nothing to select.
			if(hViewer.Area.HasTerrain)
			{
				return;
			}

			NWN2TileView	hTileView = NWN2ToolsetMainForm.App.TileView;
			if(hTileView == null)
			{
				return;
			}


			Mode = TileMode.Select;

			// Without Shift each drag step replaces the list, so the selection follows the current
			// rectangle; with Shift the rectangles build up.
			if(!cPanel.ShiftKey)
			{
				m_hDraggedTiles.Clear();
			}

			int nAreaTileWidth = hViewer.Area.Tiles.Width;
			int nAreaTileHeight = hViewer.Area.Tiles.Height;


			// If the press landed off the grid (-1) and the cursor is now on a tile, that tile
			// becomes the anchor.
			if((m_cStartingTile.X == -1 || m_cStartingTile.Y == -1) &&
				(hTilePosition.X != -1 && hTilePosition.Y != -1))
			{
				m_cStartingTile.X = hTilePosition.X;
				m_cStartingTile.Y = hTilePosition.Y;
			}
			else if((m_cStartingTile.X >= nAreaTileWidth || m_cStartingTile.Y >= nAreaTileHeight) &&
				(hTilePosition.X < nAreaTileWidth  &&  hTilePosition.Y < nAreaTileHeight))
			{
				m_cStartingTile.X = hTilePosition.X;
				m_cStartingTile.Y = hTilePosition.Y;
			}
			else if((m_cStartingTile.X == -1 || m_cStartingTile.Y == -1 ) &&
				(m_cStartingTile.X >= nAreaTileWidth || m_cStartingTile.Y >= nAreaTileHeight))
			{
				if((hTilePosition.X == -1 && hTilePosition.Y == -1) &&
					(hTilePosition.X < nAreaTileWidth  &&  hTilePosition.Y < nAreaTileHeight))
				{
					return;
				}
			}

			


			NWN2GameAreaTileData TileToAdd;
			// Min and max make the rectangle independent of drag direction. Anchor (2,5) and
			// cursor (4,3) give x 2..4 and y 3..5, nine cells.
			int xStart = System.Math.Min(hTilePosition.X, m_cStartingTile.X);
			int xEnd = System.Math.Max(hTilePosition.X, m_cStartingTile.X);
			int yStart = System.Math.Min(hTilePosition.Y, m_cStartingTile.Y);
			int yEnd = System.Math.Max(hTilePosition.Y, m_cStartingTile.Y);

			for(int x = xStart; x <= xEnd; x++)
			{
				for(int y = yStart; y <= yEnd; y++ )
				{
					// Empty cells are skipped, and so are tiles that were never placed.
					TileToAdd = hViewer.Area.Tiles[x, y];
					if(TileToAdd != null)
					{
						if(!m_hDraggedTiles.Contains(TileToAdd) && TileToAdd.HasBeenPlaced)
						{
							m_hDraggedTiles.Add(TileToAdd);
						}
						
					}
				}
			}

			// Walks the same rectangle row by row with the same Contains and HasBeenPlaced checks,
			// so a tile is never listed twice.
			for( int y = yStart; y <= yEnd; y++ )
			{
				for(int x = xStart; x <= xEnd; x++)
				{

					TileToAdd = hViewer.Area.Tiles[x, y];
					if(TileToAdd != null)
					{
						if(!m_hDraggedTiles.Contains(TileToAdd) && TileToAdd.HasBeenPlaced)
						{
							m_hDraggedTiles.Add(TileToAdd);
						}
					}

				}
			}


			// The scene selection is fully replaced by the contents of m_hDraggedTiles.
			Object[] aoSelectionTags = new Object[m_hDraggedTiles.Count];
			for(int cts=0; cts<m_hDraggedTiles.Count; cts++)
			{
				aoSelectionTags[cts] = m_hDraggedTiles[cts];
			}
			m_cPanel.NDWindow.Scene.SetSelection(aoSelectionTags);


		}
		#endregion

		public static bool DragSelectionEnabled { 
			get
			{
				return ms_bDragSelectionEnabled;
			}
			set
			{
				// The new value is stored before the event is raised, so handlers read the updated
				// setting.
				ms_bDragSelectionEnabled = value;
				if(DragSelectionSettingChanged != null)
				{
					DragSelectionSettingChanged(null, EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// Only acts outside marquee mode, in Paint mode, and while a ghost exists; otherwise the
		/// move is left for other receivers.
		/// </summary>
		public void OnMouseMove(object oSender, EPMouseEventArgs eArgs)
		{
			//PURPOSE: If the mouse is just being passed over, the width, 
			// height, and position of the ghost tile are updated

			if(m_bMarqeeMode == false)
			{
				//Update ghost tile -->Display the position of changes made
				if(Mode == TileMode.Paint)
				{
					if(MouseGhostTile != null)
					{
						// The ghost's display object starts hidden and is first shown here, once
						// the mouse is over the panel.
						if(!NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(MouseGhostTile).Visible)
						{
							NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(MouseGhostTile).Visible = true;
						}

						byte[] bResult = null;
						bool bCancel = false;

						NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
							int nMsgID = NWN2NetDisplayManager.Instance.PlaceTile(m_cPanel.NDWindow, eArgs.X, eArgs.Y);
							NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.NDMT_PICK_RESULTS, out bResult, nMsgID);
						NWN2NetDisplayManager.Instance.EndSynchronizedOperation();


						if(bResult != null)
						{
							//Change x position, y position, width, and height of MouseGhostTile
							PositionGhostTile(bResult, ref bCancel);
						}

						eArgs.Handled = true;
					}
				}
			}


		}

		public void OnKeyUp(object oSender, EPKeyEventArgs eArgs)
		{
		}

		public void OnKeyDown(object oSender, EPKeyEventArgs eArgs)
		{

			//PURPOSE: use the arrow keys for easy setting of the rotation of a tile
			//and the up and down keys to easily switch the variation
            NWN2GameAreaTileData hActiveTile = null;

			// Arrow keys edit the selected tile unless a ghost is held in Paint mode, in which
			// case they edit the ghost.
			if((Mode == TileMode.Select ||  m_hMouseGhostTile == null))
			{
				hActiveTile = m_hSelectedTile;
			}
			else
			{
				hActiveTile = m_hMouseGhostTile;

			}
            if (hActiveTile == null)
                return;


			


			if(eArgs.KeyCode == Keys.Right)
			{
				// Right arrow turns the tile one step forward and wraps 3 to 0; only the ghost is
				// repositioned and re-hidden afterwards.
				hActiveTile.Orientation = (TileOrientation)(((int)hActiveTile.Orientation+1)%4);
				
				if(MouseGhostTile != null)
				{
					PositionGhostTile();
					Show_MouseTilesUnderGhost();
					Hide_MouseTilesUnderGhost();
					return;
				}
			}
			else if(eArgs.KeyCode == Keys.Left)
			{
				// Left arrow turns one step back, with 0 wrapping round to 3.
				int nOrientation = ((int)hActiveTile.Orientation-1);

				if(nOrientation < 0)
				{
					nOrientation = 3;
				}

				hActiveTile.Orientation = (TileOrientation)nOrientation;

				if(MouseGhostTile != null)
				{
					PositionGhostTile();
					Show_MouseTilesUnderGhost();
					Hide_MouseTilesUnderGhost();
					return;
				}
			}
			else if(eArgs.KeyCode == Keys.Up)
			{
				// Up and Down change the variation by one, with no range check in this method.
				hActiveTile.Variation = hActiveTile.Variation+1;
				return;
			}
			else if(eArgs.KeyCode == Keys.Down)
			{
				hActiveTile.Variation = hActiveTile.Variation-1;
				return;
			}
			else if(eArgs.KeyCode == Keys.Escape)
			{
				// Escape leaves Paint mode; assigning null runs the setter, which removes the
				// ghost and restores the tiles under it.
				Mode = TileMode.Select;	
				MouseGhostTile = null;
			}

		}

		public void OnKeyPress(object oSender, EPKeyPressEventArgs eArgs)
		{

		}

		#region IElectronPanelInputReceiver Members

		/// <summary>
		/// Held buttons and focus loss are left unhandled by this receiver.
		/// </summary>
		public void OnMouseButtonHeld(object oSender, ref bool bCancel)
		{
		}

		public void OnLostFocus(object oSender, EventArgs eArgs)
		{
		}
		#endregion
		#region IElectronPanelInputReceiver Members

		/// <summary>
		/// Always returns false; this receiver never moves the view.
		/// </summary>
		public bool FocusOn(Vector3 cPosition)
		{
			return false;
		}

		#endregion

		// supress arrow keys so arrow keys can be used for orientation
		public bool ProcessDialogKey(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Left:
					return false;
				case Keys.Right:
					return false;
				case Keys.Up:
					return false;
				case Keys.Down:
					return false;
			}

			// Every key other than the four arrows returns true.
			return true;
		}

		//Moves the ghost tile to the picked position
		private void PositionGhostTile(byte[] bResult, ref bool bCancel)
		{
			// Clears the selected tile first, so arrow keys go to the ghost after this.
			m_hSelectedTile = null;
            if (bCancel) return;

			BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

			int nSceneID = cReader.ReadInt32();
			if(nSceneID != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
			}

			// A count of zero means the mouse is not over the grid, and the rest of the reply is
			// not read.
			int nCount = cReader.ReadInt32();
			if(nCount == 0)
			{
				return;
			}

			//Grab the x and y position of the tile
			int x = cReader.ReadInt32();
			int y = cReader.ReadInt32();

			//Grab the ghost position
			float fX = cReader.ReadSingle();
			float fY = cReader.ReadSingle();

			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			if(hViewer.Area.HasTerrain)
			{
				return;
			}

			m_hMouseGhostTile.TileXPosition = x;
			m_hMouseGhostTile.TileYPosition = y;

			// This position is replaced straight away by PositionGhostTile(), which recomputes it
			// from the tile coordinates after clamping.
			m_hMouseGhostTile.Position = new Vector3(fX, fY, 0);

			PositionGhostTile();
			Show_MouseTilesUnderGhost();
			Hide_MouseTilesUnderGhost();

		}

		/// <summary>
		/// Paints the ghost tile into the area when Mode is Paint; in any other mode it only
		/// records the picked tile as selected.
		/// </summary>
		private void PaintModePickResultsHandler(byte[] bResult, ref bool cancel)
		{

			m_hSelectedTile = null;
            if (cancel) return;


			BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

			int nSceneID = cReader.ReadInt32();
			if(nSceneID != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
			}

			// A pick that hits no tile paints nothing.
			int nCount = cReader.ReadInt32();
			if(nCount == 0)
			{
				return;
			}
			//Grab the x and y position of the tile
			int x = cReader.ReadInt32();
			int y = cReader.ReadInt32();

			//Skip the ghost position
			cReader.ReadSingle();
			cReader.ReadSingle();

			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			if(hViewer.Area.HasTerrain)
			{
				return;
			}


			NWN2TileView	hTileView = NWN2ToolsetMainForm.App.TileView;
			if(hTileView == null)
			{
				return;
			}

			if(Mode == TileMode.Paint)
			{
				// The ghost bounds' Width and Height are used as exclusive end cells, not as
				// sizes.
				Rectangle rect = m_hMouseGhostTile.GetTileBounds();

				int StartX = rect.X;
				int EndX = rect.Width;
				int StartY = rect.Y;
				int EndY = rect.Height;

				for( int Y = StartY; Y < EndY; Y++)
				{
					for(int X = StartX; X < EndX; X++)
					{

						// Every existing tile that overlaps the ghost's footprint is removed
						// whole, both its display object and its entry in the area.
						if(hViewer.Area.Tiles[X,Y] != null)
						{

							NWN2GameAreaTileData NoPlaceTile = hViewer.Area.Tiles[X,Y];
							Rectangle hTileRect = NoPlaceTile.GetTileBounds();
							int StartTileX = hTileRect.X;
							int EndTileX = hTileRect.Width;
							int StartTileY = hTileRect.Y;
							int EndTileY = hTileRect.Height;

							//Remove our old tile
							NWN2NetDisplayManager.Instance.RemoveObject(NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(hViewer.Area.Tiles[X,Y]));
							hViewer.Area.Tiles.Remove(hViewer.Area.Tiles[X,Y]);
								
							for(int TileY = StartTileY; TileY < EndTileY; TileY++)
							{
								for(int TileX = StartTileX; TileX < EndTileX; TileX++)
								{

									
									// Cells of a removed tile that fall outside the ghost's
									// footprint are refilled with default tiles, so a large tile
									// that is partly covered leaves no holes.
									if( TileY < StartY || TileY >= (EndY)
										|| TileX < StartX || TileX >= EndX)
									{
										NWN2GameAreaTileData DefaultTile = new NWN2GameAreaTileData(hViewer.Area);
										// Centres the default tile in its cell, for example cell
										// (2,1) at (22.5, 13.5).
										DefaultTile.Position = new Vector3(TileX*WORLD_UNITS_PER_TILE + (WORLD_UNITS_PER_TILE/2), TileY*WORLD_UNITS_PER_TILE + (WORLD_UNITS_PER_TILE/2), 0);
										DefaultTile.TileXPosition = TileX;
										DefaultTile.TileYPosition = TileY;
										DefaultTile.Appearance = new TwoDAReference("UTWRdefaults", "TILE2137", true);
										DefaultTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
										hViewer.Area.Tiles.Add(DefaultTile);
										NWN2GameAreaTileData.AppearanceChanged(DefaultTile, true, true);
									}
								}
							}


						}
					}
				}

				//Place tile at the mouse position
				NWN2GameAreaTileData newTile = new NWN2GameAreaTileData(hViewer.Area);
				newTile.HasWalkmesh = true;
				newTile.HasBeenPlaced = true;
				newTile.CopyTile(m_hMouseGhostTile);

				hViewer.Area.Tiles.Add(newTile);
				NWN2GameAreaTileData.AppearanceChanged(newTile, true, true);

				newTile.CreateDefaultHookedItems();	//needed to place doors, etc.


				// Reads the cell at the click position, which after painting holds the new tile.
				m_hSelectedTile = hViewer.Area.Tiles[x, y];

				// The display manager is told about the placed tile only after it has been added
				// to the area and its hooked items exist.
				NWN2NetDisplayManager.Instance.HandleTilePlaced(newTile);
				return;
			}


				
			//Select tile and make it the mouse tile
			m_hSelectedTile = hViewer.Area.Tiles[x, y];

		}


		/// <summary>
		/// Ends marquee mode and commits m_hDraggedTiles as the selection. An empty list only hides
		/// the marquee, and any earlier scene selection stays. The property panel is named after
		/// the first tile's model.
		/// </summary>
		private void FinalizeMarqueeSelection()
		{
			if(!m_bMarqeeMode)
			{
				return;
			}

			// The flag is cleared before anything else, so an early return below still leaves
			// marquee mode.
			m_bMarqeeMode = false;

			m_cPanel.NDWindow.DrawMarquee = false;
			NetDisplayManager.Instance.SetWindowProperty(m_cPanel.NDWindow);




			//is the selection going to be empty?
			Object[]	aoObjects = new Object[m_hDraggedTiles.Count];

			if(m_hDraggedTiles.Count == 0)
			{
				return;
			}
			else
			{
				for(int i=0; i<m_hDraggedTiles.Count; i++)
				{
					aoObjects[i] = m_hDraggedTiles[i];
				}
			}


			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			m_cPanel.NDWindow.Scene.SetSelection(aoObjects);
			if(m_cPanel.SelectionChanged != null)
			{
				m_cPanel.SelectionChanged(m_cPanel, EventArgs.Empty);
			}

			NWN2ToolsetMainForm.App.CreateNewPropertyPanel(aoObjects, hViewer.Area, false, ((NWN2GameAreaTileData)m_hDraggedTiles[0]).TileModelName);
		}


		/// <summary>
		/// Turns the tile under the cursor into a new ghost for painting. A cancel or an empty pick
		/// returns to Select mode and drops any ghost. Otherwise the mode becomes Paint, and a copy
		/// of the picked tile's model, appearance, orientation, variation, size, grid position,
		/// tints and UV scroll becomes the ghost.
		/// </summary>
		private void PlaceTilePickResultsHandler(byte[] bResult, ref bool bCancel)
		{
			if(bCancel == true)
			{
				Mode = TileMode.Select;
				RemoveMouseGhostTile();
				return;
			}

			BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

			int nSceneID = cReader.ReadInt32();
			if(nSceneID != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
			}

			int nCount = cReader.ReadInt32();
			if(nCount == 0)
			{
				Mode = TileMode.Select;
				RemoveMouseGhostTile();
				return;
			}
			else
			{
				int nX = cReader.ReadInt32();
				int nY = cReader.ReadInt32();

				cReader.ReadSingle();
				cReader.ReadSingle();

				NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
				if(hViewer == null)
				{
					return;
				}

				if(hViewer.Area.HasTerrain)
				{
					return;
				}


				NWN2TileView	hTileView = NWN2ToolsetMainForm.App.TileView;
				if(hTileView == null)
				{
					return;
				}

				// The mode switches to Paint even when the picked cell is empty and no ghost is
				// made.
				Mode = TileMode.Paint;

				//Do not let a replace happen with an empty tile
				if(hViewer.Area.Tiles[nX, nY] != null)
				{
					//Make a copy of the tile we want to place
					NWN2GameAreaTileData cCopyTile = new NWN2GameAreaTileData(hViewer.Area);
					cCopyTile.MetaTile = hViewer.Area.Tiles[nX, nY].MetaTile;
					cCopyTile.Position = hViewer.Area.Tiles[nX, nY].Position;
					cCopyTile.Appearance.RowWORD = hViewer.Area.Tiles[nX, nY].Appearance.RowWORD;
					cCopyTile.Orientation = hViewer.Area.Tiles[nX, nY].Orientation;
					cCopyTile.Variation = hViewer.Area.Tiles[nX, nY].Variation;
					cCopyTile.TileWidth = hViewer.Area.Tiles[nX, nY].TileWidth;
					cCopyTile.TileHeight = hViewer.Area.Tiles[nX, nY].TileHeight;
					
					cCopyTile.TileXPosition = hViewer.Area.Tiles[nX, nY].TileXPosition;
					cCopyTile.TileYPosition = hViewer.Area.Tiles[nX, nY].TileYPosition;
					cCopyTile.TintFloor = hViewer.Area.Tiles[nX, nY].TintFloor;
					cCopyTile.TintWall = hViewer.Area.Tiles[nX, nY].TintWall;
					cCopyTile.UVScrollFloor = hViewer.Area.Tiles[nX, nY].UVScrollFloor;
					cCopyTile.UVScrollWall = hViewer.Area.Tiles[nX, nY].UVScrollWall;

					//Set this mouse ghost tile
					MouseGhostTile = cCopyTile;

					
					//Position the tile where the last ghost tile was
					PositionGhostTile();
					Show_MouseTilesUnderGhost();
					Hide_MouseTilesUnderGhost();
	
					return;

				}
			}



		}

		/// <summary>
		/// Applies a click in Select mode. With Shift held and tiles already listed, the picked
		/// tile is added; otherwise it replaces the list and becomes the arrow-key target. The
		/// selection, the SelectionChanged event and the property panel are then updated. Clicking
		/// an empty cell clears the scene selection.
		/// </summary>
		private void SelectionModePickResultsHandler(byte[] bResult, ref bool bCancel)
		{
			if(bCancel == true)
			{
				Mode = TileMode.Select;
				RemoveMouseGhostTile();
				return;
			}

			BinaryReader	cReader = new BinaryReader(new MemoryStream(bResult));

			int nSceneID = cReader.ReadInt32();
			if(nSceneID != m_cPanel.NDWindow.Scene.ID)
			{
				throw new Exception("INTERNAL ERROR: Unexpected sceneID returned with pick results");
			}

			//skip the count
			cReader.ReadInt32();
			int nX = cReader.ReadInt32();
			int nY = cReader.ReadInt32();

			cReader.ReadSingle();
			cReader.ReadSingle();

			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			if(hViewer.Area.HasTerrain)
			{
				return;
			}

			NWN2TileView	hTileView = NWN2ToolsetMainForm.App.TileView;
			if(hTileView == null)
			{
				return;
			}

			Mode = TileMode.Select;


			NWN2GameAreaTileData	hSelectedTile = hViewer.Area.Tiles[nX, nY];

			if(hSelectedTile != null)
			{
				// Shift needs at least one listed tile, so a Shift-click on an empty list still
				// runs the replace branch and sets m_hSelectedTile.
				if(m_bShiftKey && m_hDraggedTiles.Count >= 1)
				{
					if(!m_hDraggedTiles.Contains(hSelectedTile))
					{
						m_hDraggedTiles.Add(hSelectedTile);
					}
				}
				else
				{
					m_hDraggedTiles.Clear();
					m_hDraggedTiles.Add(hSelectedTile);

					m_hSelectedTile = hSelectedTile;
				}




				Object[] aoSelectionTags = new Object[m_hDraggedTiles.Count];
				int ctr = 0;
				foreach(NWN2GameAreaTileData tileData in m_hDraggedTiles)
				{
					aoSelectionTags[ctr] = tileData;
					ctr++;
				}

				m_cPanel.NDWindow.Scene.SetSelection(aoSelectionTags);
				if(m_cPanel.SelectionChanged != null)
				{
					m_cPanel.SelectionChanged(m_cPanel, EventArgs.Empty);
				}
				// The property panel is named after the clicked tile's model, even when several
				// tiles are selected.
				NWN2ToolsetMainForm.App.CreateNewPropertyPanel(aoSelectionTags, hViewer.Area, false, hSelectedTile.TileModelName);
			}
			else
			{
				m_cPanel.NDWindow.Scene.Selection.Clear();
				if(m_cPanel.SelectionChanged != null)
				{
					m_cPanel.SelectionChanged(m_cPanel, EventArgs.Empty);
				}
			}

		}


		//tells you what the current tile placement mode you are in
		public static TileMode Mode
		{
			// No check or side effect: setting Paint here does not create a ghost tile.
			set
			{
				ms_eChosenMode = value;
			}
			get
			{
				return ms_eChosenMode;
			}
		}
		public NWN2GameAreaTileData MouseGhostTile
		{
			// Removal comes first so the old ghost's display object is gone and its hidden tiles
			// are visible again before the new ghost is created.
			set
			{
				RemoveMouseGhostTile();
				
				//Move m_hGhostTile--> latest copied tile
				m_hMouseGhostTile = value;
					
				//Create the display object for m_hGhostTile
				Show_MouseGhostTile();
			}
			get
			{
				return m_hMouseGhostTile;
			}
		}
		
		//Remove the mouse ghost tile and its display object
		private void RemoveMouseGhostTile()
		{
			//If we had a ghost tile, remove it
			if(m_hMouseGhostTile != null)
			{
				// The display object is found through the ghost tile itself, which is its tag.
				NetDisplayObject	cGhostTileObject = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(m_hMouseGhostTile);
				NWN2NetDisplayManager.Instance.RemoveObject(cGhostTileObject);
				m_hMouseGhostTile = null;
			}
			
			//Show the tiles that were hidden under it
			Show_MouseTilesUnderGhost();
			
		}

		//Create the display object for the latest copied tile
		private void Show_MouseGhostTile()
		{
			if(null != m_hMouseGhostTile)
			{
				// The ghost gets its own display object in the panel's scene; it stays hidden
				// until OnMouseMove shows it.
				NetDisplayObject displayMouseTile = NWN2NetDisplayManager.Instance.CreateNDOForTile(m_hMouseGhostTile, m_cPanel.NDWindow.Scene, false, false, 0);
				displayMouseTile.Visible = false;
			}
		}

		
		//Show the tiles hidden under the ghost tile again
		private void Show_MouseTilesUnderGhost()
		{
			if(0 !=  m_hReplacedTiles.Count)
			{
				foreach(NWN2GameAreaTileData addedTile in m_hReplacedTiles)
				{
					NetDisplayObject	cTileObject = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(addedTile);
					
					// Tiles with no display object are skipped, but the list is still cleared.
					if(null != cTileObject)
					{
						cTileObject.Visible = true;
					}
				}
				
				// Clearing here keeps the list matched to one footprint, so
				// Hide_MouseTilesUnderGhost can be called next.
				m_hReplacedTiles.Clear();
			}	
		}

		//Hides the tiles beneath a "Ghost Tile"
		private void Hide_MouseTilesUnderGhost()
		{
			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			if(hViewer.Area.HasTerrain)
			{
				return;
			}

			if(m_hMouseGhostTile != null)
			{
				Rectangle rect = m_hMouseGhostTile.GetTileBounds();

				//Start from left side of the tile(inclusive), and end on the right side of the tile (exclusive)
				int StartX = rect.X;
				// Width and Height of the bounds serve as exclusive end cells: bounds (2,3,5,6)
				// cover x 2..4 and y 3..5.
				int EndX = rect.Width;


				//Start from the bottom row of the tile (inclusive), and end on the top row (exclusive)
				int StartY = rect.Y;
				int EndY = rect.Height;

				for( int Y = StartY; Y < EndY; Y++)
				{
					for(int X = StartX; X < EndX; X++)
					{
						if(hViewer.Area.Tiles[X,Y] != null)
						{
							NWN2GameAreaTileData tileToHide = hViewer.Area.Tiles[X, Y];
							NetDisplayObject hProxiedTileObject = NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(tileToHide);
							if(null != hProxiedTileObject)
							{
								hProxiedTileObject.Visible = false;
							}

							// Each tile found is recorded even if it has no display object, so the
							// next Show pass sees it.
							m_hReplacedTiles.Add(tileToHide);
						}
					}
				}
			}





		}

		//Changes the position of the ghost tile so it stays within the area
		private void PositionGhostTile()
		{
			NWN2AreaViewer	hViewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if(hViewer == null)
			{
				return;
			}

			if(hViewer.Area.HasTerrain)
			{
				return;
			}


			//Get bounds of the old tile
			Rectangle rect = m_hMouseGhostTile.GetTileBounds();
			int StartX = rect.X;
			int EndX = rect.Width;
			int StartY = rect.Y;
			int EndY = rect.Height;





			//Keep the tile where it was before we rotated it so tiles do not appear on a different location
			//upon rotation
			int xPos = m_hMouseGhostTile.TileXPosition;
			int yPos = m_hMouseGhostTile.TileYPosition;



			try
			{
				// Example: bounds x -2..2 with anchor 0 shift by 2, giving anchor 2 and bounds
				// 0..4.
				if(StartX < 0)
				{
					xPos = System.Math.Abs(StartX) + xPos;

					EndX = EndX + System.Math.Abs(StartX);
					StartX = 0;
				}

				if(StartY < 0)
				{
					yPos = System.Math.Abs(StartY) + yPos;
					EndY = EndY + System.Math.Abs(StartY);
					StartY = 0;
				}
				// Example: area width 10 and bounds end 12 move the anchor and the start back by
				// 2.
				if(EndX > hViewer.Area.Size.Width)
				{
					xPos = xPos -(EndX-hViewer.Area.Size.Width);

					StartX = StartX -(EndX-hViewer.Area.Size.Width);
					EndX = hViewer.Area.Size.Width;
				}
		
				if(EndY > hViewer.Area.Size.Height)
				{
					yPos = yPos -(EndY-hViewer.Area.Size.Height);

					StartY = StartY -(EndY-hViewer.Area.Size.Height);
					EndY = hViewer.Area.Size.Height;
				}
			}
			catch(System.OverflowException)
			{
			}


			m_hMouseGhostTile.TileXPosition = xPos;
			m_hMouseGhostTile.TileYPosition = yPos;

			// Centres the ghost in its anchor cell; anchor (4,2) gives (40.5, 22.5, 0).
			m_hMouseGhostTile.Position = new Vector3(xPos*WORLD_UNITS_PER_TILE + (WORLD_UNITS_PER_TILE/2), yPos*WORLD_UNITS_PER_TILE + (WORLD_UNITS_PER_TILE/2), 0);

			NWN2GameAreaTileData.AppearanceChanged(m_hMouseGhostTile, false, false);
		}
	}
}

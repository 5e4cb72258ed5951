/*
 * Holds the tiles of one game area in a flat list and treats them as a grid of cells, each 9 units
 * wide, whose centre lies at cell index * 9 + 4.5. FindTile resolves a cell to the tile whose
 * bounds cover it, and the (x, y) indexer and Add both rely on it. Add replaces any tile already
 * covering the target cell. FillWithTile builds a fresh grid, DeleteTile splits one tile back into
 * single-cell tiles, and the two Resize overloads grow or shrink the grid, keeping the Width and
 * Height counters in step with the tiles they add or remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OEIShared.Utils;
using Microsoft.DirectX;
using System.Drawing;
using OEIShared.IO.TwoDA;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset.NWN2.Data.TypedCollections
{
	/// <summary>
	/// Width and Height count cells, not world units; the Size setter changes only these counters
	/// and leaves the tiles untouched.
	/// </summary>
	public class NWN2GameAreaTileDataCollection : OEICollectionWithEvents
	{
		int m_iWidth;
		int m_iHeight;
		NWN2GameArea m_cArea;

		public NWN2GameAreaTileDataCollection(NWN2GameArea cArea)
		{
			Area = cArea;
		}

        public int Add(NWN2GameAreaTileData cTile)
        {
			// Looks up the tile currently covering the new tile's cell. When none is found the
			// lookup yields null, and Remove then does nothing because the list does not contain
			// null.
			NWN2GameAreaTileData cOldTile = this[cTile.TileXPosition, cTile.TileYPosition];
			Remove(cOldTile);			
			return List.Add(cTile);
        }

        /// <summary>
        /// Returns its argument whether or not it was in the list, so the result does not show that
        /// anything was removed.
        /// </summary>
        public NWN2GameAreaTileData Remove(NWN2GameAreaTileData cTile)
        {
            if(List.Contains(cTile))
            {
                List.Remove(cTile);
            }
            return cTile;
        }
        
        public NWN2GameAreaTileData Remove(int iIndex)
        {
            NWN2GameAreaTileData cTile = this[iIndex];
            List.RemoveAt(iIndex);
            return cTile;
        }

        public bool Contains(NWN2GameAreaTileData cTile)
        {
            return List.Contains(cTile);
        }

        public NWN2GameAreaTileData this[int iIndex]
        {
            get
            {
                return List[iIndex] as NWN2GameAreaTileData;
            }
            set
            {
                List[iIndex] = value;
            }
        }

        /// <summary>
        /// Linear scan by object ID; returns null when no tile matches.
        /// </summary>
        public NWN2GameAreaTileData this[Guid cGUID]
        {
            get
            {
                foreach(NWN2GameAreaTileData cTile in this)
                {
                    if (cTile.ObjectID == cGUID)
                    {
                        return cTile;
                    }
                }
                return null;
            }            
        }

        /// <summary>
        /// Returns null for a cell that no tile covers. The setter replaces the covering tile in
        /// place and silently ignores cells with no tile.
        /// </summary>
        public NWN2GameAreaTileData this[int iX, int iY]
        {
            get
            {
                NWN2GameAreaTileData cTile = null;
                if (FindTile(iX, iY, out cTile))
                {
                    return cTile;
                }
                else
                {
                    return cTile;
                }
            }
            set
            {
                NWN2GameAreaTileData cOutTile = null;
                if (FindTile(iX, iY, out cOutTile))
                {
                    List[List.IndexOf(cOutTile)] = value;
                }
            }
        }

		/// <summary>
		/// Returns the first tile in list order whose bounds cover the cell, so with overlapping
		/// tiles the earlier one wins.
		/// </summary>
		public bool FindTile(int iX, int iY, out NWN2GameAreaTileData cOutTile)
		{
			foreach (NWN2GameAreaTileData cTile in List)
			{
				Rectangle cBounds = cTile.GetTileBounds();
				int iLeft = cBounds.X;
				// The bounds' Width and Height are used as exclusive right and bottom edges, not
				// as sizes. For example, X = 2 and Width = 4 match columns 2 and 3 only.
				int iRight = cBounds.Width;
				int iTop = cBounds.Y;
				int iBottom = cBounds.Height;
				if (iX >= iLeft && iX < iRight
					&& iY >= iTop && iY < iBottom)
				{
					cOutTile = cTile;
					return true;
				}
			}
			cOutTile = null;
			return false;
		}

		public int Width
		{
			get
			{
				return m_iWidth;
			}
		}

		public int Height
		{
			get
			{
				return m_iHeight;
			}
		}

		public Size Size
		{
			get
			{
				return new Size(Width, Height);
			}
			set
			{
				m_iWidth = value.Width;
				m_iHeight = value.Height;
			}
		}

		/// <summary>
		/// Replaces every tile with a width-by-height grid of single-cell tiles, all using the row
		/// of cRef. Each tile is added before its appearance is updated, its default hooked items
		/// are created and the display manager is told it was placed.
		/// </summary>
		public void FillWithTile(TwoDAReference cRef, int iWidth, int iHeight)
		{
			m_iWidth = iWidth;
			m_iHeight = iHeight;
			List.Clear();
			for (int y = 0; y < m_iHeight; y++)
			{
				for (int x = 0; x < m_iWidth; x++)
				{
					NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area); 

					cTile.HasWalkmesh = true;
					cTile.HasBeenPlaced = true;
					cTile.MetaTile = false;
					cTile.TileXPosition = x;
					cTile.TileYPosition = y;
					cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
					cTile.Appearance.Row = cRef.Row;
					// Centres the tile in its 9-unit cell; for example, cell (2, 0) sits at (22.5,
					// 4.5).
					cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
					cTile.Variation = 0;
					Add(cTile);
					NWN2GameAreaTileData.AppearanceChanged(cTile, true, true);
					cTile.CreateDefaultHookedItems();

					NWN2NetDisplayManager.Instance.HandleTilePlaced(cTile);
				}
			}
		}

		/// <summary>
		/// Removes a tile and fills every cell its bounds covered with a new single-cell tile of
		/// cRef's row. The bounds are read before removal so a tile spanning several cells is fully
		/// refilled.
		/// </summary>
		public void DeleteTile(NWN2GameAreaTileData cTile, TwoDAReference cRef)
		{
			NWN2GameAreaTileData cRemoteTile = cTile;
			Rectangle cBounds = cRemoteTile.GetTileBounds();
			int iLeft = cBounds.X;
            int iRight = cBounds.Width;
			int iTop = cBounds.Y;
			int iBottom = cBounds.Height;

			// The tile's display object is removed first, looked up by the tile itself.
			NWN2NetDisplayManager.Instance.RemoveObject(NWN2NetDisplayManager.Instance.Objects.GetObjectByTag(cTile));

			Area.Tiles.Remove(cTile);
			for (int y = iTop; y < iBottom; y++)
			{
				for (int x = iLeft; x < iRight; x++)
				{
					NWN2GameAreaTileData cNewTile = new NWN2GameAreaTileData(Area);
					cNewTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
					cNewTile.TileXPosition = x;
					cNewTile.TileYPosition = y;
					cNewTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
					cNewTile.Appearance.Row = cRef.Row;
					Area.Tiles.Add(cNewTile);
					NWN2GameAreaTileData.AppearanceChanged(cNewTile, true, true);
				}
			}
		}

		/// <summary>
		/// Crops or extends the grid at its far edges, leaving the origin corner in place. Tiles
		/// centred at or beyond the new extent are removed, then default tiles fill only the cells
		/// outside the old extent.
		/// </summary>
		public void Resize(int iWidth, int iHeight)
		{
			float fX = iWidth * 9f;
			float fY = iHeight * 9f;
			ArrayList aExcludedTiles = new ArrayList();
			for (int i = 0; i < List.Count; i++)
			{
				NWN2GameAreaTileData cTile = List[i] as NWN2GameAreaTileData;
				// For example, when shrinking to a height of 1, fY is 9, so a row-1 tile centred
				// at 13.5 is excluded.
				if(cTile.Position.X >= fX || cTile.Position.Y >= fY)
				{
					aExcludedTiles.Add(cTile);
				}
			}
			foreach(NWN2GameAreaTileData cTile in aExcludedTiles)
			{
				List.Remove(cTile);
			}
			{
				for (int y = 0; y < iHeight; y++)
				{
					for (int x = 0; x < iWidth; x++)
					{
						// Only cells beyond the old width or height are new; existing cells keep
						// their tiles.
						if(x >= m_iWidth || y >= m_iHeight)
						{
							NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area);
							cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
							cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
							cTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
							Add(cTile);
						}
					}
				}				
				m_iWidth = iWidth;
				m_iHeight = iHeight;				
			}
		}

		/// <summary>
		/// Grows or shrinks each side by a signed cell count, where positive adds and negative
		/// removes. West and south are handled first because they move the origin; existing tiles
		/// are shifted up by any positive west or south counts before adding, and shifted down by
		/// any negative counts after removing. East and north then work from the updated Width and
		/// Height.
		/// </summary>
		public void Resize(int iWidth, int iHeight, int iNorth, int iEast, int iSouth, int iWest)
		{
			float fX = 0;
			float fY = 0;

			if (iWest > 0)
			{
				fX = iWest * 9f;
			}
			if (iSouth > 0)
			{
				fY = iSouth * 9f;
			}

			foreach (NWN2GameAreaTileData cTile in List)
			{
				cTile.Position += new Vector3(fX, fY, 0.0f);
			}

			//west: add or delete
			if (iWest > 0)
			{
				// The west strip spans iHeight rows, the caller's new height, so it already covers
				// any rows that south will add.
				for (int y = 0; y < iHeight; y++)
				{
					for (int x = 0; x < iWest; x++)
					{
						NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area);
						cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
						cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
						cTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
						Add(cTile);
					}
				}				
			}
			else if (iWest < 0)			
			{
				for (int y = 0; y < m_iHeight; y++)
				{
					for (int x = Math.Abs(iWest)-1; x >= 0; x--)
					{
						NWN2GameAreaTileData cTile = null;
						if(FindTile(x, y, out cTile))
						{
							Remove(cTile);
						}
					}
				}
			}
			// Width now includes the west change, so later loops use the widened or narrowed grid.
			m_iWidth += iWest;


			//south: add or delete
			if (iSouth > 0)
			{
				// Starts past the west strip so the cells it already filled are not added twice.
				// For example, growing a 4x4 grid by one west and one south with iHeight 5 adds 5
				// west tiles, then columns 1 to 4 of row 0, for 9 new tiles and a 5x5 grid.
				for (int x = Math.Abs(iWest); x < m_iWidth - Math.Min(iWest, 0); x++)
				{
					for (int y = 0; y < iSouth; y++)
					{

						NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area);
						cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
						cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
						cTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
						Add(cTile);
					}
				}				
			}
			else if (iSouth < 0)
			{
				// Cells being removed are offset by the west change when locating the tiles to
				// drop.
				int xPos = Math.Abs(iWest);
				for (int x = 0; x < m_iWidth; x++)
				{
					for (int y = Math.Abs(iSouth) - 1; y >= 0; y--)
					{
						NWN2GameAreaTileData cTile = null;
						if(FindTile(x + xPos, y, out cTile))
						{
							Remove(cTile);
						}
					}
				}
			}
			m_iHeight += iSouth;

			// The second shift applies only negative west and south counts, moving the remaining
			// tiles back toward the origin after the strips were removed.
			fX = 0;
			fY = 0;
			if (iWest < 0)
			{
				fX = iWest * 9f;
			}
			if (iSouth < 0)
			{
				fY = iSouth * 9f;
			}

			foreach (NWN2GameAreaTileData cTile in List)
			{
				cTile.Position += new Vector3(fX, fY, 0.0f);
			}

			//east:  add or delete
			if(iEast > 0)
			{
				for (int y = 0; y < m_iHeight; y++)
				{
					for (int x = m_iWidth; x < m_iWidth + iEast; x++)
					{
						NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area);
						cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
						cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
						cTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
						Add(cTile);
					}
				}
			}
			else if (iEast < 0)
			{
				for (int y = 0; y < m_iHeight; y++)
				{
					// Removes the top |iEast| columns, scanning from the right edge down.
					for (int x = m_iWidth - 1; x >= m_iWidth + iEast; x--)
					{
						NWN2GameAreaTileData cTile = null;
						FindTile(x, y, out cTile);
						if (cTile != null)
						{
							List.Remove(cTile);
						}
					}
				}
			}
			m_iWidth += iEast;

			//north: add or delete
			if (iNorth > 0)
			{
				for (int x = 0; x < m_iWidth; x++)
				{
					for (int y = m_iHeight; y < m_iHeight + iNorth; y++)
					{
						NWN2GameAreaTileData cTile = new NWN2GameAreaTileData(Area);
						cTile.Position = new Vector3(x * 9f + 4.5f, y * 9f + 4.5f, 0.0f);
						cTile.Appearance = new TwoDAReference("tileset", "Tileset", true);
						cTile.Appearance.Row = NWN2GameAreaTileData.ms_cDefaultAppearance.Row;
						Add(cTile);
					}
				}				
			}
			else if(iNorth < 0)
			{
				// Removes the top |iNorth| rows of every column, scanning from the top row down.
				for (int x = 0; x < m_iWidth; x++)
				{
					for (int y = m_iHeight - 1; y >= m_iHeight + iNorth; y--)
					{
						NWN2GameAreaTileData cTile = null;
						FindTile(x, y, out cTile);
						if (cTile != null)
						{
							Remove(cTile);
						}
					}
				}
			}
			m_iHeight += iNorth;
		}

		public NWN2GameArea Area
		{
			get
			{
				return m_cArea;
			}
			set
			{
				m_cArea = value;
			}
		}
	}
}

/*
 * Finds where an instance being placed can hook on, starting from a click in a render window. The
 * constructor sends a synchronous pick for the click point, and HandlePickMessage walks each hit
 * object, skipping ignored and already-selected instances. For each remaining hit it maps the hit
 * into the object's model space and asks CheckForHookPointContainer for a matching hook point
 * within 5 units. If nothing matches, a synchronous tile-placement request follows, and
 * HandlePlaceTileMessage looks for a tile hook point within 4 units of a selected instance. A tile
 * snap found there takes over, and results land in the public properties; pickLoc and lastPickLoc
 * are static, so each find is measured against the previous find's first hit.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.NetDisplay
{
	public class NDFindHookPointContainerHelper
	{
		OEIHookPoint foundHP;
		OEIHookPoint foundSnapHP;
		INWN2HookPointContainer foundHPC;
		NWN2InstanceCollection ignoreSet;
		NWN2InstanceCollection hookableSet;
		bool boundaryHPFound;
		bool snapHPFound;
		NWN2GameAreaTileData foundTile;
		float tilex;
		float tiley;

		OEIHookPoint snapHotspot;

		bool overrideClick;
		int overrideClickX;
		int overrideClickY;

		OEIShared.NetDisplay.NetDisplayWindow hookableScene;
		/// <summary>
		/// First hit location of the latest pick, with lastPickLoc holding the previous one; the
		/// move between them is the direction used to drop objects and hook points lying behind
		/// lastPickLoc.
		/// </summary>
		static Vector3 pickLoc;
		static Vector3 lastPickLoc;

		public NDFindHookPointContainerHelper(OEIShared.NetDisplay.NetDisplayWindow cWindow, int iX, int iY, NWN2InstanceCollection cIgnore, NWN2InstanceCollection cSelection)
		{
			overrideClickX = iX;
			overrideClickY = iY;
			hookableScene = cWindow;
			ignoreSet = cIgnore;
			hookableSet = cSelection;
		
			NWN2NetDisplayManager mngr = NWN2NetDisplayManager.Instance;

			byte[] lBuf = null;
			bool bFound = false;

			// The pick is sent and its PickResults reply awaited under the returned id, so the
			// constructor returns only after the results have been handled.
			mngr.BeginSynchronizedOperation();
			int id = ((NetDisplayManager)mngr).Pick(cWindow, iX, iY, true);
			mngr.WaitForMessageSynchronous(NetDisplayMessageType.PickResults, out lBuf, id);
			mngr.EndSynchronizedOperation();

			if (lBuf != null)
			{
				HandlePickMessage(lBuf, ref bFound);
			}
		}

		void HandlePickMessage(byte[] args, ref bool found)
		{
			NDPickResultsMessage msg = new NDPickResultsMessage(args);
			if (msg.SceneID != hookableScene.Scene.ID) // this picked scene is obsolete, we'll let it go, the new scene will handle this.
				return;

			// Only the first hit becomes pickLoc; with no hits it keeps the previous value.
			if (msg.Count > 0)
				pickLoc = msg.HitLocations[0];			

			INWN2HookPointContainer p = null;
			OEIHookPoint j = new OEIHookPoint();
			OEIHookPoint snapj = new OEIHookPoint();
			bool bFoundHookPoint = false;

			// For each hit we go and check what object we picked.
			for (int i = 0; i < msg.Count; i++)
			{
				NetDisplayObject obj = hookableScene.Scene.Objects.GetObjectByID(msg.ObjectIDs[i]);
				if (obj == null)
					continue;

				// We are ignoring the instances that are on the ignore list.
				if ( obj.Tag == null || ignoreSet.Contains(obj.Tag as INWN2Instance) || hookableSet.Contains(obj.Tag as INWN2Instance))
					continue;

				// Cast to an INWN2HookPointContainer interface.
				p = obj.Tag as INWN2HookPointContainer;
				if (p == null)
					continue;

				// Consider the depth infomation.
				if (Vector3.Dot(obj.Position - lastPickLoc, pickLoc - lastPickLoc) < 0)
					continue;
				
				// Get the location relative the models origin.
				RHQuaternion q = obj.Orientation;
				// Objects behind lastPickLoc along the move were dropped just above, e.g. last
				// (0,0,0), now (10,0,0), object at (-2,0,0) gives a dot of -20. Inverting the
				// orientation and applying it to the hit offset puts the hit in model space, the
				// same space as the object's hook point positions.
				q.Invert();
				Vector3 relativeLoc = msg.HitLocations[i] - obj.Position;
				relativeLoc = q.TransformCoordinate(relativeLoc);

				// Get our junctions placement.
				foreach (INWN2HookableInstance h in hookableSet)
				{
					// The first selected hookable that matches wins; j and snapj are written only
					// on a match.
					if (CheckForHookPointContainer(p, h, relativeLoc, 5f, ref j, ref snapj))
					{
						// We found what we are looking for...now just break.
						bFoundHookPoint = true;
						break;
					}
				}
	
				// Determine if we have found what we need.
				if (bFoundHookPoint)
					break;
			}

			// If we don't have any hits then we'll check if there is a boundary snap nearby 
			// that can be used for snapping the junction into place.
			boundaryHPFound = false;
			// Reset for each pick; the tile request below uses the original click coordinates, not
			// a hit location.
			snapHPFound = false;

			if (!bFoundHookPoint)
			{
				byte[] tileBuf = null;
				bool bTileFound = false;

				NWN2NetDisplayManager.Instance.BeginSynchronizedOperation();
				int tileId = ((NetDisplayManager)NWN2NetDisplayManager.Instance).PlaceTile(hookableScene, overrideClickX, overrideClickY);
				NWN2NetDisplayManager.Instance.WaitForMessageSynchronous(NetDisplayMessageType.PlaceTileResults, out tileBuf, tileId);
				NWN2NetDisplayManager.Instance.EndSynchronizedOperation();

				if (tileBuf != null)
				{
					HandlePlaceTileMessage(tileBuf, ref bTileFound);
				}
			}

			// A tile boundary snap point takes over.
			if (snapHPFound)
			{
				// Only reachable through the tile search, since snapHPFound was just cleared and
				// only HandlePlaceTileMessage sets it.
				p = foundTile;
				j = snapHotspot;
				bFoundHookPoint = true;
			}

			if (bFoundHookPoint)
			{
				FoundHookPointContainer = p;
				FoundHookPoint = j;
				HookableSnapPoint = snapj;
			}

			// Updated last, so this pick's depth tests compared against the previous pick.
			if (msg.Count > 0)
				lastPickLoc = msg.HitLocations[0];
		}		

		void HandlePlaceTileMessage(byte[] args, ref bool found)
		{
			if (found)
				return;

			// The reply holds a scene id and a count, and when the count is nonzero, tile x and y
			// as ints and then a position as two floats; a stale scene throws here, unlike the
			// pick handler.
			BinaryReader reader = new BinaryReader(new MemoryStream(args));
			if (reader.ReadInt32() != hookableScene.Scene.ID)
				throw new Exception("Tile placement results belong to a different scene.");

			int count = reader.ReadInt32();
			if (count == 0)
				return;

			// Set even when no viewer or tile is available below.
			boundaryHPFound = true;
			int tileX = reader.ReadInt32();
			int tileY = reader.ReadInt32();
			float posX = reader.ReadSingle();
			float posY = reader.ReadSingle();

			NWN2AreaViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;
			if (viewer == null)
				return;

			foundTile = viewer.Area.Tiles[tileX, tileY];
			tilex = posX;
			tiley = posY;
			if (foundTile == null)
				return;

			snapHPFound = false;
			// Snap radius of 4 units; the nearest hook point wins, and on ties the first one is
			// kept.
			float closest = 4f;

			foreach (OEIHookPoint hp in foundTile.HookPoints)
			{
				// Find a hookable instance of the matching type.
				bool bMatch = false;
				INWN2SituatedInstance situated = null;
				// The first selected situated instance whose hookable type equals the hook point's
				// type is the reference for distance.
				foreach (INWN2HookableInstance h in hookableSet)
				{
					if (hp.HookType == h.HookableInstanceType && h is INWN2SituatedInstance)
					{
						bMatch = true;
						situated = h as INWN2SituatedInstance;
						break;
					}
				}

				if (!bMatch)
					continue;

				// Rotate the hook point with the tile.
				Vector3 hpPos = hp.Position;
				// Rotates the hook point in the XY plane to match the tile, Z unchanged; e.g.
				// (1,2) becomes (2,-1) at 90, (-2,1) at 270 and (-1,-2) at 180.
				switch (foundTile.Orientation)
				{
					case TileOrientation.Rotated90:
						hpPos.X = hp.Position.Y;
						hpPos.Y = -hp.Position.X;
						break;
					case TileOrientation.Rotated270:
						hpPos.X = -hp.Position.Y;
						hpPos.Y = hp.Position.X;
						break;
					case TileOrientation.Rotated180:
						hpPos.X = -hp.Position.X;
						hpPos.Y = -hp.Position.Y;
						break;
				}

				// Consider the depth infomation.
				if (Vector3.Dot((hpPos + foundTile.Position) - lastPickLoc, pickLoc - lastPickLoc) < 0)
					continue;

				// Compares world positions, since the rotated hook point is shifted by the tile's
				// position.
				Vector3 offset = situated.Position - (hpPos + foundTile.Position);
				float dist = offset.Length();
				if (dist < closest)
				{
					snapHPFound = true;
					closest = dist;
					snapHotspot = hp;
				}
			}
		}

		/// <summary>
		/// Scans the container's hook points whose type and size match the hookable, keeping the
		/// one nearest relativeLoc within maxDistance. For each such candidate it also picks the
		/// hookable's own matching hook point that is nearest in world space, which becomes
		/// snapPoint. When the hookable is not a container, snapPoint is a default OEIHookPoint.
		/// The refs are written only when a candidate is found.
		/// </summary>
		static bool CheckForHookPointContainer(INWN2HookPointContainer container, INWN2HookableInstance hookable, Vector3 relativeLoc, float maxDistance, ref OEIHookPoint hookPoint, ref OEIHookPoint snapPoint)
		{
			float closest = maxDistance;
			bool bFound = false;

			foreach (OEIHookPoint hp in container.HookPoints)
			{
				OEIHookPoint snap = new OEIHookPoint();
				if (hp.HookType != hookable.HookableInstanceType || hp.HookSize != hookable.HookableInstanceSize)
					continue;

				// Find the hookable's own hook point that lies closest to this one.
				if (hookable is INWN2HookPointContainer)
				{
					float closestSnap = float.MaxValue;
					foreach (OEIHookPoint hookableHP in (hookable as INWN2HookPointContainer).HookPoints)
					{
						if (hookableHP.HookType == hookable.HookableInstanceType && hookableHP.HookSize == hookable.HookableInstanceSize)
						{
							INWN2SituatedInstance situatedHookable = hookable as INWN2SituatedInstance;
							INWN2SituatedInstance situatedContainer = container as INWN2SituatedInstance;
							RHQuaternion containerOrientation = situatedContainer.Orientation;
							// World position is the orientation applied to the local hook point,
							// then offset by the instance position.
							Vector3 containerPos = containerOrientation.TransformCoordinate(hp.Position) + situatedContainer.Position;
							Vector3 hookablePos = situatedHookable.Orientation.TransformCoordinate(hookableHP.Position) + situatedHookable.Position;
							Vector3 delta = containerPos - hookablePos;
							float snapDist = delta.Length();
							if (snapDist < closestSnap)
							{
								closestSnap = snapDist;
								snap = hookableHP;
							}
						}
					}
				}

				float dist = (relativeLoc - hp.Position).Length();
				if (dist < closest)
				{
					closest = dist;
					bFound = true;
					hookPoint = hp;
					snapPoint = snap;
				}
			}

			return bFound;
		}
	
		/// <summary>
		/// Was the find successful?
		/// </summary>
		public bool Success
		{
			// The container is assigned only when a hook point was found, so this reports that.
			get { return (FoundHookPointContainer != null); }
		}

		/// <summary>
		/// The HookPoint being placed upon.
		/// </summary>
		public OEIHookPoint FoundHookPoint
		{
			get { return foundHP; }
			set { foundHP = value; }
		}

		/// <summary>
		/// The hookable's own hook point chosen to meet FoundHookPoint; after a tile snap it is the
		/// default-constructed one.
		/// </summary>
		public OEIHookPoint HookableSnapPoint
		{
			get { return foundSnapHP; }
			set { foundSnapHP = value; }
		}

		/// <summary>
		/// The HookPointContainer being placed upon.
		/// </summary>
		public INWN2HookPointContainer FoundHookPointContainer
		{
			get{ return foundHPC; }
			set{ foundHPC = value; }
		}
	}
}

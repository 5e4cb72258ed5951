/*
 * Builds and refreshes the display models for placeables, doors, environment objects, encounters
 * and placed effects. InternalUpdateObject reads the instance's row in an appearance 2DA table and
 * uses the MODELTYPE cell to choose a builder. It then applies tint, UV scroll, scale and
 * animation, and for placeables it attaches hook-point ring models. The simple, skin and composite
 * builders each open the row's MDB resource and keep only level-0, non-collision packets of one
 * type. They fill model slots in order from 0 and fill skeleton slot 0, then send everything with
 * model.Update. Encounter spawn-point markers are kept in m_InstancesMap and hook-point rings in
 * m_Areas, both keyed by the owning object's ID.
 */
using System; 
using System.Collections.Generic; 
using System.Collections.Specialized;
using System.Drawing; 
using System.IO;
using ManagedElectron; 
using ManagedNWScript; 
using Microsoft.DirectX; 
using NWN2Toolset.NWN2.IO; 
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances; 
using NWN2Toolset.NWN2.Data.Templates; 
using OEIShared.IO.TwoDA; 
using OEIShared.IO.MDB; 
using OEIShared.IO; 
using OEIShared.NetDisplay;
using OEIShared.OEIMath; 
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.NetDisplay
{
    public partial class NWN2NetDisplayManager : SynchronousNetDisplayManager, IDisposable
    {
        /// <summary>
        /// Shared update for the three situated kinds; appearance is the 2DA table indexed by the
        /// instance's Appearance.Row. Doors, placeables and environment objects each take their own
        /// branch, and any other type throws before the model is changed. The model-slot builders
        /// repeat this same row lookup themselves.
        /// </summary>
        private void InternalUpdateObject( INWN2Instance instance, NetDisplayModel model, TwoDAFile appearance )
        {
            TwoDAColumn ModelTypeCol = appearance.Columns["MODELTYPE"];

            int row;
            // Unit scale on each axis, kept unless the instance implements INWN2ScalableObject.
            Vector3 overridescale = new Vector3( 1.0f, 1.0f, 1.0f );
            if( instance is NWN2PlaceableInstance )
            {
                row = ( instance as NWN2PlaceableInstance ).Appearance.Row;
                // Each branch passes its own value to UpdateObjectProperties: 1 here, 0 for doors,
                // 2 for environment objects.
                UpdateObjectProperties( model, 1 );
            }
            else if( instance is NWN2DoorInstance )
            {
                row = ( instance as NWN2DoorInstance ).Appearance.Row;
                UpdateObjectProperties( model, 0 );
            }
            else if( instance is NWN2EnvironmentInstance )
            {
                row = ( instance as NWN2EnvironmentInstance ).Appearance.Row;
                UpdateObjectProperties( model, 2 );
            }
            else
            {
                throw new Exception("Unknown NWN2 object type in NWN2NetDisplayManager.UpdateObject!");
            }

            if( instance is INWN2ScalableObject )
            {
                overridescale = ( instance as INWN2ScalableObject ).Scale; 
            }
            
            NWN2_GameModelEnums.NWN2_PlaceableModelType ModelType = 0;
            try
            {
                // The invariant culture makes a cell such as "2" parse the same under any regional
                // setting. Any parse exception, for example from an empty or non-numeric cell,
                // leaves ModelType at its zero value.
                ModelType = ( NWN2_GameModelEnums.NWN2_PlaceableModelType )int.Parse( ModelTypeCol[ row ], System.Globalization.NumberFormatInfo.InvariantInfo );
            }
            catch( Exception )
            {
                // default to a simple placeable
            }
            
            // Only Simple, Composite and Skin are handled. A number outside these throws, and by
            // then UpdateObjectProperties has already run.
            switch( ModelType )
            {
                case NWN2_GameModelEnums.NWN2_PlaceableModelType.Simple:
                    UpdateObjectGeneric( instance, model, appearance );
                    break;
                case NWN2_GameModelEnums.NWN2_PlaceableModelType.Composite:
                    UpdateObjectComposite( instance, model, appearance );
                    break;
                case NWN2_GameModelEnums.NWN2_PlaceableModelType.Skin:
                    UpdateObjectSkin( instance, model, appearance );
                    break;
                default:
                    throw new Exception("Invalid ModelType in NWN2NetDisplayManager with no default case!");
            }

            INWN2Tintable tintableInstance = instance as INWN2Tintable;
            if( tintableInstance != null )
            {
                // The instance's single tint is applied to each slot index 0 through 38. This
                // matches the 39-entry model-slot arrays that the builders fill.
                for( int iSlot = 0; iSlot < 39; ++iSlot )
                {
                    AppearanceTint( model, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)iSlot, tintableInstance.Tint );
                }
            }
            
            INWN2UVScrollable scrollableInstance = instance as INWN2UVScrollable;
            if( scrollableInstance != null )
            {
                // The same one UV-scroll setting is applied to every slot from 0 to 38.
                for( int iSlot = 0; iSlot < 39; ++iSlot )
                {
                    AppearanceUV( model, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)iSlot, scrollableInstance.UVScroll );
                }
            }

            // The scale is set after the builders have sent new slots. For non-scalable instances
            // it is reset to 1,1,1.
            model.Scale = overridescale;

            // The cast throws InvalidCastException if the instance does not implement
            // INWN2Template.
            AutoAnimateTemplateLastKey( (INWN2Template)instance, model );

            // add any hookpoints this instance has
            if( instance is NWN2PlaceableInstance )
            {
                NWN2PlaceableInstance pi = instance as NWN2PlaceableInstance;

                // A new collection on every call gathers only the rings created in this pass.
                NetDisplayObjectCollection objectcollection = new NetDisplayObjectCollection();

                for( int hook = 0; hook < pi.HookPoints.Count; ++hook )
                {
                    // Each ring has empty skeleton slots and a single model slot, slot 0, with the
                    // "ring" resource attached to the skeleton.
                    NetDisplaySkeletonSlot[] skeletonslots = new NetDisplaySkeletonSlot[4];
                    NetDisplayModelSlot[]
                        modelslots = new NetDisplayModelSlot[39];
                    modelslots[0] = new NetDisplayModelSlot("ring", "ring", NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                                                            NWN2_GameModelEnums.ModelPacketType.Composite, NWN2_Attach.Skeleton);

                    NetDisplayModel hookpoint = new NetDisplayModel();

                    // The start position is the placeable's position plus the hook offset. The
                    // attachment below then places the ring relative to the placeable.
                    Vector3 ringPosition = pi.Position + pi.HookPoints[hook].Position;

                    hookpoint.Position = ringPosition;
                    // The ID comes from the shared manager counter, and the display name is built
                    // from it, so ID 57 gives "Ring_57".
                    hookpoint.ID = NetDisplayManager.Instance.NextObjectID;
                    hookpoint.DisplayName = "Ring_" + hookpoint.ID;
                    hookpoint.Scene = model.Scene;
                    hookpoint.AffectsWalkmesh = false;
                    hookpoint.Selectable = false;

                    objectcollection.Add(hookpoint);

                    // The ring is registered in the scene's object list, in this manager's
                    // Objects, and through AddObject, all before Update sends its slots.
                    hookpoint.Scene.Objects.Add(hookpoint);
                    Objects.Add(hookpoint);

                    AddObject(model.Scene, hookpoint);
                    hookpoint.Update(modelslots, skeletonslots);

                    // The local attachment transform starts from identity matrices. It is the
                    // hook's orientation as a rotation, concatenated with a translation by the
                    // hook's offset.
                    RHMatrix m = new RHMatrix();
                    RHMatrix trans = new RHMatrix();

                    m = RHMatrix.Identity;
                    trans = RHMatrix.Identity;

                    m.RotateQuaternion(pi.HookPoints[hook].Orientation);
                    trans.Translate(pi.HookPoints[hook].Position);

                    m.Concatenate(trans);

                    AttachObject(hookpoint, model, NWN2_Attach.Skeleton, m);
                    // Ring visibility follows the ShowHookPoints graphics preference at the time
                    // of the update.
                    hookpoint.Visible = NWN2ToolsetPreferences.Instance.Graphics.ShowHookPoints;
                }

                // Rings are recorded only when the model has no m_Areas entry yet and at least one
                // hook point exists. When the entry already exists, the rings from this call are
                // attached but not added to it.
                if (!m_Areas.ContainsKey(model.ID) && objectcollection.Count > 0)
                    m_Areas.Add(model.ID, objectcollection);
            }
        }

        /// <summary>
        /// Draws an encounter as its polygon plus one yellow marker for each visible spawn point.
        /// The markers are stored in m_InstancesMap under the polygon's ID.
        /// </summary>
        private void InternalUpdateObject(NWN2EncounterInstance encounterInstance, NetDisplayObject netDisplayObject)
        {
            if (netDisplayObject == null)
                return; // if no netdisplay representation somehow, then just return

            // Update the encounter which is just the poly
            PolygonUpdate((NetDisplayPolygon)netDisplayObject, encounterInstance.Geometry);
            
            NetDisplayObjectCollection netDisplayObjectCollection;
            // An empty collection is created the first time a polygon is seen, so the lookup on
            // the next line always finds an entry.
            if (!m_InstancesMap.ContainsKey(netDisplayObject.ID))
            {
                netDisplayObjectCollection = new NetDisplayObjectCollection();
                m_InstancesMap.Add(netDisplayObject.ID, netDisplayObjectCollection);
            }

            netDisplayObjectCollection = m_InstancesMap[netDisplayObject.ID];

            // Only the counts are compared. With an equal count the existing markers are kept
            // exactly as they are.
            if (netDisplayObjectCollection.Count == encounterInstance.SpawnPointsVisible.Count)
                return; // we're just done, we can re-use the existing spawnpoints

            // remove the old rep if count didn't match
            ((NetDisplayManager)this).RemoveObjects(netDisplayObjectCollection);
            netDisplayObjectCollection.Clear();
            
            // add the new spawnpoints
            foreach( NWN2EncounterSpawnPoint spawnPoint in encounterInstance.SpawnPointsVisible )
            {
                // Each marker is created in the encounter's area in yellow. HookedToID ties it
                // back to the encounter polygon.
                NetDisplayObject spawnpointND = CreateNDOForEncounterSpawnPoint(spawnPoint,
                    encounterInstance.Area, 0, Color.Yellow);
                spawnpointND.HookedToID = netDisplayObject.ID;
                // The tag joins the encounter tag and the marker ID, so tag "enc" with ID 12 gives
                // "enc12".
                spawnpointND.Tag = encounterInstance.Tag + spawnpointND.ID;
                spawnpointND.Selectable = false;
                
                netDisplayObjectCollection.Add(spawnpointND);
            }
        }


        /// <summary>
        /// Shows or hides every encounter spawn-point marker stored in m_InstancesMap. Hook-point rings are
        /// kept in m_Areas and are not affected.
        /// </summary>
        public void SetSpawnPointVisibility(bool bVisible)
        {
            // Walks every marker list in m_InstancesMap and changes nothing else.
            foreach( NetDisplayObjectCollection objectCollection in m_InstancesMap.Values )
            {
                foreach( NetDisplayObject netDisplayObject in objectCollection )
                {
                    netDisplayObject.Visible = bVisible;
                }
            }
        }


        /// <summary>
        /// Builds a Simple model. RESREF names the MDB, SKELETONROOT fills skeleton slot 0, and
        /// each usable rigid packet is attached by skeleton name.
        /// </summary>
        private void UpdateObjectGeneric( INWN2Instance instance, NetDisplayModel model, TwoDAFile appearance )
        {
            NetDisplaySkeletonSlot[] skeletonslots = new NetDisplaySkeletonSlot[ 4 ];
            NetDisplayModelSlot[] modelslots = new NetDisplayModelSlot[ 39 ];

            TwoDAColumn ResRefCol = appearance.Columns[ "RESREF" ];
            TwoDAColumn ModelTypeCol = appearance.Columns[ "MODELTYPE" ];
            TwoDAColumn SkeletonResRefCol = appearance.Columns[ "SKELETONROOT" ];

            int row;
            if( instance is NWN2PlaceableInstance )
            {
                row = ( instance as NWN2PlaceableInstance ).Appearance.Row;
            }
            else if( instance is NWN2DoorInstance )
            {
                row = ( instance as NWN2DoorInstance ).Appearance.Row;
            }
            else if( instance is NWN2EnvironmentInstance )
            {
                row = ( instance as NWN2EnvironmentInstance ).Appearance.Row;
            }
            else
            {
                throw new Exception("Unknown NWN2 object type in NWN2NetDisplayManager.UpdateObject!");
            }

            // Only skeleton slot 0 is filled; slots 1 to 3 stay null.
            skeletonslots[ 0 ] = new NetDisplaySkeletonSlot(
                SkeletonResRefCol[row],
                false,
                string.Empty,
                1,
                string.Empty,
                string.Empty
                );
            string skeleton = skeletonslots[ 0 ].SkeletonName;
            // The check ignores case and removes the four characters of ".bsk". For example
            // "plc_bx.bsk" becomes "plc_bx".
            if( skeleton.ToLower().EndsWith(".bsk" ) )
            {
                skeleton = skeleton.Remove( skeleton.Length - 4, 4 );
            }

            // The MDB is loaded without animations and restricted to rigid packets.
            using( MDBFile file = new MDBFile( new OEIResRef( ResRefCol[ row ] ), MDBFileLoadFlags.NoAnimations, FourCC.RigidType ))
            {
                int outseg = 0;
                foreach( MDBPacket packet in file.Packets )
                {
                    // Four filters run in turn: the packet type, then whether the packet is named,
                    // then LOD 0 only, then a non-collision mesh. Packets that pass fill slots in
                    // file order from 0.
                    if( packet.PacketType != FourCC.RigidType )
                    {
                        continue;
                    }
                    MDBNamedPacket namedpacket = packet as MDBNamedPacket;
                    if( namedpacket == null )
                    {
                        continue;
                    }
                    if( MDBUtils.GetLODForPacketName(namedpacket.Name) > 0 )
                    {
                        continue;
                    }
                    if( IsCollisionMesh( namedpacket.Name ) )
                    {
                        continue;
                    }

                    string name = namedpacket.Name;
                    string resref = ResRefCol[ row ];
                    // A RESREF cell of "TEXTURE_OVERRIDE" becomes "TILE001" for both the resource
                    // and the packet name. The MDB itself was still opened from the original cell
                    // value.
                    if (resref == "TEXTURE_OVERRIDE")
                    {
                        resref = "TILE001";
                        name = "TILE001";
                    }

                    // Slots after the last qualifying packet stay null and are passed that way to
                    // model.Update.
                    modelslots[ outseg ] = new NetDisplayModelSlot(
                        resref, name,
                        NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                        NWN2_GameModelEnums.ModelPacketType.Composite,
                        skeleton
                        );
                    outseg++;
                }
            }

            model.Update(
                modelslots,
                skeletonslots
                );
        }

        /// <summary>
        /// Builds a Skin model. It uses the same packet filters but takes skin packets, attaches
        /// them with NWN2_Attach.Skeleton, and fills skeleton slot 0 after the loop.
        /// </summary>
        private void UpdateObjectSkin( INWN2Instance instance, NetDisplayModel model, TwoDAFile appearance )
        {
            NetDisplaySkeletonSlot[] skeletonslots = new NetDisplaySkeletonSlot[ 4 ];
            NetDisplayModelSlot[] modelslots = new NetDisplayModelSlot[ 39 ];

            TwoDAColumn ResRefCol = appearance.Columns[ "RESREF" ];
            TwoDAColumn SkeletonResRefCol = appearance.Columns[ "SKELETONROOT" ];
            TwoDAColumn ModelTypeCol = appearance.Columns[ "MODELTYPE" ];

            int row;
            if( instance is NWN2PlaceableInstance )
            {
                row = ( instance as NWN2PlaceableInstance ).Appearance.Row;
            }
            else if( instance is NWN2DoorInstance )
            {
                row = ( instance as NWN2DoorInstance ).Appearance.Row;
            }
            else if( instance is NWN2EnvironmentInstance )
            {
                row = ( instance as NWN2EnvironmentInstance ).Appearance.Row;
            }
            else
            {
                throw new Exception("Unknown NWN2 object type in NWN2NetDisplayManager.UpdateObject!");
            }

            // The load is limited to skin packets, and the loop below checks the type again per
            // packet.
            using( MDBFile file = new MDBFile( new OEIResRef( ResRefCol[ row ] ), MDBFileLoadFlags.NoAnimations, FourCC.SkinType ))
            {
                int outseg = 0;
                foreach( MDBPacket packet in file.Packets )
                {
                    if( packet.PacketType != FourCC.SkinType )
                    {
                        continue;
                    }
                    MDBNamedPacket namedpacket = packet as MDBNamedPacket;
                    if( namedpacket == null )
                    {
                        continue;
                    }
                    if( MDBUtils.GetLODForPacketName(namedpacket.Name) > 0 )
                    {
                        continue;
                    }
                    if( IsCollisionMesh( namedpacket.Name ) )
                    {
                        continue;
                    }
                    modelslots[ outseg ] = new NetDisplayModelSlot(
                        ResRefCol[ row ], namedpacket.Name,
                        NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                        NWN2_GameModelEnums.ModelPacketType.Skin,
                        NWN2_Attach.Skeleton
                        );
                    outseg++;
                }
            }
            skeletonslots[ 0 ] = new NetDisplaySkeletonSlot(
                SkeletonResRefCol[row],
                false,
                string.Empty,
                1,
                string.Empty,
                string.Empty
                );
            model.Update(
                modelslots,
                skeletonslots
                );
        }

        /// <summary>
        /// Expands the first run of '?' in a name into numbered state names that exist as gr2
        /// resources. For example, "plc_door??" has its run at index 8 with length 2 and tries
        /// "plc_door01", "plc_door02" and so on until one is missing. A name without '?' comes back
        /// as its only entry. If state 1 is missing, the result is empty.
        /// </summary>
        StringCollection GenerateStateResRefs( string gr2filename )
        {
            StringCollection ret = new StringCollection();

            int i = gr2filename.IndexOf( '?' );
            if( i >= 0 )
            {
                int numquestions = 0;
                // Counts the consecutive '?' characters from the first one, stopping at the end of
                // the string.
                for( ; i + numquestions < gr2filename.Length && gr2filename[i + numquestions] == '?'; ++numquestions )
                {
                    //Empty
                }

                int iState = 1;
                bool bStateExists = true;
                while( bStateExists )
                {
                    // A custom format made of zeros pads the number to the run length, so 3 with
                    // "00" gives "03". A number wider than the run, such as 100, is written in
                    // full.
                    string stateNumber = iState.ToString( new string( '0', numquestions ) );

                    string stateFileName = gr2filename.Remove( i, numquestions );
                    stateFileName = stateFileName.Insert( i, stateNumber );

                    IResourceEntry entry = ResourceManager.Instance.GetEntry( new OEIResRef( stateFileName ), BWResourceTypes.GetResourceType( "gr2" ) );

                    // A state exists only when the lookup returns an entry that is not a
                    // MissingResourceEntry. The first missing state ends the loop.
                    bStateExists = entry != null && !( entry is MissingResourceEntry );

                    if( bStateExists )
                    {
                        ret.Add( stateFileName );
                        ++iState;
                    }
                }

                return ret;
            }

            ret.Add( gr2filename );

            return ret;
        }

        /// <summary>
        /// Asks the display side a yes/no question about a texture and waits for the reply. For
        /// tile "plc_x" the request carries "plc_x.dds", the tile name and the mesh name. The
        /// sequence number from that send is used to match the IsDefaultTexture reply.
        /// </summary>
        bool IsDefaultTexture(string tilename, string meshname)
        {
            string ddsname = tilename + ".dds";
            try
            {
                BeginSynchronizedOperation();
                int msgseqno = IsValidBoneNameForSkeleton(ddsname, tilename, meshname);
                byte[] returnBytes;
                WaitForMessageSynchronous(NetDisplayMessageType.IsDefaultTexture, out returnBytes, msgseqno);
                bool exists = false;
                using (MemoryStream stream = new MemoryStream(returnBytes))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        int iExists = reader.ReadInt32();
                        // The reply's first Int32 is the answer, and any non-zero value counts as
                        // true.
                        exists = iExists != 0;

                    }
                }
                return exists;
            }
            finally
            {
                // The finally block ends the synchronized operation even if waiting for the reply
                // or reading it throws.
                EndSynchronizedOperation();
            }
        }


        /// <summary>
        /// Builds a Composite model in two passes into the same slot array. First come the row's
        /// own rigid packets, then the packets of each numbered state resource from
        /// GenerateStateResRefs. The second pass appends after the first and stops once 39 slots
        /// are filled.
        /// </summary>
        private void UpdateObjectComposite( INWN2Instance instance, NetDisplayModel model, TwoDAFile appearance )
        {
            NetDisplaySkeletonSlot[] skeletonslots = new NetDisplaySkeletonSlot[ 4 ];
            NetDisplayModelSlot[] modelslots = new NetDisplayModelSlot[ 39 ];

            TwoDAColumn RawResRefCol = appearance.Columns[ "RESREF" ];
            TwoDAColumn ResRefCol = appearance.Columns[ "RESREF" ];
            TwoDAColumn SkeletonResRefCol = appearance.Columns[ "SKELETONROOT" ];
            TwoDAColumn ModelTypeCol = appearance.Columns[ "MODELTYPE" ];

            int row;
            if( instance is NWN2PlaceableInstance )
            {
                row = ( instance as NWN2PlaceableInstance ).Appearance.Row;
            }
            else if( instance is NWN2DoorInstance )
            {
                row = ( instance as NWN2DoorInstance ).Appearance.Row;
            }
            else if( instance is NWN2EnvironmentInstance )
            {
                row = ( instance as NWN2EnvironmentInstance ).Appearance.Row;
            }
            else
            {
                throw new Exception("Unknown NWN2 object type in NWN2NetDisplayManager.UpdateObject!");
            }

            int outseg = 0;
            using( MDBFile file = new MDBFile( new OEIResRef( RawResRefCol[row] ), MDBFileLoadFlags.NoAnimations, FourCC.RigidType ))
            {

                foreach( MDBPacket packet in file.Packets )
                {
                    if( packet.PacketType != FourCC.RigidType )
                    {
                        continue;
                    }
                    MDBNamedPacket namedpacket = packet as MDBNamedPacket;
                    if( namedpacket == null )
                    {
                        continue;
                    }
                    if( MDBUtils.GetLODForPacketName(namedpacket.Name) > 0 )
                    {
                        continue;
                    }
                    if( IsCollisionMesh( namedpacket.Name ) )
                    {
                        continue;
                    }
                    string textname = namedpacket.Name;
                    // Calls IsDefaultTexture once per packet that passes the filters, with the
                    // SKELETONROOT value and the packet name. The answer only decides the slot's
                    // last argument.
                    if( !IsDefaultTexture( SkeletonResRefCol[row], namedpacket.Name ))
                    {
                        textname = string.Empty;
                    }
                    // When true, the slot's last argument is the packet name; otherwise it is the
                    // SKELETONROOT value.
                    if( textname != string.Empty )
                    {
                        modelslots[ outseg ] = new NetDisplayModelSlot(
                            RawResRefCol[ row ], namedpacket.Name,
                            NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                            NWN2_GameModelEnums.ModelPacketType.Composite,
                            textname
                            );
                    }
                    else
                    {
                        modelslots[ outseg ] = new NetDisplayModelSlot(
                            RawResRefCol[ row ], namedpacket.Name,
                            NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                            NWN2_GameModelEnums.ModelPacketType.Composite,
                            SkeletonResRefCol[ row ]
                            );
                    }
                    outseg++;
                }
            }
            skeletonslots[ 0 ] = new NetDisplaySkeletonSlot(
                SkeletonResRefCol[ row ],
                false,
                string.Empty,
                1,
                string.Empty,
                string.Empty
                );
            {
                // The state names are expanded from RESREF. Their slots continue from outseg,
                // after the base packets.
                StringCollection textures = GenerateStateResRefs(ResRefCol[row]);
                int iState = 0;
                Object test = Objects.GetObjectByTag(instance, 0);
              
                foreach (string gr2 in textures)
                {
                    // No state file is opened when the base pass has already used all 39 slots.
                    if (outseg >= 39)
                    {
                        break;
                    }
                    // Each state MDB is loaded rigid-only without animations and disposed by the
                    // using block below.
                    MDBFile package = new MDBFile(new OEIResRef(gr2), MDBFileLoadFlags.NoAnimations, FourCC.RigidType);
                    using (package)
                    {
                        bool Broke = false;
                        foreach (MDBPacket packet in package.Packets)
                        {
                            if (packet.PacketType != FourCC.RigidType)
                            {
                                continue;
                            }
                            MDBNamedPacket namedpacket = packet as MDBNamedPacket;
                            if (namedpacket == null)
                            {
                                continue;
                            }
                            if (MDBUtils.GetLODForPacketName(namedpacket.Name) > 0)
                            {
                                continue;
                            }
                            if (IsCollisionMesh(namedpacket.Name))
                            {
                                continue;
                            }
                            // State packets use the state resource name and their own packet name
                            // as the last argument.
                            modelslots[outseg] = new NetDisplayModelSlot(
                                gr2, namedpacket.Name,
                                NWN2_GameModelEnums.NWN2_AnimatableSlot.Base,
                                NWN2_GameModelEnums.ModelPacketType.Composite,
                                namedpacket.Name
                                );
                            outseg++;
                            if (outseg >= 39)
                            {
                                // Broke carries the inner break out to the outer loop, so no later
                                // state file is opened once the slots are full.
                                Broke = true;
                                break;
                            }
                        }

                        iState++;
                        if (Broke)
                        {
                            break;
                        }
                    }

                }
            }
            model.Update(
                modelslots,
                skeletonslots
                );

        }


        /// <summary>
        /// Doors take their rows from the genericdoors table. Shadow flags are sent after the model
        /// has been rebuilt.
        /// </summary>
        private void UpdateObject( NWN2DoorInstance instance, NetDisplayModel model )
        {
            TwoDAFile em_doortable = TwoDAManager.Instance.Get( "genericdoors" );

            InternalUpdateObject( instance, model, em_doortable );

            UpdateShadows( model, (int)instance.CastsShadow, (int)instance.ReceivesShadows );
        }

        /// <summary>
        /// Environment objects read their rows from the placeables table, then get shadow settings
        /// the same way as doors.
        /// </summary>
        private void UpdateObject( NWN2EnvironmentInstance instance, NetDisplayModel model )
        {
            TwoDAFile em_doortable = TwoDAManager.Instance.Get( "placeables" );

            InternalUpdateObject(instance, model, em_doortable);

            UpdateShadows( model, (int)instance.CastsShadow, (int)instance.ReceivesShadows );
        }


        private void UpdateEffects(NWN2PlacedEffectInstance base_inst, NetDisplaySEF ndObj)
        {
            if( base_inst != null && ndObj != null )
            {
                // An inactive instance passes a null effect, so the display shows no effect for
                // it.
                Update(base_inst.Active ? base_inst.Effect : null, ndObj, (NetDisplayObject)null );
            }
            // The SEF is tagged with the instance whenever one exists, even when base_inst is
            // null, in which case the tag becomes null.
            if( ndObj != null && ndObj.SEF != null )
            {
                ndObj.SEF.Tag = base_inst;

            }
        }


    }
}

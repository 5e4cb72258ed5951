/*
 * Builds or refreshes the render objects that stand for placed instances: waypoints, lights,
 * static cameras, stores, the start location, the north marker, sounds, trees, items and
 * creatures. Most model-based updates fill a fresh array of 4 skeleton slots and 39 model slots,
 * put one or a few model resource names into the first slots, and pass both arrays to
 * NetDisplayModel.Update before tint, UV scroll or shadow settings are applied. Instances shown by
 * several display objects are told apart by UserIndex, where 0 is the main model or light and 1 a
 * range sphere. Lights, connectors and sounds get their properties copied over and are then pushed
 * through the matching NetDisplayManager.Instance parameter call. Lookups go through
 * TwoDAManager.Instance, with rows taken from the instance's appearance or base item row.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using Microsoft.DirectX;
using OEIShared.Utils;
using OEIShared.IO.TwoDA;
using OEIShared.IO.MDB;
using OEIShared.NetDisplay;
using OEIShared.IO;
using OEIShared.Effects;
using Demeanor;
using NWN2Toolset.NWN2.Data.Instances;

namespace NWN2Toolset.NWN2.NetDisplay
{
	public partial class NWN2NetDisplayManager
		: SynchronousNetDisplayManager, IDisposable
	{
		/// <summary>
		/// Swaps the effect group held by dNDSEF: any current group is reset and taken out of the
		/// scene's effect list, and only a present, non-missing resource loads a new group and adds
		/// it, so a null resource just removes the effect.
		/// </summary>
		private void Update( IResourceEntry sefResRef, NetDisplaySEF dNDSEF, NetDisplayObject attachTarget )
		{
			// supports null res refs, so that we can remove SefEffects if needed!!
			if ( dNDSEF.SEF != null )
			{
				dNDSEF.SEF.Reset();
				// Removal and the later addition both lock the Groups SyncRoot, so they are
				// serialized with any other code that locks the same root.
				lock ( dNDSEF.Scene.SpecialEffectsManager.Groups.SyncRoot )
				{
					dNDSEF.Scene.SpecialEffectsManager.Groups.Remove( dNDSEF.SEF );
				}
			}
			if ( ( sefResRef != null ) && !( sefResRef is MissingResourceEntry ) )
			{
				// The group is read from the resource's XML by XmlUnserialize before the stream is
				// closed and the entry released.
				Stream sefFileStream = sefResRef.GetStream( false );
				dNDSEF.SEF = new SEFGroup();
				dNDSEF.SEF.XmlUnserialize( sefFileStream );
				sefFileStream.Close();
				sefResRef.Release();
				// With no attach target the effect anchors to the effect display object itself;
				// both ends get the same object, and the group takes dNDSEF's position.
				dNDSEF.SEF.FirstObject = attachTarget != null ? attachTarget : dNDSEF;
				dNDSEF.SEF.SecondObject = dNDSEF.SEF.FirstObject;
				dNDSEF.SEF.Position = dNDSEF.Position;
				lock ( dNDSEF.Scene.SpecialEffectsManager.Groups.SyncRoot )
				{
					dNDSEF.Scene.SpecialEffectsManager.Groups.Add( dNDSEF.SEF );
				}
			}
		}

		private void Update( NWN2WaypointInstance cWaypoint, NetDisplayObject cNDO )
		{
			// UserIndex 0 is the waypoint's own model; any other index is treated as the connector
			// drawn towards the next waypoint in its chain.
			if ( cNDO.UserIndex == 0 )
			{
				NetDisplayModel cNDM = cNDO as NetDisplayModel;
				NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
				NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

				// The chosen column's value at the appearance row serves as both resource name and
				// packet name of slot 0; every other slot stays null.
				TwoDAFile twoDAFile_AppearanceSEF = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓠᓊᓢᓙᓘᓒᓗᓝ" ) );
				TwoDAColumn twoDAColumn_Model = twoDAFile_AppearanceSEF.Columns[ StringEncryptor.ᐁ( "ᒷᓀᒷᒛᓈᒶᓘᓍᓎᓕᒷᓊᓖᓎ" ) ];
				cNewModels[ 0 ] = new NetDisplayModelSlot( twoDAColumn_Model[ cWaypoint.Appearance.Row ], twoDAColumn_Model[ cWaypoint.Appearance.Row ],
					NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );

				cNDM.Update( cNewModels, cNewSkeletons );

				// The tint is applied to all 39 body piece slots by casting the loop index,
				// including slots that hold no model.
				for ( int i = 0; i < 39; i++ )
				{
					this.AppearanceTint( cNDM, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)i, cWaypoint.Tint );
				}
			}
			else if ( cWaypoint.WaypointChain != null )
			{
				// Only a waypoint with a successor gets a visible connector; in a chain of 3,
				// indices 0 and 1 link to 1 and 2, while index 2 takes the else branch below.
				int nWaypointIndex = cWaypoint.WaypointChain.IndexOf( cWaypoint );

				// need to at least be displayed as a connector to the next waypoint
				if ( nWaypointIndex < ( cWaypoint.WaypointChain.Count - 1 ) )
				{
					NWN2WaypointInstance cNextWaypoint = cWaypoint.WaypointChain[ nWaypointIndex + 1 ];
					NetDisplayConnector nWPCNDC = cNDO as NetDisplayConnector;
					if ( cNextWaypoint != null )
					{
						NetDisplayObject start = cNDO.Scene.Objects.GetObjectByTag( cWaypoint );
						NetDisplayObject end = cNDO.Scene.Objects.GetObjectByTag( cNextWaypoint );
						// Endpoints are reassigned and ConnectorParameters sent only when the
						// start or end object differs from what the connector already holds, so
						// repeated updates with unchanged links cost nothing.
						if ( ( nWPCNDC.FirstObject != start ) || ( nWPCNDC.SecondObject != end ) )
						{
							nWPCNDC.Visible = true;
							nWPCNDC.FirstObject = start;
							nWPCNDC.SecondObject = end;
							nWPCNDC.DrawArrowhead = true;

							NetDisplayManager.Instance.ConnectorParameters( nWPCNDC );
						}
					}
					else
					{
						// A null successor entry in the chain hides the connector and leaves its
						// endpoints as they were.
						nWPCNDC.Visible = false;
					}
				}
				else
				{
					NetDisplayConnector nWPCNDC = cNDO as NetDisplayConnector;
					if ( nWPCNDC != null )
					{
						// For the last waypoint the connector is collapsed onto the waypoint
						// itself, hidden and stripped of its arrowhead, then pushed so the display
						// drops the old link.
						NetDisplayObject end = cNDO.Scene.Objects.GetObjectByTag( cWaypoint );
						nWPCNDC.Visible = false;
						nWPCNDC.FirstObject = end;
						nWPCNDC.SecondObject = end;
						nWPCNDC.DrawArrowhead = false;

						NetDisplayManager.Instance.ConnectorParameters( nWPCNDC );
					}
				}
			}
		}

		private void Update( NWN2LightInstance cLight, NetDisplayObject cNDO )
		{
			// UserIndex 0 is the light point and 1 the sphere showing its range; a display object
			// of any other type under those indices is ignored.
			if ( cNDO.UserIndex == 0 )
			{
				NetDisplayLightPoint nNDLP = cNDO as NetDisplayLightPoint;
				if ( nNDLP == null )
				{
					return;
				}

				nNDLP.Range = cLight.Range;
				nNDLP.SwitchOn = cLight.IsOn;
				// Both colors pass through CommonUtils.SerializationClone and are cast back to
				// LightIntensityPair before assignment.
				nNDLP.Color = CommonUtils.SerializationClone( cLight.Color ) as LightIntensityPair;
				nNDLP.LerpTargetColor = CommonUtils.SerializationClone( cLight.LerpTargetColor ) as LightIntensityPair;
				nNDLP.Lerp = cLight.Lerp;
				nNDLP.LerpPeriod = cLight.LerpPeriod;

				nNDLP.Flicker = cLight.Flicker;
				nNDLP.FlickerVariance = cLight.FlickerVariance;
				nNDLP.FlickerRate = cLight.FlickerRate;
				nNDLP.FlickerType = cLight.FlickerType;
				nNDLP.CastsShadow = cLight.CastsShadow;
				nNDLP.ShadowIntensity = cLight.ShadowIntensity;
				// Visibility follows the current instance filter, while on or off state is carried
				// separately by SwitchOn.
				nNDLP.Visible = ShouldBeDisplayedUnderCurrentInstanceFilter( cLight );

				// Parameters are pushed once, after every field has been set.
				NetDisplayManager.Instance.LightParameters( nNDLP.Scene, nNDLP );
			}
			else if ( cNDO.UserIndex == 1 )
			{
				NetDisplaySphere nNDS = cNDO as NetDisplaySphere;
				if ( nNDS == null )
				{
					return;
				}
				// The sphere's radius equals the light's range, and it shows only when
				// ShowLightSpheres is set.
				nNDS.Radius = cLight.Range;
				nNDS.color = Color.OrangeRed;

				nNDS.Visible = ShowLightSpheres;

				NetDisplayManager.Instance.SphereParameters( nNDS.Scene, nNDS );
			}
		}

		private void Update( NWN2StaticCameraInstance cCamera, NetDisplayModel cNDM )
		{
			// A static camera gets a fixed model name as both resource and packet name in slot 0,
			// with no skeletons; the store, start location and north marker methods below follow
			// the same pattern with their own names.
			NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
			NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

			cNewModels[ 0 ] = new NetDisplayModelSlot( StringEncryptor.ᐁ( "ᓝᓜᓈᓌᓊᓖᓎᓛᓊ" ), StringEncryptor.ᐁ( "ᓝᓜᓈᓌᓊᓖᓎᓛᓊ" ),
				NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
				ManagedElectron.NWN2_Attach.core_Bone_Static );

			cNDM.Update( cNewModels, cNewSkeletons );
		}

		private void Update( NWN2StoreInstance cStore, NetDisplayModel cNDM )
		{
			NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
			NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

			cNewModels[ 0 ] = new NetDisplayModelSlot( StringEncryptor.ᐁ( "ᓝᓜᓈᓠᓊᓢᓙᓘᓒᓗᓝᒚ" ), StringEncryptor.ᐁ( "ᓝᓜᓈᓠᓊᓢᓙᓘᓒᓗᓝᒚ" ),
				NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
				ManagedElectron.NWN2_Attach.core_Bone_Static );

			cNDM.Update( cNewModels, cNewSkeletons );
		}

		public void UpdateAppearanceForStartLocation( NetDisplayModel cNDM )
		{
			NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
			NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

			cNewModels[ 0 ] = new NetDisplayModelSlot( StringEncryptor.ᐁ( "ᓝᓜᓈᓜᓝᓊᓛᓝᓙᓘᓜ" ), StringEncryptor.ᐁ( "ᓝᓜᓈᓜᓝᓊᓛᓝᓙᓘᓜ" ),
				NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
				ManagedElectron.NWN2_Attach.core_Bone_Static );

			cNDM.Update( cNewModels, cNewSkeletons );
		}

		public void UpdateAppearanceForNorthDirection( NetDisplayModel cNDM )
		{
			NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
			NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

			cNewModels[ 0 ] = new NetDisplayModelSlot( StringEncryptor.ᐁ( "ᓙᓕᓌᓈᓗᓘᓛᓝᓑ" ), StringEncryptor.ᐁ( "ᓙᓕᓌᓈᓗᓘᓛᓝᓑ" ),
				NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
				ManagedElectron.NWN2_Attach.core_Bone_Static );

			cNDM.Update( cNewModels, cNewSkeletons );
		}

		public void UpdateAppearanceForSound( NWN2SoundInstance cInstance, NetDisplayObject cNDO )
		{
			// UserIndex 0 is the marker model, 1 the sphere sized to MaxDistance, and any other
			// index is taken as the sound emitter itself; each branch returns on a type mismatch.
			if ( cNDO.UserIndex == 0 )
			{
				NetDisplayModel cNDM = cNDO as NetDisplayModel;
				if ( cNDM == null )
				{
					return;
				}

				NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
				NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

				cNewModels[ 0 ] = new NetDisplayModelSlot( StringEncryptor.ᐁ( "ᓝᓜᓈᓜᓘᓞᓗᓍ" ), StringEncryptor.ᐁ( "ᓝᓜᓈᓜᓘᓞᓗᓍ" ),
					NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );

				cNDM.Update( cNewModels, cNewSkeletons );
				return;
			}

			if ( cNDO.UserIndex == 1 )
			{
				NetDisplaySphere cNDP = cNDO as NetDisplaySphere;
				if ( cNDP == null )
				{
					return;
				}

				// This branch sets only radius and color.
				cNDP.Radius = cInstance.MaxDistance;
				cNDP.color = Color.BlueViolet;
				return;
			}

			NetDisplaySound cNDS = cNDO as NetDisplaySound;
			if ( cNDS == null )
			{
				return;
			}

			cNDS.Active = cInstance.Active;
			cNDS.Continuous = cInstance.Continuous;
			cNDS.Looping = cInstance.Looping;
			cNDS.Interval = cInstance.Interval;
			cNDS.IntervalVariation = cInstance.IntervalVariation;
			cNDS.MaxDistance = cInstance.MaxDistance;
			cNDS.MinDistance = cInstance.MinDistance;
			cNDS.PitchVariation = cInstance.PitchVariation;
			cNDS.Positional = cInstance.Positional;
			// Priority is passed as its row byte; Convert.ToByte throws OverflowException if
			// Volume lies outside 0 to 255.
			cNDS.Priority = cInstance.Priority.RowByte;
			cNDS.Random = cInstance.Random;
			cNDS.Volume = Convert.ToByte( cInstance.Volume );
			cNDS.VolumeVariation = cInstance.VolumeVariation;
			// The sound list is rebuilt from scratch, in the instance's order, from each entry's
			// ResRef value.
			cNDS.Sounds.Clear();
			for ( int i = 0; i < cInstance.Sounds.Count; i++ )
			{
				cNDS.Sounds.Add( cInstance.Sounds[ i ].Sound.ResRef.Value );
			}

			// Parameters are pushed only when the emitter already belongs to a scene.
			if ( cNDS.Scene != null )
			{
				NetDisplayManager.Instance.SoundParameters( cNDS.Scene, cNDS );
			}
		}

		public void UpdateAppearanceForTree( NWN2TreeInstance cInstance, NetDisplayModel cNDM )
		{
			// update the object
			TwoDAFile twoDAFile_AppearanceTrees = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓝᓛᓎᓎᓜ" ) );
			// Two columns of the same table are read at the appearance row: one names the model,
			// the other holds a number parsed as the last AppearanceTree argument.
			TwoDAColumn twoDAColumn_Models = twoDAFile_AppearanceTrees.Columns[ StringEncryptor.ᐁ( "ᒶᓘᓍᓎᓕ" ) ];
			TwoDAColumn twoDAColumn_ForeverReplacemment = twoDAFile_AppearanceTrees.Columns[ StringEncryptor.ᐁ( "ᒻᓊᓍᓒᓞᓜ" ) ];

			// Scale is set before the tree model is built.
			cNDM.Scale = cInstance.Scale;
			try
			{
				// The number is parsed with invariant culture, so "0.5" gives 0.5 whatever the
				// locale; a missing column passes 0 instead.
				if ( twoDAColumn_ForeverReplacemment != null )
				{
					this.AppearanceTree( cNDM, twoDAColumn_Models[ cInstance.Appearance.Row ], (int)cInstance.Seed, float.Parse( twoDAColumn_ForeverReplacemment[ cInstance.Appearance.Row ], NumberFormatInfo.InvariantInfo ) );
				}
				else
				{
					this.AppearanceTree( cNDM, twoDAColumn_Models[ cInstance.Appearance.Row ], (int)cInstance.Seed, 0 );
				}
			}
			catch ( Exception )
			{
				// Any exception, from the parse or from AppearanceTree itself, leads to one more
				// AppearanceTree call with 0 as the last argument.
				this.AppearanceTree( cNDM, twoDAColumn_Models[ cInstance.Appearance.Row ], (int)cInstance.Seed, 0 );
			}
			// Trees are flagged as affecting the walkmesh after their model is set.
			cNDM.AffectsWalkmesh = true;
			this.UpdateShadows( cNDM, cInstance.CastsShadow, cInstance.ReceivesShadows );
		}

		public void UpdateAppearanceForItem( NWN2ItemInstance cItem, NetDisplayModel cNDM, bool bWielded )
		{
			NetDisplaySkeletonSlot[] cNewSkeletons = new NetDisplaySkeletonSlot[ 4 ];
			NetDisplayModelSlot[] cNewModels = new NetDisplayModelSlot[ 39 ];

			TwoDAFile file = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓋᓊᓜᓎᓒᓝᓎᓖᓜ" ) );

			// the try catch is for legacy areas with bad items in them
			try
			{
				// The base item row of the table gives the model type as an integer, cast to
				// NWN2_ItemModelType.
				NWN2Game.NWN2_ItemModelType eModelPartType = (NWN2Game.NWN2_ItemModelType)int.Parse( file[ StringEncryptor.ᐁ( "ᒶᓘᓍᓎᓕᒽᓢᓙᓎ" ) ][ cItem.BaseItem.Row ], NumberFormatInfo.InvariantInfo );
				bool bUseLootBag = true;
				// The item's own model is used only when it is wielded or has no area, and
				// UseLootBagModel is false; an item lying in an area and not wielded always shows
				// the loot bag.
				if ( bWielded || cItem.Area == null )
				{
					if ( !cItem.UseLootBagModel )
					{
						bUseLootBag = false;
						switch ( eModelPartType )
						{
							// NOMODEL leaves every slot null, so the model update below clears the
							// display.
							case NWN2Game.NWN2_ItemModelType.NOMODEL:
								// *** do nothing... 
								break;

							case NWN2Game.NWN2_ItemModelType.SIMPLE:
								UpdateAppearanceForSimpleItem( cItem, cNewModels, cNewSkeletons );
								break;

							case NWN2Game.NWN2_ItemModelType.LAYERED:
								UpdateAppearanceForLayeredItem( cItem, cNewModels, cNewSkeletons );
								break;

							case NWN2Game.NWN2_ItemModelType.COMPOSITE:
								UpdateAppearanceForCompositeItem( cItem, cNewModels, cNewSkeletons );
								break;

							default:
								// An unknown model type throws here and is caught below, so cNDM
								// keeps its previous slots.
								throw new Exception( StringEncryptor.ᐁ( "ᒾᓗᓔᓗᓘᓠᓗᒉᓒᓝᓎᓖᒉᓖᓘᓍᓎᓕᒉᓝᓢᓙᓎ" ) );
						}
					}
				}

				// update loot bag model
				if ( bUseLootBag )
				{
					TwoDAFile twoDAFile_LootTables = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓙᓕᓊᓌᓎᓊᓋᓕᓎᓜ" ) );
					// Row 13 of a column in a second table gives the loot bag model name.
					string sLootBagModelResRef = twoDAFile_LootTables[ StringEncryptor.ᐁ( "ᒷᓀᒷᒛᓈᒶᓘᓍᓎᓕᒷᓊᓖᓎ" ) ][ 13 ];
					// The model file is opened for rigid packets and disposed by the using block;
					// each rigid named packet fills the next slot from 0 upward, with the bag file
					// as resource and the packet name as the part.
					using ( MDBFile mdbFile = new MDBFile( new OEIResRef( sLootBagModelResRef ), MDBFileLoadFlags.AnyPacket, FourCC.RigidType ) )
					{
						// assumes the art doesn't change!
						int i = 0;
						for ( int j = 0; j < mdbFile.Packets.Count; j++ )
						{
							if ( mdbFile.Packets[ j ].PacketType == FourCC.RigidType && mdbFile.Packets[ j ] is MDBNamedPacket )
							{
								MDBNamedPacket cNamedPacket = mdbFile.Packets[ j ] as MDBNamedPacket;
								cNewModels[ i ] = new NetDisplayModelSlot( sLootBagModelResRef, cNamedPacket.Name, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
									ManagedElectron.NWN2_Attach.core_Bone_Static );
								i++;
							}
						}
					}
				}

				cNDM.Update( cNewModels, cNewSkeletons );

				// Tint and UV scroll are applied to all 39 slots after the model update.
				for ( int i = 0; i < 39; i++ )
				{
					this.AppearanceTint( cNDM, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)i, cItem.Tint );
					this.AppearanceUV( cNDM, (NWN2_GameModelEnums.NWN2_BodyPieceSlot)i, cItem.UVScroll );
				}
			}
			catch ( Exception )
			{ }

			// Shadow flags are applied whether or not the model update succeeded.
			this.UpdateShadows( cNDM, cItem.CastsShadow, cItem.ReceivesShadows );
		}

		public void UpdateAppearanceForSimpleItem( NWN2ItemInstance cItem, NetDisplayModelSlot[] cNewModels, NetDisplaySkeletonSlot[] cNewSkeletons )
		{
			TwoDAFile file = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓋᓊᓜᓎᓒᓝᓎᓖᓜ" ) );

			// The prefix comes from one column at the base item row; the count from another column
			// is parsed with invariant culture, so non-numeric text there throws to the caller.
			string prefix = file[ StringEncryptor.ᐁ( "ᒲᓝᓎᓖᒬᓕᓊᓜᓜ" ) ][ cItem.BaseItem.Row ];
			int count = int.Parse( file[ StringEncryptor.ᐁ( "ᒰᓎᓗᓍᓎᓛᒼᓙᓎᓌᓒᓏᓒᓌ" ) ][ cItem.BaseItem.Row ], NumberFormatInfo.InvariantInfo );
			// ModelPart1 is formatted with a fixed format string and appended to the prefix to
			// form the model name.
			string suffix = cItem.ModelPart1.ToString( StringEncryptor.ᐁ( "ᒙᒙ" ) );

			string modelResRef = prefix + suffix;
			// A model under the full name is used as is; failing that, a model named by the prefix
			// alone is used with the full name as packet name, and if neither exists slot 0 stays
			// null.
			if ( ResourceManager.Instance.Exists( modelResRef, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[0] = new NetDisplayModelSlot(modelResRef, modelResRef, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static);
			}
			else if ( ResourceManager.Instance.Exists( prefix, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[0] = new NetDisplayModelSlot(prefix, modelResRef, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static);
			}
		}

		public void UpdateAppearanceForLayeredItem( NWN2ItemInstance cItem, NetDisplayModelSlot[] cNewModels, NetDisplaySkeletonSlot[] cNewSkeletons )
		{
		}

		public void UpdateAppearanceForCompositeItem( NWN2ItemInstance cItem, NetDisplayModelSlot[] cNewModels, NetDisplaySkeletonSlot[] cNewSkeletons )
		{
			// Same lookups as for simple items, but three parts are built, each from its own
			// ModelPart value and a part-specific ending.
			TwoDAFile file = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓋᓊᓜᓎᓒᓝᓎᓖᓜ" ) );

			string prefix = file[ StringEncryptor.ᐁ( "ᒲᓝᓎᓖᒬᓕᓊᓜᓜ" ) ][ cItem.BaseItem.Row ];
			int count = int.Parse( file[ StringEncryptor.ᐁ( "ᒰᓎᓗᓍᓎᓛᒼᓙᓎᓌᓒᓏᓒᓌ" ) ][ cItem.BaseItem.Row ], NumberFormatInfo.InvariantInfo );

			string suffix1 = cItem.ModelPart1.ToString( StringEncryptor.ᐁ( "ᒙᒙ" ) );
			string suffix2 = cItem.ModelPart2.ToString( StringEncryptor.ᐁ( "ᒙᒙ" ) );
			string suffix3 = cItem.ModelPart3.ToString( StringEncryptor.ᐁ( "ᒙᒙ" ) );

			string modelResRef1 = prefix + suffix1 + StringEncryptor.ᐁ( "ᓈᒪ" );
			string modelResRef2 = prefix + suffix2 + StringEncryptor.ᐁ( "ᓈᒫ" );
			string modelResRef3 = prefix + suffix3 + StringEncryptor.ᐁ( "ᓈᒬ" );

			// Each part is resolved on its own into slots 0 to 2 with the same fallback to the
			// prefix model, so a missing part leaves only its slot null.
			if ( ResourceManager.Instance.Exists( modelResRef1, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 0 ] = new NetDisplayModelSlot( modelResRef1, modelResRef1, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}
			else if ( ResourceManager.Instance.Exists( prefix, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 0 ] = new NetDisplayModelSlot( prefix, modelResRef1, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}

			if ( ResourceManager.Instance.Exists( modelResRef2, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 1 ] = new NetDisplayModelSlot( modelResRef2, modelResRef2, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}
			else if ( ResourceManager.Instance.Exists( prefix, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 1 ] = new NetDisplayModelSlot( prefix, modelResRef2, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}

			if ( ResourceManager.Instance.Exists( modelResRef3, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 2 ] = new NetDisplayModelSlot( modelResRef3, modelResRef3, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}
			else if ( ResourceManager.Instance.Exists( prefix, BWResourceTypes.GetResourceType( StringEncryptor.ᐁ( "ᒶᒭᒫ" ) ) ) )
			{
				cNewModels[ 2 ] = new NetDisplayModelSlot( prefix, modelResRef3, NWN2_GameModelEnums.NWN2_AnimatableSlot.BASE_ITEM, NWN2_GameModelEnums.ModelPacketType.FILE_NAME_ONLY,
					ManagedElectron.NWN2_Attach.core_Bone_Static );
			}
		}

		/// <summary>
		/// The base update of a creature model: its tail and skeletal wing slots are rebuilt, and
		/// with bUpdateWings its wing effect too.
		/// </summary>
		private void Update( NWN2CreatureInstance creature, NetDisplayModel cNDM, bool bUpdateWings )
		{
			// Skeleton and model arrays are sized from the enums' max constants; tint and UV
			// scroll arrays run parallel to the model array.
			NetDisplaySkeletonSlot[] aSkeletons = new NetDisplaySkeletonSlot[ (int)NWN2_GameModelEnums.NWN2_AnimatableSlot.ANIMATABLESLOT_MAX_SLOTS ];
			NetDisplayModelSlot[] aModels = new NetDisplayModelSlot[ (int)NWN2_GameModelEnums.NWN2_BodyPieceSlot.BODYPIECE_MAX_PIECES ];
			OEITintSet[] aTints = new OEITintSet[ aModels.Length ];
			OEIUVScrollSet[] aUVScrolls = new OEIUVScrollSet[ aModels.Length ];
			// Tail and skeletal wing helpers fill the shared arrays before cNDM.Update, so their
			// slots are in place when the model is built.
			AppearanceTailFromAppearanceRow( creature, aSkeletons, aModels, aTints, aUVScrolls );
			UpdateSkeletalWingsAppearance( creature, aSkeletons, aModels, aTints, aUVScrolls );
			cNDM.Update( aModels, aSkeletons );
			// The wing effect step works on cNDM after the model update and runs only when
			// bUpdateWings is set.
			if ( bUpdateWings )
				UpdateWingsAppearance( creature, cNDM );
		}

		private void Update( NWN2CreatureInstance creature, NetDisplayModel cNDM )
		{
			// update the object
			TwoDAFile twoDAFile_AppearanceCreatures = TwoDAManager.Instance.Get( StringEncryptor.ᐁ( "ᓊᓙᓙᓎᓊᓛᓊᓗᓌᓎ" ) );
			// Three columns of a table give per-axis size factors at the creature's appearance
			// row.
			TwoDAColumn twoDAColumn_UtaX = twoDAFile_AppearanceCreatures[ StringEncryptor.ᐁ( "ᒷᓀᒷᒛᓈᒼᓌᓊᓕᓎᓈᓁ" ) ];
			TwoDAColumn twoDAColumn_UtaY = twoDAFile_AppearanceCreatures[ StringEncryptor.ᐁ( "ᒷᓀᒷᒛᓈᒼᓌᓊᓕᓎᓈᓂ" ) ];
			TwoDAColumn twoDAColumn_UtaZ = twoDAFile_AppearanceCreatures[ StringEncryptor.ᐁ( "ᒷᓀᒷᒛᓈᒼᓌᓊᓕᓎᓈᓃ" ) ];

			// The base model update runs before scaling.
			this.Update( creature, cNDM, true );
			float nsizeX = 1;
			float nsizeY = 1;
			float nsizeZ = 1;

			// Each factor stays 1 when its text does not parse, and all three stay 1 if any one of
			// the columns is missing.
			if ( twoDAColumn_UtaX != null && twoDAColumn_UtaY != null && twoDAColumn_UtaZ != null) { 
				if ( !float.TryParse( twoDAColumn_UtaX[ creature.AppearanceType.Row ], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out nsizeX ) )
				{
					nsizeX = 1;
				}

				if ( !float.TryParse( twoDAColumn_UtaY[ creature.AppearanceType.Row ], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out nsizeY ) )
				{
					nsizeY = 1;
				}

				if ( !float.TryParse( twoDAColumn_UtaZ[ creature.AppearanceType.Row ], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out nsizeZ ) )
				{
					nsizeZ = 1;
				}
			}

			Vector3 prevScale = creature.Scale;
			// The creature's own scale is multiplied per axis: scale (1, 1, 1) with factors 1.2,
			// 1.2 and 1.0 gives (1.2, 1.2, 1.0).
			cNDM.Scale = new Vector3((prevScale.X *nsizeX) , (prevScale.Y * nsizeY), (prevScale.Z * nsizeZ));
			// Inventory, shadows and render bounds are updated last, in that order, after the
			// final scale is set.
			UpdateAppearanceForCreatureInventory( creature, cNDM );
			this.UpdateShadows( cNDM, creature.CastsShadow, creature.ReceivesShadows );
			UpdateRenderBounds(creature, cNDM);
		}
	}
}

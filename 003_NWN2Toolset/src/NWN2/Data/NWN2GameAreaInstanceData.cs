/*
 * Reads and writes an area's instance data as a GFF file of type "GIT ". The file holds an
 * "AreaProperties" struct of ambient sound and music settings, a "VarTable" of script variables,
 * and fifteen lists of placed object instances. Loading and saving walk the fifteen collections
 * through parallel arrays of collections, GFF field names, and instance types or struct tags, so
 * entry i of each array must describe the same kind of object. Two further methods copy
 * per-instance comment strings by position between thirteen of the collections and a separate
 * comment data object.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO;
using OEIShared.IO.GFF;
using System.IO;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// Public fields are read and written directly by the serialize methods; there are no accessors
	/// or validation.
	/// </summary>
	public class NWN2GameAreaInstanceData : IOEISerializable
	{
		public int AmbientSoundDaytimeVolume;
		public int AmbientSoundNighttimeVolume;
		/// <summary>
		/// Same value as the fallback used when "MusicDelay" is read, so a new object and one
		/// loaded from a file lacking that field agree.
		/// </summary>
		public int MusicDelay = 500;

		/// <summary>
		/// Only the Row of each reference is stored in the file; the 2DA name and column given here
		/// are not written out.
		/// </summary>
		public TwoDAReference AmbientSoundDaytime = new TwoDAReference("ambientsound", "label", true);
		public TwoDAReference AmbientSoundNighttime = new TwoDAReference("ambientsound", "label", true);
		public TwoDAReference EnvironmentalAudioEffects = new TwoDAReference("repu", "label", true);
		public TwoDAReference MusicBattle = new TwoDAReference("musicbattle", "label", true);
		public TwoDAReference MusicDay = new TwoDAReference("musicbattle", "label", true);
		public TwoDAReference MusicNight = new TwoDAReference("musicbattle", "label", true);

		/// <summary>
		/// Each collection is paired by index with a GFF list field in both OEIUnserialize and
		/// OEISerialize.
		/// </summary>
		public NWN2InstanceCollection Items = new NWN2InstanceCollection();
		public NWN2InstanceCollection Creatures = new NWN2InstanceCollection();
		public NWN2InstanceCollection Doors = new NWN2InstanceCollection();
		public NWN2InstanceCollection Stores = new NWN2InstanceCollection();
		public NWN2InstanceCollection Placeables = new NWN2InstanceCollection();
		public NWN2InstanceCollection Treasures = new NWN2InstanceCollection();
		public NWN2InstanceCollection Triggers = new NWN2InstanceCollection();
		public NWN2InstanceCollection Encounters = new NWN2InstanceCollection();
		public NWN2InstanceCollection Sounds = new NWN2InstanceCollection();
		public NWN2InstanceCollection Waypoints = new NWN2InstanceCollection();
		public NWN2InstanceCollection StaticCameras = new NWN2InstanceCollection();
		public NWN2InstanceCollection EnvironmentObjects = new NWN2InstanceCollection();
		public NWN2InstanceCollection Trees = new NWN2InstanceCollection();
		public NWN2InstanceCollection Lights = new NWN2InstanceCollection();
		public NWN2InstanceCollection PlacedEffects = new NWN2InstanceCollection();

		public NWN2ScriptVarTable Variables = new NWN2ScriptVarTable();

		public NWN2GameAreaInstanceData()
		{
		}
		/// <summary>
		/// Opens the file read-only with shared read access and hands the stream to the stream
		/// overload.
		/// </summary>
		public void OEIUnserialize( string sFilename )
		{
			using( FileStream fs = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			{
				OEIUnserialize( fs );
				fs.Close();
			}
		}
		/// <summary>
		/// Replaces this object's audio settings, variables and every instance collection with the
		/// contents of the GIT stream.
		/// </summary>
		public void OEIUnserialize( Stream cStream )
		{
			GFFFile git = new GFFFile( cStream );

			// Unlike the instance lists, this field is read without a Contains check, so the input
			// is expected to include it.
			GFFStruct areaInfoStruct = (GFFStruct)git.TopLevelStruct["AreaProperties"].Value;
			// The second argument is the fallback passed in for a missing field; here 0, meaning
			// row 0 of the 2DA.
			AmbientSoundDaytime.Row = areaInfoStruct.GetIntSafe( "SunAmbientSndDay", 0 );
			AmbientSoundDaytimeVolume = areaInfoStruct.GetIntSafe( "SunAmbientSndDayVol", 0 );
			AmbientSoundNighttime.Row = areaInfoStruct.GetIntSafe( "SunAmbientSndNt", 0 );
			AmbientSoundNighttimeVolume = areaInfoStruct.GetIntSafe( "SunAmbientSndNtVol", 0 );
			EnvironmentalAudioEffects.Row = areaInfoStruct.GetIntSafe( "EnvAudio", 0 );
			MusicBattle.Row = areaInfoStruct.GetIntSafe( "MusicBattle", 0 );
			MusicDay.Row = areaInfoStruct.GetIntSafe( "MusicDay", 0 );
			MusicDelay = areaInfoStruct.GetIntSafe( "MusicDelay", 500 );
			MusicNight.Row = areaInfoStruct.GetIntSafe( "MusicNight", 0 );

			// GetListSafe is used so a file without a "VarTable" field is still accepted.
			Variables.LoadFromGFFList( git.TopLevelStruct.GetListSafe( "VarTable" ) );

			// Order here must match fieldNames and instTypes below and the arrays in OEISerialize.
			NWN2InstanceCollection[] cols = new NWN2InstanceCollection[] { this.Items, this.Creatures, this.Doors, this.Stores, this.Placeables, this.Treasures
			, this.Triggers, this.Encounters, this.Sounds, this.Waypoints, this.StaticCameras, this.EnvironmentObjects, this.Trees, this.Lights, this.PlacedEffects };

			string[] fieldNames = new string[] { "ITP", "Creature List", "DLT", "Merchant List", "PTT", "TreasureGer List", "TrigGer List", "GTG", "SIT", "WPT"
			, "CameraList", "EnvironmentList", "VST", "STT", "PET" };

			// Each type must have a public parameterless constructor, since instances are built by
			// reflection below.
			Type[] instTypes = new Type[]{ typeof( NWN2ItemInstance ), typeof( NWN2CreatureInstance ), typeof( NWN2DoorInstance ), typeof( NWN2StoreInstance ), typeof( NWN2PlaceableInstance ), typeof( NWN2TriggerInstance )
			, typeof( NWN2TriggerInstance ), typeof( NWN2EncounterInstance ), typeof( NWN2SoundInstance ), typeof( NWN2WaypointInstance ), typeof( NWN2StaticCameraInstance )
			, typeof( NWN2EnvironmentInstance ), typeof( NWN2TreeInstance ), typeof( NWN2LightInstance ), typeof( NWN2PlacedEffectInstance ) };

			for( int i = 0; i < cols.Length; i++ )
			{
				NWN2InstanceCollection curCol = cols[i];

				// Cleared before the Contains check, so a list missing from the file leaves the
				// collection empty rather than keeping earlier contents.
				curCol.Clear();
				if( git.TopLevelStruct.Contains( fieldNames[i] ) )
				{
					GFFList itemsList = (GFFList)git.TopLevelStruct[fieldNames[i]].Value;
					foreach( GFFStruct instStruct in itemsList.StructList )
					{
						INWN2Instance newInst = null;
						// The "as" cast gives null for a type that does not implement
						// INWN2Instance, and the check below then skips that struct.
						newInst = instTypes[i].GetConstructor(Type.EmptyTypes).Invoke(null) as INWN2Instance; 
						if( newInst != null )
						{
							newInst.LoadEverythingFromGFFStruct( instStruct, false );
							curCol.Add( newInst );
						}
					}
				}
			}
		}
		/// <summary>
		/// FileMode.Create replaces any content already in the file.
		/// </summary>
		public void OEISerialize( string sFilename )
		{
			using( FileStream fs = OEIShared.Utils.CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ) )
			{
				OEISerialize( fs );
				fs.Close();
			}
		}
		/// <summary>
		/// Builds a new GFF tree from the current fields and writes it to the stream in one Save
		/// call.
		/// </summary>
		public void OEISerialize( Stream cStream )
		{
			GFFFile outGIT = new GFFFile();
			outGIT.FileHeader.FileType = "GIT ";

			GFFStruct areaInfoStruct = new GFFStruct();
			// Field names here must match those read in OEIUnserialize so a saved file loads back
			// with the same values.
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "SunAmbientSndDay", AmbientSoundDaytime.Row ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "SunAmbientSndDayVol", AmbientSoundDaytimeVolume ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "SunAmbientSndNt", AmbientSoundNighttime.Row ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "SunAmbientSndNtVol", AmbientSoundNighttimeVolume ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "EnvAudio", EnvironmentalAudioEffects.Row ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "MusicBattle", MusicBattle.Row ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "MusicDay", MusicDay.Row ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "MusicDelay", MusicDelay ) );
			areaInfoStruct.Fields.Add( GFFField.CreateGFFField( "MusicNight", MusicNight.Row ) );
			outGIT.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "AreaProperties", areaInfoStruct ) );

			outGIT.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "VarTable", Variables.SaveToGFFList() ) );

			GFFList itemsList = new GFFList();
			GFFList creatureList = new GFFList();
			GFFList doorList = new GFFList();
			GFFList storeList = new GFFList();
			GFFList placeablesList = new GFFList();
			GFFList treasureList = new GFFList();
			GFFList triggersList = new GFFList();
			GFFList encounterList = new GFFList();
			GFFList soundsList = new GFFList();
			GFFList waypointList = new GFFList();
			GFFList staticCameraList = new GFFList();
			GFFList environmentList = new GFFList();
			GFFList treeList = new GFFList();
			GFFList lightList = new GFFList();
			GFFList placedEffects = new GFFList();


			NWN2InstanceCollection[] cols = new NWN2InstanceCollection[] { this.Items, this.Creatures, this.Doors, this.Stores, this.Placeables, this.Treasures
			, this.Triggers, this.Encounters, this.Sounds, this.Waypoints, this.StaticCameras, this.EnvironmentObjects, this.Trees, this.Lights, this.PlacedEffects };

			// Kept in the same index order as cols, fieldNames and structTypes.
			GFFList[] lists = new GFFList[] { itemsList, creatureList, doorList, storeList, placeablesList, treasureList, triggersList
			, encounterList, soundsList, waypointList, staticCameraList, environmentList, treeList, lightList, placedEffects };

			string[] fieldNames = new string[] { "ITP", "Creature List", "DLT", "Merchant List", "PTT", "TreasureGer List", "TrigGer List"
			 , "GTG", "SIT", "WPT", "CameraList", "EnvironmentList", "VST", "STT", "PET" };

			// Tags stamped on each saved struct; index i must match the collection at cols[i].
			GITItemTypeField[] structTypes = new GITItemTypeField[] { GITItemTypeField.Item, GITItemTypeField.Creature, GITItemTypeField.Door, GITItemTypeField.Store, GITItemTypeField.Placeable, GITItemTypeField.Trigger, GITItemTypeField.Trigger
			, GITItemTypeField.Encounter, GITItemTypeField.Sound, GITItemTypeField.Waypoint, GITItemTypeField.StaticCamera, GITItemTypeField.EnvironmentObject, GITItemTypeField.Tree, GITItemTypeField.Light, GITItemTypeField.PlacedEffect };

			for( int i = 0; i < cols.Length; i++ )
			{
				NWN2InstanceCollection curCol = cols[i];
				GFFList curList = lists[i];
				foreach( INWN2Instance curInst in curCol )
				{
					GFFStruct instStruct = new GFFStruct();
					curInst.SaveEverythingIntoGFFStruct( instStruct, false );
					// Assigned after the instance fills the struct, so this tag is the one written
					// regardless of what SaveEverythingIntoGFFStruct set.
					instStruct.StructType = (uint)structTypes[i];
					curList.StructList.Add( instStruct );
				}

				// Added even when the collection is empty, so every saved file contains all
				// fifteen list fields.
				outGIT.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( fieldNames[i], curList ) );
			}


			outGIT.Save( cStream );
		}

		/// <summary>
		/// Applies saved comments to instances by position: comment j goes to instance j of the
		/// paired collection, so this should run after the collections are loaded in the order they
		/// had when the comments were saved.
		/// </summary>
		public void LoadCommentsFromCommentData( NWN2GameAreaCommentData cData )
		{
			// Thirteen pairs: Trees and Treasures have no comment list and are not touched.
			List<string>[] comments = new List<string>[] {cData.CreatureComments, cData.DoorComments, cData.EncounterComments, cData.ItemComments, cData.LightComments, cData.PlaceableComments,
			cData.SoundComments, cData.StaticCameraComments, cData.StoreComments, cData.TriggerComments, cData.WaypointComments, cData.EnvironmentObjectComments, cData.PlacedEffectComments};
			NWN2InstanceCollection[] cols = new NWN2InstanceCollection[] {this.Creatures, this.Doors, this.Encounters, this.Items, this.Lights, this.Placeables,
			this.Sounds, this.StaticCameras, this.Stores, this.Triggers, this.Waypoints, this.EnvironmentObjects, this.PlacedEffects };

			for(int i = 0; i < comments.Length; i++)
			{
				for(int j = 0; j < comments[i].Count; j++)
				{
					// Extra comments are ignored; with 3 comments and 2 creatures, the third is
					// dropped, and with 2 comments and 3 creatures the third creature keeps its
					// current comment.
					if(j < cols[i].Count)
					{
						cols[i][j].Comment = comments[i][j];
					}
				}
			}
		}

		/// <summary>
		/// Writes each instance's comment into the matching list of cData, using the same thirteen
		/// pairings as LoadCommentsFromCommentData.
		/// </summary>
		public void SaveCommentsToCommentData( NWN2GameAreaCommentData cData )
		{
			List<string>[] comments = new List<string>[] {cData.CreatureComments, cData.DoorComments, cData.EncounterComments, cData.ItemComments, cData.LightComments, cData.PlaceableComments,
			cData.SoundComments, cData.StaticCameraComments, cData.StoreComments, cData.TriggerComments, cData.WaypointComments, cData.EnvironmentObjectComments, cData.PlacedEffectComments};
			NWN2InstanceCollection[] cols = new NWN2InstanceCollection[] {this.Creatures, this.Doors, this.Encounters, this.Items, this.Lights, this.Placeables,
			this.Sounds, this.StaticCameras, this.Stores, this.Triggers, this.Waypoints, this.EnvironmentObjects, this.PlacedEffects };

			for( int i = 0; i < comments.Length; i++)
			{
				// Clearing first makes each list's length equal its collection's count, so index j
				// lines up with instance j on the next load.
				comments[i].Clear();
				for( int j = 0; j < cols[i].Count; j++ )
				{
					comments[i].Add( cols[i][j].Comment );
				}
			}
		}
	}

}

/*
 * Reads and writes the comment strings for one area as a GFF file, holding one list of strings for
 * each kind of placed object. Loading and saving each pair a fixed array of thirteen field names
 * with the thirteen public lists. Index i of the name array maps to index i of the list array, so
 * adding a kind means editing both arrays in both methods at the same position. Loading appends to
 * whatever the lists already hold. Saving writes a field for every list, even an empty one.
 */
using System;
using System.Collections.Generic;
using System.IO;

using OEIShared.IO;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data
{
	#region NWN2GameAreaCommentData
	public class NWN2GameAreaCommentData : IOEISerializable
	{

		#region Member Variables
		/// <summary>
		/// Each entry is one comment string, and its position in the list is kept through save and
		/// load because entries are written and read in order.
		/// </summary>
		public List<string> CreatureComments = new List<string>();
		public List<string> DoorComments = new List<string>();
		public List<string> EncounterComments = new List<string>();
		public List<string> ItemComments = new List<string>();
		public List<string> PlaceableComments = new List<string>();
		public List<string> SoundComments = new List<string>();
		public List<string> StoreComments = new List<string>();
		public List<string> TriggerComments = new List<string>();
		public List<string> WaypointComments = new List<string>();
		public List<string> StaticCameraComments = new List<string>();
		public List<string> LightComments = new List<string>();
		public List<string> EnvironmentObjectComments = new List<string>();
		public List<string> PlacedEffectComments = new List<string>();
		#endregion
		public NWN2GameAreaCommentData()
		{
		}

		#region Serialization
		public void OEIUnserialize( string sFilename )
		{
			// The file is opened read-only and shared for reading, so other readers of the same
			// file are not blocked while it is parsed.
			using (FileStream fstream = new FileStream(sFilename, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(fstream);
				fstream.Close();
			}
		}
		public void OEIUnserialize( Stream cStream )
		{
			GFFFile cAKitFile = new GFFFile(cStream);

			// Must stay in the same order as cDataLists on the next line, because the loop pairs
			// them by index.
			String[] sCommentLists = new string[] { "CreatureComments", "DoorComments", "EncounterComments", "ItemComments", "PlaceableComments", "SoundComments", "StoreComments", "TriggerComments", "WaypointComments", "StaticCameraComments", "LightComments", "EnvironmentObjectComments", "PlacedEffectComments" };
			List<string>[] cDataLists = new List<string>[] { CreatureComments, DoorComments, EncounterComments, ItemComments, PlaceableComments, SoundComments, StoreComments, TriggerComments, WaypointComments, StaticCameraComments, LightComments, EnvironmentObjectComments, PlacedEffectComments };

			for(int i = 0; i < sCommentLists.Length; i++)
			{
				string sList = sCommentLists[i];
				List<string> cData = cDataLists[i];

				// A missing field is skipped and leaves that list unchanged, so a file that lacks
				// some of the lists still loads.
				GFFField cListField = cAKitFile.TopLevelStruct[sList];
				if(cListField != null)
				{
					GFFList cList = cListField.Value as GFFList;
					foreach(GFFStruct cListItemStruct in cList.StructList)
					{
						// Each list entry is a struct whose text is stored under the single field
						// name "Comments"; the same name is used when saving.
						cData.Add( cListItemStruct.GetStringSafe("Comments") );
					}
				}
			}
		}

		public void OEISerialize( string sFilename )
		{
			// FileMode.Create truncates an existing file or creates a new one, and FileShare.None
			// blocks other access while it is written.
			using (FileStream fstream = OEIShared.Utils.CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, System.IO.FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(fstream);
				fstream.Close();
			}
		}
		public void OEISerialize( Stream cStream )
		{
			GFFFile cGFFFile = new GFFFile();
			// The file type tag is padded to four characters with a trailing space.
			cGFFFile.FileHeader.FileType = "CMT ";

			String[] sCommentLists = new string[] { "CreatureComments", "DoorComments", "EncounterComments", "ItemComments", "PlaceableComments", "SoundComments", "StoreComments", "TriggerComments", "WaypointComments", "StaticCameraComments", "LightComments", "EnvironmentObjectComments", "PlacedEffectComments" };
			List<string>[] cDataLists = new List<string>[] { CreatureComments, DoorComments, EncounterComments, ItemComments, PlaceableComments, SoundComments, StoreComments, TriggerComments, WaypointComments, StaticCameraComments, LightComments, EnvironmentObjectComments, PlacedEffectComments };

			for(int i = 0; i < sCommentLists.Length; i++)
			{
				string sList = sCommentLists[i];
				List<string> cData = cDataLists[i];
		
				GFFList cList = new GFFList();
				// The field is attached before its list is filled; the GFFList object is the one
				// filled below, so entries added later still belong to this field.
				GFFField cListField = GFFField.CreateGFFField(sList, cList);
				cGFFFile.TopLevelStruct.Fields.Add( cListField );

				foreach(String sComment in cData)
				{
					GFFStruct cListItemStruct = new GFFStruct();
					GFFField cCommentField = GFFField.CreateGFFField("Comments", sComment);
					cListItemStruct.Fields.Add(cCommentField);

					cList.StructList.Add(cListItemStruct);
				}
			}
			// Nothing reaches the stream until this call, after every list has been built.
			cGFFFile.Save(cStream);
		}
		#endregion
	}
	#endregion

}

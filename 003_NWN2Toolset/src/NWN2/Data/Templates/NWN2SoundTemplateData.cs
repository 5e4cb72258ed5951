/*
 * Holds the settings of a sound object and copies them to and from a GFF struct. SaveIntoGFFStruct
 * writes one field per setting, packing the Hours flags into a single bitmap and the Sounds
 * collection into a list of one-field structs. LoadFromGFFStruct reads the same keys back and
 * rebuilds the flags, the collection and the Priority row. Booleans are stored as bytes, and on
 * load any nonzero byte means true. Both methods must use matching keys and encodings, so a change
 * to one needs the same change in the other.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO.TwoDA;
using OEIShared.IO.GFF;
using OEIShared.IO;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2SoundTemplateData
	{
		public bool Active;
		public bool Continuous;
		public float Elevation;
		/// <summary>
		/// One flag per hour of the day, index 0 to 23, where index i maps to bit i of the saved
		/// bitmap.
		/// </summary>
		public bool[] Hours = new bool[24];
		public uint Interval;
		public uint IntervalVariation;
		public bool Looping;
		public float MaxDistance;
		public float MinDistance;
		public float PitchVariation;
		public bool Positional;
		/// <summary>
		/// Only its RowByte is written and read, so the stored row is limited to the range 0 to
		/// 255.
		/// </summary>
		public TwoDAReference Priority = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓙᓛᓒᓘᓛᓒᓝᓢᓐᓛᓘᓞᓙᓜ"), Demeanor.StringEncryptor.ᐁ("ᒵᓊᓋᓎᓕ"), false);
		public bool Random;
		public bool RandomPosition;
		public float RandomRangeX;
		public float RandomRangeY;
		public NWN2SoundEntryCollection Sounds = new NWN2SoundEntryCollection();
		public SoundPlayTimes Times;
		public byte Volume;
		public byte VolumeVariation;

		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			//Active
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓌᓝᓒᓟᓎ"), (byte)(Active ? 1 : 0)));
			//Continuous
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓝᓒᓗᓞᓘᓞᓜ"), (byte)(Continuous ? 1 : 0)));
			//Elevation
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒮᓕᓎᓟᓊᓝᓒᓘᓗ"), Elevation));

			//Hours-Bitmap
			uint uHours = 0;
			for (int i = 0; i < Hours.Length; i++)
			{
				// Sets bit i for each true hour. For example, Hours[0] and Hours[3] true with the
				// rest false gives 1 + 8 = 9.
				if (Hours[i]) uHours = uHours | (uint)(1 << i);
			}
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒱᓘᓞᓛᓜ"), uHours));

			//Interval
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓟᓊᓕ"), Interval));
			//IntervalVariation
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓟᓊᓕᒿᓛᓝᓗ"), IntervalVariation));
			//Looping
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓘᓙᓒᓗᓐ"), (byte)(Looping ? 1 : 0)));
			//MaxDistance
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓡᒭᓒᓜᓝᓊᓗᓌᓎ"), MaxDistance));
			//MinDistance
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓒᓗᒭᓒᓜᓝᓊᓗᓌᓎ"), MinDistance));
			//PitchVariation
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓒᓝᓌᓑᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), PitchVariation));
			//Positional
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗᓊᓕ"), (byte)(Positional ? 1 : 0)));
			//Priority
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓛᓒᓘᓛᓒᓝᓢ"), Priority.RowByte));
			//Random
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖ"), (byte)(Random ? 1 : 0)));
			//RandomPosition
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒹᓘᓜᓒᓝᓒᓘᓗ"), (byte)(RandomPosition ? 1 : 0)));
			//RandomRangeX
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒻᓊᓗᓐᓎᓁ"), RandomRangeX));
			//RandomRangeY
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒻᓊᓗᓐᓎᓂ"), RandomRangeY));
			//Sound-List
			GFFList cSoundList = new GFFList();
			foreach (NWN2SoundEntry cSoundEntry in Sounds)
			{
				GFFStruct cSoundStruct = new GFFStruct();
				// Each entry becomes its own struct holding only the resource reference, which is
				// passed through ResourceEntry.SafeResRef before it is written.
				cSoundStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ"), ResourceEntry.SafeResRef(cSoundEntry.Sound)));
				cSoundList.StructList.Add(cSoundStruct);
			}
			// The list is added even when Sounds is empty, so the key is always present in the
			// saved struct.
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍᓜ"), cSoundList));
			//Times
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓖᓎᓜ"), (byte)Times));
			//Volume
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒿᓘᓕᓞᓖᓎ"), Volume));
			//VolumeVariation
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒿᓘᓕᓞᓖᓎᒿᓛᓝᓗ"), VolumeVariation));
		}

		/// <summary>
		/// Each scalar setting is read with a Safe getter given 0 as its fallback, so a setting
		/// absent from the struct loads as 0 or false rather than keeping its earlier value.
		/// </summary>
		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			//Active
			Active = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓌᓝᓒᓟᓎ"), 0) != 0;
			//Continuous
			Continuous = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓝᓒᓗᓞᓘᓞᓜ"), 0) != 0;
			//Elevation
			Elevation = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒮᓕᓎᓟᓊᓝᓒᓘᓗ"), 0);

			//Hours-Bitmap
			uint uHours = cStruct.GetDwordSafe(Demeanor.StringEncryptor.ᐁ("ᒱᓘᓞᓛᓜ"), 0);
			for (int i = 0; i < Hours.Length; i++)
			{
				// With the 24-entry array, only bits 0 to 23 are read back and any higher bits are
				// dropped. A stored 9 sets Hours[0] and Hours[3] and clears all the others.
				Hours[i] = (uHours & (uint)(1 << i)) != 0;
			}

			//Interval
			Interval = cStruct.GetDwordSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓟᓊᓕ"), 0);
			//IntervalVariation
			IntervalVariation = cStruct.GetDwordSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓟᓊᓕᒿᓛᓝᓗ"), 0);
			//Looping
			Looping = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓘᓙᓒᓗᓐ"), 0) != 0;
			//MaxDistance
			MaxDistance = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓡᒭᓒᓜᓝᓊᓗᓌᓎ"), 0);
			//MinDistance
			MinDistance = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓒᓗᒭᓒᓜᓝᓊᓗᓌᓎ"), 0);
			//PitchVariation
			PitchVariation = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓒᓝᓌᓑᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), 0);
			//Positional
			Positional = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗᓊᓕ"), 0) != 0;
			//Priority
			Priority.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓛᓒᓘᓛᓒᓝᓢ"), 0);
			//Random
			Random = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖ"), 0) != 0;
			//RandomPosition
			RandomPosition = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒹᓘᓜᓒᓝᓒᓘᓗ"), 0) != 0;
			//RandomRangeX
			RandomRangeX = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒻᓊᓗᓐᓎᓁ"), 0);
			//RandomRangeY
			RandomRangeY = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓍᓘᓖᒻᓊᓗᓐᓎᓂ"), 0);
			//Sound-List
			Sounds.Clear();
			// Sounds was emptied just above, so loading into an existing object replaces its
			// entries rather than appending to them. Unlike the other settings, the list is
			// fetched through the plain indexer and cast to GFFList.
			GFFList cSoundList = (GFFList)cStruct[Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍᓜ")].Value;
			foreach (GFFStruct cSoundStruct in cSoundList.StructList)
			{
				// Each stored reference is resolved through ResourceManager as a resource of the
				// type named in the second argument. The entry it returns, not the raw reference,
				// is what the new NWN2SoundEntry keeps.
				IResourceEntry soundResourceEntry = ResourceManager.Instance.GetEntry(cSoundStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ")), OEIShared.Utils.BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᓀᒪᒿ")));
				NWN2SoundEntry cSoundEntry = new NWN2SoundEntry();
				cSoundEntry.Sound = soundResourceEntry;
				this.Sounds.Add(cSoundEntry);
			}
			//Times
			Times = (SoundPlayTimes)cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓖᓎᓜ"), 0);
			//Volume
			Volume = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒿᓘᓕᓞᓖᓎ"), 0);
			//VolumeVariation
			VolumeVariation = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒿᓘᓕᓞᓖᓎᒿᓛᓝᓗ"), 0);
		}
	}
}

/*
 * Wraps one sound resource reference so it can be edited as a property and kept in
 * NWN2SoundEntryCollection, a typed list of entries.
 */
using System;
using System.Collections.Generic;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.OEIMath;
using OEILocalization;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Views;



namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2SoundEntry
	{
		public NWN2SoundEntry()
		{
		}

		public override string ToString()
		{
			// With no sound set the text is empty rather than a call on a null reference.
			if (null == m_cSound)
				return string.Empty;

			return Sound.ToString();
		}

		[ResourceEntry("WAV")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Sound")]
		public IResourceEntry Sound
		{
			get { return m_cSound; }
			set { m_cSound = value; }
		}
		private IResourceEntry m_cSound;
	}

	[Serializable()]
	[OEICollectionType(typeof(NWN2.Data.Templates.NWN2SoundEntry))]
	public class NWN2SoundEntryCollection : OEIShared.Utils.OEICollectionWithEvents
	{

		public NWN2SoundEntryCollection()
		{
		}

		public int Add(NWN2.Data.Templates.NWN2SoundEntry cClass)
		{
			return List.Add(cClass);
		}

		public NWN2.Data.Templates.NWN2SoundEntry Remove(NWN2.Data.Templates.NWN2SoundEntry cClass)
		{
			// Returns the argument even when it was not in the list.
			if (List.Contains(cClass))
			{
				List.Remove(cClass);
			}
			return cClass;
		}

		public NWN2.Data.Templates.NWN2SoundEntry Remove(int iIndex)
		{
			NWN2.Data.Templates.NWN2SoundEntry cOld = this[iIndex];
			List.RemoveAt(iIndex);

			return cOld;
		}

		public bool Contains(NWN2.Data.Templates.NWN2SoundEntry cClass)
		{
			return List.Contains(cClass);
		}

		public NWN2.Data.Templates.NWN2SoundEntry this[int iIndex]
		{
			// Uses "as", so an element of another type yields null instead of throwing.
			get { return List[iIndex] as NWN2.Data.Templates.NWN2SoundEntry; }
		}
	}
}

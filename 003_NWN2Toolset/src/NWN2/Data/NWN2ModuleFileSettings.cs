using System;

using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Journal;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// Name and type of the journal file in a module folder (the same as a campaign's).
	/// </summary>
	public class JournalSettings
	{
		public static readonly JournalSettings Default = new JournalSettings();

		public string JournalFileNameLeaf
		{
			get { return NWN2Journal.JOURNAL_GFF_FILENAME; }
		}

		public string JournalFileName
		{
			get { return NWN2Journal.JOURNAL_GOLD_FIELD_NAME; }
		}

		public string JournalResourceType
		{
			get { return NWN2Journal.JOURNAL_FILE_EXTENSION; }
		}
	}

	/// <summary>
	/// Name and type of the faction file in a module folder.
	/// </summary>
	public class FactionsSettings
	{
		public static readonly FactionsSettings Default = new FactionsSettings();

		public string FactionFileNameLeaf
		{
			get { return FactionFileName + "." + FactionResourceType; }
		}

		public string FactionFileName
		{
			get { return "factions"; }
		}

		public string FactionResourceType
		{
			get { return "fac"; }
		}
	}

	/// <summary>
	/// Resource types of the module resource kinds, the keys of NWN2ToolsetMainForm.MODExtList.
	/// </summary>
	public static class NWN2ResourceTypes
	{
		public static readonly ushort Type_ARE = BWResourceTypes.GetResourceType("ARE");
		public static readonly ushort Type_DLG = BWResourceTypes.GetResourceType("DLG");
		public static readonly ushort Type_NSS = BWResourceTypes.GetResourceType("NSS");
	}
}

/*
 * Holds the string literals that name the module information file's type, its field labels and the
 * resource type names those fields refer to. Nothing here computes or keeps state: every member is
 * a compile-time string constant, and C# puts each value directly at the place that uses it. The
 * file type sits in its own small class, and the field labels share the second class with three
 * resource type names.
 */
using System;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// File type of the module information file.
	/// </summary>
	internal static class NWN2ModuleInformationFileType
	{
		/// <summary>
		/// Keep the trailing space: the value is four characters long, and a trimmed "IFO" is a
		/// different string that would not compare equal to it.
		/// </summary>
		public const string FILE_TYPE_IFO = "IFO ";
	}

	/// <summary>
	/// Field labels of the module information file, and the resource type names it looks scripts,
	/// areas and movies up by.
	/// </summary>
	internal static class NWN2ModuleInformationLabels
	{
		/// <summary>
		/// ARE, BIK and NSS are resource type names, unlike the field labels around them, while
		/// RESREF at the end is a field label despite its short name.
		/// </summary>
		public const string ARE = "ARE";
		public const string BIK = "BIK";
		/// <summary>
		/// These two values differ only by the final "s", so the two constants are easy to swap by
		/// mistake.
		/// </summary>
		public const string CACHEDSCRIPTS = "CachedScripts";
		public const string CACHEDSCRIPTS_SCRIPT = "CachedScript";
		public const string EXPANSIONPACK_NWN1 = "ExpansionPack1";
		public const string EXPANSIONPACK_NWN2 = "ExpansionPack2";
		public const string MODULEINFORMATION_AREALIST = "AreaList";
		public const string MODULEINFORMATION_ACQUIRESCRIPT = "OnAcquireItem";
		public const string MODULEINFORMATION_ACTIVATEITEMSCRIPT = "OnActivateItem";
		public const string MODULEINFORMATION_CAMPAIGNID = "ModCampaignid";
		public const string MODULEINFORMATION_CLIENTENTERSCRIPT = "OnClientEnter";
		public const string MODULEINFORMATION_CLIENTLEAVESCRIPT = "OnClientLeave";
		public const string MODULEINFORMATION_CUSTOMTLK_STR_REF = "CustomTlk";
		public const string MODULEINFORMATION_CUTSCENEABORTSCRIPT = "OnCutsceneAbort";
		public const string MODULEINFORMATION_CUTSCENEENVUSED = "CutsceneEnvUsed";
		public const string MODULEINFORMATION_DAWNHOUR = "ModDawnhour";
		public const string MODULEINFORMATION_DESCRIPTION = "ModDescription";
		public const string MODULEINFORMATION_DUSKHOUR = "ModDuskhour";
		public const string MODULEINFORMATION_ENTRY_AREA = "ModEntryArea";
		public const string MODULEINFORMATION_ENTRY_DIR_X = "ModEntryDirX";
		public const string MODULEINFORMATION_ENTRY_DIR_Y = "ModEntryDirY";
		public const string MODULEINFORMATION_ENTRY_X = "ModEntryX";
		public const string MODULEINFORMATION_ENTRY_Y = "ModEntryY";
		public const string MODULEINFORMATION_ENTRY_Z = "ModEntryZ";
		public const string MODULEINFORMATION_EQUIPSCRIPT = "OnEquipItem";
		public const string MODULEINFORMATION_EXPANSIONLIST = "ModExpansionlist";
		public const string MODULEINFORMATION_EXPANSIONSSELECTED = "ExpansionsSel";
		public const string MODULEINFORMATION_FORCEPAUSE_TRAP = "ForcePauseTrap";
		/// <summary>
		/// ModHak and ModHaklist are separate labels, as are ModExpansionlist and ExpansionsSel
		/// above.
		/// </summary>
		public const string MODULEINFORMATION_HAK = "ModHak";
		public const string MODULEINFORMATION_HAKLIST = "ModHaklist";
		public const string MODULEINFORMATION_HEARTBEATSCRIPT = "OnHeartbeat";
		/// <summary>
		/// The minimum game version has two labels, MinGameVer and MinGameVerStr.
		/// </summary>
		public const string MODULEINFORMATION_MINGAMEVERSION = "MinGameVer";
		public const string MODULEINFORMATION_MINGAMEVERSIONSTR = "MinGameVerStr";
		public const string MODULEINFORMATION_MINORVERSION = "ModMinorversion";
		public const string MODULEINFORMATION_MODID = "Mod_ID";
		public const string MODULEINFORMATION_MODLOADSCRIPT = "OnModuleLoad";
		public const string MODULEINFORMATION_MODSTARTSCRIPT = "OnModuleStart";
		public const string MODULEINFORMATION_NAME = "ModName";
		public const string MODULEINFORMATION_PCLOADINGSCRIPT = "OnPCLoaded";
		/// <summary>
		/// PLAYERDIEINGSCRIPT holds "OnPlayerDeath" and PLAYERDYINGSCRIPT holds "OnPlayerDying":
		/// the names are nearly the same, but the labels differ.
		/// </summary>
		public const string MODULEINFORMATION_PLAYERDIEINGSCRIPT = "OnPlayerDeath";
		public const string MODULEINFORMATION_PLAYERDYINGSCRIPT = "OnPlayerDying";
		public const string MODULEINFORMATION_PLAYERLEVELSCRIPT = "OnPlayerLevel";
		public const string MODULEINFORMATION_PLAYERRESTSCRIPT = "OnPlayerRest";
		/// <summary>
		/// PLAYERUNEQUIPSCRIPT ("OnPlayerUnequip") and UNEQUIPSCRIPT ("OnUnequipItem") are two
		/// distinct labels.
		/// </summary>
		public const string MODULEINFORMATION_PLAYERUNEQUIPSCRIPT = "OnPlayerUnequip";
		public const string MODULEINFORMATION_SCRIPTCHAT = "OnChat";
		public const string MODULEINFORMATION_STARTDAY = "ModStartday";
		public const string MODULEINFORMATION_STARTMONTH = "ModStartmonth";
		public const string MODULEINFORMATION_STARTMOVIE = "ModStartmovie";
		public const string MODULEINFORMATION_STARTTIME = "ModStarttime";
		public const string MODULEINFORMATION_STARTYEAR = "ModStartyear";
		public const string MODULEINFORMATION_TAG = "ModTag";
		public const string MODULEINFORMATION_UNACQUIRESCRIPT = "OnUnacquireItem";
		public const string MODULEINFORMATION_UNEQUIPSCRIPT = "OnUnequipItem";
		public const string MODULEINFORMATION_USERDEFINEDEVENTSCRIPT = "OnUserDefined";
		public const string MODULEINFORMATION_WEBSITE = "ModWebsite";
		public const string MODULEINFORMATION_XPSCALE = "ModXpscale";
		public const string NSS = "NSS";
		public const string NSS_VARIABLES = "VarTable";
		public const string RESREF = "AreaResRef";
	}
}

using System;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// Label of the localized name an encounter saves with its object data.
	/// </summary>
	internal static class NWN2Constants
	{
		public const string LocalizedNameLabel = "LocalizedName";
	}

	/// <summary>
	/// Label of the localized name a placed effect saves with its object data.
	/// </summary>
	internal static class NWN2Object
	{
		public const string LocalizedNameLabel = "LocalizedName";
	}

	/// <summary>
	/// Struct types of the lists an encounter instance saves.
	/// </summary>
	internal enum GIT_StructTypes : uint
	{
		Geometry = 1,
		SpawnPoint = 2,
	}

	/// <summary>
	/// The encounter difficulty table.
	/// </summary>
	internal static class NWN2GameEncounter
	{
		public const string DifficultyTable = "encdifficulty";
	}

	/// <summary>
	/// Columns of the encounter difficulty table: the shown name and the saved value.
	/// </summary>
	internal static class NWN2EncounterPropEditor
	{
		public const string EncounterIndexColumn = "Name";
		public const string EncounterIdColumn = "Value";
	}

	internal static class NWN2GlobalEncounterConstants
	{
		/// <summary>
		/// Field labels of the encounter data.
		/// </summary>
		internal static class EncounterTemplateFieldNames
		{
			public const string Active = "Active";
			public const string EncounterCreatureList = "CreatureList";
			public const string EncounterDifficulty = "Difficulty";
			public const string EncounterDifficultyIndex = "DifficultyIndex";
			public const string EncounterFaction = "Faction";
			public const string EncounterMaxCreatures = "MaxCreatures";
			public const string EncounterMinCreatures = "MinCreatures";
			public const string EncounterOnEntered = "OnEntered";
			public const string EncounterOnExhausted = "OnExhausted";
			public const string EncounterOnExit = "OnExit";
			public const string EncounterOnHeartbeat = "OnHeartbeat";
			public const string EncounterOnUserDefined = "OnUserDefined";
			public const string EncounterPlayerOnly = "PlayerOnly";
			public const string EncounterRecEnabled = "Reset";
			public const string EncounterRecTime = "ResetTime";
			public const string EncounterRecTimes = "Respawns";
			public const string EncounterSpawnOption = "SpawnOption";
			public const string EncounterSpawnStyle = "SpawnStyle";
		}
	}

	/// <summary>
	/// Field labels of a sound instance: its position and whether it was placed by hand.
	/// </summary>
	internal static class NWN2SoundInstanceFile
	{
		internal static class S
		{
			public const string POSX = "XPosition";
			public const string POSY = "YPosition";
			public const string POSZ = "ZPosition";
			public const string MANUALLY_PLACED = "ManuallyPlaced";
		}
	}
}

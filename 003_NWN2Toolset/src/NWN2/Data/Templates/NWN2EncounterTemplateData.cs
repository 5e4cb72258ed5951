/*
 * Holds an encounter's settings as public fields and copies them to and from a GFF struct.
 * SaveIntoGFFStruct appends one field per setting, plus a list with one struct per creature.
 * LoadFromGFFStruct reads the same field names back, using a default when a field is absent.
 * Difficulty is saved twice, as its row index and as the value from the difficulty table's id
 * column, but loading reads only the index. Neither method reads bIsBlueprint.
 */
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using Microsoft.DirectX;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Blueprints;


namespace NWN2Toolset.NWN2.Data.Templates
{
    /// <summary>
    /// The field initializers give a new encounter Active true, FactionID 1, the Spawn_Dynamic
    /// style and a Difficulty bound to the difficulty table. Loading overwrites every one of these
    /// fields.
    /// </summary>
    [Serializable]
    public class NWN2EncounterTemplateData
    {
        /// <summary>
		/// is the encounter active when it starts?
		/// </summary>
		public bool Active = true;

        /// <summary>
		/// The creatures in this encounter
		/// </summary>
		public NWN2EncounterCreatureCollection Creatures = new NWN2EncounterCreatureCollection();

        /// <summary>
		/// The max # of creatures to spawn
		/// </summary>
		public int MaxCreatures;

        /// <summary>
		/// The script that is run when the encounter is triggered
		/// </summary>
		public IResourceEntry OnEntered;

        /// <summary>
		/// The script that is run when the encounter is exhausted
		/// </summary>
		public IResourceEntry OnExhausted;

        /// <summary>
		/// the script that is run when the player exits the encounter
		/// </summary>
		public IResourceEntry OnExit;

        /// <summary>
		/// the script that is run when the encounter heartbeat
		/// </summary>
		public IResourceEntry OnHeartbeat;

        /// <summary>
		/// the script that runs on user-defined events
		/// </summary>
		public IResourceEntry OnUserDefined;

        /// <summary>
		/// Can only players trigger the encounter?
		/// </summary>
		public bool PlayerOnly;

        /// <summary>
		/// The referenced  difficulty
		/// </summary>
		public TwoDAReference Difficulty = new TwoDAReference(NWN2GameEncounter.DifficultyTable, NWN2EncounterPropEditor.EncounterIndexColumn, true);

        /// <summary>
		/// The minimum # of creatures required to spawn
		/// </summary>
        public int MinimumNumberOfCreatures;

        /// <summary>
		/// The faction ID
		/// </summary>
        public UInt32 FactionID = 1;

        /// <summary>
		/// Can the encounter retrigger as often as it needs to?
		/// </summary>
		public bool AutoReset;

        /// <summary>
		/// How many seconds until the encounter can retrigger itself 
		/// </summary>
		public int AutoResetDelay;

        /// <summary>
		/// How many times to retrigger?
		/// </summary>
		public int AutoResetCount;

        /// <summary>
        /// Spawn only once flag
        /// </summary>
        public bool SpawnOnce;

        /// <summary>
        /// Spawn Style
        /// </summary>
        public NWN2Game.NWN2_EncounterSpawnStyle SpawnStyle = NWN2Game.NWN2_EncounterSpawnStyle.Spawn_Dynamic;

        /// <summary>
        /// Encounter Constructor
        /// </summary>
        public NWN2EncounterTemplateData()
        {
        }

        /// <summary>
        /// Only appends fields to cStruct. Any fields already in it are not removed here.
        /// </summary>
        public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // Flags are stored as the byte 1 or 0. On load, any nonzero byte counts as true.
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.Active, (byte)(Active ? 1 : 0)));
            // Each creature saves itself into its own struct, in collection order, and loading
            // adds them back in that same order.
            GFFList pList = new GFFList();
            foreach (NWN2EncounterCreatureInfo eci in Creatures)
            {
                pList.StructList.Add(eci.SaveToStruct());
            }
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterCreatureList, pList));

            // The difficulty table is fetched from the 2DA manager on every save, so that the id
            // column below can be read.
            TwoDAFile pDifficultiesTable = TwoDAManager.Instance.Get(new OEIResRef(NWN2GameEncounter.DifficultyTable));

            // Reads the id-column cell of the selected row and parses it as an integer with
            // invariant culture. For example, if row 2 holds "5", EncounterDifficulty is 5 and
            // EncounterDifficultyIndex is 2. If the cell is not numeric, int.Parse throws and
            // cStruct keeps only the fields added before this line.
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterDifficulty, int.Parse(pDifficultiesTable[NWN2EncounterPropEditor.EncounterIdColumn][Difficulty.Row], System.Globalization.NumberFormatInfo.InvariantInfo)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterDifficultyIndex, Difficulty.Row));

            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterFaction, FactionID));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterMaxCreatures, MaxCreatures));
            // The five scripts are written as resrefs only, with no resource type. Loading looks
            // each one up again as an NCS resource.
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnEntered, ResourceEntry.SafeResRef(OnEntered)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnExhausted, ResourceEntry.SafeResRef(OnExhausted)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnExit, ResourceEntry.SafeResRef(OnExit)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnHeartbeat, ResourceEntry.SafeResRef(OnHeartbeat)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnUserDefined, ResourceEntry.SafeResRef(OnUserDefined)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterPlayerOnly, (byte)(PlayerOnly ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterMinCreatures, MinimumNumberOfCreatures));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecEnabled, (byte)(AutoReset ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecTime, AutoResetDelay));
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecTimes, AutoResetCount));
            // SpawnOnce is written as an int rather than a byte like the other flags, and loading
            // reads it with GetIntSafe to match.
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterSpawnOption, SpawnOnce ? 1 : 0));
            // The spawn style is stored as its underlying int. Loading casts it back without a
            // range check, so an unknown number becomes an unnamed enum value.
            cStruct.Fields.Add(GFFField.CreateGFFField(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterSpawnStyle, (int)SpawnStyle));
        }

        /// <summary>
        /// Every read uses a Safe getter with a default of 0. A struct that lacks a field therefore
        /// yields 0 or false rather than the initializer value. For example, FactionID becomes 0,
        /// not 1.
        /// </summary>
        public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            Active = (cStruct.GetByteSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.Active, 0) != 0);

            // Clearing first means loading into an object that already holds creatures replaces
            // them instead of adding duplicates.
            Creatures.Clear();
            GFFList pList = cStruct.GetListSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterCreatureList);
            foreach (GFFStruct pCreatureStruct in pList.StructList)
            {
                // Each creature struct is turned back into a creature entry through
                // CreateFromStruct.
                Creatures.Add(NWN2EncounterCreatureInfo.CreateFromStruct(pCreatureStruct));
            }
            
            // Only the row index is restored. The EncounterDifficulty value written by
            // SaveIntoGFFStruct is not read here.
            Difficulty.Row = cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterDifficultyIndex, 0);
            FactionID = cStruct.GetDwordSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterFaction, 0);
            MaxCreatures = cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterMaxCreatures, 0);
            // Each script resref is looked up in the resource manager as an NCS resource, and the
            // returned entry is stored.
            OnEntered = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnEntered), BWResourceTypes.GetResourceType("NCS"));
            OnExhausted = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnExhausted), BWResourceTypes.GetResourceType("NCS"));
            OnExit = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnExit), BWResourceTypes.GetResourceType("NCS"));
            OnHeartbeat = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnHeartbeat), BWResourceTypes.GetResourceType("NCS"));
            OnUserDefined = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterOnUserDefined), BWResourceTypes.GetResourceType("NCS"));
            PlayerOnly = (cStruct.GetByteSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterPlayerOnly, 0) != 0);
            MinimumNumberOfCreatures = cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterMinCreatures, 0);
            AutoReset = (cStruct.GetByteSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecEnabled, 0) != 0);
            AutoResetDelay = cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecTime, 0);
            AutoResetCount = cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterRecTimes, 0);
            SpawnOnce = (cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterSpawnOption, 0) != 0);
            SpawnStyle = (NWN2Game.NWN2_EncounterSpawnStyle)cStruct.GetIntSafe(NWN2GlobalEncounterConstants.EncounterTemplateFieldNames.EncounterSpawnStyle, 0);
        }


    }
}

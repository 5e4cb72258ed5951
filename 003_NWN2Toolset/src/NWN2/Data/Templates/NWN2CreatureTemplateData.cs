/*
 * Holds the editable data of a creature template and converts it to and from a GFF struct.
 * SaveIntoGFFStruct writes each value under a fixed key and expands every collection into a GFF
 * list of structs. LoadFromGFFStruct reads the same keys back with a default for any missing
 * field, and clears and refills each collection so it can reload an existing object. Skills is
 * shared state: the constructor and the loader rebuild it with one entry per row of the 2DA table
 * that GenerateSkillInfo fetches, and saved ranks are matched to it by list position. GetStatsCore
 * copies abilities, race, classes, feats, skill ranks and known spells into a new
 * NWN2_CreatureStatsCore.
 */
using System;
using OEIShared.Utils;
using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.IO.GFF;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Plain data holder whose public fields are filled either by field initializers or by
	/// LoadFromGFFStruct; several initializer defaults differ from the defaults the loader uses for
	/// absent keys, so a fresh object and one loaded from an empty struct are not equal.
	/// </summary>
	[Serializable]
	public class NWN2CreatureTemplateData
	{
		#region Member Variables
		public byte AppearanceFacialHair;

		/// <summary>
		/// Starts at 1 here, but LoadFromGFFStruct falls back to 0 when the key is absent, so the
		/// value depends on how the object was produced.
		/// </summary>
		public byte AppearanceHair = 1;

		/// <summary>
		/// Same split as AppearanceHair: 1 for a new object, 0 after loading a struct without this
		/// key.
		/// </summary>
		public byte AppearanceHead = 1;

		public bool CanTalkToNonPlayerOwnedCreatures;

		public float ChallengeRating;

		/// <summary>
		/// Saved as a list of structs made by NWN2ClassInfo.SaveToStruct; GetStatsCore reads
		/// classes by index, so list order is the class slot order.
		/// </summary>
		public NWN2ClassInfoCollection Classes = new NWN2ClassInfoCollection();

		public IResourceEntry Conversation;

		/// <summary>
		/// Written as an unsigned 32-bit value and read back with GetDwordSafe, so the full uint
		/// range round-trips.
		/// </summary>
		public uint DecayTime;

		public string Deity = string.Empty;

		public bool Disarmable;

		/// <summary>
		/// No GFF field is written or read for this collection in this file.
		/// </summary>
		public NWN2EquipmentSlotCollection EquippedItems = new NWN2EquipmentSlotCollection();

		public CreatureGender Gender;

		/// <summary>
		/// Written and read as a single byte; with LawfulChaotic it is stored as a raw byte, not
		/// through a 2DA reference.
		/// </summary>
		public byte GoodEvil;

		public bool Immortal;

		public bool IsSpirit;

		/// <summary>
		/// Written as a byte flag; on load an absent key defaults to 1, so a struct lacking it
		/// yields a destroyable creature.
		/// </summary>
		public bool Destroyable;

		public bool Raisable;

		public bool DeadSelectable;

		public byte LawfulChaotic;

		public bool LootableCorpse;

		public byte NaturalAC;

		public bool NoPermanentDeath;

		public bool Plot;

		public IResourceEntry OnPhysicalAttacked;

		public IResourceEntry OnDamaged;

		public IResourceEntry OnDeath;

		public IResourceEntry OnConversation;

		public IResourceEntry OnInventoryDisturbed;

		public IResourceEntry OnEndCombatRound;

		public IResourceEntry OnHeartbeat;

		public IResourceEntry OnBlocked;

		public IResourceEntry OnPerception;

		public IResourceEntry OnRested;

		public IResourceEntry OnSpawnIn;

		public IResourceEntry OnSpellCastAt;

		public IResourceEntry OnUserDefined;

		public IResourceEntry CustomPortrait;

		/// <summary>
		/// Each TwoDAReference is built with the table and column given by its first two
		/// constructor arguments; save and load move only the row number, at the width chosen per
		/// field (RowByte, RowWORD or Row).
		/// </summary>
		public TwoDAReference PerceptionRange = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓛᓊᓗᓐᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true);

		public short FortitudeSaveBonus;

		/// <summary>
		/// New templates start in faction 2; LoadFromGFFStruct replaces this with 0 when the key is
		/// missing.
		/// </summary>
		public ushort FactionID = 2;

		/// <summary>
		/// On load, every feat entry is rebuilt with the same table and column arguments as this
		/// initializer, so both places must change together.
		/// </summary>
		public TwoDAReferenceCollection Feats = new TwoDAReferenceCollection(Demeanor.StringEncryptor.ᐁ("ᓏᓎᓊᓝ"), Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝ"), true);

		public OEIExoLocString FirstName = new OEIExoLocString();

		public OEIExoLocString LastName = new OEIExoLocString();

		public TwoDAReference Race = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓛᓊᓌᓒᓊᓕᓝᓢᓙᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᒷᓊᓖᓎ"), true);

		public short ReflexSaveBonus;

		public NWN2SkillCollection Skills = new NWN2SkillCollection();

		public NWN2SpecialAbilityCollection SpecialAbilities = new NWN2SpecialAbilityCollection();

		public TwoDAReference StartingPackage = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓙᓊᓌᓔᓊᓐᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true);

		public TwoDAReference Subrace = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓛᓊᓌᓒᓊᓕᓜᓞᓋᓝᓢᓙᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true);

		public TwoDAReference Tail = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓝᓊᓒᓕᓖᓘᓍᓎᓕ"), Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛᓒᓗᓐᒻᓎᓏ"), true);

		public TwoDAReference WalkRate = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓌᓛᓎᓊᓝᓞᓛᓎᓜᓙᓎᓎᓍ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true);

		public TwoDAReference Wings = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓠᓒᓗᓐᓖᓘᓍᓎᓕ"), Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛᓒᓗᓐᒻᓎᓏ"), true);

		public short WillSaveBonus;

		public TwoDAReference BodyBag = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓋᓘᓍᓢᓋᓊᓐ"), Demeanor.StringEncryptor.ᐁ("ᒷᓊᓖᓎ"), true);

		/// <summary>
		/// Each of the six ability scores starts at 8 for a new object but loads as 0 when its key
		/// is absent.
		/// </summary>
		public byte Charisma = 8;

		/// <summary>
		/// The three hit point values are saved and loaded independently under separate keys; no
		/// code here derives one from another.
		/// </summary>
		public short CharsheetHitPoints;

		public short CurrentHitPoints;

		public short BaseHitPoints;

		/// <summary>
		/// The load loop builds each entry with the same constructor arguments as this initializer;
		/// keep them in step.
		/// </summary>
		public TwoDAReferenceCollection Templates = new TwoDAReferenceCollection(Demeanor.StringEncryptor.ᐁ("ᓌᓛᓝᓎᓖᓙᓕᓊᓝᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒻᒮᒯ"), true);

		public byte Constitution = 8;

		public byte Dexterity = 8;

		/// <summary>
		/// Defaults to 0 here, but the loader uses 1.0f when the key is absent.
		/// </summary>
		public float DesignerXPMod;

		/// <summary>
		/// Both shadow settings are stored as their enum value cast to a byte; an absent key loads
		/// as 1, not as this initializer's enum member.
		/// </summary>
		public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;

		public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

		public IResourceEntry AppearanceSEF = null;

		/// <summary>
		/// Stored as a byte cast of the enum; an absent key loads as 0.
		/// </summary>
		public CreatureBumpState m_eBumpState;

		public byte Intelligence = 8;

		public byte Wisdom = 8;

		/// <summary>
		/// Each tint is saved inside an extra wrapper struct rather than directly under its own
		/// key; load unwraps the same two levels.
		/// </summary>
		public OEITintSet HeadTint = new OEITintSet();

		public OEITintSet HairTint = new OEITintSet();

		public bool NeverShowArmor = false;

		public bool AlwaysPerceivable = false;

		public bool ScriptHidden;

		/// <summary>
		/// True for a new object and also true when the key is absent on load, because the loader's
		/// default is 1.
		/// </summary>
		public bool DisableAIWhileHidden = true;

		public byte Strength = 8;

		public bool ConversationInterruptible;

		/// <summary>
		/// The row is saved and loaded as a 16-bit WORD, wider than the byte used for Race or Tail.
		/// </summary>
		public TwoDAReference AppearanceType = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓊᓙᓙᓎᓊᓛᓊᓗᓌᓎ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"), true);

		public NWN2DmgReductionCollection DmgReductions = new NWN2DmgReductionCollection();

		public bool NeverDrawHelmet;

		/// <summary>
		/// FamiliarType and AnimalCompanionType round-trip their full int Row, not a truncated byte
		/// or WORD.
		/// </summary>
		public TwoDAReference FamiliarType = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓑᓎᓗᓈᓏᓊᓖᓒᓕᓒᓊᓛ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒻᒮᒯ"), true);

		public TwoDAReference AnimalCompanionType = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓑᓎᓗᓈᓌᓘᓖᓙᓊᓗᓒᓘᓗ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒻᒮᒯ"), true);

		public string FamiliarName = string.Empty;

		public string AnimalCompanionName = string.Empty;

		public string ConjureSoundTag = string.Empty;

		public TwoDAReference SoundSetFile = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓘᓞᓗᓍᓜᓎᓝ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒻᒮᒯ"), true);
		#endregion

		#region ISaveable Members

		/// <summary>
		/// Skills must be populated before anything indexes it, so the constructor fills it at
		/// once; this requires TwoDAManager to supply the table GenerateSkillInfo asks for.
		/// </summary>
		public NWN2CreatureTemplateData()
		{
			GenerateSkillInfo();
		}

		/// <summary>
		/// Appends fields to cStruct without clearing it first, so passing a struct that already
		/// holds these keys adds further fields. Every key written here is the key
		/// LoadFromGFFStruct reads, and the value type written (byte, int, short, WORD, float,
		/// list, struct) must match the getter used there, or the value comes back as the getter's
		/// default. bIsBlueprint does not affect the output.
		/// </summary>
		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            // This first field is always written with the constant 1; LoadFromGFFStruct does not
            // read it back.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓛᓎᓊᓝᓞᓛᓎᒿᓎᓛᓜᓒᓘᓗ"), 1));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒽᓢᓙᓎ"), AppearanceType.RowWORD));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒱᓎᓊᓍ"), AppearanceHead));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒱᓊᓒᓛ"), AppearanceHair));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒯᒱᓊᓒᓛ"), AppearanceFacialHair));
            // ScriptHidden, CanTalkToNonPlayerOwnedCreatures, IsSpirit, DisableAIWhileHidden and
            // NeverDrawHelmet are written as int 0/1, while most other flags are cast to byte; the
            // loader reads each with the matching int or byte getter.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒱᓒᓍᓍᓎᓗ"), this.ScriptHidden ? 1 : 0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓕᓔᒹᓕᓊᓢᓎᓛᒸᓠᓗ"), this.CanTalkToNonPlayerOwnedCreatures ? 1 : 0));
            // Only the row number is written, narrowed to a byte, so a BodyBag row above 255
            // cannot be stored here.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒫᓘᓍᓢᒫᓊᓐ"), BodyBag.RowByte));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓑᓊ"), Charisma));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓑᓊᓕᓕᓎᓗᓐᓎᒻᓊᓝᓒᓗᓐ"), ChallengeRating));
				// Each class is serialised by NWN2ClassInfo itself; this method only collects the
				// returned structs in collection order.
				GFFList clsList = new GFFList();
				foreach (NWN2ClassInfo class_info in this.Classes)
				{
					clsList.StructList.Add(class_info.SaveToStruct());
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓕᓊᓜᓜᒵᓒᓜᓝ"), clsList));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗ"), Constitution));
            // Resource entries are stored by resref only; the loader later resolves that resref
            // back to an entry through ResourceManager with a fixed resource type.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗ"), ResourceEntry.SafeResRef(Conversation)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓌᓊᓢᒽᓒᓖᓎ"), DecayTime));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓒᓝᓢ"), Deity));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓡ"), Dexterity));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓒᓜᓊᓛᓖᓊᓋᓕᓎ"), (byte)(Disarmable ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭ"), FactionID));
				// Each feat becomes a one-field struct holding its WORD row, with struct type 1;
				// an empty Feats collection still writes an empty list.
				GFFList feats = new GFFList();
				foreach (TwoDAReference feat in this.Feats)
				{
					GFFStruct s = new GFFStruct();
                    s.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝ"), feat.RowWORD));
					s.StructType = 1;

					feats.StructList.Add(s);
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝᒵᓒᓜᓝ"), feats));
            // The localized name objects are passed straight to the field factory; load replaces
            // the FirstName and LastName objects instead of filling the existing ones.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓒᓛᓜᓝᒷᓊᓖᓎ"), FirstName));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓏᓘᓛᓝᓋᓘᓗᓞᓜ"), FortitudeSaveBonus));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓗᓍᓎᓛ"), (byte)Gender));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒰᓘᓘᓍᒮᓟᓒᓕ"), GoodEvil));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝ"), Intelligence));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓛᓞᓙᓝᓊᓋᓕᓎ"), (byte)(ConversationInterruptible ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒭᓎᓜᓝᓛᓘᓢᓊᓋᓕᓎ"), (byte)(Destroyable ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒲᓖᓖᓘᓛᓝᓊᓕ"), (byte)(Immortal ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒻᓊᓒᓜᓎᓊᓋᓕᓎ"), (byte)(Raisable ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓊᓍᒼᓎᓕᓎᓌᓝᓊᓋᓕᓎ"), (byte)(DeadSelectable ? 1 : 0)));
            // A constant zero byte is written for this key whatever the object's state, and the
            // loader does not read it.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒹᒬ"), (byte)0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓊᓜᓝᒷᓊᓖᓎ"), LastName));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓊᓠᓏᓞᓕᒬᓑᓊᓘᓝᓒᓌ"), LawfulChaotic));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓘᓝᓊᓋᓕᓎ"), (byte)(LootableCorpse ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒷᓊᓝᓞᓛᓊᓕᒪᒬ"), NaturalAC));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒷᓘᒹᓎᓛᓖᒭᓎᓊᓝᓑ"), (byte)(NoPermanentDeath ? 1 : 0)));
            // PerceptionRange, Race, Subrace, Tail, Wings, StartingPackage and BodyBag are written
            // as byte rows; the loader reads them back with GetByteSafe under the same keys.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓎᓛᓌᓎᓙᓝᓒᓘᓗᒻᓊᓗᓐᓎ"), PerceptionRange.RowByte));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓕᓘᓝ"), (byte)(Plot ? 1 : 0)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓌᓎ"), Race.RowByte));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓙᓒᓛᓒᓝᒸᓟᓎᓛᓛᓒᓍᓎ"), IsSpirit ? 1 : 0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓛᓎᓏᓋᓘᓗᓞᓜ"), ReflexSaveBonus));
            // The thirteen script hooks follow one pattern: resref under its own key, resolved on
            // load with a single shared resource type.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒪᓝᓝᓊᓌᓔᓎᓍ"), ResourceEntry.SafeResRef(OnPhysicalAttacked)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓊᓖᓊᓐᓎᓍ"), ResourceEntry.SafeResRef(OnDamaged)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓎᓊᓝᓑ"), ResourceEntry.SafeResRef(OnDeath)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓒᓊᓕᓘᓐᓞᓎ"), ResourceEntry.SafeResRef(OnConversation)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓒᓜᓝᓞᓛᓋᓎᓍ"), ResourceEntry.SafeResRef(OnInventoryDisturbed)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒮᓗᓍᒻᓘᓞᓗᓍ"), ResourceEntry.SafeResRef(OnEndCombatRound)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒱᓎᓊᓛᓝᓋᓎᓊᓝ"), ResourceEntry.SafeResRef(OnHeartbeat)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒸᓗᒫᓕᓘᓌᓔᓎᓍ"), ResourceEntry.SafeResRef(OnBlocked)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒸᓗᒷᓘᓝᓒᓌᓎ"), ResourceEntry.SafeResRef(OnPerception)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒻᓎᓜᓝᓎᓍ"), ResourceEntry.SafeResRef(OnRested)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒼᓙᓊᓠᓗ"), ResourceEntry.SafeResRef(OnSpawnIn)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒼᓙᓎᓕᓕᒪᓝ"), ResourceEntry.SafeResRef(OnSpellCastAt)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒾᓜᓎᓛᒭᓎᓏᓒᓗᓎ"), ResourceEntry.SafeResRef(OnUserDefined)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓡᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), CharsheetHitPoints));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓞᓛᓛᓎᓗᓝᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), CurrentHitPoints));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), BaseHitPoints));
				// Skill structs carry only the rank, not the skill id, so an entry's position in
				// this list is its identity; ranks from Skills[0], Skills[1], ... land at list
				// indexes 0, 1, ..., and the loader maps them back by that index.
				GFFList skills = new GFFList();
				foreach (NWN2SkillInfo skill in this.Skills)
				{
					GFFStruct s = new GFFStruct();
                    s.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓔ"), skill.Rank));
					skills.StructList.Add(s);
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓔᓒᓕᓕᒵᓒᓜᓝ"), skills));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍᒼᓎᓝᒯᓒᓕᓎ"), SoundSetFile.RowWORD));
				// Special abilities are serialised by NWN2SpecialAbilityInfo.SaveToStruct, in
				// collection order.
				GFFList specab = new GFFList();
				foreach (NWN2SpecialAbilityInfo special_attack in this.SpecialAbilities)
				{
					specab.StructList.Add(special_attack.SaveToStruct());
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓙᓎᓌᒪᓋᓒᓕᓒᓝᓢᒵᓒᓜᓝ"), specab));
                // Written as a float; an object saved with the field initializer value 0 reloads
                // as 0, while a struct lacking the key loads as 1.0.
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓁᓙᒶᓘᓍ"), DesignerXPMod));
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓛᓝᓒᓗᓐᒹᓊᓌᓔᓊᓐᓎ"), StartingPackage.RowByte));
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛ"), Strength));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓞᓋᓛᓊᓌᓎ"), Subrace.RowByte));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓒᓕ"), Tail.RowByte));
				// Templates use struct type 5 per entry, unlike feats, which use type 1; each
				// holds a single WORD row.
				GFFList tmpl = new GFFList();
				foreach (TwoDAReference template in this.Templates)
				{
					GFFStruct s = new GFFStruct();
                    s.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒲᒭ"), template.RowWORD));
					s.StructType = 5;
					tmpl.StructList.Add(s);
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒵᓒᓜᓝ"), tmpl));
                // WalkRate writes its full int Row, and the loader reads it with GetIntSafe to
                // match.
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓀᓊᓕᓔᒻᓊᓝᓎ"), WalkRate.Row));
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓠᓒᓕᓕᓋᓘᓗᓞᓜ"), WillSaveBonus));
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓗᓐᓜ"), Wings.RowByte));
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓜ"), Wisdom));
            // One temporary struct variable is reused, but a new GFFStruct is created before each
            // tint so the head and hair wrappers are separate objects.
            GFFStruct tmpStruct;
            tmpStruct = new GFFStruct();
            // The tint's own struct is nested one level inside a wrapper that is stored under the
            // head key; HairTint below repeats the same two-level layout under its own key.
            tmpStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓊᓋᓕᓎ"), this.HeadTint.SaveToStruct()));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓈᒱᓎᓊᓍ"), tmpStruct));
            tmpStruct = new GFFStruct();
            tmpStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓊᓋᓕᓎ"), this.HairTint.SaveToStruct()));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓈᒱᓊᓒᓛ"), tmpStruct));

            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᒼᒮᒯ"), ResourceEntry.SafeResRef(this.AppearanceSEF)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓒᓜᓊᓋᓕᓎᒪᒲᒱᓒᓍᓍᓎᓗ"), DisableAIWhileHidden ? 1 : 0));

			//  Damage Reduction array
			{
				// Each damage reduction is serialised by its own SaveToStruct; an empty collection
				// writes an empty list.
				GFFList DmgList = new GFFList();
				foreach (NWN2DmgReduction reduction in DmgReductions)
				{
					DmgList.StructList.Add(reduction.SaveToStruct());
				}
                cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓖᓐᒻᓎᓍᓞᓌᓝᓒᓘᓗ"), DmgList));
			}
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒷᓎᓟᓎᓛᒭᓛᓊᓠᒱᓎᓕᓖᓎᓝ"), NeverDrawHelmet ? 1 : 0));
            // Both shadow enums and the bump state are narrowed to a byte, so their values must
            // fit 0-255 to round-trip.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓛᓝᓛᒬᓊᓜᓝᓜᒼᓑᓊᓍᓘᓠ"), (byte)m_bCastsShadow));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓛᓝᓛᒻᓌᓟᒼᓑᓊᓍᓘᓠ"), (byte)m_bReceivesShadow));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒫᓞᓖᓙᒼᓝᓊᓝᓎ"), (byte)m_eBumpState));
            // FamiliarType and AnimalCompanionType are written with their full int Row, and their
            // name strings are written next to them.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓖᓒᓕᓒᓊᓛᒽᓢᓙᓎ"), FamiliarType.Row));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓖᓒᓕᓒᓊᓛᒷᓊᓖᓎ"), FamiliarName));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓖᓙᓊᓗᓒᓘᓗᒽᓢᓙᓎ"), AnimalCompanionType.Row));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓖᓙᓊᓗᓒᓘᓗᒷᓊᓖᓎ"), AnimalCompanionName));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓓᓞᓛᓎᒼᓘᓞᓗᓍᒽᓊᓐ"), ConjureSoundTag));
            // NeverShowArmor and AlwaysPerceivable are written as explicit byte 1 or 0 to match
            // the GetByteSafe calls on load.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒷᓎᓟᓎᓛᒼᓑᓘᓠᒪᓛᓖᓘᓛ"), NeverShowArmor ? (byte)1 : (byte)0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓕᓠᓢᓜᒹᓛᓌᓟᓋᓕ"), AlwaysPerceivable ? (byte)1 : (byte)0));
            // CustomPortrait is the last field written; the loader resolves it with its own
            // resource type, different from the script hooks.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒬᓞᓜᓝᓘᓖᒹᓘᓛᓝᓛᓊᓒᓝ"), ResourceEntry.SafeResRef(CustomPortrait)));
		}

		/// <summary>
		/// Overwrites every field this class persists, using each getter's fallback when a key is
		/// absent, so loading an empty struct resets the object to those fallbacks rather than to
		/// the field initializers. Collections are cleared before refilling, so calling it twice on
		/// one object does not duplicate entries. Keyed lookups make the order of most reads
		/// irrelevant; the exception is Skills, which must be regenerated before ranks are copied
		/// in. bIsBlueprint does not affect what is read.
		/// </summary>
		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            AppearanceType.RowWORD = cStruct.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒽᓢᓙᓎ"), 0);
            AppearanceHead = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒱᓎᓊᓍ"), 0);
            AppearanceHair = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒱᓊᓒᓛ"), 0);
            AppearanceFacialHair = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᓈᒯᒱᓊᓒᓛ"), 0);
            // Flags saved as int are read with GetIntSafe and any non-zero value counts as true,
            // so 2 or -1 also load as true.
            ScriptHidden = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒱᓒᓍᓍᓎᓗ"), 0) != 0;
            CanTalkToNonPlayerOwnedCreatures = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓕᓔᒹᓕᓊᓢᓎᓛᒸᓠᓗ"), 0) != 0;
            BodyBag.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒫᓘᓍᓢᒫᓊᓐ"), 0);
            Charisma = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓑᓊ"), 0);
            ChallengeRating = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓑᓊᓕᓕᓎᓗᓐᓎᒻᓊᓝᓒᓗᓐ"), 0.0f);

			// Classes is cleared before refilling, so a struct without the list leaves it empty
			// rather than keeping old classes.
			Classes.Clear();
            GFFList clsList = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓕᓊᓜᓜᒵᓒᓜᓝ"));

			foreach (GFFStruct s in clsList.StructList)
			{
				Classes.Add(NWN2ClassInfo.CreateFromStruct(s));
			}

            Constitution = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗ"), 0);
            // The stored resref is turned back into a resource entry via ResourceManager with a
            // fixed resource type; what comes back when no such resource exists depends on
            // ResourceManager.
            Conversation = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒭᒵᒰ")));
            CurrentHitPoints = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓞᓛᓛᓎᓗᓝᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), 0);
            DecayTime = cStruct.GetDwordSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓌᓊᓢᒽᓒᓖᓎ"), 0);
            // GetStringSafe is called without an explicit default; the value for a missing key
            // comes from that method.
            Deity = cStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓒᓝᓢ"));
            Dexterity = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓡ"), 0);
            Disarmable = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓒᓜᓊᓛᓖᓊᓋᓕᓎ"), 0)!=0;
            FactionID = cStruct.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭ"), 0);

			// Each loaded feat is a fresh TwoDAReference with the same table and column as the
			// Feats initializer; only the WORD row comes from the struct, 0 when the entry lacks
			// it.
			Feats.Clear();
            GFFList featList = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝᒵᓒᓜᓝ"));

			foreach (GFFStruct s in featList.StructList)
			{
				TwoDAReference feat = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓏᓎᓊᓝ"), Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝ"), true);
				feat.RowWORD = s.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓎᓊᓝ"), 0);
				Feats.Add(feat);
			}
            FirstName = cStruct.GetExoLocStringSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓒᓛᓜᓝᒷᓊᓖᓎ"));
            FortitudeSaveBonus = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᓏᓘᓛᓝᓋᓘᓗᓞᓜ"), 0);
            Gender = (CreatureGender)cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓗᓍᓎᓛ"), 0);
            GoodEvil = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒰᓘᓘᓍᒮᓟᓒᓕ"), 0);
            BaseHitPoints = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), 0);
            Intelligence = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝ"), 0);
            ConversationInterruptible = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓝᓎᓛᓛᓞᓙᓝᓊᓋᓕᓎ"), 0) != 0;
            Immortal = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒲᓖᓖᓘᓛᓝᓊᓕ"), 0) != 0;
            // The only flag in this block whose fallback is 1: a struct without this key loads
            // Destroyable as true.
            Destroyable = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒭᓎᓜᓝᓛᓘᓢᓊᓋᓕᓎ"), 1) != 0;
            Raisable = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓜᒻᓊᓒᓜᓎᓊᓋᓕᓎ"), 0) != 0;
            DeadSelectable = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓎᓊᓍᒼᓎᓕᓎᓌᓝᓊᓋᓕᓎ"), 0) != 0;
            LastName = cStruct.GetExoLocStringSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓊᓜᓝᒷᓊᓖᓎ"));
            LawfulChaotic = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓊᓠᓏᓞᓕᒬᓑᓊᓘᓝᓒᓌ"), 0);
            LootableCorpse = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓘᓝᓊᓋᓕᓎ"), 0) != 0;
            CharsheetHitPoints = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓡᒱᓒᓝᒹᓘᓒᓗᓝᓜ"), 0);
            NaturalAC = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒷᓊᓝᓞᓛᓊᓕᒪᒬ"), 0);
            NoPermanentDeath = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒷᓘᒹᓎᓛᓖᒭᓎᓊᓝᓑ"), 0) != 0;
            PerceptionRange.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓎᓛᓌᓎᓙᓝᓒᓘᓗᒻᓊᓗᓐᓎ"), 0);
            Plot = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓕᓘᓝ"), 0) != 0;
            Race.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓌᓎ"), 0);
            IsSpirit = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓙᓒᓛᓒᓝᒸᓟᓎᓛᓛᓒᓍᓎ"), 0) != 0;
            ReflexSaveBonus = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᓛᓎᓏᓋᓘᓗᓞᓜ"), 0);
			// OnPhysicalAttacked alone has a fixed fallback resref: it is replaced only when the
			// struct contains the key, while every other script hook takes whatever GetResRefSafe
			// returns for a missing key.
			OEIResRef ResRef = new OEIResRef(Demeanor.StringEncryptor.ᐁ("ᒷᓀᓈᒬᒛᓈᒭᒮᒯᒪᒾᒵᒽᒞ"));
            if (cStruct.Contains(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒪᓝᓝᓊᓌᓔᓎᓍ")))
			{
                ResRef = cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒪᓝᓝᓊᓌᓔᓎᓍ"));
			}
            // All script hooks are resolved with the same resource type, so changing it here means
            // changing it in each following line.
            OnPhysicalAttacked = ResourceManager.Instance.GetEntry(ResRef, BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnDamaged = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓊᓖᓊᓐᓎᓍ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnDeath = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓎᓊᓝᓑ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnConversation = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓒᓊᓕᓘᓐᓞᓎ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnInventoryDisturbed = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒭᓒᓜᓝᓞᓛᓋᓎᓍ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnEndCombatRound = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒮᓗᓍᒻᓘᓞᓗᓍ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnHeartbeat = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒱᓎᓊᓛᓝᓋᓎᓊᓝ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnBlocked = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒸᓗᒫᓕᓘᓌᓔᓎᓍ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnPerception = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒸᓗᒷᓘᓝᓒᓌᓎ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnRested = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒻᓎᓜᓝᓎᓍ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnSpawnIn = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒼᓙᓊᓠᓗ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnSpellCastAt = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒼᓙᓎᓕᓕᒪᓝ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            OnUserDefined = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓌᓛᓒᓙᓝᒾᓜᓎᓛᒭᓎᓏᓒᓗᓎ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            // The portrait is resolved with its own resource type, distinct from the one used for
            // the script hooks.
            CustomPortrait = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓞᓜᓝᓘᓖᒹᓘᓛᓝᓛᓊᓒᓝ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒽᒰᒪ")));

			// Skills is rebuilt before reading ranks, so each loaded rank lands on a freshly
			// numbered entry; any rank not present in the list stays at whatever NWN2SkillInfo's
			// constructor sets.
			GenerateSkillInfo();
            GFFList skllist = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓔᓒᓕᓕᒵᓒᓜᓝ"));

			// Ranks are copied by position: list entry i goes to Skills[i], so a saved list of
			// three structs sets the ranks of skills 0, 1 and 2 and leaves the rest untouched.
			for (int i = 0; i < skllist.StructList.Count; i++)
			{
                GFFStruct s = skllist[i];
                Skills[i].Rank = s.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒻᓊᓗᓔ"), 0);
			}
            SoundSetFile.RowWORD = cStruct.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍᒼᓎᓝᒯᓒᓕᓎ"), 0);

			// Special abilities are cleared and rebuilt, each created from its struct by
			// NWN2SpecialAbilityInfo.CreateFromStruct.
			SpecialAbilities.Clear();
            GFFList salist = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓙᓎᓌᒪᓋᓒᓕᓒᓝᓢᒵᓒᓜᓝ"));

			foreach (GFFStruct s in salist.StructList)
			{
				SpecialAbilities.Add(NWN2SpecialAbilityInfo.CreateFromStruct(s));
			}
            // Missing key yields 1.0f, not the field initializer's 0.
            DesignerXPMod = cStruct.GetFloatSafe(Demeanor.StringEncryptor.ᐁ("ᓁᓙᒶᓘᓍ"), 1.0f);
            StartingPackage.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓛᓝᓒᓗᓐᒹᓊᓌᓔᓊᓐᓎ"), 0);
            Strength = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛ"), 0);

            // Subrace is read through the field object so its GFF type can be checked first: a
            // missing field or a CExoString field gives row 0, and any other type is read as a
            // byte.
            GFFField tmp_field = cStruct[Demeanor.StringEncryptor.ᐁ("ᒼᓞᓋᓛᓊᓌᓎ")];
            if (tmp_field != null)
            {
                // A string-typed field is not parsed; it is simply mapped to row 0.
                if (tmp_field.Type == GFFFieldType.CExoString)
                    Subrace.RowByte = 0;
                else
                    Subrace.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓞᓋᓛᓊᓌᓎ"), 0);
            }
            else
                Subrace.RowByte = 0;
            Tail.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓒᓕ"), 0);

			// Templates is cleared and each entry is rebuilt with the same table and column
			// arguments as its initializer, taking only the WORD row from the struct.
			Templates.Clear();
            GFFList tmpllist = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒵᓒᓜᓝ"));

			foreach (GFFStruct s in tmpllist.StructList)
			{
				TwoDAReference template = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓌᓛᓝᓎᓖᓙᓕᓊᓝᓎᓜ"), Demeanor.StringEncryptor.ᐁ("ᒼᒽᒻᒻᒮᒯ"), true);
				template.RowWORD = s.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒲᒭ"), 0);
                Templates.Add(template);
			}
            // Read with GetIntSafe to match the full int written for WalkRate on save.
            WalkRate.Row = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᓀᓊᓕᓔᒻᓊᓝᓎ"), 0);
            WillSaveBonus = cStruct.GetShortSafe(Demeanor.StringEncryptor.ᐁ("ᓠᓒᓕᓕᓋᓘᓗᓞᓜ"), 0);
            Wings.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓗᓐᓜ"), 0);
            Wisdom = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓜ"), 0);
            // Head and hair tints are unwrapped through two GetStructSafe calls, the outer keyed
            // by head or hair and the inner by the shared key used when saving.
            HeadTint.LoadFromStruct(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓈᒱᓎᓊᓍ")).GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓊᓋᓕᓎ")));
            HairTint.LoadFromStruct(cStruct.GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓈᒱᓊᓒᓛ")).GetStructSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓒᓗᓝᓊᓋᓕᓎ")));
            // AppearanceSEF is resolved with its own resource type, separate from scripts and
            // portrait.
            AppearanceSEF = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᒼᒮᒯ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒼᒮᒯ")));
            // Falls back to 1 when absent, so a struct without this key loads DisableAIWhileHidden
            // as true, matching the field initializer.
            DisableAIWhileHidden = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓒᓜᓊᓋᓕᓎᒪᒲᒱᓒᓍᓍᓎᓗ"), 1) == 0 ? false : true;

//  Damage reduction array
			GFFList DmgList = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓖᓐᒻᓎᓍᓞᓌᓝᓒᓘᓗ"));
			// The collection is cleared first, so loading twice into the same object does not
			// duplicate the reductions.
			DmgReductions.Clear();
			// Each reduction is rebuilt by NWN2DmgReduction.CreateFromStruct in list order.
			foreach (GFFStruct Reduction in DmgList.StructList)
			{
				DmgReductions.Add(NWN2DmgReduction.CreateFromStruct(Reduction));
			}

            // Read as int because SaveIntoGFFStruct writes NeverDrawHelmet as int 0/1.
            NeverDrawHelmet = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒷᓎᓟᓎᓛᒭᓛᓊᓠᒱᓎᓕᓖᓎᓝ"), 0) == 0 ? false : true;
            // Both shadow settings fall back to byte 1 when their key is absent, and the byte is
            // cast to the enum without a range check.
            byte tmp = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓛᓝᓛᒬᓊᓜᓝᓜᒼᓑᓊᓍᓘᓠ"), 1);
			m_bCastsShadow = (NWN2_SHADOW_CAST)tmp;
            tmp = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓛᓝᓛᒻᓌᓟᒼᓑᓊᓍᓘᓠ"), 1);
			m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)tmp;
            // Bump state falls back to 0, and the byte is cast directly to CreatureBumpState.
            m_eBumpState = (CreatureBumpState)cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒫᓞᓖᓙᒼᓝᓊᓝᓎ"), 0);

            // FamiliarType and AnimalCompanionType take their full int row; their names and
            // ConjureSoundTag come from GetStringSafe without an explicit default.
            FamiliarType.Row = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓖᓒᓕᓒᓊᓛᒽᓢᓙᓎ"), 0);
            FamiliarName = cStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒯᓊᓖᓒᓕᓒᓊᓛᒷᓊᓖᓎ"));
            AnimalCompanionType.Row = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓖᓙᓊᓗᓒᓘᓗᒽᓢᓙᓎ"), 0);
            AnimalCompanionName = cStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓖᓙᓊᓗᓒᓘᓗᒷᓊᓖᓎ"));
            ConjureSoundTag = cStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒬᓘᓗᓓᓞᓛᓎᒼᓘᓞᓗᓍᒽᓊᓐ"));
            // NeverShowArmor and AlwaysPerceivable are byte flags, matching the explicit bytes
            // written on save.
            NeverShowArmor = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒷᓎᓟᓎᓛᒼᓑᓘᓠᒪᓛᓖᓘᓛ"), 0) == 0 ? false : true;
            AlwaysPerceivable = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓕᓠᓢᓜᒹᓛᓌᓟᓋᓕ"), 0) == 0 ? false : true;
		}

		#endregion

		/// <summary>
		/// Replaces Skills with one NWN2SkillInfo per row of the fetched 2DA table, numbered 0 to
		/// RowCount - 1; a table with 30 rows yields skills 0..29, and any ranks held before the
		/// call are discarded.
		/// </summary>
		private void GenerateSkillInfo()
		{
			Skills.Clear();
			// Depends on TwoDAManager returning a table for this resref; the loop reads its
			// RowCount directly.
			TwoDAFile SklTable = TwoDAManager.Instance.Get(new OEIResRef(Demeanor.StringEncryptor.ᐁ("ᓜᓔᓒᓕᓕᓜ")));
			for (int i = 0; i < SklTable.RowCount; i++)
			{
				Skills.Add(new NWN2SkillInfo(i));
			}
		}

		/// <summary>
		/// Builds a new rules-side stats object on each call from the current field values; later
		/// edits to this template do not reach an object already returned.
		/// </summary>
		public NWN2Toolset.NWN2.Rules.NWN2_CreatureStatsCore GetStatsCore()
		{
			NWN2_CreatureStatsCore retVal = new NWN2_CreatureStatsCore();

			//  Set up the attributes
			retVal.SetBaseAttribute(ATTRIBUTE.STRENGTH, Strength);
			// The six ability scores are passed as stored bytes, with no range clamping in this
			// method.
			retVal.SetBaseAttribute(ATTRIBUTE.DEXTERITY, Dexterity);
			retVal.SetBaseAttribute(ATTRIBUTE.CONSTITUTION, Constitution);
			retVal.SetBaseAttribute(ATTRIBUTE.INTELLIGENCE, Intelligence);
			retVal.SetBaseAttribute(ATTRIBUTE.WISDOM, Wisdom);
			retVal.SetBaseAttribute(ATTRIBUTE.CHARISMA, Charisma);
			// Race and subrace are passed as WORD rows even though the GFF round-trip keeps them
			// as bytes.
			retVal.SetRace(Race.RowWORD);
			retVal.SetSubRace(Subrace.RowWORD);

			//  Fill out the classes
			byte NumClasses = (byte)Math.Min(NWN2RulesLib.CNUMMULTICLASS, Classes.Count);
			retVal.SetNumClasses(NumClasses);
			// The starting package row is passed as a byte, the same width used when saving it.
			retVal.SetStartingPackage(StartingPackage.RowByte);
			for (byte i = 0; i < NumClasses; i++)
			{
				// Class rows go in as bytes and levels are narrowed to byte, so levels must fit
				// 0-255.
				retVal.SetClass(i, Classes[i].Class.RowByte);
				retVal.SetClassLevel(i, (byte)Classes[i].Level);
			}

			//  Add in the feats
			retVal.ClearFeats();
			for (int i = 0; i < Feats.Count; i++)
			{
				retVal.AddFeat(Feats[i].RowWORD);
			}

			//  Add in the skill levels
			foreach (NWN2SkillInfo info in Skills)
			{
				// Each skill is keyed by its own Skill row rather than its position in Skills, and
				// the rank is narrowed to sbyte.
				retVal.SetSkillRank(info.Skill.RowWORD, (sbyte)info.Rank);
			}

			//  Add in the known spells
			for (byte classesIndex = 0; classesIndex < retVal.GetNumClasses() && classesIndex < NWN2RulesLib.CNUMMULTICLASS; classesIndex++)
			{
				for (byte j = 0; j < NWN2RulesLib.CNWSPELL_NUM_LEVELS; j++)
				{
					// KnownSpells is indexed by spell level 0 to CNWSPELL_NUM_LEVELS - 1, and each
					// spell is added against the class slot index, not the class row.
					foreach (NWN2SpellInfo spell in Classes[classesIndex].KnownSpells[j])
					{
						retVal.AddKnownSpell(classesIndex, spell.Spell.RowWORD);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns a new TwoDAReference on every read, with its row set to the numeric value of
		/// Gender; changing the returned object does not change Gender.
		/// </summary>
		public TwoDAReference Gender2DA
		{
			get { return new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓐᓎᓗᓍᓎᓛ"), Demeanor.StringEncryptor.ᐁ("ᒷᒪᒶᒮ"), true, (int)Gender); }
		}
	}
}

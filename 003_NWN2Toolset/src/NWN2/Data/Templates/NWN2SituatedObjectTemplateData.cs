/*
 * Holds the shared settings of a door or placeable template and moves them to and from a GFF
 * struct. The constructor picks which 2DA table the appearance row points into. SaveIntoGFFStruct
 * writes each member under a fixed GFF label, and LoadFromGFFStruct reads those same labels back,
 * using a default when a label is absent. Flags are stored as bytes. Dialogue and script members
 * are stored as resrefs and turned back into resource entries on load. Neither method reads
 * bIsBlueprint.
 */
using System;
using OEIShared.IO.GFF;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared;
using OEIShared.IO.TwoDA;
namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2SituatedObjectTemplateData
	{
		/// <summary>
		/// bDoor chooses Door_Appearances or Placeable_Appearances as the table behind Appearance,
		/// keyed by its "label" column. The same stored row number therefore names an entry in a
		/// different table depending on this choice.
		/// </summary>
		public NWN2SituatedObjectTemplateData(bool bDoor)
		{
			if (bDoor)
			{
				Appearance = new TwoDAReference("Door_Appearances", "label", true);
			}
			else
			{
				Appearance = new TwoDAReference("Placeable_Appearances", "label", true);
			}
		}

		/// <summary>
		/// Appends one field per member and never clears cStruct first, so the caller should pass a
		/// struct that does not already hold these labels. The labels must match the ones
		/// LoadFromGFFStruct reads, or values are silently replaced by defaults on the next load.
		/// </summary>
		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			cStruct.Fields.Add(GFFField.CreateGFFField("AnimationState", AnimationState));
			// Only the row number is saved, as a DWORD. The table name stays with the object and
			// is not written.
			cStruct.Fields.Add(GFFField.CreateGFFField("Appearance", Appearance.RowDWORD));
			// A flag is written as byte 1 for true and 0 for false. Load treats any nonzero byte
			// as true, so a stored 2 loads as true and is saved back as 1.
			cStruct.Fields.Add(GFFField.CreateGFFField("AutoRemoveKey", (byte)(AutoRemoveKey ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("CloseLockDC", CloseLockDC));
			// Resource entries are written as their resrefs. Load resolves this one as a dlg
			// resource and the event fields as NSS resources.
			cStruct.Fields.Add(GFFField.CreateGFFField("Conversation", ResourceEntry.SafeResRef(Conversation)));
			cStruct.Fields.Add(GFFField.CreateGFFField("CurrentHP", CurrentHP));
			cStruct.Fields.Add(GFFField.CreateGFFField("DisarmDC", DisarmDC));
			cStruct.Fields.Add(GFFField.CreateGFFField("Faction", Faction));
			cStruct.Fields.Add(GFFField.CreateGFFField("Fort", FortitudeSave));
			cStruct.Fields.Add(GFFField.CreateGFFField("Hardness", Hardness));
			cStruct.Fields.Add(GFFField.CreateGFFField("HP", MaxHitPoints));
			cStruct.Fields.Add(GFFField.CreateGFFField("Interruptable", (byte)(Interruptable ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Key_Name", KeyName));
			cStruct.Fields.Add(GFFField.CreateGFFField("KeyRequired", (byte)(KeyRequired ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Lockable", (byte)(Lockable ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Locked", (byte)(Locked ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnClosed", ResourceEntry.SafeResRef(OnClosed)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnDamaged", ResourceEntry.SafeResRef(OnDamaged)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnDeath", ResourceEntry.SafeResRef(OnDeath)));
			// The GFF label here differs from the member name (OnDialog for OnConversation). The
			// same holds for OnMelee, OnSpell and OnUser below, so renaming a member must not
			// change its label.
			cStruct.Fields.Add(GFFField.CreateGFFField("OnDialog", ResourceEntry.SafeResRef(OnConversation)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnDisarm", ResourceEntry.SafeResRef(OnDisarm)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnHeartbeat", ResourceEntry.SafeResRef(OnHeartbeat)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnLock", ResourceEntry.SafeResRef(OnLock)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnMelee", ResourceEntry.SafeResRef(OnMeleeAttacked)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnOpen", ResourceEntry.SafeResRef(OnOpen)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnSpell", ResourceEntry.SafeResRef(OnSpellCastAt)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnTrapTriggered", ResourceEntry.SafeResRef(OnTrapTriggered)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnUnlock", ResourceEntry.SafeResRef(OnUnlock)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnUsed", ResourceEntry.SafeResRef(OnUsed)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OnUser", ResourceEntry.SafeResRef(OnUserDefined)));
			cStruct.Fields.Add(GFFField.CreateGFFField("OpenLockDC", OpenLockDC));
			cStruct.Fields.Add(GFFField.CreateGFFField("Plot", (byte)(Plot ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("Ref", ReflexSave));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapDetectable", (byte)(TrapDetectable ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapDetectDC", TrapDetectDC));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapDisarmable", (byte)(TrapDisarmable ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapFlag", (byte)(TrapFlag ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapOneShot", (byte)(TrapOneShot ? 1 : 0)));
			// The trap row is written as a single byte through RowByte and read back into Row on
			// load.
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapType", TrapType.RowByte));
			// Gives the same result as the flags above: true is written as 1.
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapActive", (byte)(!TrapActive ? 0 : 1)));
			cStruct.Fields.Add(GFFField.CreateGFFField("TrapRecoverable", (byte)(!TrapRecoverable ? 0 : 1)));
			// Useable is written as 0 whatever the object's state. No member backs it, and load
			// does not read it.
			cStruct.Fields.Add(GFFField.CreateGFFField("Useable", (byte)0));
			cStruct.Fields.Add(GFFField.CreateGFFField("Will", WillSave));
			cStruct.Fields.Add(GFFField.CreateGFFField("KeyRequiredFeedbackMessage", KeyRequiredFeedbackMessage));
		}

		/// <summary>
		/// Each member is read by its label, with the supplied default used when the field is
		/// missing. Reads go straight into the existing Appearance and TrapType references, so both
		/// must already exist, as the constructor and field initializer ensure.
		/// </summary>
		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			AnimationState = cStruct.GetByteSafe("AnimationState", 0);
			// Only the row changes. The table chosen in the constructor stays, so the
			// constructor's door/placeable choice decides how this number is read.
			Appearance.RowDWORD = cStruct.GetDwordSafe("Appearance", 0);
			AutoRemoveKey = !(cStruct.GetByteSafe("AutoRemoveKey", 0) == 0);
			CloseLockDC = cStruct.GetByteSafe("CloseLockDC", 0);
			Conversation = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("Conversation"), BWResourceTypes.GetResourceType("dlg"));
			CurrentHP = cStruct.GetShortSafe("CurrentHP", 0);
			DisarmDC = cStruct.GetByteSafe("DisarmDC", 0);
			Faction = cStruct.GetDwordSafe("Faction", 0);
			FortitudeSave = cStruct.GetByteSafe("Fort", 0);
			Hardness = cStruct.GetByteSafe("Hardness", 0);
			// The GFF label is HP, while the member is MaxHitPoints. CurrentHP is a separate
			// field, and both are signed 16-bit values.
			MaxHitPoints = cStruct.GetShortSafe("HP", 0);
			Interruptable = !(cStruct.GetByteSafe("Interruptable", 0) == 0);
			KeyName = cStruct.GetStringSafe("Key_Name");
			KeyRequired = !(cStruct.GetByteSafe("KeyRequired", 0) == 0);
			Lockable = !(cStruct.GetByteSafe("Lockable", 0) == 0);
			Locked = !(cStruct.GetByteSafe("Locked", 0) == 0);
			OnClosed = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnClosed"), BWResourceTypes.GetResourceType("NSS"));
			OnConversation = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnDialog"), BWResourceTypes.GetResourceType("NSS"));
			OnDamaged = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnDamaged"), BWResourceTypes.GetResourceType("NSS"));
			OnDeath = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnDeath"), BWResourceTypes.GetResourceType("NSS"));
			OnDisarm = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnDisarm"), BWResourceTypes.GetResourceType("NSS"));
			OnHeartbeat = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnHeartbeat"), BWResourceTypes.GetResourceType("NSS"));
			OnLock = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnLock"), BWResourceTypes.GetResourceType("NSS"));
			OnMeleeAttacked = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnMelee"), BWResourceTypes.GetResourceType("NSS"));
			OnOpen = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnOpen"), BWResourceTypes.GetResourceType("NSS"));
			OnSpellCastAt = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnSpell"), BWResourceTypes.GetResourceType("NSS"));
			OnTrapTriggered = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnTrapTriggered"), BWResourceTypes.GetResourceType("NSS"));
			OnUnlock = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnUnlock"), BWResourceTypes.GetResourceType("NSS"));
			OnUsed = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnUsed"), BWResourceTypes.GetResourceType("NSS"));
			OnUserDefined = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe("OnUser"), BWResourceTypes.GetResourceType("NSS"));
			OpenLockDC = cStruct.GetByteSafe("OpenLockDC", 0);
			Plot = !(cStruct.GetByteSafe("Plot", 0) == 0);
			ReflexSave = cStruct.GetByteSafe("Ref", 0);
			TrapDetectable = !(cStruct.GetByteSafe("TrapDetectable", 0) == 0);
			TrapDetectDC = cStruct.GetByteSafe("TrapDetectDC", 0);
			TrapDisarmable = !(cStruct.GetByteSafe("TrapDisarmable", 0) == 0);
			TrapFlag = !(cStruct.GetByteSafe("TrapFlag", 0) == 0);
			TrapOneShot = !(cStruct.GetByteSafe("TrapOneShot", 0) == 0);
			// The stored byte is widened to int to set Row, so loaded trap rows fall in the range
			// 0 to 255.
			TrapType.Row = (int)cStruct.GetByteSafe("TrapType", 0);
			// Unlike every other flag, TrapActive and TrapRecoverable default to 1, so a struct
			// lacking these fields loads them as true.
			TrapActive = !(cStruct.GetByteSafe("TrapActive", 1) == 0);
			TrapRecoverable = !(cStruct.GetByteSafe("TrapRecoverable", 1) == 0);
			WillSave = cStruct.GetByteSafe("Will", 0);
			// This member has no initializer, so before the first load it holds null, unlike
			// KeyName, which starts empty.
			KeyRequiredFeedbackMessage = cStruct.GetStringSafe("KeyRequiredFeedbackMessage");
		}

		public byte AnimationState;
		/// <summary>
		/// Set only in the constructor. Its table depends on bDoor, while its row comes from a load
		/// or from editing.
		/// </summary>
		public TwoDAReference Appearance;
		public bool AutoRemoveKey;
		public byte CloseLockDC;
		public IResourceEntry Conversation;
		public short CurrentHP;
		public byte DisarmDC;
		public uint Faction;
		public byte FortitudeSave;
		public byte Hardness;
		public bool Interruptable;
		/// <summary>
		/// Starts as an empty string, so a new template saves an empty key name.
		/// </summary>
		public string KeyName = String.Empty;
		public bool KeyRequired;
		public bool Lockable;
		public bool Locked;
		public short MaxHitPoints;
		public IResourceEntry OnClosed;
		public IResourceEntry OnConversation;
		public IResourceEntry OnDamaged;
		public IResourceEntry OnDeath;
		public IResourceEntry OnDisarm;
		public IResourceEntry OnHeartbeat;
		public IResourceEntry OnLock;
		public IResourceEntry OnMeleeAttacked;
		public IResourceEntry OnOpen;
		public IResourceEntry OnSpellCastAt;
		public IResourceEntry OnTrapTriggered;
		public IResourceEntry OnUnlock;
		public IResourceEntry OnUsed;
		public IResourceEntry OnUserDefined;
		public byte OpenLockDC;
		public bool Plot;
		public byte ReflexSave;
		public bool TrapDetectable;
		public byte TrapDetectDC;
		public bool TrapDisarmable;
		public bool TrapFlag;
		public bool TrapOneShot;
		public bool TrapActive;
		public bool TrapRecoverable;
		public byte WillSave;
		/// <summary>
		/// Always bound to the "traps" table, for doors and placeables alike, and created with the
		/// object so the load can set its row at once.
		/// </summary>
		public TwoDAReference TrapType = new TwoDAReference("traps", "label", true);
		public string KeyRequiredFeedbackMessage;
	}
}

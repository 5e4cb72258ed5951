/*
 * Abstract base for trigger templates that splits its state into two data objects. One holds
 * generic object fields such as tag, names, variables and classification; the other holds trigger
 * fields such as faction, transition, trap settings and script slots. Almost every property passes
 * straight through to one of them and is decorated for display in a property grid. Saving and
 * loading use one GFF struct, object data first and trigger data second, and subclasses extend
 * those two virtual methods. Change notification uses two static events shared by all instances
 * plus a per-instance NameChanged delegate, and BeginAppearanceUpdate and EndAppearanceUpdate
 * bracket batched appearance edits.
 */
using Demeanor;
using NWN2Toolset;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ScriptVariables;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.UI;
using OEILocalization;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2TriggerTemplate : INWN2Template, INWN2Object, INWN2Exportable
	{
		/// <summary>
		/// Static, so a single handler list is shared by every trigger template and blueprint; it
		/// is raised by the LocalizedName, Tag and Classification setters and by the blueprint's
		/// Resource and ResourceName setters, with the changed object as sender.
		/// </summary>
		public static EventHandler ClassificationChanged;
		
		/// <summary>
		/// Also static; it is raised with AffectsWalkmesh when TriggerType changes and with All
		/// when EndAppearanceUpdate runs.
		/// </summary>
		public static AppearanceChangedHandler AppearanceChanged;

		/// <summary>
		/// Per instance, unlike the two static events, and invoked only from the Tag setter.
		/// </summary>
		private NameChangedEventHandler m_NameChangedListeners;
		
		/// <summary>
		/// Starts true, is cleared by BeginAppearanceUpdate, is set again by EndAppearanceUpdate,
		/// and is read back only through CanUpdateAppearance.
		/// </summary>
		private bool m_bAppearanceUpdateEnabled = true;
		
		/// <summary>
		/// Generic object fields: tag, localized name and description, script variables and
		/// classification.
		/// </summary>
		internal NWN2ObjectTemplateData m_cBaseObjectData = new NWN2ObjectTemplateData();
		/// <summary>
		/// Trigger-specific fields: faction, transition link, trap settings, appearance references
		/// and script slots.
		/// </summary>
		internal NWN2TriggerTemplateData m_cTriggerData = new NWN2TriggerTemplateData();

		public NWN2TriggerTemplate()
		{
		}
		
		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get
			{
				// Fixed by the class for every instance rather than read from stored data.
				return NWN2ObjectType.Trigger;
			}
		}
		
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Object data is written before trigger data into the same struct, and the string
			// argument matches the one passed in LoadEverythingFromGFFStruct, so both directions
			// use the same value.
			m_cBaseObjectData.SaveIntoGFFStruct(cStruct, bIsBlueprint, StringEncryptor.ᐁ("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			m_cTriggerData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
		}
		
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Reads in the same order as the save, and also hands ResourceType to the object data
			// loader.
			m_cBaseObjectData.LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, StringEncryptor.ᐁ("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			m_cTriggerData.LoadFromGFFStruct(cStruct, bIsBlueprint);
		}
		
		[Browsable(false)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
		public string Name
		{
			get
			{
				// Returns the tag; there is no separate name field, so a rename happens through
				// Tag.
				return m_cBaseObjectData.Tag;
			}
		}
		
		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return m_NameChangedListeners;
			}
			
			set
			{
				// Assigning replaces the whole delegate; using += on the property reads the
				// current value, combines it with the new handler and stores the result.
				m_NameChangedListeners = value;
			}
		}

		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			// Because of the as cast, both a null argument and a template of another object type
			// end in the exception below.
			NWN2TriggerTemplate cTrigger = cTemplate as NWN2TriggerTemplate;
			if (cTrigger == null)
			{
				throw new Exception(StringEncryptor.ᐁ("ᒽᓛᓒᓎᓍᒉᓝᓘᒉᓌᓘᓙᓢᒉᓏᓛᓘᓖᒉᓊᓗᒉᓒᓗᓟᓊᓕᓒᓍᒉᓝᓎᓖᓙᓕᓊᓝᓎ"));
			}
			// Only the two data objects are replaced; NameChanged listeners and the appearance
			// flag keep their current values, and no change event is raised.
			m_cBaseObjectData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(cTrigger.m_cBaseObjectData);
			m_cTriggerData = (NWN2TriggerTemplateData)CommonUtils.SerializationClone(cTrigger.m_cTriggerData);
		}
		
		public void BeginAppearanceUpdate()
		{
			// Only clears the flag that CanUpdateAppearance reports; nothing in this class blocks
			// events while it is false.
			m_bAppearanceUpdateEnabled = false;
		}

		public void EndAppearanceUpdate()
		{
			// Updates are re-enabled before the single All notification, so a handler that checks
			// CanUpdateAppearance sees true; calling this method without BeginAppearanceUpdate
			// still raises the event.
			m_bAppearanceUpdateEnabled = true;
			if (AppearanceChanged != null)
			{
				AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		public bool CanUpdateAppearance()
		{
			return m_bAppearanceUpdateEnabled;
		}

		/// <summary>
		/// The setter raises ClassificationChanged after storing the value, while the
		/// LocalizedDescription setter below raises no event.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return m_cBaseObjectData.LocalizedName;
			}
			
			set
			{
				m_cBaseObjectData.LocalizedName = value;
				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return m_cBaseObjectData.LocalizedDescription;
			}
			
			set
			{
				m_cBaseObjectData.LocalizedDescription = value;
			}
		}
		
		[Browsable(false)]
		public ushort ResourceType
		{
			get
			{
				// Computed from a fixed type string on every read rather than stored; saving uses
				// it for the GFF header file type, and loading passes it to the object data.
				return BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒾᒽᒽ"));
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		public string Tag
		{
			get
			{
				return m_cBaseObjectData.Tag;
			}
			
			set
			{
				// The old tag is captured first so NameChanged receives both values; the new tag
				// is already stored when handlers run, and NameChanged fires before
				// ClassificationChanged.
				string pOldValue = m_cBaseObjectData.Tag;
				m_cBaseObjectData.Tag = value;
				if (NameChanged != null)
				{
					NameChanged(this, new NameChangedEventArgs(this, pOldValue, value));
				}
				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// Tagged as the Variables exportable property; the setter swaps in a whole table without
		/// raising any event.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_cBaseObjectData.Variables;
			}
			
			set
			{
				m_cBaseObjectData.Variables = value;
			}
		}
		
		/// <summary>
		/// Kept in the trigger data rather than the object data, and changing it raises no event.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_FactionID")]
		public uint FactionID
		{
			get
			{
				return m_cTriggerData.FactionID;
			}
			
			set
			{
				m_cTriggerData.FactionID = value;
			}
		}
		
		/// <summary>
		/// The setter raises ClassificationChanged, as the LocalizedName and Tag setters do.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get
			{
				return m_cBaseObjectData.Classification;
			}
			
			set
			{
				m_cBaseObjectData.Classification = value;
				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		
		public ResourceEntryCollection GetResourcesToExport()
		{
			// A template owns no resource entry of its own, so a new, empty collection is returned
			// on every call.
			ResourceEntryCollection cReturnCollection = new ResourceEntryCollection();
			return cReturnCollection;
		}
		
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cReturnCollection = new ResourceEntryCollection();
			// Dependencies come entirely from NWN2TemplateUtils.GetBasicDependencies for this
			// template.
			cReturnCollection.Merge(NWN2TemplateUtils.GetBasicDependencies(this));
			return cReturnCollection;
		}
		
		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Same value as Name, which is the tag.
				return Name;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_AutoRemoveKey")]
		public bool AutoRemoveKey
		{
			get
			{
				return m_cTriggerData.AutoRemoveKey;
			}
			
			set
			{
				m_cTriggerData.AutoRemoveKey = value;
			}
		}
		
		/// <summary>
		/// Hidden from the property grid by Browsable(false), even though it carries category and
		/// description attributes.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HighlightHeight")]
		[Browsable(false)]
		public float HighlightHeight
		{
			get
			{
				return m_cTriggerData.HighlightHeight;
			}
			
			set
			{
				m_cTriggerData.HighlightHeight = value;
			}
		}
		
		/// <summary>
		/// Stored as a plain string; LinkedToType below holds the matching DoorTransitionType.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Transition")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LinkedTo")]
		public string LinkedTo
		{
			get
			{
				return m_cTriggerData.LinkedTo;
			}
			
			set
			{
				m_cTriggerData.LinkedTo = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Transition")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LinkedToType")]
		public DoorTransitionType LinkedToType
		{
			get
			{
				return m_cTriggerData.LinkedToType;
			}
			
			set
			{
				m_cTriggerData.LinkedToType = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Transition")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool PartyTransition
		{
			get
			{
				return m_cTriggerData.PartyTransition;
			}
			
			set
			{
				m_cTriggerData.PartyTransition = value;
			}
		}
		
		/// <summary>
		/// Like Cursor and TrapType, held as a TwoDAReference in the trigger data and passed
		/// through unchanged.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LoadScreen")]
		public TwoDAReference LoadScreen
		{
			get
			{
				return m_cTriggerData.LoadScreen;
			}
			
			set
			{
				m_cTriggerData.LoadScreen = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Cursor")]
		public TwoDAReference Cursor
		{
			get
			{
				return m_cTriggerData.Cursor;
			}
			
			set
			{
				m_cTriggerData.Cursor = value;
			}
		}
		
		/// <summary>
		/// Script slot shown and edited through the script resource converter and editor, limited
		/// to NSS resources and tagged as a Script exportable property; OnDisarm through
		/// OnUserDefined follow the same pattern.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		
		public IResourceEntry OnClick
		{
			get
			{
				return m_cTriggerData.OnClick;
			}
			
			set
			{
				m_cTriggerData.OnClick = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnDisarm
		{
			get
			{
				return m_cTriggerData.OnDisarm;
			}
			
			set
			{
				m_cTriggerData.OnDisarm = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnTrapTriggered
		{
			get
			{
				return m_cTriggerData.OnTrapTriggered;
			}
			
			set
			{
				m_cTriggerData.OnTrapTriggered = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		
		public IResourceEntry OnHeartbeat
		{
			get
			{
				return m_cTriggerData.OnHeartbeat;
			}
			
			set
			{
				m_cTriggerData.OnHeartbeat = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnEnter
		{
			get
			{
				return m_cTriggerData.OnEnter;
			}
			
			set
			{
				m_cTriggerData.OnEnter = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		
		public IResourceEntry OnExit
		{
			get
			{
				return m_cTriggerData.OnExit;
			}
			
			set
			{
				m_cTriggerData.OnExit = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnUserDefined
		{
			get
			{
				return m_cTriggerData.OnUserDefined;
			}
			
			set
			{
				m_cTriggerData.OnUserDefined = value;
			}
		}
		
		/// <summary>
		/// The trap settings are plain pass-throughs to the trigger data with no events;
		/// TriggerType is the one exception.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool TrapFlag
		{
			get
			{
				return m_cTriggerData.TrapFlag;
			}
			
			set
			{
				m_cTriggerData.TrapFlag = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		
		public TwoDAReference TrapType
		{
			get
			{
				return m_cTriggerData.TrapType;
			}
			
			set
			{
				m_cTriggerData.TrapType = value;
			}
		}
		
		/// <summary>
		/// The setter raises AppearanceChanged with AffectsWalkmesh without checking the update
		/// flag, so the event fires even between BeginAppearanceUpdate and EndAppearanceUpdate.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public TriggerResultType TriggerType
		{
			get
			{
				return m_cTriggerData.TriggerType;
			}
			
			set
			{
				m_cTriggerData.TriggerType = value;
				if (AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.AffectsWalkmesh);
				}
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool TrapDetectable
		{
			get
			{
				return m_cTriggerData.TrapDetectable;
			}
			
			set
			{
				m_cTriggerData.TrapDetectable = value;
			}
		}
		
		/// <summary>
		/// Stored as a byte, so values range from 0 to 255.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public byte TrapDetectDC
		{
			get
			{
				return m_cTriggerData.TrapDetectDC;
			}
			
			set
			{
				m_cTriggerData.TrapDetectDC = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool TrapDisarmable
		{
			get
			{
				return m_cTriggerData.TrapDisarmable;
			}
			
			set
			{
				m_cTriggerData.TrapDisarmable = value;
			}
		}
		
		/// <summary>
		/// Same 0 to 255 byte range as TrapDetectDC.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_DisarmDC")]
		public byte DisarmDC
		{
			get
			{
				return m_cTriggerData.DisarmDC;
			}
			
			set
			{
				m_cTriggerData.DisarmDC = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool TrapOneShot
		{
			get
			{
				return m_cTriggerData.TrapOneShot;
			}
			
			set
			{
				m_cTriggerData.TrapOneShot = value;
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public bool TrapRecoverable
		{
			get
			{
				return m_cTriggerData.TrapRecoverable;
			}
			
			set
			{
				m_cTriggerData.TrapRecoverable = value;
			}
		}
	}
}

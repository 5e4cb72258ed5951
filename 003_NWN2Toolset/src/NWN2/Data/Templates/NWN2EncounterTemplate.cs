/*
 * Defines an abstract encounter template whose properties mostly forward to two data holders:
 * m_ObjectData for the generic object fields (tag, names, classification, variables) and
 * m_EncounterData for the encounter fields (creatures, spawn rules, scripts, reset settings).
 * Saving and loading hand the same GFF struct to both holders, object data first. Setters for the
 * tag, localized name and classification raise the static ClassificationChanged event. Because
 * that event and AppearanceChanged are static, they are shared by every encounter template, and
 * handlers tell instances apart by the sender. BeginAppearanceUpdate and EndAppearanceUpdate
 * bracket a batch of edits, and only the End call announces an appearance change.
 */
using OEIShared.IO.GFF;
using OEIShared.IO;
using OEILocalization;
using OEIShared.Utils;
using System.ComponentModel;
using System;
using NWN2Toolset.NWN2.UI;
using System.Drawing.Design;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// The abstract representation of an NWN2 Encounter
	/// </summary>
	[Serializable]
	public abstract class NWN2EncounterTemplate : INWN2Template, INWN2Object
	{
		#region Events
		/// <summary>
		/// Event for when the classification, tag, or name changes
		/// </summary>
		public static EventHandler ClassificationChanged;
		/// <summary>
		/// Event for when the model has changed in some way that will change the appearance
		/// </summary>
		public static AppearanceChangedHandler AppearanceChanged;
		#endregion

		#region Fields
		/// <summary>
		/// Event member for INWNT2Object
		/// </summary>
		private NWN2Toolset.Data.NameChangedEventHandler m_NameChanged;
		/// <summary>
		/// Is the appearance used for display capable of updating?
		/// </summary>
		private bool m_bCanUpdateAppearance = true;
		/// <summary>
		/// The encounter's object data
		/// </summary>
		internal NWN2ObjectTemplateData m_ObjectData = new NWN2ObjectTemplateData();
		/// <summary>
		/// The encounter's encounter data
		/// </summary>
		internal NWN2EncounterTemplateData m_EncounterData = new NWN2EncounterTemplateData();
		#endregion
		
		/// <summary>
		/// Constructs the NWN2EncounterTemplate object.
		/// </summary>
		public NWN2EncounterTemplate()
		{
		}

		#region Properties
		/// <summary>
		/// See INWN2Object
		/// </summary>
		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			// The value is a constant, so every subclass reports Encounter whatever its concrete
			// type.
			get { return NWN2ObjectType.Encounter; }
		}

		/// <summary>
		/// See INWN2Object
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Both holders write into the same struct, object data first and then encounter data,
			// the same order LoadEverythingFromGFFStruct reads them in.
			m_ObjectData.SaveIntoGFFStruct(cStruct, bIsBlueprint, NWN2Constants.LocalizedNameLabel);
			m_EncounterData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
		}

		/// <summary>
		/// See INWN2Object
		/// </summary>
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// ResourceType is always the "ute" type for encounters, whether or not bIsBlueprint is
			// true.
			m_ObjectData.LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, NWN2Constants.LocalizedNameLabel);
			// Encounter data is read after object data from the same struct, mirroring the save
			// order.
			m_EncounterData.LoadFromGFFStruct(cStruct, bIsBlueprint);
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "General")]
		[Browsable(false)]
		/// <summary>
		/// See INWN2Object
		/// </summary>
		public string Name
		{
			// Name is the tag, not the localized name, and has no setter, so renaming goes through
			// Tag, which raises NameChanged.
			get { return m_ObjectData.Tag; }
		}

		[Browsable(false)]
		/// <summary>
		/// See INWN2Object
		/// </summary>
		public NWN2Toolset.Data.NameChangedEventHandler NameChanged
		{
			// This is a plain delegate property rather than an event, so assigning it replaces any
			// handler already stored instead of adding to it.
			get { return m_NameChanged; }
			set { m_NameChanged = value; }
		}

		/// <summary>
		/// See INWN2Blueprint.
		/// </summary>
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			// The `as` cast yields null both for a null argument and for any template of another
			// type, so both cases reach the throw below.
			NWN2EncounterTemplate cEncounterTemplate = cTemplate as NWN2EncounterTemplate;
			if (cEncounterTemplate == null)
			{
				throw new Exception("Attempting to copy to incorrect type");
			}
			// Both holders are swapped for clones of the source's holders, so later edits to
			// either template do not show up in the other. No change events are raised here, and
			// the NameChanged handler is left as it was.
			m_ObjectData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(cEncounterTemplate.m_ObjectData);
			m_EncounterData = (NWN2EncounterTemplateData)CommonUtils.SerializationClone(cEncounterTemplate.m_EncounterData);
		}

		/// <summary>
		/// Indicates that the appearance cannot be safely updated
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			// There is no counter, so nested Begin calls are not tracked, and the first End call
			// re-enables updates however many Begin calls came before it.
			m_bCanUpdateAppearance = false;
		}


		/// <summary>
		/// Indicates that the appearance can be safely updated
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bCanUpdateAppearance = true;
			// The flag is restored before the event fires, so a handler that checks
			// CanUpdateAppearance on the sender sees true. The event announces a full change (All)
			// because the batch may have touched anything.
			if (AppearanceChanged != null)
			{
				AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		/// <summary>
		/// returns whether the appearance can be safely updated
		/// </summary>
		/// <returns>true if the appearance can be safely updated</returns>
		public bool CanUpdateAppearance()
		{
			// Returns false only between a BeginAppearanceUpdate call and the next
			// EndAppearanceUpdate call, and true otherwise, including on a new instance.
			return m_bCanUpdateAppearance;
		}


		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get { return m_ObjectData.LocalizedName; }
			set
			{
				// The value is stored before the event fires, so ClassificationChanged handlers
				// read the new name.
				m_ObjectData.LocalizedName = value;

				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		public OEIExoLocString LocalizedDescription
		{
			get { return m_ObjectData.LocalizedDescription; }
			set
			{
				// Unlike LocalizedName and Tag, changing the description raises no event.
				m_ObjectData.LocalizedDescription = value;
			}
		}

		#endregion

		#region INWN2Blueprint Members

		/// <summary>
		/// See INWN2Object
		/// </summary>
		[Browsable(false)]
		public ushort ResourceType
		{
			// The type is looked up by the "ute" extension on every read, and the result is also
			// passed into LoadEverythingFromGFFStruct whether or not the data is a blueprint.
			get { return BWResourceTypes.GetResourceType("ute"); }
		}

		
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		/// <summary>
		/// See INWN2Object
		/// </summary>
		public string Tag
		{
			get { return m_ObjectData.Tag; }
			set
			{
				// The old tag is kept before the overwrite so that NameChangedEventArgs can carry
				// both the old and the new value. For example, renaming "enc_a" to "enc_b" passes
				// "enc_a" as the old tag and "enc_b" as the new one.
				string strOldTag = m_ObjectData.Tag;
				m_ObjectData.Tag = value;
				// Both events fire even when the new tag equals the old one, and NameChanged
				// always fires before ClassificationChanged.
				if (NameChanged != null)
				{
					NameChanged(this, new NWN2Toolset.Data.NameChangedEventArgs(this, strOldTag, value));
				}

				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}



		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_FactionID")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[TypeConverter(typeof(NWN2FactionTypeConverter))]
		[Editor(typeof(NWN2FactionUITypeEditor), typeof(UITypeEditor))]
		public uint FactionID
		{
			// The faction is stored as a raw numeric ID. The type converter and editor attributes
			// only affect how the property grid displays and edits it.
			get { return m_EncounterData.FactionID; }
			set { m_EncounterData.FactionID = value; }
		}


		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		public NWN2ScriptVarTable Variables
		{
			get { return m_ObjectData.Variables; }
			set { m_ObjectData.Variables = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get { return m_ObjectData.Classification; }
			set
			{
				m_ObjectData.Classification = value;

				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the resources that are needed to export this asset.
		/// </summary>
		/// <returns>The resources that are needed to export this asset.</returns>
		public ResourceEntryCollection GetResourcesToExport()
		{
			// No resource is ever added, so exporting an encounter itself contributes no
			// resources. What it needs is gathered through GetResourceDependencies instead.
			ResourceEntryCollection resourcesToExport = new ResourceEntryCollection();
			return resourcesToExport;
		}

		/// <summary>
		/// Gets the resources that are needed to save this asset to version control.
		/// </summary>
		/// <returns>The resources that are needed to save this asset to version control.</returns>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// Version control uses the same set as export, so this also returns an empty
			// collection.
			return GetResourcesToExport();
		}

		/// <summary>
		/// Gets the resources this asset depends on, including those of its creatures' blueprints.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection dependencies = new ResourceEntryCollection();
			// The template's basic dependencies are merged first, and then each creature's
			// blueprint adds its own export resources and dependencies.
			dependencies.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			foreach(NWN2EncounterCreatureInfo Info in Creatures)
			{
				// A creature whose blueprint cannot be found, or whose blueprint is not
				// INWN2Exportable, is skipped without error, so its resources are left out of the
				// result.
				INWN2Exportable temp =  NWN2GlobalBlueprintManager.FindBlueprint(Info.Creature) as INWN2Exportable;
				if (temp != null)
				{
					dependencies.Merge(temp.GetResourcesToExport());
					// This calls GetResourceDependencies on the creature blueprint, so that
					// blueprint's own dependencies are gathered recursively as well.
					dependencies.Merge(temp.GetResourceDependencies());
				}
			}
			return dependencies;
		}

		/// <summary>
		/// Gets the version control name for this asset
		/// </summary>
		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Through Name this resolves to the Tag, so changing the tag also changes the
				// version control name.
				return Name;
			}
		}

		#endregion

		#region Encounter Members
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_Active")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Active
		{
			get {return m_EncounterData.Active;}
			set {m_EncounterData.Active = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_Creatures")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[TypeConverter(typeof(CollectionToStringConverter))]
		public NWN2EncounterCreatureCollection Creatures
		{
			// The collection is returned by reference, so callers that add or remove creatures
			// change this template directly, without going through the setter.
			get {return m_EncounterData.Creatures;}
			set {m_EncounterData.Creatures = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_MaxCreatures")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int MaxCreatures
		{
			// No check ties this value to MinimumNumberOfCreatures, so a maximum below the minimum
			// is stored as given.
			get { return m_EncounterData.MaxCreatures; }
			set { m_EncounterData.MaxCreatures = value; }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_MinimumNumberOfCreatures")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int MinimumNumberOfCreatures
		{
			// Like MaxCreatures, this is stored without any range or ordering check.
			get { return m_EncounterData.MinimumNumberOfCreatures; }
			set { m_EncounterData.MinimumNumberOfCreatures = value; }
		}


		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_Difficulty")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public OEIShared.IO.TwoDA.TwoDAReference Difficulty
		{
			get {return m_EncounterData.Difficulty;}
			set {m_EncounterData.Difficulty = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_SpawnOnce")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool SpawnOnce
		{
			get {return m_EncounterData.SpawnOnce;}
			set {m_EncounterData.SpawnOnce = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_SpawnStyle")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public NWN2Game.NWN2_EncounterSpawnStyle SpawnStyle
		{
			get {return m_EncounterData.SpawnStyle;}
			set {m_EncounterData.SpawnStyle = value;}
		}
		
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_PlayerOnly")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool PlayerOnly
		{
			get {return m_EncounterData.PlayerOnly;}
			set {m_EncounterData.PlayerOnly = value;}
		}



		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_OnEntered")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[TypeConverter(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryTypeConverter))]
		[Editor(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryUITypeEditor), typeof( UITypeEditor))]
		[ResourceEntry("NSS")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnEntered
		{
			// The script entries are stored as given, and the NWN2ExportableProperty attribute
			// marks them as script properties for export.
			get {return m_EncounterData.OnEntered;}
			set {m_EncounterData.OnEntered = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_OnExhausted")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[TypeConverter(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryTypeConverter))]
		[Editor(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryUITypeEditor), typeof( UITypeEditor))]
		[ResourceEntry("NSS")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnExhausted
		{
			get {return m_EncounterData.OnExhausted;}
			set {m_EncounterData.OnExhausted = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_OnExit")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[TypeConverter(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryTypeConverter))]
		[Editor(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryUITypeEditor), typeof( UITypeEditor))]
		[ResourceEntry("NSS")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnExit
		{
			get {return m_EncounterData.OnExit;}
			set {m_EncounterData.OnExit = value;}
		}


		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnHeartbeat")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[TypeConverter(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryTypeConverter))]
		[Editor(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryUITypeEditor), typeof( UITypeEditor))]
		[ResourceEntry("NSS")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnHeartbeat
		{
			get {return m_EncounterData.OnHeartbeat;}
			set {m_EncounterData.OnHeartbeat = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_OnUserDefined")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[TypeConverter(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryTypeConverter))]
		[Editor(typeof(NWN2Toolset.NWN2.UI.ScriptResourceEntryUITypeEditor), typeof( UITypeEditor))]
		[ResourceEntry("NSS")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		public IResourceEntry OnUserDefined
		{
			get {return m_EncounterData.OnUserDefined;}
			set {m_EncounterData.OnUserDefined = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_AutoReset")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool AutoReset
		{
			get {return m_EncounterData.AutoReset;}
			set {m_EncounterData.AutoReset = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_AutoResetDelay")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int AutoResetDelay
		{
			// The delay is stored without validation, and whether it is applied depends on the
			// encounter data and on AutoReset.
			get {return m_EncounterData.AutoResetDelay;}
			set {m_EncounterData.AutoResetDelay = value;}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2Data_Templates_NWN2EncounterTemplate_AutoResetCount")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int AutoResetCount
		{
			get {return m_EncounterData.AutoResetCount;}
			set {m_EncounterData.AutoResetCount = value;}
		}
		#endregion
	}



}

/*
 * Holds the editable settings of an item template in five data objects (object, item, armor
 * accessory, tint and UV scroll) and exposes them as property-grid properties. Setters hand values
 * to those objects and raise the static ClassificationChanged or AppearanceChanged events so that
 * listeners can refresh. Saving and loading walk the same data objects through a GFF struct, and
 * they touch the armor accessory data only when the base item is an armor kind. Tint, base tint,
 * UV scroll and armor change handlers are attached at construction and again after
 * CopyFromTemplate; the tint handlers keep Color2 and Color3 equal between the template tint and
 * the armor base tint. The lookup methods read 2DA tables at the base item row or armor rules row
 * to get stack size, AC values and base cost.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.UI;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// The enabler attributes pair ModelType values from the BaseItem row with property names:
	/// values 0, 1 and 2 go with ModelPart1, value 2 alone goes with ModelPart2 and ModelPart3, and
	/// value 3 goes with the armor rules type and the armor piece properties.
	/// </summary>
	[Serializable]
	[TwoDAIndirectEnabler("BaseItem", "ModelType", true, new object[]
	{
		"0",
		"1",
		"2"
	}, new string[]
	{
		"ModelPart1"
	})]
	[TwoDAIndirectEnabler("BaseItem", "ModelType", true, new object[]
	{
		"2"
	}, new string[]
	{
		"ModelPart2",
		"ModelPart3"
	})]
	[TwoDAIndirectEnabler("BaseItem", "ModelType", true, new object[]
	{
		"3"
	}, new string[]
	{
		"ArmorRulesType",
		"Chest",
		"HasHelm",
		"Helm",
		"HasBoots",
		"Boots",
		"HasGloves",
		"Gloves",
		"HasBelt",
		"Belt",
		"HasCloak",
		"Cloak"
	})]
	[TypeConverter(typeof(GroupEnablerTypeConverter))]
	public abstract class NWN2ItemTemplate : INWN2Template, INWN2Object, INWN2Exportable, INWN2ArmorAccessorySet, INWN2Tintable, INWN2ModelPartPrefixer, INWN2UVScrollable, IRunOnSerializationClone
	{
		// Shared by every item template instance. Its sender is the template whose LocalizedName,
		// Tag or Classification was just set.
		public static EventHandler ClassificationChanged;

		// Shared by every item template instance. It is raised by the appearance setters, by the
		// tint, scroll and armor handlers, and by EndAppearanceUpdate, and the
		// AppearanceChangeType says which part changed.
		public static AppearanceChangedHandler AppearanceChanged;

		// Marked NonSerialized, so its subscribers are left out when the template is serialized.
		[NonSerialized]
		private NameChangedEventHandler m_cNameChanged;

		// Set to false by BeginAppearanceUpdate and back to true by EndAppearanceUpdate. It is
		// read only through CanUpdateAppearance, and the setters in this class raise their events
		// whatever its value.
		private bool m_bUpdateAppearance = true;

		// Holds the tag, localized name and description, classification and script variables.
		internal NWN2ObjectTemplateData m_cObjectData = new NWN2ObjectTemplateData();

		// Holds the base item and most of the item settings that the properties below forward to,
		// including the cached Cost.
		internal NWN2ItemTemplateData m_cItemData = new NWN2ItemTemplateData();

		// Holds the chest and accessory pieces and the base tint. It goes into and out of the GFF
		// struct only when IsBaseTypeArmor is true.
		internal NWN2ArmorAccessorySetData m_cArmorAccessoryData = new NWN2ArmorAccessorySetData();

		internal NWN2TintableObjectData m_cTintData = new NWN2TintableObjectData();

		internal NWN2UVScrollableObjectData m_cScrollData = new NWN2UVScrollableObjectData();

		// One calculator serves all instances, and only the Cost getter calls it.
		private static NWN2ItemCostCalculator ms_pCalculator = new NWN2ItemCostCalculator();

		// Subtype rows compared with Subtype.Row in LookupItemProperiesACMods. Only the natural,
		// armour and shield rows take part there.
		private static readonly int NWSITEMPROPERTY_AC_DODGE = 0;

		private static readonly int NWSITEMPROPERTY_AC_NATURAL = 1;

		private static readonly int NWSITEMPROPERTY_AC_ARMOUR_BONUS = 2;

		private static readonly int NWSITEMPROPERTY_AC_SHIELD_BONUS = 3;

		private static readonly int NWSITEMPROPERTY_AC_DEFLECTION = 4;

		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get
			{
				return NWN2ObjectType.Item;
			}
		}

		// Name returns the tag, so Name and VersionControlName change whenever Tag is set.
		[Browsable(false)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Name
		{
			get
			{
				return this.m_cObjectData.Tag;
			}
		}

		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return this.m_cNameChanged;
			}
			set
			{
				this.m_cNameChanged = value;
			}
		}

		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return this.m_cObjectData.Variables;
			}
			set
			{
				this.m_cObjectData.Variables = value;
			}
		}

		public NWN2ItemTemplate()
		{
			this.InitCtorData();
		}

		// Goes through the ModelPart setters, so each of them raises AppearanceChanged if anyone
		// has subscribed. It then attaches the template handlers. Calling it a second time on the
		// same instance attaches them a second time.
		public void InitCtorData()
		{
			this.ModelPart1 = 1;
			this.ModelPart2 = 1;
			this.ModelPart3 = 1;
			this.AddTemplateEventHandlers();
		}

		// Writes the parts in a fixed order: object data, item data, armor data (armor kinds
		// only), tint, then UV scroll. Only the object and item data receive bIsBlueprint.
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			this.m_cObjectData.SaveIntoGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.ᐁ("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			this.m_cItemData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
			if (this.IsBaseTypeArmor())
			{
				this.m_cArmorAccessoryData.SaveIntoStruct(cStruct);
			}
			this.m_cTintData.SaveIntoGFFStruct(cStruct);
			this.m_cScrollData.SaveIntoGFFStruct(cStruct);
		}

		// Mirrors the save order. The armor check reads BaseItem from m_cItemData, so it has to
		// come after the item data has loaded; otherwise it would test the base item that was
		// there before the load.
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			this.m_cObjectData.LoadFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType, Demeanor.StringEncryptor.ᐁ("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			this.m_cItemData.LoadFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType);
			if (this.IsBaseTypeArmor())
			{
				this.m_cArmorAccessoryData.LoadFromStruct(cStruct);
			}
			this.m_cTintData.LoadFromGFFStruct(cStruct);
			this.m_cScrollData.LoadFromGFFStruct(cStruct);
		}

		// Throws if the source is not an item template. Each data object is replaced by
		// CommonUtils.SerializationClone of the source's. The handlers are then attached again
		// because the tint, scroll and armor objects they hung on have been replaced. NameChanged
		// and ClassificationChanged are not raised here.
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			NWN2ItemTemplate nWN2ItemTemplate = cTemplate as NWN2ItemTemplate;
			if (nWN2ItemTemplate == null)
			{
				throw new Exception(Demeanor.StringEncryptor.ᐁ("ᒽᓛᓒᓎᓍᒉᓝᓘᒉᓌᓘᓙᓢᒉᓏᓛᓘᓖᒉᓊᓗᒉᓒᓗᓟᓊᓕᓒᓍᒉᓝᓎᓖᓙᓕᓊᓝᓎ"));
			}
			this.m_cObjectData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(nWN2ItemTemplate.m_cObjectData);
			this.m_cItemData = (NWN2ItemTemplateData)CommonUtils.SerializationClone(nWN2ItemTemplate.m_cItemData);
			this.m_cArmorAccessoryData = (NWN2ArmorAccessorySetData)CommonUtils.SerializationClone(nWN2ItemTemplate.m_cArmorAccessoryData);
			this.m_cTintData = (NWN2TintableObjectData)CommonUtils.SerializationClone(nWN2ItemTemplate.m_cTintData);
			this.m_cScrollData = (NWN2UVScrollableObjectData)CommonUtils.SerializationClone(nWN2ItemTemplate.m_cScrollData);
			this.AddTemplateEventHandlers();
		}

		// Pair this with EndAppearanceUpdate around a batch of changes; listeners can poll
		// CanUpdateAppearance in the meantime.
		public void BeginAppearanceUpdate()
		{
			this.m_bUpdateAppearance = false;
		}

		// Raises a single AppearanceChanged of type All for the whole batch, even when nothing
		// changed.
		public void EndAppearanceUpdate()
		{
			this.m_bUpdateAppearance = true;
			if (NWN2ItemTemplate.AppearanceChanged != null)
			{
				NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		public bool CanUpdateAppearance()
		{
			return this.m_bUpdateAppearance;
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return this.m_cObjectData.LocalizedName;
			}
			// A name change raises ClassificationChanged only, not NameChanged.
			set
			{
				this.m_cObjectData.LocalizedName = value;
				if (NWN2ItemTemplate.ClassificationChanged != null)
				{
					NWN2ItemTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Tag
		{
			get
			{
				return this.m_cObjectData.Tag;
			}
			// The old tag is read before the write so that NameChangedEventArgs can carry both the
			// old and the new value. NameChanged fires first, then ClassificationChanged.
			set
			{
				string tag = this.m_cObjectData.Tag;
				this.m_cObjectData.Tag = value;
				if (this.NameChanged != null)
				{
					this.NameChanged(this, new NameChangedEventArgs(this, tag, value));
				}
				if (NWN2ItemTemplate.ClassificationChanged != null)
				{
					NWN2ItemTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_BaseItem")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[RefreshProperties(RefreshProperties.All)]
		public TwoDAReference BaseItem
		{
			get
			{
				return this.m_cItemData.BaseItem;
			}
			// Raises AppearanceChanged with All because the base item row drives the model, the
			// model part prefix and the armor checks. RefreshProperties.All makes the grid
			// re-query every property.
			set
			{
				this.m_cItemData.BaseItem = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.All);
				}
			}
		}

		[ReadOnly(true)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Cost")]
		public uint Cost
		{
			// Recomputed on every read and written back into the item data, so a save stores
			// whatever value the last read produced.
			get
			{
				this.m_cItemData.Cost = NWN2ItemTemplate.ms_pCalculator.GetItemCost(this);
				return this.m_cItemData.Cost;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_AdditionalCost")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public int AdditionalCost
		{
			get
			{
				return this.m_cItemData.AdditionalCost;
			}
			set
			{
				this.m_cItemData.AdditionalCost = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return this.m_cObjectData.LocalizedDescription;
			}
			set
			{
				this.m_cObjectData.LocalizedDescription = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Identified")]
		public bool Identified
		{
			get
			{
				return this.m_cItemData.Identified;
			}
			set
			{
				this.m_cItemData.Identified = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_LocalizedDescriptionIdentified")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIExoLocString LocalizedDescriptionIdentified
		{
			get
			{
				return this.m_cItemData.LocalizedDescriptionIdentified;
			}
			set
			{
				this.m_cItemData.LocalizedDescriptionIdentified = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get
			{
				return this.m_cObjectData.Classification;
			}
			set
			{
				this.m_cObjectData.Classification = value;
				if (NWN2ItemTemplate.ClassificationChanged != null)
				{
					NWN2ItemTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		public ushort ResourceType
		{
			get
			{
				// Resolved by name through BWResourceTypes on every read.
				return BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒾᒽᒲ"));
			}
		}

		// Builds a new, empty collection on each call. GetResourcesToVersionControl returns the
		// same result.
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection result = new ResourceEntryCollection();
			return result;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			// Merges the basic dependencies from NWN2TemplateUtils into a fresh collection, so
			// callers can add to the result without touching anything shared.
			ResourceEntryCollection result = new ResourceEntryCollection();
			result.Merge(NWN2TemplateUtils.GetBasicDependencies(this));
			return result;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return this.Name;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Properties")]
		[RefreshProperties(RefreshProperties.All)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public NWN2ItemPropertyCollection Properties
		{
			get
			{
				return this.m_cItemData.Properties;
			}
			set
			{
				this.m_cItemData.Properties = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_StackSize")]
		public ushort StackSize
		{
			get
			{
				return this.m_cItemData.StackSize;
			}
			set
			{
				this.m_cItemData.StackSize = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_StackSize")]
		[ReadOnly(true)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int MaximumStackSize
		{
			// Read-only; it comes from the base item row through LookupMaximumStackSize each time
			// it is read, and parsing errors propagate.
			get
			{
				return this.LookupMaximumStackSize();
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Charges")]
		[RefreshProperties(RefreshProperties.All)]
		public byte Charges
		{
			get
			{
				return this.m_cItemData.Charges;
			}
			set
			{
				this.m_cItemData.Charges = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_MaterialType")]
		public TwoDAReference Material
		{
			get
			{
				return this.m_cItemData.GMaterialType;
			}
			set
			{
				this.m_cItemData.GMaterialType = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_DmgReductions")]
		public NWN2DmgReductionCollection DmgReductions
		{
			get
			{
				return this.m_cItemData.DmgReductions;
			}
			set
			{
				this.m_cItemData.DmgReductions = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ArmorRulesType")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public TwoDAReference ArmorRulesType
		{
			get
			{
				return this.m_cItemData.ArmorRulesType;
			}
			set
			{
				this.m_cItemData.ArmorRulesType = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ArmorRulesInfo")]
		[ReadOnly(true)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public string ArmorRulesInfo
		{
			get
			{
				// Starts the text with a fixed prefix and the armor rules row number. The loop
				// then appends the title of each column of the ArmorRulesType table and the cell
				// in that row, with fixed separators between them.
				string text = Demeanor.StringEncryptor.ᐁ("ᒻᓘᓠᒉ") + this.ArmorRulesType.Row.ToString() + Demeanor.StringEncryptor.ᐁ("ᒣᒉᒉ");
				TwoDAFile twoDAFile = TwoDAManager.Instance.Get(this.ArmorRulesType.TwoDAName);
				for (int i = 0; i < twoDAFile.Columns.Count; i++)
				{
					TwoDAColumn column = twoDAFile.Columns[i];
					text += Demeanor.StringEncryptor.ᐁ("ᒑ") + column.Title + Demeanor.StringEncryptor.ᐁ("ᒣ") + column[this.ArmorRulesType.Row] + Demeanor.StringEncryptor.ᐁ("ᒒᒕᒉ");
				}
				return text;
			}
			// The setter does nothing, so values entered in the grid are discarded.
			set
			{
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template__Plot")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Plot
		{
			get
			{
				return this.m_cItemData.Plot;
			}
			set
			{
				this.m_cItemData.Plot = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Droppable")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Droppable
		{
			get
			{
				return this.m_cItemData.Droppable;
			}
			set
			{
				this.m_cItemData.Droppable = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Pickpocketable")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Pickpocketable
		{
			get
			{
				return this.m_cItemData.Pickpocketable;
			}
			set
			{
				this.m_cItemData.Pickpocketable = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Stolen")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Stolen
		{
			get
			{
				return this.m_cItemData.Stolen;
			}
			set
			{
				this.m_cItemData.Stolen = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Cursed")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool Cursed
		{
			get
			{
				return this.m_cItemData.Cursed;
			}
			set
			{
				this.m_cItemData.Cursed = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ItemPropActivePreference")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public NWN2ItemTemplateData.ItemPropActivePref ItemPropActivePreference
		{
			get
			{
				return this.m_cItemData.ItemPropActivePreference;
			}
			set
			{
				this.m_cItemData.ItemPropActivePreference = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ContainerPreference")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public TwoDAReference ContainerPreference
		{
			get
			{
				return this.m_cItemData.ContainerPreference;
			}
			set
			{
				this.m_cItemData.ContainerPreference = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ForceIntoPreferedContainer")]
		public bool ForceIntoPreferedContainer
		{
			get
			{
				return this.m_cItemData.ForceIntoPreferedContainer;
			}
			set
			{
				this.m_cItemData.ForceIntoPreferedContainer = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[Editor(typeof(TwoDAIconTypeEditor), typeof(UITypeEditor))]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_Icon")]
		public TwoDAReference Icon
		{
			get
			{
				return this.m_cItemData.Icon;
			}
			set
			{
				this.m_cItemData.Icon = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[PartSelector("_A", "", "", true, "({0})(?'VariantNumber'[0-9]+)({1})", "{0}")]
		[Editor(typeof(PartSelectorTypeEditor), typeof(UITypeEditor))]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ModelPart1")]
		public byte ModelPart1
		{
			get
			{
				return this.m_cItemData.ModelPart1;
			}
			// Changing a model part raises only an Appearance change, not All.
			set
			{
				this.m_cItemData.ModelPart1 = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[PartSelector("_B", "", "", true, "({0})(?'VariantNumber'[0-9]+)({1})", "{0}")]
		[Editor(typeof(PartSelectorTypeEditor), typeof(UITypeEditor))]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ModelPart2")]
		public byte ModelPart2
		{
			get
			{
				return this.m_cItemData.ModelPart2;
			}
			set
			{
				this.m_cItemData.ModelPart2 = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[PartSelector("_C", "", "", true, "({0})(?'VariantNumber'[0-9]+)({1})", "{0}")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_ModelPart3")]
		[Editor(typeof(PartSelectorTypeEditor), typeof(UITypeEditor))]
		public byte ModelPart3
		{
			get
			{
				return this.m_cItemData.ModelPart3;
			}
			set
			{
				this.m_cItemData.ModelPart3 = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_UIScreen")]
		public TwoDAReference UIScreen
		{
			get
			{
				return this.m_cItemData.ContainerUI;
			}
			set
			{
				this.m_cItemData.ContainerUI = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[ResourceEntry("SEF")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2ItemTemplate_AppearanceSEF")]
		public IResourceEntry AppearanceSEF
		{
			get
			{
				return this.m_cItemData.AppearanceSEF;
			}
			set
			{
				this.m_cItemData.AppearanceSEF = value;
			}
		}

		[Browsable(false)]
		public NWN2_SHADOW_CAST CastsShadow
		{
			get
			{
				return this.m_cItemData.m_bCastsShadow;
			}
			// Not shown in the grid, but setting it still raises an Appearance change.
			set
			{
				this.m_cItemData.m_bCastsShadow = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[Browsable(false)]
		public NWN2_SHADOW_RECEIVE ReceivesShadows
		{
			get
			{
				return this.m_cItemData.m_bReceivesShadow;
			}
			set
			{
				this.m_cItemData.m_bReceivesShadow = value;
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		public void CopyArmorFrom(INWN2ArmorAccessorySet cSet)
		{
			// All copying of the armor pieces is done by the armor accessory data.
			this.m_cArmorAccessoryData.CopyArmorFrom(cSet);
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Chest")]
		public INWN2ArmorPieceWithAccessories Chest
		{
			get
			{
				return this.m_cArmorAccessoryData.Chest;
			}
			set
			{
				this.m_cArmorAccessoryData.Chest = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasHelm")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		public bool HasHelm
		{
			get
			{
				return this.m_cArmorAccessoryData.HasHelm;
			}
			set
			{
				this.m_cArmorAccessoryData.HasHelm = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Helm")]
		public INWN2ArmorPiece Helm
		{
			get
			{
				return this.m_cArmorAccessoryData.Helm;
			}
			set
			{
				this.m_cArmorAccessoryData.Helm = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasBoots")]
		public bool HasBoots
		{
			get
			{
				return this.m_cArmorAccessoryData.HasBoots;
			}
			set
			{
				this.m_cArmorAccessoryData.HasBoots = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Boots")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		public INWN2ArmorPiece Boots
		{
			get
			{
				return this.m_cArmorAccessoryData.Boots;
			}
			set
			{
				this.m_cArmorAccessoryData.Boots = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasGloves")]
		public bool HasGloves
		{
			get
			{
				return this.m_cArmorAccessoryData.HasGloves;
			}
			set
			{
				this.m_cArmorAccessoryData.HasGloves = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Gloves")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		public INWN2ArmorPiece Gloves
		{
			get
			{
				return this.m_cArmorAccessoryData.Gloves;
			}
			set
			{
				this.m_cArmorAccessoryData.Gloves = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasBelt")]
		public bool HasBelt
		{
			get
			{
				return this.m_cArmorAccessoryData.HasBelt;
			}
			set
			{
				this.m_cArmorAccessoryData.HasBelt = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Belt")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		public INWN2ArmorPiece Belt
		{
			get
			{
				return this.m_cArmorAccessoryData.Belt;
			}
			set
			{
				this.m_cArmorAccessoryData.Belt = value;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_HasCloak")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		public bool HasCloak
		{
			get
			{
				return this.m_cArmorAccessoryData.HasCloak;
			}
			set
			{
				this.m_cArmorAccessoryData.HasCloak = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Armor")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Cloak")]
		public INWN2ArmorPiece Cloak
		{
			get
			{
				return this.m_cArmorAccessoryData.Cloak;
			}
			set
			{
				this.m_cArmorAccessoryData.Cloak = value;
			}
		}

		[Browsable(false)]
		public OEITintSet BaseTint
		{
			// Its Color2 and Color3 are kept equal to those of Tint by HandleTintChanged,
			// HandleBaseTintChanged and the Tint setter. Color1 is not mirrored.
			get
			{
				return this.m_cArmorAccessoryData.BaseTint;
			}
		}

		[Browsable(false)]
		public EventHandler<AppearanceChangeEventArgs> Changed
		{
			get
			{
				return this.m_cArmorAccessoryData.Changed;
			}
			// AddTemplateEventHandlers combines HandleArmorChanged into this delegate, so
			// assigning a new value here also removes that handler.
			set
			{
				this.m_cArmorAccessoryData.Changed = value;
			}
		}

		// Copies Color2 and Color3 from the armor base tint into the template tint.
		// HandleTintChanged is detached during the copy; otherwise the tint event would copy the
		// colors straight back and the two handlers would trigger each other.
		private void HandleBaseTintChanged(object sender, EventArgs e)
		{
			if (this.m_cTintData.Tint != null)
			{
				this.m_cTintData.Tint.TintChanged -= this.HandleTintChanged;
			}
			this.m_cTintData.Tint.Color2 = this.m_cArmorAccessoryData.BaseTint.Color2;
			this.m_cTintData.Tint.Color3 = this.m_cArmorAccessoryData.BaseTint.Color3;
			if (this.m_cTintData.Tint != null)
			{
				this.m_cTintData.Tint.TintChanged += this.HandleTintChanged;
			}
			if (NWN2ItemTemplate.AppearanceChanged != null)
			{
				NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Tint);
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		public OEITintSet Tint
		{
			get
			{
				return this.m_cTintData.Tint;
			}
			set
			{
				// Moves the HandleTintChanged subscription from the old tint to the new one, so an
				// old tint that is no longer used does not keep raising events for this template.
				if (this.m_cTintData.Tint != null)
				{
					this.m_cTintData.Tint.TintChanged -= this.HandleTintChanged;
				}
				this.m_cTintData.Tint = value;
				if (this.m_cTintData.Tint != null)
				{
					this.m_cTintData.Tint.TintChanged += this.HandleTintChanged;
				}
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Tint);
				}
				// HandleBaseTintChanged is detached while Color2 and Color3 are pushed into the
				// base tint, so the base tint's events do not copy them back into Tint.
				this.m_cArmorAccessoryData.BaseTint.TintChanged -= this.HandleBaseTintChanged;
				this.m_cArmorAccessoryData.BaseTint.Color2 = this.m_cTintData.Tint.Color2;
				this.m_cArmorAccessoryData.BaseTint.Color3 = this.m_cTintData.Tint.Color3;
				this.m_cArmorAccessoryData.BaseTint.TintChanged += this.HandleBaseTintChanged;
			}
		}

		public string GetModelPartPrefix(string sUserString)
		{
			// The prefix is the cell in the BaseItem row of a fixed column of a fixed 2DA table.
			TwoDAFile twoDAFile = TwoDAManager.Instance.Get(Demeanor.StringEncryptor.ᐁ("ᓋᓊᓜᓎᓒᓝᓎᓖᓜ"));
			string result = twoDAFile[Demeanor.StringEncryptor.ᐁ("ᒲᓝᓎᓖᒬᓕᓊᓜᓜ")][this.BaseItem.Row];
			return result;
		}

		public OEIUVScrollSet UVScroll
		{
			get
			{
				return this.m_cScrollData.UVScroll;
			}
			set
			{
				// Moves HandleUVScrollChanged from the old scroll set to the new one before
				// announcing the change.
				if (this.m_cScrollData.UVScroll != null)
				{
					this.m_cScrollData.UVScroll.UVScrollChanged -= this.HandleUVScrollChanged;
				}
				this.m_cScrollData.UVScroll = value;
				if (this.m_cScrollData.UVScroll != null)
				{
					this.m_cScrollData.UVScroll.UVScrollChanged += this.HandleUVScrollChanged;
				}
				if (NWN2ItemTemplate.AppearanceChanged != null)
				{
					NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.UVScroll);
				}
			}
		}

		// Passes any change inside the scroll set on as a UVScroll appearance change.
		private void HandleUVScrollChanged(object sender, EventArgs e)
		{
			if (NWN2ItemTemplate.AppearanceChanged != null)
			{
				NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.UVScroll);
			}
		}

		private void AddTemplateEventHandlers()
		{
			// Needs the tint, base tint and scroll objects to exist, which the data objects
			// provide from construction and from CopyFromTemplate.
			this.m_cTintData.Tint.TintChanged += this.HandleTintChanged;
			this.BaseTint.TintChanged += this.HandleBaseTintChanged;
			this.m_cScrollData.UVScroll.UVScrollChanged += this.HandleUVScrollChanged;
			// Delegate.Combine keeps the subscribers already on Changed and adds
			// HandleArmorChanged after them.
			this.m_cArmorAccessoryData.Changed = (EventHandler<AppearanceChangeEventArgs>)Delegate.Combine((Delegate)this.m_cArmorAccessoryData.Changed, new EventHandler<AppearanceChangeEventArgs>(this.HandleArmorChanged));
		}

		// Tint changes go through HandleTintChanged so that the base tint is synced again. Every
		// other change type is forwarded unchanged with this template as sender.
		private void HandleArmorChanged(object sender, AppearanceChangeEventArgs args)
		{
			if (args.ChangeType == AppearanceChangeType.Tint)
			{
				this.HandleTintChanged(sender, args);
				return;
			}
			if (NWN2ItemTemplate.AppearanceChanged != null)
			{
				NWN2ItemTemplate.AppearanceChanged(this, args.ChangeType);
			}
		}

		// Announces the tint change first, then copies Color2 and Color3 into the armor base tint
		// with its handler detached to stop the echo.
		private void HandleTintChanged(object sender, EventArgs e)
		{
			if (NWN2ItemTemplate.AppearanceChanged != null)
			{
				NWN2ItemTemplate.AppearanceChanged(this, AppearanceChangeType.Tint);
			}
			this.m_cArmorAccessoryData.BaseTint.TintChanged -= this.HandleBaseTintChanged;
			this.m_cArmorAccessoryData.BaseTint.Color2 = this.m_cTintData.Tint.Color2;
			this.m_cArmorAccessoryData.BaseTint.Color3 = this.m_cTintData.Tint.Color3;
			this.m_cArmorAccessoryData.BaseTint.TintChanged += this.HandleBaseTintChanged;
		}

		public int LookupMaximumStackSize()
		{
			int result = 0;
			// Builds a reference to a fixed table and column at the base item row; its string form
			// is the cell text.
			TwoDAReference twoDAReference = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓋᓊᓜᓎᓒᓝᓎᓖᓜ"), Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓌᓔᓒᓗᓐ"), false, this.BaseItem.Row);
			if (twoDAReference != null)
			{
				// Parsed with the invariant culture, so a cell of "10" gives 10 whatever the
				// locale; text that is not an integer throws FormatException.
				result = int.Parse(twoDAReference.ToString(), System.Globalization.NumberFormatInfo.InvariantInfo);
			}
			return result;
		}

		// Returns 0 if the table or its column cannot be found. Otherwise it parses the cell at
		// the ArmorRulesType row, and a cell that is not an integer throws.
		public int LookupBaseACBonus()
		{
			int result = 0;
			TwoDAFile twoDAFile = TwoDAManager.Instance.Get(Demeanor.StringEncryptor.ᐁ("ᓊᓛᓖᓘᓛᓛᓞᓕᓎᓜᓝᓊᓝᓜ"));
			if (twoDAFile != null)
			{
				TwoDAColumn twoDAColumn = twoDAFile[Demeanor.StringEncryptor.ᐁ("ᒪᒬᒫᒸᒷᒾᒼ")];
				if (twoDAColumn != null)
				{
					result = int.Parse(twoDAColumn[this.ArmorRulesType.Row], System.Globalization.NumberFormatInfo.InvariantInfo);
				}
			}
			return result;
		}

		// Adds up cells from two tables. Each AC bonus property adds the cell at its CostValue row
		// from one table. Each decrease-AC property whose subtype is natural, armour or shield
		// adds the cell from the other table. Cells are added as read, so the sign comes from the
		// table. For example, two AC bonus properties whose cells read 2 and 1 give 3.
		public int LookupItemProperiesACMods()
		{
			int cnwitem_PROPERTY_AC_BONUS = NWN2RulesLib.CNWITEM_PROPERTY_AC_BONUS;
			int cnwitem_PROPERTY_DECREASE_AC = NWN2RulesLib.CNWITEM_PROPERTY_DECREASE_AC;
			int num = 0;
			int count = this.Properties.Count;
			for (int i = 0; i < count; i++)
			{
				NWN2ItemPropertyInfo nWN2ItemPropertyInfo = this.Properties[i];
				if (nWN2ItemPropertyInfo.PropertyName.Row == cnwitem_PROPERTY_AC_BONUS)
				{
					TwoDAFile twoDAFile = TwoDAManager.Instance.Get(Demeanor.StringEncryptor.ᐁ("ᓒᓙᓛᓙᓈᓋᓘᓗᓞᓜᓌᓘᓜᓝ"));
					if (twoDAFile != null)
					{
						num += int.Parse(twoDAFile[Demeanor.StringEncryptor.ᐁ("ᒿᓊᓕᓞᓎ")][nWN2ItemPropertyInfo.CostValue.Row], System.Globalization.NumberFormatInfo.InvariantInfo);
					}
				}
				else if (nWN2ItemPropertyInfo.PropertyName.Row == cnwitem_PROPERTY_DECREASE_AC && nWN2ItemPropertyInfo.HasSubType && (nWN2ItemPropertyInfo.Subtype.Row == NWN2ItemTemplate.NWSITEMPROPERTY_AC_NATURAL || nWN2ItemPropertyInfo.Subtype.Row == NWN2ItemTemplate.NWSITEMPROPERTY_AC_ARMOUR_BONUS || nWN2ItemPropertyInfo.Subtype.Row == NWN2ItemTemplate.NWSITEMPROPERTY_AC_SHIELD_BONUS))
				{
					TwoDAFile twoDAFile = TwoDAManager.Instance.Get(Demeanor.StringEncryptor.ᐁ("ᓒᓙᓛᓙᓈᓗᓎᓐᒞᓌᓘᓜᓝ"));
					if (twoDAFile != null)
					{
						num += int.Parse(twoDAFile[Demeanor.StringEncryptor.ᐁ("ᒿᓊᓕᓞᓎ")][nWN2ItemPropertyInfo.CostValue.Row], System.Globalization.NumberFormatInfo.InvariantInfo);
					}
				}
			}
			return num;
		}

		public bool IsBaseTypeShield()
		{
			// GetBaseItemType is cast from the BaseItem row on each comparison, so the three
			// comparisons read the same row.
			return this.GetBaseItemType() == CNWItem.BaseItemType.BIT_SMALLSHIELD || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_LARGESHIELD || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_TOWERSHIELD;
		}

		public bool IsBaseTypeArmor()
		{
			// True for body armor and for boots, helmets, gloves, cloaks and belts; this is what
			// decides whether the armor data is saved and loaded.
			return this.GetBaseItemType() == CNWItem.BaseItemType.BIT_ARMOR || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_BOOTS || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_HELMET || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_GLOVES || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_CLOAK || this.GetBaseItemType() == CNWItem.BaseItemType.BIT_BELT;
		}

		public CNWItem.BaseItemType GetBaseItemType()
		{
			// A direct cast of the row number with no range check, so a row that matches no named
			// value still casts.
			return (CNWItem.BaseItemType)this.BaseItem.Row;
		}

		// With both flags true, a base bonus of 4 and property mods of 2 give 6. With both flags
		// false the result is 0 and no table is read.
		public int CalculateACModifiers(bool bIncludeBase, bool bIncludeProperties)
		{
			int num = 0;
			if (bIncludeBase)
			{
				num += this.LookupBaseACBonus();
			}
			if (bIncludeProperties)
			{
				num += this.LookupItemProperiesACMods();
			}
			return num;
		}

		// Builds a fresh rules item from the base item id, the armor rules type byte and the
		// chest's armor visual type byte; nothing is cached.
		public CNWItem GetCNWItem()
		{
			CNWItem cNWItem = new CNWItem();
			cNWItem.SetBaseItemID((CNWItem.BaseItemType)this.BaseItem.Row);
			cNWItem.SetArmorRulesType(this.ArmorRulesType.RowByte);
			cNWItem.GetArmorSet().GetChest().SetArmorVisualType(this.Chest.ArmorVisualType.RowByte);
			return cNWItem;
		}

		// Non-armor items take the base item cost. Body armor takes the cost from the armor rules
		// stats, but only when the rules type row is valid; otherwise the cost stays 0. It is also
		// 0 when the rules have no entry for the base item. The float is truncated on the cast, so
		// 12.7 becomes 12.
		public uint CalculateBaseCosts()
		{
			float num = 0f;
			this.GetCNWItem();
			CNWBaseItem baseItem = NWN2RulesMgr.GetRules().GetBaseItem(this.BaseItem.Row);
			if (baseItem != null)
			{
				if (this.GetBaseItemType() != CNWItem.BaseItemType.BIT_ARMOR)
				{
					num = baseItem.GetBaseCost();
				}
				else if (NWN2RulesMgr.GetRules().GetIsArmorRuleStatsIDValid(this.ArmorRulesType.Row) == NWN2RulesLib.TRUE)
				{
					num = NWN2RulesMgr.GetRules().GetArmorRulesStats(this.ArmorRulesType.Row).GetCost();
				}
			}
			return (uint)num;
		}

		private float CalculatePassiveCost(NWN2ItemPropertyInfo pItemProperty)
		{
			return 0f;
		}

		private bool IsActiveProperty(NWN2ItemPropertyInfo pItemInfo)
		{
			string a = pItemInfo.PropertyName.ToString();
			return a != Demeanor.StringEncryptor.ᐁ("");
		}
	}
}

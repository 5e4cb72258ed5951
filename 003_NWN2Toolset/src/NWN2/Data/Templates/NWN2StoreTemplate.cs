/*
 * Store template that exposes store settings as editor properties over two data objects:
 * m_CoreData holds the fields common to object templates, and m_StoreTemplateData holds store
 * behavior, prices and scripts. Saving and loading pass the same GFF struct to both objects in
 * turn, and the common part is tagged with the UTM resource type. The tag, localized name and
 * classification setters raise the static ClassificationChanged event, and the tag setter also
 * raises this instance's NameChanged. Appearance notifications are batched by calling
 * BeginAppearanceUpdate, then EndAppearanceUpdate, which raises one AppearanceChanged for
 * everything.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.SSF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

using OEILocalization;

using NWN2Toolset.Data;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.IO;


namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2StoreTemplate : INWN2Template, INWN2Object
	{
		/// <summary>
		/// Both events are static, so one handler list is shared by every store template; handlers
		/// tell instances apart by the sender argument.
		/// </summary>
		public static EventHandler ClassificationChanged;
		public static AppearanceChangedHandler AppearanceChanged;

		private NameChangedEventHandler nameChangedEvent;

		/// <summary>
		/// Cleared by BeginAppearanceUpdate and set again by EndAppearanceUpdate;
		/// CanUpdateAppearance reports it so callers can hold off appearance work during a batch.
		/// </summary>
		private bool appearanceUpdatingAllowed = true;

		// data
		internal NWN2ObjectTemplateData m_CoreData = new NWN2ObjectTemplateData();
		
		/// <summary>
		/// Store-only data; both data objects are created here, so neither is null on a fresh
		/// template until CopyFromTemplate replaces them.
		/// </summary>
		internal NWN2StoreTemplateData m_StoreTemplateData = new NWN2StoreTemplateData();


		// constructors
		public NWN2StoreTemplate()
		{
		}


		#region INWN2Object interface properties
		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get { return NWN2ObjectType.Store; }
		}
		#endregion

		#region INWN2Object interface methods

		/// <summary>
		/// The common fields are written before the store fields, into the same struct, using the
		/// UTM type label.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			m_CoreData.SaveIntoGFFStruct( cStruct, bIsBlueprint, "UTM" );
			m_StoreTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint );
		}
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// The common part is read with this template's own UTM resource type, so both halves
			// load from one struct.
			m_CoreData.LoadFromGFFStruct( cStruct, bIsBlueprint, this.ResourceType, "UTM" );
			m_StoreTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint );
		}
		#endregion
		
		#region INWN2Template interface properties
		/// <summary>
		/// Name has no storage of its own and no setter; it reads the tag, so renaming goes through
		/// Tag.
		/// </summary>
		[Browsable(false)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Name
		{
			get { return m_CoreData.Tag; }
		}
		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get { return nameChangedEvent; }
			set { nameChangedEvent = value; }
		}
		#endregion


		#region INWN2Template interface functions
		/// <summary>
		/// Replaces both data objects with serialization clones of the source's, so later edits to
		/// either template do not reach the other. Events and the appearance flag are left as they
		/// were.
		/// </summary>
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			NWN2StoreTemplate cStoreTemplate = cTemplate as NWN2StoreTemplate;
			// Any template that is not a store template, including null, is rejected with an
			// exception before either field changes.
			if (null == cStoreTemplate)
			{
				throw new Exception("Cannot load template data from another template of a different biotware type!");
			}
			m_CoreData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(cStoreTemplate.m_CoreData);
			m_StoreTemplateData = (NWN2StoreTemplateData)CommonUtils.SerializationClone(cStoreTemplate.m_StoreTemplateData);
		}

		public void BeginAppearanceUpdate()
		{
			appearanceUpdatingAllowed = false;
		}
		/// <summary>
		/// Updates are re-enabled before the event is raised, so handlers that check
		/// CanUpdateAppearance see true.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			appearanceUpdatingAllowed = true;
			if (AppearanceChanged != null)
			{
				AppearanceChanged(this, AppearanceChangeType.All);
			}
		}
		
		public bool CanUpdateAppearance()
		{
			return appearanceUpdatingAllowed;
		}
		#endregion

		#region data fields from m_CoreData
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get { return m_CoreData.LocalizedName; }
			set
			{
				// The new value is stored before the event fires, so handlers read the updated
				// name.
				m_CoreData.LocalizedName = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		public string Tag
		{
			get { return m_CoreData.Tag; }
			set
			{
				// The old tag is kept so NameChanged can report both names; because Name reads the
				// tag, this is the template's rename.
				string sOldName = m_CoreData.Tag;
				m_CoreData.Tag = value;
				if ( NameChanged != null )
					NameChanged( this, new NameChangedEventArgs( this, sOldName, value ));
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		public OEIExoLocString LocalizedDescription
		{
			get { return m_CoreData.LocalizedDescription; }
			set
			{
				m_CoreData.LocalizedDescription = value;
			}
		}

		/// <summary>
		/// Changing the classification raises ClassificationChanged but not NameChanged.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		public string Classification
		{
			get { return m_CoreData.Classification; }
			set
			{
				m_CoreData.Classification = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Looked up on each read from the UTM extension rather than stored per instance.
		/// </summary>
		[Browsable(false)]
		public UInt16 ResourceType
		{ get { return BWResourceTypes.GetResourceType("UTM"); } }

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		public NWN2ScriptVarTable Variables
		{
			get { return m_CoreData.Variables; }
			set { m_CoreData.Variables = value; }
		}

		/// <summary>
		/// Returns a new empty collection on each call, so this template adds no resources of its
		/// own to an export.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cReturn = new ResourceEntryCollection();
			return cReturn;
		}

		/// <summary>
		/// Version control uses the same empty set as export.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		/// <summary>
		/// Only the basic dependencies that NWN2TemplateUtils derives from this template are merged
		/// into a new collection.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cReturn = new ResourceEntryCollection();
			cReturn.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			return cReturn;
		}

		/// <summary>
		/// Same as Name, so the tag.
		/// </summary>
		[Browsable(false)]
		public string VersionControlName
		{
			get { return Name; }
		}
		#endregion


		#region data fields from m_StoreTemplateData
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_BlackMarket")]
		public bool BlackMarket
		{
			get { return m_StoreTemplateData.BlackMarket; }
			set { m_StoreTemplateData.BlackMarket = value; }
		}

		/// <summary>
		/// Backed by the data field BlackMarketBuyMarkdown; only the editor name differs.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_BlackMarketBuyFromPlayerPricePercent")]
		public int BlackMarketBuyFromPlayerPricePercent
		{
			get { return m_StoreTemplateData.BlackMarketBuyMarkdown; }
			set { m_StoreTemplateData.BlackMarketBuyMarkdown = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_IdentifyPrice")]
		public int IdentifyPrice
		{
			get { return m_StoreTemplateData.IdentifyPrice; }
			set { m_StoreTemplateData.IdentifyPrice = value; }
		}

		/// <summary>
		/// The editor name is from the player's side: this reads and writes the store's BuyMarkup
		/// field.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_BuyMarkup")]
		public int SellToPlayerPricePercent
		{
			get { return m_StoreTemplateData.BuyMarkup; }
			set { m_StoreTemplateData.BuyMarkup = value; }
		}

		/// <summary>
		/// Also named from the player's side: backed by the store's SellMarkdown field.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_SellMarkdown")]
		public int BuyFromPlayerPricePercent
		{
			get { return m_StoreTemplateData.SellMarkdown; }
			set { m_StoreTemplateData.SellMarkdown = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_MaximumBuyPrice")]
		public int MaximumBuyPrice
		{
			get { return m_StoreTemplateData.MaximumBuyPrice; }
			set { m_StoreTemplateData.MaximumBuyPrice = value; }
		}


		/// <summary>
		/// Holds a script resource entry; the editor and converter attributes let the property grid
		/// pick an NSS script.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_OnOpenStore")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		public IResourceEntry OnOpenStore
		{
			get { return m_StoreTemplateData.OnOpenStore; }
			set { m_StoreTemplateData.OnOpenStore = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_OnCloseStore")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Script)]
		[ResourceEntry("NSS")]
		[Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
		public IResourceEntry OnCloseStore
		{
			get { return m_StoreTemplateData.OnCloseStore; }
			set { m_StoreTemplateData.OnCloseStore = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_StoreGold")]
		public int StoreGold
		{
			get { return m_StoreTemplateData.StoreGold; }
			set { m_StoreTemplateData.StoreGold = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_WillNotBuy")]
		public TwoDAReferenceCollection WillNotBuy
		{
			// The getter returns the stored collection itself, so edits made through it change the
			// template directly.
			get { return m_StoreTemplateData.WillNotBuyList; }
			set { m_StoreTemplateData.WillNotBuyList = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2StoreTemplate_WillOnlyBuy")]
		public TwoDAReferenceCollection WillOnlyBuy
		{
			// Like WillNotBuy, this hands out the stored collection rather than a copy.
			get { return m_StoreTemplateData.WillOnlyBuyList; }
			set { m_StoreTemplateData.WillOnlyBuyList = value; }
		}
		#endregion
	}
}

/*
 * Abstract base for tree templates, whose state is split across three data objects. Object
 * template data holds the tag, the localized name and description, the classification and the
 * variables. Tree template data holds the appearance, seed, shadows and fade. Scalable data holds
 * the scale. Save and load visit these three in the same fixed order. Setters raise the static
 * ClassificationChanged or AppearanceChanged events, which are shared by every tree template
 * instance. The Tag setter also raises the per-instance NameChanged. BeginAppearanceUpdate and
 * EndAppearanceUpdate only toggle a flag that callers read through CanUpdateAppearance; no setter
 * here checks that flag.
 */
using System;
using System.ComponentModel;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2TreeTemplate : INWN2Template, INWN2Object, INWN2Exportable, INWN2ScalableObject
	{
		/// <summary>
		/// The same field name is passed to both the save and the load of the object template data,
		/// so the two stay paired.
		/// </summary>
		private const string TemplateDataFieldName = "TemplateField";

		/// <summary>
		/// A public static field, so one subscriber list receives notifications from every tree
		/// template and blueprint, and any code can overwrite the whole list by assignment.
		/// </summary>
		public static EventHandler ClassificationChanged;

		public static AppearanceChangedHandler AppearanceChanged;

		private NameChangedEventHandler m_cNameChangedEvent;
		/// <summary>
		/// Starts true; only BeginAppearanceUpdate sets it false, and EndAppearanceUpdate sets it
		/// true again.
		/// </summary>
		private bool m_bCanUpdateAppearance = true;

		internal NWN2ObjectTemplateData m_cObjectTemplateData = new NWN2ObjectTemplateData();
        internal NWN2TreeTemplateData m_cTreeTemplateData = new NWN2TreeTemplateData();
        private NWN2ScalableObjectData m_cScalableObjectData = new NWN2ScalableObjectData();

        public NWN2TreeTemplate()
		{ }
		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get
			{
				return NWN2ObjectType.Tree;
			}
		}
		/// <summary>
		/// Writes object template, then tree, then scalable data; the loader reads them in this
		/// same order.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            m_cObjectTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint, TemplateDataFieldName);
			m_cTreeTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
			m_cScalableObjectData.SaveIntoStruct(cStruct);
		}
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            // Only the object template data also receives the resource type when loading.
            m_cObjectTemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType, TemplateDataFieldName);
			m_cTreeTemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint);
			m_cScalableObjectData.LoadFromStruct(cStruct);
		}
		#region INWN2ObjectProperties Members
		/// <summary>
		/// Read-only and mirrors Tag, so renaming goes through Tag and its events.
		/// </summary>
		[Browsable(false)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
		public string Name
		{
			get
			{
                return m_cObjectTemplateData.Tag;
			}
		}
		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return m_cNameChangedEvent;
			}
			set
			{
				m_cNameChangedEvent = value;
			}
		}
		#endregion

		/// <summary>
		/// Throws for anything that is not a tree template. Otherwise replaces all three data
		/// objects with SerializationClone results taken from the source, leaving
		/// blueprint-specific state in subclasses untouched.
		/// </summary>
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			NWN2TreeTemplate cTreeTemplate = cTemplate as NWN2TreeTemplate;
			if(cTreeTemplate == null)
			{
				throw new Exception("The passed in template was not a tree template.  Cannot create tree blueprint from this template.");
			}

			m_cObjectTemplateData = CommonUtils.SerializationClone(cTreeTemplate.m_cObjectTemplateData) as NWN2ObjectTemplateData;
			m_cTreeTemplateData = CommonUtils.SerializationClone(cTreeTemplate.m_cTreeTemplateData) as NWN2TreeTemplateData;
            m_cScalableObjectData = CommonUtils.SerializationClone(cTreeTemplate.m_cScalableObjectData) as NWN2ScalableObjectData;
		}
		
		public void BeginAppearanceUpdate()
		{
			m_bCanUpdateAppearance = false;
		}

		/// <summary>
		/// Re-enables updates and fires AppearanceChangeType.All even if BeginAppearanceUpdate was
		/// never called.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bCanUpdateAppearance = true;
			
			if(AppearanceChanged != null)
			{
				AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		public bool CanUpdateAppearance()
		{
			return m_bCanUpdateAppearance;
		}

		#region Template accessors
		[Browsable(true)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return m_cObjectTemplateData.LocalizedName;
			}
			set
			{
				m_cObjectTemplateData.LocalizedName = value;
				if(ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		[Browsable(true)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return m_cObjectTemplateData.LocalizedDescription;
			}
			set
			{
				m_cObjectTemplateData.LocalizedDescription = value;
			}
		}
		/// <summary>
		/// Every tree template reports the "utt-tree" resource type, and the file header extension
		/// is derived from this value.
		/// </summary>
		[Browsable(false)]
		public ushort ResourceType
		{
			get
			{
				return BWResourceTypes.GetResourceType("utt-tree");
			}
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		[Browsable(true)]
		public string Tag
		{
			get
			{
				return m_cObjectTemplateData.Tag;
			}
			// Captures the old tag before assigning so NameChanged can report both values, then
			// raises ClassificationChanged. Both events fire even when the new tag equals the old
			// one.
			set
			{
                string oldName = m_cObjectTemplateData.Tag;
                m_cObjectTemplateData.Tag = value;
				if(NameChanged != null)
				{
					NameChanged(this, new NameChangedEventArgs(this, oldName, value));
				}
				if(ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[Browsable(false)]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_cObjectTemplateData.Variables;
			}
			set
			{
				m_cObjectTemplateData.Variables = value;
			}
		}
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Classification
		{
			get
			{
				return m_cObjectTemplateData.Classification;
			}
			set
			{
                m_cObjectTemplateData.Classification = value;
				if(ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region INWN2Exportable Members

		/// <summary>
		/// Always empty; NWN2TreeBlueprint hides this with a version that adds its resource.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResourceCollection = new ResourceEntryCollection();

			return cResourceCollection;
		}
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}
		/// <summary>
		/// All dependencies come from NWN2TemplateUtils.GetBasicDependencies for this template.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResourceCollection = new ResourceEntryCollection();
			cResourceCollection.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			return cResourceCollection;
		}
		
		#endregion

		#region INWN2VersionControllable Members

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				return this.Name;
			}
		}

		#endregion

		#region Tree Accessors
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Appearance")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public TwoDAReference Appearance
		{
			get
			{
				return m_cTreeTemplateData.Appearance;
			}
			set
			{
				m_cTreeTemplateData.Appearance = value;
				if(AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		
		[TypeConverter(typeof(Vector3TypeConverter))]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Scale")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public Microsoft.DirectX.Vector3 Scale
		{
			get
			{
                return m_cScalableObjectData.Scale;
			}
			set
			{
                // Every component must be strictly positive. For example, (1, 0.5, 2) is stored
                // and raises AppearanceChanged, while (1, 0, 2) is dropped silently with no event.
                if (value.X > 0 && value.Y > 0 && value.Z > 0)
				{
                    m_cScalableObjectData.Scale = value;
                
                    if (AppearanceChanged != null)
                    {
                        AppearanceChanged(this, AppearanceChangeType.Appearance);
                    }
				}
			}
		}
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2TreeTemplate_Seed")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public uint Seed
		{
			get
			{
				return m_cTreeTemplateData.Seed;
			}
			set
			{
				m_cTreeTemplateData.Seed = value;
				if(AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CastsShadows")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public NWN2_SHADOW_CAST CastsShadow
		{
			get 
			{
				// Reads the enum straight from the data object's public field, with no conversion.
				return m_cTreeTemplateData.m_bCastsShadow; 
			}
			set 
			{
				m_cTreeTemplateData.m_bCastsShadow = value;
				if(AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_ReceivesShadows")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public NWN2_SHADOW_RECEIVE ReceivesShadows
		{
			get 
			{
				return m_cTreeTemplateData.m_bReceivesShadow; 
			}
			set 
			{
				m_cTreeTemplateData.m_bReceivesShadow = value;
				if(AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_TreeFadeIn")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public bool Fade
		{
			get 
			{
				// Any nonzero byte reads as true. For example, a loaded value of 3 gives true, but
				// writing true stores 1.
				return m_cTreeTemplateData.Fade > 0;
			}
			set 
			{
				m_cTreeTemplateData.Fade = (byte)(value ? 1 : 0);
				if(AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}
			}
		}
		#endregion
	}
}

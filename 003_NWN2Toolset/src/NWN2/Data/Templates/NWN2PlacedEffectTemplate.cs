/*
 * Holds a placed-effect template's data in two parts: the shared object data (tag, names,
 * classification, variables) and the effect data (effect resource and active flag). GFF saving and
 * loading go through both parts in the same order. Property setters raise events. Name and
 * classification edits raise the static ClassificationChanged, and Tag edits also raise the
 * per-instance NameChanged. Effect, Active and EndAppearanceUpdate raise the static
 * AppearanceChanged. The template exports no resources, and its dependencies come only from the
 * basic template checks.
 */
using System;
using System.Text;
using System.Security;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;

using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;

using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [ Serializable ]
    public abstract class NWN2PlacedEffectTemplate : INWN2Template, INWN2Object, INWN2Exportable
	{
		/// <summary>
		/// Static, so one handler list is shared by every placed-effect template. It is raised
		/// after LocalizedName, Tag or Classification is set.
		/// </summary>
		public static EventHandler				ClassificationChanged;

		private NameChangedEventHandler			m_dlgNameChanged;
		/// <summary>
		/// Cleared by BeginAppearanceUpdate and set again by EndAppearanceUpdate. It is only read
		/// through CanUpdateAppearance; the setters in this class raise AppearanceChanged without
		/// checking it.
		/// </summary>
		private bool							m_bCanUpdateAppearance = true;
		/// <summary>
		/// Static like ClassificationChanged. It receives the sender and a change type: All from
		/// EndAppearanceUpdate, and Appearance from Effect and Active.
		/// </summary>
		public static AppearanceChangedHandler	AppearanceChanged;

		/// <summary>
		/// Holds the fields common to object templates; Tag, the localized names, Classification
		/// and Variables read and write through it.
		/// </summary>
		internal NWN2ObjectTemplateData m_cNWN2ObjectTemplateData = new NWN2ObjectTemplateData();
		
		internal NWN2PlacedEffectTemplateData m_cNWN2PlacedEffectTemplateData = new NWN2PlacedEffectTemplateData();

		#region NWN2PlacedEffectTemplate constructors
		public NWN2PlacedEffectTemplate(){}
		#endregion

		#region INWN2Object Members

		[ Browsable( false ) ]
		public NWN2ObjectType ObjectType
		{
			get{ return NWN2ObjectType.PlacedEffect; }
		}

		/// <summary>
		/// Writes the object data before the effect data into the same struct, and
		/// LoadEverythingFromGFFStruct reads them in the same order. Both methods are virtual, so
		/// subclasses may override them.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			m_cNWN2ObjectTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint, NWN2Object.LocalizedNameLabel );
			m_cNWN2PlacedEffectTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint );
		}

		public virtual void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			m_cNWN2ObjectTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint, ResourceType, NWN2Object.LocalizedNameLabel );
			m_cNWN2PlacedEffectTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint );
		}
		#endregion

		#region INWN2Instance Members

		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General"), Browsable(false) ]
		public string Name
		{
			get{return m_cNWN2ObjectTemplateData.Tag;}
		}

		[ Browsable( false ) ]
		public NameChangedEventHandler NameChanged
		{
			get{return m_dlgNameChanged;}
			set{m_dlgNameChanged = value;}
		}
		#endregion

		#region INWN2Template
		/// <summary>
		/// Replaces both data objects with serialization clones of the source's, so later edits to
		/// either template do not reach the other. A template of any other type throws. No name,
		/// classification or appearance event is raised for the copy.
		/// </summary>
		public void CopyFromTemplate( INWN2Template cTemplate )
		{
			NWN2PlacedEffectTemplate castTemplate = cTemplate as NWN2PlacedEffectTemplate;
			
			if( castTemplate == null )
			{
				throw new Exception( RMManager.GetString(typeof(NWN2PlacedEffectTemplate), "Exception_Cannot_copy_non_NWN2PlacedEffectTemplate") );
			}

			m_cNWN2ObjectTemplateData = CommonUtils.SerializationClone( castTemplate.m_cNWN2ObjectTemplateData ) as NWN2ObjectTemplateData;
			m_cNWN2PlacedEffectTemplateData = CommonUtils.SerializationClone( castTemplate.m_cNWN2PlacedEffectTemplateData ) as NWN2PlacedEffectTemplateData;
		}

		public void BeginAppearanceUpdate()
		{
			m_bCanUpdateAppearance = false;
		}

		/// <summary>
		/// Raises one AppearanceChanged with All for everything changed since
		/// BeginAppearanceUpdate. Calls do not nest: a single End turns the flag back on after any
		/// number of Begins.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bCanUpdateAppearance = true;
			if( NWN2PlacedEffectTemplate.AppearanceChanged != null )
			{
				NWN2PlacedEffectTemplate.AppearanceChanged( this,
					AppearanceChangeType.All );
			}
		}

		public bool CanUpdateAppearance()
		{
			return m_bCanUpdateAppearance;
		}
		#endregion
		#region NWN2PlacedEffectTemplate properties

		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LocalizedName") ]
		public OEIExoLocString LocalizedName
		{
			get{return m_cNWN2ObjectTemplateData.LocalizedName;}
			set
			{
				m_cNWN2ObjectTemplateData.LocalizedName = value;
				
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LocalizedDescription") ]
		public OEIExoLocString LocalizedDescription
		{
			// Unlike LocalizedName, setting the description raises no ClassificationChanged.
			get{return m_cNWN2ObjectTemplateData.LocalizedDescription;}
			set{m_cNWN2ObjectTemplateData.LocalizedDescription = value;}
		}

		[ Browsable( false ) ]
		public ushort ResourceType
		{
			// The type is always PFX, and it is passed to the load so the shared data is read as
			// this type.
			get{return BWResourceTypes.GetResourceType("PFX");}
		}

		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Tag") ]
		public string Tag
		{
			get{return m_cNWN2ObjectTemplateData.Tag;}
			set
			{
				// The old tag is kept before the assignment so that NameChanged carries both
				// values. Because Name returns the tag, a tag change is also a name change.
				string sOld = m_cNWN2ObjectTemplateData.Tag;
				m_cNWN2ObjectTemplateData.Tag = value;

				if ( m_dlgNameChanged != null )
					m_dlgNameChanged( this, new NameChangedEventArgs( this, sOld, value ) );

				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Variables") ]
		[ Browsable( false ) ]
		[ NWN2ExportableProperty( NWN2ExportablePropertyType.Variables ) ]
		public NWN2ScriptVarTable Variables
		{
			get{return m_cNWN2ObjectTemplateData.Variables;}
			set{m_cNWN2ObjectTemplateData.Variables = value;}
		}

		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Classification") ]
		public string Classification
		{
			get{return m_cNWN2ObjectTemplateData.Classification;}
			set
			{
				m_cNWN2ObjectTemplateData.Classification = value;
				
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		#endregion

		#region INWN2Exportable Members

		/// <summary>
		/// Always returns an empty collection; GetResourcesToVersionControl returns the same.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection rgResults = new ResourceEntryCollection();
			return rgResults;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();	
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			// Everything comes from NWN2TemplateUtils.GetBasicDependencies; this class merges in
			// nothing of its own.
			ResourceEntryCollection rgResults = new ResourceEntryCollection();

            rgResults.Merge( NWN2TemplateUtils.GetBasicDependencies( this ) );

			return rgResults;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			// Name returns the tag, so the version-control name changes whenever Tag does.
			get { return Name; }
		}
		#endregion
		#region NWN2PlacedEffectProperties
		[ OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2PlacedEffectTemplate_Effect") ]
		[ ResourceEntryAttribute("SEF") ]
		public IResourceEntry Effect
		{
			get { return m_cNWN2PlacedEffectTemplateData.Effect; }
			set 
			{ 
				// AppearanceChanged is raised with Appearance on every set, even when the value is
				// unchanged.
				m_cNWN2PlacedEffectTemplateData.Effect = value; 
				if( NWN2PlacedEffectTemplate.AppearanceChanged != null )
				{
					NWN2PlacedEffectTemplate.AppearanceChanged( this, AppearanceChangeType.Appearance );
				}
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2PlacedEffectTemplate_Active") ]
		[ Browsable( false ) ]
        public bool Active
		{
			get{ return m_cNWN2PlacedEffectTemplateData.Active; }
			set 
			{ 
				// Raises the same change type as Effect, so listeners cannot tell from the type
				// alone which of the two changed.
				m_cNWN2PlacedEffectTemplateData.Active = value;
				if( NWN2PlacedEffectTemplate.AppearanceChanged != null )
				{
					NWN2PlacedEffectTemplate.AppearanceChanged( this, AppearanceChangeType.Appearance );
				}
			}
		}

		#endregion
    }
}

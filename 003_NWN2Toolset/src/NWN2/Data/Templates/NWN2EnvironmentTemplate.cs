/*
 * Abstract base for environment templates with resource type "env". It stores object, environment,
 * tint, scale and UV-scroll data objects and exposes them as property-grid properties. Changes to
 * naming raise the static ClassificationChanged event, and visual changes raise the static
 * AppearanceChanged event with a change type. The constructor and CopyFromTemplate subscribe to
 * the tint and UV-scroll objects, so edits made inside them also surface as appearance changes.
 * Subclasses supply scale handling and hook-point updates, which the Scale and Appearance setters
 * invoke.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using NWN2Toolset.Data;
using OEILocalization;
using Microsoft.DirectX;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2EnvironmentTemplate : INWN2Template, INWN2Object, INWN2Tintable, INWN2Exportable, INWN2ScalableObject, INWN2UVScrollable, IRunOnSerializationClone
	{
		/// <summary>
		/// Both events are public static delegate fields shared by all environment templates, so
		/// assigning one replaces every listener.
		/// </summary>
		static public EventHandler ClassificationChanged;

		static public AppearanceChangedHandler AppearanceChanged;
		/// <summary>
		/// Starts true. BeginAppearanceUpdate clears it and EndAppearanceUpdate sets it again, so
		/// CanUpdateAppearance reports false while a batch of changes is in progress.
		/// </summary>
		private bool m_bAppearanceDirty = true;
		#region Private data

		// Sub-templates
		internal NWN2ObjectTemplateData													m_objectTemplateData = new NWN2ObjectTemplateData();
		/// <summary>
		/// These are internal so that CopyFromTemplate can read another template's data directly.
		/// </summary>
		internal NWN2EnvironmentTemplateData											m_nwn2EnvironmentData = new NWN2EnvironmentTemplateData();
		internal NWN2TintableObjectData													m_nwn2TintableObjectData = new NWN2TintableObjectData();
		/// <summary>
		/// The scale and UV-scroll data are reachable only through this class's properties.
		/// </summary>
		NWN2ScalableObjectData															m_nwn2ScalableObjectData = new NWN2ScalableObjectData();
		NWN2UVScrollableObjectData														m_nwn2UVScrollableObjectData = new NWN2UVScrollableObjectData();
		#endregion


		#region Events

		NameChangedEventHandler															m_NameChangedHandler;

		#endregion


		#region Constructors

		/// <summary>
		/// HookEvents dereferences Tint and UVScroll, so freshly constructed data objects must
		/// supply non-null ones.
		/// </summary>
		public NWN2EnvironmentTemplate()
		{
			// Make and sink for the TintSet object
			InitCtorData();
		}

		public void InitCtorData()
		{
			HookEvents();
		}
		#endregion



		#region abstract functions
		/// <summary>
		/// Called by the Scale setter after a new scale is accepted, with the previous scale as the
		/// argument.
		/// </summary>
		abstract public void HandleScaleChanged(Vector3 cOldScale);
		/// <summary>
		/// Updates the positions of the hook points
		/// </summary>
		public abstract void UpdateHookPoints(bool bCreateDoors);
		#endregion


		#region INWN2Object Members

		[Browsable(false)]
		public NWN2ObjectType ObjectType
		{
			get { return NWN2ObjectType.Environment; }
		}

		/// <summary>
		/// Save and load touch the five data objects in the same order. Load passes the "env"
		/// resource type to the object data.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			this.m_objectTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint, NWN2Toolset.NWN2.Data.Templates.NWN2ObjectTemplateData.s_FIELD_LocalizedName);
			this.m_nwn2EnvironmentData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
			this.m_nwn2TintableObjectData.SaveIntoGFFStruct(cStruct);
			this.m_nwn2ScalableObjectData.SaveIntoStruct(cStruct);
			this.m_nwn2UVScrollableObjectData.SaveIntoGFFStruct( cStruct );
		}


		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			this.m_objectTemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint, this.ResourceType, NWN2Toolset.NWN2.Data.Templates.NWN2ObjectTemplateData.s_FIELD_LocalizedName);
			this.m_nwn2EnvironmentData.LoadFromGFFStruct(cStruct, bIsBlueprint);
			this.m_nwn2TintableObjectData.LoadFromGFFStruct(cStruct);
			this.m_nwn2ScalableObjectData.LoadFromStruct(cStruct);
			this.m_nwn2UVScrollableObjectData.LoadFromGFFStruct( cStruct );
		}

		/// <summary>
		/// Name is the tag, and is also used as VersionControlName.
		/// </summary>
		[Browsable(false)]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
		public String Name
		{
			get { return m_objectTemplateData.Tag; }
		}

		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return m_NameChangedHandler;
			}
			set
			{
				m_NameChangedHandler = value;
			}
		}

		/// <summary>
		/// Only another NWN2EnvironmentTemplate is accepted; any other template throws.
		/// </summary>
		public void CopyFromTemplate(INWN2Template cTemplate)
		{
			NWN2EnvironmentTemplate cTemplateAsEnvironmentTemplate = cTemplate as NWN2EnvironmentTemplate;
			if (cTemplateAsEnvironmentTemplate == null)
			{
				throw new Exception("Can't copy template of a different type (NWN2EnvironmentTemplate).");
			}

			// Each data object is cloned through serialization, so the copy shares no sub-objects
			// with the source. The handlers are then hooked onto the new tint and UV-scroll
			// objects.
			this.m_objectTemplateData					= (NWN2ObjectTemplateData)CommonUtils.SerializationClone(cTemplateAsEnvironmentTemplate.m_objectTemplateData);
			this.m_nwn2EnvironmentData					= (NWN2EnvironmentTemplateData)CommonUtils.SerializationClone(cTemplateAsEnvironmentTemplate.m_nwn2EnvironmentData);
			this.m_nwn2TintableObjectData				= (NWN2TintableObjectData)CommonUtils.SerializationClone(cTemplateAsEnvironmentTemplate.m_nwn2TintableObjectData);
			this.m_nwn2ScalableObjectData				= (NWN2ScalableObjectData)CommonUtils.SerializationClone(cTemplateAsEnvironmentTemplate.m_nwn2ScalableObjectData);
			this.m_nwn2UVScrollableObjectData			= ( NWN2UVScrollableObjectData )CommonUtils.SerializationClone( cTemplateAsEnvironmentTemplate.m_nwn2UVScrollableObjectData );

			HookEvents();
		}

		#endregion



		#region INWN2Template Members
		public void BeginAppearanceUpdate()
		{
			m_bAppearanceDirty = false;
		}

		/// <summary>
		/// Re-enables appearance updates and raises a single All change for the whole batch.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			m_bAppearanceDirty = true;
			if ( null != AppearanceChanged )
			{
				AppearanceChanged(this, AppearanceChangeType.All);
			}
		}

		public bool CanUpdateAppearance()
		{
			return  m_bAppearanceDirty;
		}


		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get { return m_objectTemplateData.LocalizedName; }
			set
			{
				// Changing the localized name raises ClassificationChanged. Setting
				// LocalizedDescription raises no event.
				m_objectTemplateData.LocalizedName = value;
				if (null != ClassificationChanged)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		public OEIExoLocString LocalizedDescription
		{
			get { return m_objectTemplateData.LocalizedDescription; }
			set { m_objectTemplateData.LocalizedDescription = value; }
		}

		[Browsable(false)]
		public UInt16 ResourceType
		{
			get { return BWResourceTypes.GetResourceType("env"); }
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		public String Tag
		{
			set
			{
				String origTag = m_objectTemplateData.Tag;
				// The new tag is stored before any event fires. NameChanged receives both the old
				// and new tag, and ClassificationChanged follows. Both fire even if the tag is
				// unchanged.
				m_objectTemplateData.Tag = value;
				if (null != NameChanged)
				{
					NameChanged(this, new NameChangedEventArgs(this, origTag, value));
				}
				if (null != ClassificationChanged)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
			get { return m_objectTemplateData.Tag; }
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[Browsable(false)]
		public NWN2ScriptVarTable Variables
		{
			get { return m_objectTemplateData.Variables; }
			set { m_objectTemplateData.Variables = value; }
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public String Classification
		{
			get { return m_objectTemplateData.Classification; }
			set
			{
				m_objectTemplateData.Classification = value;
				if (null != ClassificationChanged)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// Environment templates add no resources of their own to export or version control.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection toReturn = new ResourceEntryCollection();
			return toReturn;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection toReturn = new ResourceEntryCollection();
			// Dependencies come only from the basic template dependencies computed by
			// NWN2TemplateUtils.
			toReturn.Merge(NWN2TemplateUtils.GetBasicDependencies(this));
			return toReturn;
		}

		[Browsable(false)]
		public String VersionControlName
		{
			get { return this.Name; }
		}
		#endregion


		/// <summary>
		/// Forwards an edit inside the tint set as a Tint appearance change.
		/// </summary>
		private void OnTintChanged(object sender, EventArgs e)
		{
			if (AppearanceChanged != null)
			{
				AppearanceChanged(this, AppearanceChangeType.Tint);
			}
		}


		#region Scrolling
		public OEIUVScrollSet UVScroll
		{
			get
			{
				return m_nwn2UVScrollableObjectData.UVScroll;
			}
			set
			{
				// The handler is moved from the old scroll set to the new one, so only the current
				// set reports changes. Null is allowed in both positions.
				if ( null != m_nwn2UVScrollableObjectData.UVScroll )
				{
					m_nwn2UVScrollableObjectData.UVScroll.UVScrollChanged -= OnUVScrollChanged;
				}
				m_nwn2UVScrollableObjectData.UVScroll = value;
				if ( null != m_nwn2UVScrollableObjectData.UVScroll )
				{
					m_nwn2UVScrollableObjectData.UVScroll.UVScrollChanged += OnUVScrollChanged;
				}
				
				if ( null != AppearanceChanged )
				{
					AppearanceChanged( this, AppearanceChangeType.UVScroll );
				}
			}
		}

		private void OnUVScrollChanged( object sender, EventArgs e )
		{
			if ( null != AppearanceChanged )
			{
				AppearanceChanged( this, AppearanceChangeType.UVScroll );
			}
		}
		#endregion


		#region INWN2ScalableObject Members
		
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Appearance")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public TwoDAReference Appearance
		{
			get { return m_nwn2EnvironmentData.Appearance; }
			set 
			{ 
				m_nwn2EnvironmentData.Appearance = value;

				if (AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Appearance);
				}

				// Hook points are recomputed after listeners have been notified, passing false for
				// bCreateDoors.
				this.UpdateHookPoints(false);
			}
		}
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Scale")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[TypeConverter(typeof(Vector3TypeConverter))]
		public Vector3 Scale
		{
			get { return m_nwn2ScalableObjectData.Scale; }
			set 
			{ 
				Vector3 OldScale = this.Scale; // record our old scale

				// A scale is accepted only if every component is positive. For example, (1,1,0) is
				// ignored without any event or HandleScaleChanged call.
				if (value.X > 0 && value.Y > 0 && value.Z > 0)
				{
					m_nwn2ScalableObjectData.Scale = value;

					if (AppearanceChanged != null)
					{
						AppearanceChanged(this, AppearanceChangeType.Appearance);
					}
				
					this.HandleScaleChanged(OldScale);
				}
			}
		}
		#endregion


		#region INWN2Tintable Members

		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tint")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
		[NWN2Toolset.NWN2.Views.StartExpanded]
		public OEITintSet Tint
		{
			get { return m_nwn2TintableObjectData.Tint; }
			set 
			{ 
				// Uses the same unhook, store, rehook pattern as UVScroll, then reports a Tint
				// change.
				if( null != m_nwn2TintableObjectData.Tint  )
					m_nwn2TintableObjectData.Tint.TintChanged -= new EventHandler(OnTintChanged);

				m_nwn2TintableObjectData.Tint = value;

				if( null != m_nwn2TintableObjectData.Tint  )
					m_nwn2TintableObjectData.Tint.TintChanged += new EventHandler(OnTintChanged);

				if (AppearanceChanged != null)
				{
					AppearanceChanged(this, AppearanceChangeType.Tint);
				}
			}
		}

		#endregion


		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CastsShadow")]
		[OEICategoryAttribute( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public NWN2_SHADOW_CAST CastsShadow
		{
			get
			{
				return m_nwn2EnvironmentData.m_bCastsShadow;
			}
			set
			{
				// Shadow settings are written straight into the environment data and reported as
				// an Appearance change.
				m_nwn2EnvironmentData.m_bCastsShadow = value;
				if( null != AppearanceChanged )
				{
					AppearanceChanged( this, AppearanceChangeType.Appearance );
				}
			}
		}

		[OEICategoryAttribute( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_ReceivesShadow")]
		public NWN2_SHADOW_RECEIVE ReceivesShadows
		{
			get
			{
				return m_nwn2EnvironmentData.m_bReceivesShadow;
			}
			set
			{
				m_nwn2EnvironmentData.m_bReceivesShadow = value;
				if( null != AppearanceChanged )
				{
					AppearanceChanged( this, AppearanceChangeType.Appearance );
				}
			}
		}

		#region helper functions
		
		/// <summary>
		/// Only adds handlers and never removes any. Tint and UVScroll must be non-null at this
		/// point.
		/// </summary>
		private void HookEvents()
		{
			// listen to the colorchange event and the UVscroll event
			m_nwn2TintableObjectData.Tint.TintChanged += new EventHandler(OnTintChanged);
			m_nwn2UVScrollableObjectData.UVScroll.UVScrollChanged += new EventHandler(OnUVScrollChanged);
		}
		#endregion


	}
}

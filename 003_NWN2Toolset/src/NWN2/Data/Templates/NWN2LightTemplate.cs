/*
 * An abstract light blueprint whose properties forward to two data holders: m_objectData for
 * shared template data such as tag, names, classification and variables, and m_rawData for
 * light-specific settings. Each setter stores the value and then raises a static notification.
 * Appearance settings raise AppearanceChanged, while naming and classification raise
 * ClassificationChanged, and the tag also raises NameChanged. Color changes reported by m_rawData
 * through ColorChanged are relayed as AppearanceChanged. This wiring is set up at construction and
 * again whenever CopyFromTemplate replaces m_rawData. GFF save and load go through m_objectData
 * first and then m_rawData, both on the same struct.
 */
using System;
using System.Collections.Generic;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using System.ComponentModel;
using NWN2Toolset.Data;
using OEILocalization;
using OEIShared.IO;
using ManagedElectron;
using Demeanor;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public abstract class NWN2LightTemplate : INWN2Template, INWN2Object, INWN2Exportable, IRunOnSerializationClone
	{
		/// <summary>
		/// These are static delegate fields shared by every light template, so one subscriber hears
		/// all instances and must use the sender to tell them apart.
		/// </summary>
		public static EventHandler ClassificationChanged;
		public static AppearanceChangedHandler AppearanceChanged;

		#region INWN2Object Implementation
		[Browsable( false )]
		public NWN2ObjectType ObjectType
		{
			get { return NWN2ObjectType.Light; }
		}
		#endregion

		#region Private data members
		/// <summary>
		/// A per-instance handler that only the Tag setter invokes, passing the old and new tag.
		/// </summary>
		private NameChangedEventHandler m_hNameChangedHandler = null;
		/// <summary>
		/// When set to false, we dump any events attempting to update the appearance. This is
		/// crucial during initialization, because each one of our properties is needed to
		/// fully build the appearance, and each one will call the update appearance event.
		/// </summary>
		private bool m_bCanUpdateAppearance = true;
		
		/// <summary>
		/// This is where all the real data is kept
		/// </summary>
		internal NWN2ObjectTemplateData m_objectData = new NWN2ObjectTemplateData();
		/// <summary>
		/// This is where all the real data is kept
		/// </summary>
		internal NWN2LightTemplateData m_rawData = new NWN2LightTemplateData();

		/// <summary>
		/// Ctor-only initialization of data.
		/// </summary>
		public void InitCtorData()
		{
			// Hooks m_rawData's color handlers and then subscribes OnColorChanged to it. Without
			// this, color changes inside m_rawData would not surface as AppearanceChanged.
			m_rawData.AddColorEventHandlers();
			SetContainedNWN2ObjectsHandlers();
		}
		#endregion

		#region Construction and Serialization

		/// <summary>
		/// Default ctor
		/// </summary>
		public NWN2LightTemplate()
		{
			// The constructor only wires handlers; both data holders come from their field
			// initializers.
			InitCtorData();
		}

		/// <summary>
		/// Saves this object's data into the specified is-GFFObject
		/// </summary>
		/// <param name="cStruct">The struct to save data into</param>
		/// <param name="bIsBlueprint">Whether or not is-GFFObject should be treated as a blueprint</param>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Shared object data is written first, under the name key passed here, and the light
			// data is then added to the same struct.
			m_objectData.SaveIntoGFFStruct(cStruct, bIsBlueprint, StringEncryptor.Decode("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			m_rawData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
		}

		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Loading follows the save order and also passes this template's ResourceType to the
			// shared data.
			m_objectData.LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, StringEncryptor.Decode("ᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"));
			m_rawData.LoadFromGFFStruct(cStruct, bIsBlueprint);
		}
		#endregion

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
		[Browsable( false )]
		public string Name
		{
			// Returns the tag, not the localized name; VersionControlName also goes through this.
			get { return m_objectData.Tag; }
		}

		[Browsable( false )]
		public NameChangedEventHandler NameChanged
		{
			get { return m_hNameChangedHandler; }
			set { m_hNameChangedHandler = value; }
		}

		public void CopyFromTemplate( INWN2Template cTemplate )
		{
            // Null or any template that is not a light template fails the cast and throws.
            NWN2LightTemplate template = cTemplate as NWN2LightTemplate;
            if (template == null)
            {
                throw (new Exception(StringEncryptor.Decode("ᒽᓛᓒᓎᓍᒉᓝᓘᒉᓌᓘᓙᓢᒉᓏᓛᓘᓖᒉᓊᓗᒉᓒᓗᓟᓊᓕᓒᓍᒉᓝᓎᓖᓙᓕᓊᓝᓎ")));
            }
			// Serialization clones give this template its own copies, so later edits do not affect
			// the source. Because m_rawData is now a new object, its color handlers and the
			// OnColorChanged subscription are attached again. The copy itself raises no appearance
			// or classification change.
			m_objectData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone(template.m_objectData);
			m_rawData = (NWN2LightTemplateData)CommonUtils.SerializationClone(template.m_rawData);
			m_rawData.AddColorEventHandlers();
			SetContainedNWN2ObjectsHandlers();
		}

		public void BeginAppearanceUpdate()
		{
			// This only clears the flag. The property setters here do not check it and still raise
			// AppearanceChanged; the flag is exposed through CanUpdateAppearance.
			m_bCanUpdateAppearance = false;
		}

		public void EndAppearanceUpdate()
		{
			// The calls do not nest: one End re-enables the flag after any number of Begins. It
			// then raises a single All change whether or not anything was edited.
			m_bCanUpdateAppearance = true;
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.All );
		}

		public bool CanUpdateAppearance()
		{
			return m_bCanUpdateAppearance;
		}

		/// <summary>
		/// Localized name
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get { return m_objectData.LocalizedName; }
			set {
				m_objectData.LocalizedName = value;
				// Raised after the assignment, so handlers see the new name.
				// LocalizedDescription's setter raises nothing.
				if (ClassificationChanged != null)
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		public OEIExoLocString LocalizedDescription
		{
			get { return m_objectData.LocalizedDescription; }
			set { m_objectData.LocalizedDescription = value; }
		}


		
		[Browsable( false )]
		public ushort ResourceType
		{
			// The resource type is looked up by name on every get rather than cached.
			get { return BWResourceTypes.GetResourceType( StringEncryptor.Decode("ᒾᒵᒽ") ); }
		}

		/// <summary>
		/// Tag.
		/// </summary>
		/// <example>
		/// PRSN_DOOR_01739
		/// </example>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
		public string Tag
		{
			get { return m_objectData.Tag; }
			set
			{
				// The old tag is captured before the overwrite so the event args carry both
				// values. NameChanged fires before ClassificationChanged, and both fire even if
				// the tag is unchanged.
				string m_sOldTag = m_objectData.Tag;
				m_objectData.Tag = value;
				if ( NameChanged != null )
					NameChanged( this, new NameChangedEventArgs( this, m_sOldTag, value ) );
				if (ClassificationChanged != null)
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Store as (List): Variables
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Variables )]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_objectData.Variables;
			}
			set
			{
				// Replacing the variable table raises no event.
				m_objectData.Variables = value;
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get { return m_objectData.Classification; }
			set {
				m_objectData.Classification = value;
				if (ClassificationChanged != null)
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		public ResourceEntryCollection GetResourcesToExport()
		{
			// Always returns a new, empty collection; GetResourcesToVersionControl returns the
			// same empty result.
			ResourceEntryCollection resourceEntryCollection = new ResourceEntryCollection();
			return resourceEntryCollection;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection resourceEntryCollection = new ResourceEntryCollection();
			// Dependencies come only from the basic template dependencies, merged into a fresh
			// collection.
			resourceEntryCollection.Merge( NWN2TemplateUtils.GetBasicDependencies( this ) );
			return resourceEntryCollection;
		}

		[Browsable( false )]
		public string VersionControlName
		{
			get { return this.Name; }
		}

		/// <summary>
		/// Whether the light source is on.
		/// </summary>
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_IsOn")]
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public bool IsOn
		{
			get
			{
				return m_rawData.IsOn;
			}
			set
			{
				// Like the other appearance setters, this raises Appearance on every assignment,
				// even when the value is unchanged.
				m_rawData.IsOn = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// Light's radius.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_Range")]
		public float Range
		{
			get
			{
				return m_rawData.Range;
			}
			set
			{
				m_rawData.Range = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_Color")]
		[NWN2Toolset.NWN2.Views.StartExpanded]
		public LightIntensityPair Color
		{
			get
			{
				return m_rawData.Color;
			}
			set
			{
				
				// Replacing the whole pair raises the event here. m_rawData's ColorChanged,
				// relayed by OnColorChanged, is a separate path to the same event.
				m_rawData.Color = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		/// <summary>
		/// Target color for falloff colors, if lerp is true.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance") ]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_LerpTargetColor")]
		[NWN2Toolset.NWN2.Views.StartExpanded]
		public LightIntensityPair LerpTargetColor
		{
			get
			{
				return m_rawData.LerpTargetColor;
			}
			set
			{
				m_rawData.LerpTargetColor = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// Does this light cast a shadow?
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_CastsShadow")]
		public bool CastsShadow
		{
			get
			{
				// CastsShadow and ShadowIntensity read and write m_rawData's fields directly
				// rather than through properties.
				return m_rawData.m_bCastsShadow;
			}
			set
			{
				m_rawData.m_bCastsShadow = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// If a shadow is casted, how visible is it?
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_ShadowIntensity")]
		public float ShadowIntensity
		{
			get
			{
				return m_rawData.m_fShadowIntensity;
			}
			set
			{
				// Clamps to the range 0 to 1. For example, 1.7 becomes 1.0, -0.3 passes Math.Min
				// and is then raised to 0.0, and 0.4 is kept. NaN survives, because Math.Min
				// returns NaN and NaN < 0 is false.
				m_rawData.m_fShadowIntensity = Math.Min( value, 1.0f );
				if ( m_rawData.m_fShadowIntensity < 0.0f )
					m_rawData.m_fShadowIntensity = 0.0f;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// Does the intensity/color/range oscillate?
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_Flicker")]
		public bool Flicker
		{
			get
			{
				return m_rawData.Flicker;
			}
			set
			{
				m_rawData.Flicker = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// The manner in which flicker is determined.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_FlickerType")]
		public NWN2_LightFlickerType FlickerType
		{
			get
			{
				return m_rawData.FlickerType;
			}
			set
			{
				m_rawData.FlickerType = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// How quick does the intensity/color/range oscillate?
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_FlickerRate")]
		public float FlickerRate
		{
			get
			{
				return m_rawData.FlickerRate;
			}
			set
			{
				// FlickerRate, FlickerVariance and LerpPeriod are stored without any clamping,
				// unlike ShadowIntensity.
				m_rawData.FlickerRate = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// Adds some randomness to the flickering.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_FlickerVariance")]
		public float FlickerVariance
		{
			get
			{
				return m_rawData.FlickerVariance;
			}
			set
			{
				m_rawData.FlickerVariance = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}
		/// <summary>
		/// Does the colors fade between the initial color and the target color?
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_Lerp")]
		public bool Lerp
		{
			get
			{
				return m_rawData.Lerp;
			}
			set
			{
				m_rawData.Lerp = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		/// <summary>
		/// How long it takes for the color/intensity to transition.
		/// </summary>
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2LightTemplate_LerpPeriod")]
		public float LerpPeriod
		{
			get
			{
				return m_rawData.LerpPeriod;
			}
			set
			{
				m_rawData.LerpPeriod = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		private void SetContainedNWN2ObjectsHandlers()
		{
			// Uses +=, so it must run once per m_rawData instance. It is called from InitCtorData
			// and from CopyFromTemplate after a fresh m_rawData is assigned.
			m_rawData.ColorChanged += OnColorChanged;
		}

		private void OnColorChanged( object sender, EventArgs e )
		{
			// Re-raises with this template as the sender and Appearance as the type; the sender
			// and args from m_rawData are discarded.
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.Appearance );
		}
	}
}

/*
 * Abstract base for sound objects that keeps the shared object template data (tag, localized
 * texts, classification, variables) and the sound-specific data in two objects, exposing them as
 * property-grid properties that forward to those objects. Setters announce edits through two
 * static events shared by every instance: ClassificationChanged for tag, localized name and
 * classification, and AppearanceChanged for most playback and position settings. Saving and
 * loading hand one GFF struct to both data objects, object data first, with the "snd" string.
 * CopyFromTemplate replaces both data objects with clones taken from another sound template.
 * BeginAppearanceUpdate and EndAppearanceUpdate bracket a batch of edits and finish with one
 * AppearanceChanged of type All.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using VisualHint.SmartPropertyGrid;

using OEILocalization;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data.Templates
{
  [Serializable()]
  public abstract class NWN2SoundTemplate : INWN2Template, INWN2Object
  {
    /// <summary>
    /// Internal, so NWN2SoundBlueprint and other code in the assembly can reach it.
    /// CopyFromTemplate assigns new objects to both fields rather than editing them, so a reference
    /// to the old data object taken earlier no longer reaches this template afterwards.
    /// </summary>
    internal NWN2ObjectTemplateData m_cNWN2ObjectTemplateData = new NWN2ObjectTemplateData();
    internal NWN2SoundTemplateData m_cNWN2SoundTemplateData = new NWN2SoundTemplateData();

    /// <summary>
    /// Backs NameChanged; unlike the two static events, it belongs to this instance, and assigning
    /// the property replaces whatever delegate was stored before.
    /// </summary>
    private NameChangedEventHandler NameChangedMember;
    
    /// <summary>
    /// True from construction and after EndAppearanceUpdate, false only between
    /// BeginAppearanceUpdate and EndAppearanceUpdate; CanUpdateAppearance returns it unchanged.
    /// </summary>
    private bool m_bIsAppearanceUpdateSuppressed = true;

    /// <summary>
    /// Static, so one handler list serves every sound template and blueprint; a handler stays
    /// attached until removed and receives the changed instance as sender.
    /// </summary>
    public static EventHandler ClassificationChanged;
    public static AppearanceChangedHandler AppearanceChanged;


    public NWN2SoundTemplate()
    {

    }

    #region INWN2Object Members

    [Browsable(false)]
    public NWN2ObjectType ObjectType
    {
      get 
      { 
        return NWN2ObjectType.Sound; 
      }
    }
    public virtual void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
    {
      // Object data is written first, then sound data, into the same struct; only the object data
      // receives the "snd" string.
      m_cNWN2ObjectTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint, "snd");
      m_cNWN2SoundTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
    }
    public virtual void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
    {
      // ResourceType is the UTS type looked up by name on each read.
      m_cNWN2ObjectTemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, "snd");
      m_cNWN2SoundTemplateData.LoadFromGFFStruct(cStruct, bIsBlueprint);
    }

    #endregion

    #region INWN2Template Members
    [Browsable(false)]
    [OEICategory(typeof(NWN2ToolsetResourceDummy), "General")]
    public string Name
    {
      get
      {
        // Read-only alias of the tag; it changes only through the Tag setter, which raises
        // NameChanged.
        return m_cNWN2ObjectTemplateData.Tag; 
      }
    }
    [Browsable( false )]
    public NameChangedEventHandler NameChanged
    {
      get
      {
        return NameChangedMember;
      }
      set
      {
        NameChangedMember = value;
      }

    }
    public void CopyFromTemplate( INWN2Template cTemplate )
    {
      // Accepts any INWN2Template but needs a sound template: for anything else, including null,
      // the as-cast gives null and the exception is thrown before either field changes.
      NWN2SoundTemplate cNWN2SoundTemplate = cTemplate as NWN2SoundTemplate;
      if ( cNWN2SoundTemplate == null )
      {
        throw new Exception( "NWN2SoundTemplate.CopyFromTemplate( self ): Parameter passed in was not a NWN2SoundTemplate." );
      }

      // Both data objects are replaced by what CommonUtils.SerializationClone returns for the
      // source's objects.
      m_cNWN2ObjectTemplateData = (NWN2ObjectTemplateData)CommonUtils.SerializationClone( cNWN2SoundTemplate.m_cNWN2ObjectTemplateData );
      m_cNWN2SoundTemplateData = (NWN2SoundTemplateData)CommonUtils.SerializationClone( cNWN2SoundTemplate.m_cNWN2SoundTemplateData );
    }
    #endregion

    public void BeginAppearanceUpdate()
    {
      // The property setters never read this flag and raise AppearanceChanged during a batch as
      // well; only CanUpdateAppearance reports it.
      m_bIsAppearanceUpdateSuppressed = false;
    }
    public void EndAppearanceUpdate()
    {
      // After the flag is restored, one notification with AppearanceChangeType.All covers every
      // change made in the batch.
      m_bIsAppearanceUpdateSuppressed = true;
      if ( AppearanceChanged != null )
      {
        AppearanceChanged( this, AppearanceChangeType.All );
      }
    }
    public bool CanUpdateAppearance()
    {
      return m_bIsAppearanceUpdateSuppressed;
    }

    #region Public Properties
    [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName" ),]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    public OEIExoLocString LocalizedName
    {
      get
      {
        return m_cNWN2ObjectTemplateData.LocalizedName;
      }
      set
      {
        // The localized name counts as classification data and raises ClassificationChanged; the
        // localized description setter below raises nothing.
        m_cNWN2ObjectTemplateData.LocalizedName = value;
        if ( ClassificationChanged != null )
        {
          ClassificationChanged( this, EventArgs.Empty );
        }
      }
    }
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription" )]
    public OEIExoLocString LocalizedDescription
    {
      get
      {
        return m_cNWN2ObjectTemplateData.LocalizedDescription;
      }
      set
      {
        m_cNWN2ObjectTemplateData.LocalizedDescription = value;
      }
    }

    [Browsable( false )]
    public ushort ResourceType
    {
      get
      {
        // Looked up from the UTS extension on each read rather than stored; the blueprint uses it
        // to choose the GFF header type, and loading passes it to the object data.
        return BWResourceTypes.GetResourceType( "UTS" );
      }
    }
    [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics" )]
    [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag" )]
    public string Tag
    {
      get
      {
        return m_cNWN2ObjectTemplateData.Tag;
      }
      set
      {
        // The old tag is captured before assignment, so NameChangedEventArgs carries both values;
        // NameChanged, held on this instance, fires before the static ClassificationChanged.
        // Assigning the same tag again still raises both events, because nothing compares the
        // values.
        string sOldTag = m_cNWN2ObjectTemplateData.Tag;
        m_cNWN2ObjectTemplateData.Tag = value;
        if ( NameChanged != null )
        {
          NameChanged( this, new NameChangedEventArgs( this, sOldTag, value ) );
        }
        if ( ClassificationChanged != null )
        {
          ClassificationChanged( this, EventArgs.Empty );
        }
      }
    }

    [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables" )]
    [NWN2ExportableProperty( NWN2ExportablePropertyType.Variables )]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts" )]
    public NWN2ScriptVarTable Variables
    {
      get
      {
        return m_cNWN2ObjectTemplateData.Variables;
      }
      set
      {
        // Replacing the variable table raises no event.
        m_cNWN2ObjectTemplateData.Variables = value;
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification" )]
    public string Classification
    {
      get
      {
        return m_cNWN2ObjectTemplateData.Classification;
      }
      set
      {
        m_cNWN2ObjectTemplateData.Classification = value;
        if ( ClassificationChanged != null )
        {
          ClassificationChanged( this, EventArgs.Empty );
        }
      }		
    }
    #endregion

    #region INWN2Exportable Members
    public ResourceEntryCollection GetResourcesToExport()
    {
      ResourceEntryCollection cResources = new ResourceEntryCollection();
      // The template exports no resources of its own; NWN2SoundBlueprint adds its resource entry
      // in its own version of this method.
      return cResources;
    }
    public ResourceEntryCollection GetResourcesToVersionControl()
    {
      return GetResourcesToExport();
    }
    public ResourceEntryCollection GetResourceDependencies()
    {
      ResourceEntryCollection cDependencies = new ResourceEntryCollection();
      // Dependencies come only from NWN2TemplateUtils.GetBasicDependencies, merged into a new
      // collection.
      cDependencies.Merge(NWN2TemplateUtils.GetBasicDependencies(this));
      return cDependencies;
    }

    [Browsable(false)]
    public string VersionControlName
    {
      get 
      {
        // Returns the tag; the blueprint hides this with its resource's full name when it has a
        // resource.
        return Name;
      }
    }
    #endregion		

    #region Misc Properties

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Sounds"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public NWN2SoundEntryCollection Sounds
    {
      get
      {
        return m_cNWN2SoundTemplateData.Sounds;
      }
      set
      {
        // Only assigning a collection raises AppearanceChanged; changes made through the
        // collection returned by the getter do not pass through this setter.
        m_cNWN2SoundTemplateData.Sounds = value;
        if ( AppearanceChanged != null )
        {
          // This and every later setter that raises AppearanceChanged stores the value first and
          // then fires AppearanceChangeType.Appearance, with no check that the value differs.
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Active"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public bool Active
    {
      get
      {
        return m_cNWN2SoundTemplateData.Active;
      }
      set
      {
        m_cNWN2SoundTemplateData.Active = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy), 
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Volume"
    )
    ]
    [PropertyValidator( typeof( PropertyValidatorMinMax ), 0, 127)]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    [PropertyFeel( "trackbaredit" )]
    public int Volume
    {
      get
      {
        // The value is kept as a byte but exposed as an int and edited with a trackbar; the
        // validator limits grid input to 0 to 127.
        return Convert.ToInt32(m_cNWN2SoundTemplateData.Volume);
      }
      set
      {
        // Convert.ToByte throws OverflowException below 0 or above 255, before the stored volume
        // changes. For example, 100 is stored as byte 100, while 200 passes here even though the
        // grid validator allows only up to 127.
        m_cNWN2SoundTemplateData.Volume = Convert.ToByte(value);
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_VolumeVariation"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public byte VolumeVariation
    {
      get
      {
        return m_cNWN2SoundTemplateData.VolumeVariation;
      }
      set
      {
        m_cNWN2SoundTemplateData.VolumeVariation = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Priority"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public TwoDAReference Priority
    {
      get
      {
        return m_cNWN2SoundTemplateData.Priority;
      }
      set
      {
        m_cNWN2SoundTemplateData.Priority = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Looping"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public bool Looping
    {
      get
      {
        return m_cNWN2SoundTemplateData.Looping;
      }
      set
      {
        m_cNWN2SoundTemplateData.Looping = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Continuous"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public bool Continuous
    {
      get
      {
        return m_cNWN2SoundTemplateData.Continuous;
      }
      set
      {
        m_cNWN2SoundTemplateData.Continuous = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Interval"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public uint Interval
    {
      get
      {
        return m_cNWN2SoundTemplateData.Interval;
      }
      set
      {
        m_cNWN2SoundTemplateData.Interval = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_IntervalVariation"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public uint IntervalVariation
    {
      get
      {
        return m_cNWN2SoundTemplateData.IntervalVariation;
      }
      set
      {
        m_cNWN2SoundTemplateData.IntervalVariation = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Random"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public bool Random
    {
      get
      {
        return m_cNWN2SoundTemplateData.Random;
      }
      set
      {
        m_cNWN2SoundTemplateData.Random = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy), 
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Times"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    public SoundPlayTimes Times
    {
      get
      {
        return m_cNWN2SoundTemplateData.Times;
      }
      set
      {
        // The Times, RandomPosition, RandomRangeX, RandomRangeY and Elevation setters raise no
        // AppearanceChanged, unlike the other behaviour and position settings.
        m_cNWN2SoundTemplateData.Times = value;
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Hours"
    )
    ]
    public bool[] Hours
    {
      get
      {
        // There is no setter, so nothing in this class raises an event when the play hours change.
        return m_cNWN2SoundTemplateData.Hours;
      }
    }				

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Behavior" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_PitchVariation"
    )
    ]
    public float PitchVariation
    {
      get
      {
        return m_cNWN2SoundTemplateData.PitchVariation;
      }
      set
      {
        m_cNWN2SoundTemplateData.PitchVariation = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Positional"
    )
    ]
    public bool Positional
    {
      get
      {
        return m_cNWN2SoundTemplateData.Positional;
      }
      set
      {
        m_cNWN2SoundTemplateData.Positional = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_MaxDistance"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    public float MaxDistance
    {
      get
      {
        return m_cNWN2SoundTemplateData.MaxDistance;
      }
      set
      {
        // MaxDistance and MinDistance are each stored as given; neither setter compares one with
        // the other.
        m_cNWN2SoundTemplateData.MaxDistance = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_MinDistance"
    )
    ]
    public float MinDistance
    {
      get
      {
        return m_cNWN2SoundTemplateData.MinDistance;
      }
      set
      {
        m_cNWN2SoundTemplateData.MinDistance = value;
        if ( AppearanceChanged != null )
        {
          AppearanceChanged( this, AppearanceChangeType.Appearance );
        }
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_RandomPosition"
    )
    ]
    public bool RandomPosition
    {
      get
      {
        return m_cNWN2SoundTemplateData.RandomPosition;
      }
      set
      {
        m_cNWN2SoundTemplateData.RandomPosition = value;
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_RandomRangeX"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    public float RandomRangeX
    {
      get
      {
        return m_cNWN2SoundTemplateData.RandomRangeX;
      }
      set
      {
        m_cNWN2SoundTemplateData.RandomRangeX = value;
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_RandomRangeY"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    public float RandomRangeY
    {
      get
      {
        return m_cNWN2SoundTemplateData.RandomRangeY;
      }
      set
      {
        m_cNWN2SoundTemplateData.RandomRangeY = value;
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "Description_NWN2Toolset_NWN2_Data_Templates_NWN2SoundTemplate_Elevation"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Position" )]
    public float Elevation
    {
      get
      {
        return m_cNWN2SoundTemplateData.Elevation;
      }
      set
      {
        m_cNWN2SoundTemplateData.Elevation = value;
      }
    }

    #endregion
  }
}

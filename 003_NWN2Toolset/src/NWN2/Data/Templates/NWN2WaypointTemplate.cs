using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using ColorPickerCtrl = Sano.PersonalProjects.ColorPicker.Controls;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

using OEIShared.OEIMath;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Provides a visible way to mark locations for NWN2 scripting.
	/// </summary>
    [Serializable()]
	public abstract class NWN2WaypointTemplate : INWN2Template, INWN2Object, Data.Templates.INWN2Tintable, OEIShared.Utils.IRunOnSerializationClone
	{
        /// <summary>
        /// Static, so every waypoint template shares these subscribers. A handler added here
        /// receives changes from all waypoints and stays referenced until it is removed.
        /// </summary>
        public static EventHandler ClassificationChanged;
        public static AppearanceChangedHandler AppearanceChanged;

        /// <summary>
        /// Don't send events for appearance/tint
        /// </summary>
        public static bool SuppressAppearanceUpdates = false;

        /// <summary>
        /// Not serialized, so a deserialized or serialization-cloned waypoint starts with no
        /// name-change listener and it must be attached again.
        /// </summary>
        [NonSerialized]
        NWN2Toolset.Data.NameChangedEventHandler m_NameChanged;

        /// <summary>
        /// Whether appearance updates are currently allowed
        /// </summary>
        bool m_bDoAppearanceUpdates = true;

        //the template data
        internal NWN2ObjectTemplateData m_cTemplateData = new NWN2ObjectTemplateData();
        /// <summary>
        /// Per-waypoint data, kept apart from the shared object data; both parts are saved, loaded,
        /// cloned and compared.
        /// </summary>
        internal NWN2WaypointTemplateData m_cThisData = new NWN2WaypointTemplateData();

        /// <summary>
        /// Constructor
        /// </summary>
        public NWN2WaypointTemplate()
        {
            // Hooks the default tint's change event so that edits to the tint colours raise
            // AppearanceChanged.
            InitCtorData();
        }

        /// <summary>
        /// Sets up the default data for this class
        /// </summary>
        public void InitCtorData()
        {
            // Public entry so the tint hook can be attached again when the constructor does not
            // run, for example after deserialization.
            initCtorData();
        }

        #region NWN2ObjectTemplate<T>
        /// <summary>
        /// Returns ObjectType.Waypoint
        /// </summary>
        [Browsable(false)]
        public NWN2ObjectType ObjectType
        {
            get
            {
                return NWN2ObjectType.Waypoint;
            }
        }

        /// <summary>
		/// Saves an instances data into an GFF Struct
		/// </summary>
		/// <param name="cStruct">The GFF Struct to load the data from</param>
		public virtual void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            // The shared template data is written first with the list name "WaypointList", then
            // the waypoint-specific fields go into the same struct.
            m_cTemplateData.SaveIntoGFFStruct(cStruct, bIsBlueprint, "WaypointList");
            m_cThisData.SaveIntoGFFStruct(cStruct, bIsBlueprint);
		}

		/// <summary>
		/// Loads an instance from a GFF Struct
		/// </summary>
		/// <param name="cStruct">The GFF struct to put the instance data in</param>
		public virtual void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
            // Loading follows the same order as saving. ResourceType tells the shared loader that
            // this resource is a waypoint.
            m_cTemplateData.
                LoadFromGFFStruct(cStruct, bIsBlueprint, ResourceType, "WaypointList");
            m_cThisData.LoadFromGFFStruct(cStruct, bIsBlueprint);
		}
        #endregion


        #region INWN2Template
        /// <summary>
        /// Gets the name of the instance
        /// </summary>
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "General")]
        [Browsable(false)]
        public string Name
        {
            get
            {
                return m_cTemplateData.Tag;
            }
        }

        [Browsable(false)]
        public NWN2Toolset.Data.NameChangedEventHandler NameChanged
        {
            get
            {
                return m_NameChanged;
            }
            set
            {
                m_NameChanged = value;
            }
        }


        /// <summary>
        /// Fills this instance with data collected from the passed template.
        /// </summary>
        /// <remarks>Neither VersionControlName or LocString will be set.</remarks>
        /// <param name="cTemplate"></param>
        public void CopyFromTemplate(INWN2Template cTemplate)
        {
            // Any other kind of template is rejected with an exception, not ignored, so a wrong
            // source never leaves a partly copied waypoint.
            NWN2WaypointTemplate cSource = cTemplate as NWN2WaypointTemplate;
            if (cSource == null)
            {
                throw (new Exception("NWN2WaypointTemplate.CopyFromTemplate () - Cannot load from a template that is not a NWN2WaypointBlueprint"));
            }


            // Both parts are cloned through serialization, so the copy shares no mutable data with
            // the source. Later edits to one do not change the other.
            m_cTemplateData = (NWN2ObjectTemplateData)OEIShared.Utils.CommonUtils.SerializationClone(
                                        cSource.m_cTemplateData);

            // This replaces m_cThisData together with its tint object. The TintChanged hook is
            // moved from the old tint to the new one.
            if (m_cThisData.m_cTintData.Tint != null)
                m_cThisData.m_cTintData.Tint.TintChanged -= new EventHandler(OnTintChanged);
            m_cThisData = (NWN2WaypointTemplateData)OEIShared.Utils.CommonUtils.SerializationClone(
                                        cSource.m_cThisData);
            if (m_cThisData.m_cTintData.Tint != null)
                m_cThisData.m_cTintData.Tint.TintChanged += new EventHandler(OnTintChanged);
        }

        /// <summary>
        /// Only clears the instance flag. The setters in this class check the static
        /// SuppressAppearanceUpdates, not this flag, so their events still fire; callers must check
        /// CanUpdateAppearance themselves.
        /// </summary>
        public void BeginAppearanceUpdate()
        {
            m_bDoAppearanceUpdates = false;
        }

        /// <summary>
        /// Re-enables updates and always sends one AppearanceChangeType.All event, even if nothing
        /// changed while updates were off.
        /// </summary>
        public void EndAppearanceUpdate()
        {
            m_bDoAppearanceUpdates = true;

            if (AppearanceChanged != null)
            {
                AppearanceChanged(this, AppearanceChangeType.All);
            }
        }

        public bool CanUpdateAppearance()
        {
            return m_bDoAppearanceUpdates;
        }

        /// <summary>
        /// Changing the localized name raises ClassificationChanged, so lists grouped by name or
        /// classification can refresh.
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedName"),
        OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public OEIExoLocString LocalizedName
        {
            get
            {
                return m_cTemplateData.LocalizedName;
            }
            set
            {
                m_cTemplateData.LocalizedName = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }   
            }
        }

        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
        OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
        public OEIExoLocString LocalizedDescription
        {
            get
            {
                return m_cTemplateData.LocalizedDescription;
            }
            set
            {
                m_cTemplateData.LocalizedDescription = value;
            }
        }


        /// <summary>
        /// Gets the resource type of <see cref="NWN2WaypointTemplate" />
        /// </summary>
        [Browsable(false)]
        public ushort ResourceType
        {
            get
            {
                // "utw" is the file extension of waypoint blueprints, and Load passes this type to
                // the shared loader.
                return BWResourceTypes.GetResourceType("utw");
            }
        }


        //Not handled by Derived classes:
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics"),
        OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Tag")]
        public string Tag
        {
            get
            {
                return m_cTemplateData.Tag;
            }

            // Raises events in a fixed order: NameChanged (with old and new tag), then
            // ClassificationChanged, then AppearanceChanged unless suppressed. The tag is the name
            // shown for the waypoint, so all three listeners depend on it.
            set
            {
                // Captured before the assignment so that listeners receive the old tag.
                string OldName = m_cTemplateData.Tag;

                m_cTemplateData.Tag = value;
                if (NameChanged != null)
                {
                    NameChanged(this, new NWN2Toolset.Data.NameChangedEventArgs(this, OldName, value));
                }

                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }

                // Same as "not suppressed". The static flag mutes appearance events for every
                // waypoint at once.
                if (!SuppressAppearanceUpdates == true)
                {
                    if (AppearanceChanged != null)
                    {
                        AppearanceChanged(this, AppearanceChangeType.Appearance);
                    }
                }
            }
        }


        /// <summary>
        /// Variable Table for Blueprints
        /// </summary>
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [NWN2ExportableProperty(NWN2ExportablePropertyType.Variables)]
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Variables")]
        public NWN2ScriptVarTable Variables
        {
            get
            {
                return m_cTemplateData.Variables;
            }
            set
            {
                m_cTemplateData.Variables = value;
            }
        }

        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Classification"),
        OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Classification
        {
            get
            {
                return m_cTemplateData.Classification;
            }
            set
            {
                m_cTemplateData.Classification = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the list of dependencies (children and real) that need to be checkout or exported
        /// </summary>
        public OEIShared.IO.ResourceEntryCollection GetResourcesToExport()
        {
            // Always empty: a waypoint has no child resources to export.
            ResourceEntryCollection cCollection = new ResourceEntryCollection();
            return cCollection;
        }

        /// <summary>
        /// Gets the list of dependencies (children and real) that need to be checkout or exported
        /// </summary>
        public OEIShared.IO.ResourceEntryCollection GetResourcesToVersionControl()
        {
            return GetResourcesToExport();
        }


        /// <summary>
        /// Gets the list of dependencies (other resources that need to be export when exporting this one)
        /// </summary>
        public OEIShared.IO.ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection cCollection = new ResourceEntryCollection();
            // Only the dependencies common to all templates are added; a waypoint adds none of its
            // own.
            cCollection.Merge(NWN2TemplateUtils.GetBasicDependencies(this));
            return cCollection;
        }


        /// <summary>
        /// Gets the resource ref of the waypoint
        /// </summary>
        [Browsable(false)]
        public string VersionControlName
        {
            get
            {
                // The tag is used as the version-control name, so renaming the tag changes this
                // name too.
                return Name;
            }
        }

        #endregion

        /// <summary>
        /// The waypoint's appearance which is really the 2DA row that the waypoint represents
        /// </summary>
        [Browsable(false), OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance"),
        OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Generic_Template_Appearance")]
        public TwoDAReference Appearance
        {
            get
            {
                return m_cThisData.Appearance;
            }
            set
            {
                // The new row is stored before the event, so listeners read the updated
                // appearance.
                m_cThisData.Appearance = value;

                if (!SuppressAppearanceUpdates == true)
                {
                    if (AppearanceChanged != null)
                    {
                        AppearanceChanged(this, AppearanceChangeType.Appearance);
                    }
                }
            }
        }


        /// <summary>
        /// Whether or not this waypoint represents a map note
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2WaypointTemplate_HasMapNote")]
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool HasMapNote
        {
            get
            {
                return m_cThisData.HasMapNote;
            }
            set
            {
                m_cThisData.HasMapNote = value;
            }
        }

        /// <summary>
        /// The map note if the waypoint represents one, otherwise null
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2WaypointTemplate_MapNoteText")]
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public OEIExoLocString MapNoteText
        {
            get
            {
                return m_cThisData.MapNoteText;
            }
            set
            {
                m_cThisData.MapNoteText = value;
            }
        }


        /// <summary>
        /// Whether or not the map note is enabled if this waypoint reprensents one
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_Data_Templates_NWN2WaypointTemplate_MapNoteEnabled")]
        [OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Behavior")]
        public bool MapNoteEnabled
        {
            get
            {
                return m_cThisData.MapNoteEnabled;
            }
            set
            {
                m_cThisData.MapNoteEnabled = value;
            }
        }


        /// <summary>
        /// Two part tint for a waypoint (the editor does not support the second color as of right now)
        /// </summary>
        [Browsable(false)]
        public OEITintSet Tint
        {
            get
            {
                return m_cThisData.m_cTintData.Tint;
            }
            set
            {
                // The handler is removed from the old tint before the swap, so a tint that is
                // dropped no longer raises events for this waypoint and is not kept alive by it.
                if (m_cThisData.m_cTintData.Tint != null)
                    m_cThisData.m_cTintData.Tint.TintChanged -= new EventHandler(OnTintChanged);

                m_cThisData.m_cTintData.Tint = value;
                // A null tint is allowed here, but the Color getter would then throw because it
                // reads Color1 from the tint.
                if (m_cThisData.m_cTintData.Tint != null)
                    m_cThisData.m_cTintData.Tint.TintChanged += new EventHandler(OnTintChanged);

                if (!SuppressAppearanceUpdates == true)
                {
                    if (AppearanceChanged != null)
                    {
                        AppearanceChanged(this, AppearanceChangeType.Tint);
                    }
                }
            }
        }

        /// <summary>
        /// The color of this waypoint.
        /// </summary>
        [Editor(typeof(ColorPickerCtrl.ColorPanelUITypeEditor), typeof(UITypeEditor)),
        OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        public Color Color
        {
            get
            {
                // Only the first colour is shown. The setter writes the same colour to all three
                // slots.
                return m_cThisData.m_cTintData.Tint.Color1;
            }
            set
            {
                // Goes through the Tint setter, so the new tint gets the change hook and one Tint
                // event is raised.
                Tint = new OEITintSet(value, value, value);
            }
        }

        /// <summary>
        /// Forwards edits made inside the current tint set as AppearanceChangeType.Tint, obeying
        /// the static mute flag.
        /// </summary>
        void OnTintChanged(object sender, EventArgs args)
        {
            if (!SuppressAppearanceUpdates == true)
            {
                if (AppearanceChanged != null)
                {
                    AppearanceChanged(this, AppearanceChangeType.Tint);
                }
            }
        }

        void initCtorData()
        {
            // Assumes the waypoint data always starts with a tint that is not null.
            m_cThisData.m_cTintData.Tint.TintChanged += new EventHandler(OnTintChanged);
        }

    }
}

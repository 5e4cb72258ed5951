using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Text.RegularExpressions;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;

using OEIShared.OEIMath;
using Microsoft.DirectX;

using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Groups;

namespace NWN2Toolset.NWN2.Data.Instances
{
    /// <summary>
    /// A single instance of an area waypoint
    /// </summary>
    [Serializable()]
    public class NWN2WaypointInstance : NWN2WaypointTemplate, INWN2Instance, INWN2SituatedInstance
    {
        /// <summary>
        /// Used to parse waypoint sequence names into their base sequence name and number
        /// </summary>
        /// <remarks>The named capture groups are WaypointName and SequenceNumber</remarks>
        public static Regex ms_cWaypointSequenceRegex = new Regex(@"^(?<WaypointName>.*\w)_(?<SequenceNumber>[-]?[0-9]+)$");

        /// <summary>
        /// Per-instance handlers are not serialized, so a cloned or loaded instance starts with no
        /// listeners.
        /// </summary>
        [NonSerialized]
        PositionChangedHandler m_PositionChanged;
        [NonSerialized]
        OrientationChangedHandler m_OrientationChanged;
        [NonSerialized]
        LockPropertiesChangedHandler m_LockPropertiesChanged;

        /// <summary>
        /// Shared by all waypoint instances, and serialization does not touch static fields. These
        /// handlers fire after the per-instance handler whenever any instance changes.
        /// </summary>
        static PositionChangedHandler s_StaticPositionChanged;
        static OrientationChangedHandler s_StaticOrientationChanged;
        static LockPropertiesChangedHandler s_StaticLockPropertiesChanged;

        //The actual data we're wrapping
        NWN2InstanceData m_cInstData = new NWN2InstanceData();
        /// <summary>
        /// Holds the position, orientation and the three lock flags; it is saved after the template
        /// and instance data.
        /// </summary>
        NWN2SituatedInstanceData m_cSituatedInstData = new NWN2SituatedInstanceData();


        /// <summary>
        /// Constructor
        /// </summary>
        public NWN2WaypointInstance()
        {
        }


        [ResourceEntryAttribute("UTW")]
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Template")]
        public IResourceEntry Template
        {
            get
            {
                return m_cInstData.Template;
            }

            set
            {
                m_cInstData.Template = value;
            }
        }


        /// <summary>
        /// A comment that describes the instance (this is not a save value)
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Comment")]
        public String Comment
        {
            get
            {
                return m_cInstData.Comment;
            }
            set
            {
                m_cInstData.Comment = value;
            }
        }

        /// <remarks>
        /// This struct always points to the original "Create" struct, unless the file was opened in debug mode
        /// </remarks>
        [Browsable(false)]
        public GFFStruct DebugStruct
        {
            get
            {
                return m_cInstData.DebugStruct;
            }
            set
            {
                m_cInstData.DebugStruct = value;
            }
        }

        /// <summary>
        /// Gets or sets the GameArea this instance is in
        /// </summary>
        [Browsable(false)]
        public NWN2GameArea Area
        {
            get
            {
                return m_cInstData.Area;
            }
            set
            {
                m_cInstData.Area = value;
            }
        }
        [Browsable(false)]
        public Guid ObjectID
        {
            get
            {
                return m_cInstData.ObjectID;
            }
            set
            {
                m_cInstData.ObjectID = value;
            }
        }
        /// <summary>
        /// Gets the difference between the stored blueprint and the instance
        /// </summary>
        /// <returns>An array list of all the differences</returns>
        public ArrayList GetDifferencesFromBlueprint(Data.Blueprints.INWN2Blueprint cBlueprint)
        {
            ArrayList cDifferences = new ArrayList();

            Data.Blueprints.NWN2WaypointBlueprint cWaypointBlueprint = cBlueprint as Data.Blueprints.NWN2WaypointBlueprint;
            if (cWaypointBlueprint == null)
            {
                // Any other kind of blueprint gives an empty list, not an error.
                return cDifferences;
            }

            // The waypoint-specific fields are compared first, then the shared template fields.
            // Differences from both are added to the same list in that order.
            CommonUtils.ReflectionPropertyEquals(m_cThisData, cWaypointBlueprint.m_cThisData, ref cDifferences);
            CommonUtils.ReflectionPropertyEquals(m_cTemplateData, cWaypointBlueprint.m_cTemplateData, ref cDifferences);

            return cDifferences;
        }


        /// <summary>
        /// Is the height locked (cannot be change within editors)
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_HeightLock")]
        public bool HeightLock
        {
            get
            {
                return m_cSituatedInstData.HeightLock;
            }
            set
            {
                m_cSituatedInstData.HeightLock = value;
                // Every lock setter sends all three flags together, so a listener gets the full
                // current state, not just the flag that changed.
                if (InstanceLockPropertiesChanged != null)
                {
                    InstanceLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }

                // The static listeners run after the per-instance one and get the same arguments.
                if (s_StaticLockPropertiesChanged != null)
                {
                    s_StaticLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }
            }
        }


        /// <summary>
        /// Is the X and Y locked(when the position locked, you cannot drag the instance)
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionLock")]
        public bool PositionLock
        {
            get
            {
                return m_cSituatedInstData.PositionLock;
            }
            set
            {
                m_cSituatedInstData.PositionLock = value;
                if (InstanceLockPropertiesChanged != null)
                {
                    InstanceLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }

                if (s_StaticLockPropertiesChanged != null)
                {
                    s_StaticLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }
            }
        }

        /// <summary>
        /// Are you allowed to place other instance ontop of this one?
        /// </summary>
        [Browsable(false)]
        public bool Stackable
        {
            get
            {
                return m_cSituatedInstData.Stackable;
            }
            set
            {
                m_cSituatedInstData.Stackable = value;
                if (InstanceLockPropertiesChanged != null)
                {
                    InstanceLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }

                if (s_StaticLockPropertiesChanged != null)
                {
                    s_StaticLockPropertiesChanged(this,
                        m_cSituatedInstData.HeightLock,
                        m_cSituatedInstData.PositionLock,
                        m_cSituatedInstData.Stackable);
                }
            }
        }

        /// <summary>
        /// Gets the position of the instance in world space
        /// </summary>
        [TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter))]
        [Browsable(false)]
        public Vector3 Position
        {
            get
            {
                return m_cSituatedInstData.Position;
            }
            set
            {
                //don't allow changes to position when we've been "locked" in place
                if (PositionLock == true)
                {
                    return;
                }

                Vector3 OldPosition = m_cSituatedInstData.Position;
                m_cSituatedInstData.Position = value;

                // With HeightLock set, X and Y change but Z keeps its old value. Example: old
                // (1,2,3), new (4,5,6) gives (4,5,3).
                if (HeightLock == true) //don't let height changes through
                {
                    m_cSituatedInstData.Position.Z = OldPosition.Z;
                }

                if (InstancePositionChanged != null)
                {
                    // The third argument is true only when the height was free to change.
                    InstancePositionChanged(this, new PositionChangedEventArgs(OldPosition, m_cSituatedInstData.Position, !HeightLock));
                }

                if (s_StaticPositionChanged != null)
                {
                    s_StaticPositionChanged(this, new PositionChangedEventArgs(OldPosition, m_cSituatedInstData.Position, !HeightLock));
                }
            }
        }


        /// <summary>
        /// Position that does not snap while moving with the SnapManipulator
        /// </summary>
        [TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter)),
        OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_PositionNoSnap")]
        public Vector3 PositionNoSnap
        {
            get
            {
                return m_cSituatedInstData.Position;
            }
            // Same rules as Position, but always reports false as the third argument, so listeners
            // treat the move differently from a normal Position change.
            set
            {
                //don't allow changes to position when we've been "locked" in place
                if (PositionLock == true)
                {
                    return;
                }

                Vector3 OldPosition = m_cSituatedInstData.Position;
                m_cSituatedInstData.Position = value;

                if (HeightLock == true) //don't let height changes through
                {
                    m_cSituatedInstData.Position.Z = OldPosition.Z;
                }

                if (InstancePositionChanged != null)
                {
                    InstancePositionChanged(this, new PositionChangedEventArgs(OldPosition, m_cSituatedInstData.Position, false));
                }

                if (s_StaticPositionChanged != null)
                {
                    s_StaticPositionChanged(this, new PositionChangedEventArgs(OldPosition, m_cSituatedInstData.Position, false));
                }
            }
        }

        /// <summary>
        /// Gets the orientation of the instance in world space
        /// </summary>
        [ReadOnly(true)]
        public RHQuaternion Orientation
        {
            get
            {
                return m_cSituatedInstData.Orientation;
            }
            set
            {
                // Orientation ignores both locks and always raises events, including when the
                // value is unchanged.
                RHQuaternion OldOrientation = m_cSituatedInstData.Orientation;
                m_cSituatedInstData.Orientation = value;

                if (InstanceOrientationChanged != null)
                {
                    InstanceOrientationChanged(this, new OrientationChangedEventArgs(OldOrientation, m_cSituatedInstData.Orientation));
                }

                if (s_StaticOrientationChanged != null)
                {
                    s_StaticOrientationChanged(this, new OrientationChangedEventArgs(OldOrientation, m_cSituatedInstData.Orientation));
                }
            }
        }


        /// <summary>
        /// The heading converted from the orientation (0-360)
        /// </summary>
        [OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
        public float Heading
        {
            get
            {
                Vector3 cAxis = Vector3.Empty;
                float fAngle = 0.0f;

                RHQuaternion.ToAxisAngle(m_cSituatedInstData.Orientation, ref cAxis, ref fAngle);

                // The angle is measured about the axis of rotation. A rotation about the downward
                // axis becomes a negative angle, so turns about Z keep their sign.
                if (cAxis.Z < 0)
                {
                    fAngle = -fAngle;
                }

                // Converts radians to degrees (180/pi). The sign and range come from ToAxisAngle,
                // so the result is not necessarily limited to 0-360.
                return (fAngle * 57.295776f);
            }
            set
            {
                Vector3 cAxisFinal = new Vector3(0, 0, 1);
                // Converts degrees to radians (pi/180). Example: 90 gives about 1.5708, a quarter
                // turn about +Z.
                float fAngleRad = value * 0.0174532925f;
                // Goes through Orientation, so orientation events fire. Any tilt in the previous
                // orientation is replaced by a pure rotation about Z.
                Orientation = RHQuaternion.RotationAxis(cAxisFinal, fAngleRad);
            }
        }


        /// <summary>
        /// This syncs the position of the instance silently (it does not throw position changed events)
        /// </summary>
        /// <param name="cPosition">The new position</param>
        public void SyncPosition(Vector3 cPosition)
        {
            // Bypasses both locks and raises no events. Listeners that track the position must be
            // updated by the caller.
            m_cSituatedInstData.Position = cPosition;
        }


        /// <summary>
        /// Event that is called when the instance is moved
        /// </summary>
        [Browsable(false)]
        public PositionChangedHandler InstancePositionChanged
        {
            get
            {
                return m_PositionChanged;
            }
            set
            {
                m_PositionChanged = value;
            }
        }


        /// <summary>
        /// Event that is called when the instance is rotated in the world (Includes rotation while holding alt)
        /// </summary>
        [Browsable(false)]
        public OrientationChangedHandler InstanceOrientationChanged
        {
            get
            {
                return m_OrientationChanged;
            }
            set
            {
                m_OrientationChanged = value;
            }
        }

        /// <summary>
        /// Event that is called when the lock data is changed
        /// </summary>
        [Browsable(false)]
        public LockPropertiesChangedHandler InstanceLockPropertiesChanged
        {
            get
            {
                return m_LockPropertiesChanged;
            }
            set
            {
                m_LockPropertiesChanged = value;
            }
        }


        /// <summary>
        /// Event that is called when the any instance is moved
        /// </summary>
        /// <remarks>Bad Practice to use this, only here for passivity.</remarks>
        public static event PositionChangedHandler StaticPositionChanged
        {
            // Synchronized accessors keep adding and removing handlers on the shared static
            // delegate from racing between threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                s_StaticPositionChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                s_StaticPositionChanged -= value;
            }
        }


        /// <summary>
        /// Event that is called when any instance is rotated in the world (Includes rotation while holding alt)
        /// </summary>
        /// <remarks>Bad Practice to use this, only here for passivity.</remarks>
        public static event OrientationChangedHandler StaticOrientationChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                s_StaticOrientationChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                s_StaticOrientationChanged -= value;
            }
        }

        /// <summary>
        /// Event that is called when any instance has lock data changed
        /// </summary>
        public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                s_StaticLockPropertiesChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                s_StaticLockPropertiesChanged -= value;
            }
        }

        /// <summary>
        /// Static Position changed object for passivity.
        /// </summary>
        [Browsable(false)]
        public PositionChangedHandler StaticPositionChangedHandler
        {
            // This setter replaces every static subscriber at once, and it does so without the
            // lock the event accessors use.
            get { return s_StaticPositionChanged; }
            set { s_StaticPositionChanged = value; }
        }

        /// <summary>
        /// Static orientation changed object for passivity.
        /// </summary>
        [Browsable(false)]
        public OrientationChangedHandler StaticOrientationChangedHandler
        {
            get { return s_StaticOrientationChanged; }
            set { s_StaticOrientationChanged = value; }
        }

        /// <summary>
        /// Static lock properties changed object for passivity.
        /// </summary>
        [Browsable(false)]
        public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
        {
            get { return s_StaticLockPropertiesChanged; }
            set { s_StaticLockPropertiesChanged = value; }
        }

        /// <summary>
        /// Not serialized, so a loaded or cloned instance has no group until one is assigned again.
        /// </summary>
        [NonSerialized]
        [Browsable(false)]
        NWN2Group m_cGroup;
        /// <summary>
        /// The parent group for this instance (can be null)
        /// </summary>
        [Browsable(false)]
        public NWN2Group Group
        {
            get
            {
                return m_cGroup;
            }
            set
            {
                m_cGroup = value;
            }
        }


        #region INWN2Exportable
        /// <summary>
        /// Gets the list of dependencies (children and real) that need to be checkout or exported
        /// </summary>
        public new OEIShared.IO.ResourceEntryCollection GetResourcesToExport()
        {
            ResourceEntryCollection cCollection = new ResourceEntryCollection();
            
            //children
            cCollection.Merge(base.GetResourcesToExport());

            return cCollection;
        }

        /// <summary>
        /// Gets the list of dependencies (children and real) that need to be checkout or exported
        /// </summary>
        /// <returns></returns>
        public new OEIShared.IO.ResourceEntryCollection GetResourcesToVersionControl()
        {
            return GetResourcesToExport();
        }


        /// <summary>
        /// Gets the list of dependencies (other resources that need to be export when exporting this one)
        /// </summary>
        public new OEIShared.IO.ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection cCollection = new ResourceEntryCollection();
            cCollection.Merge(base.GetResourceDependencies());

            return cCollection;
        }

        /// <summary>
        /// Gets the tag of the waypoint
        /// </summary>
        [Browsable(false)]
        public new string VersionControlName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Identifies whether <paramref name="sTag" /> follows the waypoint sequence naming convention
        /// </summary>
        /// <param name="sTag">The tag to parse</param>
        /// <returns>If the operation was successful, the sequence name without the number (minus the last '_'), otherwise <see langword="null" /></returns>
        public static string GetWaypointSequenceName(string sTag)
        {
            // Only the last underscore counts. Example: "Patrol_A_12" splits into "Patrol_A" and
            // "12".
            int iUnderIndex = sTag.LastIndexOf('_');
            // Returns null when there is no underscore or the tag ends with one. A tag that starts
            // with an underscore gives an empty sequence name.
            if (iUnderIndex < 0 || iUnderIndex == sTag.Length - 1)
            {
                return null;
            }

            string sNumber = sTag.Substring(iUnderIndex + 1);//part after the last under score
            int iSequenceNumber = 0;
            // int.TryParse allows a sign and surrounding spaces, and fails on values that do not
            // fit in an int. Example: "Path_-3" gives "Path", while "Path_x" and
            // "Path_99999999999" give null.
            if (!int.TryParse(sNumber, out iSequenceNumber))
            {
                return null;
            }

            return sTag.Substring(0, iUnderIndex); //we have a series Name (the original tag less the last _ and number)	
        }
        #endregion

        public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // The template fields are written first, then the instance data, then the position
            // under the keys XPosition, YPosition and ZPosition. Loading reads them back in the
            // same order.
            base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);

            m_cInstData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
            m_cSituatedInstData.SaveIntoGFFStruct(cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", false);
        }


        public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);

            m_cInstData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);
            m_cSituatedInstData.LoadFromGFFStruct(cStruct, bIsBlueprint, "XPosition", "YPosition", "ZPosition", false);

            // The debug struct is kept only when the global debug switch is on; otherwise it keeps
            // its previous value.
            if (NWN2InstanceData.UseDebugStruct)
            {
                m_cInstData.DebugStruct = cStruct;
            }
        }


        /// <summary>
        /// Creates a new instance from a given blueprint
        /// </summary>
        /// <param name="cBlueprint">The blueprint to copy the data from</param>
        /// <returns>A new instance copy of the blueprint</returns>
        public static NWN2WaypointInstance CreateFromBlueprint(Data.Blueprints.NWN2WaypointBlueprint cBlueprint)
        {
            NWN2WaypointInstance NewInstance = new NWN2WaypointInstance();

            //Load the template stuff:
            NewInstance.CopyFromTemplate(cBlueprint);

            //load the instance stuff:
            NewInstance.m_cInstData.Template = cBlueprint.Resource;
            // The position, orientation and locks keep their defaults. The caller must place the
            // new instance.
            NewInstance.m_cInstData.Comment = cBlueprint.Comment;

            return NewInstance;
        }

        /// <summary>
        /// Creates a new blueprint from a given instance
        /// </summary>
        /// <param name="cInstance">The instance to copy the data from</param>
        /// <param name="bNewName">Should we ask for a new filename?</param>
        /// <param name="cRepository">Where are we saving this blueprint into</param>
        /// <returns>A new blueprint copy of the instance</returns>
        public static Data.Blueprints.NWN2WaypointBlueprint CreateBlueprintFromInstance(NWN2WaypointInstance cInstance, IResourceRepository cRepository, bool bNewName)
        {
            Data.Blueprints.NWN2WaypointBlueprint NewBp = new Data.Blueprints.NWN2WaypointBlueprint();

            // Template data is cloned, so the new blueprint shares no mutable data with the
            // instance.
            NewBp.CopyFromTemplate(cInstance);

            NewBp.Resource = cInstance.Template;
            NewBp.Comment = cInstance.Comment;
            // Reads Template.ResRef, so the instance must have a template that is not null.
            NewBp.TemplateResRef = cInstance.Template.ResRef;

            // bNewName asks the repository for a temporary unused ref. Otherwise the instance's
            // template ref is reused and its existing resource may be overwritten.
            OEIResRef PreferredResRef
                = bNewName ? cRepository.GetTempResRef(cInstance.Template.ResRef, NewBp.ResourceType) : cInstance.Template.ResRef;

            // This replaces the Resource set just above, so the blueprint points at the newly
            // created resource.
            NewBp.Resource = cRepository.CreateResource(PreferredResRef, NewBp.ResourceType);

            GFFFile cSaveFile = new GFFFile();
            cSaveFile.FileHeader.FileType = OEIShared.Utils.BWResourceTypes.GetFileExtension(NewBp.ResourceType);
            // Saving with the blueprint flag set writes the template fields only, because NewBp is
            // a blueprint and not an instance.
            NewBp.SaveEverythingIntoGFFStruct(cSaveFile.TopLevelStruct, true);

            //save file:
            using (System.IO.Stream cStream = NewBp.Resource.GetStream(true))
            {
                cSaveFile.Save(cStream);
                // The resource is released inside the using block, before the stream is disposed.
                NewBp.Resource.Release();
            }

            return NewBp;
        }

        [Browsable(false)]
        public NWN2WaypointChain WaypointChain
        {
            get
            {
                return m_cChain;
            }
            set
            {
                m_cChain = value;
            }
        }


        /// <summary>
        /// Not serialized, so a loaded or cloned instance belongs to no chain until one is
        /// assigned.
        /// </summary>
        [NonSerialized]
        NWN2WaypointChain m_cChain;
    }
}

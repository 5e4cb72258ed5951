/*
 * Holds the editable settings of a placeable object template and exposes them as property-grid
 * properties, storing each value in one of six data blocks: object, situated, placeable, tint,
 * scale and UV-scroll data. Save and load walk those blocks in a fixed order against one GFF
 * struct tagged as UTP, and CopyFromTemplate replaces them with serialization clones of another
 * template's blocks. Setters that change how the object looks or where it can be walked raise the
 * shared static AppearanceChanged event, while tag, name and classification edits raise
 * NameChanged and ClassificationChanged. Subclasses supply the reaction to a scale change and the
 * hook-point rebuild that follows an appearance change.
 */
using System;
using Microsoft.DirectX;
using NWN2Toolset.Data;
using System.ComponentModel;
using System.Drawing.Design;

using OEIShared.IO;
using OEIShared.IO.TwoDA;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Instances;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Abstract, so HandleScaleChanged and UpdateHookPoints must be implemented by a subclass
	/// before a template can exist.
	/// </summary>
	[Serializable, TypeConverter(typeof(GroupEnablerTypeConverter))]
	[GroupEnabler("TrapFlag", true, true, "TrapOneShot", "TrapType", "TrapDisarmable", "TrapDetectDC", "TrapDetectable")]
	public abstract class NWN2PlaceableTemplate : INWN2Template, INWN2Object, INWN2SituatedObject, INWN2Exportable, INWN2Tintable, INWN2ScalableObject, INWN2UVScrollable, IRunOnSerializationClone
	{
		/// <summary>
		/// Cleared by BeginAppearanceUpdate and set again by EndAppearanceUpdate. It is a single
		/// flag, not a counter, so after nested Begin calls the first End turns updates back on.
		/// The class only exposes it through CanUpdateAppearance and does not consult it before
		/// raising AppearanceChanged itself.
		/// </summary>
		private bool _allow_appearance = true;
		/// <summary>
		/// The three internal blocks are reachable from other types in the assembly, so code there
		/// can change these values without going through the setters below and therefore without
		/// raising any change event.
		/// </summary>
		internal NWN2ObjectTemplateData _objectData = new NWN2ObjectTemplateData();
		internal NWN2SituatedObjectTemplateData _situatedData = new NWN2SituatedObjectTemplateData(false);
		internal NWN2PlaceableTemplateData _placeableData = new NWN2PlaceableTemplateData();
		/// <summary>
		/// The tint and UV-scroll blocks hold sets whose change events this template listens to;
		/// whenever a block or its set is replaced, the subscription has to be moved onto the new
		/// set, as InitCtorData and the Tint and UVScroll setters do.
		/// </summary>
		private NWN2TintableObjectData _tintData = new NWN2TintableObjectData();
		private NWN2ScalableObjectData _scaleData = new NWN2ScalableObjectData();
		private NWN2UVScrollableObjectData _uvScrollData = new NWN2UVScrollableObjectData();

		/// <summary>
		/// Field initializers have already built all six blocks when this body runs; InitCtorData
		/// dereferences the tint set and the UV-scroll set, so it relies on those fresh blocks
		/// already holding them.
		/// </summary>
		public NWN2PlaceableTemplate()
		{
			InitCtorData();
		}
		/// <summary>
		/// Subscribes this template to the current tint set and UV-scroll set so that edits made
		/// inside them come back out as AppearanceChanged. It only adds handlers, so calling it
		/// twice on the same blocks attaches each handler twice and one edit would then raise
		/// AppearanceChanged twice; it runs from the constructor and again from CopyFromTemplate
		/// after the blocks are swapped.
		/// </summary>
		public void InitCtorData()
		{
			_tintData.Tint.TintChanged += new EventHandler(Tint_TintChanged);
			_uvScrollData.UVScroll.UVScrollChanged += new EventHandler(UVScroll_UVScrollChanged);
		}

		/// <summary>
		/// Constant for every instance; hidden from the property grid.
		/// </summary>
		[Browsable( false )]
		public NWN2ObjectType ObjectType
		{
			get
			{
				return NWN2ObjectType.Placeable;
			}
		}
		#region Serialization

		/// <summary>
		/// Each block writes its own fields into the same GFF struct, in the order object,
		/// situated, placeable, tint, scale, UV scroll. Only the first three receive bIsBlueprint,
		/// so the tint, scale and UV-scroll blocks cannot vary their output on whether a blueprint
		/// is being written.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint )
		{
			// The "UTP " string, including its trailing space, is handed to the object block here
			// and is passed identically by LoadEverythingFromGFFStruct.
			_objectData.SaveIntoGFFStruct( cStruct, bIsBlueprint, "UTP " );
			_situatedData.SaveIntoGFFStruct( cStruct, bIsBlueprint );
			_placeableData.SaveIntoGFFStruct( cStruct, bIsBlueprint );
			_tintData.SaveIntoGFFStruct( cStruct );
			_scaleData.SaveIntoStruct( cStruct );
			_uvScrollData.SaveIntoGFFStruct( cStruct );
		}

		/// <summary>
		/// Mirror of SaveEverythingIntoGFFStruct: the same six blocks read from the struct in the
		/// same order. This method raises none of the template's events itself, so listeners are
		/// not told about the loaded values from here.
		/// </summary>
		public virtual void LoadEverythingFromGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint )
		{
			// Only the object block is given ResourceType, which is looked up from the UTP type
			// name on every read of that property.
			_objectData.LoadFromGFFStruct( cStruct, bIsBlueprint, ResourceType, "UTP " );
			_situatedData.LoadFromGFFStruct( cStruct, bIsBlueprint );
			_placeableData.LoadFromGFFStruct( cStruct, bIsBlueprint );
			_tintData.LoadFromGFFStruct( cStruct );
			_scaleData.LoadFromStruct( cStruct );
			_uvScrollData.LoadFromGFFStruct( cStruct );
		}

		#endregion
		#region INWN2Object Members

		/// <summary>
		/// Reads the tag, so Name, and through it VersionControlName, always equal Tag; there is no
		/// separate name field and no setter.
		/// </summary>
		[Browsable( false )]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "General")]
		public string Name
		{
			get { return _objectData.Tag; }
		}

		/// <summary>
		/// Per-instance handler, unlike the static events declared further down; the Tag setter is
		/// what raises it.
		/// </summary>
		NameChangedEventHandler _NameChanged;
		[Browsable( false )]
		public NameChangedEventHandler NameChanged
		{
			get { return _NameChanged; }
			set { _NameChanged = value; }
		}

		#endregion
		#region INWN2Template Members

		/// <summary>
		/// Replaces all six data blocks of this template with serialization clones of the source's
		/// blocks, then rehooks the tint and UV-scroll events. The appearance-update flag and the
		/// NameChanged handler stay as they were, and this method raises no change event, so views
		/// showing the template are not notified of the new values by this call.
		/// </summary>
		public void CopyFromTemplate( INWN2Template cTemplate )
		{
			// The as-cast yields null both for a null argument and for a template of any other
			// kind, and either case ends in the exception below before any block is touched.
			NWN2PlaceableTemplate cPlaceableTemplate = cTemplate as NWN2PlaceableTemplate;
			if ( cPlaceableTemplate == null )
				throw new Exception( "Cannot copy non-NWN2 placeable template onto an NWN2 placeable template." );

			// The clones are assigned one at a time; if a clone call throws partway, the blocks
			// already assigned keep the copied values and the remaining ones keep their old
			// values.
			_objectData			= (NWN2ObjectTemplateData)CommonUtils.SerializationClone( cPlaceableTemplate._objectData );
			_situatedData		= (NWN2SituatedObjectTemplateData)CommonUtils.SerializationClone( cPlaceableTemplate._situatedData );
			_placeableData		= (NWN2PlaceableTemplateData)CommonUtils.SerializationClone( cPlaceableTemplate._placeableData );
			_tintData			= (NWN2TintableObjectData)CommonUtils.SerializationClone( cPlaceableTemplate._tintData );
			_scaleData			= (NWN2ScalableObjectData)CommonUtils.SerializationClone( cPlaceableTemplate._scaleData );
			_uvScrollData		= (NWN2UVScrollableObjectData)CommonUtils.SerializationClone( cPlaceableTemplate._uvScrollData );

			// The tint and UV-scroll blocks are now new objects, so their sets carry no handler
			// from this template until this call adds one.
			InitCtorData();
		}

		#endregion
		#region INWN2Template Members

		/// <summary>
		/// Between this call and EndAppearanceUpdate, CanUpdateAppearance reports false; the
		/// setters below still raise AppearanceChanged during that time, so any batching depends on
		/// listeners that check the flag.
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			_allow_appearance = false;
		}

		/// <summary>
		/// Reopens updates and then raises one AppearanceChanged of type All, so a single listener
		/// pass can cover every appearance edit made while the flag was down. It raises the event
		/// even when BeginAppearanceUpdate was never called.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			_allow_appearance = true;
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.All );
		}

		public bool CanUpdateAppearance()
		{
			return _allow_appearance;
		}

		/// <summary>
		/// Setting the localized name raises the static ClassificationChanged; setting
		/// LocalizedDescription below raises nothing.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_LocalizedName")]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return _objectData.LocalizedName;
			}
			set
			{
				_objectData.LocalizedName = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Tag doubles as Name. The setter captures the old tag first, raises NameChanged with the
		/// old and new values, and then ClassificationChanged; both fire even when the new tag
		/// equals the old one.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Tag")]
		public string Tag
		{
			get { return _objectData.Tag; }
			set
			{
				string strOldTag = _objectData.Tag;
				_objectData.Tag = value;

				if ( NameChanged != null )
					NameChanged( this, new NameChangedEventArgs( this, strOldTag, value ) );

                if (ClassificationChanged != null)
                    ClassificationChanged(this, new EventArgs());
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_LocalizedDescription")]
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return _objectData.LocalizedDescription;
			}
			set
			{
				_objectData.LocalizedDescription = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Faction")]
		[Editor(typeof(NWN2FactionUITypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(NWN2FactionTypeConverter))]
		public uint Faction
		{
			get
			{
				return _situatedData.Faction;
			}
			set
			{
				_situatedData.Faction = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Conversation")]
        [TypeConverter(typeof(ScriptResourceEntryTypeConverter))]
        [ResourceEntry("DLG")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
        public IResourceEntry Conversation
		{
			get
			{
				return _situatedData.Conversation;
			}
			set
			{
				_situatedData.Conversation = value;
			}
		}

		/// <summary>
		/// Classification edits raise the same static ClassificationChanged used by Tag and
		/// LocalizedName.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Classification")]
		public string Classification
		{
			get { return _objectData.Classification; }
			set
			{
				_objectData.Classification = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, new EventArgs() );
			}
		}
		#endregion
		#region INWN2Exportable Members

		/// <summary>
		/// Computed on each read by looking up the UTP type name; the template caches nothing.
		/// </summary>
		[Browsable( false )]
		public ushort ResourceType
		{
			get
			{
				return BWResourceTypes.GetResourceType( "UTP" );
			}
		}

		#endregion
		#region INWN2ExportableObject Members

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Variables")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Variables, null, null )]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return _objectData.Variables;
			}
			set
			{
				_objectData.Variables = value;
			}
		}

		#endregion
		#region INWN2SituatedObject Members

		/// <summary>
		/// Hidden from the grid; OpenState below edits the same byte and routes its writes through
		/// this setter.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_AnimationState")]
		[Browsable(false)]
		public byte AnimationState
		{
			get
			{
				return _situatedData.AnimationState;
			}
			set
			{
				byte bOldState = _situatedData.AnimationState;
				_situatedData.AnimationState = value;

				// Compared with the value read back from the situated block, so listeners are
				// called only when the stored state actually changes, for example 0 to 1 but not 1
				// to 1.
				if ( bOldState != _situatedData.AnimationState && AnimationChanged != null )
				{
					try
					{
						AnimationChanged( this );
					}
					catch( Exception e )
					{
						// Rollback: if a listener throws, the old state is restored and listeners
						// are called once more so they can match it, then the original exception
						// is rethrown. Example: moving from 0 to 1 with a failing handler leaves
						// the state at 0. If this second call throws as well, that newer exception
						// is the one that escapes.
						_situatedData.AnimationState = bOldState;
						AnimationChanged( this );
						throw e;
					}
				}
			}
		}

		/// <summary>
		/// Swapping the appearance row raises AppearanceChanged of type Appearance before
		/// UpdateHookPoints(false), so listeners see the new row before the subclass rebuilds hook
		/// points. BlocksLineOfSight and ReceivesInterfaceProjectedTextures are read from this same
		/// row.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Appearance")]
		public TwoDAReference Appearance
		{
			get
			{
				return _situatedData.Appearance;
			}
			set
			{
				_situatedData.Appearance = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );

				UpdateHookPoints(false);
			}
		}

		/// <summary>
		/// Kept on the placeable block and, unlike Appearance, raises no event when changed.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_AppearanceSEF")]
		[ResourceEntry( "SEF" )]
		public IResourceEntry AppearanceSEF
		{
			get
			{
				return _placeableData.AppearanceSEF;
			}
			set
			{
				_placeableData.AppearanceSEF = value;
			}
		}

		/// <summary>
		/// A typed view of AnimationState: the getter casts the stored byte to the placeable state
		/// enum and the setter casts back, so writes get the change check and rollback of
		/// AnimationState.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OpenState")]
		public NWN2Game.NWN2_PlaceableState OpenState
		{
			get
			{
				try
				{
					return (NWN2Game.NWN2_PlaceableState)AnimationState;
				}
				catch( Exception )
				{}
				return NWN2Game.NWN2_PlaceableState.Closed;
			}
			set
			{
				AnimationState = (byte)value;
			}
		}

		/// <summary>
		/// Only vectors whose three components are all above zero are accepted; any other value is
		/// dropped with no error and no event. Example: (1, 0, 2) leaves the old scale in place,
		/// while (2, 2, 2) is stored.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Scale")]
		[TypeConverter( typeof(Vector3TypeConverter) )]
		public Vector3 Scale
		{
			get
			{
				return _scaleData.Scale;
			}
			set
			{
				// Read before the assignment so HandleScaleChanged receives the previous scale
				// after listeners have already been told about the new one.
				Vector3 cScale = Scale;

				if ( value.X > 0 && value.Y > 0 && value.Z > 0 )
				{
					_scaleData.Scale = value;

					if ( AppearanceChanged != null )
						AppearanceChanged(this, AppearanceChangeType.Appearance);
					HandleScaleChanged(cScale);
				}
			}
		}
		/// <summary>
		/// Implemented by each subclass; called only after a scale has been accepted and stored,
		/// with the scale it replaced.
		/// </summary>
		public abstract void HandleScaleChanged(Vector3 cOldScale);

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_BodyBag")]
		public TwoDAReference BodyBag
		{
			get
			{
				return _placeableData.BodyBag;
			}
			set
			{
				_placeableData.BodyBag = value;
			}
		}

		/// <summary>
		/// Exposed as UIScreen but stored in the placeable block's ContainerUI.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_UIScreen")]
		public TwoDAReference UIScreen
		{
			get
			{
				return _placeableData.ContainerUI;
			}
			set
			{
				_placeableData.ContainerUI = value;
			}
		}

		/// <summary>
		/// Both shadow settings raise AppearanceChanged of type Appearance so views can redraw, but
		/// unlike Appearance they do not call UpdateHookPoints.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_CastsShadow")]
		public NWN2_SHADOW_CAST CastsShadow
		{
			get
			{
				return _placeableData.m_bCastsShadow;
			}
			set
			{
				_placeableData.m_bCastsShadow = value;
				if (AppearanceChanged != null)
					AppearanceChanged(this, AppearanceChangeType.Appearance);
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_ReceivesShadows")]
		public NWN2_SHADOW_RECEIVE ReceivesShadows
		{
			get
			{
				return _placeableData.m_bReceivesShadow;
			}
			set
			{
				_placeableData.m_bReceivesShadow = value;
				if (AppearanceChanged != null)
					AppearanceChanged(this, AppearanceChangeType.Appearance);
			}
		}

		#endregion
		#region INWN2SituatedObject Members

		/// <summary>
		/// HitPoints maps to the situated block's maximum; CurrentHP below is stored separately and
		/// nothing in this class keeps it within that maximum.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Statistics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_HitPoints")]
		public short HitPoints
		{
			get
			{
				return _situatedData.MaxHitPoints;
			}
			set
			{
				_situatedData.MaxHitPoints = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Statistics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_CurrentHP")]
		public short CurrentHP
		{
			get
			{
				return _situatedData.CurrentHP;
			}
			set
			{
				_situatedData.CurrentHP = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Statistics")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Hardness")]
		public byte Hardness
		{
			get
			{
				return _situatedData.Hardness;
			}
			set
			{
				_situatedData.Hardness = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Statistics")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_FortitudeSave")]
		public byte FortitudeSave
		{
			get
			{
				return _situatedData.FortitudeSave;
			}
			set
			{
				_situatedData.FortitudeSave = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Saving Throws")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_WillSave")]
		public byte WillSave
		{
			get
			{
				return _situatedData.WillSave;
			}
			set
			{
				_situatedData.WillSave = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "SavingThrows")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_ReflexSave")]
		public byte ReflexSave
		{
			get
			{
				return _situatedData.ReflexSave;
			}
			set
			{
				_situatedData.ReflexSave = value;
			}
		}

		/// <summary>
		/// The lock properties are plain pass-throughs to the situated block; this class checks no
		/// combinations, so for example a key name can be set while KeyRequired is false.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Locked")]
		public bool Locked
		{
			get
			{
				return _situatedData.Locked;
			}
			set
			{
				_situatedData.Locked = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OpenLockDC")]
		public byte OpenLockDC
		{
			get
			{
				return _situatedData.OpenLockDC;
			}
			set
			{
				_situatedData.OpenLockDC = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_KeyRequired")]
		public bool KeyRequired
		{
			get
			{
				return _situatedData.KeyRequired;
			}
			set
			{
				_situatedData.KeyRequired = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_KeyName")]
		public string KeyName
		{
			get
			{
				return _situatedData.KeyName;
			}
			set
			{
				_situatedData.KeyName = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_AutoRemoveKey")]
		
		public bool AutoRemoveKey
		{
			get
			{
				return _situatedData.AutoRemoveKey;
			}
			set
			{
				_situatedData.AutoRemoveKey = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Lockable")]
		public bool Lockable
		{
			get
			{
				return _situatedData.Lockable;
			}
			set
			{
				_situatedData.Lockable = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_CloseLockDC")]
		public byte CloseLockDC
		{
			get
			{
				return _situatedData.CloseLockDC;
			}
			set
			{
				_situatedData.CloseLockDC = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Lock")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_KeyRequiredFeedbackMessage")]
		public string KeyRequiredFeedbackMessage
		{
			get
			{
				return _situatedData.KeyRequiredFeedbackMessage;
			}
			set
			{
				_situatedData.KeyRequiredFeedbackMessage = value;
			}
		}

		#endregion

		/// <summary>
		/// These three events are static fields, so one handler list serves every placeable
		/// template; each raise passes the template itself as sender, which is how a listener tells
		/// which object changed. Every raising site tests for null first, so nothing is called when
		/// no handler is attached.
		/// </summary>
		public static EventHandler ClassificationChanged;

		public static AppearanceChangedHandler AppearanceChanged;

		public static AnimationChangedHandler AnimationChanged;

		/// <summary>
		/// Each script slot below stores a resource entry for an NSS script and raises no event
		/// when changed; most live on the situated block.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnClosed")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnClosed
		{
			get
			{
				return _situatedData.OnClosed;
			}
			set
			{
				_situatedData.OnClosed = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnConversation")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null)]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnConversation
		{
			get
			{
				return _situatedData.OnConversation;
			}
			set
			{
				_situatedData.OnConversation = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnDamaged")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnDamaged
		{
			get
			{
				return _situatedData.OnDamaged;
			}
			set
			{
				_situatedData.OnDamaged = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnDeath")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnDeath
		{
			get
			{
				return _situatedData.OnDeath;
			}
			set
			{
				_situatedData.OnDeath = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnDisarm")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnDisarm
		{
			get
			{
				return _situatedData.OnDisarm;
			}
			set
			{
				_situatedData.OnDisarm = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnHeartbeat")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnHeartbeat
		{
			get
			{
				return _situatedData.OnHeartbeat;
			}
			set
			{
				_situatedData.OnHeartbeat = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnLock")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnLock
		{
			get
			{
				return _situatedData.OnLock;
			}
			set
			{
				_situatedData.OnLock = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnMeleeAttacked")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnMeleeAttacked
		{
			get
			{
				return _situatedData.OnMeleeAttacked;
			}
			set
			{
				_situatedData.OnMeleeAttacked = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnOpen")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnOpen
		{
			get
			{
				return _situatedData.OnOpen;
			}
			set
			{
				_situatedData.OnOpen = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnSpellCastAt")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnSpellCastAt
		{
			get
			{
				return _situatedData.OnSpellCastAt;
			}
			set
			{
				_situatedData.OnSpellCastAt = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnTrapTriggered")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnTrapTriggered
		{
			get
			{
				return _situatedData.OnTrapTriggered;
			}
			set
			{
				_situatedData.OnTrapTriggered = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnUnlock")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnUnlock
		{
			get
			{
				return _situatedData.OnUnlock;
			}
			set
			{
				_situatedData.OnUnlock = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnUsed")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnUsed
		{
			get
			{
				return _situatedData.OnUsed;
			}
			set
			{
				_situatedData.OnUsed = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnUserDefined")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnUserDefined
		{
			get
			{
				return _situatedData.OnUserDefined;
			}
			set
			{
				_situatedData.OnUserDefined = value;
			}
		}

		/// <summary>
		/// Named OnLeftClick but described with the OnClick text; stored on the placeable block
		/// rather than the situated block.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_OnClick")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnLeftClick
		{
			get
			{
				return _placeableData.OnLeftClick;
			}
			set
			{
				_placeableData.OnLeftClick = value;
			}
		}

		/// <summary>
		/// TrapFlag is the first name in the class's GroupEnabler attribute, which lists it with
		/// TrapOneShot, TrapType, TrapDisarmable, TrapDetectDC and TrapDetectable; DisarmDC,
		/// TrapRecoverable and TrapActive are not in that list.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapFlag")]
		public bool TrapFlag
		{
			get
			{
				return _situatedData.TrapFlag;
			}
			set
			{
				_situatedData.TrapFlag = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapType")]
		public TwoDAReference TrapType
		{
			get
			{
				return _situatedData.TrapType;
			}
			set
			{
				_situatedData.TrapType = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapDetectable")]
		public bool TrapDetectable
		{
			get
			{
				return _situatedData.TrapDetectable;
			}
			set
			{
				_situatedData.TrapDetectable = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapDetectDC")]
		public byte TrapDetectDC
		{
			get
			{
				return _situatedData.TrapDetectDC;
			}
			set
			{
				_situatedData.TrapDetectDC = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapDisarmable")]
		public bool TrapDisarmable
		{
			get
			{
				return _situatedData.TrapDisarmable;
			}
			set
			{
				_situatedData.TrapDisarmable = value;
			}
		}

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
        [OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_DisarmDC")]
		public byte DisarmDC
		{
			get
			{
				return _situatedData.DisarmDC;
			}
			set
			{
				_situatedData.DisarmDC = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapOneShot")]
		public bool TrapOneShot
		{
			get
			{
				return _situatedData.TrapOneShot;
			}
			set
			{
				_situatedData.TrapOneShot = value;
			}
		}
				
		/// <summary>
		/// RefreshProperties.All makes a property grid re-query every property after this value
		/// changes; TrapActive below carries the same attribute.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapRecoverable")]
		[RefreshProperties(RefreshProperties.All)]
		public bool TrapRecoverable
		{
			get
			{
				return _situatedData.TrapRecoverable;
			}
			set
			{
				_situatedData.TrapRecoverable = value;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Trap")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_TrapActive")]
		[RefreshProperties(RefreshProperties.All)]
		public bool TrapActive
		{
			get
			{
				return _situatedData.TrapActive;
			}
			set
			{
				_situatedData.TrapActive = value;
			}
		}
		#region INWN2Exportable Members

		/// <summary>
		/// Builds and returns a new, empty collection on every call, so no resources are listed for
		/// export, and GetResourcesToVersionControl, which returns this result, lists none either.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cCollection = new ResourceEntryCollection();

			return cCollection;
		}

		#endregion
		#region INWN2VersionControlled Members

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		#endregion
		#region INWN2VersionControlled Members


		/// <summary>
		/// Starts from an empty list and merges in what NWN2TemplateUtils.GetBasicDependencies
		/// reports for this template; this class adds no placeable-specific dependencies of its
		/// own.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection masterList = new ResourceEntryCollection();
			masterList.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			return masterList;
		}

		#endregion
		#region INWN2VersionControlled Members

		[Browsable(false)]
		public string VersionControlName
		{
			get { return Name; }
		}

		#endregion
		#region INWN2Tintable Members

		/// <summary>
		/// The setter moves the TintChanged handler from the old set to the new one before raising
		/// a Tint appearance change; null is allowed on either side and only skips the unhook or
		/// the hook. Removing with a freshly built delegate works because delegates compare equal
		/// when their target and method match.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Tint")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Tint, null, null )]
		[StartExpanded]
		public OEITintSet Tint
		{
			get
			{
				return _tintData.Tint;
			}
			set
			{
				if ( _tintData.Tint != null )
					_tintData.Tint.TintChanged -= new System.EventHandler(Tint_TintChanged);
				_tintData.Tint = value;
				if ( _tintData.Tint != null )
					_tintData.Tint.TintChanged += new System.EventHandler(Tint_TintChanged);

				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Tint );
			}
		}

		/// <summary>
		/// Forwards edits made inside the tint set as Tint appearance changes from this template,
		/// so listeners only need to watch AppearanceChanged.
		/// </summary>
		private void Tint_TintChanged( object sender, System.EventArgs e )
		{
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.Tint );
		}


		#endregion
		#region INWN2UVScrollable Members

		/// <summary>
		/// Same swap pattern as Tint, applied to the UV-scroll set: unhook the old set, store, hook
		/// the new set, then raise a UVScroll change.
		/// </summary>
		public OEIUVScrollSet UVScroll
		{
			get
			{
				return _uvScrollData.UVScroll;
			}
			set
			{
				if ( _uvScrollData.UVScroll != null )
					_uvScrollData.UVScroll.UVScrollChanged -= new System.EventHandler(UVScroll_UVScrollChanged);
				_uvScrollData.UVScroll = value;
				if ( _uvScrollData.UVScroll != null )
					_uvScrollData.UVScroll.UVScrollChanged += new System.EventHandler(UVScroll_UVScrollChanged);

				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.UVScroll );
			}
		}

		/// <summary>
		/// Forwards edits inside the UV-scroll set as UVScroll appearance changes, matching the
		/// tint forwarding above.
		/// </summary>
		private void UVScroll_UVScrollChanged( object sender, System.EventArgs e )
		{
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.UVScroll );
		}

		#endregion
		/// <summary>
		/// The inventory-disturbed script lives in the placeable block, like OnLeftClick.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_OnInvDisturbed")]
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Script, null, null )]
		[TypeConverter( typeof(ScriptResourceEntryTypeConverter) )]
        [ResourceEntry("NSS")]
        [Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(UITypeEditor))]
		public IResourceEntry OnInvDisturbed
		{
			get
			{
				return _placeableData.OnInvDisturbed;
			}
			set
			{
				_placeableData.OnInvDisturbed = value;
			}
		}
		#region Behavior

		/// <summary>
		/// Static and IsWalkable raise AppearanceChanged with AffectsWalkmesh rather than
		/// Appearance, so listeners can tell these edits apart from purely visual ones.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_Static")]
        
		public bool Static
		{
			get { return _placeableData.Static; }
			set 
			{ 
				_placeableData.Static = value;
				if (AppearanceChanged != null)
					AppearanceChanged(this, AppearanceChangeType.AffectsWalkmesh);
			}
		}

		/// <summary>
		/// Unlike Static, changing Usable raises no event.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_Usable")]
		public bool Usable
		{
			get { return _placeableData.Usable; }
			set { _placeableData.Usable = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Plot")]
		public bool Plot
		{
			get
			{
				return _situatedData.Plot;
			}
			set
			{
				_situatedData.Plot = value;
			}
		}
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_HasInventory")]
		
		public bool HasInventory
		{
			get { return _placeableData.HasInventory; }
			set { _placeableData.HasInventory = value; }
		}
		
		/// <summary>
		/// Stored independently of HasInventory; nothing here ties the size to whether an inventory
		/// exists.
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_InventorySize")]
		public short InventorySize
		{
			get { return _placeableData.InventorySize; }
			set { _placeableData.InventorySize = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_DynamicCollisions")]
		
		public bool DynamicCollisions
		{
			get { return _placeableData.DynamicCollisions; }
			set { _placeableData.DynamicCollisions = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_IsWalkable")]
		
		public bool IsWalkable
		{
			get { return _placeableData.m_bIsWalkable;}
			set
			{
				_placeableData.m_bIsWalkable = value;
				if (AppearanceChanged != null)
					AppearanceChanged(this, AppearanceChangeType.AffectsWalkmesh);
			}
		}

		/// <summary>
		/// Read-only and not stored: each read fetches the appearance's 2DA table from TwoDAManager
		/// and parses the LOS cell at the appearance row with invariant culture. A non-numeric cell
		/// fails TryParse, which leaves 0, so it reads as false; "1" or any other non-zero integer
		/// reads as true. Because it is recomputed, changing Appearance changes this value, and
		/// save never writes it.
		/// </summary>
		[ReadOnly(true)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_BlocksLineOfSight")]
		public bool BlocksLineOfSight
		{
			get
			{
				TwoDAFile cAppearanceFile = TwoDAManager.Instance.Get(Appearance.TwoDAName);
				int iLOS = 0;
				int.TryParse(cAppearanceFile["LOS"][Appearance.Row], System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out iLOS);
				return iLOS != 0;
			}
		}

		/// <summary>
		/// Same lookup as BlocksLineOfSight against the PPMod column: a cell of 2 gives true, while
		/// 0 or unparsable text gives false.
		/// </summary>
		[ReadOnly(true)]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_ReceivesInterfaceProjectedTextures")]
		public bool ReceivesInterfaceProjectedTextures
		{
			get
			{
				TwoDAFile cAppearanceFile = TwoDAManager.Instance.Get(Appearance.TwoDAName);
				int iPPMod = 0;
				int.TryParse(cAppearanceFile["PPMod"][Appearance.Row], System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out iPPMod);
				return iPPMod != 0;
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Data_Templates_NWN2PlaceableTemplate_DefaultActionPreference")]
		
		public NWN2PlaceableTemplateData.DefaultAction DefaultActionPreference
		{
			get { return _placeableData.DefaultActionPreference; }
			set { _placeableData.DefaultActionPreference = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_Interruptable")]
		public bool Interruptable
		{
			get { return _situatedData.Interruptable; }
			set { _situatedData.Interruptable = value;}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy),"Description_NWN2Toolset_Generic_Template_CanTalkToNonPlayerOwnedCreatures")]
		public bool CanTalkToNonPlayerOwnedCreatures
		{
			get { return _placeableData.CanTalkToNonPlayerOwnedCreatures; }
			set { _placeableData.CanTalkToNonPlayerOwnedCreatures = value; }
		}
		#endregion
		/// <summary>
		/// Supplied by the subclass; the Appearance setter calls it with false after announcing the
		/// new appearance.
		/// </summary>
		public abstract void UpdateHookPoints(bool bCreateDoors);
	}
}

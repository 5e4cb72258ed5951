/*
 * Defines the abstract door blueprint edited in the toolset's property grid, keeping its state in
 * six composed data objects: base object data, situated-object data, door-only data, tint, scale
 * and UV scroll. Almost every property forwards to one of those objects. The setters that change
 * what the door looks like or how it is listed raise static events shared by every door template.
 * Saving and loading walk the same six objects in the same order against one GFF struct.
 * CopyFromTemplate replaces all six with serialization clones and then rewires this instance's
 * tint and UV-scroll change handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.UI;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.Data;



namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// TrapFlag gates the listed trap properties as one group through the type converter. The
	/// trailing names are the members it enables, so renaming any of them here means updating this
	/// list too.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof(GroupEnablerTypeConverter) )]
	[GroupEnabler( "TrapFlag", true, true, "TrapOneShot", "TrapType", "TrapDisarmable", "TrapDetectDC", "TrapDetectable" )]
	public abstract class NWN2DoorTemplate : INWN2Template, INWN2Object, INWN2SituatedObject, INWN2Exportable, INWN2Tintable,
	INWN2ScalableObject, INWN2UVScrollable, IRunOnSerializationClone
	{
		/// <summary>
		/// These three events are static, so one subscription hears every door template. Handlers
		/// must use the sender argument to tell which template changed.
		/// </summary>
		public static EventHandler ClassificationChanged;
		public static AppearanceChangedHandler AppearanceChanged;
		public static AnimationChangedHandler AnimationChanged;

		/// <summary>
		/// Backing store for NameChanged. Unlike the static events, it is per instance and is only
		/// raised by the Tag setter.
		/// </summary>
		NameChangedEventHandler nameChanged;

		/// <summary>
		/// Cleared by BeginAppearanceUpdate and set again by EndAppearanceUpdate. It is reported
		/// through CanUpdateAppearance and is not read by any setter in this class.
		/// </summary>
		bool _emitAppChangedMessages = true;

		internal NWN2ObjectTemplateData m_cBaseTemplateData = new NWN2ObjectTemplateData();
		/// <summary>
		/// Holds the state shared with other situated objects: hit points, saves, lock, trap,
		/// faction, conversation and most event scripts. The door-only fields live in
		/// m_cDoorTemplateData.
		/// </summary>
		internal NWN2SituatedObjectTemplateData m_cSituatedTemplateData = new NWN2SituatedObjectTemplateData( true );
		internal NWN2DoorTemplateData m_cDoorTemplateData = new NWN2DoorTemplateData();
		/// <summary>
		/// The tint, scale and UV-scroll holders are private, unlike the three template-data fields
		/// above. They are read and written only through Tint, Scale and UVScroll, or through save,
		/// load and copy.
		/// </summary>
		NWN2TintableObjectData tintableData = new NWN2TintableObjectData();
		NWN2ScalableObjectData scalableData = new NWN2ScalableObjectData();
		NWN2UVScrollableObjectData uvScrollableData = new NWN2UVScrollableObjectData();

		public NWN2DoorTemplate()
		{
			// Hooks this instance to the change events of the tint and UV-scroll sets created by
			// the field initializers. Without this, editing a tint colour in place would raise no
			// AppearanceChanged.
			InitCtorData();
		}

		/// <summary>
		/// Only re-hooks the per-instance event handlers. It is public so the wiring can be rerun
		/// outside the constructor. Each call adds another subscription to the same objects, so a
		/// repeat call on unchanged data makes each tint or scroll change raise AppearanceChanged
		/// more than once.
		/// </summary>
		public void InitCtorData()
		{
			InitCtorEventHandlers();
		}

		[Browsable( false )]
		public NWN2ObjectType ObjectType
		{
			// Constant for every door template. This is why save and load never write or read an
			// object type field.
			get { return NWN2ObjectType.Door; }
		}



		/// <summary>
		/// Writes the six data objects into one struct, in order: base, situated, door, tint,
		/// scale, UV scroll. LoadEverythingFromGFFStruct reads them in the same order, so a field
		/// added here needs a matching read there. The bIsBlueprint flag is passed only to the
		/// three template-data objects, not to the appearance holders.
		/// </summary>
		public virtual void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			//Save the various template fields into this struct.

			//We don't need to save the ObjectType, as it can be calculated from the template type of the object

			m_cBaseTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint, "Door" );

			// Writes the situated fields shared with other placed objects: hit points, saves,
			// lock, trap, scripts and so on.
			m_cSituatedTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint );

			// Writes the door-only fields such as transition link, load screen, shadows, Static
			// and the click and fail-to-open scripts.
			m_cDoorTemplateData.SaveIntoGFFStruct( cStruct, bIsBlueprint );

			tintableData.SaveIntoGFFStruct( cStruct );

			// The scale holder uses SaveIntoStruct, not the SaveIntoGFFStruct name the other
			// holders use. Keep the two calls distinct when editing.
			scalableData.SaveIntoStruct( cStruct );

			uvScrollableData.SaveIntoGFFStruct( cStruct );
		}

		/// <summary>
		/// Fills the existing data objects in place rather than replacing them. The tint and
		/// UV-scroll handlers hooked in the constructor therefore stay attached only if those
		/// holders keep their inner set objects, which depends on the holder classes.
		/// </summary>
		public virtual void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			//Load the various template fields from this struct.
			//We don't need to load the ObjectType, as it can be calculated from the template type of the object

			m_cBaseTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint, ResourceType, "Door" );

			m_cSituatedTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint );

			m_cDoorTemplateData.LoadFromGFFStruct( cStruct, bIsBlueprint );

			tintableData.LoadFromGFFStruct( cStruct );

			scalableData.LoadFromStruct( cStruct );

			uvScrollableData.LoadFromGFFStruct( cStruct );

		}

		[Browsable( false )]
		public NameChangedEventHandler NameChanged
		{
			get { return nameChanged; }
			// Plain delegate assignment, not an event. Setting it replaces any earlier handler,
			// and only the Tag setter invokes it.
			set { nameChanged = value; }
		}

		#region INWN2Template Members
		/// <summary>
		/// Deep-copies another door template's state into this one. The `as` cast accepts any
		/// NWN2DoorTemplate subclass. Anything else, including null, raises an exception before any
		/// field is touched, so a failed call leaves this template unchanged.
		/// </summary>
		public void CopyFromTemplate( INWN2Template cTemplate )
		{
			NWN2DoorTemplate template = cTemplate as NWN2DoorTemplate;
			if ( template == null )
				throw new Exception( "NWN2DoorTemplate::CopyFromTemplate() given template of incorrect type!" );

			// Each holder is replaced by a serialization clone, so later edits to either template
			// never reach the other through shared data objects.
			m_cBaseTemplateData = CommonUtils.SerializationClone( template.m_cBaseTemplateData ) as NWN2ObjectTemplateData;
			m_cSituatedTemplateData = CommonUtils.SerializationClone( template.m_cSituatedTemplateData ) as NWN2SituatedObjectTemplateData;
			m_cDoorTemplateData = CommonUtils.SerializationClone( template.m_cDoorTemplateData ) as NWN2DoorTemplateData;
			tintableData = CommonUtils.SerializationClone( template.tintableData ) as NWN2TintableObjectData;
			scalableData = CommonUtils.SerializationClone( template.scalableData ) as NWN2ScalableObjectData;
			uvScrollableData = CommonUtils.SerializationClone( template.uvScrollableData ) as NWN2UVScrollableObjectData;

			// The clones are new objects, so their tint and scroll change events must be hooked to
			// this template again. Otherwise in-place tint or scroll edits after a copy would stop
			// raising AppearanceChanged.
			InitCtorEventHandlers();
		}

		/// <summary>
		/// Begins a batch of appearance edits. Call EndAppearanceUpdate afterwards to restore the
		/// flag and send one combined notification.
		/// </summary>
		public void BeginAppearanceUpdate()
		{
			_emitAppChangedMessages = false;
		}

		/// <summary>
		/// Raises a single AppearanceChangeType.All after the batch. The notification fires even if
		/// no property changed between the begin and end calls.
		/// </summary>
		public void EndAppearanceUpdate()
		{
			_emitAppChangedMessages = true;
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.All );
		}

		public bool CanUpdateAppearance()
		{
			return _emitAppChangedMessages;
		}
		
		#endregion

		#region Public Properties

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		[Browsable( false )]
		public string Name { get { return m_cBaseTemplateData.Tag; } }

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LocalizedName" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		public OEIExoLocString LocalizedName
		{
			get
			{
				return m_cBaseTemplateData.LocalizedName;
			}

			// Changing the display name raises ClassificationChanged, which lets listeners re-sort
			// or relabel the template under its new name.
			set
			{
				m_cBaseTemplateData.LocalizedName = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Tag" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		public string Tag
		{
			get
			{
				return m_cBaseTemplateData.Tag;
			}

			// The old tag is read before assignment so that NameChangedEventArgs can carry both
			// values. For example, renaming "Door01" to "GateNorth" passes ("Door01",
			// "GateNorth"). NameChanged fires first, then ClassificationChanged. Both fire even
			// when the new tag equals the old one.
			set
			{
				string oldTag = m_cBaseTemplateData.Tag;
				m_cBaseTemplateData.Tag = value;

				if ( NameChanged != null )
					NameChanged( this, new NameChangedEventArgs( this, oldTag, value ) );

				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[Browsable( false )]
		public ushort ResourceType
		{
			get
			{
				// Looked up by extension each time it is read rather than cached. The value is
				// also what LoadEverythingFromGFFStruct passes to base data.
				return BWResourceTypes.GetResourceType( "utd" );
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LocalizedDescription" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		public OEIExoLocString LocalizedDescription
		{
			get
			{
				return m_cBaseTemplateData.LocalizedDescription;
			}

			// Unlike LocalizedName, changing the description raises no event.
			set
			{
				m_cBaseTemplateData.LocalizedDescription = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_CloseLockDC" )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		[ResourceEntry( "DLG" )]
		public IResourceEntry Conversation
		{
			get
			{
				return m_cSituatedTemplateData.Conversation;
			}

			set
			{
				m_cSituatedTemplateData.Conversation = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Faction" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		[Editor( typeof( NWN2FactionUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( NWN2FactionTypeConverter ) )]
		public uint Faction
		{
			get
			{
				return m_cSituatedTemplateData.Faction;
			}

			set
			{
				m_cSituatedTemplateData.Faction = value;
			}
		}

		/// <summary>
		/// Classification changes raise ClassificationChanged, as the tag and localized name do, so
		/// anything grouping templates by category is told to refresh.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Classification" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		public string Classification
		{
			get
			{
				return m_cBaseTemplateData.Classification;
			}

			set
			{
				m_cBaseTemplateData.Classification = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Variables" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Variables )]
		public NWN2ScriptVarTable Variables
		{
			get
			{
				return m_cBaseTemplateData.Variables;
			}

			set
			{
				m_cBaseTemplateData.Variables = value;
			}
		}
		#endregion

		#region INWN2DoorTemplate Members

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Appearance" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public TwoDAReference Appearance
		{
			get
			{
				return m_cSituatedTemplateData.Appearance;
			}

			// Raises AppearanceChanged with the Appearance kind on every assignment, even an
			// unchanged value, so a 3D view can reload the model.
			set
			{
				m_cSituatedTemplateData.Appearance = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_AnimationState" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		[Browsable( false )]
		public byte AnimationState
		{
			get
			{
				return m_cSituatedTemplateData.AnimationState;
			}

			// The old value is captured so AnimationChanged fires only on a real change. For
			// example, 0 to 0 raises nothing, while 0 to 1 raises once. The comparison reads the
			// stored value after assignment, so it reflects whatever the data object actually
			// kept.
			set
			{
				byte oldValue = m_cSituatedTemplateData.AnimationState;
				m_cSituatedTemplateData.AnimationState = value;

				if ( oldValue != m_cSituatedTemplateData.AnimationState &&
					AnimationChanged != null )
					AnimationChanged( this );
			}
		}

		/// <summary>
		/// A typed view over AnimationState; the door state is stored only as that byte.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Data_Templates_NWN2DoorTemplate_DoorState" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public NWN2Game.NWN2_DoorState DoorState
		{
			get
			{
				// Converts the raw byte to the enum. Any exception from the conversion is
				// swallowed and Closed is returned instead.
				try
				{
					return (NWN2Game.NWN2_DoorState)AnimationState;
				}
				catch ( Exception )
				{
				}
				return NWN2Game.NWN2_DoorState.Closed;
			}

			set
			{
				// Routes through AnimationState rather than the data object, so setting DoorState
				// gets the same change check and AnimationChanged notification.
				AnimationState = (byte)value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_CastsShadow" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public NWN2_SHADOW_CAST CastsShadow
		{
			get
			{
				return m_cDoorTemplateData.m_bCastsShadow;
			}

			// Shadow settings are part of the rendered look, so both shadow setters raise an
			// Appearance change, just as the appearance reference does.
			set
			{
				m_cDoorTemplateData.m_bCastsShadow = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public NWN2_SHADOW_RECEIVE ReceivesShadows
		{
			get
			{
				return m_cDoorTemplateData.m_bReceivesShadow;
			}

			set
			{
				m_cDoorTemplateData.m_bReceivesShadow = value;
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Appearance );
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_HitPoints" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public short HitPoints
		{
			get
			{
				// HitPoints maps to MaxHitPoints. CurrentHP is a separate field, and neither
				// setter here clamps one against the other.
				return m_cSituatedTemplateData.MaxHitPoints;
			}

			set
			{
				m_cSituatedTemplateData.MaxHitPoints = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_CurrentHP" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public short CurrentHP
		{
			get
			{
				return m_cSituatedTemplateData.CurrentHP;
			}

			set
			{
				m_cSituatedTemplateData.CurrentHP = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Hardness" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public byte Hardness
		{
			get
			{
				return m_cSituatedTemplateData.Hardness;
			}

			set
			{
				m_cSituatedTemplateData.Hardness = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_FortitudeSave" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public byte FortitudeSave
		{
			get
			{
				return m_cSituatedTemplateData.FortitudeSave;
			}

			set
			{
				m_cSituatedTemplateData.FortitudeSave = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_ReflexSave" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public byte ReflexSave
		{
			get
			{
				return m_cSituatedTemplateData.ReflexSave;
			}

			set
			{
				m_cSituatedTemplateData.ReflexSave = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_WillSave" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Statistics" )]
		public byte WillSave
		{
			get
			{
				return m_cSituatedTemplateData.WillSave;
			}

			set
			{
				m_cSituatedTemplateData.WillSave = value;
			}
		}

		/// <summary>
		/// Stored in the door-only data, while Interruptable and the other behaviour flags below
		/// come from situated data.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_NWN2_Data_Templates_NWN2DoorTemplate_Static" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
		public bool Static
		{
			get
			{
				return m_cDoorTemplateData.bStatic;
			}

			set
			{
				m_cDoorTemplateData.bStatic = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Interruptable" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
		public bool Interruptable
		{
			get
			{
				return m_cSituatedTemplateData.Interruptable;
			}

			set
			{
				m_cSituatedTemplateData.Interruptable = value;
			}
		}
		#endregion

		#region Lock

		/// <summary>
		/// The lock properties are stored independently. Nothing here ties Locked to Lockable or
		/// KeyRequired to KeyName, so any combination can be saved.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Locked" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public bool Locked
		{
			get
			{
				return m_cSituatedTemplateData.Locked;
			}

			set
			{
				m_cSituatedTemplateData.Locked = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OpenLockDC" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public byte OpenLockDC
		{
			get
			{
				return m_cSituatedTemplateData.OpenLockDC;
			}

			set
			{
				m_cSituatedTemplateData.OpenLockDC = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_KeyRequired" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public bool KeyRequired
		{
			get
			{
				return m_cSituatedTemplateData.KeyRequired;
			}

			set
			{
				m_cSituatedTemplateData.KeyRequired = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_KeyName" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public string KeyName
		{
			get
			{
				return m_cSituatedTemplateData.KeyName;
			}

			set
			{
				m_cSituatedTemplateData.KeyName = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_AnimationState" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public bool AutoRemoveKey
		{
			get
			{
				return m_cSituatedTemplateData.AutoRemoveKey;
			}

			set
			{
				m_cSituatedTemplateData.AutoRemoveKey = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Lockable" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public bool Lockable
		{
			get
			{
				return m_cSituatedTemplateData.Lockable;
			}

			set
			{
				m_cSituatedTemplateData.Lockable = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_AutoRemoveKey" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public byte CloseLockDC
		{
			get
			{
				return m_cSituatedTemplateData.CloseLockDC;
			}

			set
			{
				m_cSituatedTemplateData.CloseLockDC = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_KeyRequiredFeedbackMessage" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Lock" )]
		public string KeyRequiredFeedbackMessage
		{
			get
			{
				return m_cSituatedTemplateData.KeyRequiredFeedbackMessage;
			}

			set
			{
				m_cSituatedTemplateData.KeyRequiredFeedbackMessage = value;
			}
		}

		#endregion

		#region Scripts
		/// <summary>
		/// Each script slot from here through OnUserDefined is restricted to NSS resources in the
		/// picker, marked exportable as a script, and stored in the situated data. OnClick and
		/// OnFailToOpen further down are the exceptions that live in door-only data.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnClosed" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnClosed
		{
			get
			{
				return m_cSituatedTemplateData.OnClosed;
			}

			set
			{
				m_cSituatedTemplateData.OnClosed = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnConversation" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnConversation
		{
			get
			{
				return m_cSituatedTemplateData.OnConversation;
			}

			set
			{
				m_cSituatedTemplateData.OnConversation = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnDamaged" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnDamaged
		{
			get
			{
				return m_cSituatedTemplateData.OnDamaged;
			}

			set
			{
				m_cSituatedTemplateData.OnDamaged = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnDeath" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnDeath
		{
			get
			{
				return m_cSituatedTemplateData.OnDeath;
			}

			set
			{
				m_cSituatedTemplateData.OnDeath = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnDisarm" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnDisarm
		{
			get
			{
				return m_cSituatedTemplateData.OnDisarm;
			}

			set
			{
				m_cSituatedTemplateData.OnDisarm = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnHeartbeat" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnHeartbeat
		{
			get
			{
				return m_cSituatedTemplateData.OnHeartbeat;
			}

			set
			{
				m_cSituatedTemplateData.OnHeartbeat = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnLock" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnLock
		{
			get
			{
				return m_cSituatedTemplateData.OnLock;
			}

			set
			{
				m_cSituatedTemplateData.OnLock = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnMeleeAttacked" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnMeleeAttacked
		{
			get
			{
				return m_cSituatedTemplateData.OnMeleeAttacked;
			}

			set
			{
				m_cSituatedTemplateData.OnMeleeAttacked = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnOpen" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnOpen
		{
			get
			{
				return m_cSituatedTemplateData.OnOpen;
			}

			set
			{
				m_cSituatedTemplateData.OnOpen = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnSpellCastAt" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnSpellCastAt
		{
			get
			{
				return m_cSituatedTemplateData.OnSpellCastAt;
			}

			set
			{
				m_cSituatedTemplateData.OnSpellCastAt = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnTrapTriggered" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnTrapTriggered
		{
			get
			{
				return m_cSituatedTemplateData.OnTrapTriggered;
			}

			set
			{
				m_cSituatedTemplateData.OnTrapTriggered = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnUnlock" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnUnlock
		{
			get
			{
				return m_cSituatedTemplateData.OnUnlock;
			}

			set
			{
				m_cSituatedTemplateData.OnUnlock = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnUsed" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnUsed
		{
			get
			{
				return m_cSituatedTemplateData.OnUsed;
			}

			set
			{
				m_cSituatedTemplateData.OnUsed = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnUserDefined" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnUserDefined
		{
			get
			{
				return m_cSituatedTemplateData.OnUserDefined;
			}

			set
			{
				m_cSituatedTemplateData.OnUserDefined = value;
			}
		}
		#endregion

		#region Advanced Properties

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Plot" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
		public bool Plot
		{
			get
			{
				return m_cSituatedTemplateData.Plot;
			}

			set
			{
				m_cSituatedTemplateData.Plot = value;
			}
		}
		#endregion

		#region Trap
		/// <summary>
		/// RefreshProperties.All makes the property grid re-query every property when this changes.
		/// Combined with the GroupEnabler attribute on the class, that re-enables or disables the
		/// listed trap fields.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapFlag" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" ), RefreshProperties( RefreshProperties.All )]
		public bool TrapFlag
		{
			get
			{
				return m_cSituatedTemplateData.TrapFlag;
			}

			set
			{
				m_cSituatedTemplateData.TrapFlag = value;
			}
		}

		/// <summary>
		/// Also refreshes the whole grid on change, like TrapFlag and TrapActive, although it is
		/// not in the GroupEnabler list.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapRecoverable" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" ), RefreshProperties( RefreshProperties.All )]
		public bool TrapRecoverable
		{
			get
			{
				return m_cSituatedTemplateData.TrapRecoverable;
			}

			set
			{
				m_cSituatedTemplateData.TrapRecoverable = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapActive" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" ), RefreshProperties( RefreshProperties.All )]
		public bool TrapActive
		{
			get
			{
				return m_cSituatedTemplateData.TrapActive;
			}

			set
			{
				m_cSituatedTemplateData.TrapActive = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapType" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public TwoDAReference TrapType
		{
			get
			{
				return m_cSituatedTemplateData.TrapType;
			}

			set
			{
				m_cSituatedTemplateData.TrapType = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapDetectable" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public bool TrapDetectable
		{
			get
			{
				return m_cSituatedTemplateData.TrapDetectable;
			}

			set
			{
				m_cSituatedTemplateData.TrapDetectable = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapDetectDC" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public byte TrapDetectDC
		{
			get
			{
				return m_cSituatedTemplateData.TrapDetectDC;
			}

			set
			{
				m_cSituatedTemplateData.TrapDetectDC = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapDisarmable" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public bool TrapDisarmable
		{
			get
			{
				return m_cSituatedTemplateData.TrapDisarmable;
			}

			set
			{
				m_cSituatedTemplateData.TrapDisarmable = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_DisarmDC" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public byte DisarmDC
		{
			get
			{
				return m_cSituatedTemplateData.DisarmDC;
			}

			set
			{
				m_cSituatedTemplateData.DisarmDC = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_TrapOneShot" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Trap" )]
		public bool TrapOneShot
		{
			get
			{
				return m_cSituatedTemplateData.TrapOneShot;
			}

			set
			{
				m_cSituatedTemplateData.TrapOneShot = value;
			}
		}
		#endregion

		#region INWN2Exportable Members

		/// <summary>
		/// Builds and returns a new, empty collection, so a door template lists no resources to
		/// export, and GetResourcesToVersionControl, which delegates here, returns empty too.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport() 
		{
			ResourceEntryCollection retList = new ResourceEntryCollection();
            
			return retList;
		}

		#endregion

		#region IVersionControllable Members

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		
		/// <summary>
		/// The dependency list is whatever NWN2TemplateUtils derives from this template's basic
		/// properties, merged into a fresh collection so the caller owns the result.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection retList = new ResourceEntryCollection();
			retList.Merge( NWN2TemplateUtils.GetBasicDependencies( this ) );
			return retList;
		}
		#endregion

		#region IVersionableControllable
		[Browsable( false )]
		public string VersionControlName
		{
			get
			{
				return this.Name;
			}
		}
		#endregion

		#region INWN2Tintable Members
		[NWN2ExportableProperty( NWN2ExportablePropertyType.Tint ), OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Tint" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public OEITintSet Tint
		{
			get { return tintableData.Tint; }
			// The handler is removed from the old tint set before replacing it, so edits to a set
			// no longer held by this template stop raising AppearanceChanged here. Null is
			// accepted on either side, in which case that step is skipped.
			set
			{
				if ( tintableData.Tint != null )
					tintableData.Tint.TintChanged -= new EventHandler( Tint_TintChanged );

				tintableData.Tint = value;

				if ( tintableData.Tint != null )
					tintableData.Tint.TintChanged += new EventHandler( Tint_TintChanged );

				// A Tint notification fires on every assignment, including null, because the whole
				// set may have changed.
				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.Tint );
			}
		}

		/// <summary>
		/// Forwards in-place edits of the current tint set as Tint appearance changes, which is why
		/// the set's event must be re-hooked whenever it is replaced.
		/// </summary>
		void Tint_TintChanged( object sender, EventArgs e )
		{
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.Tint );
		}
		#endregion

		#region INWN2Scalable Members
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_Scale" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" ), TypeConverter( typeof( Vector3TypeConverter ) )]
		public Vector3 Scale
		{
			get { return scalableData.Scale; }
			set
			{
				// The old scale is captured first so HandleScaleChanged can compare before and
				// after.
				Vector3 oldVec = Scale;
				//We prevent the scale from falling to 0
				if ( value.X > 0.0f && value.Y > 0.0f && value.Z > 0.0f )
				{
					scalableData.Scale = value;

					if ( AppearanceChanged != null )
						AppearanceChanged( this, AppearanceChangeType.Appearance );

					// Runs after the AppearanceChanged notification and only for accepted values.
					// Subclasses receive the previous scale to adjust anything that depends on
					// size.
					HandleScaleChanged( oldVec );
				}
			}
		}

		/// <summary>
		/// Each concrete door template decides how to react to a scale change. It is called only
		/// from the Scale setter after a valid, stored change.
		/// </summary>
		public abstract void HandleScaleChanged( Vector3 cOldScale );
		#endregion

		#region INWN2UVScrollable Members
		public OEIUVScrollSet UVScroll
		{
			get
			{
				return uvScrollableData.UVScroll;
			}

			// Same pattern as Tint: unhook from the old scroll set, store the new one, hook it if
			// non-null, then raise a UVScroll appearance change even when the set is the same.
			set
			{
				if ( uvScrollableData.UVScroll != null )
					uvScrollableData.UVScroll.UVScrollChanged -= new EventHandler( UVScroll_UVScrollChanged );

				uvScrollableData.UVScroll = value;

				if ( uvScrollableData.UVScroll != null )
					uvScrollableData.UVScroll.UVScrollChanged += new EventHandler( UVScroll_UVScrollChanged );

				if ( AppearanceChanged != null )
					AppearanceChanged( this, AppearanceChangeType.UVScroll );
			}
		}

		void UVScroll_UVScrollChanged( object sender, EventArgs e )
		{
			if ( AppearanceChanged != null )
				AppearanceChanged( this, AppearanceChangeType.UVScroll );
		}
		#endregion



		#region ON_CLICK, ON_FAIL_TO_OPEN, LINKED_TO, LINKED_TO_FLAGS, PartyTransition, InvisibleTransition
		/// <summary>
		/// Hidden from the grid but still saved and loaded with the door-only data.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_GenericType" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" ), Browsable( false )]
		public TwoDAReference GenericType
		{
			get
			{
				return m_cDoorTemplateData.GenericType;
			}
			set
			{
				m_cDoorTemplateData.GenericType = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LoadScreen" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Appearance" )]
		public TwoDAReference LoadScreen
		{
			get
			{
				return m_cDoorTemplateData.LoadScreen;
			}
			set
			{
				m_cDoorTemplateData.LoadScreen = value;
			}
		}

		/// <summary>
		/// The field containing the tag of the object we transition (to either the same or to
		/// another module)
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LinkedTo" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Transition" )]
		public string LinkedTo
		{
			// Stores only the target's tag. How it is resolved, in the same area or another
			// module, is decided by LinkedToType.
			get
			{
				return m_cDoorTemplateData.LinkedTo;
			}

			set
			{
				m_cDoorTemplateData.LinkedTo = value;
			}
		}

		/// <summary>
		/// The flags determining how to use the "LinkedTo" field, whether we're linked to an object in our area or 
		/// in a different module.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_LinkedToType" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Transition" )]
		public DoorTransitionType LinkedToType
		{
			get
			{
				return m_cDoorTemplateData.LinkedToType;
			}
			set
			{
				m_cDoorTemplateData.LinkedToType = value;
			}
		}

		/// <summary>
		/// bool determining if the player can transition by bumping into the door
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_PartyTransition" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Transition" )]
		public bool PartyTransition
		{
			get
			{
				return m_cDoorTemplateData.PartyTransition;
			}
			set
			{
				m_cDoorTemplateData.PartyTransition = value;
			}
		}

		/// <summary>
		/// bool determining if the transition is made using a door or by just jumping to a different location.
		/// </summary>
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_InvisibleTransitions" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Transition" )]
		public bool InvisibleTransitions
		{
			get
			{
				return m_cDoorTemplateData.InvisibleTransition;
			}
			set
			{
				m_cDoorTemplateData.InvisibleTransition = value;
			}
		}
		#endregion



		#region SCRIPTS:ON_CLICK, ON_FAIL_TO_OPEN
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnClick" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnClick
		{
			// This script and OnFailToOpen are held in the door-only data, not with the other
			// event scripts in situated data, so they are saved and loaded by m_cDoorTemplateData.
			get
			{
				return m_cDoorTemplateData.OnClick;
			}

			set
			{
				m_cDoorTemplateData.OnClick = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_OnFailToOpen" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Scripts" ), NWN2ExportableProperty( NWN2ExportablePropertyType.Script )]
		[Editor( typeof( ScriptResourceEntryUITypeEditor ), typeof( UITypeEditor ) )]
		[TypeConverter( typeof( ScriptResourceEntryTypeConverter ) )]
		[ResourceEntry( "NSS" )]
		public IResourceEntry OnFailToOpen
		{
			get
			{
				return m_cDoorTemplateData.OnFailToOpen;
			}

			set
			{
				m_cDoorTemplateData.OnFailToOpen = value;
			}
		}

		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "Description_NWN2Toolset_Generic_Template_CanTalkToNonPlayerOwnedCreatures" ), OEICategory( typeof( NWN2ToolsetResourceDummy ), "Behavior" )]
		public bool CanTalkToNonPlayerOwnedCreatures
		{
			get
			{
				return m_cDoorTemplateData.CanTalkToNonPlayerOwnedCreatures;
			}

			set
			{
				m_cDoorTemplateData.CanTalkToNonPlayerOwnedCreatures = value;
			}
		}
		#endregion

		/// <summary>
		/// Dereferences the current tint and UV-scroll sets without a null check, so both must be
		/// non-null when it runs. It does not unhook earlier subscriptions, so it should run once
		/// per newly created or newly cloned set of holders.
		/// </summary>
		private void InitCtorEventHandlers()
		{
			tintableData.Tint.TintChanged += new EventHandler( Tint_TintChanged );
			uvScrollableData.UVScroll.UVScrollChanged += new EventHandler( UVScroll_UVScrollChanged );
		}
	}
}

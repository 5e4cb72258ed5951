/*
 * Exposes a placed merchant store in an area as an editable, serializable object that pairs the
 * store template data it inherits with per-instance placement data. Position, height and
 * orientation edits pass through lock checks and then notify both per-instance handlers and static
 * handlers shared by every store instance. Stock lives in five item collections, one array indexed
 * by category, and is copied in from a blueprint or out to one. Saving and loading write those
 * collections as a GFF list whose entries carry their category index in StructType, so loading can
 * route each entry back to its collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.OEIMath;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Groups;

using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Instances
{
	/// <summary>
	/// Combines the inherited template data with two composed records: m_cData for instance
	/// identity and template link, m_cInstanceData for placement and lock flags.
	/// </summary>
	[Serializable]
	public class NWN2StoreInstance :
		NWN2StoreTemplate,
		INWN2Instance,
		INWN2Template,
		INWN2SituatedInstance,
		INWN2Exportable
	{
		#region Public Constructor/Destructor

		/// <summary>
		/// Field initializers run before this body, so m_cItems already has five null slots here;
		/// filling all five means every category getter returns a usable, empty collection.
		/// </summary>
		public NWN2StoreInstance()
		{
			for ( int i = 0; i < 5; ++i )
				m_cItems[i] = new NWN2InstanceStoreItemCollection();
		}

		public void InitCtorData()
		{

		}
		#endregion Public Constructor/Destructor

		#region INWN2Instance Members

		/// <summary>
		/// Holds the template link, comment, debug struct, area and object ID; each of those
		/// properties forwards straight to it.
		/// </summary>
		private NWN2InstanceData m_cData				= new NWN2InstanceData();
		/// <summary>
		/// Holds position, orientation and the three lock flags read by the positioning code below.
		/// </summary>
		private NWN2SituatedInstanceData m_cInstanceData	= new NWN2SituatedInstanceData();
		[ResourceEntry("UTM")]
		public IResourceEntry Template
		{
			get{ return m_cData.Template; }
			set{ m_cData.Template = value; }
		}
		#region Comment

		public string            Comment
		{
			get{ return m_cData.Comment; }
			set{ m_cData.Comment = value; }
		}

		#endregion Comment

		#region DebugStruct

		[Browsable(false)]
		public GFFStruct         DebugStruct
		{
			get{ return m_cData.DebugStruct; }
			set{ m_cData.DebugStruct = value; }
		}
		#endregion DebugStruct

		#region Area

		[Browsable(false)]
		public NWN2GameArea      Area
		{
			get{ return m_cData.Area; }
			set{ m_cData.Area = value; }
		}

		#endregion Area

		#region ObjectID

		[Browsable(false)]
		public Guid              ObjectID
		{
			get{ return m_cData.ObjectID; }
			set{ m_cData.ObjectID = value; }
		}

		#endregion ObjectID

		/// <summary>
		/// Returns an empty list for null or for any blueprint that is not a store blueprint,
		/// rather than throwing.
		/// </summary>
		public ArrayList GetDifferencesFromBlueprint(INWN2Blueprint cBlueprint)
		{
			ArrayList cList = new ArrayList();

			NWN2StoreBlueprint cStoreBlueprint = cBlueprint as NWN2StoreBlueprint;
			if(cStoreBlueprint == null)
				return cList;

			// Only the core and store template data are compared; placement, comment and stock are
			// not part of the result.
			CommonUtils.ReflectionPropertyEquals(base.m_CoreData, cStoreBlueprint.m_CoreData, ref cList);
			CommonUtils.ReflectionPropertyEquals(base.m_StoreTemplateData, cStoreBlueprint.m_StoreTemplateData, ref cList);
			return cList;
		}
		#endregion INWN2Instance Members

		#region IPositionLock Members
		/// <summary>
		/// Each lock setter stores its flag first and then raises the instance handler and then the
		/// static handler, passing all three current flag values rather than just the one that
		/// changed.
		/// </summary>
		public bool HeightLock
		{
			get { return m_cInstanceData.HeightLock; }
			set { m_cInstanceData.HeightLock = value;  if ( InstanceLockPropertiesChanged != null ) { InstanceLockPropertiesChanged(this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } if ( s_cLockPropertiesChanged != null ) { s_cLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } }
		}

		public bool PositionLock
		{
			get { return m_cInstanceData.PositionLock; }
			set { m_cInstanceData.PositionLock = value;  if ( InstanceLockPropertiesChanged != null ) { InstanceLockPropertiesChanged(this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } if ( s_cLockPropertiesChanged != null ) { s_cLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } }
		}

		[Browsable(false)]
		public bool Stackable
		{
			get { return m_cInstanceData.Stackable; }
			set { m_cInstanceData.Stackable = value;  if ( InstanceLockPropertiesChanged != null ) { InstanceLockPropertiesChanged(this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } if ( s_cLockPropertiesChanged != null ) { s_cLockPropertiesChanged( this, m_cInstanceData.HeightLock, m_cInstanceData.PositionLock, m_cInstanceData.Stackable ); } }
		}
		#endregion IPositionLock Members

		#region IPolarPosition Members
		[Browsable(false)]
		[TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter))]
		public Vector3 Position
		{
			get { return m_cInstanceData.Position; }
			// A call while PositionLock is set is dropped entirely: the position stays put and no
			// event fires.
			set
			{
				if ( PositionLock == true )
				{
					return;
				}
				Vector3 cPreviousPosition = m_cInstanceData.Position;
				m_cInstanceData.Position = value;
				// With HeightLock set only X and Y move; for example, moving from (1,2,3) to
				// (5,6,9) leaves (5,6,3).
				if ( HeightLock == true )
				{
					m_cInstanceData.Position.Z = cPreviousPosition.Z;
				}
				// Events report the stored position after the height rule, not the requested
				// value, and the instance handler runs before the static one.
				if ( InstancePositionChanged != null )
				{
					// The last argument is true only when HeightLock is off; PositionNoSnap passes
					// false in every case.
					InstancePositionChanged(this, new PositionChangedEventArgs(cPreviousPosition, m_cInstanceData.Position, HeightLock == false));
				}
				if ( s_cPositionChanged != null )
				{
					 s_cPositionChanged(this, new PositionChangedEventArgs(cPreviousPosition, m_cInstanceData.Position, HeightLock == false));
				}
			}
		}
		/// <summary>
		/// Same lock and event behavior as Position, except that the last event argument is always
		/// false.
		/// </summary>
		[TypeConverter(typeof(OEIShared.Utils.Vector3TypeConverter))]
		public Vector3 PositionNoSnap
		{
			get { return m_cInstanceData.Position; }
			set
			{
				if ( PositionLock == true )
				{
					return;
				}
				Vector3 cPreviousPosition = m_cInstanceData.Position;
				m_cInstanceData.Position = value;
				if ( HeightLock == true )
				{
					m_cInstanceData.Position.Z = cPreviousPosition.Z;
				}
				if ( InstancePositionChanged != null )
				{
					InstancePositionChanged(this, new PositionChangedEventArgs(cPreviousPosition, m_cInstanceData.Position, false));
				}
				if ( s_cPositionChanged != null )
				{
					s_cPositionChanged(this, new PositionChangedEventArgs(cPreviousPosition, m_cInstanceData.Position, false));
				}
			}
		}
		/// <summary>
		/// No lock flag is checked here, so orientation changes even while PositionLock is set;
		/// both handlers receive the previous and new values.
		/// </summary>
		[ReadOnly(true)]
		public RHQuaternion Orientation
		{
			get { return m_cInstanceData.Orientation; }
			set
			{
				RHQuaternion cPreviousOrientation = m_cInstanceData.Orientation;
				m_cInstanceData.Orientation = value;
				if ( InstanceOrientationChanged != null )
				{
					InstanceOrientationChanged(this, new OrientationChangedEventArgs(cPreviousOrientation, m_cInstanceData.Orientation));
				}
				if ( s_cOrientationChanged != null )
				{
					s_cOrientationChanged(this, new OrientationChangedEventArgs(cPreviousOrientation, m_cInstanceData.Orientation));
				}
			}
		}
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_Generic_Heading")]
		public float Heading
		{
			// Reads the rotation back as an angle about Z, signed by the axis direction so that
			// turns in opposite directions give opposite signs.
			get
			{
				Vector3 cAxis = Vector3.Empty;
				float fAngle = 0.0f;
				RHQuaternion.ToAxisAngle(m_cInstanceData.Orientation, ref cAxis, ref fAngle);
				// ToAxisAngle can return the rotation about a downward axis; negating the angle
				// then expresses it as a turn about +Z, e.g. axis (0,0,-1) and 90 degrees become
				// -90.
				if (cAxis.Z < 0.0f)
				{
					fAngle = -fAngle;
				}

				// Converts radians to degrees, e.g. 1.5708 becomes about 90.
				return fAngle * 57.295776f;
			}
			set
			{
				// Degrees become radians (90 becomes about 1.5708) and go through Orientation, so
				// any tilt is replaced by a pure Z rotation and change events fire.
				Orientation = RHQuaternion.RotationAxis(new Vector3(0.0f, 0.0f, 1.0f), value * 0.017453292f);
			}
		}
		/// <summary>
		/// Writes the position directly, ignoring both locks and raising no events, so listeners
		/// are not re-notified.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			m_cInstanceData.Position = cPosition;
		}
		#endregion IPolarPosition Members

		#region OEIShared.OEIMath.IPositionable Members
		/// <summary>
		/// Handler fields are not serialized, so after deserialization they are null until
		/// reattached; every raise site checks for null first.
		/// </summary>
		[field: NonSerialized()]
		private PositionChangedHandler m_cPositionChanged;
		[Browsable(false)]
		public PositionChangedHandler InstancePositionChanged
		{
			get { return m_cPositionChanged; }
			set { m_cPositionChanged = value; }
		}

		[field: NonSerialized()]
		private OrientationChangedHandler m_cOrientationChanged;
		[Browsable(false)]
		public OrientationChangedHandler InstanceOrientationChanged
		{
			get { return m_cOrientationChanged; }
			set { m_cOrientationChanged = value; }
		}

		[field: NonSerialized()]
		private LockPropertiesChangedHandler m_cLockPropertiesChanged;
		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get { return m_cLockPropertiesChanged; }
			set { m_cLockPropertiesChanged = value; }
		}

		/// <summary>
		/// Static delegates are shared by every store instance, so one subscription hears changes
		/// from all of them.
		/// </summary>
		private static PositionChangedHandler s_cPositionChanged;
		public static event PositionChangedHandler StaticPositionChanged
		{
			// Synchronized on a static accessor locks on the type, serializing concurrent
			// subscribe and unsubscribe calls.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { s_cPositionChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { s_cPositionChanged -= value; }
		}
		private static OrientationChangedHandler s_cOrientationChanged;
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { s_cOrientationChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { s_cOrientationChanged -= value; }
		}
		private static LockPropertiesChangedHandler s_cLockPropertiesChanged;
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { s_cLockPropertiesChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { s_cLockPropertiesChanged -= value; }
		}
		/// <summary>
		/// Setting this through any instance replaces the shared static delegate for all instances,
		/// discarding prior subscribers, and bypasses the synchronized accessors.
		/// </summary>
		[Browsable(false)]
		public PositionChangedHandler StaticPositionChangedHandler
		{
			get { return s_cPositionChanged; }
			set { s_cPositionChanged = value; }
		}
		[Browsable(false)]
		public OrientationChangedHandler StaticOrientationChangedHandler
		{
			get { return s_cOrientationChanged; }
			set { s_cOrientationChanged = value; }
		}
		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get { return s_cLockPropertiesChanged; }
			set { s_cLockPropertiesChanged = value; }
		}
		#endregion OEIShared.OEIMath.IPositionable Members

		/// <summary>
		/// The group link is not serialized and comes back null after deserialization.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		private NWN2Group	m_cGroup;
		[Browsable(false)]
		public NWN2Group Group
		{
			get { return m_cGroup; }
			set { m_cGroup = value; }
		}

		#region INWN2Exportable Members
		/// <summary>
		/// Builds a fresh collection so callers can change the result without touching the base
		/// class's collection.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cCollection = new ResourceEntryCollection();
			cCollection.Merge(base.GetResourcesToExport());

			return cCollection;
		}

		/// <summary>
		/// Version control tracks exactly the resources that export would include.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			// This gets all the possible dependencies the resource has. These are things that
			// should exist before this resource is loaded.
			ResourceEntryCollection cCollection = new ResourceEntryCollection();
			cCollection.Merge(base.GetResourceDependencies());

			return cCollection;
		}

		[Browsable(false)]
		public string VersionControlName { get { return Name; } }
		#endregion INWN2Exportable Members

		#region OEISerializableInstance Members
		/// <summary>
		/// Writes in a fixed order: inherited template fields, instance identity, placement under
		/// three labels, the item lists, then the template reference.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			m_cData.SaveEverythingIntoGFFStruct(cStruct, bIsBlueprint);
			m_cInstanceData.SaveIntoGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.Decrypt("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ" ), Demeanor.StringEncryptor.Decrypt("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ" ), Demeanor.StringEncryptor.Decrypt("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ" ), false );

			GFFList cItemsList = new GFFList();
			// Walks collections in the order 0, 4, 2, 3, 1, swapping positions 1 and 4; StructType
			// records the real index, so loading does not depend on this order.
			for (int i = 0; i < m_cItems.Length; i++)
			{
				int iOriginalPosition = i;
				if (i == 1)
					iOriginalPosition = 4;
				else if (i == 4)
					iOriginalPosition = 1;
				NWN2InstanceStoreItemCollection cItemList = m_cItems[iOriginalPosition];

				GFFStruct cListStruct = new GFFStruct();
				GFFList   cItemList_         = new GFFList();
				for ( int j = 0; j < cItemList.Count; j++ )
				{
					NWN2InstanceStoreItemInfo cItem       = cItemList[j];
					GFFStruct                cItemStruct = cItem.SaveToStruct();
					// Each item's StructType is set to its position within its category list.
					cItemStruct.StructType = (uint)j;
					cItemList_.StructList.Add(cItemStruct);
				}
				cListStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒲᓝᓎᓖᒵᓒᓜᓝ" ), cItemList_));
				cListStruct.StructType = (uint)iOriginalPosition;

				cItemsList.StructList.Add(cListStruct);
			}

			cStruct.Fields.Add( GFFField.CreateGFFField( Demeanor.StringEncryptor.Decrypt("ᒼᓝᓘᓛᓎᒵᓒᓜᓝ" ), cItemsList ) );
			// SafeResRef is used so an instance with no template can still be written.
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒻᓎᓜᒻᓎᓏ" ), ResourceEntry.SafeResRef(m_cData.Template)));
		}

		/// <summary>
		/// Mirrors the save order; ResourceType is passed so the identity data can resolve its
		/// template type.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint);
			m_cData.LoadEverythingFromGFFStruct(cStruct, bIsBlueprint, ResourceType);
			m_cInstanceData.LoadFromGFFStruct(cStruct, bIsBlueprint, Demeanor.StringEncryptor.Decrypt("ᓁᒹᓘᓜᓒᓝᓒᓘᓗ" ), Demeanor.StringEncryptor.Decrypt("ᓂᒹᓘᓜᓒᓝᓒᓘᓗ" ), Demeanor.StringEncryptor.Decrypt("ᓃᒹᓘᓜᓒᓝᓒᓘᓗ" ), false);

			// GetListSafe is used so a struct lacking the item list runs the loop zero times
			// instead of failing.
			GFFList cItemsList = cStruct.GetListSafe(Demeanor.StringEncryptor.Decrypt("ᒼᓝᓘᓛᓎᒵᓒᓜᓝ" ));
			for (int i = 0; i < cItemsList.StructList.Count; i++)
			{
				GFFStruct cListStruct = cItemsList.StructList[i];
				// StructType must be between 0 and 4; it selects the category, so entries are
				// routed correctly whatever order they appear in.
				NWN2InstanceStoreItemCollection   cItemList   = m_cItems[cListStruct.StructType];
				// Only categories present in the file are cleared and refilled; a category absent
				// from the list keeps whatever it held before.
				cItemList.Clear();

				GFFList cItemList_ = cListStruct.GetListSafe(Demeanor.StringEncryptor.Decrypt("ᒲᓝᓎᓖᒵᓒᓜᓝ" ));
				foreach ( GFFStruct cStoreItemStruct in cItemList_.StructList )
				{
					cItemList.Add(NWN2InstanceStoreItemInfo.CreateFromStruct(cStoreItemStruct));
				}
			}

			// Reads the stored resref and looks it up for the given resource type, replacing
			// whatever template the identity data loaded.
			m_cData.Template = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.Decrypt("ᒻᓎᓜᒻᓎᓏ" ) ), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.Decrypt("ᒾᒽᒶ" ) ) );
			// The raw struct is retained for inspection only when the global debug switch is on.
			if (NWN2InstanceData.UseDebugStruct == true)
			{
				m_cData.DebugStruct = cStruct;
			}
		}
		#endregion OEISerializableInstance Members

		#region Overrides
		/// <summary>
		/// Order matters: template values are copied first, then the template link and comment,
		/// then the stock built from the blueprint's items.
		/// </summary>
		public static NWN2StoreInstance CreateFromBlueprint(NWN2StoreBlueprint cBlueprint)
		{
			NWN2StoreInstance cInstance = new NWN2StoreInstance();
			cInstance.CopyFromTemplate(cBlueprint);
			cInstance.m_cData.Template = cBlueprint.Resource;
			cInstance.m_cData.Comment	= cBlueprint.Comment;
			cInstance.CreateInventoryFromBlueprint(cBlueprint);
			return cInstance;
		}

		/// <summary>
		/// Appends to the current collections without clearing them; calling it twice duplicates
		/// the stock.
		/// </summary>
		public void CreateInventoryFromBlueprint(NWN2StoreBlueprint cBlueprint)
		{
			NWN2BlueprintStoreItemCollection[] items = new NWN2BlueprintStoreItemCollection[] { cBlueprint.ArmorItems, 
																							   cBlueprint.MiscellaneousItems,
																							   cBlueprint.PotionItems,
																							   cBlueprint.RingItems,
																							   cBlueprint.WeaponItems};
			// Both arrays list categories in the same order, so index i pairs each blueprint
			// collection with its instance counterpart.
			NWN2InstanceStoreItemCollection[] blueprintitems = new NWN2InstanceStoreItemCollection[] { ArmorItems, 
																									   MiscellaneousItems,
																									   PotionItems,
																									   RingItems,
																									   WeaponItems};
			for ( int i = 0; i < items.Length; ++i )
			{
				NWN2BlueprintStoreItemCollection cItemCollection = items[i];
				NWN2InstanceStoreItemCollection cTarget = blueprintitems[i];

				foreach(NWN2BlueprintStoreItemInfo cItemInfo in cItemCollection)
				{
					// Entries with no item or whose resource could not be found are skipped, so
					// the instance may hold fewer items than the blueprint.
					if( ( cItemInfo.Item != null ) &&
						( !(cItemInfo.Item is MissingResourceEntry) ) )
					{
						NWN2InstanceStoreItemInfo cInstanceItem = new NWN2InstanceStoreItemInfo();
						// A new item instance is built from the resref, so instances do not share
						// item objects with the blueprint.
						cInstanceItem.Item = new NWN2Toolset.NWN2.Data.Instances.NWN2ItemInstance(cItemInfo.Item.ResRef);
						cInstanceItem.Droppable = cItemInfo.Droppable;
						cInstanceItem.Pickpocketable = cItemInfo.Pickpocketable;
						cTarget.Add(cInstanceItem);
						// Inventory position and in-inventory state are not copied in this
						// direction, although the reverse conversion copies them.
						cInstanceItem.Infinite = cItemInfo.Infinite;
					}
				}
			}
		}

		/// <summary>
		/// Builds a blueprint whose five categories are new collections filled from the instance's
		/// stock, then writes it to the repository as a GFF resource.
		/// </summary>
		public static NWN2StoreBlueprint CreateBlueprintFromInstance(NWN2StoreInstance cInstance, IResourceRepository cRepository, bool bNewName)
		{
			NWN2StoreBlueprint pBlueprint = new NWN2StoreBlueprint();
			pBlueprint.CopyFromTemplate(cInstance);
			pBlueprint.TemplateResRef = cInstance.Template.ResRef;
			pBlueprint.Comment = cInstance.Comment;

			pBlueprint.ArmorItems = new NWN2BlueprintStoreItemCollection();
			NWN2BlueprintStoreItemInfo cNewWeaponStoreItem;
			foreach(NWN2InstanceStoreItemInfo cWeaponStoreItem in cInstance.ArmorItems)
			{
				cNewWeaponStoreItem = new NWN2BlueprintStoreItemInfo();
				
				// Each stored item becomes a reference to its item template, so per-instance
				// changes to the item are not carried over.
				cNewWeaponStoreItem.Item = cWeaponStoreItem.Item.Template;

				cNewWeaponStoreItem.Droppable = cWeaponStoreItem.Droppable;
				cNewWeaponStoreItem.Pickpocketable = cWeaponStoreItem.Pickpocketable;
				cNewWeaponStoreItem.InventoryPosition = cWeaponStoreItem.InventoryPosition;
				cNewWeaponStoreItem.InInventory = cWeaponStoreItem.InInventory;
				cNewWeaponStoreItem.Infinite = cWeaponStoreItem.Infinite;
				pBlueprint.ArmorItems.Add(cNewWeaponStoreItem);
			}

			pBlueprint.MiscellaneousItems = new NWN2BlueprintStoreItemCollection();
			NWN2BlueprintStoreItemInfo cNewMiscStoreItem;
			foreach(NWN2InstanceStoreItemInfo cMiscStoreItem in cInstance.MiscellaneousItems)
			{
				cNewMiscStoreItem = new NWN2BlueprintStoreItemInfo();
				
				cNewMiscStoreItem.Item = cMiscStoreItem.Item.Template;

				cNewMiscStoreItem.Droppable = cMiscStoreItem.Droppable;
				cNewMiscStoreItem.Pickpocketable = cMiscStoreItem.Pickpocketable;
				cNewMiscStoreItem.InventoryPosition = cMiscStoreItem.InventoryPosition;
				cNewMiscStoreItem.InInventory = cMiscStoreItem.InInventory;
				cNewMiscStoreItem.Infinite = cMiscStoreItem.Infinite;
				pBlueprint.MiscellaneousItems.Add(cNewMiscStoreItem);
			}

			pBlueprint.PotionItems = new NWN2BlueprintStoreItemCollection();
			NWN2BlueprintStoreItemInfo cNewPotionStoreItem;
			foreach(NWN2InstanceStoreItemInfo cPotionStoreItem in cInstance.PotionItems)
			{
				cNewPotionStoreItem = new NWN2BlueprintStoreItemInfo();
				
				cNewPotionStoreItem.Item = cPotionStoreItem.Item.Template;

				cNewPotionStoreItem.Droppable = cPotionStoreItem.Droppable;
				cNewPotionStoreItem.Pickpocketable = cPotionStoreItem.Pickpocketable;
				cNewPotionStoreItem.InventoryPosition = cPotionStoreItem.InventoryPosition;
				cNewPotionStoreItem.InInventory = cPotionStoreItem.InInventory;
				cNewPotionStoreItem.Infinite = cPotionStoreItem.Infinite;
				pBlueprint.PotionItems.Add(cNewPotionStoreItem);
			}

			pBlueprint.RingItems = new NWN2BlueprintStoreItemCollection();
			NWN2BlueprintStoreItemInfo cNewRingStoreItem;
			foreach(NWN2InstanceStoreItemInfo cRingStoreItem in cInstance.RingItems)
			{
				cNewRingStoreItem = new NWN2BlueprintStoreItemInfo();
				
				cNewRingStoreItem.Item = cRingStoreItem.Item.Template;

				cNewRingStoreItem.Droppable = cRingStoreItem.Droppable;
				cNewRingStoreItem.Pickpocketable = cRingStoreItem.Pickpocketable;
				cNewRingStoreItem.InventoryPosition = cRingStoreItem.InventoryPosition;
				cNewRingStoreItem.InInventory = cRingStoreItem.InInventory;
				cNewRingStoreItem.Infinite = cRingStoreItem.Infinite;
				pBlueprint.RingItems.Add(cNewRingStoreItem);
			}

			pBlueprint.WeaponItems = new NWN2BlueprintStoreItemCollection();
			NWN2BlueprintStoreItemInfo cNewArmorStoreItem;
			foreach(NWN2InstanceStoreItemInfo cArmorStoreItem in cInstance.WeaponItems)
			{
				cNewArmorStoreItem = new NWN2BlueprintStoreItemInfo();
				
				cNewArmorStoreItem.Item = cArmorStoreItem.Item.Template;

				cNewArmorStoreItem.Droppable = cArmorStoreItem.Droppable;
				cNewArmorStoreItem.Pickpocketable = cArmorStoreItem.Pickpocketable;
				cNewArmorStoreItem.InventoryPosition = cArmorStoreItem.InventoryPosition;
				cNewArmorStoreItem.InInventory = cArmorStoreItem.InInventory;
				cNewArmorStoreItem.Infinite = cArmorStoreItem.Infinite;
				pBlueprint.WeaponItems.Add(cNewArmorStoreItem);
			}

			// With bNewName the repository supplies a temporary resref derived from the
			// template's; otherwise the instance's template resref is reused.
			OEIResRef cNewResRef;
			if( bNewName )
				cNewResRef = cRepository.GetTempResRef(cInstance.Template.ResRef, pBlueprint.ResourceType);
			else
				cNewResRef = cInstance.Template.ResRef;
			
			pBlueprint.Resource = cRepository.CreateResource(cNewResRef, pBlueprint.ResourceType);

			// The GFF header file type comes from the blueprint resource type's extension, and the
			// data is saved with the blueprint flag set.
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(pBlueprint.ResourceType);
			pBlueprint.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true /*aIsBlueprint*/);

			// The resource is released inside the using block, before the stream is disposed.
			using ( Stream cStream = pBlueprint.Resource.GetStream(true /*aForWriting*/) )
			{
				cFile.Save(cStream);
				pBlueprint.Resource.Release();
			}


			return pBlueprint;
		}
		#endregion Overrides

#region ItemSystem
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection[] Items { get { return m_cItems; } }
		#region Items

		/// <summary>
		/// Slot order is fixed by the properties below: 0 armor, 1 miscellaneous, 2 potions, 3
		/// rings, 4 weapons.
		/// </summary>
		private NWN2InstanceStoreItemCollection[] m_cItems = new NWN2InstanceStoreItemCollection[5];

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Items")]
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection ArmorItems 
		{
			get	{ return m_cItems[0]; }
			set	{ m_cItems[0] = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Items")]
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection MiscellaneousItems 
		{
			get	{ return m_cItems[1]; }
			set	{ m_cItems[1] = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Items")]
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection PotionItems 
		{
			get	{ return m_cItems[2]; }
			set	{ m_cItems[2] = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Items")]
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection RingItems 
		{
			get	{ return m_cItems[3]; }
			set	{ m_cItems[3] = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Items")]
		[Browsable(false)]
		public NWN2InstanceStoreItemCollection WeaponItems 
		{
			get	{ return m_cItems[4]; }
			set	{ m_cItems[4] = value; }
		}
		#endregion
#endregion

	}
}

/*
 * Holds the editable state of one area tile or multi-tile metatile: its table-driven appearance,
 * variation, grid position, rotation, wall and floor tints and UV scrolling, texture choices and
 * hook points. Changing the appearance, variation, textures, tints or rotation raises the
 * class-wide AppearanceChanged delegate so whatever renders tiles can rebuild them. Appearance and
 * Variation also rebuild the hook points from the tile model. Moving the tile recomputes its grid
 * cell and raises instance, static and hook-container position events. The tile's state
 * round-trips through a GFF struct in SaveToGFFStruct and LoadFromGFFStruct, and LoadFromGFFStruct
 * must set the metatile flag before the appearance because the appearance logic branches on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Microsoft.DirectX;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.MDB;
using OEIShared.IO.TwoDA;
using OEIShared.OEIMath;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;
using Demeanor;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// Represents a game area tile.
	/// </summary>
	/// <remarks>
	/// This class does not implement INWN2Instance.
	/// </remarks>
	public class NWN2GameAreaTileData : INWN2SituatedInstance, INWN2HookPointContainer
	{
		#region Private Member Variables
		/// <summary>
		/// The wall and floor tint holders are created here so the constructor can subscribe to
		/// their tint sets before any setter replaces them.
		/// </summary>
		internal NWN2TintableObjectData		m_objWallTintData		= new NWN2TintableObjectData();
		internal NWN2TintableObjectData		m_objFloorTintData		= new NWN2TintableObjectData();
		private TileOrientation				m_enumOrientation		= TileOrientation.Normal;
		/// <summary>
		/// A fresh identifier is made for every tile; LoadFromGFFStruct replaces it only when the
		/// saved struct carries one.
		/// </summary>
		private Guid						m_cObjectId				= Guid.NewGuid();  ///< Unique object id.
		/// <summary>
		/// World position; the Position and PositionNoSnap setters derive TileXPosition and
		/// TileYPosition from it.
		/// </summary>
		private Vector3						m_cPosition				= new Vector3(0.0f, 0.0f, 0.0f);   ///< XYZ position of the area.
		/// <summary>
		/// Zero-based variation index; TileModelName adds one when it builds the model name, and
		/// the Variation setter keeps it inside 0..m_nNumVariations-1.
		/// </summary>
		private int							m_nVariation			= 0;
		/// <summary>
		/// When a default flag is true, the matching texture row is re-derived from its preset
		/// table whenever the appearance changes; the texture setters clear the flag so an explicit
		/// choice survives later appearance edits.
		/// </summary>
		private bool						m_bWallTextureDefault	= true;
		private bool						m_bFloorTextureDefault	= true;
		private bool						m_bCeilTextureDefault	= true;

		/// <summary>
		/// The texture references start with no resolved row; the constructor fills each row
		/// through GetTextureIndex.
		/// </summary>
		internal TwoDAReference				m_cFloorTexture			= new TwoDAReference(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒯᓕᓘᓘᓛ"), StringEncryptor.ᐁ("ᒵᒪᒫᒮᒵ"), false, -1);
		internal TwoDAReference				m_cCeilingTexture		= new TwoDAReference(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒬᓎᓒᓕᓒᓗᓐ"), StringEncryptor.ᐁ("ᒵᒪᒫᒮᒵ"), false, -1);
		internal TwoDAReference				m_cWallTexture			= new TwoDAReference(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᓀᓊᓕᓕ"), StringEncryptor.ᐁ("ᒵᒪᒫᒮᒵ"), false, -1);

		private TwoDAReference				m_cAppearance			= new TwoDAReference(StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"), StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"), true);
		/// <summary>
		/// Variation count read from the tile table by the Appearance setter; the Variation setter
		/// wraps against it.
		/// </summary>
		private int							m_nNumVariations		= 1;

		/// <summary>
		/// Hook points read from the tile model by UpdateHookPoints; HookPoints exposes the
		/// collection held inside this object.
		/// </summary>
		private NWN2HookPointContainerData	m_cHookPointData		= new NWN2HookPointContainerData();	///< Hook points defined on this tile.
		private NWN2InstanceCollection		m_clHookedObjects		= new NWN2InstanceCollection();

		private NWN2UVScrollableObjectData	m_UVScrollFloor			= new NWN2UVScrollableObjectData();
		private NWN2UVScrollableObjectData	m_UVScrollWall			= new NWN2UVScrollableObjectData();


		/// <summary>
		/// Footprint in grid cells; plain tiles are always 1 by 1, and metatiles read theirs from
		/// two columns of the metatile table.
		/// </summary>
		private int							m_nTileWidth			= 1;
		private int							m_nTileHeight			= 1;
		private NWN2GameArea				m_cArea;
		private bool						m_bMetaTile				= false;
		private PositionChangedHandler		m_cHookMoveEventHandler;
		/// <summary>
		/// Grid cell of the tile, kept in step with m_cPosition by the Position setters and
		/// LoadFromGFFStruct, but not by SyncPosition.
		/// </summary>
		private int							m_nTileXPosition;
		private int							m_nTileYPosition;

		private bool						m_bHasWalkmesh			= false;
		private bool						m_bHasBeenPlaced		= false;

		#endregion

		#region Public Member Variables
		/// <summary>
		/// Class-wide default appearance; when set, each new tile copies its row into its own
		/// appearance reference.
		/// </summary>
		public static TwoDAReference		ms_cDefaultAppearance;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NWN2GameAreaTileData(NWN2GameArea cArea)
		{
			// The default row must be copied before the texture lookups below, because
			// GetTextureIndex matches presets against the current appearance row.
			if ( ms_cDefaultAppearance != null )
			{
				m_cAppearance.RowWORD = ms_cDefaultAppearance.RowWORD;
			}
			
			Area = cArea;

			// Subscribes to the initial tint and UV scroll sets; the TintFloor, TintWall and UV
			// scroll setters move these subscriptions when the sets are replaced.
			m_objFloorTintData.Tint.TintChanged += new EventHandler(OnTintChanged);
			m_objWallTintData.Tint.TintChanged += new EventHandler(OnTintChanged);

			m_UVScrollFloor.UVScroll.UVScrollChanged += new EventHandler(OnUVScrollChanged);
			m_UVScrollWall.UVScroll.UVScrollChanged += new EventHandler(OnUVScrollChanged);
			// m_bMetaTile is still false here, so these lookups always search against the plain
			// tile table.
			m_cWallTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᓀᓊᓕᓕ"));
			m_cFloorTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒯᓕᓘᓘᓛ"));
			m_cCeilingTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒬᓎᓒᓕᓒᓗᓐ"));
		}
		#endregion


		#region Public Functions
		/// <summary>
		/// Copies another tile's state into this one through the public setters, so each step
		/// raises the same events as an edit would.
		/// </summary>
		public void CopyTile(NWN2GameAreaTileData srcTile)
		{
			// MetaTile must be copied first, because the Appearance setter picks its table and
			// sizing logic from it.
			MetaTile = srcTile.MetaTile;
			TileXPosition = srcTile.TileXPosition;
			TileYPosition = srcTile.TileYPosition;
			// A new reference is built rather than reusing the source's, so later edits to one
			// tile's appearance do not reach the other; only the row is carried over.
			TwoDAReference thisAppearance;
			if ( srcTile.MetaTile )
			{
				thisAppearance = new TwoDAReference(StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ"), StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"), true);
			}
			else
			{
				thisAppearance = new TwoDAReference(StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"), StringEncryptor.ᐁ("ᒼᒽᒻᒲᒷᒰᓈᒻᒮᒯ"), true);
			}
			thisAppearance.RowWORD = srcTile.Appearance.RowWORD;
			// Appearance is assigned before Variation so m_nNumVariations already reflects the new
			// appearance when Variation wraps the copied index.
			Appearance = thisAppearance;
			Position = srcTile.Position;
			Orientation = srcTile.Orientation;
			Variation = srcTile.Variation;
			// Tints are copied into this tile's own tint sets, which keeps the OnTintChanged
			// subscriptions made in the constructor attached.
			TintWall.CopyFrom(srcTile.TintWall);
			TintFloor.CopyFrom(srcTile.TintFloor);
			UVScrollFloor = srcTile.UVScrollFloor;
			UVScrollWall = srcTile.UVScrollWall;
			// The texture setters clear the default flags, so the source's flags are restored
			// afterwards; moving these three lines above the setters would lose them.
			WallTexture = srcTile.WallTexture;
			FloorTexture = srcTile.FloorTexture;
			CeilingTexture = srcTile.CeilingTexture;
			m_bCeilTextureDefault = srcTile.m_bCeilTextureDefault;
			m_bFloorTextureDefault = srcTile.m_bFloorTextureDefault;
			m_bWallTextureDefault = srcTile.m_bWallTextureDefault;
		}



		#region INWN2SituatedInstance Members
		/// <summary>
		/// Tiles report no height, position or stacking lock, and the setters ignore assignments;
		/// Position passes !HeightLock, which is therefore always true.
		/// </summary>
		[ReadOnly(true)]
		public bool HeightLock
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		[ReadOnly(true)]
		public bool PositionLock
		{
			get
			{
				return false;
			}
			set
			{ }
		}
		[ReadOnly(true)]
		public bool Stackable
		{
			get
			{
				return false;
			}
			set
			{ }
		}
		/// <summary>
		/// Converts the four-way tile rotation into a quaternion about Z, for example Rotated90
		/// gives a quarter turn of PI/2; any other enum value, such as an unchecked integer read by
		/// LoadFromGFFStruct, throws.
		/// </summary>
		[ReadOnly(true)]
		RHQuaternion INWN2SituatedInstance.Orientation
		{
			get
			{
				switch ( Orientation )
				{
					case TileOrientation.Normal:
						return RHQuaternion.Identity;

					case TileOrientation.Rotated90:
						return RHQuaternion.RotationZ((float)(Math.PI / 2f));

					case TileOrientation.Rotated180:
						return RHQuaternion.RotationZ((float)Math.PI);

					case TileOrientation.Rotated270:
						return RHQuaternion.RotationZ((float)(3f * Math.PI / 2f));
					default:
						throw new Exception(StringEncryptor.ᐁ("ᒾᓗᓔᓗᓘᓠᓗᒉᓝᓒᓕᓎᒉᓘᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"));
				}
			}
			// The quaternion setter is ignored; the rotation changes only through the
			// TileOrientation property.
			set
			{
			}

		}
		/// <summary>
		/// Sets the position field alone, without recomputing TileXPosition or TileYPosition and
		/// without raising any position event, unlike the Position setter.
		/// </summary>
		public void SyncPosition(Vector3 cPosition)
		{
			m_cPosition = cPosition;
		}

		#endregion INWN2SituatedInstance members

		#region INWN2SituatedInstance Methods/Properties

		/// <summary>
		/// Per-instance handler invoked by the Position and PositionNoSnap setters; it is not
		/// serialized.
		/// </summary>
		[Browsable(false)]
		public OEIShared.OEIMath.PositionChangedHandler InstancePositionChanged
		{
			get
			{
				return m_cPositionChangedHandler;
			}
			set { m_cPositionChangedHandler = value; }
		}
		[Browsable(false)]
		public OEIShared.OEIMath.OrientationChangedHandler InstanceOrientationChanged
		{
			get
			{
				return m_cOrientationChangedHandler;
			}
			set { m_cOrientationChangedHandler = value; }
		}
		[Browsable(false)]
		public LockPropertiesChangedHandler InstanceLockPropertiesChanged
		{
			get
			{
				return m_cLockPropertiesChangedHandler;
			}
			set { m_cLockPropertiesChangedHandler = value; }
		}




		/// <summary>
		/// Static handlers shared by every tile; the synchronized accessors below lock on the type
		/// while subscribing or removing.
		/// </summary>
		private static PositionChangedHandler s_cPositionChangedHandler;
		private static OrientationChangedHandler s_cOrientationChangedHandler;
		private static LockPropertiesChangedHandler s_cLockPropertiesChangedHandler;
		public static event PositionChangedHandler StaticPositionChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cPositionChangedHandler += value;

			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cPositionChangedHandler -= value;
			}
		}
		public static event OrientationChangedHandler StaticOrientationChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cOrientationChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cOrientationChangedHandler -= value;
			}
		}
		public static event LockPropertiesChangedHandler StaticLockPropertiesChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cLockPropertiesChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cLockPropertiesChangedHandler -= value;
			}
		}

		/// <summary>
		/// These properties read and replace the same static delegates as the events above, without
		/// going through the synchronized accessors.
		/// </summary>
		[Browsable(false)]
		public OEIShared.OEIMath.PositionChangedHandler StaticPositionChangedHandler
		{
			get
			{
				return s_cPositionChangedHandler;
			}
			set { s_cPositionChangedHandler = value; }
		}
		[Browsable(false)]
		public OEIShared.OEIMath.OrientationChangedHandler StaticOrientationChangedHandler
		{
			get
			{
				return s_cOrientationChangedHandler;
			}
			set { s_cOrientationChangedHandler = value; }
		}
		[Browsable(false)]
		public LockPropertiesChangedHandler StaticLockPropertiesChangedHandler
		{
			get
			{
				return s_cLockPropertiesChangedHandler;
			}
			set { s_cLockPropertiesChangedHandler = value; }
		}

		[NonSerialized]
		private OEIShared.OEIMath.PositionChangedHandler m_cPositionChangedHandler;
		[NonSerialized]
		private OEIShared.OEIMath.OrientationChangedHandler m_cOrientationChangedHandler;
		[NonSerialized]
		private LockPropertiesChangedHandler m_cLockPropertiesChangedHandler;


		/// <summary>
		/// Group membership is kept only in memory and is not written by SaveToGFFStruct.
		/// </summary>
		[NonSerialized]
		[Browsable(false)]
		private NWN2Toolset.NWN2.Groups.NWN2Group m_cGroup;
		[Browsable(false)]
		public NWN2Toolset.NWN2.Groups.NWN2Group Group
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

		#endregion INWN2SituatedInstance methods/properties

		#region INWN2HookPointContainer Members
		public OEIShared.Utils.HookPointCollection HookPoints
		{
			get { return m_cHookPointData.HookPoints; }
			set { m_cHookPointData.HookPoints = value; }
		}
		/// <summary>
		/// Handler raised by both position setters with the old and new position so hooked objects
		/// can follow the tile.
		/// </summary>
		public OEIShared.OEIMath.PositionChangedHandler HookContainerMoved
		{
			get { return m_cHookMoveEventHandler; }
			set { m_cHookMoveEventHandler = value; }
		}
		/// <summary>
		/// Rereads the hook points from the current model without creating hooked objects.
		/// </summary>
		public void LoadHookPoints()
		{
			UpdateHookPoints(false);
		}

		/// <summary>
		/// Rereads the hook points and then asks NWN2TemplateUtils to create the default hooked
		/// items for them.
		/// </summary>
		public void CreateDefaultHookedItems()
		{
			UpdateHookPoints(true);
		}

		public NWN2InstanceCollection HookedObjects
		{
			get { return m_clHookedObjects; }
			set
			{
				m_clHookedObjects = value;
			}
		}

		#endregion



		#region UV Scrollable Tile Interface
		/// <summary>
		/// Wall texture
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameAreaTile_WallTexture")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public TwoDAReference WallTexture
		{
			get
			{
				return m_cWallTexture;
			}
			// Assigning the value already held returns early, leaving the default flag and the
			// event untouched; any other value marks the wall texture as explicitly chosen and
			// requests a mesh update.
			set
			{
				if ( m_cWallTexture == value )
				{
					return;
				}
				m_bWallTextureDefault = false;
				m_cWallTexture = value;

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}

			}
		}
		/// <summary>
		/// Floor texture
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameAreaTile_WallTexture")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public TwoDAReference FloorTexture
		{
			get
			{
				return m_cFloorTexture;
			}
			// Same rules as WallTexture: a new value clears the floor default flag so the
			// Appearance setter stops overwriting it.
			set
			{
				if ( m_cFloorTexture == value )
				{
					return;
				}
				m_bFloorTextureDefault = false;
				m_cFloorTexture = value;

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}

			}
		}
		/// <summary>
		/// Ceiling texture
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameAreaTile_WallTexture")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public TwoDAReference CeilingTexture
		{
			get
			{
				return m_cCeilingTexture;
			}
			// Same rules as WallTexture, for the ceiling texture and its default flag.
			set
			{
				if ( m_cCeilingTexture == value )
				{
					return;
				}
				m_bCeilTextureDefault = false;
				m_cCeilingTexture = value;

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}

			}
		}

		/// <summary>
		/// Floor tint
		/// </summary>
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameAreaTile_TintFloor")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[StartExpanded]
		public OEITintSet TintFloor
		{
			get
			{
				return m_objFloorTintData.Tint;
			}
			// Detaches OnTintChanged from the outgoing set before storing the new one, so the old
			// set no longer raises appearance changes for this tile; removing a freshly created
			// delegate works because delegates compare by target and method.
			set
			{
				if ( m_objFloorTintData.Tint != null )
				{
					m_objFloorTintData.Tint.TintChanged -= new EventHandler(OnTintChanged);
				}
				m_objFloorTintData.Tint = value;
				if ( m_objFloorTintData.Tint != null )
				{
					m_objFloorTintData.Tint.TintChanged += new EventHandler(OnTintChanged);
				}

				// Tint edits pass false for the mesh flag, unlike texture, variation or rotation
				// edits.
				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, false, false);
				}
			}
		}

		/// <summary>
		/// Forwards any edit inside a tint set as an appearance change without a mesh rebuild.
		/// </summary>
		private void OnTintChanged(object sender, EventArgs e)
		{
			if ( AppearanceChanged != null )
			{
				AppearanceChanged(this, false, false);
			}
		}

		/// <summary>
		/// Wall tint
		/// </summary>
		[NWN2ExportableProperty(NWN2ExportablePropertyType.Tint)]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameAreaTile_TintWall")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[StartExpanded]
		public OEITintSet TintWall
		{
			get
			{

				return m_objWallTintData.Tint;
			}
			// Mirrors TintFloor for the wall tint set.
			set
			{
				if ( m_objWallTintData.Tint != null )
				{
					m_objWallTintData.Tint.TintChanged -= new EventHandler(OnTintChanged);
				}
				m_objWallTintData.Tint = value;
				if ( m_objWallTintData.Tint != null )
				{
					m_objWallTintData.Tint.TintChanged += new EventHandler(OnTintChanged);
				}

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, false, false);
				}
			}
		}

		/// <summary>
		/// Floor UV Scroll
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_NWN2GameAreaTile_UVScrollFloor")]
		public OEIUVScrollSet UVScrollFloor
		{
			get
			{
				return m_UVScrollFloor.UVScroll;
			}
			// Moves the OnUVScrollChanged subscription from the old scroll set to the new one,
			// then reports an appearance change without a mesh rebuild.
			set
			{

				if ( m_UVScrollFloor.UVScroll != null )
				{
					m_UVScrollFloor.UVScroll.UVScrollChanged -= new EventHandler(OnUVScrollChanged);
				}
				m_UVScrollFloor.UVScroll = value;
				if ( m_UVScrollFloor.UVScroll != null )
				{
					m_UVScrollFloor.UVScroll.UVScrollChanged += new EventHandler(OnUVScrollChanged);
				}

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, false, false);
				}
			}
		}

		/// <summary>
		/// Wall UV Scroll
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_Instances_NWN2GameAreaTile_UVScrollWall")]
		public OEIUVScrollSet UVScrollWall
		{
			get
			{
				return m_UVScrollWall.UVScroll;
			}
			// Mirrors UVScrollFloor for the wall scroll set.
			set
			{

				// remove the old event handler
				if ( m_UVScrollWall.UVScroll != null )
				{
					m_UVScrollWall.UVScroll.UVScrollChanged -= new EventHandler(OnUVScrollChanged);
				}
				m_UVScrollWall.UVScroll = value;
				if ( m_UVScrollWall.UVScroll != null )
				{
					m_UVScrollWall.UVScroll.UVScrollChanged += new EventHandler(OnUVScrollChanged);
				}

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, false, false);
				}
			}
		}
		/// <summary>
		/// Forwards edits inside either UV scroll set as an appearance change without a mesh
		/// rebuild.
		/// </summary>
		private void OnUVScrollChanged(object sender, EventArgs e)
		{
			if ( AppearanceChanged != null )
			{
				AppearanceChanged(this, false, false);
			}
		}
		#endregion



		/// <summary>
		/// Updates the hook point collection to reflect the tiles appearance.  Secondarily if desired, it updates
		/// the hooked objects of this tile to also reflect the tiles appearance.
		/// </summary>
		/// <param name="bCreateDoors"></param>
		public void UpdateHookPoints(bool bCreateDoors)
		{
			// The models table is fetched from the metatile or tile table according to
			// m_bMetaTile, and is used only when hooked items are created.
			TwoDAFile cModelsTable = TwoDAManager.Instance.Get(m_bMetaTile ? StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ") : StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"));
			string sTileModel = TileModelName;

			// Existing hook points are cleared first, so an empty model name leaves the tile with
			// none.
			HookPoints.Clear();

			if ( sTileModel == string.Empty )
			{
				return;
			}

			MDBFile cMDBFile;
			// Only hook-point packets are requested from the model, and the file is disposed when
			// the loop ends; each hook-point packet becomes one OEIHookPoint.
			using (cMDBFile = new MDBFile(new OEIResRef(sTileModel), MDBFileLoadFlags.UseResMan, new FourCC[] { FourCC.HookPointType }))
			{
				foreach ( MDBPacket cPacket in cMDBFile.Packets )
				{

					MDBHookPoint hookPoint = cPacket as MDBHookPoint;
					if ( hookPoint != null )
					{
						OEIHookPoint cHook = new OEIHookPoint(hookPoint);
						HookPoints.Add(cHook);
					}
				}
			}

			if ( bCreateDoors )
			{
				// Hooked items are created only after the collection has been refilled, since they
				// are built from these hook points.
				NWN2TemplateUtils.CreateDefaultHookedItems(this, cModelsTable, Appearance.Row);
			}

		}

		#endregion

		#region Public Static Functions
		#endregion

		#region Internal Functions

		/// <summary>
		/// Writes every persisted field as a named GFF field; LoadFromGFFStruct reads the same
		/// labels back, so the two must change together.
		/// </summary>
		public void SaveToGFFStruct(GFFStruct cStruct)
		{
			// The metatile flag is stored as 1 or 0, and the loader treats only 1 as true.
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒶᓎᓝᓊᒽᓒᓕᓎ"), m_bMetaTile ? 1 : 0));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎ"), m_cAppearance.RowWORD));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), m_nVariation));
			// The position goes into a nested struct with one field per component.
			GFFStruct cPositionStruct = GFFStruct.SaveVector3(m_cPosition, StringEncryptor.ᐁ("ᓡ"), StringEncryptor.ᐁ("ᓢ"), StringEncryptor.ᐁ("ᓣ"));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗ"), cPositionStruct));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), (int)(m_enumOrientation)));
			// The identifier is saved as its 16 raw bytes and rebuilt with the Guid byte
			// constructor on load.
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒰᒾᒲᒭ"), m_cObjectId.ToByteArray()));
			// Each tint and UV scroll holder writes into its own nested struct, stored under a
			// separate label.
			GFFStruct cTintStruct = new GFFStruct();
			m_objWallTintData.SaveIntoGFFStruct(cTintStruct);
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒽᓒᓗᓝ"), cTintStruct));

			GFFStruct cFloorTintStruct = new GFFStruct();
			m_objFloorTintData.SaveIntoGFFStruct(cFloorTintStruct);
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒽᓒᓗᓝ"), cFloorTintStruct));

			GFFStruct cUVScrollSet = new GFFStruct();
			m_UVScrollWall.SaveIntoGFFStruct(cUVScrollSet);
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒼᓌᓛᓘᓕᓕ"), cUVScrollSet));

			GFFStruct cUVScrollFloorSet = new GFFStruct();
			m_UVScrollFloor.SaveIntoGFFStruct(cUVScrollFloorSet);
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒼᓌᓛᓘᓕᓕ"), cUVScrollFloorSet));

			// Only the texture rows are saved; the default flags are not stored and are rebuilt on
			// load from rows that are missing or negative.
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒽᓎᓡᓝᓞᓛᓎ"), WallTexture.Row));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒽᓎᓡᓝᓞᓛᓎ"), FloorTexture.Row));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒬᓎᓒᓕᓒᓗᓐᒽᓎᓡᓝᓞᓛᓎ"), CeilingTexture.Row));
		}
		/// <summary>
		/// Restores a tile from a GFF struct; missing fields fall back to the defaults passed to
		/// the Safe getters.
		/// </summary>
		public void LoadFromGFFStruct(GFFStruct cStruct)
		{
			// The metatile flag must be read first, because the Appearance assignment below picks
			// its table and sizing from it.
			m_bMetaTile = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒶᓎᓝᓊᒽᓒᓕᓎ"), 0) == 1 ? true : false;
			m_cAppearance.RowWORD = cStruct.GetWordSafe(StringEncryptor.ᐁ("ᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎ"), unchecked((ushort)0));
			// Reassigns the same reference so the Appearance setter recomputes the variation
			// count, footprint, default textures and hook points for the loaded row.
			Appearance = m_cAppearance;
			// The variation is written to the field directly, so it is not wrapped against the
			// count and does not rebuild hook points again.
			m_nVariation = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒿᓊᓛᓒᓊᓝᓒᓘᓗ"), 0);
			GFFStruct cPositionStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒹᓘᓜᓒᓝᓒᓘᓗ"));
			// Assigning through Position recomputes the grid cell and raises the position events.
			Position = GFFStruct.GetVector3(cPositionStruct, StringEncryptor.ᐁ("ᓡ"), StringEncryptor.ᐁ("ᓢ"), StringEncryptor.ᐁ("ᓣ"));
			// The rotation is stored straight into the field, so no appearance or orientation
			// event fires and the integer is not checked against the enum.
			m_enumOrientation = (TileOrientation)cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒸᓛᓒᓎᓗᓝᓊᓝᓒᓘᓗ"), 0);
			if ( cStruct.Contains(StringEncryptor.ᐁ("ᒰᒾᒲᒭ")) )
			{
				m_cObjectId = new Guid(cStruct[StringEncryptor.ᐁ("ᒰᒾᒲᒭ")].Value as byte[]);
			}
			// Any tile whose model name differs from the one fixed name is marked as placed; every
			// loaded tile is marked as having a walkmesh.
			if ( this.TileModelName != StringEncryptor.ᐁ("ᒽᒵᓈᒼᒲᓈᒻᒻᒻᒻᓈᒙᒚ") )
			{
				HasBeenPlaced = true;
			}
			this.HasWalkmesh = true;

			// The metatile footprint is read from the same two columns the Appearance setter uses;
			// a parse failure shows the exception in a message box and leaves the previous size.
			if ( m_bMetaTile == true )
			{
				TwoDAFile cTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ"));
				TwoDAColumn cWidthCol = cTable.Columns[StringEncryptor.ᐁ("ᓁ")];
				TwoDAColumn cHeightCol = cTable.Columns[StringEncryptor.ᐁ("ᓂ")];
				try
				{
					m_nTileWidth = int.Parse(cWidthCol[m_cAppearance.Row], CultureInfo.InvariantCulture.NumberFormat);
					m_nTileHeight = int.Parse(cHeightCol[m_cAppearance.Row], CultureInfo.InvariantCulture.NumberFormat);
				}
				catch ( Exception error )
				{
					MessageBox.Show(error.ToString());
				}
			}
			else
			{
				m_nTileWidth = 1;
				m_nTileHeight = 1;
			}
			// Floor rather than truncation keeps negative positions in the right cell: X = 20
			// gives floor(2.22) = 2, and X = -1 gives floor(-0.11) = -1, not 0.
			TileXPosition = (int)Math.Floor(m_cPosition.X / 9f);
			TileYPosition = (int)Math.Floor(m_cPosition.Y / 9f);


			//load the tint the the struct
			GFFStruct cTintStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒽᓒᓗᓝ"));
			// The wall and floor tints and UV scroll data are loaded into the existing holders
			// through their own loaders.
			m_objWallTintData.LoadFromGFFStruct(cTintStruct);


			//load the tint the the struct
			GFFStruct cFloorTintStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒽᓒᓗᓝ"));
			m_objFloorTintData.LoadFromGFFStruct(cFloorTintStruct);

			//load the UVScroll the the struct
			GFFStruct cUVScrollSet = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒼᓌᓛᓘᓕᓕ"));
			m_UVScrollWall.LoadFromGFFStruct(cUVScrollSet);


			//load the UVScroll the the struct
			GFFStruct cUVScrollFloorSet = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒼᓌᓛᓘᓕᓕ"));
			m_UVScrollFloor.LoadFromGFFStruct(cUVScrollFloorSet);

			// A missing texture field reads as -1, which the checks below treat as no saved
			// choice.
			m_cWallTexture.Row = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᓀᓊᓕᓕᒽᓎᓡᓝᓞᓛᓎ"), -1);
			m_cFloorTexture.Row = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒯᓕᓘᓘᓛᒽᓎᓡᓝᓞᓛᓎ"), -1);
			m_cCeilingTexture.Row = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒬᓎᓒᓕᓒᓗᓐᒽᓎᓡᓝᓞᓛᓎ"), -1);
			// A missing or negative row is replaced by the preset lookup and marked as default, so
			// later appearance edits will keep re-deriving it.
			if ( m_cWallTexture.Row < 0 )
			{
				m_cWallTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᓀᓊᓕᓕ"));
				m_bWallTextureDefault = true;
			}
			if ( m_cFloorTexture.Row < 0 )
			{
				m_cFloorTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒯᓕᓘᓘᓛ"));
				m_bFloorTextureDefault = true;
			}

			if ( m_cCeilingTexture.Row < 0 )
			{
				m_cCeilingTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒬᓎᓒᓕᓒᓗᓐ"));
				m_bCeilTextureDefault = true;
			}
		}
		#endregion

		#region Internal Static Functions
		/// <summary>
		/// Finds the preset row whose texture name matches the current appearance's entry in the
		/// tile or metatile table; returns the first match scanning from row 0.
		/// </summary>
		private int GetTextureIndex(string sTexturePreset)
		{
			TwoDAFile cTwoDAPresets = TwoDAManager.Instance.Get(sTexturePreset);
			TwoDAFile cTable = null;
			if ( m_bMetaTile )
			{
				cTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ"));
			}
			else
			{
				cTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"));
			}
			// Returns 0 when either table is missing, when the appearance column is absent, or
			// when nothing matches, so 0 doubles as the fallback and a real first row.
			if ( cTwoDAPresets == null || cTable == null )
			{
				return 0;
			}
			TwoDAColumn cTextureCol = cTwoDAPresets.Columns[StringEncryptor.ᐁ("ᒽᓒᓕᓎᒼᓎᓝᒲᒭ")];
			TwoDAColumn cTypeCol = cTwoDAPresets.Columns[StringEncryptor.ᐁ("ᒭᒮᒯᒪᒾᒵᒽ")];
			TwoDAColumn cAppearanceCol = cTable.Columns[StringEncryptor.ᐁ("ᒽᒲᒵᒮᒼᒮᒽ")];
			if ( cAppearanceCol == null )
			{
				return 0;
			}

			for ( int nRow = 0; nRow < cTextureCol.Count; nRow++ )
			{
				// A row counts only if its type column equals the fixed value, compared in upper
				// case, and its texture name equals the appearance entry, also compared in upper
				// case.
				if ( cTypeCol[nRow].ToUpperInvariant() == StringEncryptor.ᐁ("ᓂᒮᒼ") )
				{
					if ( cTextureCol[nRow].ToUpperInvariant().Equals(cAppearanceCol[m_cAppearance.Row].ToUpperInvariant()) )
					{
						return nRow;
					}
				}
			}
			return 0;
		}
		#endregion

		#region Public Properties


		/// <summary>
		/// Builds the model resource name from the appearance row: plain tiles join a prefix, the
		/// name column, the alias column and Variation + 1 formatted with a fixed format string,
		/// while metatiles join the prefix, name and alias with no variation part.
		/// </summary>
		[Browsable(false)]
		public string TileModelName
		{
			get
			{
				string sTileModelName;
				if ( !m_bMetaTile )
				{
					TwoDAFile cModels = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"));

					TwoDAColumn cColAlias = cModels.Columns[StringEncryptor.ᐁ("ᒽᒲᒵᒮᓈᒽᓂᒹᒮ")];
					TwoDAColumn cColName = cModels.Columns[StringEncryptor.ᐁ("ᒽᒲᒵᒮᒼᒮᒽ")];
					int nRow = m_cAppearance.Row;
					sTileModelName = StringEncryptor.ᐁ("ᒽᒵᓈ") + cColName[nRow].ToString() + StringEncryptor.ᐁ("ᓈ") + cColAlias[nRow].ToString() + StringEncryptor.ᐁ("ᓈ") + (Variation + 1).ToString(StringEncryptor.ᐁ("ᒙᒙ"));
				}
				else
				{
					TwoDAFile cModels = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ"));
					TwoDAColumn cColAlias = cModels.Columns[StringEncryptor.ᐁ("ᒷᒪᒶᒮ")];
					TwoDAColumn cColName = cModels.Columns[StringEncryptor.ᐁ("ᒽᒲᒵᒮᒼᒮᒽ")];
					int nRow = m_cAppearance.Row;
					sTileModelName = StringEncryptor.ᐁ("ᒽᒵᓈ") + cColName[nRow].ToString() + StringEncryptor.ᐁ("ᓈ") + cColAlias[nRow].ToString();
				}
				return sTileModelName;
			}
		}

		[ReadOnly(true)]
		public TwoDAReference Appearance
		{
			get
			{
				return m_cAppearance;
			}
			// Stores the new reference, refreshes table-derived values, re-derives default
			// textures, raises a mesh update, and rebuilds hook points without creating hooked
			// items.
			set
			{
				m_cAppearance = value;
				if ( !m_bMetaTile )
				{
					TwoDAFile cTablesTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓝᓒᓕᓎᓜ"));
					TwoDAColumn cColumn = cTablesTable.Columns[StringEncryptor.ᐁ("ᒿᒪᒻᒲᒪᒽᒲᒸᒷᒼ")];
					try
					{
						// A parse failure shows the exception in a message box and keeps the
						// previous variation count.
						m_nNumVariations = int.Parse(cColumn[m_cAppearance.Row], CultureInfo.InvariantCulture.NumberFormat);
					}
					catch ( Exception error )
					{
						MessageBox.Show(error.ToString());
					}
					// Pulls an out-of-range variation back to the last one, for example index 4
					// with 3 variations becomes 2.
					if ( m_nVariation >= m_nNumVariations )
					{
						m_nVariation = m_nNumVariations - 1;
					}
					// Plain tiles always occupy one cell, even if the previous appearance was a
					// metatile.
					m_nTileWidth = 1;
					m_nTileHeight = 1;
				}
				else
				{
					TwoDAFile cMetatilesTable = TwoDAManager.Instance.Get(StringEncryptor.ᐁ("ᓖᓎᓝᓊᓝᓒᓕᓎᓜ"));
					TwoDAColumn cWidthCol = cMetatilesTable.Columns[StringEncryptor.ᐁ("ᓁ")];
					TwoDAColumn cHeightCol = cMetatilesTable.Columns[StringEncryptor.ᐁ("ᓂ")];
					try
					{
						m_nTileWidth = int.Parse(cWidthCol[m_cAppearance.Row], CultureInfo.InvariantCulture.NumberFormat);
						m_nTileHeight = int.Parse(cHeightCol[m_cAppearance.Row], CultureInfo.InvariantCulture.NumberFormat);
					}
					catch ( Exception error )
					{
						MessageBox.Show(error.ToString());
					}
				}
				// Only rows that are unset or still marked default are recomputed, so textures
				// chosen through the setters survive an appearance change.
				if ( m_cWallTexture.Row < 0 || m_bWallTextureDefault == true )
				{
					m_cWallTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᓀᓊᓕᓕ"));
					m_bWallTextureDefault = true;
				}
				if ( m_cFloorTexture.Row < 0 || m_bFloorTextureDefault == true )
				{
					m_cFloorTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒯᓕᓘᓘᓛ"));
					m_bFloorTextureDefault = true;
				}
				if ( m_cCeilingTexture.Row < 0 || m_bCeilTextureDefault == true )
				{
					m_cCeilingTexture.Row = GetTextureIndex(StringEncryptor.ᐁ("ᒽᓎᓡᓝᓞᓛᓎᓜᒽᓒᓕᓎᒬᓎᓒᓕᓒᓗᓐ"));
					m_bCeilTextureDefault = true;
				}

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}

				// Hook points are refreshed last, after the row and variation that TileModelName
				// reads are final.
				UpdateHookPoints(false);
			}
		}
		[ReadOnly(true)]
		public int Variation
		{
			get
			{
				return m_nVariation;
			}
			// Wraps out-of-range values instead of clamping: with 3 variations, -1 becomes 2 and 3
			// becomes 0, which lets a caller step past either end.
			set
			{
				if ( value < 0 )
				{
					m_nVariation = m_nNumVariations - 1;
				}
				else if ( value >= m_nNumVariations )
				{
					m_nVariation = 0;
				}
				else
				{
					m_nVariation = value;
				}

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}

				UpdateHookPoints(false);

			}
		}
		[ReadOnly(true)]
		public TileOrientation Orientation
		{
			get
			{
				return m_enumOrientation;
			}
			// The old quaternion is captured before the field changes so the tile-group
			// orientation event receives both the old and the new rotation.
			set
			{
				RHQuaternion cOldOrientation = ((INWN2SituatedInstance)this).Orientation;
				m_enumOrientation = value;

				if ( AppearanceChanged != null )
				{
					AppearanceChanged(this, true, false);
				}
				if ( s_cTileGroupOrientationChanged != null )
				{
					s_cTileGroupOrientationChanged(this, new OrientationChangedEventArgs(cOldOrientation, ((INWN2SituatedInstance)this).Orientation));
				}

			}
		}
		[ReadOnly(true)]
		public Vector3 Position
		{
			get
			{
				return m_cPosition;
			}
			// Recomputes the grid cell, then raises the instance, static and hook-container
			// handlers in that order; the first two are told height changes apply, while the hook
			// container is not.
			set
			{
				Vector3 cOldPosition = m_cPosition;
				m_cPosition = value;
				TileXPosition = (int)Math.Floor(m_cPosition.X / 9f);
				TileYPosition = (int)Math.Floor(m_cPosition.Y / 9f);
				if ( InstancePositionChanged != null )
				{
					InstancePositionChanged(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, !HeightLock));
				}
				if ( s_cPositionChangedHandler != null )
				{
					s_cPositionChangedHandler(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, !HeightLock));
				}
				if ( HookContainerMoved != null )
				{
					HookContainerMoved(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, false));
				}
			}
		}
		/// <summary>
		/// The getter returns Position; the setter behaves like Position's but reports false for
		/// the height flag to the instance and static handlers as well.
		/// </summary>
		[ReadOnly(true)]
		public Vector3 PositionNoSnap
		{
			get
			{
				return Position;
			}
			set
			{
				Vector3 cOldPosition = m_cPosition;
				m_cPosition = value;
				TileXPosition = (int)Math.Floor(m_cPosition.X / 9f);
				TileYPosition = (int)Math.Floor(m_cPosition.Y / 9f);
				if ( InstancePositionChanged != null )
				{
					InstancePositionChanged(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, false));
				}
				if ( s_cPositionChangedHandler != null )
				{
					s_cPositionChangedHandler(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, false));
				}
				if ( HookContainerMoved != null )
				{
					HookContainerMoved(this, new PositionChangedEventArgs(cOldPosition, m_cPosition, false));
				}
			}
		}
		[ReadOnly(true)]
		public int NumVariations
		{
			get
			{
				return m_nNumVariations;
			}
		}
		[ReadOnly(true)]
		public bool HasWalkmesh
		{
			get
			{
				return m_bHasWalkmesh;
			}
			set
			{
				m_bHasWalkmesh = value;
			}
		}
		[ReadOnly(true)]
		public bool HasBeenPlaced
		{
			get
			{
				return m_bHasBeenPlaced;
			}
			set
			{
				m_bHasBeenPlaced = value;
			}
		}

		/// <summary>
		/// Computes the covered cell range for the rotated footprint, anchored at the tile's own
		/// cell; Width and Height receive the far edge, start plus extent, rather than the extent.
		/// </summary>
		public System.Drawing.Rectangle GetTileBounds()
		{
			System.Drawing.Rectangle cTileRect = new System.Drawing.Rectangle();
			// Example with cell (4,5), width 3 and height 2: Normal gives X 4, Y 5, Width 7,
			// Height 7; Rotated90 gives X 4, Y 3, Width 6, Height 6; Rotated270 gives X 3, Y 5,
			// Width 5, Height 8; an undefined rotation leaves the rectangle empty.
			switch ( Orientation )
			{
				case TileOrientation.Normal:
					cTileRect.X = TileXPosition;
					cTileRect.Y = TileYPosition;
					cTileRect.Width = cTileRect.X + TileWidth;
					cTileRect.Height = cTileRect.Y + TileHeight;
					break;
				case TileOrientation.Rotated270:
					cTileRect.X = TileXPosition - TileHeight + 1;
					cTileRect.Y = TileYPosition;
					cTileRect.Width = cTileRect.X + TileHeight;
					cTileRect.Height = cTileRect.Y + TileWidth;
					break;
				case TileOrientation.Rotated180:
					cTileRect.X = TileXPosition - TileWidth + 1;
					cTileRect.Y = TileYPosition - TileHeight + 1;
					cTileRect.Width = cTileRect.X + TileWidth;
					cTileRect.Height = cTileRect.Y + TileHeight;
					break;
				case TileOrientation.Rotated90:
					cTileRect.X = TileXPosition;
					cTileRect.Y = TileYPosition - TileWidth + 1;
					cTileRect.Width = cTileRect.X + TileHeight;
					cTileRect.Height = cTileRect.Y + TileWidth;
					break;
			}
			return cTileRect;
		}

		[ReadOnly(true)]
		public Guid ObjectID
		{
			get
			{
				return m_cObjectId;
			}
			set
			{
				m_cObjectId = value;
			}
		}

		[ReadOnly(true)]
		public NWN2GameArea Area
		{
			get
			{
				return m_cArea;
			}
			set
			{
				m_cArea = value;
			}
		}
		[ReadOnly(true)]
		public int TileXPosition
		{
			get
			{
				return m_nTileXPosition;
			}
			set
			{
				m_nTileXPosition = value;
			}
		}
		[ReadOnly(true)]
		public int TileYPosition
		{
			get
			{
				return m_nTileYPosition;
			}
			set
			{
				m_nTileYPosition = value;
			}
		}
		/// <summary>
		/// Footprint setters store the value without any check; the Appearance setter and
		/// LoadFromGFFStruct overwrite it from the tables.
		/// </summary>
		[ReadOnly(true)]
		public int TileWidth
		{
			get
			{
				return m_nTileWidth;
			}
			set
			{
				m_nTileWidth = value;
			}
		}

		[ReadOnly(true)]
		public int TileHeight
		{
			get
			{
				return m_nTileHeight;
			}
			set
			{
				m_nTileHeight = value;
			}
		}

		/// <summary>
		/// Setting the flag does not reload the appearance; callers set it before Appearance, as
		/// CopyTile does, so the right table is used.
		/// </summary>
		[ReadOnly(true)]
		public bool MetaTile
		{
			get
			{
				return m_bMetaTile;
			}
			set
			{
				m_bMetaTile = value;
			}
		}

		#endregion

		#region Public Events
		/// <summary>
		/// The flags tell listeners whether the mesh needs rebuilding; every raise in this class
		/// passes false for the walkmesh flag.
		/// </summary>
		public delegate void TileAppearanceChangedHandler(NWN2GameAreaTileData cTemplate, bool bUpdateMesh, bool bUpdateWalkmesh);
		/// <summary>
		/// A public static delegate field rather than an event, so one subscription list is shared
		/// by all tiles and any caller may replace or invoke it.
		/// </summary>
		public static TileAppearanceChangedHandler AppearanceChanged;

		private static PositionChangedHandler s_cTileGroupPositionChanged;
		private static OrientationChangedHandler s_cTileGroupOrientationChanged;
		private static LockPropertiesChangedHandler s_cTileGroupLockPropertiesChanged;

		/// <summary>
		/// Class-wide tile-group events with synchronized accessors; the Orientation setter raises
		/// the orientation one.
		/// </summary>
		public static event PositionChangedHandler PositionChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cTileGroupPositionChanged += value;

			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cTileGroupPositionChanged -= value;
			}
		}
		public static event OrientationChangedHandler OrientationChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cTileGroupOrientationChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cTileGroupOrientationChanged -= value;
			}
		}

		public static event LockPropertiesChangedHandler LockPropertiesChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				s_cTileGroupLockPropertiesChanged += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				s_cTileGroupLockPropertiesChanged -= value;
			}
		}
		#endregion
	}
}

/*
 * Holds the toolset's user preferences as plain serializable classes for general editing, the
 * property grid, windows, conversations, journals and scripts. Most members are fields behind
 * get/set properties whose attributes shape a property-grid display. Values that don't travel as
 * simple data are carried by other members. A Font is carried by its name, size and style, and
 * RunAfterDeserialize rebuilds it. The conversation column tables are carried as byte arrays
 * written and read with BinaryFormatter. The general preferences keep drag selection in step with
 * NWN1InputSelectionReceiver in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using OEIShared.UI.Input;
using Sano.PersonalProjects.ColorPicker.Controls;

using Demeanor;

using OEILocalization;
using System.Xml.Serialization;

namespace NWN2Toolset
{
	/// <summary>
	/// Building an instance points ColorSwatchPanel at the swatch file and subscribes to
	/// drag-selection changes. BinaryFormatter does not run constructors, so neither step happens
	/// for an instance restored that way.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetGeneralPreferences
	{
		public enum ThreeDControlScheme
		{
			Default,
			FPS
		}

		[Browsable( false )]
		public static EventHandler GeneralPreferencesChanged;

		public string m_sToolbarLayout = StringEncryptor.ᐁ( "" );

		public NWN2ToolsetGeneralPreferences()
		{
			// Sets a static, process-wide value, so the instance constructed last decides it. The
			// path comes from NWN2ToolsetPreferences.AppFolder as it stands at construction time.
			ColorSwatchPanel.CustomSwatchesFile = ColorPickerSwatches;
			// The handler captures this instance and copies the receiver's setting into the field
			// whenever it changes. Each construction adds one more handler to the static event,
			// which keeps that instance reachable. The handler writes the field rather than the
			// DragSelectEnabled property, so it never pushes the value back to the receiver.
			NWN1InputSelectionReceiver.DragSelectionSettingChanged += delegate( Object o, EventArgs e )
			{
				m_bDragSelectEnabled = NWN1InputSelectionReceiver.DragSelectionEnabled;
			};
		}

		#region Field Accessors

		private ThreeDControlScheme m_eControlScheme = ThreeDControlScheme.Default;
		private bool m_bAutosave = true;
		private bool m_bShowBakeWarning = true;
		/// <summary>
		/// The autosave interval and the copy count both start at 5. Their setters never let them
		/// drop below 1.
		/// </summary>
		private int m_iAutosaveInterval = 5;
		private int m_iAutosaveCopies = 5;
		private float m_fMouseWheelSpeed = 1.0f;
		private float m_fKeyboardMovementSpeed = 1.0f;
		private float m_fKeyboardRotationSpeed = 1.0f;
		private PluginSecurityPreference m_ePluginSecurityPreference = PluginSecurityPreference.Obsidian;
		private bool m_bDragSelectEnabled = true;
		private bool m_bAllowEditingGlobalBlueprints = false;
		/// <summary>
		/// Each default path is combined under the user's Personal (documents) folder when the
		/// instance is created. A value set later through the property replaces it.
		/// </summary>
		private string m_sDefaultModulePath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), StringEncryptor.ᐁ( "ᒷᓎᓟᓎᓛᓠᓒᓗᓝᓎᓛᒉᒷᓒᓐᓑᓝᓜᒉᒛᓅᓖᓘᓍᓞᓕᓎᓜ" ) );
		private string m_sClientContentStagingPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), StringEncryptor.ᐁ( "ᒷᓎᓟᓎᓛᓠᓒᓗᓝᓎᓛᒉᒷᓒᓐᓑᓝᓜᒉᒛᓅᓜᓝᓊᓐᓒᓗᓐᓅᓌᓕᓒᓎᓗᓝ" ) );
		private string m_sServerContentStagingPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Personal ), StringEncryptor.ᐁ( "ᒷᓎᓟᓎᓛᓠᓒᓗᓝᓎᓛᒉᒷᓒᓐᓑᓝᓜᒉᒛᓅᓜᓝᓊᓐᓒᓗᓐᓅᓜᓎᓛᓟᓎᓛ" ) );

		#endregion

		#region Properties

		/// <summary>
		/// OEICategory and OEIDescription pair the NWN2ToolsetResourceDummy type with a key string
		/// for each property's category and description. Browsable(false) hides a property from a
		/// PropertyGrid.
		/// </summary>
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Autosave" ),
			OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_Autosave" )]
		public bool Autosave
		{
			get
			{
				return m_bAutosave;
			}
			set
			{
				m_bAutosave = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Autosave" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_AutosaveInterval" )]
		public int AutosaveInterval
		{
			get
			{
				return m_iAutosaveInterval;
			}
			set
			{
				// Clamps to at least 1, with no upper bound. For example, 0 or -3 become 1, and 10
				// stays 10.
				m_iAutosaveInterval = Math.Max( 1, value );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Autosave" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_AutosaveCopies" )]
		public int AutosaveCopies
		{
			get
			{
				return m_iAutosaveCopies;
			}
			set
			{
				// Uses the same lower bound of 1 as AutosaveInterval, so the stored count is never
				// below 1.
				m_iAutosaveCopies = Math.Max( 1, value );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "3DWindows" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_ControlScheme" )]
		public ThreeDControlScheme ControlScheme
		{
			get
			{
				return m_eControlScheme;
			}
			set
			{
				m_eControlScheme = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "3DWindows" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_MouseWheelSpeed" )]
		public float MouseWheelSpeed
		{
			get
			{
				return m_fMouseWheelSpeed;
			}
			set
			{
				// Stored as given with no range check, so zero or negative speeds pass through.
				// The two keyboard speeds below behave the same way.
				m_fMouseWheelSpeed = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "3DWindows" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_KeyboardMovementSpeed" )]
		public float KeyboardMovementSpeed
		{
			get
			{
				return m_fKeyboardMovementSpeed;
			}
			set
			{
				m_fKeyboardMovementSpeed = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "3DWindows" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_KeyboardRotationSpeed" )]
		public float KeyboardRotationSpeed
		{
			get
			{
				return m_fKeyboardRotationSpeed;
			}
			set
			{
				m_fKeyboardRotationSpeed = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Security" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_AllowPlugins")]
		public PluginSecurityPreference AllowPlugins
		{
			get
			{
				return m_ePluginSecurityPreference;
			}
			set
			{
				m_ePluginSecurityPreference = value;
			}
		}

		[Browsable( false ),
		 OEICategory( typeof( NWN2ToolsetResourceDummy ), "ColorPicker" ),
		 OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_ColorPickerSwatches" )]
		public string ColorPickerSwatches
		{
			// Computed on every read from NWN2ToolsetPreferences.AppFolder. It has no setter and
			// no field, so a load never writes it.
			get
			{
				return Path.Combine( NWN2ToolsetPreferences.AppFolder, StringEncryptor.ᐁ( "ᒬᓞᓜᓝᓘᓖᒼᓠᓊᓝᓌᓑᓎᓜᒗᓡᓖᓕ" ) );
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Selection" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_DragSelectEnabled" )]
		public bool DragSelectEnabled
		{
			get
			{
				return m_bDragSelectEnabled;
			}
			set
			{
				// Updates the local copy first and then pushes the value to
				// NWN1InputSelectionReceiver. The constructor's handler covers the reverse
				// direction.
				m_bDragSelectEnabled = value;
				NWN1InputSelectionReceiver.DragSelectionEnabled = value;
			}
		}

		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Advanced" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_AllowEditingGlobalBlueprints" )]
		public bool AllowEditingGlobalBlueprints
		{
			get
			{
				return m_bAllowEditingGlobalBlueprints;
			}
			set
			{
				m_bAllowEditingGlobalBlueprints = value;
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Advanced" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetPreferences_DefaultModulePath" )]
		public string DefaultModulePath
		{
			get
			{
				return m_sDefaultModulePath;
			}
			set
			{
				m_sDefaultModulePath = value;
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Warnings" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "ES_NWN2Toolset_BakeWarning_MessageBox1" )]
		public bool BakeWarning
		{
			get
			{
				return m_bShowBakeWarning;
			}
			set
			{
				m_bShowBakeWarning = value;
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "SharedContent" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "ES_NWN2Toolset_ServerContent_StagingPath" )]
		public string ServerContentStagingPath
		{
			get
			{
				return m_sServerContentStagingPath;
			}
			set
			{
				m_sServerContentStagingPath = value;
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "SharedContent" ),
		OEIDescription( typeof( NWN2ToolsetResourceDummy ), "ES_NWN2Toolset_ClientContent_StagingPath" )]
		public string ClientContentStagingPath
		{
			get
			{
				return m_sClientContentStagingPath;
			}
			set
			{
				m_sClientContentStagingPath = value;
			}
		}

		[Browsable( false )]
		public string ToolbarLayout
		{
			get
			{
				return m_sToolbarLayout;
			}
			set
			{
				m_sToolbarLayout = value;
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds a single flag, DefaultPreviewWindow, which starts true.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetPropertyGridPreferences
	{
		public static EventHandler PreferencesChanged;

		public NWN2ToolsetPropertyGridPreferences()
		{}

		private bool m_bDefaultPreviewWindow = true;

		public bool DefaultPreviewWindow
		{
			get
			{
				return m_bDefaultPreviewWindow;
			}
			set
			{
				m_bDefaultPreviewWindow = value;
			}
		}
	}

	/// <summary>
	/// Stores window layout state plus an open-ended key/value store kept as two parallel lists.
	/// Index i of GenericPrefKeys pairs with index i of GenericPrefValues.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetWindowPreferences
	{
		public NWN2ToolsetWindowPreferences()
		{}

		/// <summary>
		/// Defaults are a maximized window of 800x600 at the origin, and an InventoryEditBounds
		/// rectangle at (200,200) sized 800x600.
		/// </summary>
		private FormWindowState m_eFormWindowState = FormWindowState.Maximized;
		private Size m_cSize = new Size( 800, 600 );
		private Point m_cPosition = new Point( 0, 0 );
		private Rectangle m_iBounds = new Rectangle( 200, 200, 800, 600 );

		/// <summary>
		/// Every method below relies on these two lists having equal length and matching order.
		/// </summary>
		private List<string>  m_DynamicPreferencesKeys = new List<string>();
		private List<object> m_DynamicPreferencesValues = new List<object>();


		[Browsable( false )]
		public FormWindowState FormState
		{
			get
			{
				return m_eFormWindowState;
			}
			set
			{
				m_eFormWindowState = value;
			}
		}

		[Browsable( false )]
		public Size WindowSize
		{
			get
			{
				return m_cSize;
			}
			set
			{
				m_cSize = value;
			}
		}

		[Browsable( false )]
		public Point WindowPosition
		{
			get
			{
				return m_cPosition;
			}
			set
			{
				m_cPosition = value;
			}
		}

		[Browsable( false )]
		public Rectangle InventoryEditBounds
		{
			get
			{
				return m_iBounds;
			}
			set
			{
				m_iBounds = value;
			}
		}

		[Browsable( false )]
		public List<string> GenericPrefKeys
		{
			get
			{
				return m_DynamicPreferencesKeys;
			}
			// Replaces the list outright. Keys and values must be set together with equal counts,
			// or lookups return the wrong value or index out of range.
			set
			{
				m_DynamicPreferencesKeys = value;
			}
		}

		[Browsable( false )]
		public List<object> GenericPrefValues
		{
			get
			{
				return m_DynamicPreferencesValues;
			}
			set
			{
				m_DynamicPreferencesValues = value;
			}
		}

		/// <summary>
		/// Does a linear search. An existing key has its value overwritten in place, and a new key
		/// is appended to both lists. Example: with keys ["A"], setting "B" appends at index 1;
		/// setting "A" again overwrites index 0 and both counts stay 2.
		/// </summary>
		public void SetGenericWindowPref(string sKey, object oValue)
		{
			if (m_DynamicPreferencesKeys.Contains(sKey))
			{
				m_DynamicPreferencesValues[m_DynamicPreferencesKeys.IndexOf(sKey)] = oValue;
			}
			else
			{
				m_DynamicPreferencesKeys.Add(sKey);
				m_DynamicPreferencesValues.Add(oValue);
			}
		}

		/// <summary>
		/// Returns null both for a missing key and for a stored null; ContainsGenericWindowPref
		/// tells the two apart. If loaded lists hold a key twice, IndexOf makes the first match
		/// win.
		/// </summary>
		public object GetGenericWindowPref(string sKey)
		{
			if (m_DynamicPreferencesKeys.Contains(sKey))
			{
				return m_DynamicPreferencesValues[m_DynamicPreferencesKeys.IndexOf(sKey)];
			}
			return null;
		}

		public bool ContainsGenericWindowPref(string sKey)
		{
			return m_DynamicPreferencesKeys.Contains(sKey);
		}
	}

	/// <summary>
	/// Holds conversation view settings: a font, a deletion prompt and two per-column tables keyed
	/// by the same thirteen column names.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetConversationPreferences
	{

		public NWN2ToolsetConversationPreferences()
		{
			// Three columns start visible and the other ten start hidden. Hashtable.Add throws on
			// a repeated key, so a new column needs a distinct key both here and in
			// m_ColWidthTable.
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒼᓘᓞᓗᓍ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒪᓌᓝᓒᓘᓗᓜ" ), true );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ" ), true );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒭᓎᓕᓊᓢ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒺᓞᓎᓜᓝ" ), true );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒼᓑᓘᓠᒸᓗᓌᓎ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒼᓙᓎᓊᓔᓎᓛ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒵᓒᓜᓝᓎᓗᓎᓛ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒷᓎᓎᓍᓜᒿᒸ" ), false );
			m_VisibilityTable.Add( StringEncryptor.ᐁ( "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ" ), false );

			// Every column starts at width 100, keyed in the same order as the visibility table.
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒼᓘᓞᓗᓍ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒪᓌᓝᓒᓘᓗᓜ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒭᓎᓕᓊᓢ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒺᓞᓎᓜᓝ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒼᓑᓘᓠᒸᓗᓌᓎ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒼᓙᓎᓊᓔᓎᓛ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒵᓒᓜᓝᓎᓗᓎᓛ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒷᓎᓎᓍᓜᒿᒸ" ), 100 );
			m_ColWidthTable.Add( StringEncryptor.ᐁ( "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ" ), 100 );
		}

		/// <summary>
		/// Resolves each named type from its name and assembly without throwing, and returns it
		/// only if it is Hashtable, string, bool, int or object[]. Anything else, including a name
		/// that resolves to null, raises SerializationException. So a table holding, for instance,
		/// a long width saves but fails to load.
		/// </summary>
		private sealed class ColumnTableBinder : SerializationBinder
		{
			public override Type BindToType( string assemblyName, string typeName )
			{
				Type type = Type.GetType( typeName + ", " + assemblyName, false );
				if ( type == typeof( Hashtable ) || type == typeof( string ) || type == typeof( bool ) ||
					type == typeof( int ) || type == typeof( object[] ) )
				{
					return type;
				}
				throw new SerializationException( "Unexpected type in column settings: " + typeName );
			}
		}

		/// <summary>
		/// Excluded from binary serialization; FontName, FontSize and FontStyle carry the font
		/// instead. RunAfterDeserialize must run after a load. Otherwise a binary load leaves this
		/// field null and an XML load leaves Control.DefaultFont.
		/// </summary>
		[NonSerialized]
		private Font m_Font = Control.DefaultFont;

		public void RunAfterDeserialize()
		{
			// Replaces m_Font, so call it only once FontName, FontSize and FontStyle hold the
			// loaded values.
			m_Font = new Font( FontName, FontSize, FontStyle );
		}


		private FontStyle m_FontStyle;

		#region Field Accessors

		private bool m_bConfirmDeletion = true;

		#endregion

		#region Properties

		[Browsable( false )]
		public static EventHandler ConversationViewerPreferencesChanged;

		[XmlIgnore()]
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				// Copies name, size and style into the serialized properties so that a later save
				// and RunAfterDeserialize reproduce this font. The value must be non-null because
				// its Name is read.
				m_Font = value;
				FontName  = m_Font.Name;
				FontSize  = m_Font.Size;
				FontStyle = m_Font.Style;
			}
		}

		public bool ConfirmDeletion
		{
			get
			{
				return m_bConfirmDeletion;
			}
			set
			{
				m_bConfirmDeletion = value;
			}
		}

		#endregion

		/// <summary>
		/// Replaced wholesale when ColVisibleSerialized is set. Any constructor default for a
		/// column absent from the saved data is therefore dropped.
		/// </summary>
		private Hashtable m_VisibilityTable = new Hashtable();

		[XmlIgnore, Browsable(false)]
		public Hashtable ColumnVisible
		{
			get
			{
				return m_VisibilityTable;
			}
			set
			{
				m_VisibilityTable = value;
			}
		}

		private Hashtable m_ColWidthTable = new Hashtable();

		[XmlIgnore, Browsable(false)]
		public Hashtable ColumnWidth
		{
			get
			{
				return m_ColWidthTable;
			}
			set
			{
				m_ColWidthTable = value;
			}
		}

		[Browsable(false)]
		public byte[] ColVisibleSerialized
		{
			get
			{
				// Each read serializes the current table into a fresh array. ColumnVisible is
				// marked XmlIgnore, so under XmlSerializer this array is what carries the table.
				using (MemoryStream memStream = new MemoryStream())
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize(memStream, ColumnVisible);
					return memStream.ToArray();
				}
			}
			set
			{

				using (MemoryStream memStream = new MemoryStream(value))
				{
					BinaryFormatter formatter = new BinaryFormatter();
					// The binder limits the types the stream may name before the cast. A root of
					// another allowed type, such as object[], passes the binder but fails the cast
					// with InvalidCastException.
					formatter.Binder = new ColumnTableBinder();
					ColumnVisible = (Hashtable)formatter.Deserialize(memStream);
				}
			}
		}

		[Browsable(false)]
		public byte[] ColWidthSerialized
		{
			get
			{
				using (MemoryStream memStream = new MemoryStream())
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize(memStream, ColumnWidth);
					return memStream.ToArray();
				}
			}
			set
			{

				// Decodes the same way as ColVisibleSerialized and replaces the whole width table.
				using (MemoryStream memStream = new MemoryStream(value))
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Binder = new ColumnTableBinder();
					ColumnWidth = (Hashtable)formatter.Deserialize(memStream);
				}
			}
		}


		[Browsable( false )]
		public string FontName
		{
			get
			{
				return m_sFontName;
			}
			set
			{
				m_sFontName = value;
			}
		}
		private string m_sFontName = Control.DefaultFont.Name;

		[Browsable( false )]
		public float FontSize
		{
			get
			{
				return m_fFontSize;
			}
			set
			{
				m_fFontSize = value;
			}
		}
		private float m_fFontSize = 10f;

		[Browsable( false )]
		public FontStyle FontStyle
		{
			get
			{
				return m_FontStyle;
			}
			set
			{
				m_FontStyle = value;
			}
		}
	}
	/// <summary>
	/// Holds journal view settings: a deletion prompt plus a font kept as name, size and style,
	/// rebuilt by RunAfterDeserialize after a load.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetJournalPreferences
	{
		public static EventHandler JournalViewerPreferencesChanged;

		private FontStyle m_FontStyle;
		private string m_sFontName = Control.DefaultFont.Name;
		private float m_fFontSize = 10f;

		/// <summary>
		/// The field: target places NonSerialized on the field itself. After a binary load this
		/// field stays null until RunAfterDeserialize runs.
		/// </summary>
		[field:NonSerialized]
		private Font m_Font = Control.DefaultFont;

		#region Methods
		public NWN2ToolsetJournalPreferences()
		{			
		}

		public void RunAfterDeserialize()
		{
			m_Font = new Font( FontName, FontSize, FontStyle );
		}
		#endregion

		#region Field Accessors

		private bool m_bConfirmDeletion = true;

		#endregion

		#region Properties
		[XmlIgnore()]
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				// Keeps FontName, FontSize and FontStyle in step with the new font so a save keeps
				// it. The value must be non-null.
				m_Font = value;
				FontName  = m_Font.Name;
				FontSize  = m_Font.Size;
				FontStyle = m_Font.Style;
			}
		}

		public bool ConfirmDeletion
		{
			get
			{
				return m_bConfirmDeletion;
			}
			set
			{
				m_bConfirmDeletion = value;
			}
		}

		[Browsable( false )]
		public string FontName
		{
			get
			{
				return m_sFontName;
			}
			set
			{
				m_sFontName = value;
			}
		}

		[Browsable( false )]
		public float FontSize
		{
			get
			{
				return m_fFontSize;
			}
			set
			{
				m_fFontSize = value;
			}
		}

		[Browsable( false )]
		public FontStyle FontStyle
		{
			get
			{
				return m_FontStyle;
			}
			set
			{
				m_FontStyle = value;
			}
		}

		#endregion
	}
	/// <summary>
	/// Holds script editor settings. The font name default appears both in m_sFontName and in
	/// m_Font, at 10 points and Regular, so Font and its three parts start out matching.
	/// </summary>
	[Serializable()]
	public class NWN2ToolsetScriptPreferences
	{
		[Browsable( false )]
		public static EventHandler ScriptViewerPreferencesChanged;

		/// <summary>
		/// Tabs-as-spaces and debug information start false, while script assist and code
		/// completion start true.
		/// </summary>
		private bool m_bTabsAsSpaces;
		private bool m_bGenerateDebugInformation;
		private bool m_bScriptAssist = true;
		private bool m_bCodeCompletion = true;

		private FontStyle m_FontStyle;
		private string m_sFontName = StringEncryptor.ᐁ( "ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ" );
		private float m_fFontSize = 10f;

		[NonSerialized()]
		private Font m_Font = new Font( StringEncryptor.ᐁ( "ᒬᓘᓞᓛᓒᓎᓛᒉᒷᓎᓠ" ), 10f, FontStyle.Regular );

		#region Methods
		/// <summary>
		/// Rebuilds m_Font from the three saved parts; a binary load leaves the NonSerialized field
		/// null until this runs.
		/// </summary>
		public void RunAfterDeserialize()
		{
			m_Font = new Font( FontName, FontSize, FontStyle );
		}
		#endregion

		#region Properties
		public bool TabsAsSpaces
		{
			get
			{
				return m_bTabsAsSpaces;
			}
			set
			{
				m_bTabsAsSpaces = value;
			}
		}

		[XmlIgnore()]
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				// Copies the new font's name, size and style into the serialized properties, so
				// the value must be non-null.
				m_Font = value;
				FontName  = m_Font.Name;
				FontSize  = m_Font.Size;
				FontStyle = m_Font.Style;
			}
		}

		public bool GenerateDebugInformation
		{
			get
			{
				return m_bGenerateDebugInformation;
			}
			set
			{
				m_bGenerateDebugInformation = value;
			}
		}

		public bool ShowScriptAssist
		{
			get
			{
				return m_bScriptAssist;
			}
			set
			{
				m_bScriptAssist = value;
			}
		}

		public bool EnableCodeCompletion
		{
			get
			{
				return m_bCodeCompletion;
			}
			set
			{
				m_bCodeCompletion = value;
			}
		}

		[Browsable( false )]
		public string FontName
		{
			get
			{
				return m_sFontName;
			}
			set
			{
				m_sFontName = value;
			}
		}

		[Browsable( false )]
		public float FontSize
		{
			get
			{
				return m_fFontSize;
			}
			set
			{
				m_fFontSize = value;
			}
		}

		[Browsable( false )]
		public FontStyle FontStyle
		{
			get
			{
				return m_FontStyle;
			}
			set
			{
				m_FontStyle = value;
			}
		}

		#endregion
	}
}

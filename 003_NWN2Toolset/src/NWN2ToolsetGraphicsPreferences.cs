/*
 * Holds the toolset's rendering, display and sound options as one serializable object whose
 * defaults come from the field initializers. A property grid can edit it: Description and Editor
 * attributes supply help text and a color picker, and Browsable(false) hides members from the
 * grid. XmlSerializer can round-trip it, with each Color stored as an ARGB integer through a
 * hidden companion property. Only the NearPlane and FarPlane setters change the values they are
 * given; every other setter stores its value unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml.Serialization;
using NWN2Toolset.NWN2.NetDisplay;

namespace NWN2Toolset
{
	/// <summary>
	/// Settings for various things in the toolset available in the options menu.
	/// </summary>
	[Serializable]
	public class NWN2ToolsetGraphicsPreferences
	{
		/// <summary>
		/// A public static field rather than an event, so one handler slot is shared by every
		/// instance and any code can replace or clear it; Browsable(false) keeps it out of the
		/// grid.
		/// </summary>
		[Browsable(false)]
		public static EventHandler GraphicsPreferencesChanged;

		#region General Prefs
		/// <summary>
		/// With no initializer this starts as the enum's zero value.
		/// </summary>
		private RendererPreference rendererToUse;

		/// <summary>
		/// The instance filter starts at All until a saved value or a caller changes it.
		/// </summary>
		NWN2InstanceFilter instanceFilter = NWN2InstanceFilter.All;

		/// <summary>
		/// Bool fields with no initializer start false; those set to true start enabled, and the
		/// later ones follow the same pattern.
		/// </summary>
		private bool showHookPoints;
		private bool showLightSpheres = true;
		private bool shadows = true;
		private bool water = true;
		private bool displayOBBs;
		private bool displayAABBs;
		private bool displayC2;
		private bool displayC3;
		private bool displayFrusta;
		private bool displaySkeletons;
		private bool displaySurfaceMesh;
		private bool displaySurfaceMeshBaked;
		private bool displayGrid = true;
		private bool displayOcclusionGrid = true;
		private bool displayWaypointLines = true;
		private bool useDayNightCycle;
		private bool fastDayNightCycle;
		private bool wireframe;

		/// <summary>
		/// The rendered resolution starts at 800 by 600.
		/// </summary>
		private Size renderSize = new Size(800, 600);
		private Color defaultGroundPlaneColor = Color.FromArgb(25, 50, 100); // Traditional baby blue "outdoor" color
		private Color defaultBackdropColor = Color.FromArgb(117, 117, 117); // Traditional grey "indoor" color
		private int renderTimeout = 900;
		/// <summary>
		/// These defaults satisfy the rule NearPlane's setter enforces: 0.1 is well below 150.
		/// </summary>
		private float nearPlane = 0.1f;
		private float farPlane = 150.0f;
		private bool normalMappedTerrain;
		private bool showStats;
		private bool bloom = true;
		private bool fog = true;
		private bool sky = true;
		private bool ambientSound = true;
		private bool placedSound = true;
		private bool music = true;
		private bool useAreaFarPlane = true;
		private bool treeLeaves = true;
		#endregion

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. Deserialization starts from the
		/// field defaults and overwrites only the elements present in the file, so options missing
		/// from an older file keep these defaults.
		/// </summary>
		public NWN2ToolsetGraphicsPreferences()
		{
		}
		
		#region visualgrid properties

		/// <summary>
		/// The properties in this region carry no attributes, so they all show in the grid, are
		/// serialized under their own names and pass values straight through.
		/// </summary>
		public bool Shadows
		{
			get { return this.shadows; }
			set { shadows = value; }
		}

		public bool Water
		{
			get { return this.water; }
			set { water = value; }
		}

		public bool DisplayOBBs
		{
			get { return this.displayOBBs; }
			set { displayOBBs = value; }
		}

		public bool DisplayC2
		{
			get { return this.displayC2; }
			set { displayC2 = value; }
		}

		public bool DisplayC3
		{
			get { return this.displayC3; }
			set { displayC3 = value; }
		}

		public bool DisplayAABBs
		{
			get { return this.displayAABBs; }
			set { displayAABBs = value; }
		}

		public bool DisplayFrusta
		{
			get { return this.displayFrusta; }
			set { displayFrusta = value; }
		}

		public bool DisplaySkeletons
		{
			get { return this.displaySkeletons; }
			set { displaySkeletons = value; }
		}

		public bool DisplaySurfaceMesh
		{
			get { return this.displaySurfaceMesh; }
			set { displaySurfaceMesh = value; }
		}

		public bool DisplaySurfaceMeshBaked
		{
			get { return this.displaySurfaceMeshBaked; }
			set { displaySurfaceMeshBaked = value; }
		}

		public bool DisplayGrid
		{
			get { return this.displayGrid; }
			set { displayGrid = value; }
		}

		public bool DisplayOcclusionGrid
		{
			get { return this.displayOcclusionGrid; }
			set { displayOcclusionGrid = value; }
		}

		public bool DisplayWaypointLines
		{
			get { return this.displayWaypointLines; }
			set { displayWaypointLines = value; }
		}

		public bool Wireframe
		{
			get { return this.wireframe; }
			set { wireframe = value; }
		}
		#endregion

		#region Sys Specific Prefs
		
		/// <summary>
		/// These are also plain pass-throughs, visible in the grid and serialized by name.
		/// </summary>
		public bool Bloom
		{
			get { return this.bloom; }
			set { bloom = value; }
		}

		public bool Fog
		{
			get { return this.fog; }
			set { fog = value; }
		}

		public bool Sky
		{
			get { return this.sky; }
			set { sky = value; }
		}

		public bool TreeLeaves
		{
			get { return this.treeLeaves; }
			set { treeLeaves = value; }
		}
		#endregion


		#region General settings

		/// <summary>
		/// The renderer to use
		/// </summary>
		[Browsable(false), Description("The renderer to use for the toolset. Changing this will not take effect until you restart the toolset.")]
		public RendererPreference RendererToUse
		{
			// Hidden from the grid, but as a public read/write property it is still written to
			// XML.
			get
			{
				return this.rendererToUse;
			}
			set
			{
				this.rendererToUse = value;
			}
		}

		/// <summary>
		/// The resolution at which the 3D graphics are rendered
		/// </summary>
		[Description("The resolution at which the 3D graphics are rendered.")]
		public Size RenderSize
		{
			get { return this.renderSize; }
			set { this.renderSize = value; }
		}

		/// <summary>
		/// Timeout for network messaging with the renderer
		/// </summary>
		[Description("Timeout for network messaging with the renderer.")]
		public int RenderTimeout
		{
			get { return this.renderTimeout; }
			set { this.renderTimeout = value; }
		}

		/// <summary>
		/// Clipping plane  - nearest clipping plane used for rendering
		/// </summary>
		[Description("Near plane of the camera's view frustum."), Browsable(false)]
		public float NearPlane
		{
			get { return this.nearPlane; }
			// The value is capped at 0.1 below the far plane held at this moment. With farPlane at
			// 150, setting 200 stores 149.9 and setting 5 stores 5. Because the check uses the
			// current far plane, setting NearPlane before raising FarPlane still clips it: 200
			// becomes 149.9 and stays that way after FarPlane is later set to 500.
			set { this.nearPlane = Math.Min(this.farPlane - 0.1f, value); }
		}

		/// <summary>
		/// Clipping plane  - furthest clipping plane used for rendering
		/// </summary>
		[Description("Far plane of the camera's view frustum.")]
		public float FarPlane
		{
			get { return this.farPlane; }
			// Only an upper cap applies: 2000 stores 1000 and 300 stores 300. nearPlane is left as
			// it is, so the near-below-far rule holds only when NearPlane itself is assigned.
			set { this.farPlane = Math.Min(value, 1000.0f); }
		}

		/// <summary>
		/// Sets toolset to display current FPS in the toolset
		/// </summary>
		[Description("Turns the frame rate counter on or off.")]
		public bool ShowStats
		{
			get { return this.showStats; }
			set { this.showStats = value; }
		}

		/// <summary>
		/// The default color for the ground plane.
		/// </summary>
		[Description("The default color for the ground plane.")]
		[XmlIgnore]
		[Editor(typeof(Sano.PersonalProjects.ColorPicker.Controls.ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color DefaultGroundPlaneColor
		{
			get { return this.defaultGroundPlaneColor; }
			set { this.defaultGroundPlaneColor = value; }
		}

		/// <summary>
		/// Stands in for DefaultGroundPlaneColor in XML, which ignores the Color property. ToArgb
		/// packs alpha, red, green and blue into one int. The default (25, 50, 100) has alpha 255,
		/// so it is written as 0xFF193264, a negative int, and Color.FromArgb(int) unpacks it on
		/// load.
		/// </summary>
		[Browsable(false)]
		[XmlElement("DefaultGroundPlaneColor")]
		public int DefaultGroundPlaneColorSerialized
		{
			get { return this.defaultGroundPlaneColor.ToArgb(); }
			set { this.defaultGroundPlaneColor = Color.FromArgb(value); }
		}

		/// <summary>
		/// The default color for the backdrop used when the sky is not visible.
		/// </summary>
		[Description("The default color for the backdrop used when the sky is not visible.")]
		[XmlIgnore]
		[Editor(typeof(Sano.PersonalProjects.ColorPicker.Controls.ColorPanelUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color DefaultBackdropColor
		{
			get { return this.defaultBackdropColor; }
			set { this.defaultBackdropColor = value; }
		}

		/// <summary>
		/// Same scheme for the backdrop color. The default grey (117, 117, 117) with alpha 255 is
		/// written as 0xFF757575.
		/// </summary>
		[Browsable(false)]
		[XmlElement("DefaultBackdropColor")]
		public int DefaultBackdropColorSerialized
		{
			get { return this.defaultBackdropColor.ToArgb(); }
			set { this.defaultBackdropColor = Color.FromArgb(value); }
		}

		[Description("Whether or not normal mapping is enabled on the terrain.")]
		public bool NormalMappedTerrain
		{
			get { return this.normalMappedTerrain; }
			set { this.normalMappedTerrain = value; }
		}

		[Description("Whether or not the day/night cycle is active.")]
		public bool UseDayNightCycle
		{
			get { return this.useDayNightCycle; }
			set { this.useDayNightCycle = value; }
		}

		[Description("Whether or not the day/night cycle is running at a fast speed.")]
		public bool FastDayNightCycle
		{
			get { return this.fastDayNightCycle; }
			set { this.fastDayNightCycle = value; }
		}

		[Description("Whether or not to use the area's far plane/fog settings, or the overridden values.")]
		public bool UseAreaFarPlane
		{
			get { return this.useAreaFarPlane; }
			set { this.useAreaFarPlane = value; }
		}

		[Description("Whether or not ambient sound should play in the editor.")]
		public bool AmbientSound
		{
			get { return this.ambientSound; }
			set { this.ambientSound = value; }
		}

		[Description("Whether or not placed sounds should play in the editor.")]
		public bool PlacedSound
		{
			get { return this.placedSound; }
			set { this.placedSound = value; }
		}

		[Description("Whether or not music should play in the editor.")]
		public bool Music
		{
			get { return this.music; }
			set { this.music = value; }
		}
		#endregion



		#region Network Prefs

		/// <summary>
		/// The element name matches the property name. Browsable(false) only hides the property
		/// from the grid, so the filter is still saved and loaded.
		/// </summary>
		[XmlElement("InstanceFilter"), Browsable(false)]
		public NWN2InstanceFilter InstanceFilter
		{
			get { return instanceFilter; }
			set { instanceFilter = value; }
		}

		/// <summary>
		/// Hidden from the grid but still serialized. It starts false, so hook points are off by
		/// default.
		/// </summary>
		[Browsable(false)]
		public bool ShowHookPoints
		{
			get
			{
				return this.showHookPoints;
			}
			set
			{
				this.showHookPoints = value;
			}
		}

		/// <summary>
		/// Hidden from the grid and still serialized. Unlike ShowHookPoints it starts true, so
		/// light spheres are shown by default.
		/// </summary>
		[Browsable(false)]
		public bool ShowLightSpheres
		{
			get
			{
				return this.showLightSpheres;
			}
			set
			{
				this.showLightSpheres = value;
			}
		}

		#endregion
	}
}

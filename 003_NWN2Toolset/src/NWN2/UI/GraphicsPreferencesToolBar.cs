/*
 * A toolbar of toggle buttons and drop-down menus that flips the toolset's shared graphics and
 * sound preferences and shows their current values as checked states. The constructor creates
 * every item, labels it from localized resources, and nests the cost-grid, lightning and sound
 * entries under drop-downs. Outside design mode it also wires the activate handlers and subscribes
 * to the static GraphicsPreferencesChanged event. Each handler inverts or sets one flag on
 * NWN2ToolsetPreferences.Instance.Graphics and then raises that event, so this toolbar and any
 * other listener re-read the flags. Drop-down entries are refreshed in their BeforePopup handlers,
 * and the day-night stage entries also push an animation position into every display scene.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TD.SandBar;

using OEIShared.NetDisplay;
using NWN2Toolset;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Derives from the SandBar ToolBar, so Items holds the top-level entries and the order in
	/// which the constructor adds them fixes their display order.
	/// </summary>
	public class GraphicsPreferencesToolBar : TD.SandBar.ToolBar
	{
        /// <summary>
        /// Builds the items in three phases: create, label, attach. Handlers and the preference
        /// subscription come last and only at run time, so the designer can construct the toolbar
        /// without reading or listening to the global preferences.
        /// </summary>
        public GraphicsPreferencesToolBar()
		{
			buttonGrid            = new ButtonItem();
			buttonOcclusionGrid   = new ButtonItem();
			buttonSurfaceMesh     = new ButtonItem();
			buttonSurfaceMeshBake = new ButtonItem();
			buttonWireframe       = new ButtonItem();
			buttonSkeletons       = new ButtonItem();
			buttonShadows         = new ButtonItem();
			buttonWater           = new ButtonItem();
			buttonTerrainBump     = new ButtonItem();
			buttonStats           = new ButtonItem();
			buttonBloom           = new ButtonItem();
			buttonFog             = new ButtonItem();
			buttonSky             = new ButtonItem();
			buttonClipPlane       = new ButtonItem();
			dropDownLightning     = new DropDownMenuItem();
			menuNatural           = new MenuButtonItem();
			menuFreezeToHour      = new MenuButtonItem();
			menuFreezeToSpecific  = new MenuButtonItem();
			dropDownCostGrid      = new DropDownMenuItem();
			menuOBBs              = new MenuButtonItem();
			buttonCostGrid2       = new MenuButtonItem();
			buttonCostGrid1       = new MenuButtonItem();
			dropDownSound         = new DropDownMenuItem();
			menuAmbientSound      = new MenuButtonItem();
			menuPlacedSound       = new MenuButtonItem();
			buttonMusic           = new ButtonItem();

			// Each label is fetched by resource key against this control's runtime type. The
			// doubled semicolons are empty statements and have no effect.
			buttonGrid           .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Grid"           ); ;
            buttonOcclusionGrid  .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_OcclusionGrid"  ); ;
            dropDownCostGrid     .Text = OEILocalization.RMManager.GetString(this.GetType(), "DropDownMenuItem_CostGrid"    ); ;
            menuOBBs             .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_OBBs"                ); ;
            buttonCostGrid1      .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_CostGrid1"      ); ;
            buttonCostGrid2      .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_CostGrid2"      ); ;
            buttonSurfaceMesh    .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_SurfaceMesh"    ); ;
            buttonSurfaceMeshBake.Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_SurfaceMeshBake"); ;
            buttonWireframe      .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Wireframe"      ); ;
            buttonSkeletons      .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Skeletons"      ); ;
            buttonShadows        .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Shadows"        ); ;
            buttonWater          .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Water"          ); ;
            buttonTerrainBump    .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_TerrainBump"    ); ;
            buttonStats          .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Stats"          ); ;
            buttonBloom          .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Bloom"          ); ;
            buttonClipPlane      .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_ClipPlane"      ); ;
            buttonFog            .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Fog"            ); ;
            buttonSky            .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Sky"            ); ;
            buttonMusic          .Text = OEILocalization.RMManager.GetString(this.GetType(), "ToolBarButton_Music"          ); ;

            dropDownSound        .Text = OEILocalization.RMManager.GetString(this.GetType(), "DropDownMenuItem_Sound"       ); ;
            menuAmbientSound     .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_AmbientSound"        ); ;
            menuPlacedSound      .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_PlacedSound"         ); ;

            dropDownLightning    .Text = OEILocalization.RMManager.GetString(this.GetType(), "DropDownMenuItem_Lightning"    ); ;
            menuNatural          .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_Natural"             ); ;
            menuFreezeToHour     .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_FreezeToHour"        ); ;
            menuFreezeToSpecific .Text = OEILocalization.RMManager.GetString(this.GetType(), "MenuItem_FreezeIngameTime"    ); ;

			// Top-level order is grid, occlusion grid, the cost-grid drop-down, the render
			// toggles, then the lightning drop-down. The sound drop-down and music button are
			// appended further down, so they end up last.
			Items.Add(buttonGrid);
			Items.Add(buttonOcclusionGrid);
			Items.Add(dropDownCostGrid);
            Items.Add(buttonSurfaceMesh);
			Items.Add(buttonSurfaceMeshBake);
			Items.Add(buttonWireframe);
			Items.Add(buttonSkeletons);
			Items.Add(buttonShadows);
			Items.Add(buttonWater);
			Items.Add(buttonTerrainBump);
			Items.Add(buttonStats);
            Items.Add(buttonBloom);
            Items.Add(buttonClipPlane);
			Items.Add(buttonFog);
			Items.Add(buttonSky);
			Items.Add(dropDownLightning);

			// Adds one menu entry per DayNightStageType value, in the order Enum.GetValues returns
			// them (sorted by underlying value). The enum value is kept in Tag;
			// OnChooseSkyBoxTimeOfDay casts it back, and OnBeforePopupLightning uses it to tell
			// these entries from the fixed ones added after them.
			Array enumValues = Enum.GetValues(typeof(DayNightStageType));
			foreach (DayNightStageType enumValue in enumValues)
			{
				MenuButtonItem menuItem = new MenuButtonItem();
				menuItem.Text = OEILocalization.LocalizedEnumTypeConverter.GetLocalizedEnumString(enumValue);
				menuItem.Tag = enumValue;
				menuItem.Activate += new EventHandler(OnChooseSkyBoxTimeOfDay);
				dropDownLightning.Items.Add(menuItem);
			}

			// Clicking the drop-down itself opens its menu; the cost-grid and sound drop-downs
			// follow the same pattern.
			dropDownLightning.Activate += delegate(object sender, EventArgs e) { dropDownLightning.Show(); };
			// BeginGroup puts a separator before this entry, splitting the stage list from the
			// day-night cycle switch. menuFreezeToHour starts another group that holds the two
			// speed choices.
			menuNatural.BeginGroup = true;
			menuNatural.Activate += new EventHandler(OnChooseTimeNatural);
			dropDownLightning.Items.Add(menuNatural);

			menuFreezeToHour.BeginGroup = true;
			menuFreezeToHour.Activate += new EventHandler(OnChooseFastTimeOfDay);
			dropDownLightning.Items.Add(menuFreezeToHour);

			menuFreezeToSpecific.Activate += new EventHandler(OnChooseSlowTimeOfDay);
			dropDownLightning.Items.Add(menuFreezeToSpecific);

			// menuOBBs and both cost-grid entries live only inside this drop-down. The cost
			// entries get their own handlers, while menuOBBs shares OnButtonActivate.
			dropDownCostGrid.Items.Add(menuOBBs);
			dropDownCostGrid.Items.Add(buttonCostGrid2);
			dropDownCostGrid.Items.Add(buttonCostGrid1);
			dropDownCostGrid.Activate += delegate(object sender, EventArgs e) { dropDownCostGrid.Show(); };

			Items.Add(dropDownSound);
			dropDownSound.Activate += delegate(object sender, EventArgs e) { dropDownSound.Show(); };
			menuAmbientSound.BeginGroup = true;
			menuAmbientSound.Activate += new EventHandler(OnChooseAmbientSound);			
			dropDownSound.Items.Add(menuAmbientSound);

			menuPlacedSound.BeginGroup = true;
			menuPlacedSound.Activate += new EventHandler(OnChoosePlacedSound	);
			dropDownSound.Items.Add(menuPlacedSound);

			Items.Add(buttonMusic);

			// Skipped in design mode. Dispose checks the same flag, so it only detaches what was
			// attached here.
			if (!OEIShared.Utils.CommonUtils.DesignMode)
			{
				buttonGrid           .Activate += new EventHandler(OnButtonActivate);
				buttonOcclusionGrid  .Activate += new EventHandler(OnButtonActivate);
                // The two cost-grid entries go to dedicated toggle handlers: buttonCostGrid2 flips
                // DisplayC2 and buttonCostGrid1 flips DisplayC3.
                buttonCostGrid2      .Activate += new EventHandler(OnToggleCost2GridActivate);
                buttonCostGrid1      .Activate += new EventHandler(OnToggleCost3GridActivate);
				menuOBBs             .Activate += new EventHandler(OnButtonActivate);
				buttonSurfaceMesh    .Activate += new EventHandler(OnButtonActivate);
				buttonSurfaceMeshBake.Activate += new EventHandler(OnButtonActivate);
				buttonWireframe      .Activate += new EventHandler(OnButtonActivate);
				buttonSkeletons      .Activate += new EventHandler(OnButtonActivate);
				buttonShadows        .Activate += new EventHandler(OnButtonActivate);
				buttonWater          .Activate += new EventHandler(OnButtonActivate);
				buttonTerrainBump    .Activate += new EventHandler(OnButtonActivate);
				buttonStats          .Activate += new EventHandler(OnButtonActivate);
				buttonBloom          .Activate += new EventHandler(OnButtonActivate);
				buttonFog            .Activate += new EventHandler(OnButtonActivate);
				buttonSky            .Activate += new EventHandler(OnButtonActivate);
				buttonClipPlane      .Activate += new EventHandler(OnButtonActivate);

				// The drop-down menu entries are not covered by OnPreferencesMenuChanged; their
				// checks are recomputed each time the menu is about to open.
				dropDownLightning    .BeforePopup += new MenuItemBase.BeforePopupEventHandler(OnBeforePopupLightning);
				dropDownSound        .BeforePopup += new MenuItemBase.BeforePopupEventHandler(OnBeforePopupSound);

				buttonMusic          .Activate += new EventHandler(OnButtonActivate);

				// Seeds the checked states from the current preferences before subscribing, so the
				// toolbar is correct even if no change event ever fires.
				OnPreferencesMenuChanged();

                // This is a static event, so the subscription keeps this toolbar reachable from
                // the preferences class until Dispose removes it.
                NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged += new EventHandler(OnPreferencesMenuChanged);
                this.Closable = false;
            }
        }

		/// <summary>
		/// Base disposal runs first. The unsubscribe uses a fresh delegate, which still removes the
		/// earlier one because delegates with the same target and method compare equal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!OEIShared.Utils.CommonUtils.DesignMode)
			{
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged -= new EventHandler(OnPreferencesMenuChanged);
			}
		}

		/// <summary>
		/// Shared handler for the plain toggles: the sender reference picks which preference flag
		/// to invert, and an unrecognized sender throws, so any new button wired here needs its own
		/// branch. After the flip it raises GraphicsPreferencesChanged with this toolbar as sender.
		/// That runs OnPreferencesMenuChanged here and refreshes every button's Checked state,
		/// including the one just clicked.
		/// </summary>
		private void OnButtonActivate(object sender, EventArgs e)
		{
			if (sender == buttonGrid)
			{
				NWN2ToolsetPreferences.Instance.Graphics.DisplayGrid = !NWN2ToolsetPreferences.Instance.Graphics.DisplayGrid;
			}
			else if (sender == buttonOcclusionGrid)
			{
				NWN2ToolsetPreferences.Instance.Graphics.DisplayOcclusionGrid = !NWN2ToolsetPreferences.Instance.Graphics.DisplayOcclusionGrid;
			}
			else if (sender == menuOBBs)
			{
				NWN2ToolsetPreferences.Instance.Graphics.DisplayOBBs = !NWN2ToolsetPreferences.Instance.Graphics.DisplayOBBs;
			}
            else if (sender == buttonCostGrid2)
            {
                NWN2ToolsetPreferences.Instance.Graphics.DisplayC2 = !NWN2ToolsetPreferences.Instance.Graphics.DisplayC2;
            }
            else if (sender == buttonCostGrid1)
            {
                NWN2ToolsetPreferences.Instance.Graphics.DisplayC3 = !NWN2ToolsetPreferences.Instance.Graphics.DisplayC3;
            }
            else if (sender == buttonSurfaceMesh)
            {
                NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMesh = !NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMesh;
            }
            else if (sender == buttonSurfaceMeshBake)
            {
                NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMeshBaked = !NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMeshBaked;
            }
            else if (sender == buttonWireframe)
            {
                NWN2ToolsetPreferences.Instance.Graphics.Wireframe = !NWN2ToolsetPreferences.Instance.Graphics.Wireframe;
            }
            else if (sender == buttonSkeletons)
            {
                NWN2ToolsetPreferences.Instance.Graphics.DisplaySkeletons = !NWN2ToolsetPreferences.Instance.Graphics.DisplaySkeletons;
            }
			else if (sender == buttonShadows)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Shadows = !NWN2ToolsetPreferences.Instance.Graphics.Shadows;
			}
			else if (sender == buttonWater)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Water = !NWN2ToolsetPreferences.Instance.Graphics.Water;
			}
			else if (sender == buttonTerrainBump)
			{
				NWN2ToolsetPreferences.Instance.Graphics.NormalMappedTerrain = !NWN2ToolsetPreferences.Instance.Graphics.NormalMappedTerrain;
			}
			else if (sender == buttonStats)
			{
				NWN2ToolsetPreferences.Instance.Graphics.ShowStats = !NWN2ToolsetPreferences.Instance.Graphics.ShowStats;
			}
			else if (sender == buttonBloom)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Bloom = !NWN2ToolsetPreferences.Instance.Graphics.Bloom;
			}
			else if (sender == buttonClipPlane)
			{
				NWN2ToolsetPreferences.Instance.Graphics.UseAreaFarPlane = !NWN2ToolsetPreferences.Instance.Graphics.UseAreaFarPlane;
			}
			else if (sender == buttonFog)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Fog = !NWN2ToolsetPreferences.Instance.Graphics.Fog;
			}
			else if (sender == buttonSky)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Sky = !NWN2ToolsetPreferences.Instance.Graphics.Sky;
			}	
			else if (sender == buttonMusic)
			{
				NWN2ToolsetPreferences.Instance.Graphics.Music = !NWN2ToolsetPreferences.Instance.Graphics.Music;
			}
			else
			{
				throw new Exception("code changed, please update this function");
			}

			// The event is invoked directly through the static field, which is null when no
			// handler is attached, so it must be checked first.
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(this, EventArgs.Empty);
		}

        /// <summary>
        /// Lets other code show or hide the surface mesh directly. The getter reads straight from
        /// preferences, so it also reflects toggles made through the button.
        /// </summary>
        public bool SurfaceMeshVisible
        {
            get { return NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMesh; }
            set
            {
                buttonSurfaceMesh.Checked = value;
                NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMesh = value;
                // Turning the live mesh on forces the baked mesh off; turning it off leaves the
                // baked flag as it was. Example: with baked on, setting true gives mesh true and
                // baked false, and the change event then unchecks buttonSurfaceMeshBake.
                if (value)
                {
                    NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMeshBaked = false;
                }

                if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
                    NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Adapter from the event signature to the parameterless overload. It ignores sender, so it
		/// also refreshes after this toolbar's own toggles.
		/// </summary>
		private void OnPreferencesMenuChanged(object sender, EventArgs e)
		{
			// Called when the settings are changed from somewhere else in the application (via the menus)
			// junk to write the proper prefs to our ui.
			OnPreferencesMenuChanged();
		}

		/// <summary>
		/// Checks the stage entry that equals NetDisplayManager.DefaultDayNightStage and reflects
		/// the cycle flags on the three fixed entries.
		/// </summary>
		private void OnBeforePopupLightning(object sender, MenuPopupEventArgs e)
		{
			foreach (MenuButtonItem menuItem in dropDownLightning.Items)
			{
				// Only the stage entries are given a Tag in this code. menuNatural and the two
				// freeze entries are assigned none and are handled after the loop.
				if (menuItem.Tag != null)
				{
					menuItem.Checked = (DayNightStageType)menuItem.Tag == NetDisplayManager.DefaultDayNightStage;
				}
			}

			menuNatural             .Checked =  NWN2ToolsetPreferences.Instance.Graphics.UseDayNightCycle;
			// The two speed entries are mutually exclusive: menuFreezeToSpecific is checked when
			// FastDayNightCycle is true, and menuFreezeToHour when it is false.
			menuFreezeToSpecific    .Checked =  NWN2ToolsetPreferences.Instance.Graphics.FastDayNightCycle;
			menuFreezeToHour        .Checked = !NWN2ToolsetPreferences.Instance.Graphics.FastDayNightCycle;
		}

		/// <summary>
		/// Stores the chosen stage as the default. Only when the day-night cycle is on does it also
		/// move every scene's animation to the matching point.
		/// </summary>
		private void OnChooseSkyBoxTimeOfDay(object sender, EventArgs e)
		{
			MenuButtonItem menuItem = sender as MenuButtonItem;

			NetDisplayManager.DefaultDayNightStage = (DayNightStageType)menuItem.Tag;
			if (NWN2ToolsetPreferences.Instance.Graphics.UseDayNightCycle)
			{
				// The stage's integer value is scaled by 1/7 to get a position. For example, a
				// value of 0 gives 0.0 and a value of 3 gives 3/7, about 0.4286.
				float fractionPerNotch = 1f / 7f;
				float position = ((int)((DayNightStageType)menuItem.Tag)) * fractionPerNotch;
				// Holds the collection's SyncRoot for the whole loop, so code that locks the same
				// object cannot alter the scene list mid-iteration.
				lock (NetDisplayManager.Instance.Scenes.SyncRoot)
				{
					foreach (NetDisplayScene scene in NetDisplayManager.Instance.Scenes)
					{
						NetDisplayManager.Instance.SceneOptions(scene, ManagedElectron.GraphicsOptions.NWN2_SceneOptionsSelector.ANIMATING_DAYNIGHT, position);
					}
				}
			}
		}

		/// <summary>
		/// Inverts the cycle flag and raises the change event with the graphics preferences object
		/// as sender. The menu check itself updates on the next popup.
		/// </summary>
		private void OnChooseTimeNatural(object sender, EventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Graphics.UseDayNightCycle = !NWN2ToolsetPreferences.Instance.Graphics.UseDayNightCycle;
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
		}

		/// <summary>
		/// Activated by menuFreezeToSpecific. It sets rather than toggles, so choosing it twice
		/// keeps FastDayNightCycle true.
		/// </summary>
		private void OnChooseSlowTimeOfDay(object sender, EventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Graphics.FastDayNightCycle = true;
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
		}

		/// <summary>
		/// Activated by menuFreezeToHour; it is the counterpart that sets FastDayNightCycle to
		/// false.
		/// </summary>
		private void OnChooseFastTimeOfDay(object sender, EventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Graphics.FastDayNightCycle = false;
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
		}

		/// <summary>
		/// Sound entries are refreshed only here, right before the menu opens.
		/// </summary>
		private void OnBeforePopupSound(object sender, MenuPopupEventArgs e)
		{
			menuAmbientSound.Checked = NWN2ToolsetPreferences.Instance.Graphics.AmbientSound;
			menuPlacedSound .Checked = NWN2ToolsetPreferences.Instance.Graphics.PlacedSound;
		}

		/// <summary>
		/// Toggles ambient sound. Like the other drop-down handlers, it raises the event with the
		/// preferences object as sender.
		/// </summary>
		private void OnChooseAmbientSound(object sender, EventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Graphics.AmbientSound = !NWN2ToolsetPreferences.Instance.Graphics.AmbientSound;
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
		}

		private void OnChoosePlacedSound(object sender, EventArgs e)
		{
			NWN2ToolsetPreferences.Instance.Graphics.PlacedSound = !NWN2ToolsetPreferences.Instance.Graphics.PlacedSound;
			if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
				NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
		}

        /// <summary>
        /// Handler for buttonCostGrid2, whose check mark mirrors DisplayC2 in
        /// OnPreferencesMenuChanged.
        /// </summary>
        private void OnToggleCost2GridActivate(object sender, EventArgs e)
        {
            NWN2ToolsetPreferences.Instance.Graphics.DisplayC2 = !NWN2ToolsetPreferences.Instance.Graphics.DisplayC2;
            if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
                NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
        }

        /// <summary>
        /// Handler for buttonCostGrid1. It flips DisplayC3, the flag that entry's check mark
        /// mirrors in OnPreferencesMenuChanged.
        /// </summary>
        private void OnToggleCost3GridActivate(object sender, EventArgs e)
        {
            NWN2ToolsetPreferences.Instance.Graphics.DisplayC3 = !NWN2ToolsetPreferences.Instance.Graphics.DisplayC3;
            if (NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged != null)
                NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged(NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty);
        }

		/// <summary>
		/// Copies every top-level toggle flag, plus the cost-grid and OBB flags, into the Checked
		/// states. It only reads preferences and raises nothing, so running it from the change
		/// handler cannot loop.
		/// </summary>
		private void OnPreferencesMenuChanged()
		{
			buttonGrid           .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplayGrid;
			buttonOcclusionGrid  .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplayOcclusionGrid;
            buttonCostGrid2      .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplayC2;
            buttonCostGrid1      .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplayC3;
            menuOBBs             .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplayOBBs;
            buttonSurfaceMesh    .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMesh;
            buttonSurfaceMeshBake.Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplaySurfaceMeshBaked;
            buttonWireframe      .Checked = NWN2ToolsetPreferences.Instance.Graphics.Wireframe;
            buttonSkeletons      .Checked = NWN2ToolsetPreferences.Instance.Graphics.DisplaySkeletons;
			buttonShadows        .Checked = NWN2ToolsetPreferences.Instance.Graphics.Shadows;
			buttonWater          .Checked = NWN2ToolsetPreferences.Instance.Graphics.Water;
			buttonTerrainBump    .Checked = NWN2ToolsetPreferences.Instance.Graphics.NormalMappedTerrain;
			buttonStats          .Checked = NWN2ToolsetPreferences.Instance.Graphics.ShowStats;
			buttonBloom          .Checked = NWN2ToolsetPreferences.Instance.Graphics.Bloom;
			buttonClipPlane      .Checked = NWN2ToolsetPreferences.Instance.Graphics.UseAreaFarPlane;
			buttonFog            .Checked = NWN2ToolsetPreferences.Instance.Graphics.Fog;
			buttonSky            .Checked = NWN2ToolsetPreferences.Instance.Graphics.Sky;
			buttonMusic          .Checked = NWN2ToolsetPreferences.Instance.Graphics.Music;
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Top-level toggle buttons; each maps to one preference flag in OnButtonActivate and
        /// OnPreferencesMenuChanged.
        /// </summary>
        private ButtonItem buttonGrid;
        private ButtonItem buttonOcclusionGrid;
        /// <summary>
        /// Lives in the cost-grid drop-down and drives DisplayC3.
        /// </summary>
        private MenuButtonItem buttonCostGrid1;
        /// <summary>
        /// Also in the cost-grid drop-down; drives DisplayC2.
        /// </summary>
        private MenuButtonItem buttonCostGrid2;
        private ButtonItem buttonSurfaceMesh;
        private ButtonItem buttonSurfaceMeshBake;
        private ButtonItem buttonWireframe; 
        private ButtonItem buttonSkeletons;
		private ButtonItem buttonShadows;
		private ButtonItem buttonWater;
        private ButtonItem buttonBloom;
        private ButtonItem buttonClipPlane;
		private ButtonItem buttonTerrainBump;
		private ButtonItem buttonStats;
		private ButtonItem buttonFog;
		private ButtonItem buttonSky;
		private ButtonItem buttonMusic;

		/// <summary>
		/// Holds menuOBBs and both cost-grid entries.
		/// </summary>
		private DropDownMenuItem dropDownCostGrid        ;
		private MenuButtonItem   menuOBBs                ;

		/// <summary>
		/// Holds the ambient and placed sound toggles, which OnBeforePopupSound refreshes.
		/// </summary>
		private DropDownMenuItem dropDownSound           ;
		private MenuButtonItem   menuAmbientSound        ;
		private MenuButtonItem   menuPlacedSound         ;

		/// <summary>
		/// Besides the fields below, this drop-down holds one tagged entry per DayNightStageType
		/// value, created in the constructor and kept only in its Items.
		/// </summary>
		private DropDownMenuItem dropDownLightning;
		private MenuButtonItem   menuNatural       ;
		private MenuButtonItem   menuFreezeToHour  ;
		private MenuButtonItem   menuFreezeToSpecific ;
	}
}

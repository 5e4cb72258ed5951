/*
 * Runs an editor window for a single special-effect group. A tree of the group's events sits
 * beside a property grid, and a 3D preview panel fills the rest. The constructor only stores the
 * group and builds the controls. The Load handler sets up the preview scene, the docking layout,
 * the collection listeners and two placeholder creatures that become the effect's first and second
 * objects. Toolbar items add or remove events in the group's Events collection and start or stop
 * playback through the scene's special-effects manager. Import items load lighting stages from XML
 * files into the preview scene, and tree selection feeds the property grid.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Xml;

using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views;

using Microsoft.DirectX;
using TD.SandBar;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using OEIShared.Effects;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.OEIMath;
using OEIShared.NetDisplay;
using OEIShared.Utils;

namespace VFXEditorPlugin
{
	/// <summary>
	/// Summary description for SEFEditorForm.
	/// </summary>
	/// 
	public class SEFEditorForm : System.Windows.Forms.Form, INWN2Viewer, IDisposable, IClipboardSupport
	{
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private OEIShared.UI.SEFGroupTreeControl sefGroupTreeControl;
		private NWN2Toolset.NWN2.Views.NWN2PropertyGrid propertyGrid;
		private OEIShared.UI.ElectronPanel electronPanel1;
		private TD.SandBar.ButtonItem buttonRemoveSEFEvent;
		private TD.SandBar.DropDownMenuItem menuItemAddSEFEvent;
		private TD.SandBar.MenuButtonItem menuItemAddParticleSystem;
		private TD.SandBar.MenuButtonItem menuItemAddParticleMesh;
		private TD.SandBar.ButtonItem buttonPlay;
		private TD.SandBar.MenuButtonItem menuItemAddLightning;
		private TD.SandBar.MenuButtonItem menuItemAddBeam;
		private TD.SandBar.ButtonItem buttonReloadTextures;
		private TD.SandBar.ButtonItem buttonStop;
		private TD.SandBar.DropDownMenuItem dropDownMenuImport;
		private TD.SandBar.MenuButtonItem menuButtonDNIDaytime;
		private TD.SandBar.MenuButtonItem menuButtonDNISunset;
		private TD.SandBar.MenuButtonItem menuButtonDNIMoonrise;
		private TD.SandBar.MenuButtonItem menuButtonDNINighttime;
		private TD.SandBar.MenuButtonItem menuButtonDNIMoonset;
		private TD.SandBar.MenuButtonItem menuButtonDNITransition;
		private TD.SandBar.MenuButtonItem menuButtonDNIDefault;
		private TD.SandBar.MenuButtonItem menuButtonDNIAll;
		private TD.SandBar.MenuButtonItem menuButtonDNISunrise;
		private TD.SandBar.ToolBar toolBar1;
		private NWN2Toolset.NWN2.UI.ScenePreferencesToolBar toolBar2;
		private NWN2Toolset.NWN2.UI.GraphicsPreferencesToolBar graphicsPreferencesToolBar1;
		private TD.SandBar.MenuButtonItem menuItemAddLineParticleSystem;
		private TD.SandBar.MenuButtonItem menuItemAddBillboard;
		private TD.SandBar.MenuButtonItem menuItemAddModel;
		private TD.SandBar.MenuButtonItem menuItemAddSound;
		private OEIShared.UI.AnimationToolbar toolBarAnimation;
		private TD.SandBar.MenuButtonItem menuItemAddTrail;
		private TD.SandBar.ComboBoxItem comboBoxItem1;
		private TD.SandBar.ComboBoxItem comboBoxItem2;
		private TD.SandBar.MenuButtonItem menuItemAddProjectedTexture;
		private TD.SandBar.ComboBoxItem comboBoxItem3;
		private TD.SandBar.ComboBoxItem comboBoxItem4;
		private TD.SandBar.MenuButtonItem menuItemAddLight;
		private TD.SandBar.ComboBoxItem comboBoxItem5;
		private TD.SandBar.ComboBoxItem comboBoxItem6;
		private System.ComponentModel.Container components = null;
		private string m_sFilename = string.Empty;
		private Crownwood.DotNetMagic.Docking.DockingManager m_cDockingManager;
		private Crownwood.DotNetMagic.Docking.WindowContent m_cLeftDock;
		/// <summary>
		/// The group being edited. It is returned by ViewedResource and UndoAssociatedObject, shown
		/// as the only group in the tree and handed to the scene for playback.
		/// </summary>
		private OEIShared.Effects.SEFGroup m_cEffect;
		/// <summary>
		/// Only the add and remove handlers set this, and always to true; it is read and written
		/// through Dirty.
		/// </summary>
		private bool m_bDirty = false;
		/// <summary>
		/// Display objects for the two placeholder creatures built in Load; the first becomes the
		/// effect's FirstObject and the second its SecondObject.
		/// </summary>
		private NetDisplayObject m_cDummyNDO1;
		private NetDisplayObject m_cDummyNDO2;
		/// <summary>
		/// Creature instances behind the two placeholder display objects, kept alongside them.
		/// </summary>
		private INWN2Instance m_cDummy1;
		private INWN2Instance m_cDummy2;
		/// <summary>
		/// Sized to the number of DayNightStageType values, so there is one slot per stage type;
		/// every element starts as null.
		/// </summary>
		public DayNightStage[] DayNightStages = new DayNightStage[Enum.GetValues(typeof(DayNightStageType)).Length];
		private TD.SandBar.MenuButtonItem menuItemAddGameModelEffect;

		/// <summary>
		/// Only stores the group before building controls; everything that needs the preview scene
		/// waits until Load.
		/// </summary>
		public SEFEditorForm(SEFGroup cEffect)
		{
			//
			// Required for Windows Form Designer support
			//
			m_cEffect = cEffect;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on the explicit path (disposing true), not from
			// the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		#region INWN2Viewer Members
		/// <summary>
		/// If this resource is already open, this method will be called.
		/// </summary>
		public object ViewedResource
		{
			// Both this and UndoAssociatedObject return the same edited group.
			get
			{
				return m_cEffect;
			}
		}

		/// <summary>
		/// If this resource is already open, and a new edit operation is about to take place, this method will be called.
		/// </summary>
		public object UndoAssociatedObject
		{
			get
			{
				return m_cEffect;
			}
		}

		/// <summary>
		/// Closes the preview window and reports success whatever bAttemptToSave is; no saving
		/// happens here.
		/// </summary>
		bool INWN2Viewer.Close(bool bAttemptToSave)
		{
			electronPanel1.CloseWindow();
			return true;
		}

		public void OnViewerFocused()
		{
		}

		/// <summary>
		/// Passes the caller's rolling result back unchanged, so this viewer neither writes
		/// anything nor alters the combined answer.
		/// </summary>
		public OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult rollingResult)
		{
			return rollingResult;
		}
		#endregion


		#region IDisposable Members

		/// <summary>
		/// The explicit interface call routes into the form's Dispose(true).
		/// </summary>
		void IDisposable.Dispose()
		{
			this.Dispose(true);
		}

		#endregion

		#region IClipboardSupport Members

		/// <summary>
		/// All clipboard queries return false and the matching operations return at once, so the
		/// clipboard is never offered for this view.
		/// </summary>
		public bool CanCopy
		{
			get
			{
				return (false);
			}
		}

		public void Copy()
		{
			return;
		}

		public bool CanPaste
		{
			get
			{
				return (false);
			}
		}

		public void Cut()
		{
			return;
		}

		public bool CanCut
		{
			get
			{
				return (false);
			}
		}

		public void Paste()
		{
			return;
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEFEditorForm));
			this.comboBoxItem5 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem6 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem3 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem4 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem1 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem2 = new TD.SandBar.ComboBoxItem();
			this.dropDownMenuImport = new TD.SandBar.DropDownMenuItem();
			this.menuButtonDNISunrise = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNIDaytime = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNISunset = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNIMoonrise = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNINighttime = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNIMoonset = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNITransition = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNIDefault = new TD.SandBar.MenuButtonItem();
			this.menuButtonDNIAll = new TD.SandBar.MenuButtonItem();
			this.sandBarManager1 = new TD.SandBar.SandBarManager();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.toolBar2 = new NWN2Toolset.NWN2.UI.ScenePreferencesToolBar();
			this.graphicsPreferencesToolBar1 = new NWN2Toolset.NWN2.UI.GraphicsPreferencesToolBar();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.menuItemAddSEFEvent = new TD.SandBar.DropDownMenuItem();
			this.menuItemAddParticleSystem = new TD.SandBar.MenuButtonItem();
			this.menuItemAddLineParticleSystem = new TD.SandBar.MenuButtonItem();
			this.menuItemAddParticleMesh = new TD.SandBar.MenuButtonItem();
			this.menuItemAddLightning = new TD.SandBar.MenuButtonItem();
			this.menuItemAddBeam = new TD.SandBar.MenuButtonItem();
			this.menuItemAddBillboard = new TD.SandBar.MenuButtonItem();
			this.menuItemAddModel = new TD.SandBar.MenuButtonItem();
			this.menuItemAddSound = new TD.SandBar.MenuButtonItem();
			this.menuItemAddTrail = new TD.SandBar.MenuButtonItem();
			this.menuItemAddProjectedTexture = new TD.SandBar.MenuButtonItem();
			this.menuItemAddLight = new TD.SandBar.MenuButtonItem();
			this.menuItemAddGameModelEffect = new TD.SandBar.MenuButtonItem();
			this.buttonRemoveSEFEvent = new TD.SandBar.ButtonItem();
			this.buttonPlay = new TD.SandBar.ButtonItem();
			this.buttonStop = new TD.SandBar.ButtonItem();
			this.buttonReloadTextures = new TD.SandBar.ButtonItem();
			this.toolBarAnimation = new OEIShared.UI.AnimationToolbar();
			this.sefGroupTreeControl = new OEIShared.UI.SEFGroupTreeControl();
			this.propertyGrid = new NWN2Toolset.NWN2.Views.NWN2PropertyGrid();
			this.electronPanel1 = new OEIShared.UI.ElectronPanel();
			this.topSandBarDock.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxItem5
			// 
			this.comboBoxItem5.ControlHeight = 21;
			this.comboBoxItem5.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem5, "comboBoxItem5");
			// 
			// comboBoxItem6
			// 
			this.comboBoxItem6.BeginGroup = true;
			this.comboBoxItem6.ControlHeight = 21;
			this.comboBoxItem6.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem6, "comboBoxItem6");
			// 
			// comboBoxItem3
			// 
			this.comboBoxItem3.ControlHeight = 21;
			this.comboBoxItem3.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem3, "comboBoxItem3");
			// 
			// comboBoxItem4
			// 
			this.comboBoxItem4.BeginGroup = true;
			this.comboBoxItem4.ControlHeight = 21;
			this.comboBoxItem4.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem4, "comboBoxItem4");
			// 
			// comboBoxItem1
			// 
			this.comboBoxItem1.ControlHeight = 21;
			this.comboBoxItem1.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem1, "comboBoxItem1");
			// 
			// comboBoxItem2
			// 
			this.comboBoxItem2.BeginGroup = true;
			this.comboBoxItem2.ControlHeight = 21;
			this.comboBoxItem2.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxItem2, "comboBoxItem2");
			// 
			// sandBarManager1
			// 
			this.sandBarManager1.OwnerForm = this;
			// 
			// leftSandBarDock
			// 
			resources.ApplyResources(this.leftSandBarDock, "leftSandBarDock");
			this.leftSandBarDock.Guid = new System.Guid("622f0e5a-5b1d-44b2-b75b-5499b6f7fbd9");
			this.leftSandBarDock.Manager = this.sandBarManager1;
			this.leftSandBarDock.Name = "leftSandBarDock";
			// 
			// rightSandBarDock
			// 
			resources.ApplyResources(this.rightSandBarDock, "rightSandBarDock");
			this.rightSandBarDock.Guid = new System.Guid("4200b7a9-3768-4cec-96a1-97984482c7a5");
			this.rightSandBarDock.Manager = this.sandBarManager1;
			this.rightSandBarDock.Name = "rightSandBarDock";
			// 
			// bottomSandBarDock
			// 
			resources.ApplyResources(this.bottomSandBarDock, "bottomSandBarDock");
			this.bottomSandBarDock.Guid = new System.Guid("b3ea7494-7f57-4afc-9b58-e6e431f15da6");
			this.bottomSandBarDock.Manager = this.sandBarManager1;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.graphicsPreferencesToolBar1);
			this.topSandBarDock.Controls.Add(this.toolBar2);
			this.topSandBarDock.Controls.Add(this.toolBar1);
			this.topSandBarDock.Controls.Add(this.toolBarAnimation);
			resources.ApplyResources(this.topSandBarDock, "topSandBarDock");
			this.topSandBarDock.Guid = new System.Guid("c843c7f8-ee96-403d-92ca-aafe6ce5c82d");
			this.topSandBarDock.Manager = this.sandBarManager1;
			this.topSandBarDock.Name = "topSandBarDock";
			// 
			// toolBar2
			// 
			this.toolBar2.DockLine = 1;
			this.toolBar2.Guid = new System.Guid("fa371c49-c63d-4f9a-a891-8557adf0c6ad");
			resources.ApplyResources(this.toolBar2, "toolBar2");
			this.toolBar2.Name = "toolBar2";
			// 
			// graphicsPreferencesToolBar1
			// 
			this.graphicsPreferencesToolBar1.DockLine = 1;
			this.graphicsPreferencesToolBar1.Guid = new System.Guid("523c4e79-e289-433f-ac45-490dbe64f8b5");
			resources.ApplyResources(this.graphicsPreferencesToolBar1, "graphicsPreferencesToolBar1");
			this.graphicsPreferencesToolBar1.Name = "graphicsPreferencesToolBar1";
			// 
			// toolBar1
			// 
			this.toolBar1.DockLine = 2;
			this.toolBar1.Guid = new System.Guid("18b66115-7e0f-4d02-ae81-2c4e27c13a89");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			  this.menuItemAddSEFEvent,
																			  this.buttonRemoveSEFEvent,
																			  this.buttonPlay,
																			  this.buttonStop,
																			  this.buttonReloadTextures,
																			  this.dropDownMenuImport});
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Name = "toolBar1";
			// 
			// menuItemAddSEFEvent
			// 
			this.menuItemAddSEFEvent.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																						 this.menuItemAddParticleSystem,
																						 this.menuItemAddLineParticleSystem,
																						 this.menuItemAddParticleMesh,
																						 this.menuItemAddLightning,
																						 this.menuItemAddBeam,
																						 this.menuItemAddBillboard,
																						 this.menuItemAddModel,
																						 this.menuItemAddSound,
																						 this.menuItemAddTrail,
																						 this.menuItemAddProjectedTexture,
																						 this.menuItemAddLight,
																						 this.menuItemAddGameModelEffect});
			resources.ApplyResources(this.menuItemAddSEFEvent, "menuItemAddSEFEvent");
			this.menuItemAddSEFEvent.Activate += new System.EventHandler(this.menuItemAddSEFEvent_Activate);
			// 
			// dropDownMenuImport
			// 
			this.dropDownMenuImport.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																						this.menuButtonDNISunrise,
																						this.menuButtonDNIDaytime,
																						this.menuButtonDNISunset,
																						this.menuButtonDNIMoonrise,
																						this.menuButtonDNINighttime,
																						this.menuButtonDNIMoonset,
																						this.menuButtonDNITransition,
																						this.menuButtonDNIDefault,
																						this.menuButtonDNIAll});
			resources.ApplyResources(this.dropDownMenuImport, "dropDownMenuImport");
			// 
			// menuButtonDNISunrise
			// 
			resources.ApplyResources(this.menuButtonDNISunrise, "menuButtonDNISunrise");
			this.menuButtonDNISunrise.Activate += new System.EventHandler(this.menuButtonDNISunrise_Activate);
			// 
			// menuButtonDNIDaytime
			// 
			resources.ApplyResources(this.menuButtonDNIDaytime, "menuButtonDNIDaytime");
			this.menuButtonDNIDaytime.Activate += new System.EventHandler(this.menuButtonDNIDaytime_Activate);
			// 
			// menuButtonDNISunset
			// 
			resources.ApplyResources(this.menuButtonDNISunset, "menuButtonDNISunset");
			this.menuButtonDNISunset.Activate += new System.EventHandler(this.menuButtonDNISunset_Activate);
			// 
			// menuButtonDNIMoonrise
			// 
			resources.ApplyResources(this.menuButtonDNIMoonrise, "menuButtonDNIMoonrise");
			this.menuButtonDNIMoonrise.Activate += new System.EventHandler(this.menuButtonDNIMoonrise_Activate);
			// 
			// menuButtonDNINighttime
			// 
			resources.ApplyResources(this.menuButtonDNINighttime, "menuButtonDNINighttime");
			this.menuButtonDNINighttime.Activate += new System.EventHandler(this.menuButtonDNINighttime_Activate);
			// 
			// menuButtonDNIMoonset
			// 
			resources.ApplyResources(this.menuButtonDNIMoonset, "menuButtonDNIMoonset");
			this.menuButtonDNIMoonset.Activate += new System.EventHandler(this.menuButtonDNIMoonset_Activate);
			// 
			// menuButtonDNITransition
			// 
			resources.ApplyResources(this.menuButtonDNITransition, "menuButtonDNITransition");
			this.menuButtonDNITransition.Activate += new System.EventHandler(this.menuButtonDNITransition_Activate);
			// 
			// menuButtonDNIDefault
			// 
			resources.ApplyResources(this.menuButtonDNIDefault, "menuButtonDNIDefault");
			this.menuButtonDNIDefault.Activate += new System.EventHandler(this.menuButtonDNIDefault_Activate);
			// 
			// menuButtonDNIAll
			// 
			this.menuButtonDNIAll.BeginGroup = true;
			resources.ApplyResources(this.menuButtonDNIAll, "menuButtonDNIAll");
			this.menuButtonDNIAll.Activate += new System.EventHandler(this.menuButtonDNIAll_Activate);
			// 
			// menuItemAddParticleSystem
			// 
			resources.ApplyResources(this.menuItemAddParticleSystem, "menuItemAddParticleSystem");
			this.menuItemAddParticleSystem.Activate += new System.EventHandler(this.menuItemAddParticleSystem_Activate);
			// 
			// menuItemAddLineParticleSystem
			// 
			resources.ApplyResources(this.menuItemAddLineParticleSystem, "menuItemAddLineParticleSystem");
			this.menuItemAddLineParticleSystem.Activate += new System.EventHandler(this.menuItemAddLineParticleSystem_Activate);
			// 
			// menuItemAddParticleMesh
			// 
			resources.ApplyResources(this.menuItemAddParticleMesh, "menuItemAddParticleMesh");
			this.menuItemAddParticleMesh.Activate += new System.EventHandler(this.menuItemAddParticleMesh_Activate);
			// 
			// menuItemAddLightning
			// 
			resources.ApplyResources(this.menuItemAddLightning, "menuItemAddLightning");
			this.menuItemAddLightning.Activate += new System.EventHandler(this.menuItemAddLightning_Activate);
			// 
			// menuItemAddBeam
			// 
			resources.ApplyResources(this.menuItemAddBeam, "menuItemAddBeam");
			this.menuItemAddBeam.Activate += new System.EventHandler(this.menuItemAddBeam_Activate);
			// 
			// menuItemAddBillboard
			// 
			resources.ApplyResources(this.menuItemAddBillboard, "menuItemAddBillboard");
			this.menuItemAddBillboard.Activate += new System.EventHandler(this.menuItemAddBillboard_Activate);
			// 
			// menuItemAddModel
			// 
			resources.ApplyResources(this.menuItemAddModel, "menuItemAddModel");
			this.menuItemAddModel.Activate += new System.EventHandler(this.menuItemAddModel_Activate);
			// 
			// menuItemAddSound
			// 
			resources.ApplyResources(this.menuItemAddSound, "menuItemAddSound");
			this.menuItemAddSound.Activate += new System.EventHandler(this.menuItemAddSound_Activate);
			// 
			// menuItemAddTrail
			// 
			resources.ApplyResources(this.menuItemAddTrail, "menuItemAddTrail");
			this.menuItemAddTrail.Activate += new System.EventHandler(this.menuItemAddTrail_Activate);
			// 
			// menuItemAddProjectedTexture
			// 
			resources.ApplyResources(this.menuItemAddProjectedTexture, "menuItemAddProjectedTexture");
			this.menuItemAddProjectedTexture.Activate += new System.EventHandler(this.menuItemAddProjectedTexture_Activate);
			// 
			// menuItemAddLight
			// 
			resources.ApplyResources(this.menuItemAddLight, "menuItemAddLight");
			this.menuItemAddLight.Activate += new System.EventHandler(this.menuItemAddLight_Activate);
			// 
			// menuItemAddGameModelEffect
			// 
			resources.ApplyResources(this.menuItemAddGameModelEffect, "menuItemAddGameModelEffect");
			this.menuItemAddGameModelEffect.Activate += new System.EventHandler(this.menuItemAddGameModelEffect_Activate);
			// 
			// buttonRemoveSEFEvent
			// 
			resources.ApplyResources(this.buttonRemoveSEFEvent, "buttonRemoveSEFEvent");
			this.buttonRemoveSEFEvent.Activate += new System.EventHandler(this.buttonRemoveSEFEvent_Activate);
			// 
			// buttonPlay
			// 
			this.buttonPlay.BeginGroup = true;
			resources.ApplyResources(this.buttonPlay, "buttonPlay");
			this.buttonPlay.Activate += new System.EventHandler(this.buttonPlay_Activate);
			// 
			// buttonStop
			// 
			resources.ApplyResources(this.buttonStop, "buttonStop");
			this.buttonStop.Activate += new System.EventHandler(this.buttonStop_Activate);
			// 
			// buttonReloadTextures
			// 
			this.buttonReloadTextures.BeginGroup = true;
			resources.ApplyResources(this.buttonReloadTextures, "buttonReloadTextures");
			this.buttonReloadTextures.Activate += new System.EventHandler(this.buttonReloadTextures_Activate);
			// 
			// toolBarAnimation
			// 
			this.toolBarAnimation.Guid = new System.Guid("8adc5c47-9db6-4b3e-b2de-61228206d742");
			resources.ApplyResources(this.toolBarAnimation, "toolBarAnimation");
			this.toolBarAnimation.Name = "toolBarAnimation";
			// 
			// sefGroupTreeControl
			// 
			resources.ApplyResources(this.sefGroupTreeControl, "sefGroupTreeControl");
			this.sefGroupTreeControl.Name = "sefGroupTreeControl";
			this.sefGroupTreeControl.SelectionChanged += new System.EventHandler(this.sefGroupTreeControl_SelectionChanged);
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.ShowBlueprintChangeToolbarButtons = true;
			this.propertyGrid.ShowPreview = true;
			this.propertyGrid.UndoObject = null;
			this.propertyGrid.Minimal = true;
			this.propertyGrid.ValueChanged += new NWN2Toolset.NWN2.Views.NWN2PropertyGrid.NWN2PropertyValueChangedHandler(this.propertyGrid_ValueChanged);
			// 
			// electronPanel1
			// 
			resources.ApplyResources(this.electronPanel1, "electronPanel1");
			this.electronPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.electronPanel1.Location = new System.Drawing.Point(0, 0);
			this.electronPanel1.Name = "electronPanel1";
			this.electronPanel1.Size = new System.Drawing.Size(872, 614);
			this.electronPanel1.TabIndex = 7;
			// 
			// SEFEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.sefGroupTreeControl);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.electronPanel1);
			this.Name = "SEFEditorForm";
			this.Load += new System.EventHandler(this.SEFEditorForm_Load);
			this.topSandBarDock.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Window Event Handlers

		/// <summary>
		/// Rebuilds the tree after a grid edit so labels derived from edited values stay current.
		/// </summary>
		private void propertyGrid_ValueChanged(object sender, NWN2PropertyValueChangedEventArgs args)
		{
			sefGroupTreeControl.RefreshTreeList();
		}

		/// <summary>
		/// In design mode there is no live preview scene, so setup stops before touching it.
		/// </summary>
		private void SEFEditorForm_Load(object sender, System.EventArgs e)
		{
			if (OEIShared.Utils.CommonUtils.DesignMode)
				return;

			// Binds the scene-preferences toolbar to this panel's own scene so its settings act on
			// the preview.
			toolBar2.Scene = electronPanel1.NDWindow.Scene;
			// Hides ground and sky and takes backdrop and ground colours from the toolset's
			// graphics preferences, leaving only the effect and the placeholders visible.
			electronPanel1.NDWindow.Scene.ShowGroundPlane = false;
			electronPanel1.NDWindow.Scene.ShowSky = false;
			electronPanel1.NDWindow.Scene.BackdropColor = NWN2Toolset.NWN2ToolsetPreferences.Instance.Graphics.DefaultBackdropColor;
			electronPanel1.NDWindow.Scene.GroundPlaneColor = NWN2Toolset.NWN2ToolsetPreferences.Instance.Graphics.DefaultGroundPlaneColor;
			// Keeps the preview terrain at a small 4 by 4 size.
			NWN2NetDisplayManager.Instance.UpdateTerrainSize(electronPanel1.NDWindow.Scene, new Size(4, 4));

			// The tree receives a one-element collection, so it only ever shows the edited group.
			sefGroupTreeControl.Groups = new SEFGroupCollection(new SEFGroup[] { m_cEffect });


			// The docking manager is created here rather than in InitializeComponent, because it
			// is bound to the live form.
			m_cDockingManager = new Crownwood.DotNetMagic.Docking.DockingManager(this, VisualStyle.IDE);
			m_cDockingManager.StubsShowAll = true;

			// Collection listeners only catch events added later, so the loop below subscribes to
			// the events already in the group.
			AddEffectEventHandlers();

			foreach (ISEFEvent cEvent in m_cEffect.Events)
			{
				AddEventActivationHandlers(cEvent);
			}
			{
				// Tree and property grid are wrapped as docking contents with localized titles.
				Crownwood.DotNetMagic.Docking.Content cTreeDockContent =
					m_cDockingManager.Contents.Add(sefGroupTreeControl, OEILocalization.RMManager.GetString(
						 this.GetType(), "ES_SEFEditorForm_SEFEditorForm_Load_cSEFTreeContent"));
				{
					Crownwood.DotNetMagic.Docking.Content cPropertyDockContent =
						m_cDockingManager.Contents.Add(propertyGrid, OEILocalization.RMManager.GetString(
							 this.GetType(), "ES_SEFEditorForm_SEFEditorForm_Load_cPropertyContent"));
					// Docks the tree on the left and fixes that zone's width at 250.
					m_cLeftDock = m_cDockingManager.AddContentWithState(
						cTreeDockContent, Crownwood.DotNetMagic.Docking.State.DockLeft);
					m_cLeftDock.ParentZone.Width = 250;
					// Puts the property grid in the same left zone at index 1, after the tree.
					m_cDockingManager.AddContentToZone(
						cPropertyDockContent, m_cLeftDock.ParentZone, 1);

					{
						// Two creature instances, both with appearance row 6, serve as source and
						// target for the effect preview.
						NWN2CreatureInstance cDummy1 = new NWN2CreatureInstance();
						{
							NWN2CreatureInstance cDummy2 = new NWN2CreatureInstance();

							cDummy1.AppearanceType.Row = 6;
							cDummy2.AppearanceType.Row = 6;
							m_cDummy1 = cDummy1;
							m_cDummy2 = cDummy2;
							// Both display objects are created in this panel's scene with the same
							// final argument of 0.
							m_cDummyNDO1 = NWN2NetDisplayManager.Instance.CreateNDOForInstance(cDummy1,
														 electronPanel1.NDWindow.Scene, 0);
							m_cDummyNDO2 = NWN2NetDisplayManager.Instance.CreateNDOForInstance(cDummy2,
														 electronPanel1.NDWindow.Scene, 0);
							// The placeholders stand at (100,105,0) and (100,95,0), 10 units apart
							// along Y and centred on (100,100,0), the point the camera later
							// focuses on.
							m_cDummyNDO1.Position = new Vector3(100, 105, 0);
							m_cDummyNDO2.Position = new Vector3(100, 95, 0);
							// Turns the first placeholder half a turn (pi radians) about Z.
							m_cDummyNDO1.Orientation = RHQuaternion.RotationZ(3.141592654f);
							// Pushes the new position and orientation through the display manager
							// as temporary changes, so the scene shows them.
							NWN2NetDisplayManager.Instance.MoveObjects(
								 new NetDisplayObjectCollection(new object[] { m_cDummyNDO1 }), ChangeType.Temporary, false, (Vector3)m_cDummyNDO1.Position);
							NWN2NetDisplayManager.Instance.RotateObjects(
								 new NetDisplayObjectCollection(new object[] { m_cDummyNDO1 }), ChangeType.Temporary, m_cDummyNDO1.Orientation);
							NWN2NetDisplayManager.Instance.MoveObjects(
								 new NetDisplayObjectCollection(new object[] { m_cDummyNDO2 }), ChangeType.Temporary, false, (Vector3)m_cDummyNDO2.Position);
							electronPanel1.FocusOn(new Vector3(100, 100, 0));
							// Binds the effect to the placeholders as its first and second
							// objects.
							m_cEffect.FirstObject = m_cDummyNDO1;
							m_cEffect.SecondObject = m_cDummyNDO2;
							// The animation toolbar follows the scene's selection.
							toolBarAnimation.Selection = electronPanel1.NDWindow.Scene.Selection;
						}
					}
				}
			}
		}

		/// <summary>
		/// Subscribes to insert, remove and clear notifications on the group's event list so
		/// per-event handlers follow membership.
		/// </summary>
		private void AddEffectEventHandlers()
		{
			m_cEffect.Events.Inserted += new OEICollectionWithEvents.ChangeHandler(HandleEventInserted);
			m_cEffect.Events.Removed += new OEICollectionWithEvents.ChangeHandler(HandleEventRemoved);
			m_cEffect.Events.Clearing += new OEICollectionWithEvents.ClearHandler(HandleEventsClearing);
		}

		/// <summary>
		/// Undoes AddEffectEventHandlers. Unsubscribing with a new delegate works because C#
		/// delegates for the same instance method compare equal.
		/// </summary>
		private void RemoveEffectEventHandlers()
		{
			m_cEffect.Events.Inserted -= new OEICollectionWithEvents.ChangeHandler(HandleEventInserted);
			m_cEffect.Events.Removed -= new OEICollectionWithEvents.ChangeHandler(HandleEventRemoved);
			m_cEffect.Events.Clearing -= new OEICollectionWithEvents.ClearHandler(HandleEventsClearing);
		}

		/// <summary>
		/// Attaches trigger and end listeners to one event; HandleEventRemoved and
		/// HandleEventsClearing detach the same pair.
		/// </summary>
		private void AddEventActivationHandlers(ISEFEvent cEvent)
		{
			cEvent.Triggered += new EventHandler(HandleEventTriggered);
			cEvent.Ended += new EventHandler(HandleEventEnded);
		}

		/// <summary>
		/// Treats the inserted item as an ISEFEvent and gives it the same listeners that Load gave
		/// the existing events.
		/// </summary>
		private void HandleEventInserted(OEICollectionWithEvents cList, int index, object value)
		{
			AddEventActivationHandlers(value as ISEFEvent);
		}

		/// <summary>
		/// Detaches the listeners from an event that has left the list.
		/// </summary>
		private void HandleEventRemoved(OEICollectionWithEvents cList, int index, object value)
		{
			ISEFEvent cEvent = value as ISEFEvent;

			cEvent.Triggered -= new EventHandler(HandleEventTriggered);
			cEvent.Ended -= new EventHandler(HandleEventEnded);
		}

		/// <summary>
		/// Walks the list it is handed, so it relies on the events still being present when
		/// Clearing fires.
		/// </summary>
		private void HandleEventsClearing(OEICollectionWithEvents cList)
		{
			foreach (ISEFEvent cEvent in cList)
			{
				cEvent.Triggered -= new EventHandler(HandleEventTriggered);
				cEvent.Ended -= new EventHandler(HandleEventEnded);
			}
		}

		/// <summary>
		/// Subscribed for each event but takes no action on trigger or end.
		/// </summary>
		private void HandleEventTriggered(object sender, EventArgs e)
		{
			// no-op
		}

		private void HandleEventEnded(object sender, EventArgs e)
		{
			// no op
		}

		private void menuItemAddSEFEvent_Activate(object sender, System.EventArgs e)
		{
			// Opens the drop-down of event kinds; the chosen item's own handler then does the add.
			menuItemAddSEFEvent.Show();
		}

		/// <summary>
		/// Adding to Events raises Inserted, so HandleEventInserted hooks the new event. The same
		/// pattern holds for each add handler below, which differ only in the event type created.
		/// </summary>
		private void menuItemAddParticleSystem_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFParticleSystem());
			Dirty = true;
		}

		private void menuItemAddLineParticleSystem_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFLineParticleSystem());
			Dirty = true;
		}

		private void menuItemAddParticleMesh_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFParticleMesh());
			Dirty = true;
		}

		private void menuItemAddLightning_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFLightning());
			Dirty = true;
		}

		private void menuItemAddBeam_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFBeam());
			Dirty = true;
		}

		private void menuItemAddBillboard_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFBillboard());
			Dirty = true;
		}

		private void menuItemAddModel_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFModel());
			Dirty = true;
		}

		private void menuItemAddSound_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFSound());
			Dirty = true;
		}

		private void menuItemAddTrail_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFTrail());
			Dirty = true;
		}

		private void menuItemAddProjectedTexture_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFProjectedTexture());
			Dirty = true;
		}

		private void menuItemAddLight_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFLight());
			Dirty = true;
		}

		private void menuItemAddGameModelEffect_Activate(object sender, System.EventArgs e)
		{
			m_cEffect.Events.Add(new SEFGameModelEffect());
			Dirty = true;
		}

		private void buttonRemoveSEFEvent_Activate(object sender, System.EventArgs e)
		{
			// Removes only selected items that are SEFEvent and skips anything else selected, such
			// as the group node.
			foreach (object gameObject in sefGroupTreeControl.Selection)
			{
				if (gameObject is SEFEvent)
				{
					SEFEvent evt = gameObject as SEFEvent;
					m_cEffect.Events.Remove(evt);
				}
			}
			// Set even when the selection held no events and nothing was removed.
			Dirty = true;
		}

		private void buttonPlay_Activate(object sender, System.EventArgs e)
		{
			// Ends any update in progress before the manager's groups are replaced with just this
			// group and updating restarts.
			electronPanel1.NDWindow.Scene.SpecialEffectsManager.EndUpdating();
			electronPanel1.NDWindow.Scene.SpecialEffectsManager.Groups.Clear();
			electronPanel1.NDWindow.Scene.SpecialEffectsManager.Groups.Add(m_cEffect);
			electronPanel1.NDWindow.Scene.SpecialEffectsManager.BeginUpdating();
		}

		private void buttonStop_Activate(object sender, System.EventArgs e)
		{
			// Stops updating but leaves the group registered; the next Play clears and re-adds it.
			electronPanel1.NDWindow.Scene.SpecialEffectsManager.EndUpdating();
		}

		private void buttonReloadTextures_Activate(object sender, System.EventArgs e)
		{
			// Reloads textures for every object in the preview scene, the placeholders included.
			foreach (NetDisplayObject ndo in electronPanel1.NDWindow.Scene.Objects)
			{
				NetDisplayManager.Instance.ReloadTextures(ndo);
			}
		}

		private void sefGroupTreeControl_SelectionChanged(object sender, System.EventArgs e)
		{
			// The grid edits exactly what is selected in the tree, including several items at
			// once.
			propertyGrid.SelectedObjects = sefGroupTreeControl.Selection;
		}

		#endregion

		private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// either a name or a type changed.  Reset the tree list.
			sefGroupTreeControl.RefreshTreeList();
		}

		/// <summary>
		/// Each day/night menu handler forwards its own stage type to ImportSingleDayNightStage.
		/// </summary>
		private void menuButtonDNISunrise_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Sunrise);
		}

		private void menuButtonDNIDaytime_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Daytime);
		}

		private void menuButtonDNISunset_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Sunset);
		}

		private void menuButtonDNIMoonrise_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Moonrise);
		}

		private void menuButtonDNINighttime_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Nighttime);
		}

		private void menuButtonDNIMoonset_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Moonset);
		}

		private void menuButtonDNITransition_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Transition);
		}

		private void menuButtonDNIDefault_Activate(object sender, System.EventArgs e)
		{
			ImportSingleDayNightStage(DayNightStageType.Default);
		}

		private void menuButtonDNIAll_Activate(object sender, System.EventArgs e)
		{
			// Imports a whole day/night set, updating each scene stage that has a matching element
			// in the chosen file.
			OpenFileDialog cDialog = new OpenFileDialog();
			// Get Path

			string sLightingPresetPath = Path.Combine(OEIShared.IO.ResourceManager.Instance.BaseDirectory, "NWN2Toolset\\LightingPresets");
			// Creates the presets folder under the resource base directory if missing, so the
			// dialog can open there.
			if (!Directory.Exists(sLightingPresetPath))
			{
				Directory.CreateDirectory(sLightingPresetPath);
			}
			{
				cDialog.InitialDirectory = sLightingPresetPath;
				cDialog.Filter = "Day/Night Set Files (*.DayNightSet)|*.DayNightSet";
				// Cancelling leaves all stages unchanged.
				if (cDialog.ShowDialog() != DialogResult.OK)
					return;

				// Load the file onto an XmlDocument
				{
					XmlDocument cDayNightSet = new XmlDocument();
					// With no resolver, external resources named in the file are not fetched while
					// loading.
					cDayNightSet.XmlResolver = null;
					cDayNightSet.Load(cDialog.FileName);
					foreach (DayNightStage cStage in electronPanel1.NDWindow.Scene.DayNightCycleStages)
					{
						// Each stage's element is looked up by the stage enum's name. For a Sunset
						// stage, the first child of the root named Sunset is used; a stage with no
						// such element keeps its current settings.
						string sStage = ((DayNightStageType)cStage.Stage).ToString();
						XmlElement xmlStage = cDayNightSet.DocumentElement[sStage];
						if (xmlStage != null)
						{
							cStage.LoadFromXML(cDayNightSet, xmlStage);
						}
					}
				}
			}
		}

		private void ImportSingleDayNightStage(DayNightStageType eStageType)
		{
			// Indexes the scene's stages by the enum's integer value, so stage order in the scene
			// must match the enum's order.
			DayNightStage cStage = electronPanel1.NDWindow.Scene.DayNightCycleStages[(int)eStageType];

			OpenFileDialog cDialog = new OpenFileDialog();
			cDialog.Filter = "Day/Night Stage Files (*.DayNightStage)|*.DayNightStage";
			if (cDialog.ShowDialog() != DialogResult.OK)
				return;

			// The stage is loaded only after the user confirms a file; cancelling leaves it
			// untouched.
			cStage.LoadFromXML(cDialog.FileName);
		}



		#region IDesignHandler Members

		/// <summary>
		/// Backs the dirty flag that the add and remove handlers raise.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return m_bDirty;
			}
			set
			{
				m_bDirty = value;
			}
		}
		#endregion
	}
}

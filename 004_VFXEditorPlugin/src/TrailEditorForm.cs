/*
 * Shows one trail display object, passed to the constructor, in a 3D preview panel beside a
 * property grid. When the preview panel loads, it builds a dummy creature holding an item in its
 * right hand, places it at the origin turned half a turn about Z, then adds the trail to the scene
 * and the grid. The form's Load handler binds the scene toolbar and the animation toolbar to that
 * panel's scene and selection. Toolbar buttons re-add the trail or reload textures, and closing
 * closes the panel's window. The clipboard and save members do nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using OEIShared.UI;
using OEIShared.IO;
using OEIShared.NetDisplay;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2;

//This is the gui


namespace VFXEditorPlugin
{
	/// <summary>
	/// Viewer window for editing a trail visual effect.
	/// </summary>
	public partial class TrailEditorForm : System.Windows.Forms.Form, INWN2Viewer, IDisposable, IClipboardSupport
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Splitter splitter1;
		private NWN2PropertyGrid propertyGridTrail;
		private Panel panelRight;
		private TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem buttonReset;
		private ElectronPanel electronPanel1;
		private TD.SandBar.ButtonItem buttonReloadTextures;
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.StatusBar statusBar1;
		private TD.SandBar.StatusBarItem statusBarItem1;
		private NWN2Toolset.NWN2.UI.ScenePreferencesToolBar toolBar2;
		private OEIShared.UI.AnimationToolbar toolBarAnimation;
		private TD.SandBar.ComboBoxItem comboBoxItem1;
		private TD.SandBar.ComboBoxItem comboBoxItem2;
		private TD.SandBar.ComboBoxItem comboBoxItem3;
		private TD.SandBar.ComboBoxItem comboBoxItem4;
		private TD.SandBar.ToolBar toolBarTrail;
		private TD.SandBar.ComboBoxItem comboBoxTrailPiece;
		private TD.SandBar.ButtonItem buttonSetTrailInstance;
		/// <summary>
		/// The trail being edited. It is returned as both ViewedResource and UndoAssociatedObject
		/// and is removed and re-added by the reset button.
		/// </summary>
		private NetDisplayObject m_cTrail;
		private NetDisplayObject m_cDummyCreatureNDO;
		/// <summary>
		/// The dummy creature, its item and their display objects are filled in only by
		/// CreateDummyCreature.
		/// </summary>
		private INWN2Instance m_cDummyCreature;
		private INWN2Instance m_cDummyItem;
		private TD.SandBar.ComboBoxItem comboBoxItem5;
		private TD.SandBar.ComboBoxItem comboBoxItem6;	

		private NetDisplayObject m_cDummyItemNDO;

		public TrailEditorForm(NetDisplayObject cTrail)
		{
			m_cTrail = cTrail;
			InitializeComponent();

			// Set after InitializeComponent, because the grid is created there and is null before
			// it.
			this.propertyGridTrail.Minimal = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		public object ViewedResource 
		{
			get
			{
				return m_cTrail;
			}
		}

		public object UndoAssociatedObject
		{
			get
			{
				return this.m_cTrail;
			}
		}
		/// <summary>
		/// Ignores bAttemptToSave, since nothing here is saved, closes the panel's window and
		/// always reports that closing may go on.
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
		/// Returns rollingResult unchanged, so this viewer never alters the combined save answer.
		/// </summary>
		public OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult rollingResult)
		{
			return rollingResult;
		}

		#region IDisposable Members

		/// <summary>
		/// The explicit interface member forwards to Dispose(true), which disposes the designer
		/// components.
		/// </summary>
		void IDisposable.Dispose()
		{
			this.Dispose(true);
		}

		#endregion

		#region IClipboardSupport Members

	
		/// <summary>
		/// CanCopy, CanPaste and CanCut all return false, matching Copy, Paste and Cut, which do
		/// nothing.
		/// </summary>
		public bool CanCopy
		{
			get
			{
				return false;
			}
		}

		public void Copy()
		{		
		}

		public bool CanPaste
		{
			get
			{
				return false;
			}
		}

		public void Cut()
		{		
		}

		public bool CanCut
		{
			get
			{
				return false;
			}
		}

		public void Paste()
		{		
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrailEditorForm));
			this.comboBoxItem5 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem6 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem3 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem4 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem1 = new TD.SandBar.ComboBoxItem();
			this.comboBoxItem2 = new TD.SandBar.ComboBoxItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.propertyGridTrail = new NWN2Toolset.NWN2.Views.NWN2PropertyGrid();
			this.panelRight = new System.Windows.Forms.Panel();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.buttonReset = new TD.SandBar.ButtonItem();
			this.buttonReloadTextures = new TD.SandBar.ButtonItem();
			this.electronPanel1 = new OEIShared.UI.ElectronPanel();
			this.sandBarManager1 = new TD.SandBar.SandBarManager();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.toolBar2 = new NWN2Toolset.NWN2.UI.ScenePreferencesToolBar();
			this.toolBarAnimation = new OEIShared.UI.AnimationToolbar();
			this.toolBarTrail = new TD.SandBar.ToolBar();
			this.comboBoxTrailPiece = new TD.SandBar.ComboBoxItem();
			this.buttonSetTrailInstance = new TD.SandBar.ButtonItem();			
			this.statusBar1 = new TD.SandBar.StatusBar();
			this.statusBarItem1 = new TD.SandBar.StatusBarItem();
			this.panelRight.SuspendLayout();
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
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// propertyGridTrail
			// 
			resources.ApplyResources(this.propertyGridTrail, "propertyGridTrail");
			this.propertyGridTrail.Name = "propertyGridTrail";
			// 
			// panelRight
			// 
			this.panelRight.Controls.Add(this.propertyGridTrail);
			resources.ApplyResources(this.panelRight, "panelRight");
			this.panelRight.Name = "panelRight";
			// 
			// toolBar1
			// 
			this.toolBar1.DockLine = 1;
			this.toolBar1.Guid = new System.Guid("3bd893df-c454-44d8-8a2a-da7b8b9e3c53");
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			   this.buttonReset,
																			   this.buttonReloadTextures});
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.Name = "toolBar1";
			// 
			// buttonReset
			// 
			resources.ApplyResources(this.buttonReset, "buttonReset");
			this.buttonReset.Activate += new System.EventHandler(this.buttonReset_Activate);
			// 
			// buttonReloadTextures
			// 
			resources.ApplyResources(this.buttonReloadTextures, "buttonReloadTextures");
			this.buttonReloadTextures.Activate += new System.EventHandler(this.buttonReloadTextures_Activate);
			// 
			// electronPanel1
			// 
			resources.ApplyResources(this.electronPanel1, "electronPanel1");
			this.electronPanel1.Name = "electronPanel1";
			this.electronPanel1.Load += new System.EventHandler(this.electronPanel1_Load);
			// 
			// sandBarManager1
			// 
			this.sandBarManager1.OwnerForm = this;
			// 
			// leftSandBarDock
			// 
			resources.ApplyResources(this.leftSandBarDock, "leftSandBarDock");
			this.leftSandBarDock.Guid = new System.Guid("2184f8c0-1b00-44e0-bd79-e30a86e6bc81");
			this.leftSandBarDock.Manager = this.sandBarManager1;
			this.leftSandBarDock.Name = "leftSandBarDock";
			// 
			// rightSandBarDock
			// 
			resources.ApplyResources(this.rightSandBarDock, "rightSandBarDock");
			this.rightSandBarDock.Guid = new System.Guid("bfb157b0-6757-4a13-930e-1cde8792d28a");
			this.rightSandBarDock.Manager = this.sandBarManager1;
			this.rightSandBarDock.Name = "rightSandBarDock";
			// 
			// bottomSandBarDock
			// 
			resources.ApplyResources(this.bottomSandBarDock, "bottomSandBarDock");
			this.bottomSandBarDock.Guid = new System.Guid("8cef2dc9-f3c5-4b1e-86e9-9fb725976b44");
			this.bottomSandBarDock.Manager = this.sandBarManager1;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.toolBar2);
			this.topSandBarDock.Controls.Add(this.toolBar1);
			this.topSandBarDock.Controls.Add(this.toolBarAnimation);			
			this.topSandBarDock.Controls.Add(this.toolBarTrail);
			resources.ApplyResources(this.topSandBarDock, "topSandBarDock");
			this.topSandBarDock.Guid = new System.Guid("5b95732f-f622-45d6-99f7-ddf74ac1338f");
			this.topSandBarDock.Manager = this.sandBarManager1;
			this.topSandBarDock.Name = "topSandBarDock";
			// 
			// toolBar2
			// 
			this.toolBar2.DockLine = 1;
			this.toolBar2.Guid = new System.Guid("914656ac-4c7f-4367-bae3-f40760ab8694");
			resources.ApplyResources(this.toolBar2, "toolBar2");
			this.toolBar2.Name = "toolBar2";
			this.toolBar2.Scene = null;
			// 
			// toolBarAnimation
			// 
			this.toolBarAnimation.Guid = new System.Guid("88d6db36-90d3-4829-b682-164fb9e3f65d");
			this.toolBarAnimation.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					  this.comboBoxItem5,																					  
																					  this.comboBoxItem6,
																					  this.comboBoxItem3,
																					  this.comboBoxItem4,
																					  this.comboBoxItem1,
																					  this.comboBoxItem2});
			resources.ApplyResources(this.toolBarAnimation, "toolBarAnimation");
			this.toolBarAnimation.Loop = true;
			this.toolBarAnimation.Name = "toolBarAnimation";
			this.toolBarAnimation.Selection = null;
			// 
			// toolBarTrail
			// 
			this.toolBarTrail.DockLine = 2;
			this.toolBarTrail.Guid = new System.Guid("490064f5-6a60-4872-8bf3-37f2b8fd9f23");
			this.toolBarTrail.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
			                                                                   	this.comboBoxTrailPiece,
			                                                                   	this.buttonSetTrailInstance
			                                                                   });
			resources.ApplyResources(this.toolBarTrail, "toolBarTrail");
			this.toolBarTrail.Name = "toolBarTrail";
			// 
			// comboBoxTrailPiece
			// 
			this.comboBoxTrailPiece.ControlHeight = 21;
			this.comboBoxTrailPiece.MinimumControlWidth = 200;
			resources.ApplyResources(this.comboBoxTrailPiece, "comboBoxTrailPiece");
			// 
			// buttonSetTrailInstance
			// 
			resources.ApplyResources(this.buttonSetTrailInstance, "buttonSetTrailInstance");
			this.buttonSetTrailInstance.Activate += new System.EventHandler(this.buttonSetTrailInstance_Activate);
			// 
			// statusBar1
			// 
			resources.ApplyResources(this.statusBar1, "statusBar1");
			this.statusBar1.Guid = new System.Guid("388e0bbb-c3f3-4fcc-8f3c-4ac3b0779ffa");
			this.statusBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.statusBarItem1});
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.OwnerForm = this;
			// 
			// statusBarItem1
			// 
			this.statusBarItem1.Stretch = true;
			// 
			// TrailEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.electronPanel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.statusBar1);
			this.Name = "TrailEditorForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TrailEditorForm_Closing);
			this.Load += new System.EventHandler(this.TrailEditorForm_Load);
			this.panelRight.ResumeLayout(false);
			this.topSandBarDock.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void TrailEditorForm_Load(object sender, System.EventArgs e)
		{
			// Both toolbars are created with no scene or selection in InitializeComponent and get
			// them here from the panel's window.
			this.toolBar2.Scene = this.electronPanel1.NDWindow.Scene;
			this.toolBarAnimation.Selection = this.electronPanel1.NDWindow.Scene.Selection;					

		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(!NWN2NetDisplayManager.Instance.Connected)
			{
				e.Graphics.Clear(Color.Black);
			}
		}

		
		private void buttonSetTrailInstance_Activate(object sender, System.EventArgs e)
		{
			
		}

		private void TrailEditorForm_Closing(object sender, CancelEventArgs e)
		{
			electronPanel1.CloseWindow();
		}

		private void electronPanel1_Load(object sender, System.EventArgs e)
		{
			// The panel has its scene now: the dummy creature is placed, the trail is shown in the
			// scene and its properties in the grid.
			CreateDummyCreature();
			// The trail is added after the dummy creature, so both are in the same scene.
			electronPanel1.NDWindow.Scene.Objects.Add(m_cTrail);
			propertyGridTrail.SelectedObjects = new object[] { m_cTrail };
		}

		private void buttonReset_Activate(object sender, System.EventArgs e)
		{
			// Restarts the preview by putting the trail into the scene again.
			electronPanel1.NDWindow.Scene.Objects.Remove(m_cTrail);
			electronPanel1.NDWindow.Scene.Objects.Add(m_cTrail);
		}

		private void buttonReloadTextures_Activate(object sender, System.EventArgs e)
		{
			// Goes over every object in the scene, the dummy creature and the trail included.
			foreach(NetDisplayObject ndo in electronPanel1.NDWindow.Scene.Objects)
			{
				NetDisplayManager.Instance.ReloadTextures(ndo);
			}
		}

		//This is the game world creature used in the creature attached visual editor
		private void CreateDummyCreature()
		{
			NWN2CreatureInstance newCreature = new NWN2CreatureInstance();
			newCreature.AppearanceType.Row = 6;

			NWN2ItemInstance newItemInstance = new NWN2ItemInstance();
			newItemInstance.BaseItem.Row = 1;
			newItemInstance.ModelPart1 = (byte)1;
			newItemInstance.ModelPart2 = (byte)1;
			newItemInstance.ModelPart3 = (byte)1;

			m_cDummyItem = newItemInstance;

			// The right-hand slot gets a new inventory item wrapper first, and the next statement
			// puts the item instance inside it.
			newCreature.EquippedItems[ NWN2Game.InventorySlot.RHand ].Item = new NWN2Toolset.NWN2.Data.Templates.NWN2InstanceInventoryItem();

			(newCreature.EquippedItems[ NWN2Game.InventorySlot.RHand ].Item as NWN2Toolset.NWN2.Data.Templates.NWN2InstanceInventoryItem).Item = newItemInstance;

			m_cDummyCreature = newCreature;

			// The creature's display object is created in the panel's scene.
			m_cDummyCreatureNDO = NWN2NetDisplayManager.Instance.CreateNDOForInstance( newCreature, electronPanel1.NDWindow.Scene, 0 );


			// Called with the Items change type after the item is equipped. The item's display
			// object is then found by using the item instance as its tag.
			NWN2NetDisplayManager.Instance.HandleAppearanceChange( newCreature, NWN2Toolset.NWN2.Data.Templates.AppearanceChangeType.Items );

			m_cDummyItemNDO = OEIShared.NetDisplay.NetDisplayManager.Instance.Objects.GetObjectByTag( m_cDummyItem );

			// The creature sits at the origin, rotated by pi (half a turn) about Z.
			m_cDummyCreatureNDO.Position = new Microsoft.DirectX.Vector3( 0, 0, 0 );
			m_cDummyCreatureNDO.Orientation = OEIShared.OEIMath.RHQuaternion.RotationZ( (float)Math.PI );

			// MoveObjects and RotateObjects receive the same position and orientation that were
			// just assigned to the display object.
			NWN2NetDisplayManager.Instance.MoveObjects(new NetDisplayObjectCollection( m_cDummyCreatureNDO ),  OEIShared.NetDisplay.ChangeType.Local, false,  m_cDummyCreatureNDO.Position);
			NWN2NetDisplayManager.Instance.RotateObjects(new NetDisplayObjectCollection( m_cDummyCreatureNDO ), OEIShared.NetDisplay.ChangeType.Local, m_cDummyCreatureNDO.Orientation);
			
		}

	}
}

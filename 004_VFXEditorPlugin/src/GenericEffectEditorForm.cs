/*
 * Hosts an editor window for a single NetDisplayObject effect: a viewport panel shows the effect
 * inside its scene, and a property grid beside it edits the same object. The constructor stores
 * the effect, and the viewport's Load handler later adds it to the scene and binds the grid. The
 * form's Load handler then connects the scene preferences toolbar and the animation toolbar to
 * that viewport scene. Closing the form, or closing it through INWN2Viewer, closes the viewport
 * window. Clipboard members report false and do nothing, and saving passes the caller's result
 * straight through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using OEIShared.NetDisplay;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.UI;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset;

namespace VFXEditorPlugin
{
	public partial class GenericEffectEditorForm : System.Windows.Forms.Form, INWN2Viewer, IDisposable, IClipboardSupport
	{
        public GenericEffectEditorForm(NetDisplayObject cGenericEffect)
        {
            // The field must be set before the viewport's Load handler runs, because that handler
            // adds it to the scene and selects it in the grid.
            m_cGenericEffect = cGenericEffect;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This property and UndoAssociatedObject both return the same edited effect, so the
        /// toolset ties this viewer and its undo history to that object.
        /// </summary>
        public object ViewedResource
        {
            get
            {
                return m_cGenericEffect;
            }
        }

        public object UndoAssociatedObject
        {
            get
            {
                return m_cGenericEffect;
            }
        }

        /// <summary>
        /// Returns true whatever bAttemptToSave is, so nothing is saved and the close is never
        /// refused.
        /// </summary>
        bool INWN2Viewer.Close(bool bAttemptToSave)
        {
            electronPanel1.CloseWindow();
            return true;
        }

        public void OnViewerFocused()
        {
        }

        public OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult rollingResult)
        {
            // There is nothing of this viewer's own to save, so the caller's rolling result is
            // returned unchanged.
            return rollingResult;
        }

        void IDisposable.Dispose()
        {
            // Routes the interface call to Dispose(true) so the designer components are released
            // as well.
            Dispose(true);
        }

        public bool CanCopy { get { return false; } }
        public void Copy() { }

        public bool CanPaste { get { return false; } }
        public void Cut() { }

        public bool CanCut { get { return false; } }
        public void Paste() { }

		private System.ComponentModel.Container components;
        private Splitter splitter1;
        private NWN2PropertyGrid propertyGridGenericEffect;
        private Panel panelRight;
        private ElectronPanel electronPanel1;
        private TD.SandBar.ToolBar toolBar1;
        private TD.SandBar.ButtonItem buttonReset;
        private TD.SandBar.ButtonItem buttonReloadTextures;
        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.StatusBar statusBar1;
        private TD.SandBar.StatusBarItem statusBarItem1;
        private ScenePreferencesToolBar toolBar2;
        private AnimationToolbar toolBarAnimation;
        private NetDisplayObject m_cGenericEffect;

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericEffectEditorForm));
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.propertyGridGenericEffect = new NWN2Toolset.NWN2.Views.NWN2PropertyGrid();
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
            this.statusBar1 = new TD.SandBar.StatusBar();
            this.statusBarItem1 = new TD.SandBar.StatusBarItem();
            this.panelRight.SuspendLayout();
            this.topSandBarDock.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // propertyGridGenericEffect
            // 
            resources.ApplyResources(this.propertyGridGenericEffect, "propertyGridGenericEffect");
            this.propertyGridGenericEffect.Name = "propertyGridGenericEffect";
            this.propertyGridGenericEffect.Minimal = true;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.propertyGridGenericEffect);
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
            this.topSandBarDock.Controls.Add(this.toolBar1);
            this.topSandBarDock.Controls.Add(this.toolBar2);
            this.topSandBarDock.Controls.Add(this.toolBarAnimation);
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
            resources.ApplyResources(this.toolBarAnimation, "toolBarAnimation");
            this.toolBarAnimation.Loop = true;
            this.toolBarAnimation.Name = "toolBarAnimation";
            this.toolBarAnimation.Selection = null;
            // 
            // statusBar1
            // 
            resources.ApplyResources(this.statusBar1, "statusBar1");
            this.statusBar1.Guid = new System.Guid("388e0bbb-c3f3-4fcc-8f3c-4ac3b0779ffa");
            this.statusBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.statusBarItem1});
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.OwnerForm = this;
            this.statusBarItem1.Stretch = true;
            // 
            // GenericEffectEditorForm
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
            this.Name = "GenericEffectEditorForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GenericEffectEditorForm_Closing);
            this.Load += new System.EventHandler(this.GenericEffectEditorForm_Load);
            this.panelRight.ResumeLayout(false);
            this.topSandBarDock.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void GenericEffectEditorForm_Load(object sender, EventArgs e)
        {
            // Both toolbars were left without a scene or selection in InitializeComponent. This
            // assumes the viewport's NDWindow already has a scene by the time the form loads.
            toolBar2.Scene = electronPanel1.NDWindow.Scene;
            toolBarAnimation.Selection = electronPanel1.NDWindow.Scene.Selection;
        }

        private void GenericEffectEditorForm_Closing(object sender, CancelEventArgs e)
        {
            electronPanel1.CloseWindow();
        }

        private void electronPanel1_Load(object sender, EventArgs e)
        {
            // The effect is shown in the viewport's scene and its properties in the grid.
            electronPanel1.NDWindow.Scene.Objects.Add(m_cGenericEffect);
            propertyGridGenericEffect.SelectedObjects = new object[] { m_cGenericEffect };
        }

        private void buttonReset_Activate(object sender, EventArgs e)
        {
            // Restarts the preview by putting the effect into the scene again.
            electronPanel1.NDWindow.Scene.Objects.Remove(m_cGenericEffect);
            electronPanel1.NDWindow.Scene.Objects.Add(m_cGenericEffect);
        }

        private void buttonReloadTextures_Activate(object sender, EventArgs e)
        {
            // Textures are reloaded for every object in the scene, not just for the edited effect.
            foreach (NetDisplayObject cObject in electronPanel1.NDWindow.Scene.Objects)
            NetDisplayManager.Instance.ReloadTextures(cObject);
        }
    }
}

/*
 * Hosts a tabbed editor window for visual-effect resources: special effect groups and several
 * display-object kinds such as particle systems, lightning, beams, billboards and trails. The New
 * and Open menu handlers create or load a resource, and ShowResources wraps it in an editor form
 * placed as a tab page. Each handler then finds the new viewer by resource identity and records
 * its file path in m_cViewerToFilename, with an empty string for unsaved work. Save and Save As
 * read that map, write the viewed resource as XML and retitle the tab. Closing a tab from the
 * menu, from the tab's close button or when the form closes goes through CloseTabPage, which
 * prompts to save and then closes and disposes the viewer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;

namespace VFXEditorPlugin
{
	/// <summary>
	/// Summary description for VFXEditorForm.
	/// </summary>
	public class VFXEditorForm : System.Windows.Forms.Form
	{
        #region - Designer Controls -
        /// <summary>
        /// Designer-created docking bars, menus and tab area; InitializeComponent builds them and
        /// wires their events to the handlers below.
        /// </summary>
        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.MenuBar menuBar1;
        /// <summary>
        /// Holds the editor tab pages, possibly split over several leaves; every viewer lookup
        /// walks its leaves in order with FirstLeaf and NextLeaf.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabbedGroups tabbedGroups;
        private NWN2Toolset.NWN2.UI.GraphicsPreferencesToolBar graphicsPreferencesToolBar1;
        private TD.SandBar.MenuButtonItem menuFileNew;
        private TD.SandBar.MenuButtonItem menuFileOpen;
        private TD.SandBar.MenuButtonItem menuFileSave;
        private TD.SandBar.MenuButtonItem menuFileSaveAs;
        private TD.SandBar.MenuButtonItem menuFileExit;
        private TD.SandBar.MenuButtonItem menuEditCut;
        private TD.SandBar.MenuButtonItem menuEditCopy;
        private TD.SandBar.MenuButtonItem menuEditPaste;
        private TD.SandBar.MenuButtonItem menuFileNewParticleSystem;
        private TD.SandBar.MenuButtonItem menuFileNewLightning;
        private TD.SandBar.MenuButtonItem menuFileNewBeam;
        private TD.SandBar.MenuButtonItem menuFileNewSpecialEffectFile;
        private TD.SandBar.MenuBarItem menuFile;
        private TD.SandBar.MenuBarItem menuEdit;
        private TD.SandBar.MenuButtonItem menuEditUndo;
        private TD.SandBar.MenuButtonItem menuEditRedo;
        private TD.SandBar.MenuButtonItem menuFileNewLineParticleSystem;
        private TD.SandBar.MenuButtonItem menuFileNewBillboard;
        private TD.SandBar.MenuButtonItem menuFileNewTrail;
        private TD.SandBar.MenuButtonItem menuFileClose;
        /// <summary>
        /// Only Dispose reads this container, and it disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion

        /// <summary>
        /// Maps each viewer to the path it was opened from or last saved to. An empty string marks
        /// a resource never saved, which makes Save fall through to the Save As dialog.
        /// </summary>
        private System.Collections.Hashtable m_cViewerToFilename = new System.Collections.Hashtable();

		/// <summary>
		/// Only builds the controls; the tab area starts with no editor pages until a New or Open
		/// handler adds one.
		/// </summary>
		public VFXEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        #region Control Initializing & Disposing
		/// <summary>
		/// Standard dispose pattern: the component container is released only on an explicit
		/// dispose, while the base form cleanup runs in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds the menus, docks and tab area, applies text and layout from the form's resource
        /// file, and hooks Activate, BeforePopup, page and closing events. Layout is suspended
        /// while the controls are added and resumed at the end so the form lays out once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VFXEditorForm));
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.graphicsPreferencesToolBar1 = new NWN2Toolset.NWN2.UI.GraphicsPreferencesToolBar();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.menuFile = new TD.SandBar.MenuBarItem();
            this.menuFileNew = new TD.SandBar.MenuButtonItem();
            this.menuFileNewSpecialEffectFile = new TD.SandBar.MenuButtonItem();
            this.menuFileNewParticleSystem = new TD.SandBar.MenuButtonItem();
            this.menuFileNewLineParticleSystem = new TD.SandBar.MenuButtonItem();
            this.menuFileNewLightning = new TD.SandBar.MenuButtonItem();
            this.menuFileNewBeam = new TD.SandBar.MenuButtonItem();
            this.menuFileNewBillboard = new TD.SandBar.MenuButtonItem();
            this.menuFileNewTrail = new TD.SandBar.MenuButtonItem();
            this.menuFileOpen = new TD.SandBar.MenuButtonItem();
            this.menuFileSave = new TD.SandBar.MenuButtonItem();
            this.menuFileSaveAs = new TD.SandBar.MenuButtonItem();
            this.menuFileExit = new TD.SandBar.MenuButtonItem();
            this.menuEdit = new TD.SandBar.MenuBarItem();
            this.menuEditUndo = new TD.SandBar.MenuButtonItem();
            this.menuEditRedo = new TD.SandBar.MenuButtonItem();
            this.menuEditCut = new TD.SandBar.MenuButtonItem();
            this.menuEditCopy = new TD.SandBar.MenuButtonItem();
            this.menuEditPaste = new TD.SandBar.MenuButtonItem();
            this.tabbedGroups = new Crownwood.DotNetMagic.Controls.TabbedGroups();
            this.menuFileClose = new TD.SandBar.MenuButtonItem();
            this.topSandBarDock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.OwnerForm = this;
            // 
            // leftSandBarDock
            // 
            resources.ApplyResources(this.leftSandBarDock, "leftSandBarDock");
            this.leftSandBarDock.Guid = new System.Guid("6604f167-eb4e-4c23-b29a-ccd64377fcfc");
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            // 
            // rightSandBarDock
            // 
            resources.ApplyResources(this.rightSandBarDock, "rightSandBarDock");
            this.rightSandBarDock.Guid = new System.Guid("6380cfe0-7d11-4a65-804e-42f518154856");
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            // 
            // bottomSandBarDock
            // 
            resources.ApplyResources(this.bottomSandBarDock, "bottomSandBarDock");
            this.bottomSandBarDock.Guid = new System.Guid("aca30143-db2c-4bcb-91e6-f07237978e33");
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.graphicsPreferencesToolBar1);
            this.topSandBarDock.Controls.Add(this.menuBar1);
            resources.ApplyResources(this.topSandBarDock, "topSandBarDock");
            this.topSandBarDock.Guid = new System.Guid("122f84b2-19bb-4645-acc6-1b1324b3dfc0");
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            // 
            // graphicsPreferencesToolBar1
            // 
            this.graphicsPreferencesToolBar1.AddRemoveButtonsVisible = false;
            this.graphicsPreferencesToolBar1.DockLine = 1;
            this.graphicsPreferencesToolBar1.Guid = new System.Guid("25f66026-d128-444a-951d-3d45559ff8e6");
            resources.ApplyResources(this.graphicsPreferencesToolBar1, "graphicsPreferencesToolBar1");
            this.graphicsPreferencesToolBar1.Name = "graphicsPreferencesToolBar1";
            // 
            // menuBar1
            // 
            this.menuBar1.Guid = new System.Guid("5d1cf5f2-2159-4000-8d24-1115ac9cc73b");
            this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuFile,
            this.menuEdit});
            resources.ApplyResources(this.menuBar1, "menuBar1");
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.OwnerForm = this;
            // 
            // menuFile
            // 
            this.menuFile.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuFileNew,
            this.menuFileOpen,
            this.menuFileClose,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuFileExit});
            resources.ApplyResources(this.menuFile, "menuFile");
            this.menuFile.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuFile_BeforePopup);
            // 
            // menuFileNew
            // 
            this.menuFileNew.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuFileNewSpecialEffectFile,
            this.menuFileNewParticleSystem,
            this.menuFileNewLineParticleSystem,
            this.menuFileNewLightning,
            this.menuFileNewBeam,
            this.menuFileNewBillboard,
            this.menuFileNewTrail});
            resources.ApplyResources(this.menuFileNew, "menuFileNew");
            // 
            // menuFileNewSpecialEffectFile
            // 
            resources.ApplyResources(this.menuFileNewSpecialEffectFile, "menuFileNewSpecialEffectFile");
            this.menuFileNewSpecialEffectFile.Activate += new System.EventHandler(this.menuFileNewSpecialEffectFile_Activate);
            // 
            // menuFileNewParticleSystem
            // 
            this.menuFileNewParticleSystem.BeginGroup = true;
            resources.ApplyResources(this.menuFileNewParticleSystem, "menuFileNewParticleSystem");
            this.menuFileNewParticleSystem.Activate += new System.EventHandler(this.menuFileNewParticleSystem_Activate);
            // 
            // menuFileNewLineParticleSystem
            // 
            resources.ApplyResources(this.menuFileNewLineParticleSystem, "menuFileNewLineParticleSystem");
            this.menuFileNewLineParticleSystem.Activate += new System.EventHandler(this.menuFileNewLineParticleSystem_Activate);
            // 
            // menuFileNewLightning
            // 
            resources.ApplyResources(this.menuFileNewLightning, "menuFileNewLightning");
            this.menuFileNewLightning.Activate += new System.EventHandler(this.menuFileNewLightning_Activate);
            // 
            // menuFileNewBeam
            // 
            resources.ApplyResources(this.menuFileNewBeam, "menuFileNewBeam");
            this.menuFileNewBeam.Activate += new System.EventHandler(this.menuFileNewBeam_Activate);
            // 
            // menuFileNewBillboard
            // 
            resources.ApplyResources(this.menuFileNewBillboard, "menuFileNewBillboard");
            this.menuFileNewBillboard.Activate += new System.EventHandler(this.menuFileNewBillboard_Activate);
            // 
            // menuFileNewTrail
            // 
            resources.ApplyResources(this.menuFileNewTrail, "menuFileNewTrail");
            this.menuFileNewTrail.Activate += new System.EventHandler(this.menuFileNewTrail_Activate);
            // 
            // menuFileOpen
            // 
            resources.ApplyResources(this.menuFileOpen, "menuFileOpen");
            this.menuFileOpen.Activate += new System.EventHandler(this.menuFileOpen_Activate);
            // 
            // menuFileSave
            // 
            resources.ApplyResources(this.menuFileSave, "menuFileSave");
            this.menuFileSave.Activate += new System.EventHandler(this.menuFileSave_Activate);
            // 
            // menuFileSaveAs
            // 
            resources.ApplyResources(this.menuFileSaveAs, "menuFileSaveAs");
            this.menuFileSaveAs.Activate += new System.EventHandler(this.menuFileSaveAs_Activate);
            // 
            // menuFileExit
            // 
            this.menuFileExit.BeginGroup = true;
            resources.ApplyResources(this.menuFileExit, "menuFileExit");
            this.menuFileExit.Activate += new System.EventHandler(this.menuFileExit_Activate);
            // 
            // menuEdit
            // 
            this.menuEdit.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.menuEditCut,
            this.menuEditCopy,
            this.menuEditPaste});
            resources.ApplyResources(this.menuEdit, "menuEdit");
            this.menuEdit.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuEdit_BeforePopup);
            // 
            // menuEditUndo
            // 
            resources.ApplyResources(this.menuEditUndo, "menuEditUndo");
            // 
            // menuEditRedo
            // 
            resources.ApplyResources(this.menuEditRedo, "menuEditRedo");
            // 
            // menuEditCut
            // 
            this.menuEditCut.BeginGroup = true;
            resources.ApplyResources(this.menuEditCut, "menuEditCut");
            this.menuEditCut.Activate += new System.EventHandler(this.menuEditCut_Activate);
            // 
            // menuEditCopy
            // 
            resources.ApplyResources(this.menuEditCopy, "menuEditCopy");
            this.menuEditCopy.Activate += new System.EventHandler(this.menuEditCopy_Activate);
            // 
            // menuEditPaste
            // 
            resources.ApplyResources(this.menuEditPaste, "menuEditPaste");
            this.menuEditPaste.Activate += new System.EventHandler(this.menuEditPaste_Activate);
            // 
            // tabbedGroups
            // 
            this.tabbedGroups.AllowDrop = true;
            this.tabbedGroups.AtLeastOneLeaf = true;
            resources.ApplyResources(this.tabbedGroups, "tabbedGroups");
            this.tabbedGroups.Name = "tabbedGroups";
            this.tabbedGroups.ProminentLeaf = null;
            this.tabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
            this.tabbedGroups.Style = Crownwood.DotNetMagic.Common.VisualStyle.Plain;
            this.tabbedGroups.PageChanged += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageChangeHandler(this.tabbedGroups_PageChanged);
            this.tabbedGroups.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(this.tabbedGroups_PageCloseRequest);
            // 
            // menuFileClose
            // 
            resources.ApplyResources(this.menuFileClose, "menuFileClose");
            this.menuFileClose.Activate += new System.EventHandler(this.menuFileClose_Activate);
            // 
            // VFXEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabbedGroups);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Name = "VFXEditorForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.VFXEditorForm_Closing);
            this.topSandBarDock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Callbacks

        /// <summary>
        /// Runs when a tab's own close button is pressed. CloseTabPage does the save prompt and
        /// viewer disposal; setting Cancel when it returns false keeps the page, otherwise the tab
        /// control goes on with the close itself.
        /// </summary>
        private void tabbedGroups_PageCloseRequest(Crownwood.DotNetMagic.Controls.TabbedGroups tg, Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs e)
        {
            e.Cancel = !CloseTabPage(e.TabPage);
        }

        #region Viewer/Resource Methods

        /// <summary>
        /// True only when some tab's viewer shows this exact object, since the lookup compares by
        /// reference.
        /// </summary>
        public bool IsResourceShown(object oObject)
        {
            return GetViewerForResource(oObject) != null;
        }

        /// <summary>
        /// Walks every page of every leaf and returns the first viewer whose ViewedResource is this
        /// object; pages whose control is not a viewer are skipped, and null means no tab shows it.
        /// The New and Open handlers call this right after ShowResource to get the viewer just
        /// created.
        /// </summary>
        public INWN2Viewer GetViewerForResource(object oObject)
        {
            Crownwood.DotNetMagic.Controls.TabGroupLeaf cLeaf = tabbedGroups.FirstLeaf();

            while (cLeaf != null)
            {
                foreach (Crownwood.DotNetMagic.Controls.TabPage cPage in cLeaf.TabPages)
                {
                    INWN2Viewer cViewer = cPage.Control as INWN2Viewer;

                    if (cViewer != null && cViewer.ViewedResource == oObject)
                    {
                        return cViewer;
                    }
                }

                cLeaf = tabbedGroups.NextLeaf(cLeaf);
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Same walk as GetViewerForResource, but it returns the tab page so its title can be
        /// changed.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabPage GetTabForResource(object oObject)
        {
            Crownwood.DotNetMagic.Controls.TabGroupLeaf cLeaf = tabbedGroups.FirstLeaf();

            while ( cLeaf != null )
            {
                foreach (Crownwood.DotNetMagic.Controls.TabPage cPage in cLeaf.TabPages )
                {
                    INWN2Viewer cViewer = cPage.Control as INWN2Viewer;

                    if ( cViewer != null && cViewer.ViewedResource == oObject )
                    {
                        return cPage;
                    }
                }


                cLeaf = tabbedGroups.NextLeaf(cLeaf);
            }

            // Not found
            return null;
        }

        /// <summary>
        /// Returns null both when no page is active and when the active page's control is not a
        /// viewer; Close, Save, Save As and the menu enabling all depend on that null.
        /// </summary>
        public INWN2Viewer GetActiveViewer()
        {
            if (tabbedGroups.ActiveTabPage != null)
            {
                return tabbedGroups.ActiveTabPage.Control as INWN2Viewer;
            }

            return null;
        }

        /// <summary>
        /// Finds the page whose control is this viewer by reference and closes it through
        /// CloseTabPage. The page is removed only when the close was not cancelled, and a viewer on
        /// no page does nothing.
        /// </summary>
        public void CloseViewer(INWN2Viewer cViewer)
        {
            Crownwood.DotNetMagic.Controls.TabGroupLeaf cLeaf = tabbedGroups.FirstLeaf();

            // Find this viewer
            while (cLeaf != null)
            {
                foreach (Crownwood.DotNetMagic.Controls.TabPage cPage in cLeaf.TabPages)
                {
                    if (cPage.Control == cViewer )
                    {
                        // Close this viewer and remove it
                        if (CloseTabPage(cPage))
                        {
                            cLeaf.TabPages.Remove(cPage);
                        }

                        // Stops after the first match, so the loop never goes on over the page
                        // collection it may have just changed.
                        return;
                    }
                }

                cLeaf = tabbedGroups.NextLeaf(cLeaf);
            }
        }

        /// <summary>
        /// Returns true if tab was closed, false if it was cancelled
        /// </summary>
        /// <param name="cPage"></param>
        /// <returns></returns>
        private bool CloseTabPage(Crownwood.DotNetMagic.Controls.TabPage cPage)
        {
            INWN2Viewer cViewer = cPage.Control as INWN2Viewer;

            // The wait cursor lasts for the whole close; the finally block disposes it on every
            // return path, including exceptions.
            OEIShared.UI.OEIWaitCursor cWait = new OEIShared.UI.OEIWaitCursor();
            try
            {
                OEIShared.Actions.ActionManager.Manager.RemoveContext(cViewer.UndoAssociatedObject);

                // Yes/No/Cancel prompt with Yes as the default. Cancel keeps the tab. Yes saves
                // first, and a cancelled Save As dialog also keeps the tab. No skips saving and
                // goes straight to closing the viewer.
                System.Windows.Forms.DialogResult cResult = System.Windows.Forms.MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_CloseSaveConfirmation"),
                    "Neverwinter Nights 2 Toolset", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                if (cResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                else if (cResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // Save
                    if (!DoMenuFileSave(cViewer))
                    {
                        // Cancel, don't close
                        return false;
                    }
                }

                // Tell the viewer to close
                if ( cViewer.Close(true))
                {
                    // If so, dispose
                    ((System.IDisposable)cViewer).Dispose();

                    // Force GC since close will almost always be used to free up memory
                    GC.Collect();
                    // Reached only when the viewer agreed to close and was disposed. If
                    // Close(true) returns false, control falls to the final return false and the
                    // tab stays.
                    return true;
                }
            }
            finally
            {
                cWait.Dispose();
            }

            // Cancel
            return false;
        }

        /// <summary>
        /// Wraps the single resource in a one-element list so it takes the same path as several
        /// resources.
        /// </summary>
        private void ShowResource(object oResource)
        {
            System.Collections.ArrayList cList = new System.Collections.ArrayList(1);
            cList.Add(oResource);

            ShowResources(cList);
        }

        /// <summary>
        /// Chooses an editor for each object. Trails get TrailEditorForm, other display objects get
        /// GenericEffectEditorForm, and effect groups get SEFEditorForm. The trail test must come
        /// before the generic branch because a trail is also a display object. An unknown type
        /// throws after earlier items in the list already have tabs.
        /// </summary>
        private void ShowResources(System.Collections.IList cList)
        {
            foreach (object oRes in cList)
            {
                OEIShared.NetDisplay.NetDisplayObject cNetObject = oRes as OEIShared.NetDisplay.NetDisplayObject;
                System.Windows.Forms.Control cControl;
                // Only the starting title; the New and Open handlers then replace it through
                // UpdateNameTabForViewer.
                string sTitle = string.Empty;

                if (cNetObject != null)
                {
                    if (cNetObject is OEIShared.NetDisplay.NetDisplayTrail)
                    {
                        cControl = new TrailEditorForm(cNetObject);
                    }
                    else
                    {
                        cControl = new GenericEffectEditorForm(cNetObject);
                    }
                    // The display object's own name is used until a file name is known.
                    sTitle = cNetObject.DisplayName;
                }
                else if (oRes is OEIShared.Effects.SEFGroup)
                {
                    // SEF File
                    OEIShared.Effects.SEFGroup cSef = (oRes as OEIShared.Effects.SEFGroup);

                    cControl = new SEFEditorForm(cSef);
                    sTitle = cSef.Name;
                }
                else
                {
                    throw new Exception("Unknown resource type");
                }

                // The editors are forms: they are shown inside the tab page as child controls.
                ((System.Windows.Forms.Form)cControl).TopLevel = false;
                // A child form is not shown by default, so it is made visible before being wrapped
                // in the page.
                cControl.Visible = true;
                Crownwood.DotNetMagic.Controls.TabPage cPage = new Crownwood.DotNetMagic.Controls.TabPage(sTitle, cControl);
                // The new page always goes into the currently active leaf and is selected at once,
                // so it becomes the page the menu commands act on.
                tabbedGroups.ActiveLeaf.TabPages.Add(cPage);
                tabbedGroups.ActiveLeaf.TabControl.SelectedTab = cPage;

                // Fix the enabled states of Save, Save As, and Close. They wouldn't have been set above
                ResetMenuEnabledStates();
            }
        }

        

        /// <summary>
        /// Titles the tab from the viewer's recorded path. An empty path gives the localized
        /// default title; otherwise only the file name is kept, so "C:\fx\spark.pfx" shows as
        /// "spark.pfx". A viewer with no tab returns early, and any exception is swallowed so a
        /// title update never stops a save or open.
        /// </summary>
        private void UpdateNameTabForViewer(INWN2Viewer cViewer)
        {
            try
            {
                string sFilename = m_cViewerToFilename[cViewer] as string;
                Crownwood.DotNetMagic.Controls.TabPage cPage = GetTabForResource(cViewer.ViewedResource);

                if (cPage == null)
                {
                    return;
                }

                if (sFilename == string.Empty)
                {
                    cPage.Title = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_UpdateNameTabForViewer_cPage_Title");
                }
                else
                {
                    cPage.Title = System.IO.Path.GetFileName(sFilename);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only resources that implement the XML interface are written. The path is recorded and
        /// the tab retitled even when nothing was written, so a later Save uses this path without
        /// asking.
        /// </summary>
        private void SaveViewerToFile(INWN2Viewer cViewer, string sFilename)
        {
            OEIShared.IO.IOEIXmlSerializable cSerObject = cViewer.ViewedResource as OEIShared.IO.IOEIXmlSerializable;
            if (cSerObject != null)
            {
                cSerObject.XmlSerialize(sFilename);
            }

            m_cViewerToFilename[cViewer] = sFilename;
            UpdateNameTabForViewer(cViewer);
        }
        #endregion

        #region Menu Event Callbacks

        #region File Menu
        /// <summary>
        /// Registers the new viewer with an empty path so its first Save asks for a file name.
        /// Unlike the display-object handlers, the effect group is given no object ID.
        /// </summary>
        private void menuFileNewSpecialEffectFile_Activate(object sender, System.EventArgs e)
        {
            OEIShared.Effects.SEFGroup cNewResource = new OEIShared.Effects.SEFGroup();

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        /// <summary>
        /// Display objects take a fresh ID from the shared NetDisplayManager before they are shown;
        /// the other New handlers below repeat this sequence for their own types.
        /// </summary>
        private void menuFileNewParticleSystem_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayParticleSystem();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        private void menuFileNewLineParticleSystem_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayLineParticleSystem();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        private void menuFileNewLightning_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayLightning();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
}

        private void menuFileNewBeam_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayBeam();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        private void menuFileNewBillboard_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayBillboard();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        /// <summary>
        /// A trail resource is routed by ShowResources to the trail-specific editor rather than the
        /// generic one.
        /// </summary>
        private void menuFileNewTrail_Activate(object sender, System.EventArgs e)
        {
            OEIShared.NetDisplay.NetDisplayObject cNewResource = new OEIShared.NetDisplay.NetDisplayTrail();
            cNewResource.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;

            ShowResource(cNewResource);

            INWN2Viewer cViewer = GetViewerForResource(cNewResource);
            m_cViewerToFilename.Add(cViewer, string.Empty);
            UpdateNameTabForViewer(cViewer);
        }

        /// <summary>
        /// Opens any number of files in one dialog. Each is dispatched on its upper-cased
        /// extension, so "Spark.PFX" and "spark.pfx" both reach the particle-system case. If
        /// reading one file throws, the files after it are not opened.
        /// </summary>
        private void menuFileOpen_Activate(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openDlg = new System.Windows.Forms.OpenFileDialog();
            // The filter is a "label|pattern" list. A combined entry comes first, followed by one
            // entry per type, and the last entry has no trailing bar.
            string sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_sFilterString") + "(*.sef;*.pfx;*.ifx;*.lfx;*.bfx;*.bbx;*.tfx;*.ptx;*.ltx)|*.sef;*.pfx;*.ifx;*.lfx;*.bfx;*.bbx;*.tfx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String") + "(*.sef)|*.sef|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String2") + "(*.pfx)|*.pfx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String3") + "(*.ifx)|*.ifx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String4") + "(*.lfx)|*.lfx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String5") + "(*.bfx)|*.bfx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String6") + "(*.bbx)|*.bbx|";
            sFilter += OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileOpen_Activate_String7") + "(*.tfx)|*.tfx";
            openDlg.Filter = sFilter;
            openDlg.Multiselect = true;

            if (System.Windows.Forms.DialogResult.OK == openDlg.ShowDialog())
            {
                foreach (string sFilename in openDlg.FileNames)
                {
                    // Get the current file we're working with
                    string sFileType = System.IO.Path.GetExtension(sFilename).ToUpper();

                    object oCreatedResource = null;

                    switch (sFileType)
                    {
                        case ".SEF":
                            // Effect groups are read directly; only the display-object cases below
                            // take an ID before reading.
                            OEIShared.Effects.SEFGroup cSefGroup = new OEIShared.Effects.SEFGroup();
                            cSefGroup.XmlUnserialize(sFilename);
                            ShowResource(cSefGroup);

                            oCreatedResource = cSefGroup;
                            break;

                        case ".PFX":
                            // Each display object takes its ID before XmlUnserialize reads the
                            // file into it, then it is shown.
                            OEIShared.NetDisplay.NetDisplayParticleSystem cPfxParticle = new OEIShared.NetDisplay.NetDisplayParticleSystem();
                            cPfxParticle.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cPfxParticle.XmlUnserialize(sFilename);
                            ShowResource(cPfxParticle);
                            oCreatedResource = cPfxParticle;
                            break;

                        case ".IFX":
                            OEIShared.NetDisplay.NetDisplayLineParticleSystem cIfxLineParticle = new OEIShared.NetDisplay.NetDisplayLineParticleSystem();
                            cIfxLineParticle.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cIfxLineParticle.XmlUnserialize(sFilename);
                            ShowResource(cIfxLineParticle);
                            oCreatedResource = cIfxLineParticle;
                            break;

                        case ".LFX":
                            OEIShared.NetDisplay.NetDisplayLightning cLfxLightning = new OEIShared.NetDisplay.NetDisplayLightning();
                            cLfxLightning.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cLfxLightning.XmlUnserialize(sFilename);
                            ShowResource(cLfxLightning);
                            oCreatedResource = cLfxLightning;
                            break;

                        case ".BFX":	//Beam file
                            OEIShared.NetDisplay.NetDisplayBeam cBfxBeam = new OEIShared.NetDisplay.NetDisplayBeam();
                            cBfxBeam.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cBfxBeam.XmlUnserialize(sFilename);
                            ShowResource(cBfxBeam);
                            oCreatedResource = cBfxBeam;
                            break;

                        case ".BBX":    //Billboard file
                            OEIShared.NetDisplay.NetDisplayBillboard cBbxBeam = new OEIShared.NetDisplay.NetDisplayBillboard();
                            cBbxBeam.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cBbxBeam.XmlUnserialize(sFilename);
                            ShowResource(cBbxBeam);
                            oCreatedResource = cBbxBeam;
                            break;

                        case ".TFX":
                            OEIShared.NetDisplay.NetDisplayTrail cTfxTrail = new OEIShared.NetDisplay.NetDisplayTrail();
                            cTfxTrail.ID = OEIShared.NetDisplay.NetDisplayManager.Instance.NextObjectID;
                            cTfxTrail.XmlUnserialize(sFilename);
                            ShowResource(cTfxTrail);
                            oCreatedResource = cTfxTrail;
                            break;

                        // The continue applies to the outer foreach, so a file with any other
                        // extension is skipped with no tab and no map entry.
                        default:
                            continue;
                    }

                    // Records the real path, so a later Save writes back to the file that was
                    // opened.
                    INWN2Viewer cViewer = GetViewerForResource(oCreatedResource);
                    m_cViewerToFilename.Add(cViewer, sFilename);
                    UpdateNameTabForViewer(cViewer);
                }
            }
        }

        /// <summary>
        /// Does nothing when no active page holds a viewer; otherwise the close still goes through
        /// the save prompt.
        /// </summary>
        private void menuFileClose_Activate(object sender, System.EventArgs e)
        {
            INWN2Viewer cViewer = GetActiveViewer();
            if (cViewer == null)
            {
                return;
            }

            CloseViewer(cViewer);
        }

        private void menuFileSave_Activate(object sender, System.EventArgs e)
        {
            DoMenuFileSave();
        }

        /// <summary>
        /// Returns true only when something was saved. False comes from a null viewer or a
        /// cancelled Save As, and CloseTabPage uses false to keep the tab open.
        /// </summary>
        private bool DoMenuFileSave()
        {
            return DoMenuFileSave(GetActiveViewer());
        }

        private bool DoMenuFileSave(INWN2Viewer cViewer)
        {
            if (cViewer == null)
            {
                return false;
            }

            string sFilename = m_cViewerToFilename[cViewer] as string;
            // An unsaved resource, such as a particle system made from the New menu, has an empty
            // path, so the Save As dialog is shown instead.
            if (sFilename == string.Empty)
            {
                return DoMenuFileSaveAs(cViewer);
            }

            SaveViewerToFile(cViewer, sFilename);
            return true;
        }

        private void menuFileSaveAs_Activate(object sender, System.EventArgs e)
        {
            DoMenuFileSaveAs();
        }

        private bool DoMenuFileSaveAs()
        {
            return DoMenuFileSaveAs(GetActiveViewer());
        }

        /// <summary>
        /// Offers only the one file type that matches the resource's runtime type; a resource of
        /// any other type throws.
        /// </summary>
        private bool DoMenuFileSaveAs(INWN2Viewer cViewer)
        {
            System.Windows.Forms.SaveFileDialog saveDlg = new System.Windows.Forms.SaveFileDialog();
            if (cViewer == null)
            {
                return false;
            }

            string sFilter = String.Empty;

            if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayBeam)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter") + "(*.bfx)|*.bfx";
            }
            else if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayLightning)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter2") + "(*.lfx)|*.lfx";
            }
            else if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayParticleSystem)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter3") + "(*.pfx)|*.pfx";
            }
            else if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayLineParticleSystem)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter4") + "(*.ifx)|*.ifx";
            }
            else if (cViewer.ViewedResource is OEIShared.Effects.SEFGroup)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter5") + "(*.sef)|*.sef";
            }
            else if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayBillboard)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter6") + "(*.bbx)|*.bbx";
            }
            else if (cViewer.ViewedResource is OEIShared.NetDisplay.NetDisplayTrail)
            {
                sFilter = OEILocalization.RMManager.GetString(this.GetType(), "ES_VFXEditorForm_menuFileSaveAs_Activate_sFilter7") + "(*.tfx)|*.tfx";
            }
            else
            {
                throw new Exception("Unknown viewer type");
            }

            saveDlg.Filter = sFilter;

            // On OK the resource is written and the chosen path remembered for later saves; on
            // cancel nothing is written and false is returned.
            if (System.Windows.Forms.DialogResult.OK == saveDlg.ShowDialog())
            {
                SaveViewerToFile(cViewer, saveDlg.FileName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closing the form raises the Closing event, so every open tab still gets its save prompt.
        /// </summary>
        private void menuFileExit_Activate(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refreshes Close, Save and Save As before the menu opens, since the active tab may have
        /// changed.
        /// </summary>
        private void menuFile_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {
            ResetMenuEnabledStates();
        }
        #endregion // File Menu

        #region Edit Menu
        /// <summary>
        /// Undo and Redo follow the shared ActionManager. For the clipboard items, a shared helper
        /// that handles the case and reports "can" overrides the focused control; otherwise a
        /// focused IClipboardSupport control decides. Worked case: the helper handles paste but
        /// reports it cannot, and the focused control's CanPaste is true, so Paste is enabled.
        /// </summary>
        private void menuEdit_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {
            bool bDefCut = true;
            bool bDefPaste = true;

            bool bCanCutIfNeeded = false;
            bool bCanPasteIfNeeded = false;

            if (OEIShared.Utils.CommonUtils.HandleDefaultCanPaste(this, out bCanPasteIfNeeded))
            {
                if (bCanPasteIfNeeded)
                {
                    bDefPaste = false;
                }
            }

            if (OEIShared.Utils.CommonUtils.HandleDefaultCanCut(this, out bCanCutIfNeeded))
            {
                if (bCanCutIfNeeded)
                {
                    bDefCut = false;
                }
            }

            menuEditUndo.Enabled = OEIShared.Actions.ActionManager.Manager.HasUndoAction;
            menuEditRedo.Enabled = OEIShared.Actions.ActionManager.Manager.HasRedoAction;

            // If there is something under focus which is IClipboardSupport, let it set the enabled states
            System.Windows.Forms.Control cControl;
            // Looks up the focus chain for a control that supports the clipboard, passing it out
            // when one is found.
            if (OEIShared.Utils.CommonUtils.DoesFocusChainContainTypes(this, out cControl, typeof(OEIShared.UI.IClipboardSupport)))
            {
                OEIShared.UI.IClipboardSupport cClipSupport = cControl as OEIShared.UI.IClipboardSupport;

                if (bDefCut)
                {
                    menuEditCut.Enabled = cClipSupport.CanCut;
                    menuEditCopy.Enabled = cClipSupport.CanCopy;
                }
                else
                {
                    // Copy follows the helper's cut result, as it has no separate helper check
                    // here.
                    menuEditCut.Enabled = bCanCutIfNeeded;
                    menuEditCopy.Enabled = bCanCutIfNeeded;
                }

                if (bDefPaste)
                {
                    menuEditPaste.Enabled = cClipSupport.CanPaste;
                }
                else
                {
                    menuEditPaste.Enabled = bCanPasteIfNeeded;
                }
            }
            else
            {
                // With no clipboard-capable control in focus, only the helper's out values decide
                // the three items.
                menuEditCut.Enabled = bCanCutIfNeeded;
                menuEditCopy.Enabled = bCanCutIfNeeded;
                menuEditPaste.Enabled = bCanPasteIfNeeded;
            }
        }

        /// <summary>
        /// Tries the shared default cut first and stops if that handled it; otherwise it cuts from
        /// the focused clipboard-capable control. The finally block clears the wait cursor even on
        /// the early return.
        /// </summary>
        private void menuEditCut_Activate(object sender, System.EventArgs e)
        {
            OEIShared.UI.OEIWaitCursor cWait = new OEIShared.UI.OEIWaitCursor();
            try
            {
                if (OEIShared.Utils.CommonUtils.HandleDefaultCut(this))
                {
                    return;
                }

                System.Windows.Forms.Control cControl;
                if (OEIShared.Utils.CommonUtils.DoesFocusChainContainTypes(this, out cControl, typeof(OEIShared.UI.IClipboardSupport)))
                {
                    OEIShared.UI.IClipboardSupport cClipSupport = cControl as OEIShared.UI.IClipboardSupport;
                    cClipSupport.Cut();
                }
            }
            finally
            {
                cWait.Dispose();
            }

        }

        /// <summary>
        /// Same order as Cut: the shared default copy first, then the focused clipboard-capable
        /// control.
        /// </summary>
        private void menuEditCopy_Activate(object sender, System.EventArgs e)
        {
            OEIShared.UI.OEIWaitCursor cWait = new OEIShared.UI.OEIWaitCursor();
            try
            {
                if (OEIShared.Utils.CommonUtils.HandleDefaultCopy(this))
                {
                    return;
                }

                System.Windows.Forms.Control cControl;
                if (OEIShared.Utils.CommonUtils.DoesFocusChainContainTypes(this, out cControl, typeof(OEIShared.UI.IClipboardSupport)))
                {
                    OEIShared.UI.IClipboardSupport cClipSupport = cControl as OEIShared.UI.IClipboardSupport;
                    cClipSupport.Copy();
                }
            }
            finally
            {
                cWait.Dispose();
            }
        }

        /// <summary>
        /// Same order as Cut: the shared default paste first, then the focused clipboard-capable
        /// control.
        /// </summary>
        private void menuEditPaste_Activate(object sender, System.EventArgs e)
        {
            OEIShared.UI.OEIWaitCursor cWait = new OEIShared.UI.OEIWaitCursor();
            try
            {
                if (OEIShared.Utils.CommonUtils.HandleDefaultPaste(this))
                {
                    return;
                }

                System.Windows.Forms.Control cControl;
                if (OEIShared.Utils.CommonUtils.DoesFocusChainContainTypes(this, out cControl, typeof(OEIShared.UI.IClipboardSupport)))
                {
                    OEIShared.UI.IClipboardSupport cClipSupport = cControl as OEIShared.UI.IClipboardSupport;
                    cClipSupport.Paste();
                }
            }
            finally
            {
                cWait.Dispose();
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Each tab gets its own save prompt when the form closes. A cancelled tab close sets
        /// e.Cancel and keeps the form open; the tabs already closed are then removed.
        /// </summary>
        private void VFXEditorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closed pages and their leaves, so a cancel can remove the tabs whose viewers are gone
            System.Collections.Generic.Dictionary<Crownwood.DotNetMagic.Controls.TabPage, Crownwood.DotNetMagic.Controls.TabGroupLeaf> cClosedPages =
                new System.Collections.Generic.Dictionary<Crownwood.DotNetMagic.Controls.TabPage, Crownwood.DotNetMagic.Controls.TabGroupLeaf>();

            // Go through each of the open tabs and close them, in turn
            Crownwood.DotNetMagic.Controls.TabGroupLeaf cLeaf = tabbedGroups.FirstLeaf();

            while (cLeaf != null)
            {
                foreach (Crownwood.DotNetMagic.Controls.TabPage cPage in cLeaf.TabPages)
                {
                    // Pages are only recorded, not removed, while the loop runs, so the collection
                    // being enumerated stays unchanged.
                    if (!CloseTabPage(cPage))
                    {
                        // Example with three tabs where the second is cancelled: the first tab,
                        // whose viewer was already disposed, is removed, while the second and
                        // third stay open.
                        foreach (System.Collections.Generic.KeyValuePair<Crownwood.DotNetMagic.Controls.TabPage, Crownwood.DotNetMagic.Controls.TabGroupLeaf> cClosed in cClosedPages)
                        {
                            cClosed.Value.TabPages.Remove(cClosed.Key);
                        }
                        e.Cancel = true;
                        return;
                    }
                    // Remembers which leaf owns the page so it can be removed from the right leaf
                    // if a later page cancels.
                    cClosedPages[cPage] = cLeaf;
                }

                // When every page closes, the pages are left in place because the form itself is
                // closing.
                cLeaf = tabbedGroups.NextLeaf(cLeaf);
            }
        }

        #endregion // Event Callbacks

        /// <summary>
        /// Tells the newly selected viewer it has focus. A null page, as when no page remains, and
        /// non-viewer controls are ignored.
        /// </summary>
        private void tabbedGroups_PageChanged(Crownwood.DotNetMagic.Controls.TabbedGroups tg, Crownwood.DotNetMagic.Controls.TabPage tp)
        {
            if (tp == null)
            {
                return;
            }

            INWN2Viewer cViewer = tp.Control as INWN2Viewer;
            if (cViewer != null)
            {
                cViewer.OnViewerFocused();
            }
        }

        /// <summary>
        /// Close, Save and Save As are enabled only while the active page holds a viewer. This runs
        /// before the File menu opens and after each new tab is shown.
        /// </summary>
        private void ResetMenuEnabledStates()
        {
            INWN2Viewer cViewer = GetActiveViewer();

            // Close/Save/Save As
            menuFileClose.Enabled = (cViewer != null);
            menuFileSave.Enabled = (cViewer != null);
            menuFileSaveAs.Enabled = (cViewer != null);
        }
	}
}

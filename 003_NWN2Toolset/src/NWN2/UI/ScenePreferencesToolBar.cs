/*
 * Toolbar that toggles the ground plane and sky of a scene and edits its ground-plane and backdrop
 * colors. Assigning Scene subscribes to that scene's SceneOptionsChanged and unsubscribes from the
 * previous scene, so the two toggle buttons stay checked in step with the scene. The color buttons
 * open a color dialog whose changes are applied to the scene live. The original color is restored
 * unless the dialog closes with OK. With no scene, the toggles are disabled and the button
 * handlers do nothing.
 */
using System;
using System.Drawing;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using TD.SandBar;
using OEIShared.NetDisplay;
using OEIShared.Utils;
using Sano.PersonalProjects.ColorPicker.Controls;
namespace NWN2Toolset.NWN2.UI
{
    public class ScenePreferencesToolBar : TD.SandBar.ToolBar
    {
        private ButtonItem m_GroundPlane;
        private ButtonItem m_GroundPlaneColor;
        private ButtonItem m_Sky;
        private ButtonItem m_BackdropColor;
        private NetDisplayScene m_Scene;
        public ScenePreferencesToolBar()
        {
            this.m_GroundPlane = new ButtonItem();
            this.m_GroundPlaneColor = new ButtonItem();
            this.m_Sky = new ButtonItem();
            this.m_BackdropColor = new ButtonItem();
            this.m_GroundPlane.Text = OEILocalization.RMManager.GetString(this.GetType(), "GroundPlane");
            this.m_GroundPlaneColor.Text = OEILocalization.RMManager.GetString(this.GetType(), "GroundPlaneColor");
            this.m_Sky.Text = OEILocalization.RMManager.GetString(this.GetType(), "Sky");
            this.m_BackdropColor.Text = OEILocalization.RMManager.GetString(this.GetType(), "BackdropColor");
            // BeginGroup starts a new group before Sky and before Backdrop color, splitting the
            // four buttons into three groups.
            this.m_Sky.BeginGroup = true;
            this.m_BackdropColor.BeginGroup = true;
            Items.Add(this.m_GroundPlane);
            Items.Add(this.m_GroundPlaneColor);
            Items.Add(this.m_Sky);
            Items.Add(this.m_BackdropColor);
            // Handlers are wired only at runtime. MatchScene runs here with no scene yet, so both
            // toggles start unchecked and disabled.
            if (!CommonUtils.DesignMode)
            {
                this.m_GroundPlane.Activate += new System.EventHandler(this.CheckedPropertyChanged);
                this.m_GroundPlaneColor.Activate += new System.EventHandler(ChangeGroundPlaneColor);
                this.m_Sky.Activate += new System.EventHandler(this.CheckedPropertyChanged);
                this.m_BackdropColor.Activate += new System.EventHandler(this.ChangeBackdropColor);
                this.MatchScene();
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// Shared by both toggles: the sender decides which scene flag is inverted, and MatchScene
        /// then re-reads both flags to set the checks.
        /// </summary>
        private void CheckedPropertyChanged(object sender, System.EventArgs e)
        {
            if (this.Scene == null) { return; }
            if (sender == this.m_GroundPlane) { Scene.ShowGroundPlane = !Scene.ShowGroundPlane; }
            else if (sender == m_Sky) { Scene.ShowSky = !Scene.ShowSky; }
            this.MatchScene();
        }
        private void ChangeGroundPlaneColor(object sender, System.EventArgs e)
        {
            if (this.Scene == null) { return; }
            // The old color is saved because every change in the dialog is pushed to the scene
            // immediately, so a cancel must put it back.
            Color oldColor = Scene.GroundPlaneColor;
            ColorEditForm color = new Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm();
            color.colorPanel.SelectedColor = Scene.GroundPlaneColor;
            color.colorPanel.ColorValueChanged += new System.EventHandler(OnGroundPlaneColorValueChanged);
            if (color.ShowDialog() != DialogResult.OK)
            {
                Scene.GroundPlaneColor = oldColor;
            }
        }
        private void OnGroundPlaneColorValueChanged(object sender, System.EventArgs e)
        {
            ColorPanel cp = sender as ColorPanel;
            // The sender is the dialog's color panel, and its current color goes straight into the
            // scene.
            Scene.GroundPlaneColor = cp.SelectedColor;
        }
        private void ChangeBackdropColor(object sender, System.EventArgs e)
        {
            if (this.Scene == null) { return; }
            // Same live-edit pattern as the ground-plane color: the saved color is restored unless
            // the dialog returns OK.
            Color oldColor = Scene.BackdropColor;
            ColorEditForm color = new Sano.PersonalProjects.ColorPicker.Controls.ColorEditForm();
            color.colorPanel.SelectedColor = Scene.BackdropColor;
            color.colorPanel.ColorValueChanged += new System.EventHandler(OnBackdropColorValueChanged);
            if (color.ShowDialog() != DialogResult.OK)
            {
                Scene.BackdropColor = oldColor;
            }
        }
        private void OnBackdropColorValueChanged(object sender, System.EventArgs e)
        {
            ColorPanel cp = sender as ColorPanel;
            Scene.BackdropColor = cp.SelectedColor;
        }
        /// <summary>
        /// Only the two toggles are updated here. The color buttons stay enabled and rely on their
        /// handlers' null checks instead.
        /// </summary>
        private void MatchScene()
        {
            ButtonItem[] radioButtons = new ButtonItem[] { m_GroundPlane, m_Sky };
            foreach (ButtonItem item in radioButtons)
            {
                item.Checked = false;
                item.Enabled = (Scene != null);
            }
            if (Scene == null) { return; }
            m_GroundPlane.Checked = Scene.ShowGroundPlane;
            m_Sky.Checked = Scene.ShowSky;
        }
#region Member Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NetDisplayScene Scene
        {
            get { return m_Scene; }
            set
            {
                // Removing a newly built delegate works because delegates with the same target and
                // method compare equal. After the swap, the old scene's changes no longer update
                // this toolbar.
                if (m_Scene != null) { m_Scene.SceneOptionsChanged -= new EventHandler(m_Scene_SceneOptionsChanged); }
                m_Scene = value;
                if (m_Scene != null) { m_Scene.SceneOptionsChanged += new EventHandler(m_Scene_SceneOptionsChanged); }
                this.MatchScene();
            }
        }
#endregion
        /// <summary>
        /// Keeps the toggle checks in step when the scene's options are changed from elsewhere.
        /// </summary>
        void m_Scene_SceneOptionsChanged(object sender, EventArgs e)
        {
            this.MatchScene();
        }
#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
#endregion
    }
}

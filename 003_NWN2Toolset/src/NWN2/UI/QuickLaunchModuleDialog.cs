/*
 * A modal Windows Forms dialog holds three launch options as booleans and keeps each one matched
 * to a check box. A property setter stores the field and, once the form has loaded, copies the
 * value into its box. The box's CheckedChanged handler writes back through the property, so either
 * side can change first. Values set before showing are only stored until Load copies them across.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI {
    public class QuickLaunchModuleDialog : Form {
        /// <summary>
        /// Stays false until Load runs, so setters called before the dialog is shown change only
        /// the fields.
        /// </summary>
        private bool isLoaded = false;
        private IContainer components;
        private Button buttonCancel;
        private Button buttonAllOff;
        private Button buttonAllOn;
        private Label label1;
        private Label label2;
        private Button buttonCustom;
        private CheckBox checkBoxDisableOnClientEnter;
        private CheckBox checkBoxAlwaysPaused;
        private CheckBox checkBoxStartInFreeCamera;
        /// <summary>
        /// All three default to true, so every box starts checked unless the caller sets otherwise
        /// before showing.
        /// </summary>
        private bool disableOnClientEnter = true;
        private bool alwaysPaused = true;
        private bool startInFreeCamera = true;

        public QuickLaunchModuleDialog() {
            InitializeComponent();
        }

        private void QuickLaunchModuleDialog_Load(object sender, EventArgs e) {
            isLoaded = true;
            // In design mode the boxes are not filled from the properties.
            if (!OEIShared.Utils.CommonUtils.DesignMode) {
                UpdateCheckBoxes();
            }
        }

        private void UpdateCheckBoxes() {
            checkBoxDisableOnClientEnter.Checked = DisableOnClientEnter;
            checkBoxAlwaysPaused.Checked = AlwaysPaused;
            checkBoxStartInFreeCamera.Checked = StartInFreeCamera;
        }

        /// <summary>
        /// This button also carries DialogResult.OK, so the dialog closes with OK after the three
        /// values are cleared.
        /// </summary>
        private void buttonAllOff_Click(object sender, EventArgs e) {
            DisableOnClientEnter = false;
            AlwaysPaused = false;
            StartInFreeCamera = false;
        }

        private void buttonAllOn_Click(object sender, EventArgs e) {
            DisableOnClientEnter = true;
            AlwaysPaused = true;
            StartInFreeCamera = true;
        }

        private void checkBoxDisableOnClientEnter_CheckedChanged(object sender, EventArgs e) {
            DisableOnClientEnter = checkBoxDisableOnClientEnter.Checked;
        }

        private void checkBoxAlwaysPaused_CheckedChanged(object sender, EventArgs e) {
            AlwaysPaused = checkBoxAlwaysPaused.Checked;
        }

        private void checkBoxStartInFreeCamera_CheckedChanged(object sender, EventArgs e) {
            StartInFreeCamera = checkBoxStartInFreeCamera.Checked;
        }

        public bool DisableOnClientEnter {
            get {
                return disableOnClientEnter;
            }
            set {
                // Setting Checked raises CheckedChanged, which calls this setter again with the
                // same value. Checked is then unchanged, so no further event fires and the loop
                // stops after one round.
                disableOnClientEnter = value;
                if (isLoaded) {
                    checkBoxDisableOnClientEnter.Checked = DisableOnClientEnter;
                }
            }
        }

        public bool AlwaysPaused {
            get {
                return alwaysPaused;
            }
            set {
                alwaysPaused = value;
                if (isLoaded) {
                    checkBoxAlwaysPaused.Checked = AlwaysPaused;
                }
            }
        }

        public bool StartInFreeCamera {
            get {
                return startInFreeCamera;
            }
            set {
                startInFreeCamera = value;
                if (isLoaded) {
                    checkBoxStartInFreeCamera.Checked = StartInFreeCamera;
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each CheckedChanged handler is attached after that box's resources are applied.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickLaunchModuleDialog));
            buttonCancel = new Button();
            buttonAllOff = new Button();
            buttonAllOn = new Button();
            label1 = new Label();
            label2 = new Label();
            buttonCustom = new Button();
            checkBoxDisableOnClientEnter = new CheckBox();
            checkBoxAlwaysPaused = new CheckBox();
            checkBoxStartInFreeCamera = new CheckBox();
            this.SuspendLayout();
            buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ"));
            buttonCancel.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ");
            buttonCancel.UseVisualStyleBackColor = true;
            buttonAllOff.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonAllOff, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒼᓝᓊᓛᓝᒰᓊᓖᓎᒷᓘᓛᓖᓊᓕᓕᓢ"));
            buttonAllOff.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒼᓝᓊᓛᓝᒰᓊᓖᓎᒷᓘᓛᓖᓊᓕᓕᓢ");
            buttonAllOff.UseVisualStyleBackColor = true;
            buttonAllOff.Click += new EventHandler(buttonAllOff_Click);
            buttonAllOn.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonAllOn, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒿᓒᓜᓞᓊᓕᒹᓛᓎᓟᓒᓎᓠᒶᓘᓍᓎ"));
            buttonAllOn.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒿᓒᓜᓞᓊᓕᒹᓛᓎᓟᓒᓎᓠᒶᓘᓍᓎ");
            buttonAllOn.UseVisualStyleBackColor = true;
            buttonAllOn.Click += new EventHandler(buttonAllOn_Click);
            resources.ApplyResources(label1, Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ"));
            label1.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ");
            resources.ApplyResources(label2, Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ"));
            label2.Name = Demeanor.StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ");
            buttonCustom.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonCustom, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓞᓜᓝᓘᓖ"));
            buttonCustom.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓞᓜᓝᓘᓖ");
            buttonCustom.UseVisualStyleBackColor = true;
            resources.ApplyResources(checkBoxDisableOnClientEnter, Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒭᓒᓜᓊᓋᓕᓎᒸᓗᒬᓕᓒᓎᓗᓝᒮᓗᓝᓎᓛ"));
            checkBoxDisableOnClientEnter.Name = Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒭᓒᓜᓊᓋᓕᓎᒸᓗᒬᓕᓒᓎᓗᓝᒮᓗᓝᓎᓛ");
            checkBoxDisableOnClientEnter.UseVisualStyleBackColor = true;
            checkBoxDisableOnClientEnter.CheckedChanged += new EventHandler(checkBoxDisableOnClientEnter_CheckedChanged);
            resources.ApplyResources(checkBoxAlwaysPaused, Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒼᓝᓊᓛᓝᒹᓊᓞᓜᓎᓍ"));
            checkBoxAlwaysPaused.Name = Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒼᓝᓊᓛᓝᒹᓊᓞᓜᓎᓍ");
            checkBoxAlwaysPaused.UseVisualStyleBackColor = true;
            checkBoxAlwaysPaused.CheckedChanged += new EventHandler(checkBoxAlwaysPaused_CheckedChanged);
            resources.ApplyResources(checkBoxStartInFreeCamera, Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒼᓝᓊᓛᓝᒲᓗᒯᓛᓎᓎᒬᓊᓖ"));
            checkBoxStartInFreeCamera.Name = Demeanor.StringEncryptor.ᐁ("ᓌᓑᓎᓌᓔᒫᓘᓡᒼᓝᓊᓛᓝᒲᓗᒯᓛᓎᓎᒬᓊᓖ");
            checkBoxStartInFreeCamera.UseVisualStyleBackColor = true;
            checkBoxStartInFreeCamera.CheckedChanged += new EventHandler(checkBoxStartInFreeCamera_CheckedChanged);
            resources.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            this.Controls.Add(checkBoxStartInFreeCamera);
            this.Controls.Add(checkBoxAlwaysPaused);
            this.Controls.Add(checkBoxDisableOnClientEnter);
            this.Controls.Add(buttonCustom);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(buttonAllOn);
            this.Controls.Add(buttonAllOff);
            this.Controls.Add(buttonCancel);
            this.Name = Demeanor.StringEncryptor.ᐁ("ᒺᓞᓒᓌᓔᒵᓊᓞᓗᓌᓑᒶᓘᓍᓞᓕᓎᒭᓒᓊᓕᓘᓐ");
            Load += new EventHandler(QuickLaunchModuleDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

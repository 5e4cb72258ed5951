/*
 * Defines an otherwise empty form whose properties are applied from its resource file in
 * InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.NWN2.Dialogs
{
    public class NWN2ConversationSearchInFilesDialog :
        System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;

        public NWN2ConversationSearchInFilesDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            // The components container is released only on a disposing call and stays null unless
            // designer-added components create it; the base form is disposed either way.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ConversationSearchInFilesDialog));
            this.SuspendLayout();
            // 
            // NWN2ConversationSearchInFilesDialog
            // 
            resources.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.Name = Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒼᓎᓊᓛᓌᓑᒲᓗᒯᓒᓕᓎᓜᒭᓒᓊᓕᓘᓐ");
            this.ResumeLayout(false);
        }
        #endregion
    }
}

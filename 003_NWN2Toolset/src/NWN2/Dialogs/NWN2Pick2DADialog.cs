/*
 * Lists the 2DA resources the resource manager finds outside hak files in a sorted list box, and
 * returns the picked entry through SelectedItem. OK is disabled whenever the selection changes to
 * none and enabled again once an item is chosen. A double-click or the Enter key on a selected
 * item sets the result to OK and closes the dialog, matching the OK button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Dialogs
{
    public class NWN2Pick2DADialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox m_Cursors;
        private System.Windows.Forms.Button m_bOK;
        private System.Windows.Forms.Button m_bCancel;
        private System.Windows.Forms.Label label1;

        private System.ComponentModel.Container components = null;

        public NWN2Pick2DADialog()
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, since the list box it fills is created there.
            PopulateCursorsList();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2Pick2DADialog));
            this.m_Cursors = new System.Windows.Forms.ListBox();
            this.m_bOK = new System.Windows.Forms.Button();
            this.m_bCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Cursors
            // 
            resources.ApplyResources(this.m_Cursors, "m_Cursors");
            this.m_Cursors.Name = "m_Cursors";
            this.m_Cursors.Sorted = true;
            this.m_Cursors.DoubleClick += new System.EventHandler(this.OnDoubleClickCursor);
            this.m_Cursors.SelectedIndexChanged += new System.EventHandler(this.OnSelectedCursorChanged);
            this.m_Cursors.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpList);
            // 
            // m_bOK
            // 
            resources.ApplyResources(this.m_bOK, "m_bOK");
            this.m_bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_bOK.Name = "m_bOK";
            // 
            // m_bCancel
            // 
            resources.ApplyResources(this.m_bCancel, "m_bCancel");
            this.m_bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_bCancel.Name = "m_bCancel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // NWN2Pick2DADialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_bCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_bCancel);
            this.Controls.Add(this.m_bOK);
            this.Controls.Add(this.m_Cursors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NWN2Pick2DADialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }
        #endregion

        private void OnSelectedCursorChanged(object sender, System.EventArgs e)
        {
            // A SelectedIndex of -1 means no item is selected.
            if(m_Cursors.SelectedIndex == -1)
            {
                m_bOK.Enabled = false;
                return;
            }

            m_bOK.Enabled = true;
        }

        private void OnDoubleClickCursor(object sender, System.EventArgs e)
        {
            if(m_Cursors.SelectedIndex != -1)
            {
                // Setting DialogResult before Close makes ShowDialog return OK, the same result as
                // pressing the OK button.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        void PopulateCursorsList()
        {
            // All & ~Hak clears only the Hak flag, so every other search source in All is still
            // included.
            OEIShared.Utils.OEIGenericCollectionWithEvents<IResourceEntry> frmEntries
                = ResourceManager.Instance.FindEntriesByType( OEIShared.Utils.BWResourceTypes.GetResourceType("2da"), (ResourceSearchRestriction)(ResourceSearchRestriction.All & ~ResourceSearchRestriction.Hak));
            
            foreach(IResourceEntry entry in frmEntries) 
            {
                // The entries themselves are stored, so the sorted list orders and shows them by
                // their ToString text.
                m_Cursors.Items.Add( entry as IResourceEntry );
            }
        }

        
        void OnKeyUpList(object sender, KeyEventArgs e)
        {
            // Make the enter behave like a OK
            if(e.KeyData == Keys.Enter && m_Cursors.SelectedIndex != -1)
            {
                // KeyData must equal Enter exactly, so Enter pressed with a modifier key does not
                // close the dialog.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
       
        public IResourceEntry SelectedItem
        {
            get
            {
                // Returns null when nothing is selected.
                return m_Cursors.SelectedItem as IResourceEntry;
            }
        }

    }
}

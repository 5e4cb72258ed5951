/*
 * Implements a modal editor that applies one set of download settings to one or more downloadable
 * resources at once. When the form loads, it fills two list boxes: servers shared by every edited
 * resource go in the used list, and all other known servers go in the available list. It also sets
 * the Critical and Excluded boxes, showing a mixed state when the resources disagree. The button
 * handlers move servers between and within the lists, and updateButtons keeps the buttons enabled
 * only when their action is possible. On OK, the input is checked, the choices are written back to
 * every resource, and the used list's order becomes each resource's server order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using OEIShared.Downloader;
using OEILocalization;

namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
    public class NWN2EditContentItemDialog : System.Windows.Forms.Form
    {
        #region Fields (20)

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelURLOf;
        private System.Windows.Forms.CheckBox chkCritical;
        private System.Windows.Forms.TextBox txtURLOverride;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Button btnSetupServers;
        private System.Windows.Forms.Label lblURLs;
        private System.Windows.Forms.Label labelAvailable;
        private System.Windows.Forms.ListBox lstAvailable;
        private System.Windows.Forms.ListBox lstUsed;
        private System.Windows.Forms.CheckBox chkExcluded;
        /// <summary>
        /// The resources being edited; every handler assumes at least one is present, and element 0
        /// supplies the title, the override text and the starting server set.
        /// </summary>
        private OEIShared.Downloader.DownloadableResource[] resourcesToEdit;
        /// <summary>
        /// Supplies the full server list and looks servers up by id; it is also passed to the
        /// server setup dialog.
        /// </summary>
        private OEIShared.Downloader.ContentManager contentManager;

        #endregion Fields

        #region Constructors (1)

        public NWN2EditContentItemDialog( ContentManager manager, DownloadableResource[] resources )
        {
            resourcesToEdit = resources;
            contentManager = manager;
            // The fields are assigned before this check, so an empty array throws before any
            // controls are built.
            if ( resources.Length == 0 )
            {
                throw new Exception( "unexpected error" );
            }
            InitializeComponent( );
        }

        #endregion Constructors

        #region Methods (16)

        // Protected Methods (1)

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        // Private Methods (15) 

        private void btnAdd_Click( object sender, EventArgs e )
        {
            // The state is refreshed first because this handler also runs on a double click in the
            // available list, where Add may not apply, for example when nothing is selected.
            updateButtons( );
            if ( !btnAdd.Enabled )
            {
                return;
            }
            object item = lstAvailable.SelectedItem;
            lstAvailable.Items.RemoveAt( lstAvailable.SelectedIndex );
            lstUsed.Items.Add( item );
            updateButtons( );
        }

        private void btnMoveUp_Click( object sender, EventArgs e )
        {
            updateButtons( );
            if ( !btnMoveUp.Enabled )
            {
                return;
            }
            int itemIdx = lstUsed.SelectedIndex;
            // This swaps the selected item with the one above it and moves the selection with it,
            // so index 2 swaps with 1 and the selection becomes 1. The Enabled check above
            // guarantees the index is at least 1.
            object tmp = lstUsed.Items[itemIdx - 1];
            lstUsed.Items[itemIdx - 1] = lstUsed.Items[itemIdx];
            lstUsed.Items[itemIdx] = tmp;
            lstUsed.SelectedIndex = itemIdx - 1;
            updateButtons( );
        }

        private void btnMoveDown_Click( object sender, EventArgs e )
        {
            updateButtons( );
            if ( !btnMoveDown.Enabled )
            {
                return;
            }
            int itemIdx = lstUsed.SelectedIndex;
            // This mirrors the move up; the Enabled check guarantees a next item exists.
            object tmp = lstUsed.Items[itemIdx + 1];
            lstUsed.Items[itemIdx + 1] = lstUsed.Items[itemIdx];
            lstUsed.Items[itemIdx] = tmp;
            lstUsed.SelectedIndex = itemIdx + 1;
            updateButtons( );
        }

        private void btnOK_Click( object sender, EventArgs e )
        {
            string val = txtURLOverride.Text;
            // An empty override is allowed; only text that is present has to form a valid URL.
            if ( val.Length > 0 )
            {
                if ( !DownloadServer.IsURLValid( val ) )
                {
                    MessageBox.Show( RMManager.GetString( this.GetType( ), "URLOverrideNotValid" ), RMManager.GetString( this.GetType( ), "URLOverrideHelp" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }
            }
            // When no server is chosen, several resources are refused outright, and a single
            // resource is accepted only if its override URL is valid.
            if ( lstUsed.Items.Count == 0 )
            {
                if ( resourcesToEdit.Length > 1 )
                {
                    MessageBox.Show( RMManager.GetString( this.GetType( ), "RequireOneServerToDownload" ), RMManager.GetString( this.GetType( ), "URLOverrideHelp" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }
                if ( !DownloadServer.IsURLValid( val ) )
                {
                    MessageBox.Show( RMManager.GetString( this.GetType( ), "RequireServerOrOverride" ), RMManager.GetString( this.GetType( ), "URLOverrideHelp" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }
            }
            // The override is stored only when one resource is edited, because the text box is
            // disabled and cleared when several are.
            if ( resourcesToEdit.Length == 1 )
            {
                resourcesToEdit[0].URLOverride = txtURLOverride.Text;
            }
            foreach ( DownloadableResource res in resourcesToEdit )
            {
                // Indeterminate means the resources disagreed and the user left the box alone, so
                // each resource keeps its own value.
                if ( chkCritical.CheckState != CheckState.Indeterminate )
                {
                    res.Critical = chkCritical.Checked;
                }
                if ( chkExcluded.CheckState != CheckState.Indeterminate )
                {
                    res.Excluded = chkExcluded.Checked;
                }
                // The server references are cleared and rebuilt, so every resource ends up with
                // exactly the used list, in its displayed order.
                res.ResetServers( null );
                foreach ( DownloadServer server in lstUsed.Items )
                {
                    res.addServerRef( server.Id );
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns the ids found in both lists, compared case-insensitively under the current
        /// culture, each kept once. For example, {A, b} and {B, c} give {B}, taking the spelling
        /// from the second list.
        /// </summary>
        private List<string> commonIds( List<string> idSet1, List<string> idSet2 )
        {
            List<string> output = new List<string>( );
            foreach ( string id1 in idSet1 )
            {
                foreach ( string id2 in idSet2 )
                {
                    if ( id1.Equals( id2, StringComparison.CurrentCultureIgnoreCase ) && output.IndexOf( id2 ) < 0 )
                    {
                        output.Add( id2 );
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Because the form's CancelButton is this button, pressing Esc also ends up here.
        /// </summary>
        private void btnCancel_Click( object sender, EventArgs e )
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close( );
        }

        private void btnSetupServers_Click( object sender, EventArgs e )
        {
            // Servers may be added or removed in the setup dialog, so both lists are rebuilt, but
            // only after an OK result.
            NWN2DownloadServerSetupDialog dialog = new NWN2DownloadServerSetupDialog( contentManager );
            if ( dialog.ShowDialog( this ) == DialogResult.OK )
            {
                updateLists( );
            }
        }

        private void updateButtons( )
        {
            btnAdd.Enabled = lstAvailable.SelectedItem != null;
            // Move up needs an item above the selection, and move down needs one below; with three
            // items and index 2 selected, Remove and Move up are enabled but Move down is not.
            if ( lstUsed.SelectedItem == null )
            {
                btnRemove.Enabled = false;
                btnMoveUp.Enabled = false;
                btnMoveDown.Enabled = false;
            }
            else
            {
                btnRemove.Enabled = true;
                btnMoveUp.Enabled = lstUsed.SelectedIndex > 0;
                btnMoveDown.Enabled = lstUsed.SelectedIndex != lstUsed.Items.Count - 1;
            }
        }

        /// <summary>
        /// Every available server is appended to the end of the used list in its current order, and
        /// then the available list is emptied.
        /// </summary>
        private void btnAddAll_Click( object sender, EventArgs e )
        {
            foreach ( object server in lstAvailable.Items )
            {
                lstUsed.Items.Add( server );
            }
            lstAvailable.Items.Clear( );
            updateButtons( );
        }

        private void btnRemove_Click( object sender, EventArgs e )
        {
            updateButtons( );
            if ( !btnRemove.Enabled )
            {
                return;
            }
            // This reverses Add. The selected server goes to the end of the available list, so its
            // earlier position is lost.
            object item = lstUsed.SelectedItem;
            lstUsed.Items.RemoveAt( lstUsed.SelectedIndex );
            lstAvailable.Items.Add( item );
            updateButtons( );
        }

        private void btnRemoveAll_Click( object sender, EventArgs e )
        {
            foreach ( object server in lstUsed.Items )
            {
                lstAvailable.Items.Add( server );
            }
            lstUsed.Items.Clear( );
            updateButtons( );
        }

        /// <summary>
        /// Both list boxes share this handler, so a selection change in either one refreshes every
        /// button.
        /// </summary>
        private void lstAvailable_SelectedIndexChanged( object sender, EventArgs e )
        {
            updateButtons( );
        }

        private void InitializeComponent( )
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( NWN2EditContentItemDialog ) );
            this.labelURLOf = new System.Windows.Forms.Label( );
            this.chkCritical = new System.Windows.Forms.CheckBox( );
            this.txtURLOverride = new System.Windows.Forms.TextBox( );
            this.btnMoveUp = new System.Windows.Forms.Button( );
            this.btnMoveDown = new System.Windows.Forms.Button( );
            this.btnOK = new System.Windows.Forms.Button( );
            this.btnCancel = new System.Windows.Forms.Button( );
            this.btnSetupServers = new System.Windows.Forms.Button( );
            this.btnRemove = new System.Windows.Forms.Button( );
            this.btnRemoveAll = new System.Windows.Forms.Button( );
            this.btnAddAll = new System.Windows.Forms.Button( );
            this.btnAdd = new System.Windows.Forms.Button( );
            this.lblURLs = new System.Windows.Forms.Label( );
            this.labelAvailable = new System.Windows.Forms.Label( );
            this.lstAvailable = new System.Windows.Forms.ListBox( );
            this.lstUsed = new System.Windows.Forms.ListBox( );
            this.chkExcluded = new System.Windows.Forms.CheckBox( );
            this.SuspendLayout( );
            // 
            // labelURLOf
            // 
            resources.ApplyResources( this.labelURLOf, "labelURLOf" );
            this.labelURLOf.Name = "labelURLOf";
            // 
            // chkCritical
            // 
            resources.ApplyResources( this.chkCritical, "chkCritical" );
            this.chkCritical.Name = "chkCritical";
            this.chkCritical.UseVisualStyleBackColor = true;
            // 
            // txtURLOverride
            // 
            resources.ApplyResources( this.txtURLOverride, "txtURLOverride" );
            this.txtURLOverride.Name = "txtURLOverride";
            // 
            // btnMoveUp
            // 
            resources.ApplyResources( this.btnMoveUp, "btnMoveUp" );
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler( this.btnMoveUp_Click );
            // 
            // btnMoveDown
            // 
            resources.ApplyResources( this.btnMoveDown, "btnMoveDown" );
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler( this.btnMoveDown_Click );
            // 
            // btnOK
            // 
            resources.ApplyResources( this.btnOK, "btnOK" );
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources( this.btnCancel, "btnCancel" );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
            // 
            // btnSetupServers
            // 
            resources.ApplyResources( this.btnSetupServers, "btnSetupServers" );
            this.btnSetupServers.Name = "btnSetupServers";
            this.btnSetupServers.UseVisualStyleBackColor = true;
            this.btnSetupServers.Click += new System.EventHandler( this.btnSetupServers_Click );
            // 
            // btnRemove
            // 
            resources.ApplyResources( this.btnRemove, "btnRemove" );
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler( this.btnRemove_Click );
            // 
            // btnRemoveAll
            // 
            resources.ApplyResources( this.btnRemoveAll, "btnRemoveAll" );
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler( this.btnRemoveAll_Click );
            // 
            // btnAddAll
            // 
            resources.ApplyResources( this.btnAddAll, "btnAddAll" );
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler( this.btnAddAll_Click );
            // 
            // btnAdd
            // 
            resources.ApplyResources( this.btnAdd, "btnAdd" );
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler( this.btnAdd_Click );
            // 
            // lblURLs
            // 
            resources.ApplyResources( this.lblURLs, "lblURLs" );
            this.lblURLs.Name = "lblURLs";
            // 
            // labelAvailable
            // 
            resources.ApplyResources( this.labelAvailable, "labelAvailable" );
            this.labelAvailable.Name = "labelAvailable";
            // 
            // lstAvailable
            // 
            this.lstAvailable.FormattingEnabled = true;
            resources.ApplyResources( this.lstAvailable, "lstAvailable" );
            this.lstAvailable.Name = "lstAvailable";
            this.lstAvailable.SelectedIndexChanged += new System.EventHandler( this.lstAvailable_SelectedIndexChanged );
            this.lstAvailable.DoubleClick += new System.EventHandler( this.btnAdd_Click );
            // 
            // lstUsed
            // 
            this.lstUsed.FormattingEnabled = true;
            resources.ApplyResources( this.lstUsed, "lstUsed" );
            this.lstUsed.Name = "lstUsed";
            this.lstUsed.SelectedIndexChanged += new System.EventHandler( this.lstAvailable_SelectedIndexChanged );
            this.lstUsed.DoubleClick += new System.EventHandler( this.btnRemove_Click );
            // 
            // chkExcluded
            // 
            resources.ApplyResources( this.chkExcluded, "chkExcluded" );
            this.chkExcluded.Name = "chkExcluded";
            this.chkExcluded.UseVisualStyleBackColor = true;
            // 
            // NWN2EditContentItemDialog
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add( this.chkExcluded );
            this.Controls.Add( this.btnRemove );
            this.Controls.Add( this.btnRemoveAll );
            this.Controls.Add( this.btnAddAll );
            this.Controls.Add( this.btnAdd );
            this.Controls.Add( this.lblURLs );
            this.Controls.Add( this.labelAvailable );
            this.Controls.Add( this.lstAvailable );
            this.Controls.Add( this.lstUsed );
            this.Controls.Add( this.btnSetupServers );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.btnMoveDown );
            this.Controls.Add( this.btnMoveUp );
            this.Controls.Add( this.txtURLOverride );
            this.Controls.Add( this.chkCritical );
            this.Controls.Add( this.labelURLOf );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NWN2EditContentItemDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler( this.onLoad );
            this.ResumeLayout( false );
            this.PerformLayout( );

        }

        /// <summary>
        /// Rebuilds both lists from scratch: the used list holds only servers referenced by every
        /// edited resource, and the available list holds all other known servers.
        /// </summary>
        private void updateLists( )
        {
            this.lstUsed.Items.Clear( );
            this.lstAvailable.Items.Clear( );
            List<DownloadServer> allServerList = contentManager.DownloadServers.GetServerList( );
            // The intersection starts from the first resource's ids and is narrowed by each
            // resource in turn. It stops early once it is empty, because no later resource can add
            // ids back.
            List<string> commonServers = resourcesToEdit[0].GetServerIds( );
            foreach ( DownloadableResource res in resourcesToEdit )
            {
                commonServers = commonIds( commonServers, res.GetServerIds( ) );
                if ( commonServers.Count == 0 )
                {
                    break;
                }
            }
            foreach ( DownloadServer server in allServerList )
            {
                // This membership test is case-sensitive, unlike commonIds, so an id that differs
                // only in case from a shared id appears in the available list.
                if ( !commonServers.Contains( server.Id ) )
                {
                    this.lstAvailable.Items.Add( server );
                }
            }
            foreach ( string id in commonServers )
            {
                // Ids that no longer match a known server are skipped, so they disappear from the
                // resource when OK rebuilds its server list.
                DownloadServer server = contentManager.DownloadServers.getServerById( id );
                if ( server != null )
                {
                    this.lstUsed.Items.Add( server );
                }
            }
        }



        private void onLoad( object sender, EventArgs e )
        {
            btnMoveUp.Enabled = false;
            btnMoveDown.Enabled = false;
            updateLists( );
            // The title is the first name; with several resources it becomes the first and second
            // names followed by "...".
            this.Text = resourcesToEdit[0].Name;
            if ( resourcesToEdit.Length == 0 )
            {
                throw new Exception( "unexpected error" );
            }
            else if ( resourcesToEdit.Length == 1 )
            {
                txtURLOverride.Text = resourcesToEdit[0].URLOverride;
                txtURLOverride.Enabled = true;
            }
            else
            {
                this.Text = Text + " " + resourcesToEdit[1].Name + "...";
                txtURLOverride.Text = "";
                txtURLOverride.Enabled = false;
            }
            btnAdd.Enabled = false;
            btnAddAll.Enabled = true;
            btnRemove.Enabled = false;
            btnRemoveAll.Enabled = true;
            // The Critical and Excluded flags are tallied to choose each box's state. For example,
            // with 3 resources of which 2 are critical, the box shows Indeterminate, and with all
            // 3 critical it shows Checked.
            int critTrue = 0;
            int excTrue = 0;
            foreach ( DownloadableResource resource in resourcesToEdit )
            {
                if ( resource.Critical )
                {
                    critTrue++;
                }
                if ( resource.Excluded )
                {
                    excTrue++;
                }
            }
            // When no resource has the flag set, the box keeps the state that InitializeComponent
            // gave it.
            if ( critTrue > 0 )
            {
                chkCritical.CheckState = ( critTrue == resourcesToEdit.Length )
                    ? CheckState.Checked
                    : CheckState.Indeterminate;
            }
            if ( excTrue > 0 )
            {
                chkExcluded.CheckState = ( excTrue == resourcesToEdit.Length )
                    ? CheckState.Checked
                    : CheckState.Indeterminate;
            }
        }

        #endregion Methods
    }
}

/*
 * Dialog that edits the download server list of a ContentManager in place. updateList rebuilds the
 * list box from the manager after every change, and choosing a row hands that server to the
 * property grid. Add, Remove and grid edits all change the manager's list at once. OK only closes
 * the dialog, so no change is held back for a later save or undo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OEIShared.Downloader;

namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
    /// <summary>
    /// The content manager's download servers: add, remove, and edit the selected one in the grid.
    /// </summary>
    public class NWN2DownloadServerSetupDialog : Form
    {
        private ContentManager m_cManager;
        private ListBox serversListBox;
        private PropertyGrid serverPropertyGrid;

        public NWN2DownloadServerSetupDialog( ContentManager manager )
        {
            m_cManager = manager;
            Text = "Download Servers";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size( 480, 320 );
            serversListBox = new ListBox( );
            serversListBox.Dock = DockStyle.Left;
            serversListBox.Width = 180;
            serversListBox.SelectedIndexChanged += new EventHandler( OnServerSelected );
            serverPropertyGrid = new PropertyGrid( );
            serverPropertyGrid.Dock = DockStyle.Fill;
            serverPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler( OnServerChanged );
            FlowLayoutPanel buttons = new FlowLayoutPanel( );
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button okButton = new Button( );
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            Button addButton = new Button( );
            addButton.Text = "Add";
            addButton.Click += new EventHandler( OnAddClick );
            Button removeButton = new Button( );
            removeButton.Text = "Remove";
            removeButton.Click += new EventHandler( OnRemoveClick );
            // With right-to-left flow the first control sits rightmost, so the buttons read Add,
            // Remove, OK from left to right.
            buttons.Controls.AddRange( new Control[] { okButton, removeButton, addButton } );
            // The Fill grid is added first because docking lays out the last-added controls first,
            // so the grid takes only the space the bottom panel and the left list leave.
            Controls.Add( serverPropertyGrid );
            Controls.Add( serversListBox );
            Controls.Add( buttons );
            AcceptButton = okButton;
            updateList( );
        }

        private void updateList( )
        {
            // Clearing the items drops the current selection, so callers that need a selected row
            // set it again after the refill.
            serversListBox.Items.Clear( );
            foreach ( DownloadServer server in m_cManager.DownloadServers.GetServerList( ) )
            {
                serversListBox.Items.Add( server );
            }
        }

        private void OnServerSelected( object sender, EventArgs e )
        {
            serverPropertyGrid.SelectedObject = serversListBox.SelectedItem;
        }

        private void OnServerChanged( object sender, PropertyValueChangedEventArgs e )
        {
            // The list shows each server through ToString, so it is redrawn after an edit.
            int index = serversListBox.SelectedIndex;
            updateList( );
            // Setting the index selects the row again, so the edited server stays selected and
            // stays in the grid.
            serversListBox.SelectedIndex = index;
        }

        private void OnAddClick( object sender, EventArgs e )
        {
            DownloadServer server = new DownloadServer( );
            m_cManager.DownloadServers.AddServer( server );
            updateList( );
            // Selecting the new server by reference puts it in the grid straight away, ready for
            // its fields to be filled in.
            serversListBox.SelectedItem = server;
        }

        private void OnRemoveClick( object sender, EventArgs e )
        {
            DownloadServer server = serversListBox.SelectedItem as DownloadServer;
            // With no row selected, the click does nothing.
            if ( server != null )
            {
                m_cManager.DownloadServers.RemoveServer( server );
                updateList( );
            }
        }
    }
}

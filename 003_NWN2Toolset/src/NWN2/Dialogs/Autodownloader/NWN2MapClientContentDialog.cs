/*
 * Lists the downloadable resources a ContentManager reports and shows the selected ones in a
 * property grid. The list is filled once in the constructor and never refreshed, and the module
 * only supplies the window title. Edits made in the grid change the listed objects themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using OEIShared.Downloader;

namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
    /// <summary>
    /// The module's downloadable client content: each item is listed and edited in the grid.
    /// </summary>
    public class NWN2MapClientContentDialog : Form
    {
        private ContentManager m_cManager;
        private ListBox itemsListBox;
        private PropertyGrid itemPropertyGrid;

        public NWN2MapClientContentDialog( NWN2GameModule module, ContentManager manager )
        {
            m_cManager = manager;
            Text = module.Name;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size( 520, 360 );
            itemsListBox = new ListBox( );
            itemsListBox.Dock = DockStyle.Left;
            itemsListBox.Width = 220;
            itemsListBox.SelectionMode = SelectionMode.MultiExtended;
            // The result is cast to object[], which an array of any reference type passes, and the
            // list box shows each item by its ToString text.
            itemsListBox.Items.AddRange( (object[])m_cManager.GetDownloadableResources( ) );
            itemsListBox.SelectedIndexChanged += new EventHandler( OnItemSelected );
            itemPropertyGrid = new PropertyGrid( );
            itemPropertyGrid.Dock = DockStyle.Fill;
            Button closeButton = new Button( );
            closeButton.Text = "Close";
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Dock = DockStyle.Bottom;
            Controls.Add( itemPropertyGrid );
            Controls.Add( itemsListBox );
            Controls.Add( closeButton );
            AcceptButton = closeButton;
        }

        private void OnItemSelected( object sender, EventArgs e )
        {
            object[] selected = new object[itemsListBox.SelectedItems.Count];
            itemsListBox.SelectedItems.CopyTo( selected, 0 );
            // Every selected item goes to the grid at once. With several selected, the grid shows
            // only the properties they share, and a change applies to each of them. An empty
            // selection gives an empty array and a blank grid.
            itemPropertyGrid.SelectedObjects = selected;
        }
    }
}

/*
 * Lists the content manager's downloadable resources, lets the user filter them by name, and opens
 * an edit dialog for the selected ones. The constructor fetches the resource array once. OnLoad
 * fills the list box from it, and the filter handler rebuilds the list from that same cached array
 * rather than asking the manager again. Edit is enabled only while something is selected, and both
 * the Edit button and a double-click pass every selected resource to NWN2EditContentItemDialog,
 * shown modally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using OEIShared.Downloader;


namespace NWN2Toolset.NWN2.Dialogs.Autodownloader
{
    public class NWN2ManageContentItemsDialog : Form
    {
        private ContentManager m_cManager;
        private DownloadableResource[] m_cResources;
        private IContainer components;
        private Button cancelButton;
        private TextBox filterTextBox;
        private ListBox itemsListBox;
        private Button editButton;
        private Label filterLabel;
        private Label itemsLabel;

        public NWN2ManageContentItemsDialog(NWN2GameModule module, ContentManager manager)
        {
            InitializeComponent();

            m_cManager = manager;
            m_cResources = m_cManager.GetDownloadableResources();

        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Array covariance lets the typed array pass as object[] to AddRange.
            itemsListBox.Items.AddRange((object[])m_cResources);
            editButton.Enabled = false;
        }

        /// <summary>
        /// Runs on Validating, so the list is refiltered when focus leaves the text box, not on
        /// each keystroke.
        /// </summary>
        private void OnFilterTextValidating(object sender, CancelEventArgs e)
        {
            itemsListBox.Items.Clear();
            string sFilter = filterTextBox.Text.Trim().ToUpper();
            // Trim never returns null, so bShowAll is set only for blank or whitespace-only input.
            bool bShowAll = sFilter == null || sFilter.Length == 0;
            foreach (DownloadableResource cResource in m_cResources)
            {
                // Upper-casing both sides makes this a case-insensitive substring test. For
                // example, the filter "ore" becomes "ORE" and matches "Forest Pack".
                if (bShowAll || cResource.Name.ToUpper().Contains(sFilter))
                {
                    itemsListBox.Items.Add(cResource);
                }
            }
            // Clearing the selection and disabling Edit keeps the button in step with the rebuilt,
            // unselected list.
            itemsListBox.SelectedItems.Clear();
            editButton.Enabled = false;
        }

        private void OnItemsListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            editButton.Enabled = itemsListBox.SelectedItems.Count > 0;
        }

        private void OnItemsListBoxDoubleClick(object sender, EventArgs e)
        {
            if (itemsListBox.SelectedItems.Count > 0)
            {
                DownloadableResource[] cSelected = new DownloadableResource[itemsListBox.SelectedItems.Count];
                // The list box only ever receives DownloadableResource objects, so the selection
                // copies into this typed array.
                itemsListBox.SelectedItems.CopyTo(cSelected, 0);
                NWN2EditContentItemDialog cDialog = new NWN2EditContentItemDialog(m_cManager, cSelected);
                cDialog.ShowDialog(this);
            }
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            // Reuses the double-click path, so Edit also needs at least one selected item.
            OnItemsListBoxDoubleClick(sender, e);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			cancelButton = new Button();
			filterTextBox = new TextBox();
			itemsListBox = new ListBox();
			editButton = new Button();
			filterLabel = new Label();
			itemsLabel = new Label();
			this.SuspendLayout();
			// 
			// cancel_btn
			// 
			cancelButton.Location = new System.Drawing.Point(250, 41);
			cancelButton.Name = "cancel_btn";
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 5;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new System.EventHandler(OnCancel);
			// 
			// filterTextBox
			// 
			filterTextBox.Location = new System.Drawing.Point(46, 12);
			filterTextBox.Name = "filterTextBox";
			filterTextBox.Size = new System.Drawing.Size(198, 20);
			filterTextBox.TabIndex = 1;
			filterTextBox.Validating += new CancelEventHandler(OnFilterTextValidating);
			// 
			// itemsListBox
			// 
			itemsListBox.FormattingEnabled = true;
			itemsListBox.Location = new System.Drawing.Point(12, 54);
			itemsListBox.Name = "itemsListBox";
			itemsListBox.SelectionMode = SelectionMode.MultiExtended;
			itemsListBox.Size = new System.Drawing.Size(232, 160);
			itemsListBox.TabIndex = 3;
			itemsListBox.SelectedIndexChanged += new EventHandler(OnItemsListBoxSelectedIndexChanged);
			itemsListBox.DoubleClick += new EventHandler(OnItemsListBoxDoubleClick);
			// 
			// editButton
			// 
			editButton.Location = new System.Drawing.Point(250, 12);
			editButton.Name = "editButton";
			editButton.Size = new System.Drawing.Size(75, 23);
			editButton.TabIndex = 4;
			editButton.Text = "Edit...";
			editButton.UseVisualStyleBackColor = true;
			editButton.Click += new EventHandler(OnEditButtonClick);
			// 
			// filterLabel
			// 
			filterLabel.AutoSize = true;
			filterLabel.Location = new System.Drawing.Point(14, 15);
			filterLabel.Name = "filterLabel";
			filterLabel.Size = new System.Drawing.Size(32, 13);
			filterLabel.TabIndex = 0;
			filterLabel.Text = "Filter:";
			// 
			// itemsLabel
			// 
			itemsLabel.AutoSize = true;
			itemsLabel.Location = new System.Drawing.Point(14, 38);
			itemsLabel.Name = "itemsLabel";
			itemsLabel.Size = new System.Drawing.Size(215, 13);
			itemsLabel.TabIndex = 2;
			itemsLabel.Text = "Double-Click An Item To View Its Properties:";
			// 
			// NWN2ManageContentItems
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 228);
			ControlBox = false;
			this.Controls.Add(itemsLabel);
			this.Controls.Add(filterLabel);
			this.Controls.Add(editButton);
			this.Controls.Add(itemsListBox);
			this.Controls.Add(filterTextBox);
			this.Controls.Add(cancelButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "NWN2ManageContentItems";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			this.Text = "Manage Community Resources";
			Load += new EventHandler(OnLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}

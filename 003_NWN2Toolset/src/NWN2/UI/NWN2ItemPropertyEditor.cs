using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.Utils;

using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;


namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Form for editing <see cref="NWN2ItemPropertyCollection"/> instances.
	/// </summary>
	/// <remarks>
	/// <para>This dialog follows the convention of creating <b>Copies</b> of the item properties in the collection.</para>
	/// </remarks>
	public class NWN2ItemPropertyEditor : System.Windows.Forms.Form
	{
		private Crownwood.DotNetMagic.Controls.TabbedGroups tabbedGroups;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel buttonPanel;
		private NWN2ItemPropertyPalette availablePalette;
		private NWN2ItemPropertyCollectionPanel selectedPropertiesPanel;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.Panel availablePanel;
		private System.Windows.Forms.Panel selectedPanel;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button addButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private bool loaded;
		private NWN2ItemPropertyCollection collection;
		private Crownwood.DotNetMagic.Controls.TabPage thisPage;
		private Crownwood.DotNetMagic.Controls.TabPage browserPage;
		private Crownwood.DotNetMagic.Controls.TabPage thisPropertyPage;
		private Crownwood.DotNetMagic.Controls.TabGroupLeaf leftLeaf;
		private Crownwood.DotNetMagic.Controls.TabGroupLeaf topLeaf;
		private Crownwood.DotNetMagic.Controls.TabGroupLeaf bottomLeaf;
		private TwoDAReference type;

		/// <summary>
		/// Creates a new instance of the <see cref="NWN2ItemPropertyEditor"/>.
		/// </summary>
		public NWN2ItemPropertyEditor()
		{
			//
			// Required for VS.NET Windows Form designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detaching here, before the collection outlives the form, keeps the collection's
				// Removed event from holding a reference to this disposed editor.
				this.DetatchHandlers();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ItemPropertyEditor));
			this.tabbedGroups = new Crownwood.DotNetMagic.Controls.TabbedGroups();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.availablePalette = new NWN2Toolset.NWN2.UI.NWN2ItemPropertyPalette();
			this.selectedPropertiesPanel = new NWN2Toolset.NWN2.UI.NWN2ItemPropertyCollectionPanel();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.availablePanel = new System.Windows.Forms.Panel();
			this.addButton = new System.Windows.Forms.Button();
			this.selectedPanel = new System.Windows.Forms.Panel();
			this.removeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).BeginInit();
			this.buttonPanel.SuspendLayout();
			this.availablePanel.SuspendLayout();
			this.selectedPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabbedGroups
			// 
			this.tabbedGroups.AllowDrop = true;
			this.tabbedGroups.AtLeastOneLeaf = true;
			resources.ApplyResources(this.tabbedGroups, Demeanor.StringEncryptor.ᐁ("ᓝᓊᓋᓋᓎᓍᒰᓛᓘᓞᓙᓜᒚ"));
			this.tabbedGroups.Name = Demeanor.StringEncryptor.ᐁ("ᓝᓊᓋᓋᓎᓍᒰᓛᓘᓞᓙᓜᒚ");
			this.tabbedGroups.ProminentLeaf = null;
			this.tabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
			this.tabbedGroups.PageCloseRequest += new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(this.OnPageCloseRequest);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			resources.ApplyResources(this.buttonPanel, Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒫᓘᓝᓝᓘᓖ"));
			this.buttonPanel.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒫᓘᓝᓝᓘᓖ");
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ"));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒬᓊᓗᓌᓎᓕ");
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒸᒴ"));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒸᒴ");
			// 
			// availablePalette
			// 
            this.availablePalette.BaseItemType = (TwoDAReference)resources.GetObject(Demeanor.StringEncryptor.ᐁ("ᓒᓝᓎᓖᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒹᓊᓕᓎᓝᓝᓎᒗᒫᓊᓜᓎᒲᓝᓎᓖᒽᓢᓙᓎ"));
			resources.ApplyResources(this.availablePalette, Demeanor.StringEncryptor.ᐁ("ᓒᓝᓎᓖᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒹᓊᓕᓎᓝᓝᓎ"));
			this.availablePalette.Name = Demeanor.StringEncryptor.ᐁ("ᓒᓝᓎᓖᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒹᓊᓕᓎᓝᓝᓎ");
			this.availablePalette.RestrictPropertiesByBaseItemType = false;
			this.availablePalette.SelectionChanged += new System.EventHandler(this.OnSelectionChangedAvailableView);
			this.availablePalette.TreeDoubleClick += new System.EventHandler(this.OnAvailableDoubleClick);
			// 
			// selectedPropertiesPanel
			// 
			resources.ApplyResources(this.selectedPropertiesPanel, Demeanor.StringEncryptor.ᐁ("ᓒᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒹᓊᓗᓎᓕ"));
			this.selectedPropertiesPanel.Name = Demeanor.StringEncryptor.ᐁ("ᓒᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒹᓊᓗᓎᓕ");
			this.selectedPropertiesPanel.Properties = null;
			this.selectedPropertiesPanel.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
			this.selectedPropertiesPanel.TreeKeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeKeyDown);
			this.selectedPropertiesPanel.TreeDoubleClick += new System.EventHandler(this.OnSelectedDoubleClick);
			// 
			// propertyGrid
			// 
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			resources.ApplyResources(this.propertyGrid, Demeanor.StringEncryptor.ᐁ("ᓙᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ"));
			this.propertyGrid.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓛᓘᓙᓎᓛᓝᓢᒰᓛᓒᓍ");
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnSelectedPropertyValueChanged);
			// 
			// availablePanel
			// 
			this.availablePanel.Controls.Add(this.availablePalette);
			this.availablePanel.Controls.Add(this.addButton);
			resources.ApplyResources(this.availablePanel, Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"));
			this.availablePanel.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒪᓍᓍᒹᓛᓘᓙᓎᓛᓝᓢ"));
			this.addButton.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒪᓍᓍᒹᓛᓘᓙᓎᓛᓝᓢ");
			this.addButton.Click += new System.EventHandler(this.btnAvailableAdd_Click);
			// 
			// selectedPanel
			// 
			this.selectedPanel.Controls.Add(this.selectedPropertiesPanel);
			this.selectedPanel.Controls.Add(this.removeButton);
			resources.ApplyResources(this.selectedPanel, Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ"));
			this.selectedPanel.Name = Demeanor.StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ");
			// 
			// removeButton
			// 
			resources.ApplyResources(this.removeButton, Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎᒹᓛᓘᓙᓎᓛᓝᓢ"));
			this.removeButton.Name = Demeanor.StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎᒹᓛᓘᓙᓎᓛᓝᓢ");
			this.removeButton.Click += new System.EventHandler(this.btnSelectedRemove_Click);
			// 
			// NWN2ItemPropertyEditor
			// 
			resources.ApplyResources(this, Demeanor.StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
			this.ControlBox = false;
			this.Controls.Add(this.selectedPanel);
			this.Controls.Add(this.availablePanel);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.tabbedGroups);
			this.Controls.Add(this.buttonPanel);
			this.Name = Demeanor.StringEncryptor.ᐁ("ᒷᓀᒷᒛᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓢᒮᓍᓒᓝᓘᓛ");
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).EndInit();
			this.buttonPanel.ResumeLayout(false);
			this.availablePanel.ResumeLayout(false);
			this.selectedPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Form Layout
		/// <summary>
		/// Initializes the right panel for mangement of existing item properties.
		/// </summary>
		private void InitRightPanel()
		{
			// The designer-created root sequence's first entry becomes the left leaf; the as-cast
			// yields null if that entry is not a leaf, and the TabPages.Add below would then
			// throw.
			this.leftLeaf = this.tabbedGroups.RootSequence[0] as Crownwood.DotNetMagic.Controls.TabGroupLeaf;

			// Create groups
			Crownwood.DotNetMagic.Controls.TabGroupSequence sequence = this.tabbedGroups.RootSequence.AddNewSequence(Crownwood.DotNetMagic.Common.LayoutDirection.Vertical);
			// Top and bottom leaves share one vertical sequence, so the browser sits above the
			// property grid.
			this.topLeaf = sequence.AddNewLeaf();
			this.bottomLeaf = sequence.AddNewLeaf();

			// Insert our control into the tabgroup so that it can 
			// be dynamically moved around
			this.selectedPropertiesPanel.Properties = this.Properties;
			this.thisPage = new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(),Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓢᒮᓍᓒᓝᓘᓛᓈᒬᓛᓎᓊᓝᓎᒭᓎᓏᓊᓞᓕᓝᒽᓊᓋᓜᓈᒬᓞᓛᓛᓎᓗᓝᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ")), this.selectedPanel);
			this.leftLeaf.TabPages.Add(this.thisPage);
		}

		/// <summary>
		/// Initializes the left panel for browsing valid <see cref="NWN2ItemProperty"/> instances.
		/// </summary>
		private void InitLeftPanel()
		{
			// BaseItemType must be set before load, since the palette reads it here once and
			// restricts the available list by it.
			this.availablePalette.BaseItemType = this.BaseItemType;
			this.availablePalette.RestrictPropertiesByBaseItemType = true;

			this.browserPage =
				new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(),Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓢᒮᓍᓒᓝᓘᓛᓈᒬᓛᓎᓊᓝᓎᒭᓎᓏᓊᓞᓕᓝᒽᓊᓋᓜᓈᒪᓟᓊᓒᓕᓊᓋᓕᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜ")), this.availablePanel);
			this.topLeaf.TabPages.Add(this.browserPage);

			// Add the second window to the property editor
			this.thisPropertyPage =
				new Crownwood.DotNetMagic.Controls.TabPage(OEILocalization.RMManager.GetString(this.GetType(),Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓢᒮᓍᓒᓝᓘᓛᓈᒬᓛᓎᓊᓝᓎᒭᓎᓏᓊᓞᓕᓝᒽᓊᓋᓜᓈᒼᓎᓕᓎᓌᓝᓎᓍᒹᓛᓘᓙᓎᓛᓝᓢ")), this.propertyGrid);
			this.bottomLeaf.TabPages.Add(this.thisPropertyPage);

			// The tree of existing properties gets focus first, not the browser.
			this.tabbedGroups.ActiveLeaf = this.leftLeaf;
		}
		#endregion

		#region Event subscription
		/// <summary>
		/// Subscribes this form to events of interest.
		/// </summary>
		private void AttachHandlers()
		{
			if (this.Properties != null)
			{
                // Only Removed is watched: an added property never needs to clear the grid, but a
                // removed one may be the object it is showing.
                this.Properties.Removed += new OEICollectionWithEvents.ChangeHandler(this.HandleRemoved);
			}
		}

		/// <summary>
		/// Unsubscribes this from from events of interest.
		/// </summary>
		private void DetatchHandlers()
		{
			if (this.Properties != null)
			{
                this.Properties.Removed -= new OEICollectionWithEvents.ChangeHandler(this.HandleRemoved);
			}
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Responds to form load events.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// This flag is set before layout and is never read in this form.
			this.loaded = true;

			// Building the tab layout is skipped in the designer, where Properties and
			// BaseItemType have no values.
			if (!CommonUtils.DesignMode)
			{
				// The right panel must run first because it creates topLeaf and bottomLeaf, which
				// InitLeftPanel fills.
				this.InitRightPanel();
				this.InitLeftPanel();
			}
		}

		/// <summary>
		/// Prevents editor from being disposed when request made by user.
		/// </summary>
		private void OnPageCloseRequest(Crownwood.DotNetMagic.Controls.TabbedGroups sender, Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs e)
		{
			// Closing any tab is always refused, because a closed page would leave its panel or
			// grid unreachable with no way to reopen it.
			e.Cancel = true;
		}

		/// <summary>
		/// Responds to selection changed events in the selected collection view.
		/// </summary>
		private void OnSelectionChanged(Object sender, System.EventArgs e)
		{
			NWN2ItemPropertyCollection properties = this.selectedPropertiesPanel.SelectedProperties;

			// With an empty selection the grid keeps its last object; only the remove button
			// reflects the empty state.
			if (properties.Count > 0)
			{
				this.propertyGrid.SelectedObject = properties[0];
			}

			// enable or disable the remove button
			this.removeButton.Enabled = (properties.Count > 0);
		}

		/// <summary>
		/// Responds to selection changed events in the available properties view.
		/// </summary>
		private void OnSelectionChangedAvailableView(Object sender, System.EventArgs e)
		{
			// enable or disable the add button
			this.addButton.Enabled = this.availablePalette.SelectedProperties.Count > 0;
		}

		/// <summary>
		/// Responds to property value changed in the grid.
		/// </summary>
		private void OnSelectedPropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
            // this is only needed when changing the value of something that isn't word like an ability
			// which causes it's string representation to change
			this.selectedPropertiesPanel.RefreshProperty(this.propertyGrid.SelectedObject as NWN2ItemPropertyInfo);
		}

		/// <summary>
		/// Responds to the add button being clicked.
		/// </summary>
		private void btnAvailableAdd_Click(object sender, System.EventArgs e)
		{
			// Selecting nothing adds nothing; selecting several adds one new copy of each.
			foreach (NWN2ItemPropertyInfo info in this.availablePalette.SelectedProperties)
			{
				//we duplicate the copy so it and its parameters aren't in sync in the same collection
				Properties.Add(CommonUtils.SerializationClone(info) as NWN2ItemPropertyInfo);
			}
		}

		/// <summary>
		/// Responds to the remove button being clicked.
		/// </summary>
		private void btnSelectedRemove_Click(object sender, System.EventArgs e)
		{
			// No is the default button, so pressing Enter does not delete.
			System.Windows.Forms.DialogResult result =
				System.Windows.Forms.MessageBox.Show(
					OEILocalization.RMManager.GetString(this.GetType(),Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓝᓎᓖᒹᓛᓘᓙᓎᓛᓝᓢᒮᓍᓒᓝᓘᓛᓈᓋᓞᓝᓝᓘᓗᒻᓎᓖᓘᓟᓎᒹᓛᓘᓙᓎᓛᓝᓢᓈᒬᓕᓒᓌᓔᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")),
					OEILocalization.RMManager.GetString(this.GetType(),Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button2);

			// Any answer other than No, though only Yes can arrive here, goes on to remove.
			if (result == DialogResult.No)
			{
				return;
			}
			
			// The selection is copied first because removing from Properties updates the bound
			// panel and so the live selection being enumerated.
			ArrayList selectionCopy = new ArrayList();
			foreach (NWN2ItemPropertyInfo info in this.selectedPropertiesPanel.SelectedProperties)
			{
				selectionCopy.Add(info);
			}

			foreach (NWN2ItemPropertyInfo info in selectionCopy)
			{
				// Each removal raises Removed, and HandleRemoved clears the grid if it showed this
				// item.
				Properties.Remove(info); //collection is bound to display property
			}

			//since the selection no longer will exist we have to disable the remove button
			this.removeButton.Enabled = false;
		}

		/// <summary>
		/// Responds to double clicking on a item property in the collection.
		/// </summary>
		private void OnSelectedDoubleClick(object sender, System.EventArgs e)
		{
			// A double click removes rather than edits, still behind the confirmation box.
			this.btnSelectedRemove_Click(sender, e);
		}

		/// <summary>
		/// Responds to key events in the selected tree view.
		/// </summary>
		private void OnTreeKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Delete removes; every other key is ignored.
			if (e.KeyCode == Keys.Delete)
			{
				this.btnSelectedRemove_Click(sender, e);
			}
		}

		/// <summary>
		/// Allows double clicking items in the available tree to add them.
		/// </summary>
		private void OnAvailableDoubleClick(object sender, System.EventArgs e)
		{
			this.btnAvailableAdd_Click(sender, e);
		}

		/// <summary>
		/// Responds to the removal of the item properties copied being added.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="index"></param>
		/// <param name="value"></param>
        private void HandleRemoved(OEICollectionWithEvents sender, int index, object value)
		{
			// Reference comparison: the grid is cleared only when the removed object is the exact
			// instance it is showing.
			if (this.propertyGrid.SelectedObject == value)
			{
				this.propertyGrid.SelectedObject = null;
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Collection of <see cref="NWN2ItemPropertyInfo"/> instances being edited.
		/// </summary>
		public NWN2ItemPropertyCollection Properties
		{
			get { return this.collection; }
			set
			{
				// Handlers come off the old collection before the swap and go onto the new one
				// after it; a null value on either side is skipped.
				this.DetatchHandlers();
				this.collection = value;
				this.AttachHandlers();
			}
		}

		/// <summary>
		/// Base item type of the <c>Item</c> whose properities are being edited.
		/// </summary>
		/// <remarks>
		/// <para>This is used to decide what properties to show in the left panel.</para>
		/// </remarks>
		public TwoDAReference BaseItemType
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		#endregion
	}
}

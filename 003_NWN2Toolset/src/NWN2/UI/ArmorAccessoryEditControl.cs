using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// This control shows and allows the editing of the accessories for the various body parts
	/// </summary>
	public partial class ArmorAccessoryEditControl : UserControl
	{
		/// <summary>
		/// This event is raised when the index of the item for the combo box changes
		/// </summary>
		public EventHandler AccessoryChanged = null;
		/// <summary>
		/// This event is raised when the tint of the accessory changes
		/// </summary>
		public EventHandler TintChanged = null;

		/// <summary>
		/// The data object we are editing
		/// </summary>
		private NWN2ArmorAccessory accessory = null;
		/// <summary>
		/// The creature template we need data from
		/// </summary>
		private NWN2CreatureTemplate creature = null;
		/// <summary>
		/// Makes sure the windows have been initialized before we access them
		/// </summary>
		private bool loaded = false;
		/// <summary>
		/// Provides specific access to the Accessory drop down by adding new functionality to the base drop down
		/// </summary>
		ArmorAccessoryComboBox accessoryComboBox;

		/// <summary>
		/// Default constructor to set up the controls
		/// </summary>
		public ArmorAccessoryEditControl()
		{
			// The designer code must run first so tintButtonSet exists before its tint is replaced
			// below.
			InitializeComponent();
			if (!CommonUtils.DesignMode)
			{
				// The starting tint comes from this control's resources rather than a hard-coded
				// value, and is skipped in the designer.
				ComponentResourceManager resources = new ComponentResourceManager(typeof(ArmorAccessoryEditControl));
				tintButtonSet.Tint = (OEITintSet) resources.GetObject("TintButton.Tint");
			}
		}


		/// <summary>
		/// Implements hooking up to the events on the controls
		/// </summary>
		private void ArmorAccessoryEditControl_Load(object sender, EventArgs e)
		{
			// Set before the combo box is created, so Creature or Accessory assigned from another
			// Load handler would hit a null combo box.
			loaded = true;
			if (!CommonUtils.DesignMode)
			{
				// The combo box is built here rather than in the designer, so it is absent at
				// design time and until Load.
				accessoryComboBox = new ArmorAccessoryComboBox();
				accessoryComboBox.AccessoryChanged += new EventHandler(OnComboAccessoryChanged);
				accessoryComboBox.Dock = DockStyle.Fill;
				comboPanel.Controls.Add(accessoryComboBox);
				tintButtonSet.TintChanged += new EventHandler(OnTintButtonsTintChanged);
			}
		}

		/// <summary>
		/// Handles the accessory changed from the combobox by raising the event we expose for Accessory changing
		/// </summary>
		private void OnComboAccessoryChanged(object sender, EventArgs e)
		{
			// Both events are public fields, so any holder can replace or clear them; the null
			// check covers having no subscriber.
			if (AccessoryChanged != null)
			{
				AccessoryChanged(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Handles the tint changed from the tint buttons by raising the event we expose for Tint changing
		/// </summary>
		private void OnTintButtonsTintChanged(object sender, EventArgs e)
		{
			if (TintChanged != null)
			{
				TintChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The template we need data from
		/// </summary>
		[Browsable(false)]
		public NWN2CreatureTemplate Creature
		{
			get
			{
				return creature;
			}
			set
			{
				if (!CommonUtils.DesignMode)
				{
					creature = value;
					// only update the combo box when we are loaded
					if (loaded)
					{
						// Values assigned before Load are stored but not pushed to the combo box;
						// they must be assigned again after Load to show.
						accessoryComboBox.Creature = Creature;
					}
				}
			}
		}
		/// <summary>
		/// The armor accessory data object we are editing
		/// </summary>
		[Browsable(false)]
		public NWN2ArmorAccessory Accessory
		{
			get
			{
				return accessory;
			}
			set
			{
				if (!CommonUtils.DesignMode)
				{
					accessory = value; 
					// Before Load only the field is stored, so the tint buttons and label keep
					// their old values.
					if (loaded)
					{
						accessoryComboBox.Accessory = Accessory;
						// Accessory must be non-null once loaded, since its Tint and AccessoryType
						// are read without a check.
						tintButtonSet.Tint = Accessory.Tint;
						accessoryLabel.Text = LocalizedEnumTypeConverter.GetLocalizedEnumString(Accessory.AccessoryType);
					}
				}
			}
		}

		/// <summary>
		/// Resets the tint buttons
		/// </summary>
		public void ResetTintButtons()
		{
			tintButtonSet.ResetTintButtons();
		}
	}
}

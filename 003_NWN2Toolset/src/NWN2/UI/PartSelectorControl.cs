using System;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.IO.MDB;
using OEIShared.UI;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Lists the part variations found for one model part and lets the user pick one; activating an
	/// entry raises PartSelected.
	/// </summary>
	public class PartSelectorControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		public PartSelectorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartSelectorControl));
			this.m_ListPartSelector = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// m_ListPartSelector
			// 
			resources.ApplyResources(this.m_ListPartSelector, "m_ListPartSelector");
			this.m_ListPartSelector.Name = "m_ListPartSelector";
			this.m_ListPartSelector.UseCompatibleStateImageBehavior = false;
			this.m_ListPartSelector.View = System.Windows.Forms.View.List;
			this.m_ListPartSelector.ItemActivate += new System.EventHandler(this.OnPartActivated);
			this.m_ListPartSelector.SelectedIndexChanged += new System.EventHandler(this.OnSelectedPartChanged);
			this.Controls.Add(this.m_ListPartSelector);
			this.Name = "PartSelectorControl";
			this.Load += new System.EventHandler(this.PartSelector_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The loaded flag is set before the design-mode check so the property setters can refill
		/// the list once the control exists, even in the designer.
		/// </summary>
		private void PartSelector_Load(object sender, System.EventArgs e)
		{
			m_bLoaded = true;
			if(CommonUtils.DesignMode == true)
				return;

			RepopulateParts();
		}

		private void OnSelectedPartChanged(object sender, System.EventArgs e)
		{
			if(CommonUtils.DesignMode == true)
				return;

			// With nothing selected, indexing SelectedItems throws, which is caught here, so
			// SelectedPart falls back to 0 rather than keeping the old value.
			int iPart = 0;
			try
			{
				iPart = (int) m_ListPartSelector.SelectedItems[0].Tag;
			}
			catch(Exception)
			{
			}

			SelectedPart = iPart;
		}

		private void OnPartActivated(object sender, EventArgs e)
		{
			if(CommonUtils.DesignMode == true)
				return;

			if(EVENT_PartSelected != null)
				EVENT_PartSelected(this, EventArgs.Empty);
		}

		/// <summary>
		/// Rebuilds the list from the current prefix, part and format settings, reselecting the
		/// entry whose variation number equals SelectedPart. BeginUpdate is paired with EndUpdate
		/// in finally so a failed lookup never leaves the list frozen.
		/// </summary>
		private void RepopulateParts()
		{
			try
			{
				m_ListPartSelector.BeginUpdate();
				m_ListPartSelector.Items.Clear();
				System.Collections.Generic.List<int> Variations = MDBUtils.GetNumPartVariations(ModelPartPrefix + ModelPartPrefixSecondPart, ModelPart, FileFormatString, PacketFormatString, UseSeparateFiles);
				for(int i = 0; i < Variations.Count; i++)
				{
					ListViewItem Item = m_ListPartSelector.Items.Add(Variations[i].ToString());
					// The tag holds the variation number that OnSelectedPartChanged reads back, so
					// the displayed text and the stored value stay the same number.
					Item.Tag = Variations[i];

					if(m_iSelectedPart == Variations[i])
						Item.Selected = true;
				}
			}
			finally
			{
				m_ListPartSelector.EndUpdate();
			}
		}

		private int m_iSelectedPart = 0;
		private string m_szModelPartPrefix = string.Empty;
		private string m_szModelPart = string.Empty;
		private string m_szModelPartPrefixSecondPart = string.Empty;
		private bool m_bUseSeparateFiles = false;
		private string m_szFileFormatString = String.Empty;
		private string m_szPacketFormatString = String.Empty;
		private System.Windows.Forms.ListView m_ListPartSelector;
		private bool m_bLoaded = false;


		/// <summary>
		/// Fired when a part has been selected.
		/// </summary>
		public event EventHandler PartSelected
		{
			add
			{
				EVENT_PartSelected += value;
			}
			remove
			{
				EVENT_PartSelected -= value;
			}
		}
		EventHandler EVENT_PartSelected;

		/// <summary>
		/// The index of the part that was last selected.
		/// </summary>
		[Browsable(false)]
		public int SelectedPart
		{
			get
			{
				return m_iSelectedPart;
			}
			set
			{
				// Setting this does not change the list's selection; it only takes effect on the
				// next repopulate.
				m_iSelectedPart = value;
			}
		}

		/// <summary>
		/// The model prefix to search for in the MDB files.
		/// This is the first part in the MDB name and indicates
		/// which type of model this is looking for.
		/// This should be 'p' for placeables, etc.
		/// </summary>
		[Browsable(false)]
		public string ModelPartPrefix
		{
			get
			{
				return m_szModelPartPrefix;
			}
			set
			{
				// Each of these setters refills the list only after Load has run, so setting
				// several of them before the control is shown costs no lookups.
				m_szModelPartPrefix = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}

		/// <summary>
		/// The second part of the model prefix to search for in the MDB files.
		/// This is the second part in the MDB name and indicates
		/// which type of model type it is, for doors and locations the type is a single character.
		/// </summary>
		[Browsable(false)]
		public string ModelPartPrefixSecondPart
		{
			get
			{
				return m_szModelPartPrefixSecondPart;
			}
			set
			{
				m_szModelPartPrefixSecondPart = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}

		/// <summary>
		/// The name of the model part.
		/// This should be something like PLC_DESKA
		/// </summary>
		[Browsable(false)]
		public string ModelPart
		{
			get
			{
				return m_szModelPart;
			}
			set
			{
				m_szModelPart = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}


		/// <summary>
		/// Gets or Sets the file format string used when searching the MDB files
		/// </summary>
		[Browsable(false)]
		public string FileFormatString
		{
			get
			{
				return m_szFileFormatString;
			}
			set
			{
				m_szFileFormatString = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}

		/// <summary>
		/// Gets or Sets the packet format string used when searching the MDB files
		/// </summary>
		[Browsable(false)]
		public string PacketFormatString
		{
			get
			{
				return m_szPacketFormatString;
			}
			set
			{
				m_szPacketFormatString = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}

		/// <summary>
		/// Gets or Sets whether the MDB files have separate files (PC, 360, PS3)
		/// </summary>
		[Browsable(false)]
		public bool UseSeparateFiles
		{
			get
			{
				return m_bUseSeparateFiles;
			}
			set
			{
				m_bUseSeparateFiles = value;
				if(CommonUtils.DesignMode == true)
					return;
				if(m_bLoaded == true)
					RepopulateParts();
			}
		}

		/// <summary>
		/// Returns the number of parts contained in this control
		/// </summary>
		[Browsable(false)]
		public int PartCount
		{
			// Reports 0 until Load has run, even though the list object already exists.
			get
			{
				if(CommonUtils.DesignMode == true)
					return 0;
				if(m_bLoaded == false)
					return 0;
				return m_ListPartSelector.Items.Count;
			}
		}
	}
}

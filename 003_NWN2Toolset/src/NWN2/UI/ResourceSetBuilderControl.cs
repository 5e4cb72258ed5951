/*
 * A user control with two list views for choosing module resources. The left view lists resources
 * of the kind picked in the combo box that are not yet chosen, and the right view lists chosen
 * ones. Moving an entry moves the ListViewItem object itself between views and adds or removes its
 * Tag in the Exportables collection. Changing FilterType rebuilds the left view from the current
 * module, or from the active campaign for campaign conversations, and skips anything already
 * chosen. bInitialized keeps FilterType's setter from rebuilding before Load has run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Control used for browsing and editing resource sets used to fill NWN2 modules
	/// </summary>
	public class ResourceSetBuilderControl : System.Windows.Forms.UserControl
	{
		#region Member Variables
		/// <summary>
		/// The chosen resources. UpdateAvailableList checks this with Contains, so a chosen item
		/// never appears in the left view as well.
		/// </summary>
		private NWN2ExportableCollection m_exportables = new NWN2ExportableCollection();
		private Label label1;
		private Button AddButton;
		private Button AddAllButton;
		private ListView AvailableListView;
		private ListView ExportablesListview;
		private ComboBox FilterTypeComboBox;
		private Button RemoveAllButton;
		private Button RemoveButton;
		/// <summary>
		/// Starting filter; Load selects it in the combo box.
		/// </summary>
		private NWN2ExportFilterType m_FilterType = NWN2ExportFilterType.Conversations;
		/// <summary>
		/// Set at the start of Load. Until then, setting FilterType only stores the value and
		/// leaves the list views untouched.
		/// </summary>
		private bool bInitialized = false;

		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		///  A constructor
		/// </summary>
		public ResourceSetBuilderControl()
		{
			InitializeComponent();
		}

		#region Clean Up mumbojumbo
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ResourceSetBuilderControl));
			this.label1 = new System.Windows.Forms.Label();
			this.AddButton = new System.Windows.Forms.Button();
			this.AddAllButton = new System.Windows.Forms.Button();
			this.AvailableListView = new System.Windows.Forms.ListView();
			this.ExportablesListview = new System.Windows.Forms.ListView();
			this.FilterTypeComboBox = new System.Windows.Forms.ComboBox();
			this.RemoveAllButton = new System.Windows.Forms.Button();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// AddButton
			// 
			resources.ApplyResources(this.AddButton, "AddButton");
			this.AddButton.Name = "AddButton";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// AddAllButton
			// 
			resources.ApplyResources(this.AddAllButton, "AddAllButton");
			this.AddAllButton.Name = "AddAllButton";
			this.AddAllButton.Click += new System.EventHandler(this.AddAllButton_Click);
			// 
			// AvailableListView
			// 
			resources.ApplyResources(this.AvailableListView, "AvailableListView");
			this.AvailableListView.HideSelection = false;
			this.AvailableListView.Name = "AvailableListView";
			this.AvailableListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.AvailableListView.UseCompatibleStateImageBehavior = false;
			this.AvailableListView.View = System.Windows.Forms.View.List;
			this.AvailableListView.ItemActivate += new System.EventHandler(this.AvailableListView_ItemActivate);
			this.AvailableListView.SelectedIndexChanged += new System.EventHandler(this.AvailableListView_SelectedIndexChanged);
			// 
			// ExportablesListview
			// 
			resources.ApplyResources(this.ExportablesListview, "ExportablesListview");
			this.ExportablesListview.HideSelection = false;
			this.ExportablesListview.Name = "ExportablesListview";
			this.ExportablesListview.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ExportablesListview.UseCompatibleStateImageBehavior = false;
			this.ExportablesListview.View = System.Windows.Forms.View.List;
			this.ExportablesListview.ItemActivate += new System.EventHandler(this.ExportablesListview_ItemActivate);
			this.ExportablesListview.SelectedIndexChanged += new System.EventHandler(this.ExportablesListview_SelectedIndexChanged);
			// 
			// FilterTypeComboBox
			// 
			this.FilterTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.FilterTypeComboBox, "FilterTypeComboBox");
			this.FilterTypeComboBox.Name = "FilterTypeComboBox";
			this.FilterTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.FilterTypeComboBox_SelectedIndexChanged);
			// 
			// RemoveAllButton
			// 
			resources.ApplyResources(this.RemoveAllButton, "RemoveAllButton");
			this.RemoveAllButton.Name = "RemoveAllButton";
			this.RemoveAllButton.Click += new System.EventHandler(this.RemoveAllButton_Click);
			// 
			// RemoveButton
			// 
			resources.ApplyResources(this.RemoveButton, "RemoveButton");
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
			// 
			// ResourceSetBuilderControl
			// 
			this.Controls.Add(this.RemoveAllButton);
			this.Controls.Add(this.AddAllButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.RemoveButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.ExportablesListview);
			this.Controls.Add(this.AvailableListView);
			this.Controls.Add(this.FilterTypeComboBox);
			this.Name = "ResourceSetBuilderControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ResourceSetBuilderControl_Load);
			this.ResumeLayout(false);

		}

		private void ResourceSetBuilderControl_Load(object sender, System.EventArgs e)
		{
			// Set first so that assigning SelectedItem below goes through FilterType's setter and
			// rebuilds the list.
			bInitialized = true;
			if(CommonUtils.DesignMode == true) return;

			// For an enum, GetFields also returns the special-named instance field that holds the
			// underlying value. The IsSpecialName check drops it, leaving only the members. Those
			// are static, so GetValue ignores its argument and returns each boxed member.
			System.Reflection.FieldInfo[] types = typeof(NWN2ExportFilterType).GetFields();
			for(int i = 0; i < types.Length; i++)
			{
				if(!types[i].IsSpecialName)
				{
					FilterTypeComboBox.Items.Add(types[i].GetValue(m_FilterType));
				}
			}

			// This fills the list for the starting filter. Selecting the combo item below then
			// fires SelectedIndexChanged, which sets FilterType and rebuilds the list a second
			// time.
			UpdateAvailableList();

			// Boxed enum values compare with Equals, so the combo entry holding the same member is
			// selected.
			FilterTypeComboBox.SelectedItem = this.FilterType;
		}

		private void AddButton_Click(object sender, System.EventArgs e)
		{
			AddExportables(AvailableListView.SelectedItems);
		}

		/// <summary>
		/// Matching items are gathered first and moved after the loop, because sItems is one of
		/// AvailableListView's own collections and would change while being enumerated. Items whose
		/// Tag is not an INWN2Exportable stay where they are.
		/// </summary>
		private void AddExportables(ICollection sItems)
		{
			ArrayList sItemsToMove = new System.Collections.ArrayList();
			INWN2Exportable cNWN2WrapperData;
			foreach(ListViewItem cItem in sItems)
			{
				cNWN2WrapperData = cItem.Tag as INWN2Exportable;
				if(cNWN2WrapperData != null)
				{
					this.Exportables.Add( cNWN2WrapperData );
					sItemsToMove.Add( cItem );
				}
			}
			foreach(ListViewItem cItem in sItemsToMove)
			{
				AvailableListView.Items.Remove( cItem );
				// The same ListViewItem moves and keeps its Tag, so the right view needs no
				// rebuild.
				ExportablesListview.Items.Add( cItem );
			}
		}

		private void AddAllButton_Click(object sender, System.EventArgs e)
		{
			AddExportables(AvailableListView.Items);
		}

		private void RemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveExportables(ExportablesListview.SelectedItems);
		}

		/// <summary>
		/// Uses the same gather-then-remove pattern as AddExportables. Removed items are dropped
		/// rather than moved back, and UpdateAvailableList then rebuilds the left view. They
		/// reappear there only if they match the current filter.
		/// </summary>
		private void RemoveExportables(ICollection sItems)
		{
			ArrayList sItemsToRemove = new System.Collections.ArrayList();
			INWN2Exportable cNWN2WrapperData;
			foreach(ListViewItem cItem in sItems)
			{
				cNWN2WrapperData = cItem.Tag as INWN2Exportable;
				if(cNWN2WrapperData != null)
				{
					Exportables.Remove( cNWN2WrapperData );
					sItemsToRemove.Add( cItem );
				}
			}
			foreach(ListViewItem cItem in sItemsToRemove)
			{
				ExportablesListview.Items.Remove( cItem );
			}

			UpdateAvailableList();
		}

		private void RemoveAllButton_Click(object sender, System.EventArgs e)
		{
			RemoveExportables(ExportablesListview.Items);
		}

		/// <summary>
		/// Activating an entry in the right view removes the selected entries, exactly as the
		/// Remove button does.
		/// </summary>
		private void ExportablesListview_ItemActivate(object sender, System.EventArgs e)
		{
			RemoveButton_Click(sender, e);
		}

		private void ExportablesListview_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Remove is enabled only while something is selected on the right; Add is handled the
			// same way for the left view below.
			RemoveButton.Enabled = ExportablesListview.SelectedItems.Count > 0;
		}

		private void AvailableListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			AddButton.Enabled = AvailableListView.SelectedItems.Count > 0;
		}

		private void AvailableListView_ItemActivate(object sender, System.EventArgs e)
		{
			AddButton_Click(sender, e);
		}

		private void FilterTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The cast unboxes the selected item. Load fills the box only with
			// NWN2ExportFilterType members.
			NWN2ExportFilterType iSelection = (NWN2ExportFilterType) FilterTypeComboBox.SelectedItem;
			this.FilterType = iSelection;
		}

		private void UpdateAvailableList()
		{
			AvailableListView.BeginUpdate();
			AvailableListView.Items.Clear();

			// The module is read on every rebuild, so the view reflects its contents at that
			// moment.
			NWN2GameModule cGameModule = NWN2ToolsetMainForm.App.Module;

			switch(this.FilterType)
			{
			// Areas, conversations and scripts are labelled by Name and read from dictionary
			// Values. The blueprint cases below are labelled by ResourceName.Value and iterate the
			// module's collections directly.
			case NWN2ExportFilterType.Areas:
				foreach(NWN2GameArea cArea in cGameModule.Areas.Values)
				{
					if(!this.Exportables.Contains(cArea))
					{
						ListViewItem cItem = new ListViewItem(cArea.Name);
						cItem.Tag = cArea;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.Conversations:
				foreach(NWN2GameConversation cConversation in cGameModule.Conversations.Values)
				{
					if(!this.Exportables.Contains(cConversation))
					{
						ListViewItem cItem = new ListViewItem(cConversation.Name);
						cItem.Tag = cConversation;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.Scripts:
				foreach(NWN2GameScript cScript in cGameModule.Scripts.Values)
				{
					if(!this.Exportables.Contains(cScript))
					{
						ListViewItem cItem = new ListViewItem(cScript.Name);
						cItem.Tag = cScript;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.CreatureBlueprints:
				foreach(NWN2CreatureBlueprint cCreature in cGameModule.Creatures)
				{
					if(!this.Exportables.Contains(cCreature))
					{
						ListViewItem cItem = new ListViewItem(cCreature.ResourceName.Value);
						cItem.Tag = cCreature;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.DoorBlueprints:
				foreach(NWN2DoorBlueprint cDoor in cGameModule.Doors)
				{
					if(!this.Exportables.Contains(cDoor))
					{
						ListViewItem cItem = new ListViewItem(cDoor.ResourceName.Value);
						cItem.Tag = cDoor;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.EncounterBlueprints:
				foreach(NWN2EncounterBlueprint cEncounter in cGameModule.Encounters)
				{
					if(!this.Exportables.Contains(cEncounter))
					{
						ListViewItem cItem = new ListViewItem(cEncounter.ResourceName.Value);
						cItem.Tag = cEncounter;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.ItemBlueprints:
				foreach(NWN2ItemBlueprint cItem in cGameModule.Items)
				{
					if(!this.Exportables.Contains(cItem))
					{
						ListViewItem cView = new ListViewItem(cItem.ResourceName.Value);
						cView.Tag = cItem;
						AvailableListView.Items.Add( cView );
					}
				}
				break;

			case NWN2ExportFilterType.PlaceableBlueprints:
				foreach(NWN2PlaceableBlueprint cPlacable in cGameModule.Placeables)
				{
					if(!this.Exportables.Contains(cPlacable))
					{
						ListViewItem cItem = new ListViewItem(cPlacable.ResourceName.Value);
						cItem.Tag = cPlacable;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.SoundBlueprints:
				foreach(NWN2SoundBlueprint cSound in cGameModule.Sounds)
				{
					if(!this.Exportables.Contains(cSound))
					{
						ListViewItem cItem = new ListViewItem(cSound.ResourceName.Value);
						cItem.Tag = cSound;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.StaticCameraBlueprints:
				foreach(NWN2StaticCameraBlueprint cCamera in cGameModule.StaticCameras)
				{
					if(!this.Exportables.Contains(cCamera))
					{
						ListViewItem cItem = new ListViewItem(cCamera.ResourceName.Value);
						cItem.Tag = cCamera;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.StoreBlueprints:
				foreach(NWN2StoreBlueprint cStore in cGameModule.Stores)
				{
					if(!this.Exportables.Contains(cStore))
					{
						ListViewItem cItem = new ListViewItem(cStore.ResourceName.Value);
						cItem.Tag = cStore;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.TriggerBlueprints:
				foreach(NWN2TriggerBlueprint cTrigger in cGameModule.Triggers)
				{
					if(!this.Exportables.Contains(cTrigger))
					{
						ListViewItem cItem = new ListViewItem(cTrigger.ResourceName.Value);
						cItem.Tag = cTrigger;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.WaypointBlueprints:
				foreach(NWN2WaypointBlueprint cWaypoint in cGameModule.Waypoints)
				{
					if(!this.Exportables.Contains(cWaypoint))
					{
						ListViewItem cItem = new ListViewItem(cWaypoint.ResourceName.Value);
						cItem.Tag = cWaypoint;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.TreeBlueprints:
				foreach(NWN2TreeBlueprint cTree in cGameModule.Trees)
				{
					if(!this.Exportables.Contains(cTree))
					{
						ListViewItem cItem = new ListViewItem(cTree.ResourceName.Value);
						cItem.Tag = cTree;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.LightBlueprints:
				foreach(NWN2LightBlueprint cLight in cGameModule.Lights)
				{
					if(!this.Exportables.Contains(cLight))
					{
						ListViewItem cItem = new ListViewItem(cLight.ResourceName.Value);
						cItem.Tag = cLight;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.EnvironmentObjectBlueprints:
				foreach(NWN2EnvironmentBlueprint cEnvironmentObject in cGameModule.EnvironmentObjects)
				{
					if(!this.Exportables.Contains(cEnvironmentObject))
					{
						ListViewItem cItem = new ListViewItem(cEnvironmentObject.ResourceName.Value);
						cItem.Tag = cEnvironmentObject;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;

			case NWN2ExportFilterType.PlacedEffectBlueprints:
				foreach(NWN2PlacedEffectBlueprint cPlacedEffect in cGameModule.PlacedEffects)
				{
					if(!this.Exportables.Contains(cPlacedEffect))
					{
						ListViewItem cItem = new ListViewItem(cPlacedEffect.ResourceName.Value);
						cItem.Tag = cPlacedEffect;
						AvailableListView.Items.Add( cItem );
					}
				}
				break;
			// Taken from the active campaign rather than the module. With no active campaign the
			// view stays empty.
			case NWN2ExportFilterType.CampaignConversations:
				if(NWN2CampaignManager.Instance.ActiveCampaign != null)
				{
					foreach(NWN2GameConversation cConversation in NWN2CampaignManager.Instance.ActiveCampaign.Conversations.Values)
					{
						if(!this.Exportables.Contains(cConversation))
						{
							ListViewItem cItem = new ListViewItem(cConversation.Name);
							cItem.Tag = cConversation;
							AvailableListView.Items.Add( cItem );
						}
					}
				}
				break;
			// A filter member with no case here throws, so any new NWN2ExportFilterType member
			// needs a matching case.
			default:
				throw new Exception("Invalid enumeration state: ");
			}
			// Pairs with BeginUpdate above, which holds off redrawing while items are added one at
			// a time.
			AvailableListView.EndUpdate();
		}

		/// <summary>
		/// Returns the live collection rather than a copy. Changing it from outside does not
		/// refresh either view.
		/// </summary>
		[Browsable(false)]
		public NWN2ExportableCollection Exportables
		{
			get
			{
				return m_exportables;
			}
		}

		[Browsable(false)]
		public NWN2ExportFilterType FilterType
		{
			get
			{
				return m_FilterType;
			}
			set
			{
				// Stored before the rebuild so UpdateAvailableList switches on the new value.
				m_FilterType = value;
				if( bInitialized )
				{
					UpdateAvailableList();
				}
			}
		}
	}
}

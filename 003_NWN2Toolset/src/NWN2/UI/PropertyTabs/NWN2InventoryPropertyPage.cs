/*
 * Provides a property-grid tab that shows and edits the inventories of placeables and creatures,
 * plus the equipped items of creatures, and sends a single selected store to the store inventory
 * editor. SelectedObjects stores the grid's selection. Once OnLoad has set m_Loaded, each new
 * selection refreshes the two read-only text boxes and decides whether the tab shows and whether
 * the Edit button works. Editing needs every selected object to be a supported type of one exact
 * class, with equal inventories and equipment. OnEditClick edits clones of the first object's
 * collections and, on OK, copies the result into every selected object and raises change events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;
using OEIShared.Utils;
using Demeanor;
namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Summary description for NWN2InventoryPropertyPage.
	/// </summary>
	public class NWN2InventoryPropertyPage : System.Windows.Forms.UserControl, INWN2PropertyPage
	{
		private System.ComponentModel.Container components = null;
		private NWN2PropertyGrid m_OwningGrid;
		/// <summary>
		/// Backs IsTabVisible; ControlsUpdate sets it to whether editing is possible.
		/// </summary>
		private bool m_PageIsNeeded;
		private object[] m_SelectedObjects;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox invTB;
		private System.Windows.Forms.TextBox equipTB;
		private System.Windows.Forms.Button editButton;
		/// <summary>
		/// Set by OnLoad; before then a new selection is only stored, and OnLoad does the first
		/// refresh.
		/// </summary>
		private bool m_Loaded = false;
		/// <summary>
		/// Set through ReadOnly; ControlsUpdate keeps the Edit button disabled while it is true.
		/// </summary>
		private bool m_readOnly = false;

		public NWN2InventoryPropertyPage()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		///<summary>
		///InitializeComponent
		/// 
		///<para>
		///
		///Description:	Required method for Designer support - do not modify
		///				the contents of this method with the code editor.
		///</para>
		///</summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NWN2InventoryPropertyPage));
            this.label1 = new Label();
            this.invTB = new TextBox();
            this.label2 = new Label();
            this.equipTB = new TextBox();
            this.editButton = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ"));
            this.label1.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒚ");
            // 
            // invTB
            // 
            resources.ApplyResources(this.invTB, StringEncryptor.ᐁ("ᓝᓎᓡᓝᒫᓘᓡᒲᓗᓟᓎᓗᓝᓘᓛᓢ"));
            this.invTB.Name = StringEncryptor.ᐁ("ᓝᓎᓡᓝᒫᓘᓡᒲᓗᓟᓎᓗᓝᓘᓛᓢ");
            this.invTB.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ"));
            this.label2.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒛ");
            // 
            // equipTB
            // 
            resources.ApplyResources(this.equipTB, StringEncryptor.ᐁ("ᓝᓎᓡᓝᒫᓘᓡᒮᓚᓞᓒᓙᓖᓎᓗᓝ"));
            this.equipTB.Name = StringEncryptor.ᐁ("ᓝᓎᓡᓝᒫᓘᓡᒮᓚᓞᓒᓙᓖᓎᓗᓝ");
            this.equipTB.ReadOnly = true;
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒮᓍᓒᓝ"));
            this.editButton.Name = StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒮᓍᓒᓝ");
            this.editButton.Click += new EventHandler(this.OnEditClick);
            // 
            // NWN2InventoryPropertyPage
            // 
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.equipTB);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.invTB);
            this.Controls.Add(this.label1);
            this.Name = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒲᓗᓟᓎᓗᓝᓘᓛᓢᒹᓛᓘᓙᓎᓛᓝᓢᒹᓊᓐᓎ");
            resources.ApplyResources(this, StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
            this.Load += new EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		#region INWN2PropertyPage interface
		public void PageGotFocus()
		{
		
		}

		public void PageLostFocus()
		{

		}

		public NWN2PropertyGrid OwningPropertyGrid
		{
			get
			{
				return m_OwningGrid;
			}

			set
			{
				m_OwningGrid = value;
			}
		}
		#endregion

		#region INWN2PropertyPage interface
		public object[] SelectedObjects
		{
			get
			{
				return m_SelectedObjects;
			}

			set
			{
				m_SelectedObjects = value;
				if (m_Loaded)
				{
					ControlsUpdate();
				}
			}
		}
		#endregion

		#region INWN2PropertyPage interface
		public bool IsTabVisible
		{
			get
			{
				return m_PageIsNeeded;
			}

			set
			{
				m_PageIsNeeded = value;
			}
		}
		#endregion

		#region INWN2PropertyPage interface
		public bool NeedsSaving
		{
			get
			{
				// Edits are written straight into the selected objects, so the page never holds
				// pending changes; the setter ignores its value.
				return false;
			}

			set
			{
				
			}
		}
		#endregion

		#region INWN2PropertyPage interface
		[Browsable(false)]
		public bool ReadOnly
		{
			get
			{
				return m_readOnly;
			}

			set
			{
				m_readOnly = value;
				// Only the Edit button is toggled; the text boxes are read-only anyway.
				SetEnableState(!m_readOnly);
			}
		}
		#endregion

		public void ShutdownGraphics()
		{
		}

		private void SetEnableState(bool state)
		{
			editButton.Enabled = state;
		}

		#region Control related code


		private void OnLoad(object sender, System.EventArgs e)
		{
			m_Loaded = true;
			
			if (!CommonUtils.DesignMode)
				ControlsUpdate();
		}
		#endregion
        #region INWN2PropertyPage Members


        public void StringRefsUpdated()
        {
        }

        #endregion

        /// <summary>
        /// Replaced by a new editor on each non-store click; the field keeps the latest one so its
        /// Bounds can be saved after Run.
        /// </summary>
        private NWN2CreatureInventoryEditor m_editor = new NWN2CreatureInventoryEditor();

		private void OnEditClick( object sender, System.EventArgs e )
		{
			if (IsStoreSelected())
			{
				// The store editor works on the store's own item lists, so its edits are kept.
				NWN2StoreInventoryEditor storeEditor = new NWN2StoreInventoryEditor();
				storeEditor.EditedObject = m_SelectedObjects[0] as INWN2Template;
				storeEditor.ShowDialog();
				return;
			}
			// resource stays null; the editor gets its data only from the collections set below.
			byte[] resource = null; 
			m_editor = new NWN2CreatureInventoryEditor();
			m_editor.EditedObject = m_SelectedObjects[0] as INWN2Template;
			// The editor works on a serialized clone, so Cancel leaves the object's inventory as
			// it was.
			m_editor.Inventory = CommonUtils.SerializationClone(GetInventory(m_SelectedObjects[0])) as OEICollectionWithEvents;

			// Only creatures have equipment; for placeables the editor gets null.
			OEICollectionWithEvents equip = GetEquipped(m_SelectedObjects[0]);
			if (equip != null)
			{
				m_editor.Equipment = CommonUtils.SerializationClone(equip) as NWN2EquipmentSlotCollection;
			}
			else
			{
				m_editor.Equipment = null;
			}

			m_editor.StartPosition = FormStartPosition.Manual;
			// Size and position come from preferences and are stored back after the dialog closes,
			// whichever button was used.
			m_editor.Bounds = NWN2ToolsetPreferences.Instance.Windows.InventoryEditBounds;
			if (m_editor.Run(resource) == DialogResult.OK)
			{					
				OEICollectionWithEvents invCollection = null;
				// Every selected object is refilled from the one edited inventory; ControlsUpdate
				// only enabled Edit when all of them were equal.
				foreach (object selected in m_SelectedObjects)
				{
					// A fresh clone per object, so no two objects share item instances.
					OEICollectionWithEvents editedInv = CommonUtils.SerializationClone(m_editor.Inventory) as OEICollectionWithEvents;
					invCollection = GetInventory(selected);
					// The object's own collection is cleared and refilled, not replaced by the
					// clone.
					invCollection.Clear();
					// The item class depends on whether the selection holds blueprints or
					// instances.
					if (invCollection is NWN2BlueprintInventoryItemCollection)
					{
						foreach(NWN2BlueprintInventoryItem item in editedInv as NWN2BlueprintInventoryItemCollection)
						{
							(invCollection as NWN2BlueprintInventoryItemCollection).Add(item);
						}
					}
					else if (invCollection is NWN2InstanceInventoryItemCollection)
					{
						foreach(NWN2InstanceInventoryItem item in editedInv as NWN2InstanceInventoryItemCollection)
						{
							(invCollection as NWN2InstanceInventoryItemCollection).Add(item);
						}
					}
					OEICollectionWithEvents equipcollection = GetEquipped(selected);
					if (equipcollection != null)
					{
						NWN2EquipmentSlotCollection editedEquip = CommonUtils.SerializationClone(m_editor.Equipment) as NWN2EquipmentSlotCollection;
						// Slots are copied by index for as many slots as this object has;
						// editedEquip must have at least that many.
						for (int i=0 ; i < equipcollection.Count ; i++)
						{
							(equipcollection as NWN2EquipmentSlotCollection)[i] = editedEquip[i];
						}					
					
					}
				}
				 // Refreshes the text boxes from the new contents.
				 ControlsUpdate();

				// Every selected object's collections were refilled, and change events are raised
				// for every selected template.
				foreach(INWN2Template template in m_SelectedObjects)
				{
					if (template is NWN2CreatureTemplate)
					{
						NWN2CreatureTemplate creature = template as NWN2CreatureTemplate;
						if( NWN2CreatureTemplate.AppearanceChanged != null )
						{
							NWN2CreatureTemplate.AppearanceChanged( creature, AppearanceChangeType.All );
						}
                        if (NWN2CreatureTemplate.ClassificationChanged != null)
                        {
                            NWN2CreatureTemplate.ClassificationChanged( creature, EventArgs.Empty );
                        }
					}
			
					if (template is NWN2PlaceableTemplate)
					{
						NWN2PlaceableTemplate plc = template as NWN2PlaceableTemplate;
						// invCollection holds the last selected object's refilled inventory; every
						// object got the same items, so its count holds for each. InventorySize
						// only grows: a size of 10 with 14 items becomes 14, while a size of 20
						// stays 20.
						plc.InventorySize = (short)Math.Max(plc.InventorySize, invCollection.Count);
						// Any items make the placeable hold an inventory and stop it being static;
						// emptying the inventory does not reverse these flags.
						if (m_editor.Inventory.Count > 0)
						{
							plc.HasInventory = true;
							plc.Static = false;
                            if (NWN2PlaceableTemplate.ClassificationChanged != null)
                            {
                                NWN2PlaceableTemplate.ClassificationChanged(plc, EventArgs.Empty);
                            }
						}
					}
				}
			}
			NWN2ToolsetPreferences.Instance.Windows.InventoryEditBounds = m_editor.Bounds;
		}

		
		private void ControlsUpdate()
		{
			invTB.Text = GetInventoryText();
			equipTB.Text = GetEquipmentText();
			// && binds tighter than ||, so one selected store is enough on its own; otherwise
			// there must be objects that are all valid, with equal inventories and equal
			// equipment.
			bool usable = IsStoreSelected() || AreSelectedObjectsValid() && AreInventoriesUniform() && AreEquipementsUniform() &&
				(m_SelectedObjects != null && m_SelectedObjects.Length > 0);
			editButton.Enabled = m_readOnly ? false: usable;
			// The tab is hidden whenever editing is not possible.
			IsTabVisible = usable;
		}

		private string GetInventoryText()
		{
			if (!AreSelectedObjectsValid())
			{
				return String.Empty;
			}
			if (!AreInventoriesUniform())
			{
				// A mixed selection shows a localized notice instead of the contents.
				return OEILocalization.RMManager.GetString(GetType(),
					StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓗᓟᓎᓗᓝᓘᓛᓢᒹᓛᓘᓙᓎᓛᓝᓢᒹᓊᓐᓎᓈᒬᓛᓎᓊᓝᓎᒮᓚᓞᓒᓙᓖᓎᓗᓝᒽᓎᓡᓝᓈᒶᓒᓡᓎᓍ"));
			}
			return GetInventory(m_SelectedObjects[0]).ToString();
		}

		private string GetEquipmentText()
		{
			if (!AreSelectedObjectsValid())
			{
				return String.Empty;
			}
			if (!AreEquipementsUniform())
			{
				return OEILocalization.RMManager.GetString(GetType(),
					StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒲᓗᓟᓎᓗᓝᓘᓛᓢᒹᓛᓘᓙᓎᓛᓝᓢᒹᓊᓐᓎᓈᒬᓛᓎᓊᓝᓎᒮᓚᓞᓒᓙᓖᓎᓗᓝᒽᓎᓡᓝᓈᒶᓒᓡᓎᓍ"));
			}
			OEICollectionWithEvents items = GetEquipped(m_SelectedObjects[0]);
			if (items != null)
			{
				return items.ToString();
			}
			// Placeables have no equipment, so their box stays blank.
			return String.Empty;
		}

		private bool AreSelectedObjectsValid()
		{
			if (m_SelectedObjects == null || m_SelectedObjects.Length == 0)
			{
				return false;
			}
			foreach(object obj in m_SelectedObjects)
			{
				// Stores fail this test, so their text boxes stay empty; they reach an editor only
				// through IsStoreSelected.
				if (!(obj is NWN2PlaceableBlueprint) &&
					!(obj is NWN2PlaceableInstance) &&
					!(obj is NWN2CreatureBlueprint) &&
					!(obj is NWN2CreatureInstance))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// One store, blueprint or instance, is edited in the store inventory editor.
		/// </summary>
		private bool IsStoreSelected()
		{
			// A store selected together with other objects does not count.
			return m_SelectedObjects != null && m_SelectedObjects.Length == 1 &&
				(m_SelectedObjects[0] is NWN2StoreBlueprint || m_SelectedObjects[0] is NWN2StoreInstance);
		}

		private bool AreInventoriesUniform()
		{
			// An empty selection counts as uniform here; AreSelectedObjectsValid rejects it
			// elsewhere.
			if (m_SelectedObjects == null || m_SelectedObjects.Length == 0)
			{
				return true;
			}
			if (!AreSelectedTypesUniform())
			{
				return false;
			}
			OEICollectionWithEvents invs = GetInventory(m_SelectedObjects[0]);
			for (int i = 1 ; i < m_SelectedObjects.Length ; i++)
			{
				// Each object is compared with the first one through the collection's Equals.
				if (!invs.Equals(GetInventory(m_SelectedObjects[i])))
				{
					return false;
				}
			}
			return true;
		}
		
		private bool AreEquipementsUniform()
		{
			if (m_SelectedObjects == null || m_SelectedObjects.Length == 0)
			{
				return true;
			}
			OEICollectionWithEvents equips = GetEquipped(m_SelectedObjects[0]);
			if (equips == null)
			{
				// Returns before the type check, so mixed types with a placeable first pass here;
				// AreInventoriesUniform still catches them in ControlsUpdate.
				return true;
			}
			if (!AreSelectedTypesUniform())
			{
				return false;
			}
			for (int i = 1 ; i < m_SelectedObjects.Length ; i++)
			{
				OEICollectionWithEvents otherEquips = GetEquipped(m_SelectedObjects[i]);
				if (otherEquips == null)
				{
					// An object without equipment, when the first object has some, breaks
					// uniformity.
					return false;
				}
				if (!equips.Equals(otherEquips))
				{
					return false;
				}
			}
			return true;
		}

		private bool AreSelectedTypesUniform()
		{
			if (m_SelectedObjects == null || m_SelectedObjects.Length == 0)
			{
				return true;
			}
			// The exact runtime type must match, so a blueprint and an instance selected together
			// are not uniform.
			System.Type selectedType = m_SelectedObjects[0].GetType();
			foreach(object obj in m_SelectedObjects)
			{
				if (!obj.GetType().Equals(selectedType))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns null for any other type, including stores.
		/// </summary>
		private OEICollectionWithEvents GetInventory(object obj)
		{
			if (obj is NWN2PlaceableBlueprint)
			{
				return (obj as NWN2PlaceableBlueprint).Inventory;
			}
			if (obj is NWN2PlaceableInstance)
			{
				return (obj as NWN2PlaceableInstance).Inventory;
			}
			if (obj is NWN2CreatureBlueprint)
			{
				return (obj as NWN2CreatureBlueprint).Inventory;
			}
			if (obj is NWN2CreatureInstance)
			{
				return (obj as NWN2CreatureInstance).Inventory;
			}
			return null;
		}
		
		/// <summary>
		/// Only creatures have equipped items; any other object gives null.
		/// </summary>
		private OEICollectionWithEvents GetEquipped(object obj)
		{
			if (obj is NWN2CreatureBlueprint)
			{
				return (obj as NWN2CreatureBlueprint).EquippedItems;
			}
			if (obj is NWN2CreatureInstance)
			{
				return (obj as NWN2CreatureInstance).EquippedItems;
			}
			return null;
		}
	}
}

/*
 * Represents a creature blueprint stored as a resource entry. It adds blueprint-only data (comment
 * and template resref), an inventory collection and blueprint inventory items in the equipment
 * slots on top of the creature template it derives from. Saving and loading go through GFF: the
 * base template is handled first with the blueprint flag forced to true, then the blueprint data,
 * then one list of equipped items and one list of inventory items. The serialize overloads stamp a
 * GFF file with the extension for ResourceType and write it to the resource, a file or a stream.
 * The export and dependency methods gather the resource itself, the base template's resources and,
 * for each carried or equipped item, the resources of its exportable.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;

using OEILocalization;

using NWN2Game;

using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Data.Templates;


namespace NWN2Toolset.NWN2.Data.Blueprints
{
    /// <summary>
    /// Blueprint for editing a creature instance.
    /// </summary>
    [Serializable()]
    public class NWN2CreatureBlueprint : NWN2CreatureTemplate, INWN2Blueprint
    {
        /// <summary>
        /// Backing entry for Resource. ResourceName and the parameterless OEISerialize dereference
        /// it, so it must be assigned before they are used.
        /// </summary>
        private IResourceEntry m_oREResource;

        /// <summary>
        /// Only stored and returned here; no code in this class acts on it.
        /// </summary>
        private NWN2BlueprintLocationType m_eBlueprintLocation;

        /// <summary>
        /// Holds the Comment and TemplateResRef values and is saved and loaded next to the base
        /// template fields.
        /// </summary>
        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        private NWN2BlueprintData m_oBlueprintData = new NWN2BlueprintData();
        /// <summary>
        /// Saved in list order, with each struct's type set to its index, and cleared before every
        /// load.
        /// </summary>
        NWN2BlueprintInventoryItemCollection m_oInventory = new NWN2BlueprintInventoryItemCollection();

        public NWN2CreatureBlueprint()
        {
            InitEquippedItems();
        }

        /// <summary>
        /// Slots are first filled with empty blueprint items, and the GFF load then replaces only
        /// the slots that the data lists.
        /// </summary>
        public NWN2CreatureBlueprint(GFFStruct cStruct)
        {
            InitEquippedItems();
            LoadEverythingFromGFFStruct(cStruct, true);
        }

        /// <summary>
        /// Marks the slot collection as blueprint slots and gives every slot an empty blueprint
        /// inventory item, so no slot starts with a null item.
        /// </summary>
        private void InitEquippedItems()
        {
            EquippedItems.IsBlueprints = true;

            for (int i = 0; i < EquippedItems.Count; i++)
            {
                EquippedItems[i].Item = new NWN2BlueprintInventoryItem();
            }
        }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        public string Comment
        {
            get { return m_oBlueprintData.Comment; }
            set { m_oBlueprintData.Comment = value; }
        }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics"),
        OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2CreatureBlueprint_TemplateResRef")]
        public OEIResRef TemplateResRef
        {
            get { return m_oBlueprintData.TemplateResRef; }
            set { m_oBlueprintData.TemplateResRef = value; }
        }

        [Browsable(false)]
        public IResourceEntry Resource
        {
            get
            {
                return m_oREResource;
            }
            set
            {
                m_oREResource = value;
                // The event is raised after the assignment, so handlers read the new resource.
                if (null != ClassificationChanged)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics"),
        OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2CreatureBlueprint_ResourceName")]
        public OEIResRef ResourceName
        {
            get
            {
                return m_oREResource.ResRef;
            }
            set
            {
                // Renames the existing entry in place, then notifies listeners the same way the
                // Resource setter does.
                m_oREResource.ResRef = value;
                if (null != ClassificationChanged)
                    ClassificationChanged(this, EventArgs.Empty);
            }
        }

        [ Browsable( false ) ]
        public NWN2BlueprintLocationType BlueprintLocation
        {
            get
            {
                return m_eBlueprintLocation;
            }

            set
            {
                m_eBlueprintLocation = value;
            }
        }


        #region INWN2Blueprint Members

        /// <summary>
        /// Writes into the resource's own stream. Any exception is shown in a message box and not
        /// rethrown, so callers cannot tell that the save failed.
        /// </summary>
        public void OEISerialize()
        {
            try
            {
                    using (Stream cStream = Resource.GetStream(true))
                    {
                        OEISerialize(cStream);
                        // Release is called while the using block is still open, before the stream
                        // is disposed.
                        Resource.Release();
                    }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.ToString());
            }
        }

        public void OEISerialize(Stream cStream)
        {
            // The GFF header file type comes from the blueprint's ResourceType, so each blueprint
            // kind is stamped with its own extension.
            string szFileType = BWResourceTypes.GetFileExtension(ResourceType);
            GFFFile cFile = new GFFFile();

            cFile.FileHeader.FileType = szFileType;

            SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

            cFile.Save(cStream);
        }

        public void OEISerialize(string sFilename)
        {
            // FileMode.Create truncates an existing file, and the helper is used so that read-only
            // targets are overwritten as well.
            using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                OEISerialize(cStream);
        }

        public void OEIUnserialize(Stream cStream)
        {
            GFFFile cGFF = new GFFFile(cStream);
            LoadEverythingFromGFFStruct(cGFF.TopLevelStruct, true);
        }

        public void OEIUnserialize(string sFilename)
        {
            using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                OEIUnserialize(cStream);
        }

        /// <summary>
        /// Starts with this blueprint's own resource, then merges whatever the base template
        /// reports.
        /// </summary>
        public ResourceEntryCollection GetResourcesToExport()
        {
            ResourceEntryCollection cResources = new ResourceEntryCollection();

            cResources.Add(this.Resource);
            cResources.Merge(base.GetResourcesToExport());

            return cResources;
        }

        public ResourceEntryCollection GetResourcesToVersionControl()
        {
            return this.GetResourcesToExport();
        }

        /// <summary>
        /// Collects each item resource referenced by the inventory and by the equipped slots,
        /// adding it only if not yet present, plus the dependencies and export resources of the
        /// module exportable for that item.
        /// </summary>
        public ResourceEntryCollection GetResourceDependencies()
        {
            ResourceEntryCollection cResources = new ResourceEntryCollection();

            cResources.Merge(base.GetResourceDependencies());

			foreach (NWN2BlueprintInventoryItem cItem in this.m_oInventory)
			{
				if (!cResources.Contains(cItem.Item))
					cResources.Add(cItem.Item);

				INWN2Exportable cExportable = NWN2ToolsetMainForm.App.Module.GetExportableForResource(cItem.Item);
				if (null != cExportable)
				{
					cResources.Merge(cExportable.GetResourceDependencies());
					cResources.Merge(cExportable.GetResourcesToExport());
				}
			}


			// Equipped items are walked separately because they are held in the slots, not in
			// m_oInventory.
			foreach (NWN2EquipmentSlot oEquipmentSlot in EquippedItems)
			{
				if (null != oEquipmentSlot.Item)
				{
					NWN2BlueprintInventoryItem oItem = oEquipmentSlot.Item as NWN2BlueprintInventoryItem;
					if (null != oItem.Item)
					{
						if (!cResources.Contains(oItem.Item))
							cResources.Add(oItem.Item);

						INWN2Exportable cExportable = NWN2ToolsetMainForm.App.Module.GetExportableForResource(oItem.Item);
						if (null != cExportable)
						{
							cResources.Merge(cExportable.GetResourceDependencies());
							cResources.Merge(cExportable.GetResourcesToExport());
						}
					}
				}
			}

            return cResources;
        }

		[Browsable( false )]
        public string VersionControlName
        {
            get
            {
                // Falls back to the creature's Name when no resource is attached.
                if (null != this.Resource)
                    return this.Resource.FullName;
                else
                    return Name;
            }
        }

       
        public override void SaveEverythingIntoGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            // The bIsBlueprint argument is ignored; every stage of this save is written in
            // blueprint form.
            base.SaveEverythingIntoGFFStruct(cStruct, true); //Must be true

            m_oBlueprintData.SaveEverythingIntoGFFStruct(cStruct, true); //Must be true

            GFFList cEquipListList = new GFFList();

            for (int i = 0; i < EquippedItems.Count; i++)
            {
                // Slots with no item, a non-blueprint item or an item without a resource are not
                // written, so on load those slots keep the empty items set by InitEquippedItems.
                if ((null != EquippedItems[i].Item) && (EquippedItems[i].Item is NWN2BlueprintInventoryItem))
                {
                    IResourceEntry resource = (EquippedItems[i].Item as NWN2BlueprintInventoryItem).Item;
                    if (null != resource)
                    {
                        GFFStruct cEquipListStruct = new GFFStruct();

                        EquippedItems[i].SaveToStruct(cEquipListStruct);
                        cEquipListList.StructList.Add(cEquipListStruct);
                    }
				}

            }

            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒮᓚᓞᓒᓙᓈᒲᓝᓎᓖᒵᓒᓜᓝ"), cEquipListList));

            GFFList cInvList = new GFFList();

            for (int i = 0; i < m_oInventory.Count; i++)
            {
                GFFStruct cInvListStruct = new GFFStruct();
                m_oInventory[i].SaveToStruct(cInvListStruct);
                // The struct type records the position: the third inventory item gets type 2. The
                // load path does not read it and rebuilds the order from the list.
                cInvListStruct.StructType = (uint)i;

                cInvList.StructList.Add(cInvListStruct);
            }

            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓝᓎᓖᒵᓒᓜᓝ"), cInvList));

        }

        public override void LoadEverythingFromGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            base.LoadEverythingFromGFFStruct(cStruct, true);//Must be true 
            m_oBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);//Must be true 

            GFFList cEquipList = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒮᓚᓞᓒᓙᓈᒲᓝᓎᓖᒵᓒᓜᓝ"));
            foreach (GFFStruct structEntry in cEquipList.StructList)
            {
                // The struct type is read as an InventorySlot and mapped to a slot index. The slot
                // object is then replaced and given a fresh blueprint item before its data is
                // loaded.
                int iSlotIndex = ConvertEquipmentSlotToIndex((InventorySlot)structEntry.StructType);
                EquippedItems[iSlotIndex] = new NWN2EquipmentSlot((InventorySlot)structEntry.StructType);
                EquippedItems[iSlotIndex].Item = new NWN2BlueprintInventoryItem();
                EquippedItems[iSlotIndex].IsBlueprint = true;
                EquippedItems[iSlotIndex].LoadFromGFFStruct(structEntry);
            }


            // Cleared first so that loading into an existing blueprint does not append to its old
            // items.
            m_oInventory.Clear();

            GFFList cInvList = cStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓝᓎᓖᒵᓒᓜᓝ"));
            foreach (GFFStruct structEntry in cInvList.StructList)
            {
                NWN2BlueprintInventoryItem cItem = new NWN2BlueprintInventoryItem();
                cItem.LoadFromGFFStruct(structEntry);
                m_oInventory.Add(cItem);
            }
        }

        /// <summary>
        /// Builds a new blueprint from an existing one and writes it to the repository straight
        /// away. Template fields come from CopyFromTemplate; the blueprint data, equipped slots and
        /// inventory are replaced by SerializationClone results.
        /// </summary>
        public static NWN2CreatureBlueprint CreateFromBlueprint(NWN2CreatureBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
        {
            NWN2CreatureBlueprint cNew = new NWN2CreatureBlueprint();
            cNew.CopyFromTemplate(cBlueprint);


            cNew.m_oBlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_oBlueprintData);
            cNew.EquippedItems = (NWN2EquipmentSlotCollection)CommonUtils.SerializationClone(cBlueprint.EquippedItems);
            cNew.Inventory = (NWN2BlueprintInventoryItemCollection)CommonUtils.SerializationClone( cBlueprint.Inventory );

            OEIResRef oNewResRef = null;
            // With bNewName set, the repository supplies a temporary resref derived from the
            // source's resref. Otherwise the source resref is reused as is.
            if (bNewName)
            {
                oNewResRef = cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNew.ResourceType);
            }
            else
            {
                oNewResRef = cBlueprint.Resource.ResRef;
            }

            // Assigning Resource raises ClassificationChanged on the new blueprint.
            cNew.Resource = cRepository.CreateResource(oNewResRef, cNew.ResourceType);

            //  Create a new File
            GFFFile fileTemplate = new GFFFile();

            // Set FileType
            fileTemplate.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNew.ResourceType);

            // The file is saved at once so the newly created resource holds the blueprint's GFF
            // data when it is returned.
            cNew.SaveEverythingIntoGFFStruct(fileTemplate.TopLevelStruct, true);

            using (Stream cStream = cNew.Resource.GetStream(true))
            {
                fileTemplate.Save(cStream);
                cNew.Resource.Release();
            }

            return cNew;
        }
        #endregion
        
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		[ Browsable( false ) ]
        public NWN2BlueprintInventoryItemCollection Inventory
        {
            // The setter replaces the collection object itself; CreateFromBlueprint uses it to
            // install the cloned inventory.
            get { return m_oInventory;  }
            set { m_oInventory = value; }
        }


	}
}

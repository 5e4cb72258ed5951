/*
 * Makes a placeable template into a saveable blueprint that also carries an inventory. Template
 * fields, the blueprint record (comment and template resref) and an "ItemList" GFF list of
 * inventory entries share one top-level struct, whose file type is the extension of ResourceType.
 * Loading rebuilds the inventory from that list. Dependency queries add each inventory item and
 * whatever the current module reports for it. CreateFromBlueprint deep-clones the record and the
 * inventory, creates the new resource in a given repository and writes it at once.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;

using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
    [Serializable()]
    public class NWN2PlaceableBlueprint : NWN2PlaceableTemplate, INWN2Blueprint                     
    {
        #region Private Members
        
        /// <summary>
        /// Backs Comment and TemplateResRef; cloned, not shared, by CreateFromBlueprint.
        /// </summary>
        private NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();


        /// <summary>
        /// Inventory entries saved under "ItemList"; replaced wholesale through the Inventory
        /// setter and cleared on every load.
        /// </summary>
        private NWN2BlueprintInventoryItemCollection m_cInventory = new NWN2BlueprintInventoryItemCollection();

        /// <summary>
        /// Null until assigned; ResourceName and the parameterless OEISerialize dereference it.
        /// </summary>
        private IResourceEntry m_cResource = null;
        private NWN2BlueprintLocationType m_eBlueprintLocation;

        #endregion
        #region Public Methods
        public NWN2PlaceableBlueprint()
        {
        }
	    public NWN2PlaceableBlueprint(GFFStruct cStruct)
	    {
            LoadEverythingFromGFFStruct( cStruct, true);
	    }

		#endregion
		#region Public Properties
		
		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ),"Basics")]
		public string Comment
		{ 
			get 
			{
				return m_cBlueprintData.Comment; 
			}
			set
			{ 
				m_cBlueprintData.Comment = value;
			}
		}

		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ),"Basics")]
		[OEIDescriptionAttribute(typeof( NWN2ToolsetResourceDummy ),"NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		public OEIResRef TemplateResRef
		{ 
			get 
			{
				return m_cBlueprintData.TemplateResRef; 
			}
			set
			{ 
				m_cBlueprintData.TemplateResRef = value;
			}
		}

		[Browsable(false)]
		public IResourceEntry Resource
		{ 
			get 
			{
				return m_cResource; 
			}
			set
			{ 
                m_cResource = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }
			}
		}

		/// <summary>
		/// Reads and writes the entry's own ResRef, so Resource must already be set; a rename
		/// raises ClassificationChanged.
		/// </summary>
		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ),"Basics")]
		[OEIDescriptionAttribute(typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		public OEIResRef ResourceName
		{ 
			get 
			{
				return m_cResource.ResRef; 
			}
			set
			{ 
				m_cResource.ResRef = value;
                if (ClassificationChanged != null)
                {
                    ClassificationChanged(this, EventArgs.Empty);
                }
			}
		}

		[Browsable(false)]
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
		
		/// <summary>
		/// Writes through the bound resource and calls Release before the stream closes; exceptions
		/// are shown in a message box and not rethrown.
		/// </summary>
		public void OEISerialize()
		{
			try 
			{
				using ( Stream cStream =  Resource.GetStream( true ) )
				{
					OEISerialize(cStream);
					Resource.Release();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		public void OEISerialize(Stream cStream)
		{			
			string sTypeExtension = BWResourceTypes.GetFileExtension( ResourceType );
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = sTypeExtension;

			
			this.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			cFile.Save(cStream);
		}		

        public void OEISerialize(string sFilename)
        {
            // FileMode.Create replaces any existing content of the file.
            using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                OEISerialize(cStream);
            }
        }

        public void OEIUnserialize(Stream cStream)
        {
            GFFFile cFile = new GFFFile(cStream);
            LoadEverythingFromGFFStruct(cFile.TopLevelStruct, true);
        }

        public void OEIUnserialize(string sFilename)
        {
            using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                OEIUnserialize(cStream);
            }
        }

		#endregion
		#region INWN2Exportable Members

		#region Operations

		/// <summary>
		/// Returns the blueprint's own resource followed by the base template's export list;
		/// version control gets the same set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			cResources.Add( Resource );
			cResources.Merge( base.GetResourcesToExport() );

			return cResources;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		/// <summary>
		/// Starts from the base dependencies, then adds each inventory item once. For items the
		/// current module can resolve, it also merges in that item's own dependencies and export
		/// list, so scripts an item uses come along.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cReferences = new ResourceEntryCollection();

			cReferences.Merge( base.GetResourceDependencies() );
			foreach (NWN2BlueprintInventoryItem cItem in this.Inventory)
			{
				if ( !cReferences.Contains( cItem.Item ) )	// There are a lot of repeat blueprints floating around.  Don't need to output more than once :)
				{
					cReferences.Add( cItem.Item );
				}

				// Also check for related scripts
				INWN2Exportable InventoryItem = NWN2ToolsetMainForm.App.Module.GetExportableForResource(cItem.Item);
				// Null when the module has no exportable for the item's resource; the item itself
				// has already been added above.
				if (InventoryItem != null)
				{
					cReferences.Merge(InventoryItem.GetResourceDependencies());
					cReferences.Merge(InventoryItem.GetResourcesToExport());
				}
			}

			return cReferences;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get 
			{ 
				if (Resource!=null) 
					return Resource.FullName; 
				else
					return Name;
			}
		}
		

		#endregion

		#endregion

		#region NWN2ScriptableFieldData Members

		public override void HandleScaleChanged( Vector3 cOldScale )
		{
		}

		#endregion

        #region NWN2PlaceableData Members

		public override void UpdateHookPoints( bool bCreateDoors )
		{
		}

        #endregion

        #region NWN2PlaceableTemplate Members

		/// <summary>
		/// Ignores bIsBlueprint and passes true. Each inventory entry becomes one struct whose
		/// StructType is its list index, so three items are written with types 0, 1 and 2 under
		/// "ItemList".
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct( cStruct, true );

			m_cBlueprintData.SaveEverythingIntoGFFStruct( cStruct, true );
			GFFList cInventoryList = new GFFList();
			for (int nIndex =0; nIndex < m_cInventory.Count; nIndex++)
			{
				NWN2BlueprintInventoryItem cEntry = m_cInventory[nIndex];
				GFFStruct cSave = new GFFStruct();

				cEntry.SaveToStruct(cSave);

				cSave.StructType = (UInt32)nIndex;
				cInventoryList.StructList.Add(cSave);
			}

			cStruct.Fields.Add(GFFField.CreateGFFField( "ItemList", cInventoryList));

            return;
		}

		/// <summary>
		/// The inventory is cleared before it is read, so loading into an existing blueprint
		/// replaces its items instead of adding to them. Entries are added in list order;
		/// StructType is not read back.
		/// </summary>
		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct( cStruct, true );

            m_cBlueprintData.LoadEverythingFromGFFStruct( cStruct, true );
			m_cInventory.Clear();
			GFFList cInventoryList = cStruct.GetListSafe("ItemList");
			foreach (GFFStruct cSave in cInventoryList.StructList)
			{
				NWN2BlueprintInventoryItem cEntry = new NWN2BlueprintInventoryItem();
				cEntry.LoadFromGFFStruct(cSave);

				m_cInventory.Add(cEntry);						
			}
		}

        /// <summary>
        /// Same steps as for other blueprints, with the inventory also deep-cloned so edits to the
        /// copy's items leave the source's untouched. A temporary resref is used only when bNewName
        /// is set, and the resource is created and written before the method returns.
        /// </summary>
        static public NWN2PlaceableBlueprint CreateFromBlueprint(NWN2PlaceableBlueprint cBlueprint, OEIShared.IO.IResourceRepository cRepository, bool bNewName)
        {
            NWN2PlaceableBlueprint cThing = new NWN2PlaceableBlueprint();
            cThing.CopyFromTemplate(cBlueprint);
            cThing.m_cBlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData);
            cThing.m_cInventory = (NWN2BlueprintInventoryItemCollection)CommonUtils.SerializationClone(cBlueprint.m_cInventory);

            OEIResRef cResref = (bNewName ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cThing.ResourceType) :
                cBlueprint.Resource.ResRef);
            cThing.Resource = cRepository.CreateResource(cResref, cThing.ResourceType);
            GFFFile cFile = new GFFFile();
            cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cThing.ResourceType);

            cThing.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

            using (Stream cStream = cThing.Resource.GetStream( true ))
            {
                cFile.Save( cStream );
                cThing.Resource.Release();
            }

            return cThing;
        }


		#endregion
		#region Properties
		#region Creature List Properties

		/// <summary>
		/// Assigning a collection can raise InventorySize but never lowers it: size 5 with 8 items
		/// gives 8, while size 10 with 3 items stays 10. value must not be null, and a count above
		/// Int16.MaxValue wraps when cast.
		/// </summary>
		[OEICategoryAttribute(typeof( NWN2ToolsetResourceDummy ),"Behavior")]
		[Browsable(false)]
		public NWN2BlueprintInventoryItemCollection Inventory
		{ 
			get 
			{
				return m_cInventory; 
			}
			set
			{
                InventorySize = (Int16)Math.Max(InventorySize, value.Count);
                m_cInventory = value;
			}
		}

		#endregion
		#endregion
	}
}

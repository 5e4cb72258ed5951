/*
 * Represents a store blueprint that holds five item category collections plus shared blueprint
 * data, and reads and writes them as a GFF structure. Saving goes through
 * SaveEverythingIntoGFFStruct. The base template and the blueprint data write their fields first,
 * then one category struct per collection is added, tagged by StructType with its slot index and
 * holding a list of item structs. Loading reads that list back by StructType. The Resource entry
 * supplies the stream for OEISerialize and the name used for export and version control, and
 * CreateFromBlueprint deep-copies another blueprint and stores it at once in a new repository
 * resource.
 */
using System;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;


namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable]
	public class NWN2StoreBlueprint : NWN2Toolset.NWN2.Data.Templates.NWN2StoreTemplate, INWN2Blueprint
	{
		public NWN2StoreBlueprint()
			: base()
		{
			// Each of the five slots gets its own empty collection, so the category properties and
			// the loops below start from empty collections rather than null slots.
			for(int i = 0; i < _storeItems.Length; ++i)
			{
				_storeItems[i] = new NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection();
			}
		}

		/// <summary>
		/// The slots are filled before loading because LoadEverythingFromGFFStruct clears and adds
		/// into existing collections rather than creating them.
		/// </summary>
		public NWN2StoreBlueprint(GFFStruct cStruct)
		{
			for(int i = 0; i < _storeItems.Length; ++i)
			{
				_storeItems[i] = new NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection();
			}

			LoadEverythingFromGFFStruct(cStruct, true);
		}
		#region Basic
		[OEILocalization.OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Comment
		{
			get
			{
				return _bpdData.Comment;
			}
			set
			{
				_bpdData.Comment = value;
			}
		}
		[OEILocalization.OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [OEILocalization.OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		public OEIResRef TemplateResRef
		{
			get
			{
				return _bpdData.TemplateResRef;
			}
			set
			{
				_bpdData.TemplateResRef = value;
			}
		}
		#endregion

		/// <summary>
		/// Only stored and returned by BlueprintLocation; nothing in this class reads it otherwise.
		/// </summary>
		private NWN2BlueprintLocationType _eBlueprintLocation;
		[System.ComponentModel.Browsable(false)]
		public IResourceEntry Resource
		{
			get
			{
				return _grResource;
			}
			set
			{
				// Changing the entry, or its ResRef below, raises ClassificationChanged when a
				// handler is attached.
				_grResource = value;
				if(ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEILocalization.OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		[OEILocalization.OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIResRef ResourceName
		{
			get
			{
				// Requires Resource to be set, since the name is read from and written to the
				// entry itself.
				return _grResource.ResRef;
			}
			set
			{
				_grResource.ResRef = value;
				if(ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		// End Blueprint Information

		[System.ComponentModel.Browsable(false)]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get
			{
				return _eBlueprintLocation;
			}
			set
			{
				_eBlueprintLocation = value;
			}
		}

		new public void OEISerialize()
		{
			try
			{
				// GetStream(true) opens the entry for writing, and Release is called after the
				// data is written, before the stream is disposed.
				using(System.IO.Stream cStream = this.Resource.GetStream(true))
				{
					OEISerialize(cStream);
					Resource.Release();
				}
			}
			catch(Exception e)
			{
				// Any exception, including one from an unset Resource, is shown in a message box
				// instead of reaching the caller.
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		new public void OEISerialize(System.IO.Stream cStream)
		{
			// The GFF header file type is the file extension for this blueprint's ResourceType.
			string strExtension = BWResourceTypes.GetFileExtension(ResourceType);
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = strExtension;

			SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			cFile.Save(cStream);
		}

		new public void OEISerialize(string sFilename)
		{
			// FileMode.Create truncates an existing file, and the helper opens it even when it is
			// marked read-only.
			using(System.IO.FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
			{
				OEISerialize((System.IO.Stream)cStream);
			}
		}

		new public void OEIUnserialize(System.IO.Stream  cStream)
		{
			// The whole stream is parsed before loading; categories absent from the file keep
			// their current contents.
			GFFFile  cFile = new GFFFile(cStream);
			LoadEverythingFromGFFStruct(cFile.TopLevelStruct, true);
		}
		new public void OEIUnserialize(string sFilename)
		{
			using(System.IO.FileStream  cStream = new System.IO.FileStream(sFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				OEIUnserialize((System.IO.Stream) cStream);
			}
		}

		new public ResourceEntryCollection GetResourcesToExport()
		{
			// The set holds the blueprint's own entry first, then whatever the template reports,
			// merged in.
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			// Add the blueprint iteself
			cResources.Add(this.Resource);

			// Then get the template's resources
			cResources.Merge(base.GetResourcesToExport());

			return cResources;
		}

		new public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// Version control tracks exactly the export set.
			return GetResourcesToExport();
		}

		new public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Merge(base.GetResourceDependencies());

			for(int j = 0; j < _storeItems.Length; ++j)
			{
				// Walks every item in all five categories, and an item resource stocked in several
				// categories is added only once.
				foreach(NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemInfo cStoreInfo in _storeItems[j])
				{
					if(!cResources.Contains(cStoreInfo.Item))
					{
						cResources.Add(cStoreInfo.Item);
					}

					// The item is looked up in the running application's module; when it is
					// exportable, its own dependencies and exported resources are pulled in too,
					// so the store brings along what its items need.
					INWN2Exportable cExportable = NWN2ToolsetMainForm.App.Module.GetExportableForResource(cStoreInfo.Item);
					if(cExportable != null)
					{
						cResources.Merge(cExportable.GetResourceDependencies());
						// Treat the dependents as own. They're nested.
						cResources.Merge(cExportable.GetResourcesToExport());
					}
				}
			}

			return cResources;
		}

		[System.ComponentModel.Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Falls back to the template Name when no resource entry is attached.
				if(this.Resource != null)
				{
					return Resource.FullName;
				}
				else
				{
					return this.Name;
				}
			}
		}

		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// The template and the blueprint data both write into the same struct, with true
			// passed to each whatever bIsBlueprint holds.
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			_bpdData.SaveEverythingIntoGFFStruct(cStruct, true);

			GFFList cStoreItems = new GFFList();

			for(int j = 0; j < _storeItems.Length; ++j)
			{
				int k = j;
				// Slots 1 and 4 are written in swapped order, so the list holds slots 0, 4, 2, 3,
				// 1; for j = 1, k becomes 4 and the weapon collection is written second.
				if(j == 1)
				{
					// yuck
					k = 4;
				}
				else if(j == 4)
				{
					k = 1;
				}

				NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection cCollection = _storeItems[k];

				// Now create the category based structs
				GFFStruct cCategoryStruct = new GFFStruct();

				GFFList cCategoryList = new GFFList();

				for(int i = 0; i < cCollection.Count; ++i)
				{
					NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemInfo cInfo = cCollection[i];

					GFFStruct cDestStruct = cInfo.SaveToStruct();
					// Each item struct's StructType is its position within its category: 0, 1, 2
					// and so on.
					cDestStruct.StructType = (uint) i;
					cCategoryList.StructList.Add(cDestStruct);
				}

				cCategoryStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒲᓝᓎᓖᒵᓒᓜᓝ"), cCategoryList));
				// StructType records the real slot k, and loading indexes by it, so the swapped
				// list order does not change where a category lands on reload.
				cCategoryStruct.StructType = (uint) k;

				cStoreItems.StructList.Add(cCategoryStruct);
			}

			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒼᓝᓘᓛᓎᒵᓒᓜᓝ"), cStoreItems));
			// The template resref is also written as its own top-level field, which loading reads
			// back last.
			cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.Decrypt("ᒻᓎᓜᒻᓎᓏ"), _bpdData.TemplateResRef));
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			_bpdData.LoadEverythingFromGFFStruct(cStruct, true);

			GFFList cStoreItems = cStruct.GetListSafe(Demeanor.StringEncryptor.Decrypt("ᒼᓝᓘᓛᓎᒵᓒᓜᓝ"));
			for(int j = 0; j < cStoreItems.StructList.Count; ++j)
			{
				GFFStruct cCategoryStruct = cStoreItems.StructList[j];

				// The category is picked by the struct's StructType, not its list position, so it
				// has to be 0 to 4; only categories present in the list are cleared and refilled.
				NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection cCollection = _storeItems[cCategoryStruct.StructType];
				cCollection.Clear();
				GFFList cCategoryList = cCategoryStruct.GetListSafe(Demeanor.StringEncryptor.Decrypt("ᒲᓝᓎᓖᒵᓒᓜᓝ"));

				foreach(GFFStruct cInfoStruct in cCategoryList.StructList)
				{
					cCollection.Add(NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemInfo.CreateFromStruct(cInfoStruct));
				}
			}

			// Read after _bpdData has loaded, so this field's value is the one the blueprint ends
			// up with.
			_bpdData.TemplateResRef = cStruct.GetResRefSafe(Demeanor.StringEncryptor.Decrypt("ᒻᓎᓜᒻᓎᓏ"));
		}

		static public new NWN2Toolset.NWN2.Data.Blueprints.NWN2StoreBlueprint CreateFromBlueprint(NWN2Toolset.NWN2.Data.Blueprints.NWN2StoreBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
		{
			NWN2StoreBlueprint cNewBlueprint = new NWN2StoreBlueprint();
			cNewBlueprint.CopyFromTemplate(cBlueprint);
			// The blueprint data and each of the five collections are deep-copied by
			// serialization, so the new blueprint shares no lists with the source.
			cNewBlueprint._bpdData = (NWN2BlueprintData) CommonUtils.SerializationClone(cBlueprint._bpdData);
			cNewBlueprint.ArmorItems = (NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection) CommonUtils.SerializationClone(cBlueprint.ArmorItems);
			cNewBlueprint.MiscellaneousItems = (NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection) CommonUtils.SerializationClone(cBlueprint.MiscellaneousItems);
			cNewBlueprint.PotionItems = (NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection) CommonUtils.SerializationClone(cBlueprint.PotionItems);
			cNewBlueprint.RingItems = (NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection) CommonUtils.SerializationClone(cBlueprint.RingItems);
			cNewBlueprint.WeaponItems = (NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection) CommonUtils.SerializationClone(cBlueprint.WeaponItems);

			OEIResRef cResRef;

			// With bNewName, the repository supplies a temporary resref based on the source's
			// name; otherwise the source resref is reused as is.
			if(bNewName == true)
			{
				cResRef = cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType);
			}
			else
			{
				cResRef = cBlueprint.Resource.ResRef;
			}

			// Assigning Resource raises ClassificationChanged before anything is written.
			cNewBlueprint.Resource = cRepository.CreateResource(cResRef, cNewBlueprint.ResourceType);
			// Save the Blueprint
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNewBlueprint.ResourceType);

			// Writes the copy straight into the new resource with the same steps as
			// OEISerialize(Stream), so the caller gets a blueprint already stored in the
			// repository.
			cNewBlueprint.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			using(System.IO.Stream cStream = cNewBlueprint.Resource.GetStream(true))
			{
				cFile.Save(cStream);
				cNewBlueprint.Resource.Release();
			}

			return cNewBlueprint;
		}

		#region Item Helpers
		[System.ComponentModel.Browsable(false)]
		public NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection ArmorItems
		{
			get
			{
				// These slot numbers are the ones StructType records in the saved file: 0 armor, 1
				// miscellaneous, 2 potions, 3 rings, 4 weapons.
				return _storeItems[0];
			}
			set
			{
				_storeItems[0] = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection MiscellaneousItems
		{
			get
			{
				return _storeItems[1];
			}
			set
			{
				_storeItems[1] = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection PotionItems
		{
			get
			{
				return _storeItems[2];
			}
			set
			{
				_storeItems[2] = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection RingItems
		{
			get
			{
				return _storeItems[3];
			}
			set
			{
				_storeItems[3] = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection WeaponItems
		{
			get
			{
				return _storeItems[4];
			}
			set
			{
				_storeItems[4] = value;
			}
		}
		#endregion

		#region private
		private IResourceEntry _grResource = null;

		/// <summary>
		/// Fixed at five category slots; the constructors fill them and the item helper properties
		/// index them directly.
		/// </summary>
		private NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection[] _storeItems = new NWN2Toolset.NWN2.Data.Templates.NWN2BlueprintStoreItemCollection[5];
		/// <summary>
		/// Backs Comment and TemplateResRef, and is saved and loaded together with the template's
		/// fields.
		/// </summary>
		private NWN2BlueprintData _bpdData = new NWN2BlueprintData();
		#endregion

	}
}

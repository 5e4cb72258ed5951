/*
 * Trigger blueprint: a trigger template that also owns a repository resource entry and an extra
 * blueprint data block holding a comment and a template resref. Persistence goes through GFF. A
 * save writes the inherited object and trigger data first and then the blueprint data into one
 * top-level struct, and a load reads them back in that same order. The OEISerialize and
 * OEIUnserialize overloads add file and stream handling on top of those two methods.
 * CreateFromBlueprint combines cloning, resource creation in a repository and an immediate write.
 * Changing Resource or ResourceName raises the static ClassificationChanged event inherited from
 * the template.
 */
using Demeanor;
using NWN2Toolset;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;
using OEILocalization;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.UI;
using OEIShared.Utils;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable]
	public class NWN2TriggerBlueprint : NWN2TriggerTemplate, INWN2Blueprint, INWN2Template, INWN2Exportable, IOEISerializable
	{
		/// <summary>
		/// Null until assigned through Resource; the ResourceName accessors, the parameterless
		/// OEISerialize and CreateFromBlueprint's source argument all dereference it.
		/// </summary>
		private IResourceEntry m_cResource;
		private NWN2BlueprintLocationType m_eBlueprintType;
		/// <summary>
		/// Backs Comment and TemplateResRef, and is saved and loaded after the inherited template
		/// data.
		/// </summary>
		private NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();

		public NWN2TriggerBlueprint()
		{
		}
		
		/// <summary>
		/// Calls the overridden load, so the blueprint data is read from the struct along with the
		/// template data.
		/// </summary>
		public NWN2TriggerBlueprint(GFFStruct cStruct)
		{
			LoadEverythingFromGFFStruct(cStruct, true);
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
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
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basicssarm")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		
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
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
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
				return m_eBlueprintType;
			}
			
			set
			{
				m_eBlueprintType = value;
			}
		}
		
		/// <summary>
		/// Writes into the resource's own stream and releases the resource inside the using block
		/// after the write; any exception is shown in a message box and not rethrown.
		/// </summary>
		public void OEISerialize()
		{
			try
			{
				using (Stream cStream = Resource.GetStream(true))
				{
					OEISerialize(cStream);
					Resource.Release();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		
		public void OEISerialize(Stream cStream)
		{
			// The GFF header file type is the extension registered for ResourceType, so the header
			// always follows the resource type rather than the target file name.
			string fileType = BWResourceTypes.GetFileExtension(ResourceType);
			GFFFile gffFile = new GFFFile();
			gffFile.FileHeader.FileType = fileType;
			SaveEverythingIntoGFFStruct(gffFile.TopLevelStruct, true);
			gffFile.Save(cStream);
		}
		
		public void OEISerialize(string sFilename)
		{
			// FileMode.Create replaces the contents of an existing file instead of appending to
			// it.
			using (FileStream cFileWriteStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cFileWriteStream);
			}
		}
		
		public void OEIUnserialize(Stream cStream)
		{
			// Only the GFF contents are read; Resource and BlueprintLocation keep whatever values
			// they already had.
			GFFFile gffFile = new GFFFile(cStream);
			LoadEverythingFromGFFStruct(gffFile.TopLevelStruct, true);
		}
		
		public void OEIUnserialize(string sFilename)
		{
			using (FileStream fileStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(fileStream);
			}
		}
		
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResourceList = new ResourceEntryCollection();
			// The blueprint's own resource comes first, and the base list, which the template
			// builds empty, is merged after it.
			cResourceList.Add(Resource);
			cResourceList.Merge(base.GetResourcesToExport());
			return cResourceList;
		}
		
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResourceList = new ResourceEntryCollection();
			cResourceList.Merge(base.GetResourceDependencies());
			return cResourceList;
		}
		
		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Falls back to Name, which is the tag, when no resource is attached.
				if (Resource != null)
				{
					return Resource.FullName;
				}
				return Name;
			}
		}

		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Always passes true, and writes the template data before the blueprint data, the same
			// order LoadEverythingFromGFFStruct reads them in.
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			
			m_cBlueprintData.SaveEverythingIntoGFFStruct(cStruct, true);
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			
			m_cBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
		}
		
		public static NWN2TriggerBlueprint CreateFromBlueprint(NWN2TriggerBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
		{
			NWN2TriggerBlueprint cTriggerBlueprint = new NWN2TriggerBlueprint();
			cTriggerBlueprint.CopyFromTemplate(cBlueprint);
			// The blueprint data is cloned separately because CopyFromTemplate only replaces the
			// two template data objects.
			cTriggerBlueprint.m_cBlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData);
			
			// With bNewName set, the repository supplies a temporary resref based on the source's
			// resref; otherwise the copy reuses the source's resref unchanged.
			OEIResRef resRef = ((bNewName) ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cTriggerBlueprint.ResourceType) : cBlueprint.Resource.ResRef);
			// Assigning through the property raises ClassificationChanged.
			cTriggerBlueprint.Resource = cRepository.CreateResource(resRef, cTriggerBlueprint.ResourceType);
			
			
			GFFFile gff = new GFFFile();
			gff.FileHeader.FileType = BWResourceTypes.GetFileExtension(cTriggerBlueprint.ResourceType);
			// The GFF is written into the new resource at once, so the repository entry already
			// holds the copy's data when the method returns.
			cTriggerBlueprint.SaveEverythingIntoGFFStruct(gff.TopLevelStruct, true);
			
			using (Stream cStream = cTriggerBlueprint.Resource.GetStream(true))
			{
				gff.Save(cStream);
				cTriggerBlueprint.Resource.Release();
			}
			return cTriggerBlueprint;
		}
	}
}

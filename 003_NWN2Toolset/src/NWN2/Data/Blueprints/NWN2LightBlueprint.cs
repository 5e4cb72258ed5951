/*
 * Represents a light blueprint stored in a resource. It combines the light template's fields with
 * blueprint-only data (comment and template resref), held in m_oNWN2BlueprintData. Saving writes
 * both parts into one GFF top-level struct, template fields first and then the blueprint data, and
 * loading reads them back in the same order. OEISerialize() writes into the stream of the Resource
 * entry, so Resource must be set before it is called. CreateFromBlueprint builds a copy with a new
 * resource in a repository and writes it out at once. Changing Resource or ResourceName raises
 * NWN2LightTemplate's static ClassificationChanged event.
 */
using System;
using System.IO;
using System.ComponentModel;

using Microsoft.DirectX;

using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.OEIMath;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable]
	public class NWN2LightBlueprint : 
		NWN2LightTemplate, 
		INWN2Blueprint,
		INWN2Template,
		INWN2Exportable,
		IOEISerializable
	{
		public NWN2LightBlueprint()
		{
		}

		public NWN2LightBlueprint(GFFStruct cStruct)
		{
			// Loads both the template part and the blueprint data as blueprint fields.
			LoadEverythingFromGFFStruct(cStruct, true);
		}


		#region NWN2LightBlueprintData

		/// <summary>
		/// Blueprint-only fields. CreateFromBlueprint replaces this object with a serialization
		/// clone, so a copy never shares it with its source.
		/// </summary>
		private NWN2BlueprintData m_oNWN2BlueprintData = new NWN2BlueprintData();
		/// <summary>
		/// ResourceName, OEISerialize() and GetResourcesToExport use this entry without a null
		/// check. VersionControlName checks it for null.
		/// </summary>
		private IResourceEntry m_rEntry;
		private NWN2BlueprintLocationType m_bpLocationType;

		[OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Comment
		{
			get { return m_oNWN2BlueprintData.Comment; }
			set { m_oNWN2BlueprintData.Comment = value; }
		}

		[OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		public OEIResRef TemplateResRef
		{
			get { return m_oNWN2BlueprintData.TemplateResRef; }
			set { m_oNWN2BlueprintData.TemplateResRef = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public IResourceEntry Resource
		{
			get { return m_rEntry; }
			set
			{
				// The entry is stored before the event fires, so handlers see the new resource.
				// The event is static, so its listeners hear about every light blueprint.
				m_rEntry = value;

				if (NWN2LightTemplate.ClassificationChanged != null)
					NWN2LightTemplate.ClassificationChanged(this, EventArgs.Empty);
			}
		}

		[OEILocalization.OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		[OEILocalization.OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public OEIResRef ResourceName
		{
			get { return m_rEntry.ResRef; }
			set
			{
				// Renames the current entry in place instead of replacing it. With no Resource
				// set, this dereferences null.
				m_rEntry.ResRef = value;

				if (NWN2LightTemplate.ClassificationChanged != null)
					NWN2LightTemplate.ClassificationChanged(this, EventArgs.Empty);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get { return m_bpLocationType; }
			set { m_bpLocationType = value; }
		}

		#endregion

		#region OEIStreamableBase Members

		/// <summary>
		/// Any failure while writing is shown in a message box, as the other blueprints do.
		/// </summary>
		public void OEISerialize()
		{
			try
			{
				// GetStream(true) opens the resource for writing. Release is called inside the
				// using block, after the GFF data has been saved to the stream.
				using (System.IO.Stream writer = Resource.GetStream(true))
				{
					OEISerialize(writer);
					
					Resource.Release();
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

		}

		public void OEISerialize(System.IO.Stream cStream)
		{
			string strFileExtension = BWResourceTypes.GetFileExtension(ResourceType);

			GFFFile Blueprint = new GFFFile();
			// The GFF header's file type is the file extension of this object's resource type.
			Blueprint.FileHeader.FileType = strFileExtension;
		
			SaveEverythingIntoGFFStruct(Blueprint.TopLevelStruct, true);
			Blueprint.Save(cStream);
		}

		public void OEISerialize(string sFilename)
		{
			// FileMode.Create creates the file or truncates an existing one before the GFF data is
			// written.
			using (System.IO.FileStream cStream = OEIShared.Utils.CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cStream);
			}
		}

		public void OEIUnserialize(System.IO.Stream cStream)
		{
			GFFFile temp = new GFFFile(cStream);
			LoadEverythingFromGFFStruct(temp.TopLevelStruct, true);	
		}

		public void OEIUnserialize(string sFilename)
		{
			using (System.IO.FileStream cStream = new System.IO.FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cStream);
			}
		}
		#endregion

		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();

			// The blueprint's own resource goes in first, and then the base template's exports are
			// merged in.
			cResources.Add(Resource);
			cResources.Merge(base.GetResourcesToExport());
			return cResources;
		}
		
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Merge(base.GetResourceDependencies());
			return cResources;
		}
		
		[System.ComponentModel.Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Falls back to the template Name while the blueprint has no resource.
				if (Resource != null)
				{
					return Resource.FullName;
				}
				else
				{
					return Name;
				}
			}
		}

		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// bIsBlueprint is ignored and true is always passed. Base fields are written before
			// the blueprint data, into the same struct.
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			m_oNWN2BlueprintData.SaveEverythingIntoGFFStruct(cStruct, true);
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			m_oNWN2BlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
		}
		

		public static NWN2LightBlueprint CreateFromBlueprint(NWN2LightBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
		{
			NWN2LightBlueprint cNewBlueprint = new NWN2LightBlueprint();

			cNewBlueprint.CopyFromTemplate(cBlueprint);
			cNewBlueprint.m_oNWN2BlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_oNWN2BlueprintData);

			// With bNewName, the repository supplies a temporary resref based on the source's
			// resref. Otherwise the copy reuses the source's resref.
			OEIResRef ResRef = (bNewName) ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType) : cBlueprint.Resource.ResRef;
			cNewBlueprint.Resource = cRepository.CreateResource(ResRef, cNewBlueprint.ResourceType);

			GFFFile gffFile = new GFFFile();
			// The new blueprint is written to its resource at once, following the same steps as
			// OEISerialize(Stream).
			gffFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNewBlueprint.ResourceType);
			cNewBlueprint.SaveEverythingIntoGFFStruct(gffFile.TopLevelStruct, true);

			using (System.IO.Stream dataStream = cNewBlueprint.Resource.GetStream(true))
			{
				gffFile.Save(dataStream);
				cNewBlueprint.Resource.Release();
			}

			return cNewBlueprint;
		}
	}
}

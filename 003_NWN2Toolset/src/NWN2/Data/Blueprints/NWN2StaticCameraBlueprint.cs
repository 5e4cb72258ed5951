/*
 * Adds blueprint-only data to the static camera template: a comment and a template resref held in
 * m_cBlueprintData, a resource entry for where the blueprint is stored, and a location type.
 * Saving writes a GFF file whose header type is the extension for ResourceType. The template's
 * fields go into the top-level struct first and the blueprint fields after them, and loading reads
 * them in the same order. Assigning Resource or ResourceName raises the template's static
 * ClassificationChanged event. CreateFromBlueprint builds an independent copy in a repository and
 * writes it out at once. Export and version-control lists combine this blueprint's resource with
 * the template's resources.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using OEILocalization;
using OEIShared.Utils;
using OEIShared.IO.GFF;
using OEIShared.IO;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.Actions;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	/// <summary>
	/// A blueprint for a static camera.
	/// </summary>
	[Serializable]
	public class NWN2StaticCameraBlueprint : NWN2StaticCameraTemplate, INWN2Blueprint
	{
		/// <summary>
		/// Kept separate from the inherited template fields and streamed right after them.
		/// </summary>
		private NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();
		private IResourceEntry m_cResource = null;
		private NWN2BlueprintLocationType m_eLocationType;

		public NWN2StaticCameraBlueprint()
		{
		}

		/// <summary>
		/// Builds the blueprint directly from an already parsed GFF struct.
		/// </summary>
		public NWN2StaticCameraBlueprint(GFFStruct cStruct)
		{
			LoadEverythingFromGFFStruct(cStruct, true);
		}

		#region Main Properties

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Comment
		{
			get { return m_cBlueprintData.Comment; }
			set { m_cBlueprintData.Comment = value; }
		}
		
		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		public OEIResRef TemplateResRef
		{
			get { return m_cBlueprintData.TemplateResRef; }
			set { m_cBlueprintData.TemplateResRef = value; }
		}

		[Browsable(false)]
		public IResourceEntry Resource
		{
			get { return m_cResource; }
			set
			{
				m_cResource = value;
				// The event is static, so its listeners hear about a change on any static camera
				// blueprint, not one instance.
				if (NWN2StaticCameraTemplate.ClassificationChanged != null)
					NWN2StaticCameraTemplate.ClassificationChanged(this, EventArgs.Empty);
			}
		}

		[OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		public OEIResRef ResourceName
		{
			// Reads through Resource, so a resource must be assigned before this is used.
			get { return Resource.ResRef; }
			set
			{ 
				Resource.ResRef = value;
				if (NWN2StaticCameraTemplate.ClassificationChanged != null)
					NWN2StaticCameraTemplate.ClassificationChanged(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get { return m_eLocationType; }
			set { m_eLocationType = value; }
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Writes to the assigned resource and releases it inside the using block. Any exception is
		/// shown in a message box instead of being passed to the caller.
		/// </summary>
		public void OEISerialize()
		{
			try
			{
				using (Stream cWriteStream = Resource.GetStream(true))
				{
					OEISerialize(cWriteStream);
					Resource.Release();
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		public void OEISerialize(Stream cStream)
		{
			// The GFF header's file type comes from the extension registered for ResourceType.
			string szFileType = BWResourceTypes.GetFileExtension(ResourceType);
			GFFFile cFile = new GFFFile();

			cFile.FileHeader.FileType = szFileType;

			SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);
			cFile.Save(cStream);
		}

		public void OEISerialize(string sFilename)
		{
			// Creates or truncates the file and overwrites it even if it is marked read-only.
			using(FileStream cWriteStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cWriteStream);
			}
		}

		public void OEIUnserialize(Stream cStream)
		{
			GFFFile cFile = new GFFFile(cStream);

			LoadEverythingFromGFFStruct(cFile.TopLevelStruct, true);
		}

		public void OEIUnserialize(string sFilename)
		{
			using(FileStream cReadStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cReadStream);
			}
		}

		#endregion

		#region Version Control Interactions

		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResourceList = new ResourceEntryCollection();

			cResourceList.Add(this.Resource);
			// Adds the template's resources after this blueprint's own resource.
			cResourceList.Merge(base.GetResourcesToExport());

			return cResourceList;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// We need to version controll our template resources.
			return GetResourcesToExport();
		}

		/// <summary>
		/// Only the template's dependencies are listed; the blueprint's own resource is not one of
		/// them.
		/// </summary>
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
				// Falls back to Name when no resource has been assigned.
				return Resource != null ? Resource.FullName : Name;
			}
		}

		#endregion

		#region GFF Streaming.

		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// The blueprint flag passed on is always true, whatever bIsBlueprint holds.
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			m_cBlueprintData.SaveEverythingIntoGFFStruct(cStruct, true);
		}

		public override void LoadEverythingFromGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			m_cBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
		}

		/// <summary>
		/// Creates a completely new blueprint from the given existing one, under the given resource name.
		/// </summary>
		public static NWN2StaticCameraBlueprint CreateFromBlueprint(NWN2StaticCameraBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
		{	
			NWN2StaticCameraBlueprint cNewBlueprint = new NWN2StaticCameraBlueprint();
			cNewBlueprint.CopyFromTemplate(cBlueprint);
			// Clones the blueprint data so the new blueprint shares none of it with the source.
			cNewBlueprint.m_cBlueprintData = CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData) as NWN2BlueprintData;

			// With bNewName the repository supplies a temporary resref derived from the source's
			// resref; otherwise the copy reuses the source's resref.
			OEIResRef cResRef = bNewName ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType) : cBlueprint.Resource.ResRef;
			cNewBlueprint.Resource = cRepository.CreateResource(cResRef, cNewBlueprint.ResourceType);

			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNewBlueprint.ResourceType);
			cNewBlueprint.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			// Saved right away, so the new resource holds the copied data as soon as this returns.
			using (Stream cWriteStream = cNewBlueprint.Resource.GetStream(true))
			{
				cFile.Save(cWriteStream);
				cNewBlueprint.Resource.Release();
			}

			return cNewBlueprint;
		}

		#endregion
	
	}
}

/*
 * Wraps an encounter template as a blueprint: it links the template to a repository resource entry
 * and adds blueprint-only data (a comment and a template resref). Saving and loading go through
 * one GFF struct, which holds the base template fields and then the blueprint data; both are
 * always written in blueprint mode. The resource entry says where the serialize and unserialize
 * calls read and write. Replacing the entry or renaming it raises the shared static
 * ClassificationChanged event.
 */
using System;
using System.ComponentModel;
using System.IO;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable]
	public class NWN2EncounterBlueprint : NWN2EncounterTemplate, INWN2Blueprint
	{
		private IResourceEntry m_cResourceEntry; // can be null
		private NWN2BlueprintLocationType m_nBlueprintLocation;
		/// <summary>
		/// Holds the blueprint-only fields. It is written into and read from the same GFF struct as
		/// the template fields.
		/// </summary>
		private NWN2BlueprintData m_cData = new NWN2BlueprintData();

		#region Blueprint data

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		public string Comment
		{
			get { return m_cData.Comment; }
			set { m_cData.Comment = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_Blueprint_TemplatesResRef")]
		public OEIResRef TemplateResRef
		{
			get { return m_cData.TemplateResRef; }
			set { m_cData.TemplateResRef = value; }
		}
		#endregion

		#region Basic properties for INWN2Blueprint

		[Browsable(false)]
		public IResourceEntry Resource
		{
			get
			{
				return m_cResourceEntry;
			}
			// Listeners of the static ClassificationChanged event get this blueprint as sender, so
			// the event fires after the new entry is stored.
			set
			{
				m_cResourceEntry = value;
				if (NWN2EncounterTemplate.ClassificationChanged != null)
				{
					NWN2EncounterTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		public OEIResRef ResourceName
		{
			// Reads and writes through the current resource entry, so a resource must be assigned
			// before this property is used.
			get { return m_cResourceEntry.ResRef; }
			set
			{
				m_cResourceEntry.ResRef = value;
				if (NWN2EncounterTemplate.ClassificationChanged != null)
				{
					NWN2EncounterTemplate.ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}
		[Browsable(false)]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get { return m_nBlueprintLocation; }
			set { m_nBlueprintLocation = value; }
		}
		#endregion
		#region Constructors

		public NWN2EncounterBlueprint()
		{
		}
		public NWN2EncounterBlueprint(GFFStruct cStruct)
		{
			LoadEverythingFromGFFStruct(cStruct, true);
		}
		#endregion
		#region INWN2Resource Members

		/// <summary>
		/// Opens the resource's stream for writing, serializes into it and releases the resource.
		/// Any exception is shown in a message box and does not reach the caller.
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
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}
		/// <summary>
		/// The GFF header's file type is the file extension of this template's resource type, so
		/// the saved file identifies its own kind.
		/// </summary>
		public void OEISerialize(Stream cStream)
		{
			string fileExt = BWResourceTypes.GetFileExtension(ResourceType);

			GFFFile cBlueprintFile = new GFFFile();

			cBlueprintFile.FileHeader.FileType = fileExt;

			SaveEverythingIntoGFFStruct(cBlueprintFile.TopLevelStruct, true);

			cBlueprintFile.Save(cStream);
		}

		public void OEISerialize(string sFilename)
		{
			// Creates or truncates the target file, overwriting it even when it is read-only.
			using (FileStream cFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize((Stream)cFile);
			}
		}
		public void OEIUnserialize(Stream cStream)
		{
			GFFFile cBlueprintFile = new GFFFile(cStream);

			LoadEverythingFromGFFStruct(cBlueprintFile.TopLevelStruct, true);
		}

		public void OEIUnserialize(string sFilename)
		{
			using (FileStream cFile = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize((Stream)cFile);
			}
		}

		#endregion

		#region INWN2Exportable Members

		/// <summary>
		/// Exports this blueprint's own resource entry first, then merges in the template's
		/// entries.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cCollection = new ResourceEntryCollection();
			cCollection.Add(Resource);
			cCollection.Merge(base.GetResourcesToExport());
			return cCollection;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cCollection = new ResourceEntryCollection();
			cCollection.Merge(base.GetResourceDependencies());
			return cCollection;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Falls back to the template's Name when no resource entry is attached.
				if (Resource != null)
				{					
					return Resource.FullName;
				}
				return this.Name;
			}
		}

		#endregion

		#region everything GFF

		/// <summary>
		/// The incoming flag is ignored and true is always passed. Template fields are written
		/// first and blueprint data second, in the same order that the load method reads them.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			m_cData.SaveEverythingIntoGFFStruct(cStruct, true);
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			m_cData.LoadEverythingFromGFFStruct(cStruct, true);
		}


		#endregion
		
		#region Static methods
		public static NWN2EncounterBlueprint CreateFromBlueprint(NWN2EncounterBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName)
		{
			NWN2EncounterBlueprint cNewEncounterTemplate = new NWN2EncounterBlueprint();

			cNewEncounterTemplate.CopyFromTemplate(cBlueprint);
			// The blueprint data is cloned through serialization so that edits to the copy's
			// comment or resref do not affect the source blueprint.
			cNewEncounterTemplate.m_cData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_cData);

			OEIResRef tempResRef;
			// With bNewName the repository gives a temporary resref based on the source's resref;
			// otherwise the copy reuses the source's resref.
			if (bNewName)
			{
				tempResRef = cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cNewEncounterTemplate.ResourceType);
			}
			else
			{
				tempResRef = cBlueprint.Resource.ResRef;
			}

			// Assigning Resource raises ClassificationChanged before the new file content is
			// written below.
			cNewEncounterTemplate.Resource = cRepository.CreateResource(tempResRef, cNewEncounterTemplate.ResourceType);

			GFFFile cFile = new GFFFile();

			cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cNewEncounterTemplate.ResourceType);

			cNewEncounterTemplate.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			// The copy is saved to its new resource at once, so it exists in the repository when
			// the method returns.
			using (Stream cStream = cNewEncounterTemplate.Resource.GetStream(true))
			{
				cFile.Save(cStream);
				cNewEncounterTemplate.Resource.Release();
			}
			return cNewEncounterTemplate;
		}

		#endregion
	}
}

/*
 * Holds a placed-effect blueprint. Its template fields come from the base class, and a separate
 * blueprint data object holds the comment and template resref; both are tied to a repository
 * resource entry. Saving and loading use GFF files whose header type is the extension of
 * ResourceType. The template fields and the blueprint data share one top-level struct, always
 * flagged as blueprint. CreateFromBlueprint copies an existing blueprint into a newly created
 * resource and writes it there at once.
 */
using System;
using System.IO;
using System.ComponentModel;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEIShared.UI;


namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable()]
	public class NWN2PlacedEffectBlueprint : Templates.NWN2PlacedEffectTemplate, INWN2Blueprint
	{
		private IResourceEntry m_cResource;
		private NWN2BlueprintLocationType m_eBlueprintLocation;
		/// <summary>
		/// Created here so Comment and TemplateResRef work before any load; CreateFromBlueprint
		/// replaces it with a deep clone.
		/// </summary>
		private NWN2BlueprintData m_cBlueprintpData = new NWN2BlueprintData();

		public NWN2PlacedEffectBlueprint()
		{
		}

		public NWN2PlacedEffectBlueprint( GFFStruct cStruct )
		{
			// Fills both the template fields and the blueprint data from the struct.
			LoadEverythingFromGFFStruct( cStruct, true );
		}

		#region BlueprintData NWN2_BlueprintData

		[OEILocalization.OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
		public string Comment
		{
			get
			{
				return m_cBlueprintpData.Comment;
			}
			set
			{
				m_cBlueprintpData.Comment = value;
			}
		}			

		[OEILocalization.OEIDescription( typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef")]
		[OEILocalization.OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
		public OEIResRef TemplateResRef
		{
			get
			{
				return m_cBlueprintpData.TemplateResRef;
			}
			set
			{
				m_cBlueprintpData.TemplateResRef = value;
			}
		}
		#endregion

		#region INWN2Blueprint Members

		[Browsable(false)]
		public IResourceEntry Resource
		{
			get
            {
				return m_cResource;
			}
			// Listeners to ClassificationChanged are told whenever the resource entry is swapped.
			set
            {
				m_cResource = value;
				if (ClassificationChanged != null)
				{
					ClassificationChanged(this, EventArgs.Empty);
				}
			}
		}

	    [OEILocalization.OEICategory(typeof(NWN2ToolsetResourceDummy), "Basics")]
        [OEILocalization.OEIDescription(typeof(NWN2ToolsetResourceDummy), "NWN2ToolsetResourceDummy_Blueprint_ResourceName")]
		public OEIResRef ResourceName
		{
			// Reads straight through m_cResource, so Resource must be set before this property is
			// used.
			get
			{
				return m_cResource.ResRef;
			}
			// Renaming the resource also raises ClassificationChanged, as replacing it does.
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
		/// Writes to the blueprint's own resource through a writable stream and releases it before
		/// the stream is disposed. Any exception is shown in a message box and not rethrown.
		/// </summary>
		public void OEISerialize()
		{
			try
			{
				using (Stream cStream = Resource.GetStream(true))
				{
					OEISerialize( cStream );
					Resource.Release();
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		public void OEISerialize( Stream cStream )
		{
			string sFileType = BWResourceTypes.GetFileExtension( ResourceType );

			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = sFileType;

			bool bIsBlueprint = true;
			SaveEverythingIntoGFFStruct( cFile.TopLevelStruct, bIsBlueprint );

			cFile.Save( cStream );
		}

		public void OEISerialize( string sFilename )
		{
			// FileMode.Create truncates an existing file before the GFF data is written.
			using (Stream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ))
			{
				OEISerialize(cStream);
			}
		}

		public void OEIUnserialize( Stream cStream )
		{
			GFFFile cFile = new GFFFile(cStream);

			bool bIsBlueprint = true;
			LoadEverythingFromGFFStruct( cFile.TopLevelStruct, bIsBlueprint );
		}

		public void OEIUnserialize( string sFilename )
		{
			using (Stream cStream = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ))
			{
				OEIUnserialize( cStream );
			}
		}

		/// <summary>
		/// Exports this blueprint's own resource together with whatever the base template reports.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Add(Resource);
			cResources.Merge( base.GetResourcesToExport() );
			return cResources;
		}

		/// <summary>
		/// The version-controlled set is the same as the exported set.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}

		/// <summary>
		/// Unlike the export set, this holds only the base template's dependencies, not the
		/// blueprint's own resource.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cResources = new ResourceEntryCollection();
			cResources.Merge( base.GetResourceDependencies() );

			return cResources;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get
			{
				// Uses the resource's full name when one is attached; otherwise it falls back to
				// the object's Name.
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

		#endregion

		/// <summary>
		/// The flag passed in is ignored: both parts are always saved as blueprint data. Base
		/// fields are written first, then the comment and template resref, into the same struct.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct(cStruct, true);
			m_cBlueprintpData.SaveEverythingIntoGFFStruct( cStruct, true );
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct(cStruct, true);
			m_cBlueprintpData.LoadEverythingFromGFFStruct( cStruct, true );
		}

		#region Blueprint New

		public static NWN2PlacedEffectBlueprint CreateFromBlueprint( NWN2PlacedEffectBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName )
		{
			NWN2PlacedEffectBlueprint cNewBlueprint = new NWN2PlacedEffectBlueprint();
			
			// Basics
			cNewBlueprint.CopyFromTemplate( cBlueprint );

			// A serialization clone keeps the copy from sharing its blueprint data with the
			// source.
			cNewBlueprint.m_cBlueprintpData = (NWN2BlueprintData) CommonUtils.SerializationClone( cBlueprint.m_cBlueprintpData );

			// With bNewName the repository supplies a temporary resref based on the source's;
			// otherwise the source resref is reused.
			OEIResRef cResRef = bNewName ? cRepository.GetTempResRef( cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType ) : cBlueprint.Resource.ResRef;
			cNewBlueprint.Resource = cRepository.CreateResource( cResRef, cNewBlueprint.ResourceType ); 
			
			// Writes the new blueprint into its resource at once, so the repository entry has
			// content as soon as it is returned.
			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( cNewBlueprint.ResourceType );
			cNewBlueprint.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

			using (Stream cStream = cNewBlueprint.Resource.GetStream(true))
			{
				cFile.Save(cStream);
				cNewBlueprint.Resource.Release();
			}

			return cNewBlueprint;
		}

		#endregion
	}
}

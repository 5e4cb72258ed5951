/*
 * Makes an environment template into a saveable blueprint. The template fields and a separate
 * blueprint record (comment and template resref) are written into one GFF top-level struct, whose
 * header file type is the file extension of ResourceType. The parameterless OEISerialize writes
 * through the bound resource entry, while the stream and file overloads work without one.
 * CreateFromBlueprint builds a copy, creates its resource in a given repository and writes it at
 * once. Export and version-control queries put the blueprint's own resource ahead of what the base
 * template reports.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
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
    public class NWN2EnvironmentBlueprint : NWN2EnvironmentTemplate, INWN2Blueprint                     
    {

        #region Private Members
        
        /// <summary>
        /// Backs Comment and TemplateResRef; saved into the same struct as the template fields, and
        /// deep-cloned rather than shared when CreateFromBlueprint copies a blueprint.
        /// </summary>
        private NWN2BlueprintData m_cBlueprintData = new NWN2BlueprintData();

        /// <summary>
        /// Stays null until assigned; ResourceName, the parameterless OEISerialize and
        /// CreateFromBlueprint's source all dereference it.
        /// </summary>
        private IResourceEntry m_cResource = null;
        private NWN2BlueprintLocationType m_eBlueprintLocation;

        #endregion
        #region Public Methods
        public NWN2EnvironmentBlueprint()
        {
        }
	    public NWN2EnvironmentBlueprint(GFFStruct cStruct)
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
			// The entry is stored before ClassificationChanged is raised, so handlers already see
			// the new resource.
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
		/// Reads and writes the ResRef of the resource entry itself, so Resource must be set first;
		/// assigning a name renames the entry and raises ClassificationChanged.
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
		/// Opens a writable stream on the bound resource, saves into it and calls Release before
		/// the stream is disposed. Any exception, including one from a null Resource, is shown in a
		/// message box and not rethrown, so the caller gets no failure signal.
		/// </summary>
		public void OEISerialize()
		{
			try 
			{
                using (Stream cStream = Resource.GetStream( true ))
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

        /// <summary>
        /// FileMode.Create replaces any existing content of the file, and FileShare.None keeps
        /// other readers out while it is written.
        /// </summary>
        public void OEISerialize(string sFilename)
        {
            using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                OEISerialize(cStream);
            }
        }

        /// <summary>
        /// Does the reverse of OEISerialize(Stream): it parses a GFF file and fills both the
        /// template and blueprint fields from its top-level struct.
        /// </summary>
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
		/// GetResourcesToVersionControl returns this same set.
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
		/// Adds nothing to the base template's dependencies.
		/// </summary>
		public ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection cReferences = new ResourceEntryCollection();

			cReferences.Merge( base.GetResourceDependencies() );
			return cReferences;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			// Uses the resource's full name when a resource is bound, and falls back to Name
			// otherwise.
			get 
			{ 
				if ( Resource != null ) 
				{ 
					return Resource.FullName; 
				}
				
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

        #region NWN2GeometryData Members Members

		public override void UpdateHookPoints( bool bCreateDoors )
		{
		}

        #endregion
        #region NWN2EnvironmentTemplate Members

		/// <summary>
		/// Ignores bIsBlueprint and always passes true; the base fields and the blueprint record
		/// both go into the same struct.
		/// </summary>
		public override void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.SaveEverythingIntoGFFStruct( cStruct, true );

			m_cBlueprintData.SaveEverythingIntoGFFStruct( cStruct, true );
		}

		public override void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			base.LoadEverythingFromGFFStruct( cStruct, true );

            m_cBlueprintData.LoadEverythingFromGFFStruct(cStruct, true);
		}


        /// <summary>
        /// Copies the template data and deep-clones the blueprint record, then picks a resref: with
        /// bNewName, a temporary one the repository derives from the source's name; otherwise, the
        /// source's own. The resource is created in cRepository and written at once, so it exists
        /// there on return. BlueprintLocation is not assigned, so the copy keeps the enum default,
        /// Global.
        /// </summary>
        static public NWN2EnvironmentBlueprint CreateFromBlueprint(NWN2EnvironmentBlueprint cBlueprint, OEIShared.IO.IResourceRepository cRepository, bool bNewName)
        {
            NWN2EnvironmentBlueprint cThing = new NWN2EnvironmentBlueprint();
            cThing.CopyFromTemplate(cBlueprint);
            cThing.m_cBlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone(cBlueprint.m_cBlueprintData);

            OEIResRef cResref = (bNewName ? cRepository.GetTempResRef(cBlueprint.Resource.ResRef, cThing.ResourceType) :
                cBlueprint.Resource.ResRef);
            cThing.Resource = cRepository.CreateResource(cResref, cThing.ResourceType);
            GFFFile cFile = new GFFFile();
            cFile.FileHeader.FileType = BWResourceTypes.GetFileExtension(cThing.ResourceType);

            cThing.SaveEverythingIntoGFFStruct(cFile.TopLevelStruct, true);

            using (Stream sStream = cThing.Resource.GetStream(true))
            {
                cFile.Save(sStream);
                cThing.Resource.Release();
            }

            return cThing;
        }

		#endregion

	}
}

/*
 * Turns a door template into a blueprint by pairing it with a repository resource entry, a
 * location type and a separate data block that holds the comment and template resref. Saving and
 * loading write the template's fields and then the blueprint data into the same top-level GFF
 * struct. The parameterless OEISerialize writes into the resource's own stream. The stream and
 * file overloads build a fresh GFF file whose header type is the extension of the door's resource
 * type. CreateFromBlueprint copies an existing blueprint into a newly created repository resource
 * and writes it out at once.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;

using OEILocalization;

using NWN2Toolset.NWN2.Data.Templates;

using Microsoft.DirectX;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
	[Serializable]
	public class NWN2DoorBlueprint : NWN2DoorTemplate, INWN2Blueprint
	{
		public NWN2DoorBlueprint()
		{
		}
		/// <summary>
		/// Always loads in blueprint mode, so the template fields and the comment and template
		/// resref come from the same struct.
		/// </summary>
		public NWN2DoorBlueprint( GFFStruct cStruct )
		{
			LoadEverythingFromGFFStruct( cStruct, true );
		}

		#region INWN2Blueprint Members
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		public string Comment
		{
			get
			{
				return mData.Comment;
			}
			set
			{
				mData.Comment = value;
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef" )]
		public OEIResRef TemplateResRef
		{
			get
			{
				return mData.TemplateResRef;
			}
			set
			{
				mData.TemplateResRef = value;
			}
		}
		[Browsable( false )]
		public IResourceEntry Resource
		{
			get
			{
				return mResource;
			}
			set
			{
				// The event fires after the field is assigned, so handlers that read Resource or
				// ResourceName see the new entry.
				mResource = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}
		[OEICategory( typeof( NWN2ToolsetResourceDummy ), "Basics" )]
		[OEIDescription( typeof( NWN2ToolsetResourceDummy ), "NWN2ToolsetResourceDummy_Blueprint_ResourceName" )]
		public OEIResRef ResourceName
		{
			get
			{
				// Requires Resource to be set first; with no entry, both get and set throw a
				// NullReferenceException.
				return mResource.ResRef;
			}
			set
			{
				mResource.ResRef = value;
				if ( ClassificationChanged != null )
					ClassificationChanged( this, EventArgs.Empty );
			}
		}
		[Browsable( false )]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get
			{
				return mLocationType;
			}
			set
			{
				mLocationType = value;
			}
		}

		private IResourceEntry mResource;
		private NWN2BlueprintLocationType mLocationType;
		/// <summary>
		/// Each blueprint gets its own data block; CreateFromBlueprint replaces it with a
		/// serialized deep copy of the source's block.
		/// </summary>
		private NWN2BlueprintData mData = new NWN2BlueprintData();

		public void OEISerialize()
		{
			try
			{
				// Release runs only after a successful write. Any exception, including one from a
				// null Resource, is shown in a message box and not rethrown, so callers cannot
				// tell that the save failed.
				using (Stream cStream = Resource.GetStream( true ))
				{
					OEISerialize( cStream );
					Resource.Release();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show( ex.ToString() );
			}
		}
		public void OEISerialize( Stream cStream )
		{
			string strType = BWResourceTypes.GetFileExtension( this.ResourceType );

			GFFFile cFile = new GFFFile();
			cFile.FileHeader.FileType = strType;
			// The blueprint flag is forced to true here, just as in the overrides below.
			SaveEverythingIntoGFFStruct( cFile.TopLevelStruct, true );
			cFile.Save( cStream );
		}
		public void OEISerialize( string sFilename )
		{
			// FileMode.Create truncates an existing file before the GFF data is written.
			using (FileStream fStream = CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ))
			{
				OEISerialize( fStream );
			}
		}
		public void OEIUnserialize( Stream cStream )
		{
			GFFFile gffFile = new GFFFile( cStream );
			LoadEverythingFromGFFStruct( gffFile.TopLevelStruct, true );
		}
		public void OEIUnserialize( string sFilename )
		{
			using (FileStream cStream = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ))
			{
				OEIUnserialize( cStream );
			}
		}
		public ResourceEntryCollection GetResourcesToExport()
		{
			// Export covers the blueprint's own resource plus whatever the door template reports,
			// merged into one collection.
			ResourceEntryCollection result = new ResourceEntryCollection();
			result.Add( Resource );
			result.Merge( base.GetResourcesToExport() );

			return result;
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			return GetResourcesToExport();
		}
		public ResourceEntryCollection GetResourceDependencies()
		{
			// Unlike export, the dependencies leave out the blueprint's own resource and return
			// only the template's.
			ResourceEntryCollection result = new ResourceEntryCollection();
			result.Merge( base.GetResourceDependencies() );

			return result;
		}

		[Browsable( false )]
		public string VersionControlName
		{
			get
			{
				// Falls back to the template's Name when no resource entry has been assigned yet.
				if (Resource != null)
					return Resource.FullName;
				else
					return Name;
			}

		}

		#endregion
		#region Serialized File handling

		/// <summary>
		/// Overrides the template's reaction to scale changes with no action at all.
		/// </summary>
		public override void HandleScaleChanged( Vector3 cOldScale )
		{
			
		}

		public override void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			// The incoming bIsBlueprint value is ignored; both the template part and the blueprint
			// data always receive true.
			base.SaveEverythingIntoGFFStruct( cStruct, true );
			mData.SaveEverythingIntoGFFStruct( cStruct, true );
		}

		public override void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
		{
			base.LoadEverythingFromGFFStruct( cStruct, true );
			mData.LoadEverythingFromGFFStruct( cStruct, true );
		}
		#endregion
		#region static methods

		public static NWN2DoorBlueprint CreateFromBlueprint( NWN2DoorBlueprint cBlueprint, OEIShared.IO.IResourceRepository cRepository, bool bNewName )
		{
			NWN2DoorBlueprint cNewBlueprint = new NWN2DoorBlueprint();
			cNewBlueprint.CopyFromTemplate( cBlueprint );
			// A serialization clone keeps later comment or resref edits on the copy from reaching
			// the source blueprint.
			cNewBlueprint.mData = (NWN2BlueprintData)CommonUtils.SerializationClone( cBlueprint.mData );

			// With bNewName, the repository supplies a temporary resref derived from the source's
			// resref; otherwise the copy reuses the source's resref.
			OEIResRef cResRef = bNewName ? cRepository.GetTempResRef( cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType ) : cBlueprint.Resource.ResRef;
			// Assigning through the property raises ClassificationChanged on the new blueprint.
			cNewBlueprint.Resource = cRepository.CreateResource( cResRef, cNewBlueprint.ResourceType );

			GFFFile gffFile = new GFFFile();
			gffFile.FileHeader.FileType = BWResourceTypes.GetFileExtension( cNewBlueprint.ResourceType );
			cNewBlueprint.SaveEverythingIntoGFFStruct( gffFile.TopLevelStruct, true );

			// The copy is written right away, so the new repository resource holds data before the
			// method returns.
			using (Stream cStream = cNewBlueprint.Resource.GetStream( true ))
			{
				gffFile.Save( cStream );
				cNewBlueprint.Resource.Release();
			}

			return cNewBlueprint;
		}
		#endregion
	}
}

/*
 * Wraps a sound template as a blueprint backed by a resource entry in a repository, adding a
 * comment and a template resref held in a separate blueprint data object. Writing builds a GFF
 * file whose header type comes from ResourceType. It fills the top-level struct with the inherited
 * template data first and the blueprint data second, then saves it to a stream; reading runs the
 * same two loads in the same order. CreateFromBlueprint copies another blueprint's data into a new
 * repository resource and writes it before returning.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

using OEILocalization;

using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;

using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.Data.Blueprints
{
  [Serializable()]
  public class NWN2SoundBlueprint : NWN2SoundTemplate, INWN2Blueprint, IOEISerializable
  {
    /// <summary>
    /// Stays null until Resource is assigned; ResourceName and the parameterless OEISerialize need
    /// it set, while VersionControlName falls back to Name when it is null.
    /// </summary>
    private IResourceEntry m_cResourceEntry = null;
    private NWN2BlueprintLocationType m_eBlueprintLocation;

    /// <summary>
    /// Holds Comment and TemplateResRef, which are saved into and loaded from the same GFF struct
    /// as the template data, after it.
    /// </summary>
    private NWN2BlueprintData m_cNWN2BlueprintData = new NWN2BlueprintData();

    public NWN2SoundBlueprint()
    {

    }

    public NWN2SoundBlueprint( GFFStruct cStruct )
    {
      LoadEverythingFromGFFStruct( cStruct, true );
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    public string Comment
    {
      get
      {
        return m_cNWN2BlueprintData.Comment;
      }
      set
      {
        m_cNWN2BlueprintData.Comment = value;
      }
    }

    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "NWN2ToolsetResourceDummy_Blueprint_TemplateResRef"
    )
    ]
    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    public OEIResRef TemplateResRef
    {
      get
      {
        return m_cNWN2BlueprintData.TemplateResRef;
      }
      set
      {
        m_cNWN2BlueprintData.TemplateResRef = value;
      }
    }

    [Browsable( false )]
    public IResourceEntry Resource
    {
      get
      {
        return m_cResourceEntry;
      }
      set
      {
        m_cResourceEntry = value;
        // ClassificationChanged is static on NWN2SoundTemplate, so every subscriber hears about
        // any instance whose resource changes; the sender identifies which one.
        if ( ClassificationChanged != null )
        {
          ClassificationChanged( this, EventArgs.Empty );
        }
      }
    }

    [OEICategory( typeof(NWN2ToolsetResourceDummy), "Basics" )]
    [OEIDescription
    (
     typeof(NWN2ToolsetResourceDummy),
     "NWN2ToolsetResourceDummy_Blueprint_ResourceName"
    )
    ]
    public OEIResRef ResourceName
    {
      get
      {
        return m_cResourceEntry.ResRef;
      }
      set
      {
        // Renames the existing entry in place rather than replacing it, then raises the same
        // static event as the Resource setter.
        m_cResourceEntry.ResRef = value;
        if ( ClassificationChanged != null )
        {
          ClassificationChanged( this, EventArgs.Empty );
        }
      }
    }

    [Browsable( false )]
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

    #region IOEISerializable Members
    public void OEISerialize()
    {
      try
      {
        // GetStream(true) opens the resource for writing, and Release runs after the data is
        // written but before the using block disposes the stream. Any failure, including a null
        // Resource, is caught and shown in a message box rather than passed to the caller.
        using ( Stream cWriteStream = Resource.GetStream( true ) )
        {
          OEISerialize( cWriteStream );
          Resource.Release();
        }
      }
      catch ( Exception e )
      {
        System.Windows.Forms.MessageBox.Show( e.ToString() );
      }
    }
    public void OEISerialize( Stream cStream )
    {

      string sFileExtension = BWResourceTypes.GetFileExtension( ResourceType );
      GFFFile file = new GFFFile();
      file.FileHeader.FileType = sFileExtension;
      SaveEverythingIntoGFFStruct( file.TopLevelStruct, true );
      file.Save( cStream );

    }
    public void OEISerialize( string sFilename )
    {
      using ( FileStream file = CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ) )
      {	
        OEISerialize( file );
      }
    }

    public void OEIUnserialize( Stream cStream )
    {
      GFFFile file = new GFFFile( cStream );
      LoadEverythingFromGFFStruct( file.TopLevelStruct, true );
    }
    public void OEIUnserialize( string sFilename )
    {
      using ( FileStream cFileStream = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
      {
        OEIUnserialize( cFileStream  );
      }
    }
    #endregion

    #region INWN2Exportable Members
    /// <summary>
    /// Declared with new, so it hides the base method rather than overriding it: a call through a
    /// NWN2SoundTemplate reference gets the base's empty collection. Through this type, the result
    /// is this blueprint's resource plus the base's entries.
    /// </summary>
    new public ResourceEntryCollection GetResourcesToExport()
    {
      ResourceEntryCollection cResources = new ResourceEntryCollection();
      cResources.Add( Resource );
      cResources.Merge( base.GetResourcesToExport() );

      return cResources;
    }
    new public ResourceEntryCollection GetResourcesToVersionControl()
    {
      return GetResourcesToExport();
    }
    new public ResourceEntryCollection GetResourceDependencies()
    {
      ResourceEntryCollection cDependencies = new ResourceEntryCollection();
      cDependencies.Merge( base.GetResourceDependencies() );

      return cDependencies;
    }		

    [Browsable(false)]
    new public string VersionControlName
    {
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

    #region INWN2Template Members
    public override void SaveEverythingIntoGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
    {
      // bIsBlueprint is ignored and true is always passed, so this class always saves in blueprint
      // form; template data goes first and blueprint data second, matching the load below.
      base.SaveEverythingIntoGFFStruct( cStruct, true );
      m_cNWN2BlueprintData.SaveEverythingIntoGFFStruct( cStruct, true );
    }
    public override void LoadEverythingFromGFFStruct( GFFStruct cStruct, bool bIsBlueprint )
    {
      base.LoadEverythingFromGFFStruct( cStruct, true );
      m_cNWN2BlueprintData.LoadEverythingFromGFFStruct( cStruct, true );
    }
    #endregion

    public static NWN2SoundBlueprint CreateFromBlueprint( NWN2SoundBlueprint cBlueprint, IResourceRepository cRepository, bool bNewName )
    {
      NWN2SoundBlueprint cNewBlueprint = new NWN2SoundBlueprint();
      cNewBlueprint.CopyFromTemplate( cBlueprint );
      // CopyFromTemplate handles only the template data, so the blueprint data is cloned
      // separately.
      cNewBlueprint.m_cNWN2BlueprintData = (NWN2BlueprintData)CommonUtils.SerializationClone( cBlueprint.m_cNWN2BlueprintData );
      // With bNewName, the repository derives a temporary resref from the source's resref;
      // otherwise the source's resref is reused. Either way, cBlueprint.Resource must be set.
      OEIResRef resref = bNewName ? cRepository.GetTempResRef( cBlueprint.Resource.ResRef, cNewBlueprint.ResourceType ) : cBlueprint.Resource.ResRef;
      cNewBlueprint.Resource = cRepository.CreateResource( resref, cNewBlueprint.ResourceType );

      // Writes the same GFF layout as OEISerialize(Stream), so the new resource has content when
      // it is returned.
      GFFFile file = new GFFFile();
      file.FileHeader.FileType = BWResourceTypes.GetFileExtension( cNewBlueprint.ResourceType );
      cNewBlueprint.SaveEverythingIntoGFFStruct( file.TopLevelStruct, true );
      using ( Stream cWriteStream = cNewBlueprint.Resource.GetStream( true ) )
      {
        file.Save( cWriteStream );
        cNewBlueprint.Resource.Release();
      }

      return cNewBlueprint;
    }
  }
}

/*
 * Represents an editable game module: a MODFile supplies the working directory and repository, and
 * the module holds areas, conversations, scripts, a module-level blueprint set, module
 * information, a journal and faction data. The parameterless constructor creates a new module in a
 * temporary location. OpenModuleFile and OpenModuleDirectory replace the MODFile, read every part
 * through OEIUnserialize, and then make sure journal and faction entries exist in the repository.
 * OEISerialize writes blueprints, module info, journal and factions into the working directory
 * before the MODFile is saved to the target. Resources added to the container get this module as
 * owner, and a repository entry is registered when none exists. ImportResources copies entries
 * from another repository, asks before overwriting duplicates, loads the copies as module objects
 * or blueprints and shows the counts.
 */
using System;
using System.IO;
using System.Collections;
using NWN2Toolset.Data;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEILocalization;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Journal;

namespace NWN2Toolset.NWN2.Data
{
	#region Public Classes
	/// <summary>
	/// State shared by most members: m_cModFile provides the working directory, and
	/// m_cModData.Repository is what the Repository property returns. Both must be set before
	/// InitBlueprintData, InitJournal or ImportResources can do their work.
	/// </summary>
	public class NWN2GameModule : IGameModule, IOEISerializable, IDisposable, INWN2BlueprintSet, INWN2GameResourceContainer
	{
		/// <summary>
		/// Creates a fresh module in a temporary location under the modules directory. The
		/// repository must be bound before InitBlueprintData, which returns early when Repository
		/// is null. The module info file is written into the new directory before the content
		/// manager is initialized with the repository.
		/// </summary>
		public NWN2GameModule()
		{
			//Make sure that the 2da manager does not lug state from the last 
			//module
			TwoDAManager.Instance.Clear();

			// With a temporary location the MODFile supplies the file name, which is read back
			// below.
			m_cModFile = new MODFile( NWN2ToolsetMainForm.ModulesDirectory, ModuleLocationType.Temporary );
			// The as-cast yields null when the MODFile's repository is not a
			// DirectoryResourceRepository. In that case InitBlueprintData skips journal and
			// faction setup.
			m_cModData.Repository = m_cModFile.Repository as DirectoryResourceRepository;

			FileName = m_cModFile.FileName;
			// Assigning through the Name setter strips illegal path characters and raises
			// NameChanged. If nothing is left after stripping, the name stays as it was.
			Name = Path.GetFileNameWithoutExtension( FileName );
			InitModData();
			InitBlueprintData();

			m_cModuleInfo.OEISerialize( Path.Combine( m_cModFile.DirectoryName, NWN2ToolsetMainForm.ModuleInfoFilenameLeaf ) );

			NWN2ToolsetMainForm.App.ContentManager.InitializeModule( m_cModData.Repository );
		}

		/// <summary>
		/// Builds a module with no MODFile and no repository. Event wiring still happens, but
		/// InitBlueprintData returns at once because Repository is null.
		/// </summary>
		public NWN2GameModule( bool bDoNothing )
		{
			InitModData();
			InitBlueprintData();
		}

		/// <summary>
		/// Wires the container so that added resources get this module as owner and renames set
		/// Modified. It also relays the module info's CampaignIDChanged through this module's
		/// CampaignIDChanged field. Each constructor calls it exactly once, so the handlers are
		/// attached only once per instance.
		/// </summary>
		private void InitModData()
		{
			m_cModData.ResourceAdded += new OEIDictionaryWithEvents.ChangeHandler( NWN2GameModule_ResourceAdded );
			m_cModData.ResourceRemoved += new OEIDictionaryWithEvents.ChangeHandler( NWN2GameModule_ResourceRemoved );
			m_cModData.ResourcesClearing += new OEIDictionaryWithEvents.ClearHandler( NWN2GameModule_ResourcesClearing );

			m_cModData.ResourceNameChanged += new NameChangedEventHandler( ModuleData_ResourceChanged );

			m_cModuleInfo.CampaignIDChanged += new EventHandler( ModuleInfo_CampaignIDChanged );
			m_cModuleInfo.Module = this;
		}

		/// <summary>
		/// Makes sure the module repository holds a journal and a faction resource. An entry that
		/// exists is attached as it is. Otherwise the default object is written into the repository
		/// directory, a DirectoryResourceEntry is added, and the lookup is repeated so the object
		/// is bound to the new entry. A lookup can return a MissingResourceEntry instead of null,
		/// so both results count as absent.
		/// </summary>
		private void InitBlueprintData()
		{
			// Without a repository there is no directory to write the journal or faction files
			// into.
			if( Repository == null )
			{
				return;
			}

			String strFilename = Path.Combine( Repository.DirectoryName, JournalSettings.Default.JournalFileNameLeaf );
			IResourceEntry cJournalEntry = Repository.FindResource( new OEIResRef( JournalSettings.Default.JournalFileName ), BWResourceTypes.GetResourceType( JournalSettings.Default.JournalResourceType ) );
			if( cJournalEntry != null && !(cJournalEntry is MissingResourceEntry) )
			{
				m_cJournal.Resource = cJournalEntry;
			}
			else
			{
				m_cJournal.OEISerialize( strFilename );
				// The entry is added before the second FindResource so that lookup can return it.
				Repository.Resources.Add( new DirectoryResourceEntry( Path.GetFileName( strFilename ), Repository ) );
				cJournalEntry = Repository.FindResource( new OEIResRef( JournalSettings.Default.JournalFileName ), BWResourceTypes.GetResourceType( JournalSettings.Default.JournalResourceType ) );
				m_cJournal.Resource = cJournalEntry;
			}

			// Factions follow the same find-or-create sequence as the journal above.
			String strFactionFile = Path.Combine( Repository.DirectoryName, FactionsSettings.Default.FactionFileNameLeaf );
			IResourceEntry cFactionEntry = Repository.FindResource( new OEIResRef( FactionsSettings.Default.FactionFileName ), BWResourceTypes.GetResourceType( FactionsSettings.Default.FactionResourceType ) );
			if( cFactionEntry != null && !(cFactionEntry is MissingResourceEntry ) )
			{
				m_cFactions.Resource = cFactionEntry;
			}
			else
			{
				m_cFactions.OEISerialize( strFactionFile );
				Repository.Resources.Add( new DirectoryResourceEntry( Path.GetFileName( strFactionFile ), Repository ) );
				cFactionEntry = Repository.FindResource( new OEIResRef( FactionsSettings.Default.FactionFileName ), BWResourceTypes.GetResourceType( FactionsSettings.Default.FactionResourceType ) );
				m_cFactions.Resource = cFactionEntry;
			}
			// Set the filename so that this doesn't try to save into the user directory
			m_cFactions.Filename = strFactionFile;
		}

		/// <summary>
		/// Opens a packed module file. m_cModFile is replaced first so that OEIUnserialize opens
		/// the new location. InitBlueprintData runs last because it needs the repository that
		/// OEIUnserialize binds.
		/// </summary>
		public void OpenModuleFile( String sFileName )
		{
			m_cModFile = new MODFile( sFileName, ModuleLocationType.File );
			m_sFileName = sFileName;
			// This raises NameChanged; OEIUnserialize then sets m_strName directly to the same
			// value, with no event.
			Name = Path.GetFileNameWithoutExtension( sFileName );

			OEIUnserialize( sFileName );

			InitBlueprintData();
		}

		/// <summary>
		/// Opens a module stored as a directory, in the same order as OpenModuleFile.
		/// </summary>
		public void OpenModuleDirectory( String sDirectoryName )
		{
			m_cModFile = new MODFile( sDirectoryName, ModuleLocationType.Directory );
			// These two values are provisional, because OEIUnserialize immediately sets both the
			// file name and the name from sDirectoryName.
			m_sFileName = Path.GetDirectoryName( sDirectoryName );
			m_strName = m_sFileName;

			OEIUnserialize( sDirectoryName );

			InitBlueprintData();
		}

		/// <summary>
		/// Does nothing when no MODFile exists, as with the flag constructor or after Dispose.
		/// </summary>
		public void CloseModule()
		{
			if( m_cModFile != null )
			{
				m_cModFile.Close();
			}
		}

		/// <summary>
		/// The setter ignores the assignment when stripping illegal path characters leaves an empty
		/// string, and no event fires then. NameChanged receives the old and new names.
		/// OEISerialize and OEIUnserialize write m_strName directly and raise no event.
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
			set
			{
				String strValue = CommonUtils.StripIllegalPathChars( value );

				if( strValue == String.Empty )
				{
					return;
				}

				String strOldName = m_strName;

				m_strName = strValue;

				if( NameChanged != null )
				{
					NameChanged( this, new NameChangedEventArgs( this, strOldName, m_strName ) );
				}
			}
		}
		
		/// <summary>
		/// AddResource, RemoveResource and resource renames set this to true. This class never sets
		/// it back to false.
		/// </summary>
		public bool Modified
		{
			get
			{
				return m_bModified;
			}
			set
			{
				m_bModified = value;
			}
		}

		/// <summary>
		/// NameChanged is a delegate property, not an event. Assigning a delegate replaces every
		/// existing subscriber, so subscribers must combine with +=.
		/// </summary>
		public NameChangedEventHandler NameChanged
		{
			get
			{
				return m_cNameChanged;
			}
			set
			{
				m_cNameChanged = value;
			}
		}
		
		/// <summary>
		/// Saves the module to sFilename in this order: name and file name are updated, the working
		/// directory is created if needed, and for non-directory locations the target's parent
		/// folder is created. The content manager then saves the module list, followed by
		/// blueprints, module info, journal and factions, all into the working directory.
		/// m_cModFile.Save runs last, after every part has been written.
		/// </summary>
		public void OEISerialize( String sFilename )
		{
			m_strName = Path.GetFileNameWithoutExtension( sFilename );
			m_sFileName = sFilename;

			if( !Directory.Exists( m_cModFile.DirectoryName ) )
			{
				Directory.CreateDirectory( m_cModFile.DirectoryName );
			}
			
			// A directory location targets a directory directly, so only other location types need
			// the parent folder of sFilename created here.
			if( m_cModFile.LocationType != ModuleLocationType.Directory )
			{
				String strDirectoryName = Path.GetDirectoryName( sFilename );
			
				if( !Directory.Exists( strDirectoryName ) )
				{
					Directory.CreateDirectory( strDirectoryName );
				}
			}


			NWN2ToolsetMainForm.App.ContentManager.SaveModuleList( this.Repository, true );
			SaveBlueprints();

			m_cModuleInfo.OEISerialize( Path.Combine( m_cModFile.DirectoryName, NWN2ToolsetMainForm.ModuleInfoFilenameLeaf ) );

			// The journal uses its parameterless overload, while module info and factions get
			// explicit paths under the working directory.
			m_cJournal.OEISerialize();
			// Only one faction file, going forward.
			m_cFactions.OEISerialize( Path.Combine( m_cModFile.DirectoryName, FactionsSettings.Default.FactionFileNameLeaf ) );

			m_cModFile.Save( sFilename );
		}

		/// <summary>
		/// Stream serialization is not supported and both Stream overloads throw NotImplemented, so
		/// callers must use the path overloads.
		/// </summary>
		public void OEISerialize( Stream cStream )
		{
			throw new OEIIOException( OEIIOExceptionCause.NotImplemented );
		}


		/// <summary>
		/// Loads module state from sFilename. It opens the MODFile, binds its repository to the
		/// resource container and raises ModuleExpanded. It then reads module info, module
		/// blueprints, the journal and factions from the working directory, and initializes the
		/// content manager last. m_cModFile must already hold the right location type, which
		/// OpenModuleFile and OpenModuleDirectory set before calling this.
		/// </summary>
		public void OEIUnserialize( String sFilename )
		{
			m_strName = Path.GetFileNameWithoutExtension( sFilename );
			m_sFileName = sFilename;

			m_cModFile.Open( sFilename );
			m_cModData.Repository = m_cModFile.Repository as DirectoryResourceRepository;

			if( this.ModuleExpanded != null )
			{
				// ModuleExpanded fires after the repository is bound but before module info,
				// blueprints, journal and factions are read.
				this.ModuleExpanded( this, EventArgs.Empty );
			}

			m_cModuleInfo.OEIUnserialize( Path.Combine( m_cModFile.DirectoryName, NWN2ToolsetMainForm.ModuleInfoFilenameLeaf ) );

			// Only the module's own repository is scanned for blueprints here.
			LoadBlueprints( new ResourceRepositoryCollection( Repository ) );
			InitJournal();
			// Every module uses the same faction file.
			m_cFactions.OEIUnserialize( Path.Combine( m_cModFile.DirectoryName, FactionsSettings.Default.FactionFileNameLeaf ) );

			// The content manager is initialized after every part of the module has been read.
			NWN2ToolsetMainForm.App.ContentManager.InitializeModule( m_cModData.Repository );
		}

		public void OEIUnserialize( Stream cStream )
		{
			throw new OEIIOException( OEIIOExceptionCause.NotImplemented );
		}

		/// <summary>
		/// Reads the journal file from the working directory if it exists. Otherwise it writes a
		/// default journal and registers a repository entry for it. In both cases the journal is
		/// then bound to whatever entry the repository lookup returns.
		/// </summary>
		private void InitJournal()
		{
			String strJournalFile = Path.Combine( m_cModFile.DirectoryName, JournalSettings.Default.JournalFileNameLeaf );

			if( File.Exists( strJournalFile ) )
			{
				m_cJournal.OEIUnserialize( strJournalFile );
			}
			else
			{
				m_cJournal.OEISerialize( strJournalFile );
				Repository.Resources.Add( new DirectoryResourceEntry( Path.GetFileName( strJournalFile ), Repository ) );
			}

			IResourceEntry cJournalEntry = Repository.FindResource( new OEIResRef( JournalSettings.Default.JournalFileName ), BWResourceTypes.GetResourceType( JournalSettings.Default.JournalResourceType ) );
			m_cJournal.Resource = cJournalEntry;
		}

		/// <summary>
		/// A quick means of saving a module out to a different file in a single
		/// step.
		/// </summary>
		/// <param name="sFilename"></param>
		public void ChangeToFileAndSave( String sFilename )
		{
			// The location type is changed before OEISerialize, which uses it to decide whether
			// the parent folder of sFilename must be created.
			m_cModFile.LocationType = ModuleLocationType.File;
			OEISerialize( sFilename );
		}

		/// <summary>
		/// A quick means of saving a mod out to a different directory in a
		/// single step.
		/// </summary>
		/// <param name="sDirectoryName"></param>
		public void ChangeToDirectoryAndSave( String sDirectoryName )
		{
			// Setting Directory means OEISerialize skips creating a parent folder for
			// sDirectoryName.
			m_cModFile.LocationType = ModuleLocationType.Directory;
			OEISerialize( sDirectoryName );
		}

		/// <summary>
		/// This function renames a loaded module.
		/// </summary>
		/// <param name="sFilename">The name of the new filename or directory of
		/// the module.</param>
		public void RenameModule( String sFilename )
		{
			// The MODFile is renamed first, then FileName is updated, and Name is set through its
			// setter, which raises NameChanged.
			m_cModFile.Rename( sFilename );
			FileName = sFilename;
			Name = Path.GetFileNameWithoutExtension( sFilename );
		}

		#region IDisposable Members

		/// <summary>
		/// Only clears the MODFile reference. Closing the file is done by CloseModule, so call that
		/// first when it is needed.
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
		}

		public void Dispose( bool bDisposing )
		{
			if( bDisposing )
			{
				if( m_cModFile != null )
				{
					m_cModFile = null;
				}
				// SuppressFinalize is called only on the disposing path.
				GC.SuppressFinalize( this );
			}
		}

		#endregion

		/// <summary>
		/// Any rename of an area, conversation or script in the container marks the module
		/// modified.
		/// </summary>
		private void ModuleData_ResourceChanged( Object sender, NWN2Toolset.Data.NameChangedEventArgs args )
		{
			Modified = true;
		}

		/// <summary>
		/// Handles a resource entering the container; the resource is read from key, not value. For
		/// an area, conversation or script it sets this module as owner. A DirectoryResourceEntry
		/// named after the resource, with the extension from MODExtList, is added only when the
		/// lookup returns a MissingResourceEntry, so an existing file is not registered twice. Any
		/// other kind of object throws with a localized error.
		/// </summary>
		private void NWN2GameModule_ResourceAdded( OEIDictionaryWithEvents oEIDictionaryWithEvents, object value, object key )
		{
			NWN2GameArea cArea = key as NWN2GameArea;
			NWN2GameConversation cConversation = key as NWN2GameConversation;
			NWN2GameScript cScript = key as NWN2GameScript;

			if( cArea != null )
			{
				cArea.Module = this;
				if( Repository.FindResource( new OEIResRef( cArea.Name ), BWResourceTypes.GetResourceType( "ARE" ) ) is MissingResourceEntry )
				{
					Repository.Resources.Add( new DirectoryResourceEntry( cArea.Name + "." + NWN2ToolsetMainForm.MODExtList[ NWN2ResourceTypes.Type_ARE ], Repository ) );
				}
			}
			else if( cConversation != null )
			{
				cConversation.Module = this;
				if( Repository.FindResource( new OEIResRef( cConversation.Name ), BWResourceTypes.GetResourceType( "DLG" ) ) is MissingResourceEntry )
				{
					Repository.Resources.Add( new DirectoryResourceEntry( cConversation.Name + "." + NWN2ToolsetMainForm.MODExtList[ NWN2ResourceTypes.Type_DLG ], Repository ) );
				}
			}
			else if( cScript != null )
			{
				cScript.Module = this;
				if( Repository.FindResource( new OEIResRef( cScript.Name ), BWResourceTypes.GetResourceType( "NSS" ) ) is MissingResourceEntry )
				{
					Repository.Resources.Add( new DirectoryResourceEntry( cScript.Name + "." + NWN2ToolsetMainForm.MODExtList[ NWN2ResourceTypes.Type_NSS ], Repository ) );
				}
			}
			else
			{
				throw new Exception( NWN2ToolsetMainForm.LoadMessage( "ERR_INVALID_MODULE_RESOURCE" ) );
			}
		}

		private void NWN2GameModule_ResourceRemoved( OEIDictionaryWithEvents oEIDictionaryWithEvents, object value, object key )
		{
		}

		private void NWN2GameModule_ResourcesClearing( OEIDictionaryWithEvents oEIDictionaryWithEvents )
		{
		}
		
		#region Blueprint Stuff
		/// <summary>
		/// Each blueprint property returns what m_cBlueprintSet returns. The set is created with
		/// the Module location, so these are the module's blueprints and not the global ones.
		/// </summary>
		public NWN2BlueprintCollection Creatures
		{
			get
			{
				return m_cBlueprintSet.Creatures;
			}
		}

		public NWN2BlueprintCollection Doors
		{
			get
			{
				return m_cBlueprintSet.Doors;
			}
		}

		public NWN2BlueprintCollection Encounters
		{
			get
			{
				return m_cBlueprintSet.Encounters;
			}
		}

		public NWN2BlueprintCollection Items
		{
			get
			{
				return m_cBlueprintSet.Items;
			}
		}

		public NWN2BlueprintCollection Placeables
		{
			get
			{
				return m_cBlueprintSet.Placeables;
			}
		}

		public NWN2BlueprintCollection Sounds
		{
			get
			{
				return m_cBlueprintSet.Sounds;
			}
		}

		public NWN2BlueprintCollection StaticCameras
		{
			get
			{
				return m_cBlueprintSet.StaticCameras;
			}
		}

		public NWN2BlueprintCollection Stores
		{
			get
			{
				return m_cBlueprintSet.Stores;
			}
		}

		public NWN2BlueprintCollection Triggers
		{
			get
			{
				return m_cBlueprintSet.Triggers;
			}
		}

		public NWN2BlueprintCollection Waypoints
		{
			get
			{
				return m_cBlueprintSet.Waypoints;
			}
		}

		public NWN2BlueprintCollection Trees
		{
			get
			{
				return m_cBlueprintSet.Trees;
			}
		}

		public NWN2BlueprintCollection EnvironmentObjects
		{
			get
			{
				return m_cBlueprintSet.EnvironmentObjects;
			}
		}

		public NWN2BlueprintCollection Lights
		{
			get
			{
				return m_cBlueprintSet.Lights;
			}
		}

		public NWN2BlueprintCollection PlacedEffects
		{
			get
			{
				return m_cBlueprintSet.PlacedEffects;
			}
		}

		public bool Contains( INWN2Blueprint cBlueprint )
		{
			return m_cBlueprintSet.Contains( cBlueprint );
		}

		/// <summary>
		/// The lookup is delegated to the blueprint set. DeleteBlueprint returns quietly when this
		/// gives null.
		/// </summary>
		public NWN2BlueprintCollection GetBlueprintCollectionForType( NWN2ObjectType cType )
		{
			return m_cBlueprintSet.GetBlueprintCollectionForType( cType );
		}

		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType( UInt16 usResourceType )
		{
			return m_cBlueprintSet.GetBlueprintCollectionForResourceType( usResourceType );
		}

		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType( String sResourceType )
		{
			return m_cBlueprintSet.GetBlueprintCollectionForResourceType( sResourceType );
		}

		/// <summary>
		/// OEISerialize calls this before writing module info, journal and factions.
		/// </summary>
		public void SaveBlueprints()
		{
			m_cBlueprintSet.SaveBlueprints();
		}
		
		/// <summary>
		/// Clears all current blueprint data, and then loads blueprint data in the specified repositories.
		/// </summary>
		/// <param name="cRepositories">The repositories to load.</param>
		public void LoadBlueprints( ResourceRepositoryCollection cRepositories )
		{
			m_cBlueprintSet.LoadBlueprints( cRepositories );
		}

		/// <summary>
		/// ImportResources uses this to load each copied blueprint file one at a time.
		/// </summary>
		public void LoadBlueprint( IResourceEntry cEntry )
		{
			m_cBlueprintSet.LoadBlueprint( cEntry );
		}

		/// <summary>
		/// Passes straight through to the blueprint set in both directions.
		/// </summary>
		public object BlueprintOwner
		{
			get
			{
				return m_cBlueprintSet.BlueprintOwner;
			}
			set
			{
				m_cBlueprintSet.BlueprintOwner = value;
			}
		}

		public IList BlueprintCollections
		{
			get
			{
				return m_cBlueprintSet.BlueprintCollections;
			}
		}

		public NWN2BlueprintLocationType BlueprintLocation
		{
			get
			{
				return m_cBlueprintSet.BlueprintLocation;
			}
		}
		
		#endregion

		#region Module Data Stuff
		/// <summary>
		/// Areas, Conversations and Scripts are the resource container's dictionaries, keyed by
		/// resref value, as GetExportableForResource uses them.
		/// </summary>
		public NWN2GameAreaDictionary Areas
		{
			get
			{
				return m_cModData.Areas;
			}
		}
		
		public NWN2GameConversationDictionary Conversations
		{
			get
			{
				return m_cModData.Conversations;
			}
		}
		
		public NWN2GameScriptDictionary Scripts
		{
			get
			{
				return m_cModData.Scripts;
			}
		}
		
		/// <summary>
		/// Null until a MODFile has been created or opened and its repository bound;
		/// InitBlueprintData checks for this.
		/// </summary>
		public DirectoryResourceRepository Repository
		{
			get
			{
				return m_cModData.Repository;
			}
		}
		
		public ResourceRepositoryCollection Repositories
		{
			get
			{
				return m_cModData.Repositories;
			}
		}
		
		/// <summary>
		/// Sets the owning module before passing the object to the container. Anything other than
		/// an area, conversation or script throws a localized exception before the container is
		/// touched. After a successful add the module is marked modified, and the container's
		/// return value is passed back.
		/// </summary>
		public object AddResource( Object oObject )
		{
			NWN2GameArea cArea = oObject as NWN2GameArea;
			NWN2GameConversation cConversation = oObject as NWN2GameConversation;
			NWN2GameScript cScript = oObject as NWN2GameScript;

			if( cArea != null )
			{
				cArea.Module = this;
			}
			else if( cConversation != null )
			{
				cConversation.Module = this;
			}
			else if( cScript != null )
			{
				cScript.Module = this;
			}
			else
			{
				throw new Exception( NWN2ToolsetMainForm.LoadMessage( "ERR_INVALID_MODULE_RESOURCE" ) );
			}

			Object cReturnObject = m_cModData.AddResource( oObject );
			Modified = true;
			return cReturnObject;
		}
		
		/// <summary>
		/// The module is marked modified after the container removes the object.
		/// </summary>
		public void RemoveResource( Object oObject )
		{
			m_cModData.RemoveResource( oObject );
			Modified = true;
		}
		
		public String GetTemporaryName( ModuleResourceType eType )
		{
			return m_cModData.GetTemporaryName( eType );
		}

		/// <summary>
		/// Explicit interface implementation, so it can only be called through an
		/// INWN2GameResourceContainer reference.
		/// </summary>
		String INWN2GameResourceContainer.GetTemporaryName( ModuleResourceType eType, String sBaseName )
		{
			return m_cModData.GetTemporaryName( eType, sBaseName );
		}
		
		public bool IsNameOccupied( ModuleResourceType eType, String sName )
		{
			return m_cModData.IsNameOccupied( eType, sName );
		}
		
		public void RescanContents( ResourceRepositoryCollection cRepositories )
		{
			m_cModData.RescanContents( cRepositories );
		}

		/// <summary>
		/// Removes the blueprint from the collection for its object type. When the blueprint has a
		/// resource with a repository, that entry is also removed from the repository's Resources.
		/// If no collection exists for the type, nothing changes.
		/// </summary>
		public void DeleteBlueprint(INWN2Blueprint cBlueprint)
		{
			NWN2BlueprintCollection cBlueprintCollection = GetBlueprintCollectionForType(cBlueprint.ObjectType);
			if (cBlueprintCollection == null)
			{
				return;
			}

			cBlueprintCollection.Remove(cBlueprint);

			if (cBlueprint.Resource == null || cBlueprint.Resource.Repository == null)
			{
				return;
			}

			cBlueprint.Resource.Repository.Resources.Remove(cBlueprint.Resource);
		}

		/// <summary>
		/// Finds the blueprint by resref in the collection for the resource type and returns
		/// quietly if either is missing. ImportResources calls this to remove a replaced blueprint
		/// before its copy is loaded.
		/// </summary>
		public void DeleteBlueprint(OEIResRef cResRef, UInt16 usResourceType)
		{
			NWN2BlueprintCollection cCollection = GetBlueprintCollectionForResourceType(usResourceType);
			if (cCollection == null)
			{
				return;
			}

			INWN2Blueprint cBlueprint = cCollection[cResRef];
			if (cBlueprint == null)
			{
				return;
			}

			DeleteBlueprint(cBlueprint);
		}

		/// <summary>
		/// Maps an ARE, DLG or NSS entry to the object with the same resref value in Areas,
		/// Conversations or Scripts. Any other type gives null.
		/// </summary>
		public INWN2Exportable GetExportableForResource( IResourceEntry cEntry )
		{
			if( cEntry.ResourceType == BWResourceTypes.GetResourceType( "ARE" ) )
			{
				return Areas[ cEntry.ResRef.Value ];
			}
			else if( cEntry.ResourceType == BWResourceTypes.GetResourceType( "DLG" ) )
			{
				return Conversations[ cEntry.ResRef.Value ];
			}
			else if( cEntry.ResourceType == BWResourceTypes.GetResourceType( "NSS" ) )
			{
				return Scripts[ cEntry.ResRef.Value ];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Works in passes over cRepo. First, each entry is copied into the module repository,
		/// after a Yes/No prompt if a duplicate exists; answering No skips the entry. Next, the
		/// copies become conversations, scripts, areas or blueprints according to type, and each is
		/// counted. Encounter blueprints are then loaded in a separate pass. Finally a message box
		/// lists the counts. Example: importing two creature files, one a duplicate accepted with
		/// Yes, copies both, deletes the old blueprint, loads both copies and reports a creature
		/// count of 2.
		/// </summary>
		public void ImportResources( IResourceRepository cRepo )
		{
			int iNumConvo = 0;
			int iNumScript = 0;
			int iNumArea = 0;
			int iNumCreature = 0;
			int iNumDoor = 0;
			int iNumItem = 0;
			int iNumPlaceable = 0;
			int iNumTrigger = 0;
			int iNumWaypoint = 0;
			int iNumStore = 0;
			int iNumTree = 0;
			int iNumEnvObject = 0;
			int iNumEncounters = 0;
			int iNumLights = 0;
			int iNumPlacedEffects = 0;
			int iNumSounds = 0;
			int iNumCameras = 0;

			// cCopyCollection holds the copies made in the first pass. cReplacedEntries holds
			// source entries the user agreed to overwrite, so later passes create no second object
			// for a resref the module already has.
			OEIGenericCollectionWithEvents<IResourceEntry> cCopyCollection = new OEIGenericCollectionWithEvents<IResourceEntry>();
			OEIGenericCollectionWithEvents<IResourceEntry> cReplacedEntries = new OEIGenericCollectionWithEvents<IResourceEntry>();

			foreach( IResourceEntry cEntry in cRepo.Resources )
			{
				// First make sure the resource doesn't already exist, and if it does, ask what to
				// do about it.
				bool boolFoundDupResource = false, boolAcceptReplacement=false;

				foreach( IResourceEntry cTestEntry in Repository.Resources )
				{
					// A duplicate needs both the same resource type and an equal resref; the same
					// resref with a different type is imported without a prompt.
					if( cTestEntry.ResourceType == cEntry.ResourceType && cTestEntry.ResRef.Equals( cEntry.ResRef ) )
					{
						boolFoundDupResource = true;
						break;
					}
				}

				if( boolFoundDupResource )
				{
					String strMsg = RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_DUP_NAME1" );
					// Button2 makes No the default answer, so pressing Enter skips the overwrite.
					if( System.Windows.Forms.MessageBox.Show( String.Format(strMsg, cEntry.FullName), RMManager.GetString( GetType(), "MB_TITLE_IMPORT_RESOURCE" ),System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation,System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No )
					{
						continue;
					}
					else
					{
						cReplacedEntries.Add(cEntry);
						boolAcceptReplacement = true;
					}
				}

				// Second, copy the file to the new directory.
				DirectoryResourceEntry cCopyEntry = Repository.CopyResource( cEntry ) as DirectoryResourceEntry;
				cCopyCollection.Add(cCopyEntry);


                // For replaced blueprint types, the old blueprint is removed from its collection
                // and from its repository, so the later LoadBlueprint adds the fresh copy and no
                // stale entry remains beside it. Areas (with their .git/.gic), conversations and scripts
                // are not in this list; their existing objects are kept and point at the overwritten file.
                if (boolAcceptReplacement)
                {
                    if (cEntry.ResourceType == BWResourceTypes.GetResourceType("UTC")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTD")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTE")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTI")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTP")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTS")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTW")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTT")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTM")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTL")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTU")
                        || cEntry.ResourceType == BWResourceTypes.GetResourceType("UTR"))
                    {
                        DeleteBlueprint(cEntry.ResRef, cEntry.ResourceType);
                    }
                }
			}

			foreach( IResourceEntry cEntry in cCopyCollection )
			{
				// Third, load the file into the tables if we'll need it, and associate it with the loaded repo.
				DirectoryResourceEntry cCopyEntry = (DirectoryResourceEntry)cEntry;
				if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("DLG") )
				{
					// A replaced conversation already has an object, so only new resrefs get a
					// NWN2GameConversation. The counter still counts both new and replaced ones.
					bool boolFound = false;

					foreach( IResourceEntry cTestEntry in cReplacedEntries)
					{
						if( cTestEntry.ResourceType == cCopyEntry.ResourceType && cTestEntry.ResRef.Equals( cCopyEntry.ResRef ) )
						{
							boolFound = true;
							break;
						}
					}
					if (!boolFound)
					{
						AddResource( new NWN2GameConversation( cCopyEntry.ResRef.Value, Path.GetDirectoryName(cCopyEntry.Filename), Repository ) );
					}
					++iNumConvo;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("NSS") )
				{
					bool boolFound = false;

					foreach( IResourceEntry cTestEntry in cReplacedEntries)
					{
						if( cTestEntry.ResourceType == cCopyEntry.ResourceType && cTestEntry.ResRef.Equals( cCopyEntry.ResRef ) )
						{
							boolFound = true;
							break;
						}
					}
					if (!boolFound)
					{
						NWN2GameScript cScript = new NWN2GameScript(cCopyEntry.ResRef.Value, Path.GetDirectoryName(cCopyEntry.Filename), Repository);
						AddResource(cScript);
					}

					// A compile failure is caught and ignored; the import continues and the script
					// is still counted.
					try
					{
						NWN2ToolsetMainForm.Compiler.CompileFile( cCopyEntry.ResRef.Value, Repository.DirectoryName );
					}
					catch(Exception)
					{
					}

					++iNumScript;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("ARE") )
				{
					bool boolFound = false;

					foreach( IResourceEntry cTestEntry in cReplacedEntries)
					{
						if( cTestEntry.ResourceType == cCopyEntry.ResourceType && cTestEntry.ResRef.Equals( cCopyEntry.ResRef ) )
						{
							boolFound = true;
							break;
						}
					}
					// As with conversations, an area object is created only for a resref that was
					// not replaced.
					if (!boolFound)
					{
						NWN2GameArea cArea = new NWN2GameArea(cCopyEntry.ResRef.Value, Path.GetDirectoryName(cCopyEntry.Filename), Repository);
						AddResource(cArea);
					}
					++iNumArea;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTC") )
				{
					// Blueprint types are loaded straight from the copied entry; replaced ones
					// were already deleted in the first pass.
					LoadBlueprint( cCopyEntry );
					++iNumCreature;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTD") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumDoor;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTI") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumItem;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTP") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumPlaceable;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTS") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumSounds;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTR") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumTrigger;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTW") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumWaypoint;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTM") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumStore;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTT") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumCameras;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("UTT-TREE") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumTree;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("ENV") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumEnvObject;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("ULF") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumLights;
				}
				else if( cCopyEntry.ResourceType == BWResourceTypes.GetResourceType("PFX") )
				{
					LoadBlueprint( cCopyEntry );
					++iNumPlacedEffects;
				}
			}

			// Encounter blueprints are loaded only after every other copied entry has been
			// processed.
			foreach( IResourceEntry cEntry in cCopyCollection )
			{
				if( cEntry.ResourceType == BWResourceTypes.GetResourceType("UTE") )
				{
					LoadBlueprint( cEntry );
					iNumEncounters++;
				}
			}

			String strMsg2 = RMManager.GetString( GetType(), "" ) + "\n";
			// Only types with a nonzero count add a line to the summary.
			if( iNumConvo > 0 )
			{
				strMsg2 += iNumConvo + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_CONV" ) + "\n";
			}
			if( iNumScript > 0 )
			{
				strMsg2 += iNumScript + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_SCRIPT") + "\n";
			}
			if( iNumArea > 0 )
			{
				strMsg2 += iNumArea + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_AREA") + "\n";
			}
			if( iNumEnvObject > 0 )
			{
				strMsg2 += iNumEnvObject + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_ENVOBJECT") + "\n";
			}
			if( iNumCreature > 0 )
			{
				strMsg2 += iNumCreature + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_CREATURE") + "\n";
			}
			if( iNumDoor > 0 )
			{
				strMsg2 += iNumDoor + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_DOOR") + "\n";
			}
			if( iNumEncounters > 0 )
			{
				strMsg2 += iNumEncounters + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_ENCOUNTER") + "\n";
			}
			if( iNumItem > 0 )
			{
				strMsg2 += iNumItem + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_ITEM") + "\n";
			}
			if( iNumLights > 0 )
			{
				strMsg2 += iNumLights + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_LIGHTS") + "\n";
			}
			if( iNumPlaceable > 0 )
			{
				strMsg2 += iNumPlaceable + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_PLACEABLE") + "\n";
			}
			if( iNumSounds > 0 )
			{
				strMsg2 += iNumSounds + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_SOUND") + "\n";
			}
			if( iNumCameras > 0 )
			{
				strMsg2 += iNumCameras + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_CAMERAS") + "\n";
			}
			if( iNumStore > 0 )
			{
				strMsg2 += iNumStore + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_STORE") + "\n";
			}
			if( iNumTree > 0 )
			{
				strMsg2 += iNumTree + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_TREE") + "\n";
			}
			if( iNumTrigger > 0 )
			{
				strMsg2 += iNumTrigger + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_TRIGGER") + "\n";
			}
			if( iNumWaypoint > 0 )
			{
				strMsg2 += iNumWaypoint + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_WAYPOINT") + "\n";
			}
			if( iNumPlacedEffects > 0 )
			{
				strMsg2 += iNumPlacedEffects + Environment.NewLine + RMManager.GetString( GetType(), "IDS_IMPORT_RESOURCE_RESULT_PLACEDEFFECTS") + "\n";
			}
			if( strMsg2 != "" )
			{
				System.Windows.Forms.MessageBox.Show( strMsg2 );
			}
		}
		#endregion

		/// <summary>
		/// Re-raises the module info's CampaignIDChanged with this module as sender, and only when
		/// something is subscribed.
		/// </summary>
		private void ModuleInfo_CampaignIDChanged( Object sender, EventArgs args )
		{
			if( CampaignIDChanged != null )
			{
				CampaignIDChanged( this, EventArgs.Empty );
			}
		}

		#region Module Info
		/// <summary>
		/// Raised by OEIUnserialize right after the repository is bound.
		/// </summary>
		public event EventHandler ModuleExpanded;

		/// <summary>
		/// A public delegate field, not an event, so outside code can also invoke or overwrite it.
		/// </summary>
		public EventHandler CampaignIDChanged;
		
		/// <summary>
		/// The MODFile's working directory, where every part is read and written. Reading it throws
		/// NullReferenceException when there is no MODFile.
		/// </summary>
		public String TempDirectory
		{
			get
			{
				return m_cModFile.DirectoryName;
			}
		}
		
		/// <summary>
		/// Plain storage with no validation and no event, unlike Name.
		/// </summary>
		public String FileName
		{
			get
			{
				return m_sFileName;
			}
			set
			{
				m_sFileName = value;
			}
		}

		public NWN2ModuleInformation ModuleInfo
		{
			get
			{
				return m_cModuleInfo;
			}
		}

		public NWN2Journal Journal
		{
			get
			{
				return m_cJournal;
			}
		}
		
		public NWN2FactionData FactionData
		{
			get
			{
				return m_cFactions;
			}
		}

		#endregion
		private String m_sFileName = String.Empty;
		private String m_strName = String.Empty;
		private bool m_bModified = false;
		private NameChangedEventHandler m_cNameChanged = null;
		
		/// <summary>
		/// These part objects are created with the instance and never reassigned; loading and
		/// saving act on the same objects, so references held elsewhere stay current.
		/// </summary>
		private NWN2ModuleInformation m_cModuleInfo = new NWN2ModuleInformation();
		private NWN2Journal m_cJournal = new NWN2Journal();
		private NWN2FactionData m_cFactions = new NWN2FactionData();
		private NWN2GameResourceContainerData m_cModData = new NWN2GameResourceContainerData();
		/// <summary>
		/// The Module location marks this blueprint set as holding module-level blueprints.
		/// </summary>
		private NWN2BlueprintSet m_cBlueprintSet = new NWN2BlueprintSet( NWN2BlueprintLocationType.Module );

		/// <summary>
		/// Reads and writes go straight to the MODFile. A change here affects how the next
		/// OEISerialize prepares folders.
		/// </summary>
		public ModuleLocationType LocationType
		{
			get
			{
				return m_cModFile.LocationType;
			}
			set
			{
				m_cModFile.LocationType = value;
			}
		}

		/// <summary>
		/// Independent of Modified: resource changes set Modified, not this flag.
		/// </summary>
		public bool Dirty
		{
			set { m_bDirty = value; }
			get { return m_bDirty; }
		}

		private bool m_bDirty = false;

		#region Private Fields
		/// <summary>
		/// Null for modules built with the flag constructor and after Dispose. Each Open method
		/// replaces it.
		/// </summary>
		private MODFile m_cModFile = null;

		#endregion
	}
	#endregion
}

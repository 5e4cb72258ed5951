/*
 * Holds one campaign's settings and connects them to the toolset's resource system. OEIUnserialize
 * reads the top-level struct of a GFF campaign file into the fields, using a fallback value for
 * any missing field, and OEISerialize writes the same fields back, plus the module list, under the
 * "CAM " file type. The blueprint and game-resource members pass straight through to an owned
 * NWN2BlueprintSet and NWN2GameResourceContainerData. Set Repository before the parameterless
 * OEIUnserialize, OEISerialize or Activate. Activate registers the campaign's repositories with
 * ResourceManager, reloads blueprints and loads or creates the journal; Deactivate unregisters
 * those repositories again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data.Campaign
{
	public class NWN2Campaign : IOEISerializable, INWN2BlueprintSet, INWN2GameResourceContainer
	{
		#region Member Variables
		/// <summary>
		/// Each new instance gets a fresh GUID, so a campaign created in the toolset is distinct
		/// from the start; OEIUnserialize overwrites it with the GUID stored in the file, or with
		/// one built from the 16-byte fallback array when the field is absent.
		/// </summary>
		protected Guid				m_CampaignID		= Guid.NewGuid();
		protected string			m_StartingModule	= string.Empty;
		protected bool				m_UsesPersonalReputations;
		protected bool				m_bCanPlayersAttackNeutrals;
		protected bool				m_bNoCharacterChanging;
		protected bool				m_bSuppressRestMessages;
		protected bool				m_bPartyCreation;
        /// <summary>
        /// Despite the bool-style prefix this is a byte count. It defaults to 4, is read back with
        /// a fallback of 4, and is written as a byte "PCreateSize" field.
        /// </summary>
        protected byte				m_bPartyCreationSize = 4;
		protected bool				m_bDLGPartySwap = true;
		protected bool				m_bAllowUnrestrictedLevelUp;
		/// <summary>
		/// An int distance, not a flag. It is saved under the "DisableDLGDist" key.
		/// </summary>
		protected int				m_iConversationDistance;
		protected bool				m_bPartyMemberDying;
		protected bool				m_bOverlandMPLock;
        
		/// <summary>
		/// Public fields that are also exposed through the GameStateVariableName and LoaderTipMax
		/// properties; both paths read and write the same storage.
		/// </summary>
		public OEIExoString			m_GameStateVariableName;
        public int					m_LoaderTipMax;
        
        public const float DEFAULT_COMPANION_XP_WEIGHT = 0.0f;
		/// <summary>
		/// Read back with a literal 0.0f fallback, which matches this default, so a file without
		/// "CompXPWt" leaves the value unchanged from a new instance.
		/// </summary>
		protected float				m_CompanionXPWeight = DEFAULT_COMPANION_XP_WEIGHT;

        public const float DEFAULT_HENCHMAN_XP_WEIGHT = 0.0f;
		protected float				m_HenchmanXPWeight = DEFAULT_HENCHMAN_XP_WEIGHT;
        
        public const bool DEFAULT_AUTO_XP_AWARDING = true;
        /// <summary>
        /// A missing "AutoXpAwarding" field reads as 1 and therefore true, which agrees with this
        /// default.
        /// </summary>
        protected bool				m_AutoXPAwarding = DEFAULT_AUTO_XP_AWARDING;
        
        public const byte DEFAULT_LEVEL_CAP = 20;
        /// <summary>
        /// OEIUnserialize uses a literal 20 as the "LvlCap" fallback rather than this constant, so
        /// changing the constant alone does not change the value used for files that lack the
        /// field.
        /// </summary>
        protected byte				m_LevelCap = DEFAULT_LEVEL_CAP;
        
        public const int DEFAULT_XP_CAP = 253000;
        /// <summary>
        /// The same constant is the fallback for "XPCap" in OEIUnserialize, so new campaigns and
        /// files without the field both end up with 253000.
        /// </summary>
        protected int				m_XPCap = DEFAULT_XP_CAP;
        
        /// <summary>
        /// Defaults to true, and OEIUnserialize also treats a missing "JournalSynchWithPCLeader"
        /// field as true.
        /// </summary>
        protected bool				m_bKeepJournalSynchedToLeader = true;

		protected string			m_Name = string.Empty;
		protected OEIExoLocString	m_DisplayName = new OEIExoLocString();
		protected OEIExoLocString	m_Description = new OEIExoLocString();

		/// <summary>
		/// Starts as an empty collection so that the Repository setter and Deactivate can loop over
		/// it safely before Activate has filled it.
		/// </summary>
		protected ResourceRepositoryCollection m_CollectionRepositories = new ResourceRepositoryCollection( new IResourceRepository[0] );

		/// <summary>
		/// Null until the Repository property is set; the parameterless OEIUnserialize and
		/// OEISerialize throw while it is null, and Activate dereferences it.
		/// </summary>
		protected DirectoryResourceRepository m_Repository;
		/// <summary>
		/// Created with the Campaign location type, so every blueprint collection exposed below
		/// belongs to the campaign scope.
		/// </summary>
		protected NWN2BlueprintSet m_BlueprintSet = new NWN2BlueprintSet( NWN2BlueprintLocationType.Campaign );
		protected NWN2GameResourceContainerData m_GameResourceContainerData = new NWN2GameResourceContainerData();

		protected bool				m_bActive;
		/// <summary>
		/// Stays null until Activate runs; Activate replaces it with a new journal on every call.
		/// </summary>
		protected NWN2Journal		m_Journal;
		/// <summary>
		/// Module names in file order. OEIUnserialize clears and refills this list, and
		/// OEISerialize writes it out as one struct per name.
		/// </summary>
		protected List<string>		m_Modules = new List<string>();

		#endregion

		#region Campaign File Access
		public void OEIUnserialize( string sFilename )
		{
			// The file is opened read-only and other readers may share it; the using block
			// disposes the stream even if parsing throws.
			using ( FileStream cFileStream = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			{
				this.OEIUnserialize( cFileStream );
				cFileStream.Close();
			}
		}

		public void OEIUnserialize( Stream cStream )
		{
			// Each field below goes through a "Safe" getter with an explicit fallback, so a file
			// missing any field still loads with that default. Most flags are stored as ints and
			// read as true for any nonzero value.
			GFFFile cCampaign = new GFFFile( cStream );

			StartingModule					= cCampaign.TopLevelStruct.GetStringSafe( "Start_Module" );
			CampaignID						= new Guid( cCampaign.TopLevelStruct.GetVoidDataSafe( "GUID", new byte[16] ) );
			DisplayName						= cCampaign.TopLevelStruct.GetExoLocStringSafe( "CampDispName" );
			Description						= cCampaign.TopLevelStruct.GetExoLocStringSafe( "CampDescription" );
			// Unlike the other flags, this one is true only for exactly 1. For example, a stored 2
			// reads as false here, while AutoXpAwarding would read 2 as true.
			UsesPersonalReputations			= cCampaign.TopLevelStruct.GetIntSafe( "UsePersonalReputation", 0 ) == 1 ? true : false;
			CompanionXPWeight				= cCampaign.TopLevelStruct.GetFloatSafe( "CompXPWt", 0.0f );
			HenchmanXPWeight				= cCampaign.TopLevelStruct.GetFloatSafe( "HenchXPWt", 0.0f );
			AutoXPAwarding					= ( cCampaign.TopLevelStruct.GetIntSafe( "AutoXpAwarding", 1 ) == 0 ) ? false : true;
			LevelCap						= cCampaign.TopLevelStruct.GetByteSafe( "LvlCap", 20 );
			XPCap							= cCampaign.TopLevelStruct.GetIntSafe( "XPCap", DEFAULT_XP_CAP );

			// Written straight to the field and read as a byte, which matches the byte value
			// OEISerialize writes. The fallback is 1, so older files without the field allow
			// attacking neutrals.
			m_bCanPlayersAttackNeutrals		= cCampaign.TopLevelStruct.GetByteSafe( "PlayerCanAttackNeutral", 1 ) != 0;

			m_bKeepJournalSynchedToLeader	= ( cCampaign.TopLevelStruct.GetIntSafe( "JournalSynchWithPCLeader", 1 ) == 0 ) ? false : true;

            NoCharacterChanging				= cCampaign.TopLevelStruct.GetIntSafe( "NoCharacterChanging", 0 ) != 0;
            GameStateVariableName			= cCampaign.TopLevelStruct.GetExoStringSafe( "GameState_VarName" );
            LoaderTipMax					= cCampaign.TopLevelStruct.GetIntSafe("Cam_LoaderTip_Max", 0);

            m_bSuppressRestMessages			= cCampaign.TopLevelStruct.GetIntSafe( "SuppressRestMessages", 0 ) != 0;
			m_bPartyCreation				= cCampaign.TopLevelStruct.GetIntSafe( "PartyCreation", 0 ) != 0;
			m_bPartyCreationSize			= cCampaign.TopLevelStruct.GetByteSafe( "PCreateSize", 4 );
			m_bDLGPartySwap					= cCampaign.TopLevelStruct.GetIntSafe( "DLGPartySwap", 1 ) != 0;
			m_bAllowUnrestrictedLevelUp		= cCampaign.TopLevelStruct.GetIntSafe( "AllowUnrestrLevelUp", 0 ) != 0;
			// Read as a plain int distance with a fallback of 0, not converted to a flag.
			m_iConversationDistance			= cCampaign.TopLevelStruct.GetIntSafe( "DisableDLGDist", 0 );
			m_bPartyMemberDying				= cCampaign.TopLevelStruct.GetIntSafe( "PartyMemberDying", 0 ) != 0;
			m_bOverlandMPLock				= cCampaign.TopLevelStruct.GetIntSafe( "OverlandMPLock", 0 ) != 0;

			// Clearing first makes a repeated load replace the list instead of appending duplicate
			// module names.
			m_Modules.Clear();
			GFFList cModuleList = cCampaign.TopLevelStruct.GetListSafe( "ModuleInfo" );
			// An absent "ModuleInfo" list comes back from GetListSafe with a StructList to
			// iterate, and each struct contributes its "ModuleName" string in list order.
			foreach ( GFFStruct cModule in cModuleList.StructList )
			{
				m_Modules.Add( cModule.GetStringSafe( "ModuleName" ) );
			}
		}

		public void OEISerialize( string sFilename )
		{
            // The helper opens the file for writing even if it is marked read-only.
            // FileMode.Create truncates any existing content, and FileShare.None blocks other
            // access while saving.
            using ( FileStream cFileStream = OEIShared.Utils.CommonUtils.CreateWriteStreamOverwriteReadOnly( sFilename, FileMode.Create, FileAccess.Write, FileShare.None ) )
			{
				this.OEISerialize( cFileStream );
				cFileStream.Close();
			}
		}

		public void OEISerialize( Stream cStream )
		{
			// A new GFFFile is built from scratch on each save, so only the fields added below end
			// up in the file. The "CAM " type tag is written into the header.
			GFFFile cCampaign = new GFFFile();
			cCampaign.FileHeader.FileType = "CAM ";

			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "Start_Module", m_StartingModule ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "GUID", m_CampaignID.ToByteArray() ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "CampDispName", m_DisplayName ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "CampDescription", m_Description ) );
			// Flags are written as ints 1 or 0, the form the matching GetIntSafe calls in
			// OEIUnserialize expect.
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "UsePersonalReputation", m_UsesPersonalReputations ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "CompXPWt", m_CompanionXPWeight ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "HenchXPWt", m_HenchmanXPWeight ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "AutoXpAwarding", this.AutoXPAwarding ? 1 : 0 ) );
			// LevelCap is a byte property, so this creates a byte field that GetByteSafe reads
			// back.
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "LvlCap", LevelCap ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "XPCap", XPCap ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "JournalSynchWithPCLeader", this.m_bKeepJournalSynchedToLeader ? 1 : 0 ) );

			// The explicit byte casts make this a byte field, matching the GetByteSafe read.
			// Without them the ternary would produce an int field.
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "PlayerCanAttackNeutral", m_bCanPlayersAttackNeutrals ? (byte)1 : (byte)0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "NoCharacterChanging", m_bNoCharacterChanging ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "GameState_VarName", m_GameStateVariableName ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "Cam_LoaderTip_Max", m_LoaderTipMax ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "SuppressRestMessages", m_bSuppressRestMessages ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "PartyCreation", m_bPartyCreation ? 1 : 0 ) );
			// Passed as the raw byte field so the stored type matches the GetByteSafe read of
			// "PCreateSize".
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "PCreateSize", m_bPartyCreationSize ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "DLGPartySwap", m_bDLGPartySwap ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "DisableDLGDist", m_iConversationDistance ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "PartyMemberDying", m_bPartyMemberDying ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "OverlandMPLock", m_bOverlandMPLock ? 1 : 0 ) );
			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "AllowUnrestrLevelUp", m_bAllowUnrestrictedLevelUp ? 1 : 0 ) );

			// One struct per module name, in list order, so OEIUnserialize rebuilds m_Modules in
			// the same order.
			GFFList cModuleList = new GFFList();

			for ( int i = 0; i < m_Modules.Count; i++ )
			{
				GFFStruct cModule = new GFFStruct();
				cModule.Fields.Add( GFFField.CreateGFFField( "ModuleName", m_Modules[i] ) );
				cModuleList.StructList.Add( cModule );
			}

			cCampaign.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( "ModuleInfo", cModuleList ) );

			// Writes the assembled GFF into the caller's stream; the file-name overload is the one
			// that opens and disposes the stream.
			cCampaign.Save( cStream );
		}
		#endregion

		#region INWN2BlueprintContainer Members

		#region Indexers
		/// <summary>
		/// This property and the other blueprint collections below return the owned blueprint set's
		/// collections directly. Browsable(false) keeps them out of the property grid.
		/// </summary>
		[Browsable(false)]
		public NWN2BlueprintCollection Creatures
		{
			get { return m_BlueprintSet.Creatures; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Doors
		{
			get { return m_BlueprintSet.Doors; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Encounters
		{
			get { return m_BlueprintSet.Encounters; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Items
		{
			get { return m_BlueprintSet.Items; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Placeables
		{
			get { return m_BlueprintSet.Placeables; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Sounds
		{
			get { return m_BlueprintSet.Sounds; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection StaticCameras
		{
			get { return m_BlueprintSet.StaticCameras; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Stores
		{
			get { return m_BlueprintSet.Stores; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Triggers
		{
			get { return m_BlueprintSet.Triggers; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Waypoints
		{
			get { return m_BlueprintSet.Waypoints; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Trees
		{
			get { return m_BlueprintSet.Trees; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection EnvironmentObjects
		{
			get { return m_BlueprintSet.EnvironmentObjects; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection Lights
		{
			get { return m_BlueprintSet.Lights; }
		}

		[Browsable(false)]
		public NWN2BlueprintCollection PlacedEffects
		{
			get { return m_BlueprintSet.PlacedEffects; }
		}

		#endregion

		/// <summary>
		/// Lookup and loading calls below are passed straight through to the blueprint set.
		/// </summary>
		public bool Contains( INWN2Blueprint cBlueprint )
		{
			return m_BlueprintSet.Contains( cBlueprint );
		}

		public NWN2BlueprintCollection GetBlueprintCollectionForType( NWN2ObjectType cType )
		{
			return m_BlueprintSet.GetBlueprintCollectionForType( cType );
		}

		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType( ushort usResourceType )
		{
			return m_BlueprintSet.GetBlueprintCollectionForResourceType( usResourceType );
		}

		public NWN2BlueprintCollection GetBlueprintCollectionForResourceType( string sResourceType )
		{
			return m_BlueprintSet.GetBlueprintCollectionForResourceType( sResourceType );
		}

		public void SaveBlueprints()
		{
			m_BlueprintSet.SaveBlueprints();
		}

		/// <summary>
		/// Activate calls this with the recursive repository list after clearing every collection,
		/// so a reactivation starts from empty collections.
		/// </summary>
		public void LoadBlueprints( ResourceRepositoryCollection cRepositories )
		{
			m_BlueprintSet.LoadBlueprints( cRepositories );
		}

		public void LoadBlueprint( IResourceEntry cEntry )
		{
			m_BlueprintSet.LoadBlueprint( cEntry );
		}

		[Browsable(false)]
		public System.Collections.IList BlueprintCollections
		{
			get { return m_BlueprintSet.BlueprintCollections; }
		}

		/// <summary>
		/// The owner object of the blueprint set.
		/// </summary>
		[Browsable(false)]
		public object BlueprintOwner
		{
			// The owner is stored on the blueprint set itself, not in this class.
			get { return m_BlueprintSet.BlueprintOwner; }
			set { m_BlueprintSet.BlueprintOwner = value; }
		} // BlueprintOwner

		[Browsable(false)]
		public NWN2BlueprintLocationType BlueprintLocation
		{
			get { return m_BlueprintSet.BlueprintLocation; }
		} // BlueprintLocation

		#endregion

		#region INWN2GameResourceContainer
		/// <summary>
		/// Areas, conversations and scripts come from the container data, whose Repository the
		/// Repository setter keeps equal to m_Repository.
		/// </summary>
		[Browsable(false)]
		public NWN2GameAreaDictionary Areas
		{
			get { return m_GameResourceContainerData.Areas; }
		}

		[Browsable(false)]
		public NWN2GameConversationDictionary Conversations
		{
			get { return m_GameResourceContainerData.Conversations; }
		}

		[Browsable(false)]
		public NWN2GameScriptDictionary Scripts
		{
			get { return m_GameResourceContainerData.Scripts; }
		}

		/// <summary>
		/// An explicit interface implementation, so it is only reachable through
		/// INWN2GameResourceContainer. It returns the container data's copy of the repository, the
		/// same object the public Repository property holds once it has been set.
		/// </summary>
		[Browsable(false)]
		DirectoryResourceRepository INWN2GameResourceContainer.Repository
		{
			get { return m_GameResourceContainerData.Repository; }
		}

		/// <summary>
		/// Adding and removing resources are handled entirely by the container data.
		/// </summary>
		public object AddResource( object oObject )
		{
			return m_GameResourceContainerData.AddResource( oObject );
		}

		public void RemoveResource( object oObject )
		{
			m_GameResourceContainerData.RemoveResource( oObject );
		}

		/// <summary>
		/// Determines an unused name for a resource of the given type.
		/// </summary>
		/// <param name="eType">
		/// The module resource type
		/// </param>
		/// <returns>
		/// A unique name.
		/// </returns>
		public string GetTemporaryName( ModuleResourceType eType )
		{
			return m_GameResourceContainerData.GetTemporaryName( eType );
		} // GetTemporaryName

		/// <summary>
		/// Determines an unused name for a resource of the given type, based on the given name.
		/// </summary>
		/// <param name="eType">
		/// The module resource type
		/// </param>
		/// <returns>
		/// A unique name.
		/// </returns>
		public string GetTemporaryName( ModuleResourceType eType, string sBaseName )
		{
			return m_GameResourceContainerData.GetTemporaryName( eType, sBaseName );
		} // GetTemporaryName

		/// <summary>
		/// This is here to allow checking if the name is occupied before it is used to allow for some error handling before
		/// an exception is thrown.
		/// </summary>
		public bool IsNameOccupied( ModuleResourceType eType, string sName )
		{
			// Returns the container data's answer so callers can check a name before adding a
			// resource under it.
			return m_GameResourceContainerData.IsNameOccupied( eType, sName );
		} // IsNameOccupied

		/// <summary>
		/// Rescans using m_CollectionRepositories, the list gathered by Activate, which is empty
		/// before the first Activate.
		/// </summary>
		public void RescanContents( ResourceRepositoryCollection cRepositories )
		{
			m_GameResourceContainerData.RescanContents( m_CollectionRepositories );
		} // RescanContents

		/// <summary>
		/// Repository must already be set, because the first step asks it for its recursive
		/// repositories. The steps run in order: register repositories, reset and reload
		/// blueprints, then load or create the journal. Event handlers are hooked up last.
		/// </summary>
		public void Activate()
		{
			m_bActive = true;

			// Replaces the stored list, so Deactivate and a later Repository change unregister
			// exactly the repositories registered here.
			m_CollectionRepositories = m_Repository.GetRecursiveRepositories();

			// Each repository is added to the global ResourceManager so the campaign's resources
			// become visible to resource lookups.
			foreach ( IResourceRepository cRepository in m_CollectionRepositories )
			{
				ResourceManager.Instance.AddRepository( cRepository );
			}

			// Clear any previous load in case we loaded the campaign previously
			// in the same toolset session.
			foreach ( NWN2BlueprintCollection cBlueprintCollection in this.BlueprintCollections )
			{
				cBlueprintCollection.Clear();
			}

			// Load the blueprints now.
			LoadBlueprints( m_CollectionRepositories );

			// Load the journal.
			m_Journal = new NWN2Journal();
			// Looks up the journal by its resource name and type in the campaign directory only,
			// not in the recursive list. The result is then checked for both null and a
			// MissingResourceEntry placeholder.
			IResourceEntry cResEntry = ( Repository as ResourceRepository ).FindResource(
				new OEIResRef( NWN2Journal.JOURNAL_GOLD_FIELD_NAME ),
				BWResourceTypes.GetResourceType( NWN2Journal.JOURNAL_FILE_EXTENSION ) );
			if ( cResEntry != null && ( ! ( cResEntry is MissingResourceEntry ) ) )
			{
				// The resource must be assigned before OEIUnserialize, since the parameterless
				// overload reads from that entry.
				m_Journal.Resource = cResEntry;
				m_Journal.OEIUnserialize();
			}
			else
			{
				// We need it there for later!
				m_Journal.OEISerialize( Path.Combine( Repository.DirectoryName, NWN2Journal.JOURNAL_GFF_FILENAME ) );
				( Repository as ResourceRepository ).Resources.Add( new DirectoryResourceEntry( NWN2Journal.JOURNAL_GFF_FILENAME, Repository ) );
				// After the empty journal has been written to disk and registered as a directory
				// entry, the same lookup is repeated so the journal's Resource points at the newly
				// added entry rather than staying null.
				cResEntry = ( Repository as ResourceRepository ).FindResource(
					new OEIResRef( NWN2Journal.JOURNAL_GOLD_FIELD_NAME ),
					BWResourceTypes.GetResourceType( NWN2Journal.JOURNAL_FILE_EXTENSION ) );
				m_Journal.Resource = cResEntry;
			}

			// Handlers are attached only after blueprints and the journal are ready; Deactivate
			// detaches them again.
			NWN2ToolsetMainForm.App.SetupHandlersForGameResourceContainer( this );
		}

		public void Deactivate()
		{
			// Handlers are cleared before the repositories are removed, the reverse of Activate's
			// order. The blueprint collections and m_CollectionRepositories are left as they are
			// until the next Activate.
			m_bActive = false;

			NWN2ToolsetMainForm.App.ClearHandlersForGameResourceContainer( this );

			foreach ( IResourceRepository cRepository in m_CollectionRepositories )
			{
				ResourceManager.Instance.RemoveRepository( cRepository );
			}
		}
		#endregion
		
		public void OEIUnserialize()
		{
			// Both parameterless overloads need the campaign directory to build the file path, so
			// they throw while Repository has not been set.
			if ( m_Repository == null )
			{
				throw new Exception( NWN2ToolsetResources.ResourceManager.GetString( "ExceptionMessage20" ) );
			}

			// The path is the repository directory joined with "campaign.cam".
			this.OEIUnserialize( Path.Combine( m_Repository.DirectoryName, CampaignFileName ) );
		}

		public void OEISerialize()
		{
			if ( m_Repository == null )
			{
				throw new Exception( NWN2ToolsetResources.ResourceManager.GetString( "ExceptionMessage20" ) );
			}

			this.OEISerialize( Path.Combine( m_Repository.DirectoryName, CampaignFileName ) );
		}

		#region Public Properties
		[Browsable(false)]
		public Guid CampaignID
		{
			get { return m_CampaignID; }
			// Replacing the ID changes what OEISerialize writes to the "GUID" field.
			set { m_CampaignID = value; }
		}

		/// <summary>
		/// The name of the module to load 
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_StartingModule")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]

		public string StartingModule
		{
			get { return m_StartingModule; }
			set { m_StartingModule = value; }
		}

		/// <summary>
		/// Determines whether or not the campaign uses personal or party based karma and faction ratings.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_UsesPersonalReputations")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool UsesPersonalReputations
		{
			get { return m_UsesPersonalReputations; }
			set { m_UsesPersonalReputations = value; }
		}

		/// <summary>
		/// Config option to suppress messages on resting
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_SuppressRestMessages")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool SuppressRestMessages
		{
			get { return m_bSuppressRestMessages; }
			set { m_bSuppressRestMessages = value; }
		}

		/// <summary>
		/// Using party creation at the start of campaign?
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_PartyCreation")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool PartyCreation
		{
			get { return m_bPartyCreation; }
			set { m_bPartyCreation = value; }
		}

		/// <summary>
		/// The size of the party at creation
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_PartyCreationSize")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public byte PartyCreationSize
		{
			get { return m_bPartyCreationSize; }
			// Holds a count stored as a byte, so values above 255 cannot be assigned.
			set { m_bPartyCreationSize = value; }
		}

		/// <summary>
		/// Enabling this allows a character to change control of another party member via dialog.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_DLGPartySwap")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool DLGPartySwap
		{
			get { return m_bDLGPartySwap; }
			set { m_bDLGPartySwap = value; }
		}

		/// <summary>
		/// Unrestricted level up?
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_AllowUnrestrictedLevelUp")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool AllowUnrestrictedLevelUp
		{
			get { return m_bAllowUnrestrictedLevelUp; }
			set { m_bAllowUnrestrictedLevelUp = value; }
		}

		/// <summary>
		/// The distance from the leader at which dialog will be disabled.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_ConversationDistance")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int ConversationDistance
		{
			get { return m_iConversationDistance; }
			// Persisted as the "DisableDLGDist" int and read back unchanged.
			set { m_iConversationDistance = value; }
		}

		/// <summary>
		/// Whether party members can die.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_PartyMemberDying")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool PartyMemberDying
		{
			get { return m_bPartyMemberDying; }
			set { m_bPartyMemberDying = value; }
		}

		/// <summary>
		/// Multiplayer lock for overland areas?
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_OverlandMPLock")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool OverlandMPLock
		{
			get { return m_bOverlandMPLock; }
			set { m_bOverlandMPLock = value; }
		}

		/// <summary>
		/// The name of the game state variable.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_GameStateVariableName")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public OEIExoString GameStateVariableName
		{
			get { return m_GameStateVariableName; }
			// Same storage as the public m_GameStateVariableName field; the value is saved as the
			// "GameState_VarName" string.
			set { m_GameStateVariableName = value; }
		}

		/// <summary>
		/// Max number of loading tips per module for this campaign
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_LoaderTipMax")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public int LoaderTipMax
		{
			get { return m_LoaderTipMax; }
			set { m_LoaderTipMax = value; }
		}

		/// <summary>
		/// How much extra weight companions take for xp distribution.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_CompanionXPWeight")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Modifiers")]
		public float CompanionXPWeight
		{
			get { return m_CompanionXPWeight; }
			set { m_CompanionXPWeight = value; }
		}

		/// <summary>
		/// How much extra weight henchmen take for xp distribution.
        /// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_HenchmanXPWeight")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Modifiers")]
		public float HenchmanXPWeight
		{
			get { return m_HenchmanXPWeight; }
			set { m_HenchmanXPWeight = value; }
		}

		/// <summary>
		/// Whether the game automatically awards XP to the party.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_AutoXPAwarding")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Modifiers")]
		public bool AutoXPAwarding
		{
			get { return m_AutoXPAwarding; }
			set { m_AutoXPAwarding = value; }
		}

		/// <summary>
		/// Sets the character level cap for this campaign.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_LevelCap")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Modifiers")]
		public byte LevelCap
		{
			get { return m_LevelCap; }
			// Saved as a byte "LvlCap" field; a file without it loads as 20.
			set { m_LevelCap = value; }
		}

		/// <summary>
		/// Sets the character experience cap for this campaign.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_XPCap")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Modifiers")]
		public int XPCap
		{
			get { return m_XPCap; }
			set { m_XPCap = value; }
		}

		/// <summary>
		/// Whether the journal is kept synched with the party leader's journal.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_KeepJournalSynchedToLeader")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool KeepJournalSynchedToLeader
		{
			get { return m_bKeepJournalSynchedToLeader; }
			// Saved as an int, and a file missing the field loads as true.
			set { m_bKeepJournalSynchedToLeader = value; }
		}

		/// <summary>
		/// Can the player attack neutrals?
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_PlayerCanAttackNeutrals")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool PlayersCanAttackNeutrals
		{
			get { return m_bCanPlayersAttackNeutrals ; }
			// Backed by the field that OEISerialize writes as a byte, unlike the other flags,
			// which are written as ints.
			set { m_bCanPlayersAttackNeutrals = value; }
		}

		/// <summary>
		/// Turns on or off the ability for the player to alter their characters.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_NoCharacterChanging")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public bool NoCharacterChanging
		{
			get { return m_bNoCharacterChanging; }
			set { m_bNoCharacterChanging = value; }
		}

		/// <summary>
		/// The name of this campaign.
		/// </summary>
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_Name")]
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		public string Name
		{
			// Name is not written by OEISerialize or read by OEIUnserialize, so it lives only in
			// memory on this object.
			get { return m_Name; }
			set 
			{
				// The old name is captured before the assignment so subscribers receive both
				// values. The event fires on every set, even when the new name equals the old one.
				string sOldName = m_Name;
				m_Name = value;
				if ( NameChanged != null )
				{
					NameChanged( this, new NameChangedEventArgs( this, sOldName, m_Name ) );
				}
			}
		}

		/// <summary>
		/// The displayed name of the campaign
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_DisplayName")]
		public OEIExoLocString DisplayName
		{
			get { return m_DisplayName; }
			set { m_DisplayName = value; }
		}

		/// <summary>
		/// The description of the campaign
		/// </summary>
		[OEICategory(typeof(NWN2ToolsetResourceDummy), "Appearance")]
		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NNW2Campaign_Description")]
		public OEIExoLocString Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// The directory files for the campaign reside in.  This must be set so that the individual repository
		/// files can be found as well as the child modules.
		/// </summary>
		[Browsable(false)]
		public DirectoryResourceRepository Repository
		{
			get { return m_Repository; }
			// Repositories that Activate registered are removed from ResourceManager first, but
			// only those it still contains. m_CollectionRepositories itself is not reset, so
			// Activate must run again to register the new directory's repositories.
			set
			{
				// Unregister any previous repository collection.
				foreach ( IResourceRepository cRepository in m_CollectionRepositories )
				{
					if ( ResourceManager.Instance.Repositories.Contains( cRepository ) )
					{
						ResourceManager.Instance.RemoveRepository( cRepository );
					}
				}

				m_Repository = value;
				// The container data is given the same repository so area, conversation and script
				// lookups follow the new directory.
				m_GameResourceContainerData.Repository = value;
			}
		}

		/// <summary>
		/// The recursive list of repositories for this campaign.
		/// </summary>
		[Browsable(false)]
		public ResourceRepositoryCollection Repositories
		{
			// Empty until Activate fills it from the repository's recursive list.
			get { return m_CollectionRepositories; }
		}

		/// <summary>
		/// The list of modules deemed part of this campaign.
		/// </summary>
		[Browsable(false)]
		public List<string> Modules
		{
			// The setter swaps the list object itself, so OEIUnserialize clears and refills
			// whichever list was assigned last, and OEISerialize writes that same list.
			get { return m_Modules; }
			set { m_Modules = value; }
		}
		#endregion

		#region Events
		[Browsable(false)]
		public event NameChangedEventHandler NameChanged;
		#endregion

		#region Private Properties
		[Browsable(false)]
		static public string CampaignFileName
		{
			// Static, so the file name is the same for every campaign; only the directory differs.
			get { return "campaign.cam"; }
		}
		#endregion

		#region Convenience Properties
		[Browsable(false)]
		public NWN2Journal Journal
		{
			// Null before the first Activate; afterwards it is the journal that Activate loaded or
			// created.
			get { return m_Journal; }
		}
		#endregion
	}
}

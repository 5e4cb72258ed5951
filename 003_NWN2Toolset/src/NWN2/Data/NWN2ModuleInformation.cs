/*
 * Holds a module's information record (expansion flags, time settings, entry point, event scripts,
 * hak paks, identifiers and variables) and reads and writes it as an IFO-typed GFF file.
 * OEIUnserialize copies each top-level GFF field into a private field, mostly bypassing the
 * property setters, and registers the listed hak archives with the ResourceManager through
 * LoadHakPaks. OEISerialize writes the same fields back, plus the area list of the owning Module,
 * which therefore has to be set before saving. The setters for the talk file, hak list, entry
 * point, campaign ID and time scale touch global managers or raise the public EventHandler fields;
 * the other setters only store the value. Default event scripts are looked up in
 * ResourceManager.Instance whenever an instance is constructed.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TalkTable;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.OEIMath;
using OEILocalization;
using Microsoft.DirectX;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// Both IOEISerializable directions come in a filename overload and a stream overload; the
	/// filename overloads only open a FileStream and hand it to the stream overloads, so any change
	/// to the stored format belongs in the stream methods.
	/// </summary>
	public class NWN2ModuleInformation :
        IOEISerializable
	{
        #region IOEISerializable Members

        /// <summary>
        /// The body is empty, but the field initializers run first: they create a new random
        /// ModuleID and look up several default event scripts through ResourceManager.Instance, so
        /// the resource manager has to be usable before an instance is created.
        /// </summary>
        public NWN2ModuleInformation()
        : base()
        {
        }

        /// <summary>
        /// Opens the file for reading while still letting other readers open it, and parses it
        /// through the stream overload.
        /// </summary>
        public void OEIUnserialize( string sFilename )
        {
            // The using block disposes the stream even when parsing throws partway, leaving
            // whatever fields were already assigned in place.
            using ( FileStream fFile = new FileStream( sFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
            {
                this.OEIUnserialize( fFile );
                fFile.Close();
            }
        }

        /// <summary>
        /// Reads every setting from a GFF stream into this object. A missing field falls back to
        /// the default passed to the Safe getter, not to the field initializer, so a sparse file
        /// can overwrite an initial value (StartYear becomes 0, not 1372). Cached scripts and hak
        /// paks are appended to what the instance already holds. Most values go straight into
        /// private fields and raise no change events, but CustomTalkFile and CampaignID go through
        /// their setters, so a load also reloads the custom talk table and fires CampaignIDChanged.
        /// </summary>
        public void OEIUnserialize( System.IO.Stream cStream )
        {
            // The whole stream is parsed into a GFFFile up front; every later read goes against
            // its TopLevelStruct.
            GFFFile kGFF = new GFFFile( cStream );

            // Both expansion flags are stored as 16-bit words, and an absent field reads as 0,
            // meaning not required.
            int nNx1 = kGFF.TopLevelStruct.GetWordSafe( NWN2ModuleInformationLabels.EXPANSIONPACK_NWN1, (ushort)0 );
            int nNx2 = kGFF.TopLevelStruct.GetWordSafe( NWN2ModuleInformationLabels.EXPANSIONPACK_NWN2, (ushort)0 );

            // For the first flag a stored 3 is treated as not required, while any other nonzero
            // value means required: 1 or 2 give true, 0 or 3 give false. OEISerialize writes only
            // 0 or 1, so a loaded 3 comes back as 0 after the next save.
            if ( nNx1.Equals( 3 ) )
            {
                m_bNX1Required = false;
            }
            else
            {
                m_bNX1Required = ( nNx1.CompareTo( (ushort)0 ) == 0 ) ? false : true;
            }
            // The second flag has no special value: any nonzero word means required.
            m_bNX2Required = ( nNx2.CompareTo( (ushort)0 ) == 0 ) ? false : true;
            
            // Each entry's script resref is resolved as an NSS resource entry and appended to
            // m_kCachedScripts; entries already in the collection are kept, so loading twice into
            // one instance accumulates them.
            GFFList kList = kGFF.TopLevelStruct.GetListSafe(NWN2ModuleInformationLabels.CACHEDSCRIPTS);

            foreach ( GFFStruct kAreaListStruct in kList.StructList )
            {
                m_kCachedScripts.Add( ResourceManager.Instance.GetEntry( kAreaListStruct.GetResRefSafe( 
                    NWN2ModuleInformationLabels.CACHEDSCRIPTS_SCRIPT ), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ) ) );
            }

            // Assigned through the property rather than the field, so the setter unloads any
            // previous custom talk table, opens the new one when the name is not empty, clears the
            // 2DA manager and refreshes string references in the main property grid.
            this.CustomTalkFile = kGFF.TopLevelStruct.GetStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_CUSTOMTLK_STR_REF);

            // Dawn and dusk hours fall back to 0 when absent here, not to the 6 and 18 a new
            // instance starts with.
            m_nDawnHour = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_DAWNHOUR, (byte) 0 );
            
            m_kDescription = kGFF.TopLevelStruct.GetExoLocStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_DESCRIPTION);

            m_nDuskHour = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_DUSKHOUR, (byte) 0 );

            // The stored resref is turned into an ARE resource entry; OEISerialize turns it back
            // with SafeResRef.
            m_kEntryArea = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_AREA), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.ARE ));

            // The entry direction is kept in the file as two flat components and rebuilt as a
            // quaternion by GetFlatOrientation.
            m_kEntryOrientation = GFFStruct.GetFlatOrientation(kGFF.TopLevelStruct, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_DIR_X, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_DIR_Y);

            // Combines the loaded orientation with a rotation of pi radians, a half-turn, about Z.
            // OEISerialize applies the same half-turn before writing, so the two steps have to be
            // changed together or the saved entry facing will differ from the loaded one.
            m_kEntryOrientation.Multiply( RHQuaternion.RotationZ( 3.1415927f ) );
            
            // Entry position comes from three separate float fields, one per axis.
            m_kEntryPosition = GFFStruct.GetVector3(kGFF.TopLevelStruct, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_X, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_Y, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_Z);

            // Hak names are gathered from the list field first. AddHakPak only appends, so hak
            // paks already in the collection from an earlier load stay there.
            GFFList kHakPakListList = kGFF.TopLevelStruct.GetListSafe( NWN2ModuleInformationLabels.MODULEINFORMATION_HAKLIST );
            foreach ( GFFStruct kListStruct in kHakPakListList.StructList )
            {
                AddHakPak( kListStruct.GetStringSafe( NWN2ModuleInformationLabels.MODULEINFORMATION_HAK ) );
            }
            // A single hak name stored directly on the top-level struct is also accepted and added
            // after the list entries, but only when the field is present and non-empty.
            // OEISerialize writes only the list form, so such a name moves into the list on the
            // next save.
            if (kGFF.TopLevelStruct.Contains(NWN2ModuleInformationLabels.MODULEINFORMATION_HAK))
            {
                string sHakPakName = kGFF.TopLevelStruct.GetStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_HAK);
                if ( sHakPakName != string.Empty )
                {
                    this.AddHakPak(sHakPakName);
                }
            }
            // Registers every collected archive with the resource manager. This happens after the
            // entry area and cached scripts have been resolved and before the event scripts and
            // start movie are.
            LoadHakPaks();

            // The fallback is a 16-byte array because the Guid byte-array constructor accepts
            // exactly 16 bytes; a stored field of any other length makes this line throw.
            m_kModuleID = new Guid(kGFF.TopLevelStruct.GetVoidDataSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_MODID, new byte[16]));
            // Goes through the property, so CampaignIDChanged is raised as part of loading.
            this.CampaignID = new Guid(kGFF.TopLevelStruct.GetVoidDataSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_CAMPAIGNID, new byte[16]));

            // Minutes per game hour are read from the field labelled MINGAMEVERSION. OEISerialize
            // writes them to the same label, so the value round-trips. An absent field gives 2,
            // which matches the initial value.
            m_nMinutesPerGameHour = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_MINGAMEVERSION, (byte) 2 );
            
            // The version string is kept exactly as read and is shown read-only in the property
            // grid.
            m_kMinimumGameVersionStr = kGFF.TopLevelStruct.GetStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_MINGAMEVERSIONSTR);

            m_kName = kGFF.TopLevelStruct.GetExoLocStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_NAME);

            // Each event script is stored as a resref and resolved here as an NSS resource entry;
            // OEISerialize reverses this with ResourceEntry.SafeResRef. The file's value replaces
            // the default looked up at construction.
            m_kOnAcquireScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_ACQUIRESCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnActivateScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_ACTIVATEITEMSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnClientEnterScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_CLIENTENTERSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnClientLeaveScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_CLIENTLEAVESCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnCutsceneAbortScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_CUTSCENEABORTSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnHeartbeatScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_HEARTBEATSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnUserDefinedScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_USERDEFINEDEVENTSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnModuleLoadScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_MODLOADSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnModuleStartScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_MODSTARTSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPCLoadedScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PCLOADINGSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerDeathScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERDIEINGSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerDyingScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERDYINGSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerEquipItemScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_EQUIPSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerLevelUpScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERLEVELSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerRestScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERRESTSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnPlayerUnEquipItemScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_UNEQUIPSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            // The respawn script is read from MODULEINFORMATION_PLAYERUNEQUIPSCRIPT, while the
            // unequip script above uses MODULEINFORMATION_UNEQUIPSCRIPT. OEISerialize writes each
            // to the same label it is read from, so changing the label on one side only would move
            // the value into another field.
            m_kOnPlayerRespawnScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERUNEQUIPSCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            m_kOnUnacquireScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_UNACQUIRESCRIPT), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.NSS ));

            // The chat script follows the same resref-to-NSS pattern as the other event scripts.
            m_kOnChatScript = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_SCRIPTCHAT ), BWResourceTypes.GetResourceType(NWN2ModuleInformationLabels.NSS));

            // Start day, hour and month fall back to 0 when absent, whereas a new instance starts
            // at 1, 13 and 6.
            m_nStartDay = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_STARTDAY, (byte) 0 );
            
            m_nStartHour = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_STARTTIME, (byte) 0 );
            
            m_nStartMonth = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_STARTMONTH, (byte) 0 );
            
            // The start movie is resolved as a BIK resource entry rather than a script.
            m_kStartMovie = ResourceManager.Instance.GetEntry(kGFF.TopLevelStruct.GetResRefSafe(
                NWN2ModuleInformationLabels.MODULEINFORMATION_STARTMOVIE), BWResourceTypes.GetResourceType( NWN2ModuleInformationLabels.BIK));

            // The start year is a 32-bit unsigned dword, unlike the byte-sized date fields around
            // it.
            m_nStartYear = kGFF.TopLevelStruct.GetDwordSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_STARTYEAR, 0u);
            
            // The tag is taken verbatim, with no validation.
            m_sTag = kGFF.TopLevelStruct.GetStringSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_TAG);

            // Variables are loaded into the table object this instance already owns; replacing
            // that table through Variables before a load changes which object receives them.
            m_kVariables.LoadFromGFFList( kGFF.TopLevelStruct.GetListSafe(NWN2ModuleInformationLabels.NSS_VARIABLES) );

            // An absent XP scale reads as 100, while a newly constructed instance holds 10.
            m_nXPScale = kGFF.TopLevelStruct.GetByteSafe(NWN2ModuleInformationLabels.MODULEINFORMATION_XPSCALE, (byte) 100 );

        }
        
        /// <summary>
        /// Creates or truncates the target through CreateWriteStreamOverwriteReadOnly with no
        /// sharing allowed, then writes through the stream overload.
        /// </summary>
        public void OEISerialize( string sFilename )
        {
            // FileMode.Create means an existing file is replaced, not appended to.
            using ( FileStream fFile = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                OEISerialize( fFile );
                fFile.Close();
            }
        }

        /// <summary>
        /// Builds a fresh GFF file, appends one top-level field per setting in a fixed order, and
        /// saves it to the stream. Several fields are written from constants or as empty lists
        /// rather than from stored state: the cutscene list, both expansion lists, the force-pause
        /// byte, the minor version and the website value. Whatever those fields held in a loaded
        /// file is therefore not carried over. Module has to be set, because the area list is read
        /// from it.
        /// </summary>
        public void OEISerialize( System.IO.Stream cStream )
        {
            GFFFile kGffFile = new GFFFile();
            // Marks the output as an IFO-type GFF file.
            kGffFile.FileHeader.FileType = NWN2ModuleInformationFileType.FILE_TYPE_IFO;

            // Each flag is written as 1 or 0, never as any of the other nonzero values
            // OEIUnserialize accepts.
            ushort nNX1 = ( m_bNX1Required ) ? (ushort)1 : (ushort)0;
            ushort nNX2 = ( m_bNX2Required ) ? (ushort)1 : (ushort)0;

            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.EXPANSIONPACK_NWN1, nNX1 ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.EXPANSIONPACK_NWN2, nNX2 ) );

            // The area list is rebuilt from the owning module's areas on every save, one struct
            // per area holding its Name as a resref; OEIUnserialize never reads it back. A null
            // Module throws here, before anything reaches the stream.
            GFFList pkAreaList = new GFFList();
            foreach ( NWN2GameArea kArea in this.Module.Areas.Values )
            {
                GFFStruct kListStruct = new GFFStruct();
                // Fixed struct type tag for area list entries; the cached script and hak pak lists
                // below each use their own tag.
                kListStruct.StructType = 6; 
                kListStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.RESREF, new OEIResRef( kArea.Name ) ) );
                pkAreaList.StructList.Add( kListStruct );
            }
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_AREALIST, pkAreaList ) );

			{
				// The cached script list and the minor version field are emitted together in this
				// block. Entries are written in collection order, so whatever order
				// m_kCachedScripts has is the order in the file.
				GFFList pkCachedModuleList = new GFFList();
				foreach ( IResourceEntry kEntry in m_kCachedScripts )
				{
					GFFStruct kListStruct = new GFFStruct();
					kListStruct.StructType = 9; 
					// SafeResRef turns each resource entry back into the resref the loader
					// resolves.
					kListStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.CACHEDSCRIPTS_SCRIPT,  ResourceEntry.SafeResRef(kEntry) ) );
					pkCachedModuleList.StructList.Add( kListStruct );
				}
				kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.CACHEDSCRIPTS, pkCachedModuleList) );

				// A constant written on every save, independent of anything loaded.
				kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MINORVERSION, 2) );
			}

            // Writes the backing field directly, so saving has no talk table side effects.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CUSTOMTLK_STR_REF,  m_sCustomTalkFile ) );
            // Always written as an empty list.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CUTSCENEENVUSED,  new GFFList() ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_DAWNHOUR, m_nDawnHour ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_DESCRIPTION, m_kDescription ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_DUSKHOUR, m_nDuskHour ) );
            
            // Resource entries are turned back into resrefs with SafeResRef, mirroring the
            // GetEntry lookups in OEIUnserialize.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_AREA, ResourceEntry.SafeResRef(this.m_kEntryArea) ) );
            
            // Applies the same half-turn about Z that OEIUnserialize applied on load; the product
            // goes into a local, and that local is what gets split into the two direction fields.
            RHQuaternion kOrientation = RHQuaternion.Multiply( m_kEntryOrientation, RHQuaternion.RotationZ( 3.1415927f ) );
            // SaveFlatOrientation adds the two direction fields to the top-level struct itself, so
            // there is no Fields.Add call for them here.
            GFFStruct.SaveFlatOrientation( kOrientation, kGffFile.TopLevelStruct, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_DIR_X, NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_DIR_Y );
			
			// Position is written as three separate floats, matching the three labels GetVector3
			// reads on load.
			kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_X, m_kEntryPosition.X ) );
			kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_Y, m_kEntryPosition.Y ) );
			kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ENTRY_Z, m_kEntryPosition.Z ) );
            // Both expansion lists are always written empty.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_EXPANSIONLIST,  new GFFList() ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_EXPANSIONSSELECTED,  new GFFList() ) );

            // One struct per hak pak, each holding only the file name under its own struct type
            // tag, in collection order; this is the list form OEIUnserialize reads first.
            GFFList kHakPakList = new GFFList();
            foreach ( HakPak kHakPak in m_kHakPaks )
            {
                GFFStruct kHakPakChild = new GFFStruct();
                kHakPakChild.StructType = 8; 
                kHakPakChild.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_HAK, kHakPak.FileName ) );
                kHakPakList.StructList.Add( kHakPakChild );
            }
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_HAKLIST, kHakPakList ) );
            // Both identifiers are stored as their 16-byte arrays, the form the Guid constructor
            // in OEIUnserialize expects.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MODID, this.m_kModuleID.ToByteArray() ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CAMPAIGNID, this.m_kCampaignID.ToByteArray() ) );
            // Always written as zero.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_FORCEPAUSE_TRAP, (byte)0 ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MINGAMEVERSIONSTR, m_kMinimumGameVersionStr ) );
            
            // Minutes per game hour go under the MINGAMEVERSION label, the same label
            // OEIUnserialize reads them from.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MINGAMEVERSION, this.m_nMinutesPerGameHour ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_NAME, m_kName ) );
            
            // The event script fields are written in a different order than they are read; the
            // reader looks each one up by label, so the order of these lines does not matter.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ACQUIRESCRIPT, ResourceEntry.SafeResRef(m_kOnAcquireScript) ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_ACTIVATEITEMSCRIPT, ResourceEntry.SafeResRef(m_kOnActivateScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CLIENTENTERSCRIPT, ResourceEntry.SafeResRef(m_kOnClientEnterScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CLIENTLEAVESCRIPT, ResourceEntry.SafeResRef(m_kOnClientLeaveScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_CUTSCENEABORTSCRIPT, ResourceEntry.SafeResRef(m_kOnCutsceneAbortScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_HEARTBEATSCRIPT, ResourceEntry.SafeResRef(m_kOnHeartbeatScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MODLOADSCRIPT, ResourceEntry.SafeResRef(m_kOnModuleLoadScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_MODSTARTSCRIPT, ResourceEntry.SafeResRef(m_kOnModuleStartScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PCLOADINGSCRIPT, ResourceEntry.SafeResRef(m_kOnPCLoadedScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERDIEINGSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerDeathScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERDYINGSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerDyingScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_EQUIPSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerEquipItemScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERLEVELSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerLevelUpScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERRESTSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerRestScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_UNEQUIPSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerUnEquipItemScript) ) );
            // The respawn script goes under MODULEINFORMATION_PLAYERUNEQUIPSCRIPT, the label it is
            // read from.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_PLAYERUNEQUIPSCRIPT,   ResourceEntry.SafeResRef(m_kOnPlayerRespawnScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_UNACQUIRESCRIPT,   ResourceEntry.SafeResRef(m_kOnUnacquireScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_USERDEFINEDEVENTSCRIPT, ResourceEntry.SafeResRef(m_kOnUserDefinedScript) ) );
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_SCRIPTCHAT,   ResourceEntry.SafeResRef(m_kOnChatScript) ) );
            
            // Date and time fields are written with the same byte widths they are read with, and
            // the start year as a uint.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_STARTDAY,   m_nStartDay ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_STARTTIME,   m_nStartHour ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_STARTMONTH,   m_nStartMonth ) );

            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_STARTMOVIE,   ResourceEntry.SafeResRef(m_kStartMovie) ) );

            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_STARTYEAR,   m_nStartYear ) );
            
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_TAG,   m_sTag ) );
            // SaveToGFFList builds the variables list from the table's current contents.
            kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.NSS_VARIABLES,  m_kVariables.SaveToGFFList() ) );

			// A constant written on every save; nothing in this class reads it back.
			kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_WEBSITE,  3u ) );
			kGffFile.TopLevelStruct.Fields.Add( GFFField.CreateGFFField( NWN2ModuleInformationLabels.MODULEINFORMATION_XPSCALE,  m_nXPScale) );

            // Nothing reaches the stream until this call, so an exception in any step above leaves
            // the stream unwritten.
            kGffFile.Save(cStream);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Appends a hak pak carrying only the given file name. It does not check for duplicates
        /// and does not register the archive; LoadHakPaks has to run afterwards before the
        /// archive's resources are added to the resource manager.
        /// </summary>
        public void AddHakPak( string sFilename )
        {
            HakPak kHak = new HakPak();
            kHak.FileName = sFilename;
            this.HakPaks.Add(kHak);
        }

        /// <summary>
        /// For each current hak pak, looks up the repository registered under its file name and
        /// removes it from the resource manager. It then empties the list and clears the 2DA
        /// manager, as the other hak changes in this class also do.
        /// </summary>
        public void ClearHackPaks()
        {
            // The loop runs before Clear, so every current entry is unregistered before the list
            // is emptied.
            foreach ( HakPak kHakPak in this.HakPaks )
            {
                IResourceRepository pkRepo = ResourceManager.Instance.GetRepositoryByName( kHakPak.FileName );
                ResourceManager.Instance.RemoveRepository( pkRepo );
            }
            this.HakPaks.Clear();

            TwoDAManager.Instance.Clear();
        }
        
        /// <summary>
        /// Registers each hak pak's ERF archive with the resource manager, walking the list from
        /// the last entry to the first. For each name it tries the hak folder under the user's
        /// Personal folder first, then the hak folder under the resource manager's base directory.
        /// When neither file exists it shows an error box and continues with the next entry. It
        /// makes no check of its own for archives already registered by an earlier call.
        /// </summary>
        public void LoadHakPaks()
        {
            // Load in reverse order
            for ( int nIter = this.HakPaks.Size()-1; nIter >= 0; --nIter )
            {
                // The index runs from Size()-1 down to 0, so an empty list skips the loop
                // entirely.
                HakPak kHakPak = this.HakPaks[nIter];
                
                // Base-directory path: a hak named myhak becomes BaseDirectory, then hak, then
                // myhak.hak, joined with the platform separator.
                string sPath = ResourceManager.Instance.BaseDirectory + Path.DirectorySeparatorChar + "hak" + Path.DirectorySeparatorChar + kHakPak.FileName + ".hak";
				// Personal-folder path: Personal, then Neverwinter Nights 2, then hak, then the
				// name with .hak. It is checked first, so a copy there takes precedence over one
				// under the base directory.
				string sAlternatePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Neverwinter Nights 2" + Path.DirectorySeparatorChar + "hak" + Path.DirectorySeparatorChar + kHakPak.FileName + ".hak");

				if (File.Exists(sAlternatePath))
				{
					ERFResourceRepository pkERF = new ERFResourceRepository(sAlternatePath);
					ResourceManager.Instance.AddRepository( pkERF );
					// The 2DA manager is cleared after each archive is added, so with three
					// archives it is cleared three times.
					TwoDAManager.Instance.Clear();
				}
                else if (File.Exists(sPath))
                {
                    ERFResourceRepository pkERF = new ERFResourceRepository( sPath );
                    ResourceManager.Instance.AddRepository( pkERF );
                    TwoDAManager.Instance.Clear();
                }
                else
                {
					// The localized message is formatted with the Personal-folder path only, even
					// though the base-directory path was also tried.
					string sResult = RMManager.GetString( this.GetType(), "Description_NWN2Toolset_NWN2Data_NWN2ModuleInformation_HakMessage2" );
					MessageBox.Show( string.Format(sResult, sAlternatePath), "Error", 
						             MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }
        #endregion

        #region Public Properties
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_NX1Required")]
        public bool   NX1Required
        {
            get
            {
                return m_bNX1Required;
            }
            set            
            {
                m_bNX1Required = value;
            }            
        }
        
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_NX2Required")]
        public bool   NX2Required
        {
            get
            {
                return m_bNX2Required;
            }
            set            
            {
                m_bNX2Required = value;
            }            
        }

        /// <summary>
        /// The getter hands out the live collection, so anything a caller adds to it is written by
        /// OEISerialize. The setter swaps in a different collection object outright.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_CachedScripts")]
        public ResourceEntryCollection CachedScripts
        {
            get
            {
                return m_kCachedScripts;
            }
            set
            {
                m_kCachedScripts = value;
            }
        }
                
        /// <summary>
        /// The getter returns the stored name; the setter also reloads global talk table state.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_CustomTalkFile" )]
        public string CustomTalkFile
        {
            get
            {
                return m_sCustomTalkFile;
            }
            set
            {
                // The previous custom table is unloaded before the name changes, even when the new
                // name equals the old one.
                TalkTable.Instance.UnloadCustomTalkFile();
                m_sCustomTalkFile = value; 
                // An empty name leaves no custom talk table open after the unload above.
                if ( m_sCustomTalkFile != string.Empty )
                    TalkTable.Instance.OpenCustom(TalkTable.Instance.Language, m_sCustomTalkFile);

                // Clears the 2DA manager, then makes the main property grid refresh its string
                // references. This dereferences NWN2ToolsetMainForm.App, including when the setter
                // is called from OEIUnserialize.
                TwoDAManager.Instance.Clear();
                NWN2ToolsetMainForm.App.DefaultPropertyGrid.UpdateStringRefs();
            }

        }

        /// <summary>
        /// No range check is made; any byte value is stored and saved as is. The same holds for
        /// DuskHour.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_DawnHour")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte DawnHour
        {
            get
            {
                return m_nDawnHour;
            }
            set            
            {
                m_nDawnHour = value;
            }            
        }


        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_Description" )]
        public OEIExoLocString Description
        {
            get
            {
                return m_kDescription;
            }
            set
            {
                m_kDescription = value;
            }
        }


        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_DuskHour")]
         [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte DuskHour
        {
            get
            {
                return m_nDuskHour;
            }
            set            
            {
                m_nDuskHour = value;
            }            
        }

        /// <summary>
        /// The ARE filter limits the resource type offered for this property.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_EntryArea" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Starting Area")]
        [ResourceEntryAttribute( "ARE" )]
        public IResourceEntry EntryArea
        {
            get
            {
                return m_kEntryArea;
            }
            set
            {
                // EntryAreaChanged is raised on every assignment, even when the same entry is
                // assigned again; OEIUnserialize writes the field directly and raises nothing.
                m_kEntryArea = value;

                if ( this.EntryAreaChanged != null )
                    this.EntryAreaChanged.Invoke( this, new EventArgs() );
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_EntryOrientation" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "StartingArea")]
        public RHQuaternion EntryOrientation
        {
            get
            {
                return m_kEntryOrientation;
            }
            set
            {
                // Orientation and position share EntryPointChanged, so a listener cannot tell
                // which of the two changed.
                m_kEntryOrientation = value;
                if ( this.EntryPointChanged != null )
                    this.EntryPointChanged.Invoke( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Vector3TypeConverter lets the property grid show and edit the three components.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_EntryPosition" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "StartingArea")]
        [TypeConverterAttribute( typeof(Vector3TypeConverter) )]
        public Vector3 EntryPosition
        {
            get
            {
                return m_kEntryPosition;
            }
            set
            {
                m_kEntryPosition = value;
                if ( this.EntryPointChanged != null )
                    this.EntryPointChanged.Invoke( this, new EventArgs() );
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_HakPaks" )]
        [Editor( typeof(OEICollectionUITypeEditor), typeof(UITypeEditor) )]
        public HakPakCollection HakPaks
        {
            get
            {
                return m_kHakPaks;
            }
            set
            {
                // Replacing the collection registers its archives immediately. The previous
                // collection's repositories are not removed here, so ClearHackPaks has to run
                // first if they should be unregistered.
                m_kHakPaks = value;
                LoadHakPaks();
            }
        }

        /// <summary>
        /// Hidden from the property grid; unlike CampaignID, its setter raises no event.
        /// </summary>
        [Browsable(false)]
        public Guid ModuleID
        {
            get
            {
                return m_kModuleID;
            }
            set
            {
                m_kModuleID = value;
            }
        }

        [Browsable( false )]
        public Guid CampaignID
        {
            get
            {
                return m_kCampaignID;
            }
            set
            {
                // CampaignIDChanged fires on every assignment, including the one OEIUnserialize
                // makes.
                m_kCampaignID = value;
                if ( this.CampaignIDChanged != null )
                    this.CampaignIDChanged.Invoke( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Shown read-only in the property grid, though code can still assign it.
        /// </summary>
        [ReadOnly( true )]
        public string MinimumGameVersion
        {
            get
            {
                return m_kMinimumGameVersionStr;
            }
            set
            {
                m_kMinimumGameVersionStr = value;
            }
        }
        
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_MinutesPerGameHour")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte   MinutesPerGameHour
        {
            get
            {
                return m_nMinutesPerGameHour;
            }
            set            
            {
                // The only time setting that raises an event; the dawn, dusk and start date
                // setters store silently.
                m_nMinutesPerGameHour = value;
                if ( this.TimeScaleChanged != null )
                    this.TimeScaleChanged.Invoke( this, new EventArgs() );
            }            
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_Name" )]
        public OEIExoLocString Name
        {
            get
            {
                return m_kName;
            }
            set
            {
                m_kName = value;
            }
        }

        /// <summary>
        /// Each script property carries the same attributes: an NSS resource filter, a script type
        /// converter and editor for the grid, and a Script export marker. The accessors themselves
        /// only store the entry.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnAquireItem" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnAcquireItem
        {
            get
            {
                return m_kOnAcquireScript;
            }
            set
            {
                m_kOnAcquireScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnActivateItem" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnActivateItem
        {
            get
            {
                return m_kOnActivateScript;
            }
            set
            {
                m_kOnActivateScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnClientEnter" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnClientEnter
        {
            get
            {
                return m_kOnClientEnterScript;
            }
            set
            {
                m_kOnClientEnterScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnClientLeave" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnClientLeave
        {
            get
            {
                return m_kOnClientLeaveScript;
            }
            set
            {
                m_kOnClientLeaveScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnCutsceneAbort" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnCutsceneAbort
        {
            get
            {
                return m_kOnCutsceneAbortScript;
            }
            set
            {
                m_kOnCutsceneAbortScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnHeartbeat" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnHeartbeat
        {
            get
            {
                return m_kOnHeartbeatScript;
            }
            set
            {
                m_kOnHeartbeatScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnModuleLoad" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnModuleLoad
        {
            get
            {
                return m_kOnModuleLoadScript;
            }
            set
            {
                m_kOnModuleLoadScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnModuleStart" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnModuleStart
        {
            get
            {
                return m_kOnModuleStartScript;
            }
            set
            {
                m_kOnModuleStartScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPCLoaded" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPCLoaded
        {
            get
            {
                return m_kOnPCLoadedScript;
            }
            set
            {
                m_kOnPCLoadedScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerDeath" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerDeath
        {
            get
            {
                return m_kOnPlayerDeathScript;
            }
            set
            {
                m_kOnPlayerDeathScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerDying" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerDying
        {
            get
            {
                return m_kOnPlayerDyingScript;
            }
            set
            {
                m_kOnPlayerDyingScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerEquipItem" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerEquipItem
        {
            get
            {
                return m_kOnPlayerEquipItemScript;
            }
            set
            {
                m_kOnPlayerEquipItemScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerLevelUp" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerLevelUp
        {
            get
            {
                return m_kOnPlayerLevelUpScript;
            }
            set
            {
                m_kOnPlayerLevelUpScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerRest" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerRest
        {
            get
            {
                return m_kOnPlayerRestScript;
            }
            set
            {
                m_kOnPlayerRestScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerUnequipItem" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerUnequipItem
        {
            get
            {
                return m_kOnPlayerUnEquipItemScript;
            }
            set
            {
                m_kOnPlayerUnEquipItemScript = value;
            }
        }

        /// <summary>
        /// Backed by m_kOnPlayerRespawnScript, which is persisted under the PLAYERUNEQUIPSCRIPT
        /// label.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnPlayerRespawn" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnPlayerRespawn
        {
            get
            {
                return m_kOnPlayerRespawnScript;
            }
            set
            {
                m_kOnPlayerRespawnScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnUnacquireItem" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnUnacquireItem
        {
            get
            {
                return m_kOnUnacquireScript;
            }
            set
            {
                m_kOnUnacquireScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnUserDefined" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnUserDefined
        {
            get
            {
                return m_kOnUserDefinedScript;
            }
            set
            {
                m_kOnUserDefinedScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_OnChat" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [ResourceEntryAttribute( "NSS" )]
        [TypeConverterAttribute( typeof(NWN2.UI.ScriptResourceEntryTypeConverter) )]
        [Editor( typeof(NWN2.UI.ScriptResourceEntryUITypeEditor), typeof(UITypeEditor) )]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Script )]
        public IResourceEntry OnChat
        {
            get
            {
                return m_kOnChatScript;
            }
            set
            {
                m_kOnChatScript = value;
            }
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_StartDay")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte   StartDay
        {
            get
            {
                return m_nStartDay;
            }
            set            
            {
                m_nStartDay = value;
            }            
        }
        
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_StartHour")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte   StartHour
        {
            get
            {
                return m_nStartHour;
            }
            set            
            {
                m_nStartHour = value;
            }            
        }
        
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_StartMonth")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public byte   StartMonth
        {
            get
            {
                return m_nStartMonth;
            }
            set            
            {
                m_nStartMonth = value;
            }            
        }
        
        /// <summary>
        /// No initializer backs this property, so it stays unset on a new instance until assigned
        /// or loaded.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_StartMovie" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "StartingArea")]
        [ResourceEntryAttribute( "BIK" )]
        public IResourceEntry StartMovie
        {
            get
            {
                return m_kStartMovie;
            }
            set
            {
                m_kStartMovie = value;
            }
        }

        /// <summary>
        /// The full uint range is accepted; OEIUnserialize uses 0 for a missing field.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_StartYear")]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Time")]
        public uint   StartYear
        {
            get
            {
                return m_nStartYear;
            }
            set            
            {
                m_nStartYear = value;
            }            
        }

        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_Tag" )]
        public string Tag
        {
            get
            {
                return m_sTag;
            }
            set
            {
                m_sTag = value;
            }
        }

        /// <summary>
        /// The setter replaces the table object; OEIUnserialize loads into whichever table is held
        /// at that moment.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_Variables" )]
        [OEICategory( typeof(NWN2ToolsetResourceDummy), "Scripts")]
        [NWN2ExportablePropertyAttribute( NWN2ExportablePropertyType.Variables )]
        public NWN2ScriptVarTable Variables
        {
            get
            {
                return m_kVariables;
            }
            set
            {
                m_kVariables = value;
            }
        }

        /// <summary>
        /// Any byte is accepted and saved as is.
        /// </summary>
        [OEIDescription( typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2ModuleInformation_XPScale" )]
        public byte XPScale
        {
            get
            {
                return m_nXPScale;
            }
            set
            {
                m_nXPScale = value;
            }
        }

        /// <summary>
        /// Has to be set before OEISerialize, which reads its Areas; nothing in this class assigns
        /// it.
        /// </summary>
        [Browsable( false )]
        public NWN2GameModule Module
        {
            get
            {
                return m_kModule;
            }
            set
            {
                m_kModule = value;
            }
        }

        #endregion
        #region Private Members
        /// <summary>
        /// Owning module; null until assigned through Module.
        /// </summary>
        private NWN2GameModule 	m_kModule = null;
        private bool m_bNX1Required = false;
        private bool m_bNX2Required = false;
        /// <summary>
        /// Filled by OEIUnserialize and written back as the cached script list.
        /// </summary>
        private ResourceEntryCollection m_kCachedScripts = new ResourceEntryCollection();
        /// <summary>
        /// Empty means no custom talk table is opened; assigning through CustomTalkFile keeps the
        /// talk table in step with this field.
        /// </summary>
        private string      m_sCustomTalkFile = string.Empty;
        private byte        m_nDawnHour = 6;
        private OEIExoLocString m_kDescription = new OEIExoLocString();
        private byte        m_nDuskHour = 18;
        private IResourceEntry m_kEntryArea;
        /// <summary>
        /// Holds the orientation after the half-turn about Z has been applied to the file value.
        /// </summary>
        private RHQuaternion m_kEntryOrientation = RHQuaternion.Identity;
        private Vector3       m_kEntryPosition = new Vector3();
        
        /// <summary>
        /// Order matters: LoadHakPaks registers entries from last to first, and OEISerialize writes
        /// them first to last.
        /// </summary>
        [OEICollectionType( typeof(HakPak) )]
        private HakPakCollection m_kHakPaks = new HakPakCollection();
        /// <summary>
        /// A new random identifier for each instance; OEIUnserialize replaces it with the stored
        /// one.
        /// </summary>
        private Guid             m_kModuleID = Guid.NewGuid();
        /// <summary>
        /// Stays at Guid.Empty until loaded or assigned through CampaignID.
        /// </summary>
        private Guid             m_kCampaignID = Guid.Empty;
        private string           m_kMinimumGameVersionStr = string.Empty;
        /// <summary>
        /// Same value as the fallback OEIUnserialize uses.
        /// </summary>
        private byte        m_nMinutesPerGameHour = 2;
        private OEIExoLocString m_kName = new OEIExoLocString();
        /// <summary>
        /// Default scripts are looked up by name at construction, and a load replaces them with
        /// whatever the file holds for each label.
        /// </summary>
        private IResourceEntry m_kOnAcquireScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_acquire"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnActivateScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_useitem"), BWResourceTypes.GetResourceType("NSS"));
        /// <summary>
        /// Script fields without an initializer stay unset until assigned or loaded.
        /// </summary>
        private IResourceEntry m_kOnClientEnterScript;
        private IResourceEntry m_kOnClientLeaveScript;
        private IResourceEntry m_kOnCutsceneAbortScript;
        private IResourceEntry m_kOnHeartbeatScript;
        private IResourceEntry m_kOnUserDefinedScript;
        private IResourceEntry m_kOnModuleLoadScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_onmodload"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnModuleStartScript;
        private IResourceEntry m_kOnPCLoadedScript;
        private IResourceEntry m_kOnPlayerDeathScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_onplayerdeath"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnPlayerDyingScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_onplayerdying"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnPlayerEquipItemScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_on_pceq"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnPlayerLevelUpScript;
        private IResourceEntry m_kOnPlayerRestScript;
        private IResourceEntry m_kOnPlayerUnEquipItemScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_on_pcuneq"), BWResourceTypes.GetResourceType("NSS")); 
        private IResourceEntry m_kOnPlayerRespawnScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_onrespenter"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnUnacquireScript = ResourceManager.Instance.GetEntry(new OEIResRef("cb_unacquire"), BWResourceTypes.GetResourceType("NSS"));
        private IResourceEntry m_kOnChatScript = ResourceManager.Instance.GetEntry(new OEIResRef("nw_o1_default"), BWResourceTypes.GetResourceType("NSS"));
        
        /// <summary>
        /// Initial date and time; OEIUnserialize uses 0 instead when a field is missing.
        /// </summary>
        private byte        m_nStartDay = 1;
        private byte        m_nStartHour = 13;
        private byte        m_nStartMonth = 6;
        private IResourceEntry m_kStartMovie;
        /// <summary>
        /// A uint, matching the 32-bit dword field it is read from and saved to.
        /// </summary>
        private uint        m_nStartYear = 1372;
        private string      m_sTag = string.Empty;
        
        /// <summary>
        /// The table this instance owns; Variables hands out this same object.
        /// </summary>
        private NWN2ScriptVarTable m_kVariables = new NWN2ScriptVarTable();

        /// <summary>
        /// Initial XP scale; the load fallback is 100.
        /// </summary>
        private byte m_nXPScale = 10;
        #endregion
        #region Public Members
        /// <summary>
        /// These are public EventHandler fields, not events, so any holder can invoke or overwrite
        /// them; each setter checks for null before invoking.
        /// </summary>
        [Browsable( false )]
        public EventHandler EntryAreaChanged;
        
        /// <summary>
        /// Raised by both the EntryOrientation and EntryPosition setters.
        /// </summary>
        [Browsable( false )]
        public EventHandler EntryPointChanged;

        /// <summary>
        /// Raised by the CampaignID setter, including during OEIUnserialize.
        /// </summary>
        [NonSerialized]
        public EventHandler CampaignIDChanged;

        /// <summary>
        /// Raised only by the MinutesPerGameHour setter.
        /// </summary>
        [NonSerialized]
        public EventHandler TimeScaleChanged;
        #endregion
	}
}

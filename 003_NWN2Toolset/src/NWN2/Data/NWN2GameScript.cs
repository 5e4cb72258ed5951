/*
 * Keeps one script's source text in Data and ties it to an NSS entry in a resource repository,
 * together with the compiled NCS and debug NDB entries that share its resource name. The
 * constructors find or create that entry. Demand and Release count users: the text is loaded from
 * the entry on the first Demand and dropped when the count returns to zero. OEISerialize writes
 * Data back to the entry or to a file. Renaming through Name and removal through DeleteSavedFiles
 * act on all three entries together, and Name checks for clashes against the container set through
 * Module or GameResourceContainer.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using OEIShared.IO;
using OEIShared.Utils;

using NWN2Toolset;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.EditStubs;
using OEILocalization;

namespace NWN2Toolset.NWN2.Data
{
    public class NWN2GameScript : IGameScript, IOEISerializable, IStubEditable, INWN2Exportable
    {
        /// <summary>
        /// Setting Module also sets the container to the same object. Setting GameResourceContainer
        /// updates this field only when the container is a NWN2GameModule; otherwise the previous
        /// module stays.
        /// </summary>
        private NWN2GameModule			m_pcModule;
		private NameChangedEventHandler	m_dlgNameChanged;
		private string					m_sName = string.Empty;
		
		private IResourceEntry			m_cScriptResource;

		/// <summary>
		/// Number of Demand calls not yet matched by a Release; Loaded is true while it is above
		/// zero.
		/// </summary>
		private int						m_nLoaded = 0;
		
		/// <summary>
		/// Script source text, which is null until Demand loads it and null again after the last
		/// Release.
		/// </summary>
		public string					Data;

		[NonSerialized]
		private INWN2GameResourceContainer	m_pcGameResourceContainer;

		public NWN2GameScript(string sName, string sPath, IResourceRepository cRepo)
		{
			Trace.Assert(cRepo != null, RMManager.GetString(typeof(NWN2GameScript), "Assert_A_valid_repository_must_be_supplied_when_creating_a_NWN2GameScript") );

			string sFilename = Path.Combine( sPath, sName + ".nss" );

			if (!File.Exists(sFilename))
			{
				// Data is still null here, so this writes an empty .nss file at sPath plus sName +
				// ".nss" before the repository entry is created.
				OEISerialize(sFilename);
				m_cScriptResource = cRepo.CreateResource(new OEIResRef(sName), BWResourceTypes.GetResourceType("NSS"));
			}
			else
			{
				if (cRepo != null)
					m_cScriptResource = cRepo.FindResource(new OEIResRef(sName), BWResourceTypes.GetResourceType("NSS"));

				if (m_cScriptResource == null)
					m_cScriptResource = cRepo.CreateResource(new OEIResRef(sName), BWResourceTypes.GetResourceType("NSS"));
			}

			// Set last because the Name setter renames m_cScriptResource and its companions. No
			// container is set yet, so no name-clash check runs.
			Name = sName;
		}

		public NWN2GameScript(IResourceEntry cEntry)
		{
			m_cScriptResource = cEntry;
			Name = cEntry.ResRef.Value;
		}

		#region Properties
		[RefreshProperties(RefreshProperties.All), Browsable(false)]
		public string Name
		{
			get{ return m_sName; }
			set
			{
				string sOldName = m_sName;
				// A value that strips down to an empty string skips the rename but still raises
				// NameChanged below, with the same old and new name.
				string sNewName = CommonUtils.StripIllegalPathChars(value);
				if ( sNewName != string.Empty )
				{
					// Check that there isn't a name conflict.
					if ( GameResourceContainer != null &&
						 GameResourceContainer.IsNameOccupied( ModuleResourceType.Script, sNewName ) )
					{
						// On a clash the setter returns before m_sName changes, so no NameChanged
						// event is raised.
						MessageBox.Show(	RMManager.GetString(GetType(), "Message_A_resource_of_that_name_and_type_already_exists_icolon_n_nName_resource_has_not_been_renamed"),
											RMManager.GetString(GetType(), "Message_Caption_Naming_Conflict"), 
											MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}
				
					m_sName = sNewName;

					//change name of the script's ResRef, too
					OEIResRef cResRef = m_cScriptResource.ResRef.Clone() as OEIResRef;
					// cResRef is a clone taken before the live ResRef is renamed, so the NCS and
					// NDB lookups below still search under the old name, where those entries are
					// stored. The comparison ignores case, so a change of case alone leaves the
					// ResRef as it is.
					if( string.Compare( value, cResRef.Value, true ) != 0 )
					{
						m_cScriptResource.ResRef.Value = m_sName;
					}

					//if there's also a .NCS, change it
					IResourceEntry cCompiledScript = m_cScriptResource.Repository.FindResource( cResRef, BWResourceTypes.GetResourceType("NCS") );
					// A MissingResourceEntry counts as not found, so only a real compiled entry is
					// renamed.
					if( cCompiledScript != null && !( cCompiledScript is MissingResourceEntry ) )
					{
						cCompiledScript.ResRef.Value = m_sName;
					}

					//if there's also a .ndb, change it
					IResourceEntry cScriptDebugFile = m_cScriptResource.Repository.FindResource( cResRef, BWResourceTypes.GetResourceType("NDB") );
					if( cScriptDebugFile != null && !( cScriptDebugFile is MissingResourceEntry ) )
					{
						cScriptDebugFile.ResRef.Value = m_sName;
					}
				}

				// This fires on every set but a refused one, even when nothing changed.
				if (m_dlgNameChanged != null)
					m_dlgNameChanged(this, new NameChangedEventArgs(this, sOldName, m_sName));
			}
		}

		[Browsable(false)]
		public IGameModule Module
		{
			get{return m_pcModule;}
			set
			{
				m_pcModule = value as NWN2GameModule;
				GameResourceContainer = m_pcModule;
			}
		}

		[Browsable(false)]
		public NameChangedEventHandler NameChanged
		{
			get{return m_dlgNameChanged;}
			set{m_dlgNameChanged = value;}
		}
		
		/// <summary>
		/// Deletes the .nss, .ncs and .ndb files from the repository directory and removes the
		/// matching entries from the repository. The script's own entry is removed last because its
		/// ResRef is used for the lookups before that. Any exception ends the method silently, and
		/// the steps already done stay done.
		/// </summary>
		public void DeleteSavedFiles()
		{
			try
			{
				if (m_cScriptResource != null)
				{
					DirectoryResourceRepository cRepo = m_cScriptResource.Repository as DirectoryResourceRepository;

					string sFilename = Path.Combine(cRepo.DirectoryName, m_cScriptResource.FullName);

					if (File.Exists(sFilename))
						File.Delete(sFilename);

					string sNCSFilename = Path.Combine(cRepo.DirectoryName, m_cScriptResource.ResRef.Value + ".ncs");
					if (File.Exists(sNCSFilename))
						File.Delete(sNCSFilename);

					IResourceEntry cScriptCompiled = m_cScriptResource.Repository.FindResource( m_cScriptResource.ResRef, BWResourceTypes.GetResourceType("NCS") );
					if( cScriptCompiled != null && !( cScriptCompiled is MissingResourceEntry ) )
					{
						m_cScriptResource.Repository.Resources.Remove( cScriptCompiled );
					}

					string sNDBFilename = Path.Combine(cRepo.DirectoryName, m_cScriptResource.ResRef.Value + ".ndb");
					if (File.Exists(sNDBFilename))
						File.Delete(sNDBFilename);

					IResourceEntry cScriptDebugFile = m_cScriptResource.Repository.FindResource( m_cScriptResource.ResRef, BWResourceTypes.GetResourceType("NDB") );
					if( cScriptDebugFile != null && !( cScriptDebugFile is MissingResourceEntry ) )
					{
						m_cScriptResource.Repository.Resources.Remove( cScriptDebugFile );
					}

					m_cScriptResource.Repository.Resources.Remove( m_cScriptResource );
				}
			}
			catch (Exception)
			{
			}
		}

		[Browsable(false)]
		public INWN2GameResourceContainer GameResourceContainer
		{
			get{return m_pcGameResourceContainer;}
			set
			{
				m_pcGameResourceContainer = value;
				if( m_pcGameResourceContainer is NWN2GameModule )
				{
					m_pcModule = m_pcGameResourceContainer as NWN2GameModule;
				}
			}
		}
		#endregion
		#region Functions
		
		public void OEISerialize(string sFilename)
		{
			using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cStream);
				cStream.Close();
			}
		}

		/// <summary>
		/// Closing the writer flushes the text and also closes cStream, so the caller's stream is
		/// closed once this returns.
		/// </summary>
		public void OEISerialize(Stream cStream)
		{
			StreamWriter cWriter = new StreamWriter(cStream);
			cWriter.Write(Data);
			cWriter.Close();
		}

		public void OEIUnserialize(string sFilename)
		{
			using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cStream);
				cStream.Close();
			}
		}

		public void OEIUnserialize(Stream cStream)
		{
			StreamReader cReader = new StreamReader(cStream);
			Data = cReader.ReadToEnd();
			cReader.Close();
		}

		/// <summary>
		/// Saves Data into the repository entry and then releases the entry. With no entry, a
		/// save-failed message naming the script is shown instead.
		/// </summary>
		public void OEISerialize()
		{
			if (m_cScriptResource != null)
			{
				Stream cStream = m_cScriptResource.GetStream(true);
				OEISerialize(cStream);
				cStream.Close();

				m_cScriptResource.Release();
			}
			else
			{
				string sMsg = RMManager.GetString(GetType(), "Message_This_area_s_type_is_not_saveable" );
				MessageBox.Show( String.Format(sMsg, Name), 
					 			 RMManager.GetString(GetType(), "Message_Caption_Save_Failed"), 
					 			 MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion

		#region IStubEditable Members
		[Browsable(false)]
		public bool Loaded
		{
			get
			{
				return m_nLoaded > 0;
			}
		}

		[Browsable(false)]
		public object PropertyGridObject
		{
			get
			{
				// A loaded script is shown in the grid directly; otherwise a new
				// NWN2GameScriptEditStub wrapping this object is returned on each call.
				if( Loaded )
				{
					return this;
				}
				else
				{
					return new NWN2GameScriptEditStub( this );
				}
			}
		}

		/// <summary>
		/// The count goes up first, so a script with no entry still reports Loaded even though
		/// nothing is read. The text is read only when the count goes from 0 to 1. For example,
		/// Demand, Demand, Release leaves the count at 1 and Data in place.
		/// </summary>
		public void Demand()
		{
			m_nLoaded++;
			if(( m_cScriptResource == null ) || ( m_nLoaded > 1 ))
			{
				return;
			}

			Stream cStream = m_cScriptResource.GetStream(false);
			OEIUnserialize(cStream);
			m_cScriptResource.Release();
		}

		/// <summary>
		/// Data is dropped only when the count reaches exactly zero, so calls must pair with Demand
		/// one for one.
		/// </summary>
		public void Release()
		{
			m_nLoaded--;
			if(m_nLoaded == 0)
			{
				Data = null;
			}
		}
		#endregion
		#region INWN2Exportable Members

		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection rgResults = new ResourceEntryCollection();
			rgResults.Add( m_cScriptResource );
			return rgResults;
		}

		/// <summary>
		/// Starts from the script's own entry and adds the NCS and NDB entries when the repository
		/// has real ones.
		/// </summary>
		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// For now, let's just check in the NCS with it
			ResourceEntryCollection rgResults = GetResourcesToExport();
			IResourceRepository cRepository = m_cScriptResource.Repository;
			if( cRepository != null )
			{
				IResourceEntry cEntry = cRepository.FindResource( m_cScriptResource.ResRef, BWResourceTypes.GetResourceType( "NCS" ) );
				IResourceEntry cDebugEntry = cRepository.FindResource( m_cScriptResource.ResRef, BWResourceTypes.GetResourceType( "NDB" ) );
				if( ( cEntry != null ) && !(cEntry is MissingResourceEntry)  )
				{
					rgResults.Add( cEntry );
				}
				if( ( cDebugEntry != null ) && !( cDebugEntry is MissingResourceEntry ) )
				{
					rgResults.Add( cDebugEntry );
				}
			}
			return rgResults;	
		}

		/// <summary>
		/// These are all the dependencies that this item has on other resources.
		/// </summary>
		/// <returns></returns>
		public ResourceEntryCollection GetResourceDependencies()
		{
			return new ResourceEntryCollection();
		}

		[Browsable(false)]
		public string VersionControlName
		{
			get 
			{
				if( m_cScriptResource != null )
				{
					return m_cScriptResource.FullName;
				}
				return string.Empty;
			}
		}
		#endregion

		[Browsable(false)]
		public IResourceEntry Resource
		{
			get { return m_cScriptResource; }
		}
    }
}

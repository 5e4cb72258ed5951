using System;
using System.IO;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;

using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data.Campaign
{
    /// <summary>
    /// Constructing it scans the user and toolset campaign folders, loads or creates each campaign
    /// file and watches for folder changes; only one may exist.
    /// </summary>
    public class NWN2CampaignManager : IDisposable
    {
#region Members
		
		// Hold our singleton in memory.
		public static NWN2CampaignManager Instance;
        
        /// <summary>
        /// Raised when the active campaign changes.
        /// </summary>
        public event ActiveCampaignChangedHandler ActiveCampaignChanged = null;

        NWN2CampaignCollection m_cCampaigns = new NWN2CampaignCollection();

        FileSystemWatcher m_cMonitor = new FileSystemWatcher();

        FileSystemWatcher m_cSecondMonitor = new FileSystemWatcher();

        NWN2Campaign m_cActiveCampaign = null;
		
#endregion
		
        public NWN2CampaignManager()
        {
			// A second construction throws rather than replacing Instance.
			if (Instance == null) {
				Instance = this;
			} else {
				throw new Exception("NWN2CampaignManager is a singleton. Only one instance may be created per application run.");
			}

			// User folder first, so its campaigns are added before the toolset ones.
			string[] searchDirs = { UserCampaignDirectory, ToolsetCampaignDirectory };

            for(int i = 0; i < 2; i++)
            {
                if(Directory.Exists(searchDirs[i]))
                {
                    string[] aSubDirs = Directory.GetDirectories(searchDirs[i]);
                    foreach(string sDir in aSubDirs)
                    {
                        NWN2Campaign cCampaign = new NWN2Campaign();
                        cCampaign.Name = Path.GetFileNameWithoutExtension(sDir);
                        cCampaign.Repository = new DirectoryResourceRepository(sDir);
                    
                        // This is where we need to add our new campaign to the manager:
                        Campaigns.Add(cCampaign);
                
                        // Read in our campaign descriptor
                        if( !File.Exists(Path.Combine(cCampaign.Repository.DirectoryName, NWN2Campaign.CampaignFileName)) )
                        {
                            // There is no campaign file, we need to make one
                            cCampaign.OEISerialize();
                            
                        }
                        else
                        {
                            // We have a campaign file, so read it in!
                            cCampaign.OEIUnserialize();
                        }
                        // Needed so renaming this campaign later moves its folder.
                        AttachEventHandlers( cCampaign );
                    }
                }
                
                // Add a directory watcher to watch for new campaigns getting added, or removed
                if( Directory.Exists( searchDirs[i] ) )
                {
                    // The first existing folder uses m_cMonitor and the second existing folder
                    // uses its own watcher, so each folder is watched once.
                    FileSystemWatcher cMonitor = (m_cMonitor.Path.Length == 0) ? m_cMonitor : m_cSecondMonitor;
                    cMonitor.Path = searchDirs[i];
                    cMonitor.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
                    cMonitor.Created += new FileSystemEventHandler( control_Created );
                     cMonitor.Deleted += new FileSystemEventHandler( control_Deleted );
                    cMonitor.Renamed += new RenamedEventHandler( control_Renamed );
                    cMonitor.IncludeSubdirectories = true;
                    // Events are raised on the UI thread, where the campaign list is read and changed.
                    cMonitor.SynchronizingObject = NWN2ToolsetMainForm.App;
                    cMonitor.EnableRaisingEvents = true;
                }
            }
			
			AttachEventDelegates();
        }

        public void Dispose()
        {
			// Unhooks collection events and each campaign's rename handler; the watcher itself is
			// not disposed here.
			DetachEventDelegates();
            
            foreach(NWN2Campaign cCamp in Campaigns)
            {
                DetachEventHandlers( cCamp );
            }
        }
        
		void AttachEventDelegates()
		{
			Campaigns.Inserted += new OEICollectionWithEvents.ChangeHandler(Campigns_Inserted);
			Campaigns.Removed  += new OEICollectionWithEvents.ChangeHandler(Campigns_Removed );
			Campaigns.Clearing += new OEICollectionWithEvents.ClearHandler(Campigns_Clearing);
		}
		void DetachEventDelegates()
		{
			// Removing a new delegate works because delegate equality compares target and method.
			Campaigns.Inserted -= new OEICollectionWithEvents.ChangeHandler(Campigns_Inserted);
			Campaigns.Removed  -= new OEICollectionWithEvents.ChangeHandler(Campigns_Removed );
			Campaigns.Clearing -= new OEICollectionWithEvents.ClearHandler(Campigns_Clearing);
	    }
        
        void AttachEventHandlers(NWN2Campaign cCampaign)
        {
            cCampaign.NameChanged += campaign_NameChanged;
        }
		
        void DetachEventHandlers(NWN2Campaign cCampaign)
        {
            cCampaign.NameChanged -= campaign_NameChanged;
        }
		
		// Handle campaigns being added or removed by modifying the directories.
        void Campigns_Inserted(OEIShared.Utils.OEICollectionWithEvents cCollection, int nIndex, object   cNewValue)
        {
            try {
                // Watcher events are paused while this code changes the disk itself, so its own
                // changes are not fed back as campaign changes.
                m_cMonitor.EnableRaisingEvents = false;
                m_cSecondMonitor.EnableRaisingEvents = false;

                NWN2Campaign cCampaign = cNewValue as NWN2Campaign;

                // We'll put new campaigns in the user's directory
                string dirName = Path.Combine(UserCampaignDirectory, cCampaign.Name);
                if( !Directory.Exists( dirName ) )
                {
                    Directory.CreateDirectory( dirName );
                }
                // Replaces any repository set before insertion with one at the user folder path.
                cCampaign.Repository = new DirectoryResourceRepository(dirName);

                // This is where we need to add our new campaign to the manager:
                // Read in our campaign descriptor
                if( !File.Exists(Path.Combine(cCampaign.Repository.DirectoryName, NWN2Campaign.CampaignFileName)) )
                {
                    // There is no campaign file, we need to make one
                    cCampaign.OEISerialize();
                    
                }
                else
                {
                    // We have a campaign file, so read it in!
                    cCampaign.OEIUnserialize();
                }

                AttachEventHandlers( cCampaign );
            }
            finally {
                m_cMonitor.EnableRaisingEvents = true;
                m_cSecondMonitor.EnableRaisingEvents = m_cSecondMonitor.Path.Length > 0;
            }
        }

        /// <summary>
        /// Removing a campaign from the collection deletes its folder from disk.
        /// </summary>
        void Campigns_Removed(OEIShared.Utils.OEICollectionWithEvents cCollection, int nIndex, object   cOldValue)
        {
            try {
                m_cMonitor.EnableRaisingEvents = false;
                m_cSecondMonitor.EnableRaisingEvents = false;

                NWN2Campaign cCampaign = cOldValue as NWN2Campaign;
                
                // Unregisters the repository first so the resource manager does not hold a deleted
                // folder.
                if(ResourceManager.Instance.Repositories.Contains(cCampaign.Repository))
                {
                    ResourceManager.Instance.RemoveRepository(cCampaign.Repository);
                }
                
                if( Directory.Exists( cCampaign.Repository.DirectoryName ) )
                {
                    CommonUtils.DeleteDirectory( cCampaign.Repository.DirectoryName, true );
                }

                DetachEventHandlers( cCampaign );
            }
            finally {
                m_cMonitor.EnableRaisingEvents = true;
                m_cSecondMonitor.EnableRaisingEvents = m_cSecondMonitor.Path.Length > 0;
            }
        }

        /// <summary>
        /// Clearing deletes every campaign folder, with no existence check, unlike
        /// Campigns_Removed.
        /// </summary>
        void Campigns_Clearing(OEIShared.Utils.OEICollectionWithEvents cCollection)
        {
            try {
                m_cMonitor.EnableRaisingEvents = false;
                m_cSecondMonitor.EnableRaisingEvents = false;

                // Handle campaigns being removed by deleting their directories.
                foreach(NWN2Campaign cCampaign in cCollection)
                {
                    if(ResourceManager.Instance.Repositories.Contains(cCampaign.Repository))
                    {
                        ResourceManager.Instance.RemoveRepository(cCampaign.Repository);
                    }
                
                    CommonUtils.DeleteDirectory( cCampaign.Repository.DirectoryName, true );
                }
            }
            finally {
                m_cMonitor.EnableRaisingEvents = true;
                m_cSecondMonitor.EnableRaisingEvents = m_cSecondMonitor.Path.Length > 0;
            }
        }
        void campaign_NameChanged(object sender, NWN2Toolset.Data.NameChangedEventArgs args)
        {
            try {
                m_cMonitor.EnableRaisingEvents = false;
                m_cSecondMonitor.EnableRaisingEvents = false;

                // Events from anything other than a campaign are ignored.
                NWN2Campaign cCamp = sender as NWN2Campaign;
                
                if(cCamp != null)
                {
                    if(Directory.Exists(cCamp.Repository.DirectoryName))
                    {
                        // Reset the name of the campaign in the manager
                        
                        string sDir = Directory.GetParent(cCamp.Repository.DirectoryName).FullName;
                        
                        // The folder is renamed in place under the same parent, e.g. Campaigns\Old
                        // becomes Campaigns\New.
                        sDir = Path.Combine(sDir, args.NewName);
                        Directory.Move(cCamp.Repository.DirectoryName, sDir);
                        
                        // Fix the repository's name to match the new directory path,
                        // otherwise it will be lost when we try to serialize
                        cCamp.Repository.DirectoryName = sDir;

                        // Reinitialized from the active campaign even when another campaign was
                        // renamed.
                        if( m_cActiveCampaign != null )
                        {
                            NWN2ToolsetMainForm.App.ContentManager.InitializeCampaign( m_cActiveCampaign.Repository );
                        }
                    }
                }
            }
            finally {
                m_cMonitor.EnableRaisingEvents = true;
                m_cSecondMonitor.EnableRaisingEvents = m_cSecondMonitor.Path.Length > 0;
            }
        }
        /// <summary>
        /// Runs on the UI thread, through the watcher's SynchronizingObject.
        /// </summary>
        void control_Created(object sender, FileSystemEventArgs e)
        {
            if(Directory.Exists(e.FullPath) && e.Name.IndexOf(Path.DirectorySeparatorChar) < 0)
            {
                // Collection events are detached so adding this campaign neither creates a user
                // folder nor reloads it; its campaign file is not read.
                DetachEventDelegates();

                NWN2Campaign cCampaign = new NWN2Campaign();
                // e.Name is relative to the watched folder, so nested folders are skipped above.
                cCampaign.Name = e.Name;
                cCampaign.Repository = new DirectoryResourceRepository(e.FullPath);
                m_cCampaigns.Add(cCampaign);
                
                AttachEventDelegates();
            }
        }
        void control_Deleted(object sender, FileSystemEventArgs e)
        {
            NWN2Campaign cCampaignToRemove = null;
            foreach(NWN2Campaign c in Campaigns)
            {
                // Case-insensitive match on name of a campaign whose folder is gone; removing the
                // campaign goes through Campigns_Removed, which deletes its folder if it still exists.
                if( String.Compare(c.Name, e.Name, true) == 0 && !Directory.Exists(c.Repository.DirectoryName) )
                {
                    cCampaignToRemove = c;
                    break;
                }
            }
            if( cCampaignToRemove != null )
            {
                Campaigns.Remove( cCampaignToRemove );
            }
        }
        /// <summary>
        /// Left empty; renaming a folder on disk does not rename the campaign.
        /// </summary>
        void control_Renamed(object sender, RenamedEventArgs e)
        {
            // Changing the Name property of the campaign object will trigger the rename.
        }

        private static string ToolsetCampaignDirectory
        {
            get
            {
                return Path.Combine(ResourceManager.Instance.BaseDirectory, "Campaigns");
            }
        }
        
        private static string UserCampaignDirectory
        {
            get
            {
                // A path below the user's Documents folder, built with the platform separator.
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Neverwinter Nights 2"+Path.DirectorySeparatorChar+"Campaigns");
            }
        }

        public NWN2Campaign this[Guid cGuid]
        {
            get 
            {
                // Linear search; null when no campaign has that ID.
                foreach(NWN2Campaign cCampaign in Campaigns)
                {
                    if ( cCampaign.CampaignID.Equals(cGuid) )
                    {
                        return cCampaign;
                    }
                }
                return null; 
            }
        }

        /// <summary>
        /// Gets the collection of all campaigns.
        /// </summary>
        public NWN2CampaignCollection Campaigns
        {
            get
            {
                return m_cCampaigns;
            }
        }

        /// <summary>
        /// Gets and sets the current active campaign.
        /// </summary>
        public NWN2Campaign ActiveCampaign
        {
            get
            {
                return m_cActiveCampaign;
            }
            set
            {
                // Setting the same campaign again does nothing and raises no event.
                if(m_cActiveCampaign == value)
                {
                    return;
                }

                // Version control can veto closing, leaving the active campaign unchanged.
                if (!NWN2ToolsetMainForm.VersionControlManager.OnCampaignClosing())
                {
                    return;
                }

                // Kept so a vetoed load can restore it and so handlers receive the old campaign.
                NWN2Campaign cCurrent = m_cActiveCampaign;

                if( m_cActiveCampaign != null )
                {
                    m_cActiveCampaign.Deactivate();
                }

                NWN2ToolsetMainForm.VersionControlManager.OnCampaignClosed();
                // Content is cleared before the switch, so it is empty between campaigns.
                NWN2ToolsetMainForm.App.ContentManager.InitializeCampaign( null );

                m_cActiveCampaign = value;
                
                
                if( !NWN2ToolsetMainForm.VersionControlManager.OnCampaignLoading() )
                {
                    // On a vetoed load the old campaign is reactivated, signalled loaded again
                    // (OnCampaignClosed has already run) and its content reloaded; no change
                    // event is raised.
                    m_cActiveCampaign =  cCurrent;
                    if( m_cActiveCampaign != null )
                    {
                        m_cActiveCampaign.Activate();
                        NWN2ToolsetMainForm.VersionControlManager.OnCampaignLoaded();
                        NWN2ToolsetMainForm.App.ContentManager.InitializeCampaign( m_cActiveCampaign.Repository );
                    }
                    return;
                }


                if( m_cActiveCampaign != null )
                {
                    m_cActiveCampaign.Activate();
                }

                NWN2ToolsetMainForm.VersionControlManager.OnCampaignLoaded();

                if( m_cActiveCampaign != null )
                {
		            // Content is loaded after activation and OnCampaignLoaded, from the new
		            // campaign's repository.
		            NWN2ToolsetMainForm.App.ContentManager.InitializeCampaign( m_cActiveCampaign.Repository );
	            }

                if(ActiveCampaignChanged != null)
                {
                    // Raised last, with old and new campaigns; either may be null.
                    ActiveCampaignChanged(cCurrent, m_cActiveCampaign);
                }
            }
        }
    }
}

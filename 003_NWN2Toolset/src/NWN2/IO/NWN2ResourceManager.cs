/*
 * Registers the toolset's standard resource repositories with the base ResourceManager. These are
 * patch ZIP archives from a subfolder of the install directory and of a folder under the user's
 * documents, two override directories, and several optional install subdirectories added together
 * with all their nested folders. Only the patch ZIPs are tracked in a list, which
 * UnloadStandardResources uses to remove them again. Instance exposes the shared base singleton
 * typed as this class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.NWN2.IO
{
    public class NWN2ResourceManager : ResourceManager
    {
        /// <summary>
        /// Filled only by LoadStandardResources and emptied by UnloadStandardResources, which
        /// removes exactly these repositories.
        /// </summary>
        private List<IResourceRepository> m_cPatchZIPRepositories = new List<IResourceRepository>();
        private DirectoryResourceRepository m_cOverrideDirectory;
        private DirectoryResourceRepository m_cUserOverrideDirectory;

        public DirectoryResourceRepository OverrideDirectory
        {
            get { return m_cOverrideDirectory; }
        }

        public DirectoryResourceRepository UserOverrideDirectory
        {
            get { return m_cUserOverrideDirectory; }
        }

        public NWN2ResourceManager()
        {
        }
        


        public override void  LoadStandardResources()
        {
            try
            {
                // Cleared so the list tracks only the archives added by this call.
                m_cPatchZIPRepositories.Clear();

                // Environment.SpecialFolder.Personal is the current user's documents folder; the
                // user patch and override folders are built under this path, which is created if
                // missing.
                string sUserPathForControllingUsersDoc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                                Demeanor.StringEncryptor.ᐁ("ᒷᓎᓟᓎᓛᓠᓒᓗᓝᓎᓛᒉᒷᓒᓐᓑᓝᓜᒉᒛ"));

                if( Directory.Exists( Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒭᓊᓝᓊ") )))
                {
                    string[] saPatchedZips = Directory.GetFiles(Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒭᓊᓝᓊ")), Demeanor.StringEncryptor.ᐁ("ᒓᒗᓣᓒᓙ"));
                    List<string> cPatchedZips = new List<string>(saPatchedZips);
                    // Sorting ignores case under the invariant culture, so archives register in a
                    // fixed alphabetical order whatever order GetFiles returns, e.g. a.zip, B.zip,
                    // c.zip.
                    cPatchedZips.Sort(StringComparer.InvariantCultureIgnoreCase);
                    foreach (string sPatchedZip in cPatchedZips)
                    {
                        ZIPResourceRepository cPatchedZIP = new ZIPResourceRepository(sPatchedZip);
                        this.AddRepository(cPatchedZIP);
                        m_cPatchZIPRepositories.Add(cPatchedZIP);
                    }
                }

                if( !Directory.Exists(sUserPathForControllingUsersDoc ))
                {
                    Directory.CreateDirectory(sUserPathForControllingUsersDoc);
                }



                 
                if (Directory.Exists(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒭᓊᓝᓊ"))))
                {
                    string[] saUserPathForControllingUsersDocPatchedZips = Directory.GetFiles(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒭᓊᓝᓊ")), Demeanor.StringEncryptor.ᐁ("ᒓᒗᓣᓒᓙ"));
                    List<string> cUserPathForControllingUsersDocPatchedZips = new List<string>(saUserPathForControllingUsersDocPatchedZips);
                    cUserPathForControllingUsersDocPatchedZips.Sort(StringComparer.InvariantCultureIgnoreCase);
                    foreach (string sPatchedZip in cUserPathForControllingUsersDocPatchedZips)
                    {
                        ZIPResourceRepository cPatchedZIP = new ZIPResourceRepository(sPatchedZip);
                        this.AddRepository(cPatchedZIP);
                        m_cPatchZIPRepositories.Add(cPatchedZIP);
                    }
                }
                else
                {
                    // When the user patch folder is missing it is only created, so no user
                    // archives are registered on that run.
                    Directory.CreateDirectory(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒭᓊᓝᓊ")));
                }

                
                // If the base override folder is absent it is created first; creation or
                // registration failures are swallowed and leave m_cOverrideDirectory null, so
                // OverrideDirectory callers must cope with null. The user override branch below
                // behaves the same way.
                if( !Directory.Exists( Path.Combine(BaseDirectory,Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ")) ))
                {
                    try
                    {
                        Directory.CreateDirectory(Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ")));
                        m_cOverrideDirectory = AddDirectoryRepository(Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ"))) as DirectoryResourceRepository;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    m_cOverrideDirectory = AddDirectoryRepository(Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ"))) as DirectoryResourceRepository;
                }

                if( !Directory.Exists( Path.Combine(sUserPathForControllingUsersDoc,Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ")) ))
                {
                    try
                    {
                        Directory.CreateDirectory(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ")));
                        m_cUserOverrideDirectory = AddDirectoryRepository(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ"))) as DirectoryResourceRepository;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    m_cUserOverrideDirectory = AddDirectoryRepository(Path.Combine(sUserPathForControllingUsersDoc, Demeanor.StringEncryptor.ᐁ("ᒸᓟᓎᓛᓛᓒᓍᓎ"))) as DirectoryResourceRepository;
                }

                // These optional subdirectories are registered only when present and are never
                // created.
                if( Directory.Exists( Path.Combine(BaseDirectory,Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜ")) ))
                {
                    AddDirectoryRepository( Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜ")) );
                }
                
                if( Directory.Exists( Path.Combine(BaseDirectory,Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜᓈᓁᒚ")) ))
                {
                    AddDirectoryRepository( Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜᓈᓁᒚ")) );
                }
                
                if( Directory.Exists( Path.Combine(BaseDirectory,Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜᓈᓁᒛ")) ))
                {
                    AddDirectoryRepository( Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓒᓌᓘᓗᓜᓈᓁᒛ")) );
                }

                if( Directory.Exists( Path.Combine(BaseDirectory,Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓍᓘᓗᓘᓝᓊᓝᓕᓊᓜ")) ))
                {
                    AddDirectoryRepository( Path.Combine(BaseDirectory, Demeanor.StringEncryptor.ᐁ("ᒾᒲᓅᓍᓎᓏᓊᓞᓕᓝᓅᓒᓖᓊᓐᓎᓜᓅᓍᓘᓗᓘᓝᓊᓝᓕᓊᓜ")) );
                }
                


            }
            catch (Exception exp)
            {
                // Any exception stops the remaining steps and shows a localized message with the
                // exception text; repositories added before the failure stay registered.
                MessageBox.Show(String.Format(RMManager.GetString(this.GetType(), Demeanor.StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒻᓎᓜᓘᓞᓛᓌᓎᒶᓊᓗᓊᓐᓎᓛᓈᒯᓊᓒᓕᓎᓍᒽᓘᒵᓘᓊᓍᒻᓎᓜᓘᓞᓛᓌᓎᓜ")), exp.ToString()));
            }
        }


        /// <summary>
        /// Registers sDir and then each subdirectory recursively, depth-first with a parent before
        /// its children. For A containing B and C, with B containing D, the order is A, B, D, C,
        /// subject to the order GetDirectories returns. Only the top repository is returned.
        /// </summary>
        IResourceRepository AddDirectoryRepository(string sDir)
        {



            DirectoryResourceRepository cRepo = new DirectoryResourceRepository(sDir);
            this.AddRepository(cRepo);


            string[] saDirs = Directory.GetDirectories(sDir);
            foreach (string sD in saDirs)
            {
                AddDirectoryRepository(sD);
            }

            return cRepo;
        }

        
        /// <summary>
        /// Removes only the tracked patch ZIPs; the directory repositories stay registered with the
        /// base class, and only the two override references are dropped.
        /// </summary>
        public override void UnloadStandardResources()
        {
            foreach (IResourceRepository repo in m_cPatchZIPRepositories)
            {
                RemoveRepository(repo);
            }
            m_cPatchZIPRepositories.Clear();
            m_cOverrideDirectory = null;
            m_cUserOverrideDirectory = null;
        }
        

        /// <summary>
        /// Singleton access to the resource manager
        /// </summary>
        public new static NWN2ResourceManager Instance
        {
            get
            {
                // Yields null if the base singleton is not an NWN2ResourceManager.
                return ResourceManager.Instance as NWN2ResourceManager;
            }
        }
    }
}

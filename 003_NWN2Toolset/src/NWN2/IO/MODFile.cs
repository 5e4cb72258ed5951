using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using OEIShared.IO;
using OEIShared.IO.ERF;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Instances;
using System.Windows.Forms;
using OEILocalization;
using Demeanor;


namespace NWN2Toolset.NWN2.IO
{
    /// <summary>
    /// Holds one module's working folder and the resource repository registered for it. A File
    /// module is unpacked into its own working folder, which Close deletes; a Directory module is
    /// used where it lies and is never deleted here.
    /// </summary>
    public class MODFile
    {
        #region Member Variables
        private string mDirectoryName = String.Empty;
        private string mFileName = String.Empty;

        private DirectoryResourceRepository mRepository = null;

        private ModuleLocationType mLocationType;

        /// <summary>
        /// Set only after a repository is registered and cleared by Close, so Open knows whether it
        /// has to close a previous module first.
        /// </summary>
        private bool mAlive = false;

        /// <summary>
        /// Used for naming temporary modules.
        /// </summary>
        /// <remarks>This is not implicitly thread-safe.  If you intend to create
        /// temporary modules across multiple threads, you should surround that block
        /// with an explicit lock.</remarks>
        private static int smTempModNameCount = 0;

        #endregion

        #region Public functions

        /// <summary>
        /// Initializes a new <b>MODFile</b> instance.
        /// </summary>
        /// <param name="sName">The name of the module OR the path on disk of the module.</param>
        /// <param name="eType"><see cref="ModuleLocationType"/> - indicates how the module will be loaded.</param>
        /// <remarks>If the <paramref name="eType"/> indicates that the module is stored in a file,
        /// <paramref name="sName"/> should be the full path and filename of the module.  If the
        /// <paramref name="eType"/> indicates that the module is stored as a directory,
        /// <paramref name="sName"/> should be the name of the module directory.</remarks>
        public MODFile(string sName, ModuleLocationType eType)
        {
            // Must be set before Open runs, because Open branches on mLocationType.
            LocationType = eType;

            switch (eType)
            {
                case ModuleLocationType.File:
                    Open(sName);
                    break;

                case ModuleLocationType.Temporary:
                    // The name is probed against sName as a parent folder, while the folder itself
                    // is made under the modules directory, so the two checks need not agree.
                    mDirectoryName = CreateModuleName(sName);
                    mFileName = mDirectoryName + StringEncryptor.ᐁ("ᒗᒶᒸᒭ");

                    mDirectoryName = Path.GetFullPath(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, mDirectoryName));

                    // Creates the folder and empties any files left in it before the repository
                    // starts serving it.
                    ClearModuleDirectory();

                    mRepository = new DirectoryResourceRepository(mDirectoryName);
                    NWN2ResourceManager.Instance.AddRepository(mRepository);
                    mAlive = true;
                    break;

                case ModuleLocationType.Directory:
                    Open(sName);
                    break;

                default:
                    throw new Exception(StringEncryptor.ᐁ("ᒾᓗᓔᓗᓘᓠᓗᒉᓖᓘᓍᓞᓕᓎᒉᓕᓘᓌᓊᓝᓒᓘᓗᒉᓝᓢᓙᓎ"));
            }
        }

        /// <summary>
        /// Equivalent to <see cref="Close()"/> followed by a <see cref="MODFile(string, ModuleLocationType)"/> constructor.
        /// </summary>
        /// <param name="sFilename">The name of the module OR the path on disk of the module.</param>
        /// <remarks>If the <see cref="LocationType"/> indicates that the module is stored in a file,
        /// <paramref name="sFilename"/> should be the full path and filename of the module.  If the
        /// <see cref="LocationType"/> indicates that the module is stored as a directory,
        /// <paramref name="sFilename"/> should be the name of the module directory.</remarks>
        public void Open(string sFilename)
        {
            if (mAlive)
            {
                // Close removes the old repository and deletes the working folder of a File or
                // Temporary module, then clears both names.
                Close();
            }

            // Covers a repository that is left without mAlive having been set, for example after
            // an exception part way through an earlier Open.
            if (mRepository != null)
            {
                NWN2ResourceManager.Instance.RemoveRepository(mRepository);
                mRepository.Dispose();
                mRepository = null;
            }

            if (mLocationType == ModuleLocationType.File)
            {
                mFileName = sFilename;
                // A fresh GUID keeps each unpack in its own folder, so two copies of the same
                // module never share one. '/' is swapped out because it is a path separator and
                // may appear in Base64 text; '+' and '=' stay as they are.
                mDirectoryName = Path.GetFullPath(StringEncryptor.ᐁ("ᓝᓎᓖᓙᓈ") + Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace('/', '(') + StringEncryptor.ᐁ("ᓈ") + Path.GetFileNameWithoutExtension(sFilename));

                if (string.Compare(Path.GetExtension(mFileName), StringEncryptor.ᐁ("ᒗᒶᒸᒭ"), true) == 0)
                {
                    using (ERFFile cFile = new ERFFile(sFilename, true))
                    {
                        // Emptying runs only after the archive has opened, so a file that will not
                        // read never touches the folder.
                        ClearModuleDirectory();

                        foreach (ERFResource cResource in cFile.Resources)
                        {
                            string sNewFilename = cResource.ResRef.Value + '.' + cResource.Extension;
                            string sTargetPath = Path.Combine(mDirectoryName, sNewFilename);
                            // An entry whose name resolves outside the working folder, through
                            // ".." or a rooted path, is skipped rather than written.
                            if (!IsInModuleDirectory(sTargetPath))
                                continue;

                            cResource.SaveData(sTargetPath);
                        }

                        mRepository = new DirectoryResourceRepository(mDirectoryName);
                        NWN2ResourceManager.Instance.AddRepository(mRepository);
                    }
                }
                else if (string.Compare(Path.GetExtension(mFileName), StringEncryptor.ᐁ("ᒗᓃᒲᒹ"), true) == 0)
                {
                    // This reader is never wrapped in using, so an exception in the loop leaves
                    // the archive open.
                    ZipFile cFile = new ZipFile(mFileName);

                    ClearModuleDirectory();

                    // This variable starts as the buffer size and is then reused to hold the count
                    // of bytes each Read returned.
                    int iBlockSize = 32768;
                    byte[] arrData = new byte[iBlockSize];

                    foreach (ZipEntry cEntry in cFile)
                    {
                        // Zip entry names may contain folders, but no subfolder is created here,
                        // so writing such an entry fails unless the folder already exists.
                        string sTargetPath = Path.Combine(DirectoryName, cEntry.Name);
                        if (!IsInModuleDirectory(sTargetPath))
                            continue;

                        Stream cReader = cFile.GetInputStream(cEntry);
                        // Overwrites files marked read-only as well, since an earlier unpack may
                        // have left such files behind.
                        using (FileStream cWriter = CommonUtils.CreateWriteStreamOverwriteReadOnly(sTargetPath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            while (true)
                            {
                                iBlockSize = cReader.Read(arrData, 0, arrData.Length);
                                // A Read of 0 marks the end of the entry; a short read greater
                                // than 0 is not the end, so the loop keeps going.
                                if (iBlockSize <= 0)
                                    break;

                                cWriter.Write(arrData, 0, iBlockSize);
                            }

                            cWriter.Close();
                        }
                    }

                    // The repository is registered only after every entry is on disk, so lookups
                    // never see a half-unpacked folder.
                    mRepository = new DirectoryResourceRepository(mDirectoryName);
                    NWN2ResourceManager.Instance.AddRepository(mRepository);

                    cFile.Close();
                }
                else
                {
                    throw new Exception(StringEncryptor.ᐁ("ᒾᓗᓔᓗᓘᓠᓗᒉᓏᓒᓕᓎᒉᓎᓡᓝᓎᓗᓜᓒᓘᓗᒉᓏᓘᓛᒉᓖᓘᓍᓞᓕᓎ"));
                }
            }
            else if (mLocationType == ModuleLocationType.Directory)
            {
                mDirectoryName = sFilename;
                mFileName = mDirectoryName + StringEncryptor.ᐁ("ᒗᒶᒸᒭ");
                
                // Get the directory for the module unless we already have it.  This allows us to open
                // directory-based modules that are not in the module directory.
                mDirectoryName = Path.GetFullPath(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, mDirectoryName));

                mRepository = new DirectoryResourceRepository(mDirectoryName);
                NWN2ResourceManager.Instance.AddRepository(mRepository);
            }
            else
            {
                throw new Exception(StringEncryptor.ᐁ("ᒬᓊᓗᒐᓝᒉᓘᓙᓎᓗᒉᓊᒉᓝᓎᓖᓙᓘᓛᓊᓛᓢᒉᓖᓘᓍᓞᓕᓎ"));
            }

            // Every branch that does not throw has assigned mRepository by this point.
            Trace.Assert(mRepository != null, StringEncryptor.ᐁ("ᒭᓒᓍᓗᒐᓝᒉᓌᓛᓎᓊᓝᓎᒉᓊᒉᓛᓎᓙᓘᓜᓒᓝᓘᓛᓢᒉᓠᓑᓎᓗᒉᓘᓙᓎᓗᓒᓗᓐᒉᓊᒉᒶᒸᒭᒉᓏᓒᓕᓎᒊ"));

            mAlive = true;
        }

        private bool IsInModuleDirectory(string sPath)
        {
            // A trailing separator is added so that a sibling folder such as "mod1x" does not pass
            // as lying inside "mod1". The test ignores case, as Windows paths do.
            string sBase = Path.GetFullPath(mDirectoryName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(sPath).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
        }

        private void ClearModuleDirectory()
        {
            // Without a working folder there is nothing to empty; CreateDirectory would throw on
            // an empty path.
            if (String.Compare(mDirectoryName, String.Empty) == 0)
                return;

            string msgCaption;
            try
            {
                Directory.CreateDirectory(mDirectoryName);

                if (!Directory.Exists(mDirectoryName))
                {
                    // A failure is only shown to the user, never thrown, so callers carry on with
                    // the folder as it is.
                    msgCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒶᒸᒭᓏᓒᓕᓎᓈᒬᓛᓎᓊᓝᓎᒽᓎᓖᓙᓘᓛᓊᓛᓢᒭᓒᓛᓎᓌᓝᓘᓛᓢᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ"));

                    MessageBox.Show(msgCaption,
                        RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Only files at the top level are removed; subfolders and their contents stay.
                    foreach (string sFile in Directory.GetFiles(mDirectoryName))
                    {
                        FileInfo myFile = new FileInfo(sFile);

                        if ((myFile.Attributes & FileAttributes.ReadOnly) != 0)
                        {
                            // File.Delete fails on read-only files, so the flag is cleared first.
                            myFile.Attributes &= ~FileAttributes.ReadOnly;
                        }

                        File.Delete(Path.Combine(mDirectoryName, sFile));
                    }
                }
            }
            catch (Exception e)
            {
                msgCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒶᒸᒭᓏᓒᓕᓎᓈᒬᓛᓎᓊᓝᓎᒽᓎᓖᓙᓘᓛᓊᓛᓢᒭᓒᓛᓎᓌᓝᓘᓛᓢᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ"));
                MessageBox.Show(msgCaption + StringEncryptor.ᐁ("ᑳᑳ") + e.ToString(),
                RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        
        }

        private string CreateModuleName(string filename)
        {
            // The counter is static and is never reset, so names keep rising across modules for
            // the life of the process; each loop pass uses up one number.
            string sTempModName = StringEncryptor.ᐁ("ᓝᓎᓖᓙ");
            string sNewModDir = String.Empty;
            do
            {
                sNewModDir = sTempModName + smTempModNameCount.ToString();
                smTempModNameCount++;
            } while (Directory.Exists(Path.Combine(filename, sNewModDir)));

            return sNewModDir;
        }

        public void Save(string sFilename)
        {
            // Saving packs only what is on disk, so the working folder must still exist.
            if (!Directory.Exists(mDirectoryName))
            {
                throw new OEIIOException(OEIIOExceptionCause.DirectoryNotFound);
            }
            
            //If the module was loaded from a file originally, we need to come up with 
            // the proper ERF types and compress the resources
            if (mLocationType == ModuleLocationType.File || mLocationType == ModuleLocationType.Temporary)
            {
                // The output kind follows the target's extension. Any other extension writes no
                // archive, yet a File module still goes on to Rename below.
                if (String.Compare(Path.GetExtension(sFilename), StringEncryptor.ᐁ("ᒗᒶᒸᒭ"), true) == 0)
                {
                    //Create a new erf file
                    ERFFile cFile = new ERFFile();
                    cFile.FileHeader.FileType = StringEncryptor.ᐁ("ᒶᒸᒭᒉ");
                    // The description comes from the module the application has open, not from
                    // this instance.
                    cFile.SetDescriptions(NWN2ToolsetMainForm.App.Module.ModuleInfo.Description);

                    // Only top-level files are packed, which matches the flat layout that
                    // unpacking produces.
                    string[] sFiles = Directory.GetFiles(mDirectoryName);
                    foreach (string sFile in sFiles)
                    {
                        // Process each file so it is added to the ERF (and then save)
                        ERFResource erfResource = new ERFResource();

                        //Get some info about the file
                        FileInfo cFileInfo = new FileInfo(sFile);

                        // Add our new ERF to the File so we can save it
                        erfResource.File = cFile;
                        erfResource.ResRef.Value = Path.GetFileNameWithoutExtension(sFile);
                        erfResource.DiskFilename = sFile;
                        erfResource.ResourceType = BWResourceTypes.GetResourceType(Path.GetExtension(sFile).TrimStart(new char[] { '.' }).ToUpper());
                        // The cast to uint means a file larger than 4 GB would have its size wrap
                        // around.
                        erfResource.ResourceSize = (uint)cFileInfo.Length;

                        cFile.Resources.Add(erfResource);
                    }
                    cFile.Save(sFilename);
                }
                else if (String.Compare(Path.GetExtension(sFilename), StringEncryptor.ᐁ("ᒗᓃᒲᒹ"), true) == 0)
                {
                    // 262144 bytes, that is 256 KB, of buffer, with asynchronous I/O requested.
                    // The stream is closed only on the success path.
                    ZipOutputStream zipOut = new ZipOutputStream(new FileStream(sFilename, FileMode.Create, FileAccess.Write, FileShare.None, 262144, true));

                    string[] files = Directory.GetFiles(mDirectoryName);
                    Crc32 crcStreamFactory = new Crc32();
                    //Construct the archive of the module directory
                    foreach (string filename in files)
                    {
                        ZipEntry newEntry = new ZipEntry(Path.GetFileName(filename));
                        byte[] readData = null;
                        using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, 262144))
                        {
                            readData = new byte[stream.Length];
                            // A single Read fills the whole buffer on a FileStream over a local
                            // file, so each file is loaded whole into memory.
                            stream.Read(readData, 0, readData.Length);
                            newEntry.DateTime = DateTime.Now;
                            // Size and CRC are set before PutNextEntry so the entry header is
                            // written complete.
                            newEntry.Size = stream.Length;
                            stream.Close();
                        }

                        crcStreamFactory.Reset();
                        crcStreamFactory.Update(readData);
                        newEntry.Crc = crcStreamFactory.Value;
                        zipOut.PutNextEntry(newEntry);
                        zipOut.Write(readData, 0, readData.Length);
                    }
                    // Finish writes the central directory. Without it the archive cannot be read.
                    zipOut.Finish();
                    zipOut.Close();
                }

                // temporary file locations have to first be saved before they can be used
                if (mLocationType != ModuleLocationType.Temporary)
                {
                    // Once saved to an archive, the module becomes a File module, so its working
                    // folder is renamed to match the new name.
                    mLocationType = ModuleLocationType.File;
                    Rename(sFilename);
                }
            }
            else if (mLocationType == ModuleLocationType.Directory)
            {
                string sDirectoryName = mDirectoryName;
                // The directory form of the module always ends up under the modules directory,
                // whatever folder sFilename named.
                string sfileName = Path.Combine(NWN2ToolsetMainForm.ModulesDirectory.Trim(), Path.GetFileName(sFilename).Trim());

                if (string.Compare(sDirectoryName, sfileName, true) != 0)
                {
                    Rename(sfileName);
                }
                // This is assigned only when the folder now lies at the new path, so a failed move
                // leaves the field naming the folder that still exists.
                if (string.Compare(mDirectoryName, sfileName, true) == 0)
                    mDirectoryName = sfileName;
                mFileName = Path.GetFileNameWithoutExtension(sFilename);
            }
        }
        
        public void Rename(string sFilename)
        {
            Trace.Assert(Repository is DirectoryResourceRepository, StringEncryptor.ᐁ("ᒶᒸᒭᒉᓏᓒᓕᓎᒉᓛᓎᓙᓘᓜᓒᓝᓘᓛᓢᒉᓒᓜᒉᓗᓘᓝᒉᓊᒉᓍᓒᓛᓎᓌᓝᓘᓛᓢᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓛᓎᓙᓘᓜᓒᓝᓘᓛᓢᒊ"));

            if (mLocationType == ModuleLocationType.File)
            {
                string srcLocation = mDirectoryName;

                // Build a new path to the directory that is the same as our old one, except 
                // we graft onto it the module name without its extension.
                string[] srcPathToken = srcLocation.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                string srcPath = string.Empty;
                for (int idx = 0; idx < srcPathToken.Length - 1; ++idx)
                    srcPath += srcPathToken[idx] + Path.DirectorySeparatorChar;
                string dstLocation = Path.Combine(srcPath, Path.GetFileNameWithoutExtension(sFilename));

                // The comparison ignores case, so a rename that changes only letter case does not
                // move the folder.
                if (0 != string.Compare(srcLocation, dstLocation, true))
                {
                    try
                    {
                        if (Directory.Exists(dstLocation))
                            CommonUtils.DeleteDirectory(dstLocation, true);
                    }
                    catch (IOException e)
                    {
                        string msgCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒶᒸᒭᓏᓒᓕᓎᓈᒻᓎᓗᓊᓖᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ"));
                        MessageBox.Show(msgCaption + StringEncryptor.ᐁ("ᑳᑳ") + e.ToString(),
                            RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    try
                    {
                        // mDirectoryName is changed only after the move, so if Move throws, the field
                        // still names the old path where the files stay.
                        Directory.Move(srcLocation, dstLocation);
                        mDirectoryName = dstLocation;

                        ((DirectoryResourceRepository)Repository).DirectoryName = dstLocation;
                    }
                    catch (IOException e)
                    {
                        MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒪᓞᓝᓘᒼᓊᓟᓎᒽᓑᓛᓎᓊᓍᒯᓞᓗᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")) + e.ToString(),
                            RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                mFileName = Path.GetFileNameWithoutExtension(sFilename);
            }
            else if (mLocationType == ModuleLocationType.Directory)
            {
                // if the new name is the same as the old one, we have nothing more to do
                if (string.Compare(sFilename, mDirectoryName, false) == 0)
                    return;

                // if the destination location exists, clear it out
                if (Directory.Exists(sFilename))
                    CommonUtils.DeleteDirectory(sFilename, true);

                // just try to move it - the OS will error if there is an issue
                try
                {
                    DirectoryInfo parent = Directory.GetParent(mDirectoryName);
                    string newDirName = Path.Combine(parent.FullName, sFilename);
                    Directory.Move(mDirectoryName, newDirName);

                    ((DirectoryResourceRepository)Repository).DirectoryName = newDirName;
                    mDirectoryName = newDirName;
                }
                catch (IOException e)
                {
                    MessageBox.Show(RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒪᓞᓝᓘᒼᓊᓟᓎᒽᓑᓛᓎᓊᓍᒯᓞᓗᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")) + e.ToString(),
                        RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Removes the currently loaded module from the resource manager and deletes
        /// its unpacked working directory where the module was stored in a file or is temporary.
        /// </summary>
        public void Close()
        {
            if (mRepository != null)
            {
                NWN2ResourceManager.Instance.RemoveRepository(mRepository);
                mRepository.Dispose();
                mRepository = null;
            }
            else
            {
                // Reached when Close is called twice, or without a successful Open.
                Trace.Assert(false, StringEncryptor.ᐁ("ᒬᓕᓘᓜᓒᓗᓐᒉᓊᒉᒶᒸᒭᒉᓏᓒᓕᓎᒉᓝᓠᓒᓌᓎᒕᒉᓘᓛᒉᓜᓘᓖᓎᓑᓘᓠᒉᓐᓎᓝᓝᓒᓗᓐᒉᓊᒉᓗᓞᓕᓕᒉᓛᓎᓙᓘᓜᓒᓝᓘᓛᓢ"));
            }

            if (mLocationType == ModuleLocationType.File || mLocationType == ModuleLocationType.Temporary)
            {
                // A Directory module's folder holds the user's own data and is never deleted here.
                if (mDirectoryName.Length > 0 && Directory.Exists(mDirectoryName))
                {
                    try
                    {
                        CommonUtils.DeleteDirectory(mDirectoryName, true);
                    }
                    catch (IOException e)
                    {
                        string msgCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒶᒸᒭᓏᓒᓕᓎᓈᒬᓕᓘᓜᓎᓈᒶᓎᓜᓜᓊᓐᓎᓋᓘᓡ"));
                        MessageBox.Show(msgCaption + StringEncryptor.ᐁ("ᑳᑳ") + e.ToString(),
                            RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        string msgCaption = RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒶᒸᒭᓏᓒᓕᓎᓈᒬᓕᓘᓜᓎᓈᒶᓎᓜᓜᓊᓐᓎᓋᓘᓡ"));
                        MessageBox.Show(msgCaption + StringEncryptor.ᐁ("ᑳᑳ") + e.ToString(),
                            RMManager.GetString(GetType(), StringEncryptor.ᐁ("ᒮᒼᓈᒰᓎᓗᓎᓛᓒᓌᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᓈᒬᓊᓙᓝᓒᓘᓗ")), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            
            // Cleared even if the delete failed, so a failed delete leaves its folder on disk and
            // nothing here tracks it any more.
            mDirectoryName = string.Empty;
            mFileName = string.Empty;
            mAlive = false;
        }


        #endregion

        #region Public properties

        /// <summary>
        /// The on-disk location of the module.
        /// </summary>
        /// <remarks>If the module is stored as a file, this will
        /// return the directory the module is unpacked into.  If the module is stored unpacked
        /// on disk, this will return the directory of the unpacked module.  If the module
        /// is temporary, this will return the directory the module is <b>temporarily</b> stored in.</remarks>
        public string DirectoryName
        {
            get
            {
                return mDirectoryName;
            }
        }

        /// <summary>
        /// The name of the file, in the case of a <see cref="ModuleLocationType.File"/> or <see cref="ModuleLocationType.Temporary"/>
        /// module, or the name of the module directory, in the case of a <see cref="ModuleLocationType.Directory"/> module.
        /// </summary>
        public string FileName
        {
            get
            {
                return mFileName;
            }
        }

        /// <summary>
        /// The <see cref="IResourceRepository"/> that was added to the <see cref="NWN2ResourceManager"/>
        /// in response to loading the module.
        /// </summary>
        /// <remarks>This repository is only registered with the resource manager
        /// while the module is loaded; it is removed when the module is closed.</remarks>
        public IResourceRepository Repository
        {
            get
            {
                return mRepository;
            }
        }
        
        /// <summary>
        /// Where the module is located - in a file, in a directory, or in a temporary directory.
        /// </summary>
        public ModuleLocationType LocationType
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

        #endregion
    }
}

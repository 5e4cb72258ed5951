/*
 * Previews a sound set for one row of a 2DA table inside a small control with a single Play
 * button. Setting PreviewTarget stops any playback, finds the row's SoundSetFile cell in the named
 * table and loads that ssf resource into cCurrentSSF. A click plays the first entry of that set
 * whose resource exists: it copies the resource into a temp file and plays it through DirectX
 * Audio. cCurrentAudio and sTmpFilename are released together by Cleanup, which runs on every new
 * target, before every play, on a failed load and on Dispose.
 */
using System;
using System.Windows.Forms;

using Microsoft.DirectX.AudioVideoPlayback;

using OEIShared.IO;
using OEIShared.IO.SSF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.UI.Input;

namespace NWN2Toolset.NWN2.UI
{
    using IO = System.IO;
    public class SoundSetPreviewer : UserControl, I2DAPreviewer
    {
        private Button cSoundSetPlayer;
        /// <summary>
        /// Player for the last clicked sound; null when nothing is loaded.
        /// </summary>
        private Audio cCurrentAudio = null;
        /// <summary>
        /// Temp copy that backs cCurrentAudio; String.Empty means there is no file to delete.
        /// </summary>
        private String sTmpFilename = String.Empty;
        /// <summary>
        /// Stays null when the target is cleared or any lookup step fails, and the Play button then
        /// does nothing.
        /// </summary>
        private SSFFile cCurrentSSF = null;

        /// <summary>
        /// Creates an instance of a sound set previewer.
        /// </summary>
        public SoundSetPreviewer()
        {
            InitializeComponent();
        }

        public UserControl PreviewControl
        {
            get
            {
                return this;
            }
        }

        public TwoDAReference PreviewTarget
        {
            set
            {
                // Runs before the new target is looked up, so the old sound stops and its temp
                // file is removed.
                Cleanup();
                cCurrentSSF = null;
                if (value != null)
                {
                    PreviewSoundSet(value);
                }
            }
        }

        private void PreviewSoundSet(TwoDAReference cReference)
        {
            // Each lookup that fails returns early and leaves cCurrentSSF null.
            TwoDAFile cSoundBase = TwoDAManager.Instance.Get(cReference.TwoDAName);
            if (cSoundBase == null)
            {
                return;
            }

            TwoDAColumn cSoundSetFiles = cSoundBase["SoundSetFile"];
            if (cSoundSetFiles == null)
            {
                return;
            }

            // The row's SoundSetFile cell is the resref, looked up with the ssf resource type.
            IResourceEntry cSoundSetEntry = ResourceManager.Instance.GetEntry(
                new OEIResRef(cSoundSetFiles[cReference.Row]), BWResourceTypes.GetResourceType("ssf"));
            if (cSoundSetEntry == null || cSoundSetEntry is MissingResourceEntry)
            {
                return;
            }

            cCurrentSSF = new SSFFile(cSoundSetEntry.GetStream(false));
        }

        private void CreateTempFile(IResourceEntry cResourceEntry)
        {
            // GetTempFileName creates a new empty file, which the write stream below overwrites.
            sTmpFilename = IO.Path.GetTempFileName();

            IO.Stream cStream = cResourceEntry.GetStream(false);
            using (IO.FileStream cOutput = 
                CommonUtils.CreateWriteStreamOverwriteReadOnly(sTmpFilename, IO.FileMode.Create, IO.FileAccess.Write, IO.FileShare.None))
            {
                Byte[] pData = new Byte[16 * 1024];

                bool bDone = false;
                while (!bDone)
                {
                    // Copies in 16 KB blocks. A read of 0 bytes ends the loop, and the Write in
                    // that last pass copies nothing.
                    int iBytesRead = cStream.Read(pData, 0, pData.Length);
                    if (iBytesRead == 0)
                    {
                        bDone = true;
                    }
                    cOutput.Write(pData, 0, iBytesRead);
                }

                cStream.Close();
                cResourceEntry.Release();
                cOutput.Close();
            }
        }

        private void cSoundSetPlayer_Click(object o, EventArgs e)
        {
            if (cCurrentSSF == null)
            {
                return;
            }

            IResourceEntry cSelection = null;
            // Only the first usable entry plays. If entries 0 and 1 have no resource or a missing
            // one, entry 2 plays.
            foreach (SSFEntry cEntry in cCurrentSSF.Entries)
            {
                if (cEntry.Resource != null && !(cEntry.Resource is MissingResourceEntry))
                {
                    cSelection = cEntry.Resource;
                    break;
                }
            }

            if (cSelection == null)
            {
                return;
            }

            // This must run before CreateTempFile, which replaces sTmpFilename. Run later, it
            // would leave the previous temp file on disk.
            Cleanup();
            CreateTempFile(cSelection);
            try
            {
                cCurrentAudio = new Audio(sTmpFilename, false);
            }
            catch (Exception)
            {
                // If Audio cannot open the file, the temp file is deleted and the click ends
                // without sound.
                Cleanup();
                return;
            }

            if (cCurrentAudio != null)
            {
                if (cCurrentAudio.Playing)
                {
                    cCurrentAudio.Stop();
                }
                cCurrentAudio.Play();
            }
        }

        private void Cleanup()
        {
            if (cCurrentAudio != null)
            {
                if (cCurrentAudio.Playing)
                {
                    cCurrentAudio.Stop();
                }
                cCurrentAudio.Dispose();
                cCurrentAudio = null;
            }

            if (sTmpFilename != String.Empty)
            {
                try
                {
                    // A failed delete is ignored, and the path is reset either way.
                    IO.File.Delete(sTmpFilename);
                }
                catch (Exception)
                {
                }
                sTmpFilename = String.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup runs whatever the value of disposing is.
            Cleanup();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cSoundSetPlayer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cSoundSetPlayer
            // 
            this.cSoundSetPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSoundSetPlayer.Location = new System.Drawing.Point(0, 0);
            this.cSoundSetPlayer.Name = "cSoundSetPlayer";
            this.cSoundSetPlayer.Size = new System.Drawing.Size(118, 34);
            this.cSoundSetPlayer.TabIndex = 0;
            this.cSoundSetPlayer.Text = "Play";
            this.cSoundSetPlayer.Click += new System.EventHandler(this.cSoundSetPlayer_Click);
            // 
            // SoundSetPreviewer
            // 
            this.Controls.Add(this.cSoundSetPlayer);
            this.Name = "SoundSetPreviewer";
            this.Size = new System.Drawing.Size(118, 34);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

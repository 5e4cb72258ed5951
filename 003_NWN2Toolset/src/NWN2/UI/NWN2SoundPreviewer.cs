/*
 * Previews a sound resource. Assigning PreviewTarget copies the resource's bmu data to a temporary
 * file, shows its type, channel mode, bit rate and length, and prepares a DirectX audio player on
 * that file for the Play button. The temp-file path and the player are static, so every instance
 * shares one of each, and each new target first disposes the previous player and deletes its file.
 * Format details come from a WAV header read from the resource, or else from an MP3 header read
 * from the temp file. If neither header is recognised the labels stay blank, but a player is still
 * attempted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using Microsoft.DirectX;
using Microsoft.DirectX.AudioVideoPlayback;
using OEIShared.IO;
using OEIShared.Utils;
namespace NWN2Toolset.NWN2.UI
{
    public class NWN2SoundPreviewer : UserControl, IResourcePreviewer
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Path of the temp copy of the current target. Empty when there is none, which tells
        /// ReleaseAudioPlayer to skip deletion.
        /// </summary>
        private static string tempFile = string.Empty;
        /// <summary>
        /// Player opened on tempFile. It stays null until a target loads, and also stays null if
        /// creating it fails.
        /// </summary>
        private static Audio audioPreviewer = null;
        private Button m_ButtonPlay;
        /// <summary>
        /// Our Actual panel control to preview sounds.
        /// </summary>
        private Panel m_Panel;
        /// <summary>
        /// Header parsers are kept for the control's lifetime and reused for each new target.
        /// </summary>
        private MP3Header mp3Header = new MP3Header();
        private WAVHeader wavHeader = new WAVHeader();
        private Label m_LabelBitsPerSecondHDR;
        private Label m_LabelLengthHDR;
        private Label m_LabelChannelsHDR;
        private Label m_LabelFileTypeHDR;
        private Label m_LabelLength;
        private Label m_LabelBitsPerSec;
        private Label m_LabelChannels;
        private Label m_LabelFileType;
        public NWN2SoundPreviewer()
        {
            InitializeForm();
        }
        /// <summary>
        /// Cleanup our controlers resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Initialize our GUI.
        /// </summary>
        private void InitializeForm()
        {
            ComponentResourceManager OEILocalization_ResourceManager_typeof;
            OEILocalization_ResourceManager_typeof = new ComponentResourceManager(typeof(NWN2SoundPreviewer));
            this.m_ButtonPlay = new System.Windows.Forms.Button();
            this.m_Panel = new System.Windows.Forms.Panel();
            this.m_LabelLengthHDR = new System.Windows.Forms.Label();
            this.m_LabelBitsPerSecondHDR = new System.Windows.Forms.Label();
            this.m_LabelBitsPerSec = new System.Windows.Forms.Label();
            this.m_LabelLength = new System.Windows.Forms.Label();
            this.m_LabelFileType = new System.Windows.Forms.Label();
            this.m_LabelChannels = new System.Windows.Forms.Label();
            this.m_LabelChannelsHDR = new System.Windows.Forms.Label();
            this.m_LabelFileTypeHDR = new System.Windows.Forms.Label();
            this.m_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ButtonPlay
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_ButtonPlay, "m_ButtonPlay");
            this.m_ButtonPlay.Name = "m_ButtonPlay";
            this.m_ButtonPlay.Click += new System.EventHandler(this.m_ButtonPlay_Click);
            // 
            // m_Panel
            // 
            this.m_Panel.Controls.Add(this.m_LabelLength);
            this.m_Panel.Controls.Add(this.m_LabelBitsPerSec);
            this.m_Panel.Controls.Add(this.m_LabelChannels);
            this.m_Panel.Controls.Add(this.m_LabelFileType);
            this.m_Panel.Controls.Add(this.m_LabelLengthHDR);
            this.m_Panel.Controls.Add(this.m_LabelBitsPerSecondHDR);
            this.m_Panel.Controls.Add(this.m_LabelChannelsHDR);
            this.m_Panel.Controls.Add(this.m_LabelFileTypeHDR);
            this.m_Panel.Controls.Add(this.m_ButtonPlay);
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_Panel, "m_Panel");
            this.m_Panel.Name = "m_Panel";
            // 
            // m_LabelLengthHDR
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelLengthHDR, "m_LabelLengthHDR");
            this.m_LabelLengthHDR.Name = "m_LabelLengthHDR";
            // 
            // m_LabelBitsPerSecondHDR
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelBitsPerSecondHDR, "m_LabelBitsPerSecondHDR");
            this.m_LabelBitsPerSecondHDR.Name = "m_LabelBitsPerSecondHDR";
            // 
            // m_LabelBitsPerSec
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelBitsPerSec, "m_LabelBitsPerSec");
            this.m_LabelBitsPerSec.Name = "m_LabelBitsPerSec";
            // 
            // m_LabelLength
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelLength, "m_LabelLength");
            this.m_LabelLength.Name = "m_LabelLength";
            // 
            // m_LabelFileType
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelFileType, "m_LabelFileType");
            this.m_LabelFileType.Name = "m_LabelFileType";
            // 
            // m_LabelChannels
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelChannels, "m_LabelChannels");
            this.m_LabelChannels.Name = "m_LabelChannels";
            // 
            // m_LabelChannelsHDR
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelChannelsHDR, "m_LabelChannelsHDR");
            this.m_LabelChannelsHDR.Name = "m_LabelChannelsHDR";
            // 
            // m_LabelFileTypeHDR
            // 
            OEILocalization_ResourceManager_typeof.ApplyResources(this.m_LabelFileTypeHDR, "m_LabelFileTypeHDR");
            this.m_LabelFileTypeHDR.Name = "m_LabelFileTypeHDR";
            // 
            // NWN2SoundPreviewer
            // 
            this.Controls.Add(this.m_Panel);
            this.Name = "NWN2SoundPreviewer";
            OEILocalization_ResourceManager_typeof.ApplyResources(this, "$this");
            this.m_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Copies the resource into a fresh temp file in 16 KB chunks and stores the path in
        /// tempFile for the player and for later deletion. GetTempFileName already creates an empty
        /// file, which FileMode.Create then overwrites. The loop ends when Read returns 0. After
        /// the copy, the resource stream is closed and Release is called on the resource.
        /// </summary>
        private void PreviewSoundEntry(IResourceEntry resource)
        {
            tempFile = Path.GetTempFileName();
            Stream resourceStream = resource.GetStream(false);
            using (FileStream fileStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(tempFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                byte[] buffer = new byte[16384];
                bool done = false;
                while (!done)
                {
                    int bytesRead = resourceStream.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                    {
                        done = true;
                    }
                    fileStream.Write(buffer, 0, bytesRead);
                }
                resourceStream.Close();
                resource.Release();
                fileStream.Close();
            }
        }
        /// <summary>
        /// Does nothing until a target has produced a player. A clip that is still playing is
        /// stopped before Play is called again.
        /// </summary>
        private void m_ButtonPlay_Click(object sender, System.EventArgs e)
        {
            if (audioPreviewer != null)
            {
                if (audioPreviewer.Playing)
                {
                    audioPreviewer.Stop();
                }
                audioPreviewer.Play();
            }
        }
        /// <summary>
        /// The player is disposed before the file it was opened on is deleted. A failed delete is
        /// ignored and the path is cleared anyway, so that file is simply left on disk.
        /// </summary>
        private void ReleaseAudioPlayer()
        {
            if ((audioPreviewer != null) && (!audioPreviewer.Disposed))
            {
                if (audioPreviewer.Playing)
                {
                    audioPreviewer.Stop();
                }
                audioPreviewer.Dispose();
                audioPreviewer = null;
            }
            if (tempFile != string.Empty)
            {
                try
                {
                    File.Delete(tempFile);
                }
                catch (Exception)
                {
                }
                tempFile = string.Empty;
            }
        }
        /// <summary>
        /// The control itself serves as the preview UI.
        /// </summary>
        public UserControl PreviewControl
        {
            get { return this; }
        }
        public IResourceEntry PreviewTarget
        {
            set
            {
                // Releasing first means a null, missing or non-bmu target leaves the control with
                // blank labels and no player.
                ReleaseAudioPlayer();
                m_LabelFileType.Text = "";
                m_LabelChannels.Text = "";
                m_LabelBitsPerSec.Text = "";
                m_LabelLength.Text = "";
                // The preview proceeds only if the resource manager has a bmu entry with this
                // resref. The target's own resource type is then switched to bmu, so the copy and
                // the WAV read both use that data.
                if ((value != null) && !(value is MissingResourceEntry) && OEIShared.IO.ResourceManager.Instance.Exists(ResourceEntry.SafeResRef(value), BWResourceTypes.GetResourceType("bmu")))
                {
                    value.ResourceType = BWResourceTypes.GetResourceType("bmu");
                    PreviewSoundEntry(value);
                    if (wavHeader.RetrieveWavHeaderInfo(value))
                    {
                        m_LabelFileType.Text = "WAV File";
                        // A channel count of 1 shows the mono text, and any other count shows the
                        // stereo text.
                        m_LabelChannels.Text = ((wavHeader.NumChannels == (UInt16)1) ? OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsMono") : OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsStereo"));
                        m_LabelBitsPerSec.Text = wavHeader.dwBitsPerSample.ToString();
                        m_LabelLength.Text = wavHeader.FmtTime;
                    }
                    else if (mp3Header.ReadMP3Information(tempFile))
                    {
                        m_LabelFileType.Text = "MP3 File";
                        m_LabelChannels.Text = GetMPEG3FileMode();
                        m_LabelBitsPerSec.Text = mp3Header.BitRate.ToString();
                        m_LabelLength.Text = mp3Header.FormattedLength;
                    }
                    try
                    {
                        // The false argument keeps playback from starting on load, so sound waits
                        // for the Play button. On failure the error is logged, a message box is
                        // shown, and the player stays null.
                        audioPreviewer = new Audio(tempFile, false);
                    }
                    catch (Exception e1)
                    {
                        OEIExceptionLogger.LogException(e1);
                        MessageBox.Show(OEILocalization.RMManager.GetString(GetType(), "Preview_FileTypeUnsupported"), OEILocalization.RMManager.GetString(GetType(), "Preview_NoAudioDevice"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }
        /// <summary>
        /// ModeIndex follows the two-bit channel mode of the MPEG audio frame header: 0 stereo, 1
        /// joint stereo, 2 dual channel, 3 mono. Any other value falls to the stereo text.
        /// </summary>
        private string GetMPEG3FileMode()
        {
            switch (mp3Header.ModeIndex)
            {
                default:
                case 0: return OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsStereo");
                case 1: return OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsJointStereo");
                case 2: return OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsDual");
                case 3: return OEILocalization.RMManager.GetString(typeof(NWN2ToolsetResourceDummy), "m_LabelChannelsMono");
            }
        }
    }
}

/*
 * Previews a sound set resource by playing the first sound that it can find in the set. Assigning
 * PreviewTarget stops any current preview and then parses the entry into an SSF file. A button
 * click picks the first present resource in that file and copies its stream to a temporary file.
 * It then plays that file through DirectX Audio. CleanSound stops and disposes the audio and
 * deletes the temporary file; it runs before each new preview, on each target change and on
 * Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using NWN2Toolset.NWN2.Views;
using OEIShared;
using OEIShared.Utils;
using OEIShared.UI;
using OEIShared.IO;
using OEIShared.IO.ERF;
using OEIShared.IO.SSF;

using Microsoft.DirectX.AudioVideoPlayback;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2SoundSetPreviewer : System.Windows.Forms.UserControl, OEIShared.Utils.IResourcePreviewer
	{
		/// <summary>
		/// Null when no target is set or when parsing failed; the button does nothing in either
		/// case.
		/// </summary>
		private SSFFile m_PreviewSSF = null;
		/// <summary>
		/// Path of the temporary wave file being played, or empty when there is none; CleanSound
		/// uses it to know what to delete.
		/// </summary>
		string m_WaveName = string.Empty;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button PreviewButton;
		private Audio m_PreviewSound = null;

		public NWN2SoundSetPreviewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			CleanSound();
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2SoundSetPreviewer));
			this.PreviewButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PreviewButton
			// 
			resources.ApplyResources(this.PreviewButton, "PreviewButton");
			this.PreviewButton.Name = "PreviewButton";
			this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
			// 
			// NWN2SoundSetPreviewer
			// 
			this.Controls.Add(this.PreviewButton);
			this.Name = "NWN2SoundSetPreviewer";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		#region IResourcePreviewer Members

		public UserControl PreviewControl
		{
			get
			{
				return this;
			}
		}

		public IResourceEntry PreviewTarget
		{
			set
			{
				// The old set's sound must stop and its file must go before a new set replaces it.
				CleanSound();
				m_PreviewSSF = null;
				if ( value != null )
				{
					SetSoundSet( value );
				}
			}
		}
		#endregion
		private void SetSoundSet( IResourceEntry entry )
		{
			try
			{
				m_PreviewSSF = new SSFFile( entry.GetStream(false) );
			}
			finally
			{
				// The entry is released even if parsing throws, and no set is then loaded.
				entry.Release();
			}
		}
		/// <summary>
		/// Copies the whole resource stream in 16 KB chunks into a fresh temporary file, then
		/// closes the stream and releases the entry. A final read of 0 bytes writes nothing and
		/// ends the loop.
		/// </summary>
		private void GetSoundTempFile( IResourceEntry entry )
		{
			m_WaveName = System.IO.Path.GetTempFileName();

			Stream s = entry.GetStream(false);

			using (FileStream output = CommonUtils.CreateWriteStreamOverwriteReadOnly(m_WaveName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
			{
				byte[] buffer = new byte[16384];

				bool done = false; 
				while (!done) 
				{
					int bytesRead = s.Read( buffer, 0, buffer.Length );
					if (bytesRead == 0)
						done = true;
					output.Write( buffer, 0, bytesRead );
				}
				s.Close();
				entry.Release();
				output.Close();
			}

		}
		private void PreviewButton_Click(object sender, System.EventArgs e)
		{
			if ( m_PreviewSSF == null ) 
				return;
			IResourceEntry entry = null;
			// Only the first entry with a loaded resource is played; null entries and missing
			// resources are skipped.
			foreach( SSFEntry ssfentry in m_PreviewSSF.Entries )
			{
				if (( ssfentry.Resource != null )  && ! (ssfentry.Resource is MissingResourceEntry))			
				{
					entry = ssfentry.Resource;
					break;
				}
			}
			if ( entry == null ) 
				return;

			CleanSound();
			GetSoundTempFile( entry );

			try
			{
				m_PreviewSound = new Audio( m_WaveName, false );
			}
			catch( Exception )
			{
				// If the file cannot be opened as audio, this removes the temporary file that was
				// just written.
				CleanSound();
				return;
			}

			if ( m_PreviewSound != null ) 
			{
				if ( m_PreviewSound.Playing )
					m_PreviewSound.Stop();
				m_PreviewSound.Play();
			}
				
		}
		private void CleanSound()
		{
			if ( m_PreviewSound != null ) 
			{
				if ( m_PreviewSound.Playing )
					m_PreviewSound.Stop();
				m_PreviewSound.Dispose();
				m_PreviewSound = null;
			}
			// Delete failures are ignored, but the name is still cleared, so a later clean will
			// not retry that file.
			if ( m_WaveName != string.Empty )
			{
				try
				{
					File.Delete(m_WaveName);
				}
				catch( Exception )
				{
					//Do nothing
				}
				m_WaveName = string.Empty;
			}
		}
	}
}

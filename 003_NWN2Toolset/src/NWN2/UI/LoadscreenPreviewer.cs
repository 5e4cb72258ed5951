/*
 * Shows a preview image for one row of a 2DA table. Setting PreviewTarget reads a resource
 * reference from that row and looks it up in the resource manager under one resource type and then
 * a second. The found resource is loaded as an image, and a copy scaled to fit the docked picture
 * box is shown. The host gets the control through PreviewControl, which returns the control
 * itself. Any exception during the lookup or loading is swallowed, so whatever the picture showed
 * before the failing step stays on screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Demeanor;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.UI;
using OEIShared.UI.ImageLoader;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	public class LoadScreenPreviewer : System.Windows.Forms.UserControl, I2DAPreviewer
	{
        #region Fields (2)

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox ldPicture;
        #endregion Fields

		public LoadScreenPreviewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
			
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ldPicture = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.ldPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// ldPicture
			// 
			this.ldPicture.BackColor = System.Drawing.Color.Transparent;
			this.ldPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ldPicture.Location = new System.Drawing.Point(0, 0);
			this.ldPicture.Name = "ldPicture";
			this.ldPicture.Size = new System.Drawing.Size(150, 150);
			this.ldPicture.TabIndex = 0;
			this.ldPicture.TabStop = false;
			this.ldPicture.WaitOnLoad = true;
			// 
			// LoadScreenPreviewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ldPicture);
			this.Name = "LoadScreenPreviewer";
			((System.ComponentModel.ISupportInitialize)(this.ldPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region I2DAPreviewer Members

		public OEIShared.IO.TwoDA.TwoDAReference PreviewTarget
		{
			// Only a setter is declared, so the host can assign a target but never read it back.
			set
			{
				try
				{
					TwoDAFile twoDA = TwoDAManager.Instance.Get(value.TwoDAName);
					// The column is fetched from the table by name, and the reference's Row then
					// picks the text from it.
					TwoDAColumn resrefColumn = twoDA[StringEncryptor.ᐁ("ᒫᒶᒹᒻᓎᓜᒻᓎᓏ")];
					string resref = resrefColumn[value.Row];

					// An empty entry means the row has no image, so the picture is cleared instead
					// of still showing the previous row's image.
					if (resref == string.Empty) 
						ldPicture.Image = null;
					else 
					{
						IResourceEntry musicEntry = OEIShared.IO.ResourceManager.Instance.GetEntry(new OEIResRef(resref), BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒽᒰᒪ")));
						
						// It's not TGA, try for DDS
						if (musicEntry == null || musicEntry is MissingResourceEntry)
							musicEntry = OEIShared.IO.ResourceManager.Instance.GetEntry(new OEIResRef(resref), BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒭᒭᒼ")));

						// If neither resource type was found, the picture is cleared and the
						// method returns before the try/finally, so no Release is called.
						if (musicEntry == null || musicEntry is MissingResourceEntry)
						{
							ldPicture.Image = null;
							return;
						}

						try
						{
							Stream stream = musicEntry.GetStream(false);
							using (Image resultImage = SpecialBitmapLoader.LoadImageFromStream(stream))
							{
								// The smaller of the two ratios keeps the aspect ratio while
								// fitting both dimensions. For example, a 150×150 box and a
								// 600×300 image give 0.25 and 0.5, so 0.25 is used and the result
								// is 150×75.
								float widthRatio = ((float)(ldPicture.Width)) / ((float)(resultImage.Width));
								float heightRatio = ((float)(ldPicture.Height)) / ((float)(resultImage.Height));

								float pictureRatio = Math.Min(widthRatio, heightRatio);

								// The new Bitmap draws the source into a separate image, so the
								// using block can dispose resultImage while the picture keeps the
								// copy.
								ldPicture.Image = new Bitmap((Image) resultImage, (int)(resultImage.Width * pictureRatio), (int)(resultImage.Height * pictureRatio));
							}
						}
						finally
						{
							// Release runs even when loading throws, and the outer catch then
							// swallows the exception.
							musicEntry.Release();
						}
					}
				}
				catch(Exception)
				{
				}
			}
		}

		public UserControl PreviewControl
		{
			get
			{
				return this;
			}
		}

		#endregion

		#region Disposable Members 
        protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}

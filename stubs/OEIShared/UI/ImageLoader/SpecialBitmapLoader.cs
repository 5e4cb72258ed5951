// OEIShared.UI.ImageLoader.SpecialBitmapLoader and OEIShared.UI.ImagePreviewer: working replacement of the maker's shared library (loads TGA and the common image formats)
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using OEIShared.IO;
using OEIShared.UI.ImageLoader;
using OEIShared.Utils;

namespace OEIShared.UI.ImageLoader
{
	public static class SpecialBitmapLoader
	{
		public static Bitmap LoadImageFromFile(string sFile)
		{
			using (FileStream cStream = File.OpenRead(sFile))
				return LoadImageFromStream(cStream);
		}

		// TGA (true colour or grey, plain or run-length packed) is decoded here; other formats go to System.Drawing.
		public static Bitmap LoadImageFromStream(Stream cStream)
		{
			MemoryStream cData = new MemoryStream();
			cStream.CopyTo(cData);
			byte[] a = cData.ToArray();
			if (a.Length > 18 && (a[2] == 2 || a[2] == 3 || a[2] == 10 || a[2] == 11) && a[1] == 0)
				return LoadTGA(a);
			cData.Position = 0;
			return new Bitmap(Image.FromStream(cData));
		}

		private static Bitmap LoadTGA(byte[] a)
		{
			int iWidth = a[12] | a[13] << 8, iHeight = a[14] | a[15] << 8, iBytes = a[16] / 8;
			bool bTopDown = (a[17] & 0x20) != 0, bPacked = a[2] >= 9;
			int iPos = 18 + a[0] + (a[1] != 0 ? (a[5] | a[6] << 8) * ((a[7] + 7) / 8) : 0);
			byte[] aPixels = new byte[iWidth * iHeight * iBytes];
			if (!bPacked)
				Array.Copy(a, iPos, aPixels, 0, Math.Min(aPixels.Length, a.Length - iPos));
			else
			{
				for (int iOut = 0; iOut < aPixels.Length && iPos < a.Length; )
				{
					int iHeader = a[iPos++], iCount = (iHeader & 0x7F) + 1;
					for (int i = 0; i < iCount && iOut < aPixels.Length; i++)
					{
						Array.Copy(a, iPos, aPixels, iOut, iBytes);
						iOut += iBytes;
						if ((iHeader & 0x80) == 0)
							iPos += iBytes;
					}
					if ((iHeader & 0x80) != 0)
						iPos += iBytes;
				}
			}
			Bitmap cBitmap = new Bitmap(iWidth, iHeight, PixelFormat.Format32bppArgb);
			for (int y = 0; y < iHeight; y++)
			{
				for (int x = 0; x < iWidth; x++)
				{
					int i = (y * iWidth + x) * iBytes;
					Color c = iBytes == 1 ? Color.FromArgb(aPixels[i], aPixels[i], aPixels[i])
						: Color.FromArgb(iBytes == 4 ? aPixels[i + 3] : 255, aPixels[i + 2], aPixels[i + 1], aPixels[i]);
					cBitmap.SetPixel(x, bTopDown ? y : iHeight - 1 - y, c);
				}
			}
			return cBitmap;
		}
	}
}

namespace OEIShared.UI
{
	// Shows the image held in a resource.
	public class ImagePreviewer : UserControl, IResourcePreviewer
	{
		private PictureBox m_cPicture = new PictureBox();

		public ImagePreviewer()
		{
			m_cPicture.Dock = DockStyle.Fill;
			m_cPicture.SizeMode = PictureBoxSizeMode.Zoom;
			Controls.Add(m_cPicture);
		}

		public UserControl PreviewControl
		{
			get { return this; }
		}

		public IResourceEntry PreviewTarget
		{
			set
			{
				if (m_cPicture.Image != null)
					m_cPicture.Image.Dispose();
				m_cPicture.Image = null;
				if (value == null || value is MissingResourceEntry)
					return;
				try
				{
					m_cPicture.Image = SpecialBitmapLoader.LoadImageFromStream(value.GetStream(false));
				}
				finally
				{
					value.Release();
				}
			}
		}
	}
}

/*
 * Shows the values of one 2DA column as a sorted, owner-drawn list with icons. Initialize reads
 * the named 2DA file and column, loads an icon for each populated row and wraps the icon, value
 * and a row reference in a TextureListItem. The draw handler paints each item's 64×64 icon with
 * its text, and callers read the choice back through SelectedItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using OEIShared.IO;
using OEIShared.IO.TwoDA;


namespace NWN2Toolset.NWN2.Views
{
	public class NWN2TextureBrowser : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListBox lstTextures;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NWN2TextureBrowser()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TextureBrowser));
			this.lstTextures = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lstTextures
			// 
			resources.ApplyResources(this.lstTextures, "lstTextures");
			this.lstTextures.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstTextures.Name = "lstTextures";
			this.lstTextures.Sorted = true;
			this.lstTextures.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstTextures_DrawItem);
			// 
			// NWN2TextureBrowser
			// 
			this.Controls.Add(this.lstTextures);
			this.Name = "NWN2TextureBrowser";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion
		
		private void lstTextures_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			e.DrawBackground();

			// The background is drawn before this exit, so in design mode only the background is
			// painted.
			if (OEIShared.Utils.CommonUtils.DesignMode)
				return;

			// An empty list that has focus paints with index -1.
			if (e.Index < 0)
				return;

			TextureListItem item = this.lstTextures.Items[e.Index] as TextureListItem;

			if (item.Image != null)
				e.Graphics.DrawImage(item.Image, new Rectangle(e.Bounds.Left+2, e.Bounds.Top+2, 64, 64));

			// The icon sits 2 pixels in from the item's top-left corner at 64×64. The text starts
			// 68 pixels from the left edge and 16 pixels above the bottom of the item's bounds.
			e.Graphics.DrawString(item.Text, this.Font, SystemBrushes.WindowText, new Rectangle(e.Bounds.Left+68, e.Bounds.Bottom-16, e.Bounds.Width-68, e.Bounds.Height));
            e.DrawFocusRectangle();
		}

		public void Initialize( string s2DAName, string sColumnName )
		{
			TwoDAFile file2DA = TwoDAManager.Instance.Get(s2DAName);
			
			TwoDAColumn column = file2DA.Columns[sColumnName];

			for (int count = 0; count < column.Count; count++)
			{
				// Icon lookup falls back in order: the named icon, then a NO_ICON variant, then a
				// WALLS variant. If all three fail the item is added without an icon.
				Bitmap image = null;

				// Rows without a value are skipped, so list positions need not match row numbers:
				// if only rows 0 and 2 are populated, the two items carry references to rows 0 and
				// 2.
				if (column.IsPopulatedValue(count))
				{
					string sImage;
					try
					{
						sImage = @"nwn2toolset\\icons\\toolset_" + column[count] + @".tga";
						Bitmap imageTGA	= new Bitmap(Path.Combine(ResourceManager.Instance.BaseDirectory, sImage));
						// A missing or unreadable file makes the Bitmap constructor throw, the
						// empty catch leaves image null, and the next fallback is tried. The
						// loaded bitmap is disposed once cloned, so only the copy is kept.
						image = imageTGA.Clone() as Bitmap;
						imageTGA.Dispose();
					}
					catch (Exception)
					{
					}

					if (image == null)
					{
						try
						{
							Bitmap imageTGA	= new Bitmap(Path.Combine(ResourceManager.Instance.BaseDirectory, @"nwn2toolset\\icons\\toolset_NO_ICON_" + column[count] + @".tga"));
							image = imageTGA.Clone() as Bitmap;
							imageTGA.Dispose();
						}
						catch (Exception)
						{
						}
					}

					if (image == null)
					{
						try
						{
							Bitmap imageTGA	= new Bitmap(Path.Combine(ResourceManager.Instance.BaseDirectory, @"nwn2toolset\\icons\\toolset_NO_ICON_WALLS" + column[count] + @".tga"));
							image = imageTGA.Clone() as Bitmap;
							imageTGA.Dispose();
						}
						catch (Exception)
						{
						}
					}

					// The reference records the 2DA row index, not the item's place in the list,
					// which the sorted list box orders by each item's ToString.
					TextureListItem item = new TextureListItem(image, column[count], new TwoDAReference("walls2da", "row_index", true, count));
					lstTextures.Items.Add(item);
				}
			}

			// When any row was added, the first item in sorted order is selected; an empty column
			// leaves nothing selected.
			if (lstTextures.Items.Count > 0)
				lstTextures.SelectedItem = lstTextures.Items[0];
		}

		public object SelectedItem
		{
			get { return lstTextures.SelectedItem; }
		}

		public int SelectedIndex
		{
			set { lstTextures.SelectedIndex = value; }
		}
	}

	public class TextureListItem
	{
		private Bitmap m_image;
		private string m_text;
		private TwoDAReference m_name;

		public TextureListItem(Bitmap cBitmap, string cText, TwoDAReference cName)
		{
			m_image = cBitmap;
			m_text	= cText;
			m_name	= cName;
		}
		
		/// <summary>
		/// The reference's text is used for display and sorting, and the item's Text is used
		/// instead when that string is empty.
		/// </summary>
		public override string ToString()
		{
			string sName = this.m_name.ToString();
			if ( sName == "" )
				sName = this.Text;

			return sName;
		}

		public string GetImageName()
		{
			return this.Text;
		}
		
		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public TwoDAReference Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public Bitmap Image
		{
			get { return m_image; }
			set { m_image = value; }
		}
	}
}

/*
 * Describes one point on a world map: position and size, a localized name and description, three
 * image names, a sound and three script functors, plus a bitmap loaded from the main image.
 * SaveToGFFStruct and LoadFromGFFStruct write and read the same set of keys. Loading ends by
 * reloading the bitmap with the same lookup the Image setter uses. Selected and DisplayBitmap are
 * never written to the struct and hold only runtime state.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Demeanor;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.UI;
using OEIShared.UI.ImageLoader;
using System.IO;
using OEIShared.UI;
using OEILocalization;


namespace NWN2Toolset.NWN2.Data.WorldMap
{
	public class NWN2WorldMapPoint
	{		
		#region Instance Variables
		
		/// <summary>
		/// The functors are created up front. LoadFromGFFStruct loads into these same instances
		/// instead of replacing them, so a functor assigned through a property before loading
		/// receives the loaded data.
		/// </summary>
		private NWN2ScriptFunctor m_ActionScriptFunctor = new NWN2ScriptFunctor();
		private NWN2ScriptFunctor m_SelectScriptFunctor = new NWN2ScriptFunctor();
		private NWN2ScriptFunctor m_ConditionalScriptFunctor = new NWN2ScriptFunctor();

		private Point	m_Location;

		private string	m_sName;
		
		private string	m_sImageName;
		private string	m_sImageMouseOverName;
		private string	m_sImageSelectedName;
		private string	m_sSound;
		private Bitmap	m_DisplayBitmap;

		private bool m_Selected;

		/// <summary>
		/// Width and Height fall back to 16 when their keys are missing on load, and they are
		/// exposed only through the legacy region's properties.
		/// </summary>
		private int m_Width;
		private int m_Height;

		/// <summary>
		/// These are public fields. LoadFromGFFStruct replaces the instances, so a reference taken
		/// before loading keeps the old text.
		/// </summary>
		public OEIExoLocString LocalizedDisplayName = new OEIExoLocString();
		public OEIExoLocString LocalizedDisplayDescription = new OEIExoLocString();

		#endregion

		#region Properties
		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")),
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2Toolset_NWN2_Data_NWN2WorldMapPoint_ActionScript"))]
		[Editor(typeof(NWN2ScriptFunctorUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public NWN2ScriptFunctor ActionScript
		{
			get { return m_ActionScriptFunctor; }
			set { m_ActionScriptFunctor = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")), 
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2Toolset_NWN2_Data_NWN2WorldMapPoint_ConditionalScript"))]
		[Editor(typeof(NWN2ScriptFunctorUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public NWN2ScriptFunctor ConditionalScript
		{
			get { return m_ConditionalScriptFunctor; }
			set { m_ConditionalScriptFunctor = value; }
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")), 
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2Toolset_NWN2_Data_NWN2WorldMapPoint_SelectScript"))]
		[Editor(typeof(NWN2ScriptFunctorUITypeEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public NWN2ScriptFunctor SelectScript
		{
			get { return m_SelectScriptFunctor; }
			set { m_SelectScriptFunctor = value; }
		}
		
		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")),
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2WorldMapPoint_Image"))]
		[Editor(typeof(TextureFileNameEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string Image
		{
			get { return m_sImageName; }
			set 
			{ 
				// Only the file name is kept and any directory is dropped. For example, a value of
				// maps\pt.tga stores pt.tga and looks up pt.
				m_sImageName = System.IO.Path.GetFileName(value);

				string reachableTexture = Path.GetFileNameWithoutExtension(value);
				Bitmap img = null;

				// Looks up the base name as one resource type first and falls back to a second
				// type. The extension appended for the loader matches whichever type was found.
				if (ResourceManager.Instance.Exists(reachableTexture, BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒽᒰᒪ"))))
				{
					img = SpecialBitmapLoader.LoadImageFromFile(reachableTexture+StringEncryptor.ᐁ("ᒗᓝᓐᓊ"));
				}
				else if (ResourceManager.Instance.Exists(reachableTexture, BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒭᒭᒼ"))))
				{
					img = SpecialBitmapLoader.LoadImageFromFile(reachableTexture+StringEncryptor.ᐁ("ᒗᓍᓍᓜ"));
				}
				// If neither resource exists, or the loader returns null, DisplayBitmap keeps its
				// previous image instead of being cleared.
				if (img != null) 
				{
					this.DisplayBitmap = img;
				}
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")), 
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2WorldMapPoint_ImageMouseOver"))]
		[Editor(typeof(TextureFileNameEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string ImageMouseOver
		{
			get { return m_sImageMouseOverName;}
			// The mouse-over and selected names are stored without a directory in the same way,
			// but unlike Image they load no bitmap.
			set { m_sImageMouseOverName = Path.GetFileName(value);}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy),("Appearance")),
 OEIDescription(typeof (NWN2ToolsetResourceDummy),("Description_NWN2WorldMapPoint_ImageSelected"))]
		[Editor(typeof(TextureFileNameEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string ImageSelected
		{
			get { return m_sImageSelectedName; }
			set { m_sImageSelectedName = Path.GetFileName(value);}
		}
		
		
		[Browsable(false)]
		public Bitmap DisplayBitmap
		{
			get { return m_DisplayBitmap; }
			set { m_DisplayBitmap = value; }
		}
		
		public string Name
		{
			get{ return m_sName;}
			set{ m_sName = value; }
		}

		public string Sound
		{
			get{ return m_sSound;}
			set{ m_sSound = value; }
		}

		public System.Drawing.Point Location 
		{
			get{ return m_Location; }
			set{ m_Location = value; }
		}

		[Browsable(false)]
		public bool Selected 
		{
			get { return m_Selected; }
			set { m_Selected = value; }
		}

		#endregion

		#region Functions
		public void SaveToGFFStruct(GFFStruct cStruct)
		{
			// These keys must match the ones LoadFromGFFStruct reads; renaming one on either side
			// loses that field on a save and load round trip.
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒵᓘᓌᒷᓊᓖᓎ"), this.LocalizedDisplayName));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒵᓘᓌᒭᓎᓜᓌ"), this.LocalizedDisplayDescription));
						
			// Location is split into two int fields.
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓁ"), m_Location.X));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓂ"), m_Location.Y));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᓀᓒᓍᓝᓑ"), m_Width));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒱᓎᓒᓐᓑᓝ"), m_Height));

			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒽᓊᓐ"), m_sName));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙ"), m_sImageName));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙᒸᓟᓎᓛ"), m_sImageMouseOverName));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙᒱᓒ"), m_sImageSelectedName));
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ"), m_sSound));
			
			
                    
			// Each functor is saved as a nested struct under its own key, and LoadFromGFFStruct
			// reads it back into the matching functor.
			GFFStruct cActionStruct = m_ActionScriptFunctor.SaveToStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒪᓌᓝᓒᓘᓗ"), cActionStruct));
		    
                    

			GFFStruct cConditionalStruct = m_ConditionalScriptFunctor.SaveToStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓊᓕ"), cConditionalStruct));

			GFFStruct cSelectStruct = m_SelectScriptFunctor.SaveToStruct();
			cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒼᓎᓕᓎᓌᓝᓎᓍ"), cSelectStruct));
		}

		public void LoadFromGFFStruct(GFFStruct cStruct)
		{
			LocalizedDisplayName = cStruct.GetExoLocStringSafe(StringEncryptor.ᐁ("ᒵᓘᓌᒷᓊᓖᓎ"));
			LocalizedDisplayDescription =  cStruct.GetExoLocStringSafe(StringEncryptor.ᐁ("ᒵᓘᓌᒭᓎᓜᓌ"));

			// X and Y are written on the field directly, because Location returns a copy of the
			// Point struct. Missing keys give 0 for position and 16 for size.
			m_Location.X = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᓁ"),0);
			m_Location.Y = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᓂ"),0);
			m_Width = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᓀᓒᓍᓝᓑ"),16);
			m_Height = cStruct.GetIntSafe(StringEncryptor.ᐁ("ᒱᓎᓒᓐᓑᓝ"),16);

			// Image names are taken as stored, without the directory stripping that the setters
			// apply.
			m_sName = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒽᓊᓐ"));
			m_sImageName = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙ"));
			m_sImageMouseOverName = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙᒸᓟᓎᓛ"));
			m_sImageSelectedName = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙᒱᓒ"));
			m_sSound = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒼᓘᓞᓗᓍ"));
                      
			GFFStruct cActionStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒪᓌᓝᓒᓘᓗ"));
			// The loaded struct is passed to the existing functor rather than building a new one.
			m_ActionScriptFunctor.LoadFromStruct(cActionStruct);


			GFFStruct cConditionalStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓊᓕ"));
			m_ConditionalScriptFunctor.LoadFromStruct(cConditionalStruct);

			GFFStruct cSelectStruct = cStruct.GetStructSafe(StringEncryptor.ᐁ("ᒼᓎᓕᓎᓌᓝᓎᓍ"));
			m_SelectScriptFunctor.LoadFromStruct(cSelectStruct);

			// Uses the same type lookup and fallback as the Image setter. If nothing is found, the
			// bitmap stays as it was, which may be the image from an earlier load.
			String strBaseFileName = Path.GetFileNameWithoutExtension(m_sImageName);
			Bitmap img = null;

			if (ResourceManager.Instance.Exists(strBaseFileName, BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒽᒰᒪ"))))
			{
				img = SpecialBitmapLoader.LoadImageFromFile(strBaseFileName+StringEncryptor.ᐁ("ᒗᓝᓐᓊ"));
			}
			else if (ResourceManager.Instance.Exists(strBaseFileName, BWResourceTypes.GetResourceType(StringEncryptor.ᐁ("ᒭᒭᒼ"))))
			{
				img = SpecialBitmapLoader.LoadImageFromFile(strBaseFileName+StringEncryptor.ᐁ("ᒗᓍᓍᓜ"));
			}
			if (img != null) 
			{
				this.DisplayBitmap = img;
			}
		}
		#endregion
		
		#region 2.27 Legacy
		/// <summary>
		/// Alias for LocalizedDisplayName; reading or writing either name uses the same field.
		/// </summary>
		public OEIExoLocString DisplayName
		{
			get
			{
				return LocalizedDisplayName;
			}
			set
			{
				LocalizedDisplayName = value;
			}
		}
		/// <summary>
		/// Alias for LocalizedDisplayDescription, sharing the same field.
		/// </summary>
		public OEIExoLocString Description
		{
			get
			{
				return LocalizedDisplayDescription;
			}
			set
			{
				LocalizedDisplayDescription = value;
			}
		}
		
		/// <summary>
		/// The same value that is saved and loaded under the width key, with 16 when the key is
		/// missing.
		/// </summary>
		public int Width
		{
			get{ return m_Width;}
			set{ m_Width = value;}
		}

		/// <summary>
		/// The same value that is saved and loaded under the height key, with 16 when the key is
		/// missing.
		/// </summary>
		public int Height
		{
			get{ return m_Height;}
			set{ m_Height = value;}
		}
		#endregion
	}
}

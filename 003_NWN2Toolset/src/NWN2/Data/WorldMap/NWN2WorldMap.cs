/*
 * Represents a world map (name, image, size, 2DA and XML names, and a collection of map points)
 * and saves it to or loads it from a GFF file. Setting WorldMapImage or WorldMapName calls the
 * static WorldMapBitmapChanged or WorldMapNameChanged delegate, which every instance shares.
 * LoadFromFile writes the backing fields directly, so loading raises neither notification. Map
 * points are written as a list of structs, one per point in collection order, and are read back in
 * that order.
 */
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.Utils;
using OEILocalization;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.WorldMap
{
	/// <summary>
	/// A world map with its map points
	/// </summary>
	public class NWN2WorldMap
	{
        public delegate void WorldMapChangedHandler( string sMapName );
        /// <summary>
        /// These delegates are static, so a handler hears changes from any NWN2WorldMap instance
        /// and receives only the new name or image file name, not the instance.
        /// </summary>
        public static WorldMapChangedHandler WorldMapBitmapChanged;
        public static WorldMapChangedHandler WorldMapNameChanged;

		private string m_sWorldMapImage;
        private string m_sWorldMapName;

        private NWN2WorldMapPointCollection m_MapPoints = new NWN2WorldMapPointCollection();
        private int m_nWidth;
        private int m_nHeight;

        [OEIDescriptionAttribute(typeof(NWN2ToolsetResourceDummy), "Description_NWN2WorldMap_WorldMapImage")]
        [OEICategoryAttribute(typeof(NWN2ToolsetResourceDummy), "Appearance")]
        [EditorAttribute(typeof(OEIShared.UI.TextureFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string WorldMapImage
		{
			get
			{
				return m_sWorldMapImage;
			}
			set
			{
                // The full value goes to WorldMapImageFileName while this property keeps only the
                // file name. For example, setting "art\maps\coast.tga" stores that path there and
                // returns "coast.tga" here, and the short name is what handlers receive and what
                // SaveToFile writes.
                WorldMapImageFileName = value;
				m_sWorldMapImage = System.IO.Path.GetFileName( value );
                if (null != WorldMapBitmapChanged)
                {
                    WorldMapBitmapChanged(m_sWorldMapImage);
                }
			}
		}

        public string WorldMapName
        {
            get
            {
                return m_sWorldMapName;
            }
            set
            {
                m_sWorldMapName = value;
                if (null != WorldMapNameChanged)
                {
                    WorldMapNameChanged(m_sWorldMapName);
                }
            }
        }

        /// <summary>
        /// Stored and saved as given; LoadFromFile fills it without checking the named 2DA.
        /// </summary>
        private string m_sWorldMap2DA = string.Empty;
        public string MapInfo2DA
        {
            get
            {
                return m_sWorldMap2DA;
            }
            set
            {
                m_sWorldMap2DA = value;
            }
        }

        private string m_sMapXMLName = string.Empty;
        public string MapXMLFile
        {
            get
            {
                return m_sMapXMLName;
            }
            set
            {
                m_sMapXMLName = value;
            }
        }

        private string m_sWorldFileName = string.Empty;

        [Browsable(false)]
        public string WorldMapFileName
        {
            get
            {
                return m_sWorldFileName;
            }
            set
            {
                m_sWorldFileName = value;
            }
        }

        private string m_sWorldMapImageFileName = string.Empty;

        [Browsable(false)]
        public string WorldMapImageFileName
        {
            get
            {
                return m_sWorldMapImageFileName;
            }
            set
            {
                m_sWorldMapImageFileName = value;
            }
        }

        public void SaveToFile(string sFileName)
        {
            // The path is recorded before anything is written, so WorldMapFileName names this file
            // even if the save below throws.
            this.WorldMapFileName = sFileName;

            OEIShared.IO.GFF.GFFFile cFile = new OEIShared.IO.GFF.GFFFile();
            cFile.FileHeader.FileType = Demeanor.StringEncryptor.ᐁ("ᓀᒶᒹᒉ");

            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒷᓊᓖᓎ"), m_sWorldMapName));
            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙ"), m_sWorldMapImage));
            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓍᓝᓑ"), m_nWidth));
            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒱᓎᓒᓐᓑᓝ"), m_nHeight));
            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒛᒭᒪ"), m_sWorldMap2DA));
            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒯᓒᓕᓎ"), m_sMapXMLName));
            
            // Each point serializes itself into a fresh struct, and the list keeps the
            // collection's order.
            GFFList cMapPoints = new GFFList();

            foreach (NWN2WorldMapPoint cPoint in m_MapPoints)
            {
                OEIShared.IO.GFF.GFFStruct cStruct = new GFFStruct();
                cPoint.SaveToGFFStruct(cStruct);
                cMapPoints.StructList.Add(cStruct);
            }

            cFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓜ"), cMapPoints));

            cFile.Save(sFileName);
        }

        public void LoadFromFile(string sFileName)
        {
            // Clearing first stops points from an earlier load from piling up. The clear and the
            // file name update both happen before the file is opened, so an open that throws
            // leaves the map empty but naming the new file.
            this.m_MapPoints.Clear();
            this.WorldMapFileName = sFileName;

            GFFFile file = new GFFFile(sFileName);

            m_sWorldMapName = file.TopLevelStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒷᓊᓖᓎ"));
            m_sWorldMapImage = file.TopLevelStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒫᓒᓝᓖᓊᓙ"));
            // A file without size fields yields a 512 by 512 map, while a map that was never
            // loaded starts at 0 by 0.
            this.Width = file.TopLevelStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᓀᓒᓍᓝᓑ"), 512);
            this.Height = file.TopLevelStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒱᓎᓒᓐᓑᓝ"), 512);

            GFFList cMapPoints = file.TopLevelStruct.GetListSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓘᓒᓗᓝᓜ"));

            m_sWorldMap2DA = file.TopLevelStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒛᒭᒪ"));
            m_sMapXMLName = file.TopLevelStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒶᓊᓙᒯᓒᓕᓎ"));

            foreach( OEIShared.IO.GFF.GFFStruct  cPointStruct in cMapPoints.StructList)
            {
                NWN2WorldMapPoint cPoint = new NWN2WorldMapPoint();

                cPoint.LoadFromGFFStruct(cPointStruct);
                m_MapPoints.Add(cPoint);
            }
        }

        [Browsable(false)]
        public NWN2WorldMapPointCollection MapPoints
        {
            get
            {
                return m_MapPoints;
            }
        }

        public int Width
        {
            get
            {
                return m_nWidth;
            }
            set
            {
                m_nWidth = value;
            }
        }

        public int Height
        {
            get
            {
                return m_nHeight;
            }
            set
            {
                m_nHeight = value;
            }
        }

    }
}

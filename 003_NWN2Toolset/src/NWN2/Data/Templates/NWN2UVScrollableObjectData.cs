/*
 * Holds a UV scroll setting, starting as OEIUVScrollSet(0, 0, false), and writes it into a GFF
 * struct or reads it back from one as a nested struct field named "UVScroll".
 */
using System;
using System.Xml.Serialization;
using OEIShared.Utils;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	class NWN2UVScrollableObjectData
	{
		public OEIShared.Utils.OEIUVScrollSet UVScroll = new OEIUVScrollSet(0.0f, 0.0f, false);

		public NWN2UVScrollableObjectData()
		{
		}

		public void SaveIntoGFFStruct(GFFStruct cStruct)
		{
			cStruct.Fields.Add(
				GFFField.CreateGFFField(
				"UVScroll",
				UVScroll.SaveToStruct()));

		}
		public void LoadFromGFFStruct(GFFStruct cStruct)
		{
			GFFStruct cUVScrollStruct = cStruct.GetStructSafe("UVScroll");
			UVScroll.LoadFromStruct(cUVScrollStruct);
		}
	}
}

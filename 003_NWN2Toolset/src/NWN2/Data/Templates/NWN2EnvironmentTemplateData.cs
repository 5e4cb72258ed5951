/*
 * Holds an environment template's appearance row and its shadow cast and receive settings, and
 * copies them to and from a GFF struct under three fixed field names.
 */
using System;

using OEIShared.IO.TwoDA;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2EnvironmentTemplateData
	{
		public TwoDAReference Appearance = new TwoDAReference("appearance", "LABEL", true);
		public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;
		public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

		public NWN2EnvironmentTemplateData()
		{
		}

		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// These field names must match the ones LoadFromGFFStruct reads back; both shadow
			// enums are narrowed to a byte.
			cStruct.Fields.Add(GFFField.CreateGFFField("Appearance_Type", Appearance.Row));
			cStruct.Fields.Add(GFFField.CreateGFFField("Shadows_Cast", (byte)m_bCastsShadow));
			cStruct.Fields.Add(GFFField.CreateGFFField("Shadows_Receive", (byte)m_bReceivesShadow));
		}

		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			// Missing fields overwrite the current values with fallbacks: row 0, and byte 1 for
			// each shadow setting.
			Appearance.Row = cStruct.GetIntSafe("Appearance_Type", 0);
			byte temp = cStruct.GetByteSafe("Shadows_Cast", 1);
			m_bCastsShadow = (NWN2_SHADOW_CAST)temp;
			temp = cStruct.GetByteSafe("Shadows_Receive", 1);
			this.m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)temp;
		}
	}
}

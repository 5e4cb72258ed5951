/*
 * Holds a waypoint template's own fields (appearance row, map note flags and text, tint data) and
 * moves them to and from a GFF struct. SaveIntoGFFStruct and LoadFromGFFStruct use the same field
 * labels and store the booleans as bytes. Each passes the same struct to m_cTintData last, so the
 * tint fields sit alongside the waypoint fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using ManagedNWScript;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Brush = System.Drawing.Brush;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;

namespace NWN2Toolset.NWN2.Data.Templates
{
	/// <summary>
	/// Summary description for NWN2WaypointTemplateData.
	/// </summary>
	[System.Serializable()] 
	public class NWN2WaypointTemplateData
	{		
		/// <summary>
		/// Only the row is saved and loaded, as the single byte in the Appearance_Type field.
		/// </summary>
		public TwoDAReference Appearance = new TwoDAReference("placeables", "strRef", true);		

		public bool HasMapNote = false;
		public bool MapNoteEnabled = false;
		public OEIExoLocString MapNoteText = new OEIExoLocString();

		public NWN2TintableObjectData m_cTintData = new NWN2TintableObjectData();

		#region Public Methods

		#region Save/Load GFF Methods		
		public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			cStruct.Fields.Add(GFFField.CreateGFFField("Appearance_Type", Appearance.RowByte));
			// Booleans are written as byte 1 or 0 so LoadFromGFFStruct can read them with
			// GetByteSafe.
			cStruct.Fields.Add(GFFField.CreateGFFField("HasMapNote", (byte)(HasMapNote ? 1 : 0)));
			cStruct.Fields.Add(GFFField.CreateGFFField("LinkedTo", "" ));
			cStruct.Fields.Add(GFFField.CreateGFFField("MapNote", MapNoteText ));
			cStruct.Fields.Add(GFFField.CreateGFFField("MapNoteEnabled", (byte)(MapNoteEnabled ? 1 : 0)));

			m_cTintData.SaveIntoGFFStruct(cStruct);						
		}

		public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
		{
			Appearance.RowByte = cStruct.GetByteSafe("Appearance_Type", 0);
			// Any nonzero byte reads as true, so a stored 2 still sets HasMapNote. A missing field
			// falls back to 0 and so to false.
			HasMapNote = cStruct.GetByteSafe("HasMapNote", 0) != 0;
			MapNoteText = cStruct.GetExoLocStringSafe("MapNote");
			MapNoteEnabled = cStruct.GetByteSafe("MapNoteEnabled", 0) != 0;

			m_cTintData.LoadFromGFFStruct(cStruct);
		}
		#endregion
#endregion
	}
}

/*
 * Holds the name, description, tag, script variables and classification shared by object
 * templates, and copies them into or out of a GFF struct. Save and load use the same field labels,
 * except the name label, which the caller supplies.
 */
using System;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
	[Serializable]
	public class NWN2ObjectTemplateData
	{
		public static readonly string s_FIELD_LocalizedName = "LocalizedName";

		public OEIExoLocString LocalizedName = new OEIExoLocString();
		public OEIExoLocString LocalizedDescription = new OEIExoLocString();
		public string Tag = string.Empty;
		public NWN2ScriptVarTable Variables = new NWN2ScriptVarTable();
		public string Classification = string.Empty;

		public NWN2ObjectTemplateData()
		{
		}

		/// <summary>
		/// sNameLabel picks the GFF label under which LocalizedName is written, so
		/// LoadFromGFFStruct must be given the same label to read the name back.
		/// </summary>
		public void SaveIntoGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint, string sNameLabel )
		{
			cStruct.Fields.Add( GFFField.CreateGFFField( sNameLabel, this.LocalizedName ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Description", this.LocalizedDescription ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Tag", this.Tag ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"VarTable", this.Variables.SaveToGFFList() ) );
			cStruct.Fields.Add( GFFField.CreateGFFField( @"Classification", this.Classification ) );
		}

		public void LoadFromGFFStruct( OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint, UInt16 usResourceType, string sNameLabel )
		{
			this.LocalizedName = cStruct.GetExoLocStringSafe( sNameLabel );
			this.LocalizedDescription = cStruct.GetExoLocStringSafe( @"Description" );

			this.Tag = cStruct.GetStringSafe( @"Tag" );

			GFFList cVarList = cStruct.GetListSafe( @"VarTable" );
			// Variables is refilled in place from the list, while every other field here is
			// reassigned with a new value.
			Variables.LoadFromGFFList( cVarList );

			this.Classification = cStruct.GetStringSafe( @"Classification" );
		}
	}
}

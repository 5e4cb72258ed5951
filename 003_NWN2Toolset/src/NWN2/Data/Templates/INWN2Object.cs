/*
 * Common identity members for game objects: localized name and description, a read-only resource
 * type, tag, classification and script variable table.
 */
using OEILocalization;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2Object
	{
		OEIExoLocString LocalizedName { get; set; }

		OEIExoLocString LocalizedDescription { get; set; }

		ushort ResourceType { get; }

		string Tag { get; set; }

		string Classification { get; set; }

		NWN2ScriptVarTable Variables { get; set; }
	}
}

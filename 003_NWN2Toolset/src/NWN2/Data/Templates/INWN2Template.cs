/*
 * Base contract for templates: object type, name and a rename notification, full GFF load and save
 * with a blueprint flag, copying from another template, and a begin/end pair bracketing appearance
 * updates.
 */
using OEIShared.IO;
using OEIShared.IO.GFF;
using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public interface INWN2Template
	{
		NWN2ObjectType ObjectType { get; }

		void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint);
		void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint);

		string Name { get; }
		
		NameChangedEventHandler NameChanged { get; set; }

		void CopyFromTemplate(INWN2Template cTemplate);

		void BeginAppearanceUpdate();
		void EndAppearanceUpdate();
		bool CanUpdateAppearance();
	}
}

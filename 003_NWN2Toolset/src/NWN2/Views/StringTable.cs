using System;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Keys of the area contents strings; the AppColumn_ keys give the palette tree's column names,
	/// the others are resource keys.
	/// </summary>
	public static class StringTable
	{
		public enum eStrings
		{
			AppColumn_Name,
			AppColumn_Instance,
			ColumnHeading_Name,
			WindowTitle_OpenProperties
		}

		public static string ToLocalizedString(this eStrings eString)
		{
			switch (eString)
			{
				case eStrings.AppColumn_Name:
					return "type";
				case eStrings.AppColumn_Instance:
					return "bpresref";
				default:
					return eString.ToString();
			}
		}
	}
}

using System;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Used to initialize the list of armor types
	/// </summary>
	internal struct NWN2ArmorSetAppearanceTabArmorTypeTuple
	{
		/// <summary>
		/// Name of Armor type
		/// </summary>
		internal string Name;

		/// <summary>
		/// Armor type number.
		/// </summary>
		internal int Value;

		/// <summary>
		/// A null name is stored unchanged.
		/// </summary>
		internal NWN2ArmorSetAppearanceTabArmorTypeTuple(string sName, int iValue)
		{
			Name = sName;
			Value = iValue;
		}

		/// <summary>
		/// Returns the Name of the armor type
		/// </summary>
		/// <returns>Armor Type Name</returns>
		public override string ToString()
		{
			// List controls such as ComboBox and ListBox display items through ToString, so this
			// text is what the user sees for each entry.
			return Name;
		}
	}
}

using System;
using System.ComponentModel;
using System.Globalization;

using NWN2Toolset.NWN2.Data.Factions;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Shows a faction ID as the name of that faction in the open module.
	/// </summary>
	public class NWN2FactionTypeConverter : TypeConverter
	{
		public NWN2FactionTypeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && NWN2ToolsetMainForm.App.Module != null)
			{
				// An ID no faction of the module has shows as the number itself.
				NWN2Faction cFaction = NWN2ToolsetMainForm.App.Module.FactionData.GetFactionByID(Convert.ToUInt32(value));
				if (cFaction != null)
				{
					return cFaction.Name;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

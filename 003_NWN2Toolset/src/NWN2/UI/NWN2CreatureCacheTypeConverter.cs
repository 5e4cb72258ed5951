/*
 * A type converter that renders a collection of resource entries as a text list of the localized
 * names of the blueprints they point to. Each entry is looked up through the global blueprint
 * manager. If the value is not a resource collection, a lookup returns null, or a blueprint is not
 * an object with a localized name, the whole value falls back to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using OEIShared.IO;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	//-------------------------------------------------------------------------
	internal class NWN2CreatureCacheTypeConverter : TypeConverter
	{
		public NWN2CreatureCacheTypeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string) )
				return true;
			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) )
			{
				string strValue = "";
				OEIShared.IO.ResourceEntryCollection rrcCollection = value as OEIShared.IO.ResourceEntryCollection;
				if (rrcCollection == null)
					return base.ConvertTo (context, culture, value, destinationType);

				foreach (IResourceEntry rrcEntry in rrcCollection)
				{
					INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(rrcEntry);
					if (blueprint == null)
						return base.ConvertTo (context, culture, value, destinationType);
					
					NWN2Toolset.NWN2.Data.Templates.INWN2Object blueprintCreature = blueprint as NWN2Toolset.NWN2.Data.Templates.INWN2Object;

					if (blueprintCreature == null)
						return base.ConvertTo (context, culture, value, destinationType);

					// Names are read in the current language. For entries named A and B the result
					// is "A, B, ", with the trailing separator kept; an empty collection yields an
					// empty string.
					strValue += blueprintCreature.LocalizedName[BWLanguages.CurrentLanguage] + ", ";
				}
				
				return strValue;
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}

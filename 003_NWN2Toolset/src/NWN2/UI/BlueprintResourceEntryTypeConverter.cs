using System;
using System.ComponentModel;
using System.Globalization;

using OEIShared.IO;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;


namespace NWN2Toolset.NWN2.UI
{
    /// <summary>
    /// Shows a blueprint resource entry as its blueprint's localized name in the current language.
    /// </summary>
    public class BlueprintResourceEntryTypeConverter : TypeConverter
    {
        public BlueprintResourceEntryTypeConverter()
            : base()
		{

		}


		// Overrides the CanConvertTo method of TypeConverter.
		// The ITypeDescriptorContext interface provides the context for the
		// conversion. Typically, this interface is used at design time to 
		// provide information about the design-time container.
        public override bool CanConvertTo(ITypeDescriptorContext context,
           Type destinationType)
		{
			// Only string gets special handling; any other target is left to the base converter.
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}


		// Overrides the ConvertTo method of TypeConverter.
        public override object ConvertTo(ITypeDescriptorContext context,
           CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// A value that is not an IResourceEntry, including null, gets the base converter's
				// text.
				IResourceEntry blueprintResRef = value as IResourceEntry;
				if (blueprintResRef == null)
				{
					return base.ConvertTo(context, culture, value, destinationType);
				}
				// When no blueprint matches, or the match is not an INWN2Object, the base text is
				// used instead of a name.
				INWN2Blueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(blueprintResRef);
				if (blueprint == null)
				{
					return base.ConvertTo(context, culture, value, destinationType);
				}
				INWN2Object inwn2blueprint = blueprint as INWN2Object;
				if (inwn2blueprint == null)
				{
					return base.ConvertTo(context, culture, value, destinationType);
				}
                // The name is read for the current language only; no other language is tried as a
                // fallback.
                return inwn2blueprint.LocalizedName[BWLanguages.CurrentLanguage];
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
    }
}

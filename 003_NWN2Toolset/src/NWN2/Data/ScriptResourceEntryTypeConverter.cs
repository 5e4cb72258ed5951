/*
 * Converts between a script resource entry and the text a property grid shows for it. ConvertFrom
 * trims the typed text and looks it up as an NSS resource, and ConvertTo turns an entry back into
 * its ResRef text. Any other type goes to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using OEIShared.IO;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Shows a script resource entry as its ResRef, and finds the script of a typed ResRef.
	/// </summary>
	public class ScriptResourceEntryTypeConverter : TypeConverter
	{
		public ScriptResourceEntryTypeConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string sName = value as string;
			if (sName != null)
			{
				// An empty text clears the script.
				if (sName.Trim().Length == 0)
				{
					return null;
				}
				// The trimmed text is used both for the empty check and for the lookup, so " abc "
				// finds the same entry as "abc".
				return ResourceManager.Instance.GetEntry(new OEIResRef(sName.Trim()), BWResourceTypes.GetResourceType("NSS"));
			}
			return base.ConvertFrom(context, culture, value);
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
			if (destinationType == typeof(string))
			{
				// A value that is not an IResourceEntry reaches SafeResRef as null.
				return ResourceEntry.SafeResRef(value as IResourceEntry).Value;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

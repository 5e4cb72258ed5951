// OEIResRef, BWResourceTypes, BWLanguages — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace OEIShared.Utils
{
	/// <summary>A resource name (file name without extension); entries rename their file when it changes.</summary>
	[Serializable, TypeConverter(typeof(OEIResRefTypeConverter))]
	public class OEIResRef : ICloneable, IComparable
	{
		private string m_sValue = string.Empty;
		[field: NonSerialized] internal event EventHandler ValueChanged;

		public OEIResRef()
		{
		}

		public OEIResRef(string sValue)
		{
			m_sValue = sValue ?? string.Empty;
		}

		public string Value
		{
			get { return m_sValue; }
			set
			{
				string sOld = m_sValue;
				m_sValue = value ?? string.Empty;
				if (sOld != m_sValue && ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		public bool IsEmpty()
		{
			return m_sValue.Length == 0;
		}

		public object Clone()
		{
			return new OEIResRef(m_sValue);
		}

		public bool Equals(OEIResRef cOther)
		{
			return !ReferenceEquals(cOther, null) && string.Compare(m_sValue, cOther.m_sValue, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public override bool Equals(object oOther)
		{
			return Equals(oOther as OEIResRef);
		}

		public override int GetHashCode()
		{
			return m_sValue.ToLowerInvariant().GetHashCode();
		}

		public int CompareTo(object oOther)
		{
			OEIResRef cOther = oOther as OEIResRef;
			return string.Compare(m_sValue, cOther == null ? null : cOther.m_sValue, StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return m_sValue;
		}
	}

	/// <summary>Shows and edits a resource name as text in property grids.</summary>
	public class OEIResRefTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext cContext, Type cType)
		{
			return cType == typeof(string) || base.CanConvertFrom(cContext, cType);
		}

		public override object ConvertFrom(ITypeDescriptorContext cContext, CultureInfo cCulture, object oValue)
		{
			string sValue = oValue as string;
			return sValue != null ? new OEIResRef(sValue.Trim()) : base.ConvertFrom(cContext, cCulture, oValue);
		}
	}

	/// <summary>Maps file extensions to resource type numbers and back.</summary>
	public static class BWResourceTypes
	{
		public const ushort Invalid = 0xFFFF;

		// The number of a type is its index in this table; the extension is stored lower case.
		private static readonly string[] s_saExtensions =
		{
			"res", "bmp", "tga", "wav", "plt", "ini", "mp3", "txt", "mdl", "nss", "ncs", "mod", "are", "set", "ifo", "bic",
			"wok", "2da", "tlk", "txi", "git", "bti", "uti", "btc", "utc", "dlg", "itp", "utt", "dds", "uts", "ltr", "gff",
			"fac", "ute", "utd", "utp", "dft", "gic", "gui", "utm", "dwk", "pwk", "jrl", "sav", "utw", "ssf", "hak", "nwm",
			"ndb", "ptm", "ptt", "bak", "erf", "bif", "key", "xml", "wlk", "xsd", "sef", "pfx", "cam", "lfx", "bfx", "upe",
			"ros", "rst", "ifx", "pfb", "zip", "wmp", "bbx", "tfx", "wlm", "mdb", "gr2", "fxa", "fxe", "jpg", "pwc", "ulb",
			"ulf", "ult", "utr", "utl", "utu", "usc", "ufe", "bmu", "env", "prefab", "trx", "gfp", "mdb2", "cmt", "wmv", "bik",
			"trn", "spt", "utt-tree",
		};

		private static readonly Dictionary<string, ushort> s_cTypes = CreateTypes();

		// GFF-structured kinds (the toolset writes these through GFFFile).
		private static readonly string[] s_saGFF =
		{
			"are", "ifo", "bic", "git", "uti", "utc", "dlg", "itp", "utt", "uts", "gff", "fac", "ute", "utd", "utp", "gic",
			"utm", "jrl", "utw", "ptm", "ptt", "cam", "upe", "ulb", "ulf", "ult", "utr", "utl", "utu", "usc", "ufe", "env",
			"gfp", "cmt", "pfx", "prefab", "utt-tree",
		};

		private static Dictionary<string, ushort> CreateTypes()
		{
			Dictionary<string, ushort> cTypes = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < s_saExtensions.Length; i++)
				cTypes[s_saExtensions[i]] = (ushort)i;
			return cTypes;
		}

		/// <summary>Type number of an extension (with or without its dot, any case); Invalid if unknown.</summary>
		public static ushort GetResourceType(string sExtension)
		{
			ushort nType;
			if (sExtension != null && s_cTypes.TryGetValue(sExtension.Trim().TrimStart('.'), out nType))
				return nType;
			return Invalid;
		}

		/// <summary>Extension (lower case, no dot) of a type number; empty if unknown.</summary>
		public static string GetFileExtension(ushort nType)
		{
			return nType < s_saExtensions.Length ? s_saExtensions[nType] : string.Empty;
		}

		public static bool IsResourceGFF(ushort nType)
		{
			return Array.IndexOf(s_saGFF, GetFileExtension(nType)) >= 0;
		}
	}

	/// <summary>Languages of localized strings and talk tables.</summary>
	public static class BWLanguages
	{
		public enum BWLanguage
		{
			English = 0,
			French = 1,
			German = 2,
			Italian = 3,
			Spanish = 4,
			Polish = 5,
			Russian = 6,
			Korean = 128,
			ChineseTraditional = 129,
			ChineseSimplified = 130,
			Japanese = 131,
		}

		public enum Gender
		{
			Male = 0,
			Female = 1,
		}

		private static BWLanguage s_eCurrentLanguage = BWLanguage.English;

		public static BWLanguage CurrentLanguage
		{
			get { return s_eCurrentLanguage; }
			set { s_eCurrentLanguage = value; }
		}
	}
}

// OEIShared.Utils.OEIExoLocString/OEIExoString: working replacement of the maker's shared library (localized string with a string per language and gender)
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace OEIShared.Utils
{
	[Serializable]
	public class OEIExoString : ICloneable
	{
		private BWLanguages.BWLanguage m_eLanguage;
		private BWLanguages.Gender m_eGender;
		private string m_sValue = string.Empty;

		public OEIExoString()
		{
		}

		public OEIExoString(string sValue)
		{
			Value = sValue;
		}

		public OEIExoString(BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender, string sValue)
		{
			m_eLanguage = eLanguage;
			m_eGender = eGender;
			Value = sValue;
		}

		public BWLanguages.BWLanguage Language
		{
			get { return m_eLanguage; }
			set { m_eLanguage = value; }
		}

		public BWLanguages.Gender Gender
		{
			get { return m_eGender; }
			set { m_eGender = value; }
		}

		public string Value
		{
			get { return m_sValue; }
			set { m_sValue = value ?? string.Empty; }
		}

		public object Clone()
		{
			return new OEIExoString(m_eLanguage, m_eGender, m_sValue);
		}

		public override string ToString()
		{
			return m_sValue;
		}
	}

	[Serializable, TypeConverter(typeof(OEIExoLocStringTypeConverter))]
	public class OEIExoLocString : ICloneable
	{
		public const uint InvalidStrRef = 0xFFFFFFFF;

		private uint m_nStrRef = InvalidStrRef;
		private List<OEIExoString> m_cStrings = new List<OEIExoString>();

		public OEIExoLocString()
		{
		}

		public OEIExoLocString(string sValue)
		{
			this[BWLanguages.CurrentLanguage] = sValue;
		}

		// The talk-table entry used where no string of the language is held.
		public uint StrRef
		{
			get { return m_nStrRef; }
			set { m_nStrRef = value; }
		}

		public List<OEIExoString> Strings
		{
			get { return m_cStrings; }
		}

		// True when the string of the current language is empty.
		public bool Empty
		{
			get { return this[BWLanguages.CurrentLanguage].Length == 0; }
		}

		public string this[BWLanguages.BWLanguage eLanguage]
		{
			get { return GetSafeString(eLanguage).Value; }
			set { Add(eLanguage, BWLanguages.Gender.Male).Value = value; }
		}

		public string this[BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender]
		{
			get { return GetSafeString(eLanguage, eGender).Value; }
			set { Add(eLanguage, eGender).Value = value; }
		}

		public OEIExoString GetString(BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender)
		{
			foreach (OEIExoString cString in m_cStrings)
			{
				if (cString.Language == eLanguage && cString.Gender == eGender)
					return cString;
			}
			return null;
		}

		public OEIExoString GetSafeString(BWLanguages.BWLanguage eLanguage)
		{
			return GetSafeString(eLanguage, BWLanguages.Gender.Male);
		}

		// The held string of the language and gender, else of the language, else the talk-table text, else an empty string.
		public OEIExoString GetSafeString(BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender)
		{
			OEIExoString cString = GetString(eLanguage, eGender);
			if (cString == null)
				cString = GetString(eLanguage, eGender == BWLanguages.Gender.Male ? BWLanguages.Gender.Female : BWLanguages.Gender.Male);
			if (cString != null)
				return cString;
			string sText = s_dTalkTableLookup != null && m_nStrRef != InvalidStrRef ? s_dTalkTableLookup(m_nStrRef) : null;
			return new OEIExoString(eLanguage, eGender, sText);
		}

		// Returns the string of the language and gender, adding an empty one if none is held.
		public OEIExoString Add(BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender)
		{
			OEIExoString cString = GetString(eLanguage, eGender);
			if (cString == null)
			{
				cString = new OEIExoString(eLanguage, eGender, string.Empty);
				m_cStrings.Add(cString);
			}
			return cString;
		}

		public OEIExoString Add(BWLanguages.BWLanguage eLanguage, BWLanguages.Gender eGender, string sValue)
		{
			OEIExoString cString = Add(eLanguage, eGender);
			cString.Value = sValue;
			return cString;
		}

		public void Clear()
		{
			m_cStrings.Clear();
			m_nStrRef = InvalidStrRef;
		}

		public object Clone()
		{
			OEIExoLocString cClone = new OEIExoLocString();
			cClone.m_nStrRef = m_nStrRef;
			foreach (OEIExoString cString in m_cStrings)
				cClone.m_cStrings.Add((OEIExoString)cString.Clone());
			return cClone;
		}

		public override bool Equals(object oOther)
		{
			OEIExoLocString cOther = oOther as OEIExoLocString;
			if (cOther == null || cOther.m_nStrRef != m_nStrRef || cOther.m_cStrings.Count != m_cStrings.Count)
				return false;
			foreach (OEIExoString cString in m_cStrings)
			{
				OEIExoString cOtherString = cOther.GetString(cString.Language, cString.Gender);
				if (cOtherString == null || cOtherString.Value != cString.Value)
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public override string ToString()
		{
			return this[BWLanguages.CurrentLanguage];
		}

		// Set by the talk table so that string references give their text.
		public static Func<uint, string> s_dTalkTableLookup;
	}

	public class OEIExoLocStringTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext cContext, Type cType)
		{
			return cType == typeof(string) || base.CanConvertFrom(cContext, cType);
		}

		public override object ConvertFrom(ITypeDescriptorContext cContext, System.Globalization.CultureInfo cCulture, object oValue)
		{
			string sValue = oValue as string;
			if (sValue == null)
				return base.ConvertFrom(cContext, cCulture, oValue);
			OEIExoLocString cOld = cContext != null && cContext.PropertyDescriptor != null && cContext.Instance != null ? cContext.PropertyDescriptor.GetValue(cContext.Instance) as OEIExoLocString : null;
			OEIExoLocString cNew = cOld != null ? (OEIExoLocString)cOld.Clone() : new OEIExoLocString();
			cNew[BWLanguages.CurrentLanguage] = sValue;
			return cNew;
		}

		public override object ConvertTo(ITypeDescriptorContext cContext, System.Globalization.CultureInfo cCulture, object oValue, Type cDestType)
		{
			if (cDestType == typeof(string) && oValue is OEIExoLocString)
				return oValue.ToString();
			return base.ConvertTo(cContext, cCulture, oValue, cDestType);
		}
	}
}

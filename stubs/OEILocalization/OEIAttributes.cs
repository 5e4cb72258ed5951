// OEILocalization.OEICategory/OEIDescription: working replacement of the maker's localization library (localized property-grid attributes)
using System;
using System.ComponentModel;

namespace OEILocalization
{
	[AttributeUsage(AttributeTargets.All)]
	public class OEICategoryAttribute : CategoryAttribute
	{
		private Type m_cType;

		public OEICategoryAttribute(Type cType, string sKey) : base(sKey)
		{
			m_cType = cType;
		}

		protected override string GetLocalizedString(string sKey)
		{
			return RMManager.GetString(m_cType, sKey);
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public class OEIDescriptionAttribute : DescriptionAttribute
	{
		private Type m_cType;
		private bool m_bLocalized;

		public OEIDescriptionAttribute(Type cType, string sKey) : base(sKey)
		{
			m_cType = cType;
		}

		public override string Description
		{
			get
			{
				if (!m_bLocalized)
				{
					DescriptionValue = RMManager.GetString(m_cType, DescriptionValue);
					m_bLocalized = true;
				}
				return DescriptionValue;
			}
		}
	}
}

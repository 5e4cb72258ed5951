// OEILocalization.RMManager: working replacement of the maker's localization library (strings from a type's resource set)
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace OEILocalization
{
	public class RMManager
	{
		private static RMManager s_cInstance = new RMManager();
		private Hashtable m_cSets = new Hashtable();

		public static RMManager Instance
		{
			get { return s_cInstance; }
		}

		// The resource set embedded in the type's assembly under the type's full name.
		public RMResourceSet this[Type cType]
		{
			get
			{
				lock (m_cSets)
				{
					RMResourceSet cSet = m_cSets[cType] as RMResourceSet;
					if (cSet == null)
					{
						cSet = new RMResourceSet(new ResourceManager(cType.FullName, cType.Assembly));
						m_cSets[cType] = cSet;
					}
					return cSet;
				}
			}
		}

		public static string GetString(Type cType, string sKey)
		{
			return s_cInstance[cType].GetString(sKey);
		}

		// The name a property grid shows for the property.
		public static string GetLocalizedPropertyName(Type cType, string sProperty)
		{
			PropertyDescriptor cProperty = TypeDescriptor.GetProperties(cType)[sProperty];
			return cProperty != null ? cProperty.DisplayName : sProperty;
		}
	}

	public class RMResourceSet
	{
		private ResourceManager m_cManager;
		private bool m_bMissing;

		public RMResourceSet(ResourceManager cManager)
		{
			m_cManager = cManager;
		}

		// A missing set or key gives the key itself.
		public string GetString(string sKey)
		{
			if (sKey == null)
				return null;
			if (m_bMissing)
				return sKey;
			try
			{
				string sValue = m_cManager.GetString(sKey, CultureInfo.CurrentUICulture);
				return sValue ?? sKey;
			}
			catch (MissingManifestResourceException)
			{
				m_bMissing = true;
				return sKey;
			}
			catch (InvalidOperationException)
			{
				return sKey;
			}
		}
	}
}

// Sound sets (OEIShared.IO.SSF) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OEIShared.Utils;

namespace OEIShared.IO.SSF
{
	public class SSFEntry
	{
		private readonly IResourceEntry m_cResource;

		public SSFEntry(IResourceEntry cResource)
		{
			m_cResource = cResource;
		}

		/// <summary>The sound of the entry (a MissingResourceEntry when no repository holds it), or null for none.</summary>
		public IResourceEntry Resource
		{
			get { return m_cResource; }
		}
	}

	/// <summary>
	/// A sound set in this library's own text layout: UTF-8, one line per entry holding the name of
	/// the entry's sound (an empty line for an entry without sound).
	/// </summary>
	public class SSFFile
	{
		private readonly List<SSFEntry> m_cEntries = new List<SSFEntry>();

		public SSFFile(Stream cStream)
		{
			using (StreamReader cReader = new StreamReader(cStream, Encoding.UTF8))
			{
				string sLine;
				while ((sLine = cReader.ReadLine()) != null)
				{
					string sName = sLine.Trim();
					IResourceEntry cSound = sName.Length == 0 ? null :
						ResourceManager.Instance.GetEntry(new OEIResRef(sName), BWResourceTypes.GetResourceType("wav"));
					m_cEntries.Add(new SSFEntry(cSound));
				}
			}
		}

		public List<SSFEntry> Entries
		{
			get { return m_cEntries; }
		}
	}
}

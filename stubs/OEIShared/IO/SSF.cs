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
		private readonly uint m_nStrRef;

		public SSFEntry(IResourceEntry cResource, uint nStrRef)
		{
			m_cResource = cResource;
			m_nStrRef = nStrRef;
		}

		/// <summary>The sound of the entry (a MissingResourceEntry when no repository holds it), or null for none.</summary>
		public IResourceEntry Resource
		{
			get { return m_cResource; }
		}

		public uint StrRef
		{
			get { return m_nStrRef; }
		}
	}

	/// <summary>
	/// A sound set in this library's own text layout: UTF-8, one line per entry, "sound name TAB string
	/// number" (an empty name for an entry without sound).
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
					string[] saParts = sLine.Split('\t');
					uint nStrRef;
					if (saParts.Length < 2 || !uint.TryParse(saParts[1], out nStrRef))
						nStrRef = OEIExoLocString.InvalidStrRef;
					IResourceEntry cSound = saParts[0].Length == 0 ? null :
						ResourceManager.Instance.GetEntry(new OEIResRef(saParts[0]), BWResourceTypes.GetResourceType("wav"));
					m_cEntries.Add(new SSFEntry(cSound, nStrRef));
				}
			}
		}

		public List<SSFEntry> Entries
		{
			get { return m_cEntries; }
		}
	}
}

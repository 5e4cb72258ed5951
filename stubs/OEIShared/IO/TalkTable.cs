// Talk tables (OEIShared.IO.TalkTable) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OEIShared.Utils;

namespace OEIShared.IO.TalkTable
{
	public class TalkTableEntry
	{
		private readonly string m_sString;

		public TalkTableEntry(string sString)
		{
			m_sString = sString ?? string.Empty;
		}

		public string String
		{
			get { return m_sString; }
		}
	}

	/// <summary>
	/// The game's strings by number. A table is a UTF-8 text file in this library's own layout: one
	/// line per string, "number TAB text", with \n, \t and \\ for line break, tab and backslash.
	/// The main table is dialog.tlk in TalkTableDirectory; a module's custom table lies in its "tlk"
	/// subfolder and answers the numbers that have CustomFlag set. A missing file gives an empty table.
	/// </summary>
	public class TalkTable : IDisposable
	{
		public const uint CustomFlag = 0x01000000;
		private static readonly TalkTable s_cInstance = new TalkTable();
		private Dictionary<uint, string> m_cMain = new Dictionary<uint, string>();
		private Dictionary<uint, string> m_cCustom = new Dictionary<uint, string>();
		private string m_sTalkTableDirectory = string.Empty;
		private BWLanguages.BWLanguage m_eLanguage = BWLanguages.CurrentLanguage;

		private TalkTable()
		{
			OEIExoLocString.s_dTalkTableLookup = delegate(uint nStrRef) { return this[nStrRef].String; };
		}

		public static TalkTable Instance
		{
			get { return s_cInstance; }
		}

		public string TalkTableDirectory
		{
			get { return m_sTalkTableDirectory; }
			set { m_sTalkTableDirectory = value ?? string.Empty; }
		}

		public string CustomTalkTableDirectory
		{
			get { return Path.Combine(m_sTalkTableDirectory, "tlk"); }
		}

		public BWLanguages.BWLanguage Language
		{
			get { return m_eLanguage; }
		}

		public TalkTableEntry this[uint nStrRef]
		{
			get
			{
				string sText;
				Dictionary<uint, string> cTable = (nStrRef & CustomFlag) != 0 ? m_cCustom : m_cMain;
				return new TalkTableEntry(cTable.TryGetValue(nStrRef & ~CustomFlag, out sText) ? sText : string.Empty);
			}
		}

		public TalkTableEntry this[int iStrRef]
		{
			get { return this[unchecked((uint)iStrRef)]; }
		}

		public void Open(BWLanguages.BWLanguage eLanguage)
		{
			m_eLanguage = eLanguage;
			m_cMain = Load(Path.Combine(m_sTalkTableDirectory, "dialog.tlk"));
		}

		/// <summary>Opens the custom table (file name with or without ".tlk") of a module.</summary>
		public void OpenCustom(BWLanguages.BWLanguage eLanguage, string sFileName)
		{
			m_eLanguage = eLanguage;
			if (!Path.HasExtension(sFileName))
				sFileName += ".tlk";
			m_cCustom = Load(Path.Combine(CustomTalkTableDirectory, sFileName));
		}

		public void UnloadCustomTalkFile()
		{
			m_cCustom = new Dictionary<uint, string>();
		}

		public void Dispose()
		{
			m_cMain = new Dictionary<uint, string>();
			UnloadCustomTalkFile();
		}

		private static Dictionary<uint, string> Load(string sPath)
		{
			Dictionary<uint, string> cTable = new Dictionary<uint, string>();
			if (!File.Exists(sPath))
				return cTable;
			foreach (string sLine in File.ReadAllLines(sPath, Encoding.UTF8))
			{
				int iTab = sLine.IndexOf('\t');
				uint nStrRef;
				if (iTab > 0 && uint.TryParse(sLine.Substring(0, iTab), out nStrRef))
					cTable[nStrRef] = Unescape(sLine.Substring(iTab + 1));
			}
			return cTable;
		}

		private static string Unescape(string sValue)
		{
			StringBuilder cResult = new StringBuilder(sValue.Length);
			for (int i = 0; i < sValue.Length; i++)
			{
				if (sValue[i] == '\\' && i + 1 < sValue.Length)
				{
					char c = sValue[++i];
					cResult.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
				}
				else
					cResult.Append(sValue[i]);
			}
			return cResult.ToString();
		}
	}
}

// Tables (OEIShared.IO.TwoDA: TwoDAFile, TwoDAColumn, TwoDAManager, TwoDAReference) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Text;
using OEIShared.Utils;

namespace OEIShared.IO.TwoDA
{
	/// <summary>
	/// A table of named columns, saved in this library's own text layout: UTF-8, one line per row,
	/// cells separated by tabs; the first line holds the column titles; a tab, line break or
	/// backslash inside a cell is written as \t, \n or \\.
	/// </summary>
	public class TwoDAFile
	{
		private readonly TwoDAColumnCollection m_cColumns = new TwoDAColumnCollection();
		private string m_sName = string.Empty;

		public TwoDAFile(Stream cStream, string sName)
		{
			m_sName = sName;
			using (StreamReader cReader = new StreamReader(cStream, Encoding.UTF8))
			{
				string sLine = cReader.ReadLine();
				if (sLine == null)
					return;
				foreach (string sTitle in sLine.Split('\t'))
					m_cColumns.Add(new TwoDAColumn(Unescape(sTitle), this));
				while ((sLine = cReader.ReadLine()) != null)
				{
					string[] saCells = sLine.Split('\t');
					for (int i = 0; i < m_cColumns.Count; i++)
						m_cColumns[i].Add(i < saCells.Length ? Unescape(saCells[i]) : string.Empty);
				}
			}
		}

		/// <summary>File name of the table, with its extension.</summary>
		public string Name
		{
			get { return m_sName; }
		}

		public TwoDAColumnCollection Columns
		{
			get { return m_cColumns; }
		}

		/// <summary>The column with that title, or null.</summary>
		public TwoDAColumn this[string sTitle]
		{
			get { return m_cColumns[sTitle]; }
		}

		public int RowCount
		{
			get
			{
				int iRows = 0;
				foreach (TwoDAColumn cColumn in m_cColumns)
					iRows = Math.Max(iRows, cColumn.Count);
				return iRows;
			}
		}

		public void Save(string sFileName)
		{
			using (StreamWriter cWriter = new StreamWriter(sFileName, false, new UTF8Encoding(false)))
			{
				List<string> cCells = new List<string>();
				foreach (TwoDAColumn cColumn in m_cColumns)
					cCells.Add(Escape(cColumn.Title));
				cWriter.WriteLine(string.Join("\t", cCells));
				for (int iRow = 0; iRow < RowCount; iRow++)
				{
					cCells.Clear();
					foreach (TwoDAColumn cColumn in m_cColumns)
						cCells.Add(Escape(cColumn.LiteralValue(iRow)));
					cWriter.WriteLine(string.Join("\t", cCells));
				}
			}
		}

		private static string Escape(string sValue)
		{
			return (sValue ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "").Replace("\n", "\\n");
		}

		private static string Unescape(string sValue)
		{
			StringBuilder cResult = new StringBuilder(sValue.Length);
			for (int i = 0; i < sValue.Length; i++)
			{
				if (sValue[i] == '\\' && i + 1 < sValue.Length)
				{
					char c = sValue[++i];
					cResult.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else
					cResult.Append(sValue[i]);
			}
			return cResult.ToString();
		}
	}

	public class TwoDAColumnCollection : List<TwoDAColumn>
	{
		/// <summary>The column with that title (any case), or null.</summary>
		public TwoDAColumn this[string sTitle]
		{
			get
			{
				foreach (TwoDAColumn cColumn in this)
				{
					if (string.Compare(cColumn.Title, sTitle, StringComparison.OrdinalIgnoreCase) == 0)
						return cColumn;
				}
				return null;
			}
		}
	}

	/// <summary>One column: its title and one value per row.</summary>
	public class TwoDAColumn
	{
		private readonly string m_sTitle;
		private readonly TwoDAFile m_cFile;
		private readonly List<string> m_cValues = new List<string>();

		public TwoDAColumn(string sTitle, TwoDAFile cFile)
		{
			m_sTitle = sTitle ?? string.Empty;
			m_cFile = cFile;
		}

		public string Title
		{
			get { return m_sTitle; }
		}

		public int Count
		{
			get { return m_cValues.Count; }
		}

		public void Add(string sValue)
		{
			m_cValues.Add(sValue ?? string.Empty);
		}

		/// <summary>The value as shown: a number that names a talk-table string gives that string.</summary>
		public string this[int iRow]
		{
			get
			{
				string sValue = LiteralValue(iRow);
				uint nStrRef;
				if (sValue.Length > 0 && uint.TryParse(sValue, out nStrRef))
				{
					string sText = TalkTable.TalkTable.Instance[nStrRef].String;
					if (sText.Length > 0)
						return sText;
				}
				return sValue;
			}
		}

		/// <summary>The value as stored; empty outside the rows.</summary>
		public string LiteralValue(int iRow)
		{
			return IsLiteralValueValid(iRow) ? m_cValues[iRow] : string.Empty;
		}

		public bool IsLiteralValueValid(int iRow)
		{
			return iRow >= 0 && iRow < m_cValues.Count;
		}

		public bool IsPopulatedValue(int iRow)
		{
			return LiteralValue(iRow).Length > 0;
		}

		public override string ToString()
		{
			return m_sTitle;
		}
	}

	/// <summary>Loads tables by name through the resource manager and keeps them until Clear.</summary>
	public class TwoDAManager
	{
		private static readonly TwoDAManager s_cInstance = new TwoDAManager();
		private readonly Dictionary<string, TwoDAFile> m_cCache = new Dictionary<string, TwoDAFile>(StringComparer.OrdinalIgnoreCase);

		public static TwoDAManager Instance
		{
			get { return s_cInstance; }
		}

		/// <summary>The table of that name (extension optional), or null when no repository holds it.</summary>
		public TwoDAFile Get(string sName)
		{
			if (string.IsNullOrEmpty(sName))
				return null;
			if (sName.EndsWith(".2da", StringComparison.OrdinalIgnoreCase))
				sName = sName.Substring(0, sName.Length - 4);
			lock (m_cCache)
			{
				TwoDAFile cFile;
				if (m_cCache.TryGetValue(sName, out cFile))
					return cFile;
				IResourceEntry cEntry = ResourceManager.Instance == null ? null : ResourceManager.Instance.GetEntry(new OEIResRef(sName), BWResourceTypes.GetResourceType("2da"));
				if (cEntry != null && !(cEntry is MissingResourceEntry))
				{
					try
					{
						cFile = new TwoDAFile(cEntry.GetStream(false), sName + ".2da");
					}
					finally
					{
						cEntry.Release();
					}
					m_cCache[sName] = cFile;
				}
				return cFile;
			}
		}

		public TwoDAFile Get(OEIResRef cResRef)
		{
			return cResRef == null ? null : Get(cResRef.Value);
		}

		public void Clear()
		{
			lock (m_cCache)
				m_cCache.Clear();
		}
	}

	/// <summary>A row of a table; its text is the value of the label column in that row.</summary>
	[Serializable, Editor(typeof(TwoDAUITypeEditor), typeof(UITypeEditor))]
	public class TwoDAReference
	{
		private string m_sTwoDAName;
		private string m_sColumnName;
		private bool m_bAddRowNumber;
		private int m_iRow;

		public TwoDAReference(string sTwoDAName, string sColumnName, bool bAddRowNumber)
			: this(sTwoDAName, sColumnName, bAddRowNumber, 0)
		{
		}

		public TwoDAReference(string sTwoDAName, string sColumnName, bool bAddRowNumber, int iRow)
		{
			m_sTwoDAName = sTwoDAName;
			m_sColumnName = sColumnName;
			m_bAddRowNumber = bAddRowNumber;
			m_iRow = iRow;
		}

		/// <summary>A reference to the table and column of another one (the toolset's table managers), at row 0.</summary>
		public TwoDAReference(TwoDAReference cManager, bool bAddRowNumber)
			: this(cManager.m_sTwoDAName, cManager.m_sColumnName, bAddRowNumber, 0)
		{
		}

		public string TwoDAName
		{
			get { return m_sTwoDAName; }
			set { m_sTwoDAName = value; }
		}

		public string ColumnName
		{
			get { return m_sColumnName; }
		}

		public int Row
		{
			get { return m_iRow; }
			set { m_iRow = value; }
		}

		public byte RowByte
		{
			get { return unchecked((byte)m_iRow); }
			set { m_iRow = value; }
		}

		public ushort RowWORD
		{
			get { return unchecked((ushort)m_iRow); }
			set { m_iRow = value; }
		}

		public uint RowDWORD
		{
			get { return unchecked((uint)m_iRow); }
			set { m_iRow = unchecked((int)value); }
		}

		/// <summary>The stored value of the reference's column in its row.</summary>
		public string Value
		{
			get
			{
				TwoDAColumn cColumn = Column;
				return cColumn == null ? string.Empty : cColumn.LiteralValue(m_iRow);
			}
		}

		/// <summary>True when the table is found and has the row.</summary>
		public bool IsRowValid
		{
			get
			{
				TwoDAFile cFile = TwoDAManager.Instance.Get(m_sTwoDAName);
				return cFile != null && m_iRow >= 0 && m_iRow < cFile.RowCount;
			}
		}

		private TwoDAColumn Column
		{
			get
			{
				TwoDAFile cFile = TwoDAManager.Instance.Get(m_sTwoDAName);
				return cFile == null ? null : cFile.Columns[m_sColumnName];
			}
		}

		public bool Equals(TwoDAReference cOther)
		{
			return !ReferenceEquals(cOther, null) && cOther.m_iRow == m_iRow && string.Compare(cOther.m_sTwoDAName, m_sTwoDAName, true) == 0;
		}

		public override bool Equals(object oOther)
		{
			return Equals(oOther as TwoDAReference);
		}

		public override int GetHashCode()
		{
			return m_iRow;
		}

		/// <summary>The label of the row (with the row number after it when asked for); empty for a row without one.</summary>
		public override string ToString()
		{
			TwoDAColumn cColumn = Column;
			string sLabel = cColumn != null && cColumn.IsPopulatedValue(m_iRow) ? cColumn[m_iRow] : string.Empty;
			if (m_bAddRowNumber && sLabel.Length > 0)
				sLabel += " (" + m_iRow + ")";
			return sLabel;
		}
	}

	/// <summary>A list of rows of one table and column.</summary>
	[Serializable]
	public class TwoDAReferenceCollection : List<TwoDAReference>
	{
		private readonly string m_sTwoDAName;
		private readonly string m_sColumnName;
		private readonly bool m_bAddRowNumber;

		public TwoDAReferenceCollection(string sTwoDAName, string sColumnName, bool bAddRowNumber)
		{
			m_sTwoDAName = sTwoDAName;
			m_sColumnName = sColumnName;
			m_bAddRowNumber = bAddRowNumber;
		}

		public string TwoDAName
		{
			get { return m_sTwoDAName; }
		}

		public string ColumnName
		{
			get { return m_sColumnName; }
		}

		public bool AddRowNumber
		{
			get { return m_bAddRowNumber; }
		}
	}
}

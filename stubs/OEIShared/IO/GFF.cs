// Structured data files (OEIShared.IO.GFF: file, struct, list, field) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OEIShared.Utils;

namespace OEIShared.IO.GFF
{
	public enum GFFFieldType
	{
		Byte,
		Char,
		Word,
		Short,
		Dword,
		Int,
		Dword64,
		Int64,
		Float,
		Double,
		CExoString,
		CResRef,
		CExoLocString,
		Void,
		Struct,
		List,
		VOID = Void,
	}

	/// <summary>
	/// A tree of labelled, typed values saved in this library's own binary layout:
	/// "OGF1", the file type, then the top struct. A struct is its type number, its field count and the
	/// fields; a field is its label, its type byte and its value (strings as length-prefixed UTF-8).
	/// </summary>
	public class GFFFile
	{
		private const string Magic = "OGF1";
		private readonly GFFHeader m_cHeader = new GFFHeader();
		private GFFStruct m_cTopLevelStruct = new GFFStruct();

		public GFFFile()
		{
		}

		public GFFFile(string sFileName)
		{
			using (FileStream cStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				Load(cStream);
		}

		public GFFFile(Stream cStream)
		{
			Load(cStream);
		}

		public GFFHeader FileHeader
		{
			get { return m_cHeader; }
		}

		public GFFStruct TopLevelStruct
		{
			get { return m_cTopLevelStruct; }
		}

		public void Save(string sFileName)
		{
			using (FileStream cStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None))
				Save(cStream);
		}

		/// <summary>Writes the file at the stream's position; the stream stays open.</summary>
		public void Save(Stream cStream)
		{
			using (BinaryWriter cWriter = new BinaryWriter(cStream, Encoding.UTF8, true))
			{
				// This stub saves its own layout: "OGF1", a length-prefixed file type, then nested
				// structs with inline length-prefixed labels and values. The real GFFFile writes
				// the BioWare GFF layout instead: a header with the four-character file type and a
				// "V3.2" version, followed by separate struct, field, label and data tables. Files
				// saved here therefore cannot be read by code that expects real GFF files, and the
				// other way round.
				cWriter.Write(Encoding.ASCII.GetBytes(Magic));
				cWriter.Write(m_cHeader.FileType ?? string.Empty);
				m_cTopLevelStruct.Write(cWriter);
			}
		}

		private void Load(Stream cStream)
		{
			using (BinaryReader cReader = new BinaryReader(cStream, Encoding.UTF8, true))
			{
				// A real GFF file starts with its four-character type (such as "UTC ") and a
				// version rather than "OGF1", so this stub throws InvalidDataException on it. The
				// real GFFFile loads that layout.
				if (Encoding.ASCII.GetString(cReader.ReadBytes(4)) != Magic)
					throw new InvalidDataException("Not a structured data file of this library");
				m_cHeader.FileType = cReader.ReadString();
				m_cTopLevelStruct = GFFStruct.Read(cReader);
			}
		}
	}

	public class GFFHeader
	{
		private string m_sFileType = string.Empty;

		/// <summary>The kind of file, four characters (a shorter type is padded with blanks).</summary>
		public string FileType
		{
			get { return m_sFileType; }
			set { m_sFileType = (value ?? string.Empty).ToUpperInvariant().PadRight(4); }
		}
	}

	public class GFFField
	{
		private readonly string m_sLabel;
		private readonly GFFFieldType m_eType;
		private readonly object m_oValue;

		private GFFField(string sLabel, GFFFieldType eType, object oValue)
		{
			m_sLabel = sLabel ?? string.Empty;
			m_eType = eType;
			m_oValue = oValue;
		}

		public string Label
		{
			get { return m_sLabel; }
		}

		public GFFFieldType Type
		{
			get { return m_eType; }
		}

		/// <summary>The value: a number, string, byte[], OEIResRef, OEIExoLocString, GFFStruct or GFFList.</summary>
		public object Value
		{
			get { return m_oValue; }
		}

		public static GFFField CreateGFFField(string sLabel, byte nValue) { return new GFFField(sLabel, GFFFieldType.Byte, nValue); }
		public static GFFField CreateGFFField(string sLabel, sbyte nValue) { return new GFFField(sLabel, GFFFieldType.Char, nValue); }
		public static GFFField CreateGFFField(string sLabel, bool bValue) { return new GFFField(sLabel, GFFFieldType.Byte, bValue ? (byte)1 : (byte)0); }
		public static GFFField CreateGFFField(string sLabel, ushort nValue) { return new GFFField(sLabel, GFFFieldType.Word, nValue); }
		public static GFFField CreateGFFField(string sLabel, short nValue) { return new GFFField(sLabel, GFFFieldType.Short, nValue); }
		public static GFFField CreateGFFField(string sLabel, uint nValue) { return new GFFField(sLabel, GFFFieldType.Dword, nValue); }
		public static GFFField CreateGFFField(string sLabel, int nValue) { return new GFFField(sLabel, GFFFieldType.Int, nValue); }
		public static GFFField CreateGFFField(string sLabel, ulong nValue) { return new GFFField(sLabel, GFFFieldType.Dword64, nValue); }
		public static GFFField CreateGFFField(string sLabel, long nValue) { return new GFFField(sLabel, GFFFieldType.Int64, nValue); }
		public static GFFField CreateGFFField(string sLabel, float fValue) { return new GFFField(sLabel, GFFFieldType.Float, fValue); }
		public static GFFField CreateGFFField(string sLabel, double fValue) { return new GFFField(sLabel, GFFFieldType.Double, fValue); }
		public static GFFField CreateGFFField(string sLabel, string sValue) { return new GFFField(sLabel, GFFFieldType.CExoString, sValue ?? string.Empty); }
		public static GFFField CreateGFFField(string sLabel, OEIExoString cValue) { return new GFFField(sLabel, GFFFieldType.CExoString, cValue == null ? string.Empty : cValue.Value); }
		public static GFFField CreateGFFField(string sLabel, OEIResRef cValue) { return new GFFField(sLabel, GFFFieldType.CResRef, new OEIResRef(cValue == null ? string.Empty : cValue.Value)); }
		public static GFFField CreateGFFField(string sLabel, OEIExoLocString cValue) { return new GFFField(sLabel, GFFFieldType.CExoLocString, cValue == null ? new OEIExoLocString() : (OEIExoLocString)cValue.Clone()); }
		public static GFFField CreateGFFField(string sLabel, byte[] aValue) { return new GFFField(sLabel, GFFFieldType.Void, aValue ?? new byte[0]); }
		public static GFFField CreateGFFField(string sLabel, GFFStruct cValue) { return new GFFField(sLabel, GFFFieldType.Struct, cValue ?? new GFFStruct()); }
		public static GFFField CreateGFFField(string sLabel, GFFList cValue) { return new GFFField(sLabel, GFFFieldType.List, cValue ?? new GFFList()); }

		/// <summary>Picks the field type from the value's run-time type (enums by their underlying type).</summary>
		public static GFFField CreateGFFField(string sLabel, object oValue)
		{
			if (oValue is Enum)
				oValue = Convert.ChangeType(oValue, Enum.GetUnderlyingType(oValue.GetType()));
			if (oValue is byte) return CreateGFFField(sLabel, (byte)oValue);
			if (oValue is sbyte) return CreateGFFField(sLabel, (sbyte)oValue);
			if (oValue is bool) return CreateGFFField(sLabel, (bool)oValue);
			if (oValue is ushort) return CreateGFFField(sLabel, (ushort)oValue);
			if (oValue is short) return CreateGFFField(sLabel, (short)oValue);
			if (oValue is uint) return CreateGFFField(sLabel, (uint)oValue);
			if (oValue is int) return CreateGFFField(sLabel, (int)oValue);
			if (oValue is ulong) return CreateGFFField(sLabel, (ulong)oValue);
			if (oValue is long) return CreateGFFField(sLabel, (long)oValue);
			if (oValue is float) return CreateGFFField(sLabel, (float)oValue);
			if (oValue is double) return CreateGFFField(sLabel, (double)oValue);
			if (oValue is char) return CreateGFFField(sLabel, (sbyte)(char)oValue);
			if (oValue is OEIExoString) return CreateGFFField(sLabel, (OEIExoString)oValue);
			if (oValue is OEIResRef) return CreateGFFField(sLabel, (OEIResRef)oValue);
			if (oValue is OEIExoLocString) return CreateGFFField(sLabel, (OEIExoLocString)oValue);
			if (oValue is byte[]) return CreateGFFField(sLabel, (byte[])oValue);
			if (oValue is GFFStruct) return CreateGFFField(sLabel, (GFFStruct)oValue);
			if (oValue is GFFList) return CreateGFFField(sLabel, (GFFList)oValue);
			return CreateGFFField(sLabel, oValue == null ? string.Empty : oValue.ToString());
		}

		internal void Write(BinaryWriter cWriter)
		{
			cWriter.Write(m_sLabel);
			cWriter.Write((byte)m_eType);
			switch (m_eType)
			{
				case GFFFieldType.Byte: cWriter.Write((byte)m_oValue); break;
				case GFFFieldType.Char: cWriter.Write((sbyte)m_oValue); break;
				case GFFFieldType.Word: cWriter.Write((ushort)m_oValue); break;
				case GFFFieldType.Short: cWriter.Write((short)m_oValue); break;
				case GFFFieldType.Dword: cWriter.Write((uint)m_oValue); break;
				case GFFFieldType.Int: cWriter.Write((int)m_oValue); break;
				case GFFFieldType.Dword64: cWriter.Write((ulong)m_oValue); break;
				case GFFFieldType.Int64: cWriter.Write((long)m_oValue); break;
				case GFFFieldType.Float: cWriter.Write((float)m_oValue); break;
				case GFFFieldType.Double: cWriter.Write((double)m_oValue); break;
				case GFFFieldType.CExoString: cWriter.Write((string)m_oValue); break;
				case GFFFieldType.CResRef: cWriter.Write(((OEIResRef)m_oValue).Value); break;
				case GFFFieldType.CExoLocString:
					OEIExoLocString cLoc = (OEIExoLocString)m_oValue;
					cWriter.Write(cLoc.StrRef);
					cWriter.Write(cLoc.Strings.Count);
					foreach (OEIExoString cString in cLoc.Strings)
					{
						cWriter.Write((int)cString.Language);
						cWriter.Write((int)cString.Gender);
						cWriter.Write(cString.Value);
					}
					break;
				case GFFFieldType.Void:
					cWriter.Write(((byte[])m_oValue).Length);
					cWriter.Write((byte[])m_oValue);
					break;
				case GFFFieldType.Struct: ((GFFStruct)m_oValue).Write(cWriter); break;
				case GFFFieldType.List:
					cWriter.Write(((GFFList)m_oValue).StructList.Count);
					foreach (GFFStruct cStruct in ((GFFList)m_oValue).StructList)
						cStruct.Write(cWriter);
					break;
			}
		}

		internal static GFFField Read(BinaryReader cReader)
		{
			string sLabel = cReader.ReadString();
			GFFFieldType eType = (GFFFieldType)cReader.ReadByte();
			object oValue;
			switch (eType)
			{
				case GFFFieldType.Byte: oValue = cReader.ReadByte(); break;
				case GFFFieldType.Char: oValue = cReader.ReadSByte(); break;
				case GFFFieldType.Word: oValue = cReader.ReadUInt16(); break;
				case GFFFieldType.Short: oValue = cReader.ReadInt16(); break;
				case GFFFieldType.Dword: oValue = cReader.ReadUInt32(); break;
				case GFFFieldType.Int: oValue = cReader.ReadInt32(); break;
				case GFFFieldType.Dword64: oValue = cReader.ReadUInt64(); break;
				case GFFFieldType.Int64: oValue = cReader.ReadInt64(); break;
				case GFFFieldType.Float: oValue = cReader.ReadSingle(); break;
				case GFFFieldType.Double: oValue = cReader.ReadDouble(); break;
				case GFFFieldType.CExoString: oValue = cReader.ReadString(); break;
				case GFFFieldType.CResRef: oValue = new OEIResRef(cReader.ReadString()); break;
				case GFFFieldType.CExoLocString:
					OEIExoLocString cLoc = new OEIExoLocString();
					cLoc.StrRef = cReader.ReadUInt32();
					for (int i = cReader.ReadInt32(); i > 0; i--)
					{
						BWLanguages.BWLanguage eLanguage = (BWLanguages.BWLanguage)cReader.ReadInt32();
						BWLanguages.Gender eGender = (BWLanguages.Gender)cReader.ReadInt32();
						cLoc.Add(eLanguage, eGender, cReader.ReadString());
					}
					oValue = cLoc;
					break;
				case GFFFieldType.Void: oValue = cReader.ReadBytes(cReader.ReadInt32()); break;
				case GFFFieldType.Struct: oValue = GFFStruct.Read(cReader); break;
				case GFFFieldType.List:
					GFFList cList = new GFFList();
					for (int i = cReader.ReadInt32(); i > 0; i--)
						cList.StructList.Add(GFFStruct.Read(cReader));
					oValue = cList;
					break;
				default:
					throw new InvalidDataException("Unknown field type " + (int)eType);
			}
			return new GFFField(sLabel, eType, oValue);
		}
	}

	public class GFFFieldCollection : List<GFFField>
	{
	}

	public class GFFStructCollection : List<GFFStruct>
	{
	}

	public class GFFList
	{
		private readonly GFFStructCollection m_cStructList = new GFFStructCollection();

		public GFFStructCollection StructList
		{
			get { return m_cStructList; }
		}

		public GFFStruct this[int iIndex]
		{
			get { return m_cStructList[iIndex]; }
		}
	}

	/// <summary>A struct: a type number and labelled fields. The Get*Safe readers give the default when a field is missing.</summary>
	public partial class GFFStruct
	{
		private uint m_nStructType;
		private readonly GFFFieldCollection m_cFields = new GFFFieldCollection();

		public uint StructType
		{
			get { return m_nStructType; }
			set { m_nStructType = value; }
		}

		public GFFFieldCollection Fields
		{
			get { return m_cFields; }
		}

		/// <summary>The field with that label, or null.</summary>
		public GFFField this[string sLabel]
		{
			get
			{
				foreach (GFFField cField in m_cFields)
				{
					if (cField.Label == sLabel)
						return cField;
				}
				return null;
			}
		}

		public bool Contains(string sLabel)
		{
			return this[sLabel] != null;
		}

		/// <summary>The field with that label, or an empty string field when there is none.</summary>
		public GFFField GetFieldSafe(string sLabel)
		{
			return this[sLabel] ?? GFFField.CreateGFFField(sLabel, string.Empty);
		}

		public object GetValueSafe(string sLabel, object oDefault)
		{
			GFFField cField = this[sLabel];
			return cField == null ? oDefault : cField.Value;
		}

		// Numbers are converted from whatever number type the field holds (wrapping like a C cast).
		private long GetInteger(string sLabel, long lDefault)
		{
			GFFField cField = this[sLabel];
			if (cField == null)
				return lDefault;
			object oValue = cField.Value;
			if (oValue is ulong)
				return unchecked((long)(ulong)oValue);
			if (oValue is float || oValue is double)
				return (long)Convert.ToDouble(oValue);
			if (oValue is string)
			{
				long lParsed;
				return long.TryParse((string)oValue, out lParsed) ? lParsed : lDefault;
			}
			return oValue is IConvertible ? Convert.ToInt64(oValue) : lDefault;
		}

		public byte GetByteSafe(string sLabel) { return GetByteSafe(sLabel, 0); }
		public byte GetByteSafe(string sLabel, byte nDefault) { return unchecked((byte)GetInteger(sLabel, nDefault)); }
		public byte GetByteSafe(string sLabel, int nDefault) { return unchecked((byte)GetInteger(sLabel, nDefault)); }
		public short GetShortSafe(string sLabel) { return GetShortSafe(sLabel, 0); }
		public short GetShortSafe(string sLabel, short nDefault) { return unchecked((short)GetInteger(sLabel, nDefault)); }
		public short GetShortSafe(string sLabel, int nDefault) { return unchecked((short)GetInteger(sLabel, nDefault)); }
		public ushort GetWordSafe(string sLabel) { return GetWordSafe(sLabel, 0); }
		public ushort GetWordSafe(string sLabel, ushort nDefault) { return unchecked((ushort)GetInteger(sLabel, nDefault)); }
		public ushort GetWordSafe(string sLabel, int nDefault) { return unchecked((ushort)GetInteger(sLabel, nDefault)); }
		public int GetIntSafe(string sLabel) { return GetIntSafe(sLabel, 0); }
		public int GetIntSafe(string sLabel, int nDefault) { return unchecked((int)GetInteger(sLabel, nDefault)); }
		public uint GetDwordSafe(string sLabel) { return GetDwordSafe(sLabel, 0u); }
		public uint GetDwordSafe(string sLabel, uint nDefault) { return unchecked((uint)GetInteger(sLabel, nDefault)); }
		public uint GetDwordSafe(string sLabel, int nDefault) { return unchecked((uint)GetInteger(sLabel, nDefault)); }

		public float GetFloatSafe(string sLabel) { return GetFloatSafe(sLabel, 0f); }
		public float GetFloatSafe(string sLabel, int nDefault) { return GetFloatSafe(sLabel, (float)nDefault); }

		public float GetFloatSafe(string sLabel, float fDefault)
		{
			GFFField cField = this[sLabel];
			if (cField == null || cField.Value is string || !(cField.Value is IConvertible))
				return fDefault;
			return Convert.ToSingle(cField.Value);
		}

		public string GetStringSafe(string sLabel)
		{
			GFFField cField = this[sLabel];
			if (cField == null)
				return string.Empty;
			if (cField.Value is OEIExoLocString)
				return ((OEIExoLocString)cField.Value)[BWLanguages.CurrentLanguage];
			return cField.Value is GFFStruct || cField.Value is GFFList || cField.Value is byte[] ? string.Empty : Convert.ToString(cField.Value);
		}

		public OEIExoString GetExoStringSafe(string sLabel)
		{
			return new OEIExoString(GetStringSafe(sLabel));
		}

		/// <summary>A copy of the stored localized string, or an empty one.</summary>
		public OEIExoLocString GetExoLocStringSafe(string sLabel)
		{
			GFFField cField = this[sLabel];
			if (cField != null && cField.Value is OEIExoLocString)
				return (OEIExoLocString)((OEIExoLocString)cField.Value).Clone();
			OEIExoLocString cResult = new OEIExoLocString();
			if (cField != null && cField.Value is string)
				cResult[BWLanguages.CurrentLanguage] = (string)cField.Value;
			return cResult;
		}

		public OEIResRef GetResRefSafe(string sLabel)
		{
			GFFField cField = this[sLabel];
			if (cField == null)
				return new OEIResRef();
			OEIResRef cResRef = cField.Value as OEIResRef;
			return new OEIResRef(cResRef != null ? cResRef.Value : GetStringSafe(sLabel));
		}

		public GFFStruct GetStructSafe(string sLabel)
		{
			GFFField cField = this[sLabel];
			return cField != null && cField.Value is GFFStruct ? (GFFStruct)cField.Value : new GFFStruct();
		}

		public GFFList GetListSafe(string sLabel)
		{
			GFFField cField = this[sLabel];
			return cField != null && cField.Value is GFFList ? (GFFList)cField.Value : new GFFList();
		}

		public byte[] GetVoidDataSafe(string sLabel, byte[] aDefault)
		{
			GFFField cField = this[sLabel];
			return cField != null && cField.Value is byte[] ? (byte[])cField.Value : aDefault;
		}

		internal void Write(BinaryWriter cWriter)
		{
			cWriter.Write(m_nStructType);
			cWriter.Write(m_cFields.Count);
			foreach (GFFField cField in m_cFields)
				cField.Write(cWriter);
		}

		internal static GFFStruct Read(BinaryReader cReader)
		{
			GFFStruct cStruct = new GFFStruct();
			cStruct.m_nStructType = cReader.ReadUInt32();
			for (int i = cReader.ReadInt32(); i > 0; i--)
				cStruct.m_cFields.Add(GFFField.Read(cReader));
			return cStruct;
		}
	}
}

// Resource archives (OEIShared.IO.ERF: ERFFile, ERFResource) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OEIShared.Utils;

namespace OEIShared.IO.ERF
{
	/// <summary>
	/// An archive of resources in this library's own layout: "OERF", the file type, the description
	/// (talk-table reference, then language/gender/text triples), the count of resources, then for each
	/// resource its name, type number, size and data.
	/// </summary>
	public class ERFFile : IDisposable
	{
		private const string Magic = "OERF";
		private readonly ERFHeader m_cHeader = new ERFHeader();
		private readonly ERFResourceCollection m_cResources = new ERFResourceCollection();
		private OEIExoLocString m_cDescription = new OEIExoLocString();
		private string m_sFileName;

		public ERFFile()
		{
		}

		/// <summary>Reads the table of an archive; with bLoadData the data of every resource is read at once.</summary>
		public ERFFile(string sFileName, bool bLoadData)
		{
			m_sFileName = sFileName;
			using (FileStream cStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (BinaryReader cReader = new BinaryReader(cStream, Encoding.UTF8))
			{
				if (Encoding.ASCII.GetString(cReader.ReadBytes(4)) != Magic)
					throw new InvalidDataException("Not an archive of this library: " + sFileName);
				m_cHeader.FileType = cReader.ReadString();
				m_cDescription.StrRef = cReader.ReadUInt32();
				for (int i = cReader.ReadInt32(); i > 0; i--)
				{
					BWLanguages.BWLanguage eLanguage = (BWLanguages.BWLanguage)cReader.ReadInt32();
					BWLanguages.Gender eGender = (BWLanguages.Gender)cReader.ReadInt32();
					m_cDescription.Add(eLanguage, eGender, cReader.ReadString());
				}
				for (int i = cReader.ReadInt32(); i > 0; i--)
				{
					ERFResource cResource = new ERFResource();
					cResource.File = this;
					cResource.ResRef.Value = cReader.ReadString();
					cResource.ResourceType = cReader.ReadUInt16();
					cResource.ResourceSize = cReader.ReadUInt32();
					cResource.Offset = cStream.Position;
					if (bLoadData)
						cResource.Data = cReader.ReadBytes((int)cResource.ResourceSize);
					else
						cStream.Seek(cResource.ResourceSize, SeekOrigin.Current);
					m_cResources.Add(cResource);
				}
			}
		}

		public ERFHeader FileHeader
		{
			get { return m_cHeader; }
		}

		public ERFResourceCollection Resources
		{
			get { return m_cResources; }
		}

		internal string FileName
		{
			get { return m_sFileName; }
		}

		public void SetDescriptions(OEIExoLocString cDescription)
		{
			m_cDescription = cDescription == null ? new OEIExoLocString() : (OEIExoLocString)cDescription.Clone();
		}

		/// <summary>Writes the archive; each resource's data comes from memory or from its DiskFilename.</summary>
		public void Save(string sFileName)
		{
			List<byte[]> cData = new List<byte[]>();
			foreach (ERFResource cResource in m_cResources)
				cData.Add(cResource.GetData());

			using (FileStream cStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None))
			using (BinaryWriter cWriter = new BinaryWriter(cStream, Encoding.UTF8))
			{
				cWriter.Write(Encoding.ASCII.GetBytes(Magic));
				cWriter.Write(m_cHeader.FileType);
				cWriter.Write(m_cDescription.StrRef);
				cWriter.Write(m_cDescription.Strings.Count);
				foreach (OEIExoString cString in m_cDescription.Strings)
				{
					cWriter.Write((int)cString.Language);
					cWriter.Write((int)cString.Gender);
					cWriter.Write(cString.Value);
				}
				cWriter.Write(m_cResources.Count);
				for (int i = 0; i < m_cResources.Count; i++)
				{
					cWriter.Write(m_cResources[i].ResRef.Value);
					cWriter.Write(m_cResources[i].ResourceType);
					cWriter.Write((uint)cData[i].Length);
					cWriter.Write(cData[i]);
				}
			}
		}

		public void Dispose()
		{
			foreach (ERFResource cResource in m_cResources)
				cResource.Data = null;
		}
	}

	public class ERFHeader
	{
		private string m_sFileType = "ERF ";

		public string FileType
		{
			get { return m_sFileType; }
			set { m_sFileType = (value ?? string.Empty).ToUpperInvariant().PadRight(4); }
		}
	}

	public class ERFResourceCollection : List<ERFResource>
	{
	}

	public class ERFResource
	{
		private OEIResRef m_cResRef = new OEIResRef();
		private ushort m_nResourceType = BWResourceTypes.Invalid;
		private uint m_nResourceSize;
		private string m_sDiskFilename;
		private ERFFile m_cFile;
		internal long Offset;
		internal byte[] Data;

		public OEIResRef ResRef
		{
			get { return m_cResRef; }
			set { m_cResRef = value ?? new OEIResRef(); }
		}

		public ushort ResourceType
		{
			get { return m_nResourceType; }
			set { m_nResourceType = value; }
		}

		public string Extension
		{
			get { return BWResourceTypes.GetFileExtension(m_nResourceType); }
		}

		public uint ResourceSize
		{
			get { return m_nResourceSize; }
			set { m_nResourceSize = value; }
		}

		/// <summary>A file on disk holding the data to be written when the archive is saved; its name gives the resref and type.</summary>
		public string DiskFilename
		{
			get { return m_sDiskFilename; }
			set
			{
				m_sDiskFilename = value;
				m_cResRef.Value = Path.GetFileNameWithoutExtension(value);
				m_nResourceType = BWResourceTypes.GetResourceType(Path.GetExtension(value));
			}
		}

		public ERFFile File
		{
			get { return m_cFile; }
			set { m_cFile = value; }
		}

		/// <summary>The data: held in memory, else read from DiskFilename, else from the archive it was read from.</summary>
		public byte[] GetData()
		{
			if (Data != null)
				return Data;
			if (!string.IsNullOrEmpty(m_sDiskFilename))
				return System.IO.File.ReadAllBytes(m_sDiskFilename);
			if (m_cFile != null && m_cFile.FileName != null)
			{
				using (FileStream cStream = new FileStream(m_cFile.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					byte[] aData = new byte[m_nResourceSize];
					cStream.Position = Offset;
					int iRead = 0;
					while (iRead < aData.Length)
					{
						int n = cStream.Read(aData, iRead, aData.Length - iRead);
						if (n <= 0)
							break;
						iRead += n;
					}
					return aData;
				}
			}
			return new byte[0];
		}

		/// <summary>Writes the resource's data to a file.</summary>
		public void SaveData(string sFileName)
		{
			System.IO.File.WriteAllBytes(sFileName, GetData());
		}
	}
}

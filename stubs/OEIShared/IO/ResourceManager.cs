// ResourceManager, hak paks, IO exceptions and serialization interfaces — working replacement of the maker's IO library
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using OEIShared.Utils;

namespace OEIShared.IO
{
	[Flags]
	public enum ResourceSearchRestriction
	{
		Directory = 0x01,
		Zip = 0x02,
		Hak = 0x04,
		TemporaryErfs = 0x08,
		Custom = 0x10,
		FileName = 0x20,
		All = 0x3F,
	}

	/// <summary>
	/// The one place resources are looked up: repositories added later override those added earlier.
	/// The game's install folder (BaseDirectory) comes from the environment variable NWN2_BASE_DIRECTORY,
	/// else from the appSettings key BaseDirectory of the program's .config, else the program's folder.
	/// </summary>
	public abstract class ResourceManager
	{
		private static ResourceManager s_cInstance;
		private readonly ResourceRepositoryCollection m_cRepositories = new ResourceRepositoryCollection();

		protected ResourceManager()
		{
			s_cInstance = this;
		}

		public static ResourceManager Instance
		{
			get { return s_cInstance; }
		}

		public ResourceRepositoryCollection Repositories
		{
			get { return m_cRepositories; }
		}

		public string BaseDirectory
		{
			get
			{
				string sDir = Environment.GetEnvironmentVariable("NWN2_BASE_DIRECTORY");
				if (string.IsNullOrEmpty(sDir))
					sDir = ConfigurationManager.AppSettings["BaseDirectory"];
				if (string.IsNullOrEmpty(sDir))
				{
					Assembly cExe = Assembly.GetEntryAssembly();
					sDir = cExe != null ? Path.GetDirectoryName(cExe.Location) : AppDomain.CurrentDomain.BaseDirectory;
				}
				return Path.GetFullPath(sDir);
			}
		}

		public abstract void LoadStandardResources();

		public abstract void UnloadStandardResources();

		public void AddRepository(IResourceRepository cRepository)
		{
			lock (m_cRepositories.SyncRoot)
			{
				if (cRepository != null && !m_cRepositories.Contains(cRepository))
					m_cRepositories.Add(cRepository);
			}
		}

		public void RemoveRepository(IResourceRepository cRepository)
		{
			lock (m_cRepositories.SyncRoot)
				m_cRepositories.Remove(cRepository);
		}

		/// <summary>A repository by its name (full path), or by the file name without extension (hak paks).</summary>
		public IResourceRepository GetRepositoryByName(string sName)
		{
			lock (m_cRepositories.SyncRoot)
			{
				foreach (IResourceRepository cRepository in m_cRepositories)
				{
					if (string.Compare(cRepository.Name, sName, true) == 0 ||
						string.Compare(Path.GetFileNameWithoutExtension(cRepository.Name), sName, true) == 0)
						return cRepository;
				}
			}
			return null;
		}

		/// <summary>The entry of the repository added last that holds it; else a MissingResourceEntry.</summary>
		public IResourceEntry GetEntry(OEIResRef cResRef, ushort nType)
		{
			cResRef = cResRef ?? new OEIResRef();
			lock (m_cRepositories.SyncRoot)
			{
				for (int i = m_cRepositories.Count - 1; i >= 0; i--)
				{
					IResourceEntry cEntry = m_cRepositories[i].FindResource(cResRef, nType);
					if (cEntry != null)
						return cEntry;
				}
			}
			return new MissingResourceEntry(cResRef, nType);
		}

		public bool Exists(OEIResRef cResRef, ushort nType)
		{
			return !(GetEntry(cResRef, nType) is MissingResourceEntry);
		}

		public bool Exists(string sResRef, ushort nType)
		{
			return Exists(new OEIResRef(sResRef), nType);
		}

		/// <summary>Entries of a type whose name, with or without extension, matches the pattern (one per name, as GetEntry finds it).</summary>
		public OEIGenericCollectionWithEvents<IResourceEntry> FindEntriesByRegex(Regex cPattern, ushort nType)
		{
			OEIGenericCollectionWithEvents<IResourceEntry> cResult = new OEIGenericCollectionWithEvents<IResourceEntry>();
			foreach (IResourceEntry cEntry in FindEntriesByType(nType, ResourceSearchRestriction.All))
			{
				if (cPattern.IsMatch(cEntry.ResRef.Value) || cPattern.IsMatch(cEntry.FullName))
					cResult.Add(cEntry);
			}
			return cResult;
		}

		public OEIGenericCollectionWithEvents<IResourceEntry> FindEntriesByType(ushort nType)
		{
			return FindEntriesByType(nType, ResourceSearchRestriction.All);
		}

		/// <summary>One entry per name (the one that wins the override order) from the repositories the restriction allows.</summary>
		public OEIGenericCollectionWithEvents<IResourceEntry> FindEntriesByType(ushort nType, ResourceSearchRestriction eRestriction)
		{
			OEIGenericCollectionWithEvents<IResourceEntry> cResult = new OEIGenericCollectionWithEvents<IResourceEntry>();
			HashSet<string> cSeen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			lock (m_cRepositories.SyncRoot)
			{
				for (int i = m_cRepositories.Count - 1; i >= 0; i--)
				{
					IResourceRepository cRepository = m_cRepositories[i];
					ResourceSearchRestriction eKind = cRepository is ERFResourceRepository ? ResourceSearchRestriction.Hak :
						cRepository is ZIPResourceRepository ? ResourceSearchRestriction.Zip : ResourceSearchRestriction.Directory;
					if ((eRestriction & eKind) == 0)
						continue;
					foreach (IResourceEntry cEntry in cRepository.FindResourcesByType(nType))
					{
						if (cSeen.Add(cEntry.ResRef.Value))
							cResult.Add(cEntry);
					}
				}
			}
			return cResult;
		}
	}

	[Serializable]
	public class HakPak
	{
		private string m_sFileName = string.Empty;

		/// <summary>The pak's name without folder and extension.</summary>
		public string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value; }
		}

		public override string ToString()
		{
			return m_sFileName;
		}
	}

	[Serializable]
	public class HakPakCollection : CollectionBase
	{
		public HakPak this[int iIndex]
		{
			get { return (HakPak)List[iIndex]; }
			set { List[iIndex] = value; }
		}

		public int Add(HakPak cHakPak)
		{
			return List.Add(cHakPak);
		}

		public int Size()
		{
			return Count;
		}
	}

	public enum OEIIOExceptionCause
	{
		NotImplemented,
		DirectoryNotFound,
	}

	public class OEIIOException : IOException
	{
		public OEIIOException(OEIIOExceptionCause eCause)
			: base(eCause.ToString())
		{
		}
	}

	/// <summary>Progress of a structured-data conversion reported by the renderer.</summary>
	public enum ConvertGFFProgress
	{
		IN_PROGRESS,
		COMPLETE,
	}

	/// <summary>Objects that save to and load from files and streams.</summary>
	public interface IOEISerializable
	{
		void OEISerialize(string sFilename);
		void OEISerialize(Stream cStream);
		void OEIUnserialize(string sFilename);
		void OEIUnserialize(Stream cStream);
	}

	/// <summary>Objects that save themselves as XML.</summary>
	public interface IOEIXmlSerializable
	{
		void XmlSerialize(string sFilename);
	}
}

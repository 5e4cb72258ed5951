// Resource repositories (directory, ERF/hak, zip) and their collection — working replacement of the maker's IO library
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using OEIShared.IO.ERF;
using OEIShared.Utils;

namespace OEIShared.IO
{
	public interface IResourceRepository : IDisposable
	{
		string Name { get; }
		ResourceEntryCollection Resources { get; }
		IResourceEntry FindResource(OEIResRef cResRef, ushort nType);
		OEIGenericCollectionWithEvents<IResourceEntry> FindResourcesByType(ushort nType);
		IResourceEntry CreateResource(OEIResRef cResRef, ushort nType);
		IResourceEntry CreateResource(string sResRef, ushort nType);
		OEIResRef GetTempResRef(OEIResRef cBase, ushort nType);
		IResourceEntry CopyResource(IResourceEntry cSource);
		IResourceEntry CopyResource(IResourceEntry cSource, OEIResRef cNewResRef);
	}

	/// <summary>Common part of the repositories: a named list of entries found by name and type.</summary>
	public abstract class ResourceRepository : IResourceRepository
	{
		private readonly ResourceEntryCollection m_cResources = new ResourceEntryCollection();
		protected string m_sName;

		public virtual string Name
		{
			get { return m_sName; }
		}

		public ResourceEntryCollection Resources
		{
			get { return m_cResources; }
		}

		/// <summary>The entry of that name and type, or null when this repository has none.</summary>
		public IResourceEntry FindResource(OEIResRef cResRef, ushort nType)
		{
			return cResRef == null ? null : m_cResources.Find(cResRef.Value, nType);
		}

		public OEIGenericCollectionWithEvents<IResourceEntry> FindResourcesByType(ushort nType)
		{
			OEIGenericCollectionWithEvents<IResourceEntry> cResult = new OEIGenericCollectionWithEvents<IResourceEntry>();
			foreach (IResourceEntry cEntry in m_cResources)
			{
				if (cEntry.ResourceType == nType)
					cResult.Add(cEntry);
			}
			return cResult;
		}

		/// <summary>Returns the entry of that name and type, adding a new (still empty) one when there is none.</summary>
		public IResourceEntry CreateResource(OEIResRef cResRef, ushort nType)
		{
			IResourceEntry cEntry = FindResource(cResRef, nType);
			if (cEntry == null)
			{
				cEntry = NewEntry(cResRef ?? new OEIResRef(), nType);
				m_cResources.Add(cEntry);
			}
			return cEntry;
		}

		public IResourceEntry CreateResource(string sResRef, ushort nType)
		{
			return CreateResource(new OEIResRef(sResRef), nType);
		}

		/// <summary>A name made from the given one and a number that no resource of that type here uses.</summary>
		public OEIResRef GetTempResRef(OEIResRef cBase, ushort nType)
		{
			string sBase = cBase == null ? string.Empty : cBase.Value.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			if (sBase.Length == 0 && cBase != null)
				sBase = cBase.Value;
			for (int i = 1; ; i++)
			{
				OEIResRef cResRef = new OEIResRef(sBase + i.ToString());
				if (FindResource(cResRef, nType) == null)
					return cResRef;
			}
		}

		public IResourceEntry CopyResource(IResourceEntry cSource)
		{
			return CopyResource(cSource, cSource.ResRef);
		}

		/// <summary>Copies the data of an entry from any repository into an entry of this one.</summary>
		public IResourceEntry CopyResource(IResourceEntry cSource, OEIResRef cNewResRef)
		{
			byte[] aData;
			try
			{
				using (Stream cIn = cSource.GetStream(false))
				using (MemoryStream cBuffer = new MemoryStream())
				{
					cIn.CopyTo(cBuffer);
					aData = cBuffer.ToArray();
				}
			}
			finally
			{
				cSource.Release();
			}
			IResourceEntry cTarget = CreateResource(cNewResRef, cSource.ResourceType);
			try
			{
				using (Stream cOut = cTarget.GetStream(true))
					cOut.Write(aData, 0, aData.Length);
			}
			finally
			{
				cTarget.Release();
			}
			return cTarget;
		}

		protected abstract IResourceEntry NewEntry(OEIResRef cResRef, ushort nType);

		/// <summary>Closes every stream still open on this repository's entries.</summary>
		public virtual void Dispose()
		{
			foreach (IResourceEntry cEntry in m_cResources)
			{
				ResourceEntry cBase = cEntry as ResourceEntry;
				if (cBase != null)
					cBase.CloseStreams();
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>The files of one folder (not its subfolders), listed when the repository is made.</summary>
	public class DirectoryResourceRepository : ResourceRepository
	{
		public DirectoryResourceRepository(string sDirectory)
		{
			m_sName = Path.GetFullPath(sDirectory);
			if (Directory.Exists(m_sName))
			{
				foreach (string sFile in Directory.GetFiles(m_sName))
					Resources.Add(new DirectoryResourceEntry(Path.GetFileName(sFile), this));
			}
		}

		/// <summary>The folder; setting it points the repository at the folder's new place (after a move).</summary>
		public string DirectoryName
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		/// <summary>This repository followed by one repository for each subfolder, at any depth.</summary>
		public ResourceRepositoryCollection GetRecursiveRepositories()
		{
			ResourceRepositoryCollection cResult = new ResourceRepositoryCollection(this);
			if (Directory.Exists(m_sName))
			{
				foreach (string sDir in Directory.GetDirectories(m_sName))
				{
					foreach (IResourceRepository cRepository in new DirectoryResourceRepository(sDir).GetRecursiveRepositories())
						cResult.Add(cRepository);
				}
			}
			return cResult;
		}

		protected override IResourceEntry NewEntry(OEIResRef cResRef, ushort nType)
		{
			return new DirectoryResourceEntry(cResRef, nType, this);
		}
	}

	/// <summary>An ERF archive (hak pak, module file) read from disk; written entries live in memory.</summary>
	public class ERFResourceRepository : ResourceRepository
	{
		public ERFResourceRepository(string sFileName)
		{
			m_sName = Path.GetFullPath(sFileName);
			using (ERFFile cFile = new ERFFile(m_sName, false))
			{
				foreach (ERFResource cResource in cFile.Resources)
				{
					ERFResource cLocal = cResource;
					Resources.Add(new ArchiveResourceEntry(cResource.ResRef, cResource.ResourceType, this, cLocal.GetData, null));
				}
			}
		}

		protected override IResourceEntry NewEntry(OEIResRef cResRef, ushort nType)
		{
			return new ArchiveResourceEntry(cResRef, nType, this, null, new byte[0]);
		}
	}

	/// <summary>A zip archive read from disk (folders inside are flattened); written entries live in memory.</summary>
	public class ZIPResourceRepository : ResourceRepository
	{
		private ZipFile m_cZip;

		public ZIPResourceRepository(string sFileName)
		{
			m_sName = Path.GetFullPath(sFileName);
			m_cZip = new ZipFile(m_sName);
			foreach (ZipEntry cZipEntry in m_cZip)
			{
				if (!cZipEntry.IsFile)
					continue;
				ZipEntry cLocal = cZipEntry;
				string sLeaf = Path.GetFileName(cZipEntry.Name);
				Resources.Add(new ArchiveResourceEntry(new OEIResRef(Path.GetFileNameWithoutExtension(sLeaf)),
					BWResourceTypes.GetResourceType(Path.GetExtension(sLeaf)), this, () => ReadEntry(cLocal), null));
			}
		}

		private byte[] ReadEntry(ZipEntry cZipEntry)
		{
			lock (m_cZip)
			{
				using (Stream cIn = m_cZip.GetInputStream(cZipEntry))
				using (MemoryStream cOut = new MemoryStream())
				{
					cIn.CopyTo(cOut);
					return cOut.ToArray();
				}
			}
		}

		protected override IResourceEntry NewEntry(OEIResRef cResRef, ushort nType)
		{
			return new ArchiveResourceEntry(cResRef, nType, this, null, new byte[0]);
		}

		public override void Dispose()
		{
			base.Dispose();
			lock (m_cZip)
				m_cZip.Close();
		}
	}

	public class ResourceRepositoryCollection : OEIGenericCollectionWithEvents<IResourceRepository>
	{
		public ResourceRepositoryCollection()
		{
		}

		public ResourceRepositoryCollection(params IResourceRepository[] aRepositories)
			: base(aRepositories)
		{
		}
	}
}

// Resource entries and entry collections (OEIShared.IO) — working replacement of the maker's IO library
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using OEIShared.Utils;

namespace OEIShared.IO
{
	public delegate void ResourceNameChangedHandler(IResourceEntry cEntry, string sOldName);

	public interface IResourceEntry
	{
		OEIResRef ResRef { get; set; }
		ushort ResourceType { get; set; }
		string FullName { get; }
		IResourceRepository Repository { get; }
		Stream GetStream(bool bWrite);
		void Release();
	}

	/// <summary>
	/// Base of all entries: a name and type in a repository, opened with GetStream and closed with Release.
	/// A deep copy (serialization clone) of an object holding an entry keeps the same entry.
	/// </summary>
	[Serializable]
	public abstract class ResourceEntry : IResourceEntry, ISerializable
	{
		private OEIResRef m_cResRef;
		private ushort m_nResourceType;
		protected IResourceRepository m_cRepository;
		private readonly List<Stream> m_cOpenStreams = new List<Stream>();
		private int m_iRefCount;

		/// <summary>Raised after any entry is renamed.</summary>
		public static event ResourceNameChangedHandler StaticResourceNameChanged;

		protected ResourceEntry(OEIResRef cResRef, ushort nResourceType, IResourceRepository cRepository)
		{
			m_nResourceType = nResourceType;
			m_cRepository = cRepository;
			SetResRef(cResRef == null ? new OEIResRef() : (OEIResRef)cResRef.Clone());
		}

		public static OEIResRef SafeResRef(IResourceEntry cEntry)
		{
			return cEntry == null || cEntry.ResRef == null ? new OEIResRef() : cEntry.ResRef;
		}

		public OEIResRef ResRef
		{
			get { return m_cResRef; }
			set
			{
				string sOld = m_cResRef.Value;
				SetResRef(value == null ? new OEIResRef() : (OEIResRef)value.Clone());
				if (sOld != m_cResRef.Value)
					OnResRefChanged(sOld);
			}
		}

		/// <summary>The type; changing it makes the entry stand for the resource of the same name and the new type.</summary>
		public ushort ResourceType
		{
			get { return m_nResourceType; }
			set
			{
				m_nResourceType = value;
				OnResourceTypeChanged();
			}
		}

		public IResourceRepository Repository
		{
			get { return m_cRepository; }
		}

		public virtual string FullName
		{
			get { return m_cResRef.Value + "." + BWResourceTypes.GetFileExtension(m_nResourceType); }
		}

		public Stream GetStream(bool bWrite)
		{
			Stream cStream = OpenStream(bWrite);
			lock (m_cOpenStreams)
			{
				m_cOpenStreams.Add(cStream);
				m_iRefCount++;
			}
			return cStream;
		}

		/// <summary>Ends one GetStream; the streams are closed when every GetStream has been released.</summary>
		public void Release()
		{
			lock (m_cOpenStreams)
			{
				if (m_iRefCount > 0)
					m_iRefCount--;
				if (m_iRefCount == 0)
					CloseStreams();
			}
		}

		internal void CloseStreams()
		{
			lock (m_cOpenStreams)
			{
				foreach (Stream cStream in m_cOpenStreams)
					cStream.Close();
				m_cOpenStreams.Clear();
				m_iRefCount = 0;
			}
		}

		protected abstract Stream OpenStream(bool bWrite);

		/// <summary>Called after the name changed (also when the ResRef's Value is edited in place).</summary>
		protected virtual void OnResRefChanged(string sOldName)
		{
			ResourceRepository cRepository = m_cRepository as ResourceRepository;
			if (cRepository != null)
				cRepository.Resources.InvalidateIndex();
			ResourceNameChangedHandler dHandler = StaticResourceNameChanged;
			if (dHandler != null)
				dHandler(this, sOldName);
		}

		protected virtual void OnResourceTypeChanged()
		{
			ResourceRepository cRepository = m_cRepository as ResourceRepository;
			if (cRepository != null)
				cRepository.Resources.InvalidateIndex();
		}

		private void SetResRef(OEIResRef cResRef)
		{
			if (m_cResRef != null)
				m_cResRef.ValueChanged -= HandleResRefValueChanged;
			m_cResRef = cResRef;
			m_cResRef.ValueChanged += HandleResRefValueChanged;
			m_sKnownName = m_cResRef.Value;
		}

		[NonSerialized] private string m_sKnownName;

		private void HandleResRefValueChanged(object sender, EventArgs e)
		{
			string sOld = m_sKnownName;
			m_sKnownName = m_cResRef.Value;
			OnResRefChanged(sOld);
		}

		internal string Key
		{
			get { return MakeKey(m_cResRef.Value, m_nResourceType); }
		}

		internal static string MakeKey(string sResRef, ushort nType)
		{
			return (sResRef ?? string.Empty).ToLowerInvariant() + "|" + nType;
		}

		public override bool Equals(object oOther)
		{
			IResourceEntry cOther = oOther as IResourceEntry;
			if (cOther == null)
				return false;
			if (ReferenceEquals(this, cOther))
				return true;
			return cOther.ResourceType == m_nResourceType && m_cResRef.Equals(cOther.ResRef) && Equals(m_cRepository, cOther.Repository);
		}

		public override int GetHashCode()
		{
			return Key.GetHashCode();
		}

		public override string ToString()
		{
			return FullName;
		}

		#region Clone by reference
		private static readonly Dictionary<long, ResourceEntry> s_cLive = new Dictionary<long, ResourceEntry>();
		private static long s_lNextId;
		[NonSerialized] private long m_lId;

		void ISerializable.GetObjectData(SerializationInfo cInfo, StreamingContext cContext)
		{
			lock (s_cLive)
			{
				if (m_lId == 0)
				{
					m_lId = ++s_lNextId;
					s_cLive[m_lId] = this;
				}
			}
			cInfo.SetType(typeof(ResourceEntryReference));
			cInfo.AddValue("Id", m_lId);
		}

		[Serializable]
		private sealed class ResourceEntryReference : ISerializable, IObjectReference
		{
			private readonly long m_lId;

			private ResourceEntryReference(SerializationInfo cInfo, StreamingContext cContext)
			{
				m_lId = cInfo.GetInt64("Id");
			}

			public object GetRealObject(StreamingContext cContext)
			{
				lock (s_cLive)
					return s_cLive[m_lId];
			}

			public void GetObjectData(SerializationInfo cInfo, StreamingContext cContext)
			{
				cInfo.AddValue("Id", m_lId);
			}
		}
		#endregion
	}

	/// <summary>Stands for a resource that no repository holds; it keeps the name and type it was asked for.</summary>
	[Serializable]
	public class MissingResourceEntry : ResourceEntry
	{
		public MissingResourceEntry(OEIResRef cResRef, ushort nResourceType)
			: base(cResRef, nResourceType, null)
		{
		}

		protected override Stream OpenStream(bool bWrite)
		{
			throw new FileNotFoundException("Missing resource", FullName);
		}
	}

	/// <summary>A file in a directory repository.</summary>
	[Serializable]
	public class DirectoryResourceEntry : ResourceEntry
	{
		private string m_sExtension;

		public DirectoryResourceEntry(string sFileName, DirectoryResourceRepository cRepository)
			: base(new OEIResRef(Path.GetFileNameWithoutExtension(sFileName)), BWResourceTypes.GetResourceType(Path.GetExtension(sFileName)), cRepository)
		{
			m_sExtension = Path.GetExtension(sFileName);
		}

		internal DirectoryResourceEntry(OEIResRef cResRef, ushort nType, DirectoryResourceRepository cRepository)
			: base(cResRef, nType, cRepository)
		{
			m_sExtension = "." + BWResourceTypes.GetFileExtension(nType);
		}

		/// <summary>File name without folder, as it stands on disk.</summary>
		public override string FullName
		{
			get { return ResRef.Value + m_sExtension; }
		}

		/// <summary>Full path of the file.</summary>
		public string Filename
		{
			get { return Path.Combine(((DirectoryResourceRepository)m_cRepository).DirectoryName, FullName); }
		}

		protected override Stream OpenStream(bool bWrite)
		{
			if (bWrite)
				return new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
			return new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
		}

		protected override void OnResourceTypeChanged()
		{
			m_sExtension = "." + BWResourceTypes.GetFileExtension(ResourceType);
			base.OnResourceTypeChanged();
		}

		/// <summary>Renaming the entry renames its file.</summary>
		protected override void OnResRefChanged(string sOldName)
		{
			string sDir = ((DirectoryResourceRepository)m_cRepository).DirectoryName;
			string sOldPath = Path.Combine(sDir, sOldName + m_sExtension);
			if (File.Exists(sOldPath) && !File.Exists(Filename))
			{
				CloseStreams();
				File.Move(sOldPath, Filename);
			}
			base.OnResRefChanged(sOldName);
		}
	}

	/// <summary>A resource held in an archive (hak/ERF or zip); it is read on demand and written in memory.</summary>
	[Serializable]
	internal class ArchiveResourceEntry : ResourceEntry
	{
		private readonly Func<byte[]> m_dReader;
		private byte[] m_aData;

		public ArchiveResourceEntry(OEIResRef cResRef, ushort nType, IResourceRepository cRepository, Func<byte[]> dReader, byte[] aData)
			: base(cResRef, nType, cRepository)
		{
			m_dReader = dReader;
			m_aData = aData;
		}

		protected override Stream OpenStream(bool bWrite)
		{
			if (bWrite)
				return new CommitStream(this);
			return new MemoryStream(m_aData ?? m_dReader(), false);
		}

		private sealed class CommitStream : MemoryStream
		{
			private readonly ArchiveResourceEntry m_cEntry;

			public CommitStream(ArchiveResourceEntry cEntry)
			{
				m_cEntry = cEntry;
			}

			protected override void Dispose(bool bDisposing)
			{
				if (CanRead)
					m_cEntry.m_aData = ToArray();
				base.Dispose(bDisposing);
			}
		}
	}

	/// <summary>List of entries with events; repositories look entries up in it by name and type.</summary>
	[Serializable]
	public class ResourceEntryCollection : OEIGenericCollectionWithEvents<IResourceEntry>
	{
		[NonSerialized] private Dictionary<string, IResourceEntry> m_cIndex;

		public ResourceEntryCollection()
		{
		}

		public ResourceEntryCollection(IResourceEntry[] aEntries)
			: base(aEntries)
		{
		}

		/// <summary>Adds each entry of the other collection that this one does not hold yet.</summary>
		public void Merge(ResourceEntryCollection cOther)
		{
			if (cOther == null)
				return;
			foreach (IResourceEntry cEntry in cOther)
			{
				if (!Contains(cEntry))
					Add(cEntry);
			}
		}

		internal IResourceEntry Find(string sResRef, ushort nType)
		{
			Dictionary<string, IResourceEntry> cIndex = m_cIndex;
			if (cIndex == null)
			{
				cIndex = new Dictionary<string, IResourceEntry>();
				foreach (IResourceEntry cEntry in this)
				{
					string sKey = ResourceEntry.MakeKey(cEntry.ResRef.Value, cEntry.ResourceType);
					if (!cIndex.ContainsKey(sKey))
						cIndex[sKey] = cEntry;
				}
				m_cIndex = cIndex;
			}
			IResourceEntry cFound;
			return cIndex.TryGetValue(ResourceEntry.MakeKey(sResRef, nType), out cFound) ? cFound : null;
		}

		internal void InvalidateIndex()
		{
			m_cIndex = null;
		}

		protected override void InsertItem(int iIndex, IResourceEntry cItem)
		{
			m_cIndex = null;
			base.InsertItem(iIndex, cItem);
		}

		protected override void RemoveItem(int iIndex)
		{
			m_cIndex = null;
			base.RemoveItem(iIndex);
		}

		protected override void SetItem(int iIndex, IResourceEntry cItem)
		{
			m_cIndex = null;
			base.SetItem(iIndex, cItem);
		}

		protected override void ClearItems()
		{
			m_cIndex = null;
			base.ClearItems();
		}
	}
}

// OEIShared.Downloader: working replacement of the maker's shared library (content lists and staging folders on this machine; no network)
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.GZip;
using OEIShared.IO;

namespace OEIShared.Downloader
{
	// A place players' clients fetch content from.
	public class DownloadServer
	{
		private string m_sId = Guid.NewGuid().ToString("N").Substring(0, 8);
		private string m_sBaseURL = string.Empty;

		public string Id { get { return m_sId; } set { m_sId = value ?? string.Empty; } }
		public string BaseURL { get { return m_sBaseURL; } set { m_sBaseURL = value ?? string.Empty; } }

		public static bool IsURLValid(string sURL)
		{
			Uri cUri;
			return Uri.TryCreate(sURL, UriKind.Absolute, out cUri) && (cUri.Scheme == Uri.UriSchemeHttp || cUri.Scheme == Uri.UriSchemeHttps || cUri.Scheme == Uri.UriSchemeFtp);
		}

		public override string ToString()
		{
			return m_sId + " (" + m_sBaseURL + ")";
		}
	}

	public class DownloadServerList
	{
		private List<DownloadServer> m_cServers = new List<DownloadServer>();
		private string m_sDefaultServerId = string.Empty;

		// The server used when a resource names none; the first server when not set.
		public string DefaultServerId
		{
			get { return m_sDefaultServerId.Length == 0 && m_cServers.Count > 0 ? m_cServers[0].Id : m_sDefaultServerId; }
			set { m_sDefaultServerId = value ?? string.Empty; }
		}

		public List<DownloadServer> GetServerList()
		{
			return new List<DownloadServer>(m_cServers);
		}

		public DownloadServer getServerById(string sId)
		{
			return m_cServers.Find(delegate(DownloadServer c) { return string.Compare(c.Id, sId, StringComparison.OrdinalIgnoreCase) == 0; });
		}

		public void AddServer(DownloadServer cServer)
		{
			m_cServers.Add(cServer);
		}

		public void RemoveServer(DownloadServer cServer)
		{
			m_cServers.Remove(cServer);
		}

		internal void Clear()
		{
			m_cServers.Clear();
			m_sDefaultServerId = string.Empty;
		}
	}

	// A file players need, as recorded in a module's or campaign's content list.
	public class DownloadableResource
	{
		public enum Status { New, Changed, Unchanged, Deleted, Missing }
		public enum FileType { WorldFile, Texture, Hak, Music, Misc }

		private List<string> m_cServerIds = new List<string>();

		public string Name = string.Empty;
		public string FilePath = string.Empty;
		public FileType Type;
		public long Size;
		public DateTime LastWriteTime;
		public DateTime StagedTime;
		public Status ScanStatus = Status.Deleted;
		public bool Module;

		public bool Critical { get; set; }
		public bool Excluded { get; set; }
		public string URLOverride { get; set; }

		public List<string> GetServerIds()
		{
			return new List<string>(m_cServerIds);
		}

		// Drops the servers; with a server list given, every server of it is used.
		public void ResetServers(DownloadServerList cServers)
		{
			m_cServerIds.Clear();
			if (cServers != null)
			{
				foreach (DownloadServer cServer in cServers.GetServerList())
					m_cServerIds.Add(cServer.Id);
			}
		}

		public void addServerRef(string sId)
		{
			if (!m_cServerIds.Contains(sId))
				m_cServerIds.Add(sId);
		}

		public bool NeedsStaging
		{
			get { return !Excluded && (ScanStatus == Status.New || ScanStatus == Status.Changed); }
		}

		public override string ToString()
		{
			return Name;
		}
	}

	// Keeps the list of files a module (and its campaign) needs on players' machines, saved in the
	// repository as ContentList.xml, and stages them: compressed for the download server into the
	// client staging folder, copied as a server installation into the server staging folder.
	public class ContentManager
	{
		public enum Activity { Scanning, Compressing, Staging }
		public enum NotificationType { Begin, Progress, End }

		public delegate void ErrorHandler(Activity eActivity, string sName, string sError);
		public delegate void ContentItemScanHandler(string sName, DownloadableResource.Status eStatus, bool bBegin);
		public delegate void ContentItemCompressingHandler(string sName, NotificationType eType, long lProgress, long lSize);

		public const string ContentListFile = "ContentList.xml";
		public const string ServerListFile = "DownloadServers.xml";

		public event ErrorHandler ErrorOccurred;
		public event ContentItemScanHandler ContentItemScanning;
		public event ContentItemScanHandler ServerContentItemScanning;
		public event ContentItemCompressingHandler ContentItemCompresssing;

		private List<DownloadableResource> m_cModuleList = new List<DownloadableResource>();
		private List<DownloadableResource> m_cCampaignList = new List<DownloadableResource>();
		private DownloadServerList m_cServers = new DownloadServerList();
		private string m_sClientStagingPath;
		private string m_sServerStagingPath;
		private volatile bool m_bCancelAction;

		public ContentManager(string sClientStagingPath, string sServerStagingPath)
		{
			m_sClientStagingPath = sClientStagingPath;
			m_sServerStagingPath = sServerStagingPath;
		}

		public string ClientStagingPath { get { return m_sClientStagingPath; } set { m_sClientStagingPath = value; } }
		public string ServerStagingPath { get { return m_sServerStagingPath; } set { m_sServerStagingPath = value; } }
		public bool CancelAction { get { return m_bCancelAction; } set { m_bCancelAction = value; } }
		public DownloadServerList DownloadServers { get { return m_cServers; } }

		private IEnumerable<DownloadableResource> All
		{
			get
			{
				foreach (DownloadableResource c in m_cModuleList) yield return c;
				foreach (DownloadableResource c in m_cCampaignList) yield return c;
			}
		}

		public int ResourceCount
		{
			get { return m_cModuleList.Count + m_cCampaignList.Count; }
		}

		public long NumberOfFilesToStage
		{
			get { long l = 0; foreach (DownloadableResource c in All) if (c.NeedsStaging) l++; return l; }
		}

		public long NumberOfBytesToStage
		{
			get { long l = 0; foreach (DownloadableResource c in All) if (c.NeedsStaging) l += c.Size; return l; }
		}

		public DownloadableResource[] GetDownloadableResources()
		{
			return new List<DownloadableResource>(All).ToArray();
		}

		public void Clear()
		{
			m_cModuleList.Clear();
			m_cCampaignList.Clear();
			m_cServers.Clear();
		}

		public void InitializeModule(DirectoryResourceRepository cRepository)
		{
			m_cModuleList = LoadList(cRepository, true);
			LoadServers(cRepository);
		}

		public void InitializeCampaign(DirectoryResourceRepository cRepository)
		{
			m_cCampaignList = LoadList(cRepository, false);
		}

		public void SaveModuleList(DirectoryResourceRepository cRepository, bool bForce)
		{
			SaveList(cRepository, m_cModuleList, bForce);
		}

		public void SaveCampaignList(DirectoryResourceRepository cRepository, bool bForce)
		{
			SaveList(cRepository, m_cCampaignList, bForce);
		}

		// Every entry counts as deleted until a scan finds its file again.
		public void ResetScanResults()
		{
			foreach (DownloadableResource c in All)
				c.ScanStatus = DownloadableResource.Status.Deleted;
		}

		public void ClearDeletedContent()
		{
			Predicate<DownloadableResource> dDeleted = delegate(DownloadableResource c) { return c.ScanStatus == DownloadableResource.Status.Deleted; };
			m_cModuleList.RemoveAll(dDeleted);
			m_cCampaignList.RemoveAll(dDeleted);
		}

		// Records a file in the module's (bModule) or campaign's list and marks it new, changed or unchanged.
		public void AddFile(bool bModule, string sFile, DownloadableResource.FileType eType)
		{
			string sName = Path.GetFileName(sFile);
			if (ContentItemScanning != null)
				ContentItemScanning(sName, DownloadableResource.Status.New, true);
			List<DownloadableResource> cList = bModule ? m_cModuleList : m_cCampaignList;
			DownloadableResource cResource = cList.Find(delegate(DownloadableResource c) { return string.Compare(c.Name, sName, StringComparison.OrdinalIgnoreCase) == 0; });
			FileInfo cInfo = new FileInfo(sFile);
			if (!cInfo.Exists)
			{
				if (ErrorOccurred != null)
					ErrorOccurred(Activity.Scanning, sName, "File not found: " + sFile);
				if (cResource != null)
					cResource.ScanStatus = DownloadableResource.Status.Missing;
				return;
			}
			if (cResource == null)
			{
				cResource = new DownloadableResource();
				cResource.Name = sName;
				cResource.Module = bModule;
				cResource.ResetServers(null);
				if (m_cServers.DefaultServerId.Length > 0)
					cResource.addServerRef(m_cServers.DefaultServerId);
				cResource.ScanStatus = DownloadableResource.Status.New;
				cList.Add(cResource);
			}
			else
			{
				cResource.ScanStatus = cResource.StagedTime >= cInfo.LastWriteTimeUtc && cResource.Size == cInfo.Length ? DownloadableResource.Status.Unchanged : DownloadableResource.Status.Changed;
			}
			cResource.FilePath = cInfo.FullName;
			cResource.Type = eType;
			cResource.Size = cInfo.Length;
			cResource.LastWriteTime = cInfo.LastWriteTimeUtc;
			if (ContentItemScanning != null)
				ContentItemScanning(sName, cResource.ScanStatus, false);
		}

		public void AddDirectoryRepositoryContents(bool bModule, DirectoryResourceRepository cRepository, DownloadableResource.FileType eType)
		{
			if (cRepository == null || !Directory.Exists(cRepository.DirectoryName))
				return;
			foreach (string sFile in Directory.GetFiles(cRepository.DirectoryName))
			{
				string sName = Path.GetFileName(sFile);
				if (m_bCancelAction || string.Compare(sName, ContentListFile, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(sName, ServerListFile, StringComparison.OrdinalIgnoreCase) == 0)
					continue;
				if (Utils.CommonUtils.IsClientRequiredResource(sName, true))
					AddFile(bModule, sFile, eType);
			}
		}

		// Compresses every file that needs staging into the client staging folder as <name>.gz.
		public void StageClientRequiredResources()
		{
			Directory.CreateDirectory(m_sClientStagingPath);
			byte[] aBuffer = new byte[65536];
			foreach (DownloadableResource cResource in new List<DownloadableResource>(All))
			{
				if (m_bCancelAction)
					return;
				if (!cResource.NeedsStaging)
					continue;
				Notify(cResource.Name, NotificationType.Begin, 0, cResource.Size);
				try
				{
					using (FileStream cIn = File.OpenRead(cResource.FilePath))
					using (GZipOutputStream cOut = new GZipOutputStream(File.Create(Path.Combine(m_sClientStagingPath, cResource.Name + ".gz"))))
					{
						int iRead;
						while ((iRead = cIn.Read(aBuffer, 0, aBuffer.Length)) > 0 && !m_bCancelAction)
						{
							cOut.Write(aBuffer, 0, iRead);
							Notify(cResource.Name, NotificationType.Progress, iRead, cResource.Size);
						}
					}
					if (!m_bCancelAction)
					{
						cResource.StagedTime = DateTime.UtcNow;
						cResource.ScanStatus = DownloadableResource.Status.Unchanged;
					}
				}
				catch (Exception e)
				{
					if (ErrorOccurred != null)
						ErrorOccurred(Activity.Compressing, cResource.Name, e.Message);
				}
				Notify(cResource.Name, NotificationType.End, 0, cResource.Size);
			}
		}

		private void Notify(string sName, NotificationType eType, long lProgress, long lSize)
		{
			if (ContentItemCompresssing != null)
				ContentItemCompresssing(sName, eType, lProgress, lSize);
		}

		// Copies what a server needs into the server staging folder: the module folder under modules,
		// the campaign folder under campaigns, the archives under hak and the custom talk table under tlk.
		// With bOnlyChanged, files already there with the same size and time are not copied again.
		public void StageServerRequiredResources(ResourceManager cManager, string sCampaign, string sModule, string sModuleDirectory, string sTalkTable, bool bOnlyChanged)
		{
			if (Directory.Exists(sModuleDirectory))
				CopyDirectory(sModuleDirectory, Path.Combine(Path.Combine(m_sServerStagingPath, "modules"), sModule), bOnlyChanged);
			if (!string.IsNullOrEmpty(sCampaign))
			{
				foreach (DownloadableResource cResource in m_cCampaignList)
				{
					if (File.Exists(cResource.FilePath))
						CopyFile(cResource.FilePath, Path.Combine(Path.Combine(Path.Combine(m_sServerStagingPath, "campaigns"), sCampaign), cResource.Name), bOnlyChanged);
				}
			}
			foreach (IResourceRepository cRepository in cManager.Repositories)
			{
				if (cRepository is ERFResourceRepository && File.Exists(cRepository.Name))
					CopyFile(cRepository.Name, Path.Combine(Path.Combine(m_sServerStagingPath, "hak"), Path.GetFileName(cRepository.Name)), bOnlyChanged);
			}
			if (File.Exists(sTalkTable))
				CopyFile(sTalkTable, Path.Combine(Path.Combine(m_sServerStagingPath, "tlk"), Path.GetFileName(sTalkTable)), bOnlyChanged);
		}

		private void CopyDirectory(string sFrom, string sTo, bool bOnlyChanged)
		{
			foreach (string sFile in Directory.GetFiles(sFrom, "*", SearchOption.AllDirectories))
			{
				if (m_bCancelAction)
					return;
				CopyFile(sFile, Path.Combine(sTo, sFile.Substring(sFrom.Length).TrimStart(Path.DirectorySeparatorChar, '/', '\\')), bOnlyChanged);
			}
		}

		private void CopyFile(string sFrom, string sTo, bool bOnlyChanged)
		{
			if (m_bCancelAction)
				return;
			string sName = Path.GetFileName(sFrom);
			if (ServerContentItemScanning != null)
				ServerContentItemScanning(sName, DownloadableResource.Status.New, true);
			try
			{
				FileInfo cFrom = new FileInfo(sFrom), cTo = new FileInfo(sTo);
				if (!bOnlyChanged || !cTo.Exists || cTo.Length != cFrom.Length || cTo.LastWriteTimeUtc != cFrom.LastWriteTimeUtc)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(sTo));
					File.Copy(sFrom, sTo, true);
					File.SetLastWriteTimeUtc(sTo, cFrom.LastWriteTimeUtc);
				}
			}
			catch (Exception e)
			{
				if (ErrorOccurred != null)
					ErrorOccurred(Activity.Staging, sName, e.Message);
			}
			if (ServerContentItemScanning != null)
				ServerContentItemScanning(sName, DownloadableResource.Status.Unchanged, false);
		}

		private static List<DownloadableResource> LoadList(DirectoryResourceRepository cRepository, bool bModule)
		{
			List<DownloadableResource> cList = new List<DownloadableResource>();
			string sFile = cRepository == null ? null : Path.Combine(cRepository.DirectoryName, ContentListFile);
			if (sFile == null || !File.Exists(sFile))
				return cList;
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(sFile);
			foreach (XmlElement e in cDocument.DocumentElement.SelectNodes("Resource"))
			{
				DownloadableResource c = new DownloadableResource();
				c.Module = bModule;
				c.Name = e.GetAttribute("Name");
				c.FilePath = e.GetAttribute("Path");
				c.Type = (DownloadableResource.FileType)Enum.Parse(typeof(DownloadableResource.FileType), e.GetAttribute("Type"));
				c.Size = long.Parse(e.GetAttribute("Size"));
				c.StagedTime = new DateTime(long.Parse(e.GetAttribute("Staged")), DateTimeKind.Utc);
				c.Critical = e.GetAttribute("Critical") == "1";
				c.Excluded = e.GetAttribute("Excluded") == "1";
				c.URLOverride = e.GetAttribute("URLOverride");
				foreach (string sId in e.GetAttribute("Servers").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					c.addServerRef(sId);
				cList.Add(c);
			}
			return cList;
		}

		// Writes the list; without bForce an unchanged file is left alone.
		private static void SaveList(DirectoryResourceRepository cRepository, List<DownloadableResource> cList, bool bForce)
		{
			if (cRepository == null || !Directory.Exists(cRepository.DirectoryName))
				return;
			XmlDocument cDocument = new XmlDocument();
			XmlElement cRoot = cDocument.CreateElement("ContentList");
			cDocument.AppendChild(cRoot);
			foreach (DownloadableResource c in cList)
			{
				XmlElement e = cDocument.CreateElement("Resource");
				e.SetAttribute("Name", c.Name);
				e.SetAttribute("Path", c.FilePath);
				e.SetAttribute("Type", c.Type.ToString());
				e.SetAttribute("Size", c.Size.ToString());
				e.SetAttribute("Staged", c.StagedTime.Ticks.ToString());
				e.SetAttribute("Critical", c.Critical ? "1" : "0");
				e.SetAttribute("Excluded", c.Excluded ? "1" : "0");
				e.SetAttribute("URLOverride", c.URLOverride ?? string.Empty);
				e.SetAttribute("Servers", string.Join(";", c.GetServerIds().ToArray()));
				cRoot.AppendChild(e);
			}
			string sFile = Path.Combine(cRepository.DirectoryName, ContentListFile);
			if (!bForce && File.Exists(sFile) && File.ReadAllText(sFile) == cDocument.OuterXml)
				return;
			File.WriteAllText(sFile, cDocument.OuterXml);
		}

		public void SaveServers(DirectoryResourceRepository cRepository)
		{
			if (cRepository == null || !Directory.Exists(cRepository.DirectoryName))
				return;
			XmlDocument cDocument = new XmlDocument();
			XmlElement cRoot = cDocument.CreateElement("DownloadServers");
			cRoot.SetAttribute("Default", m_cServers.DefaultServerId);
			cDocument.AppendChild(cRoot);
			foreach (DownloadServer cServer in m_cServers.GetServerList())
			{
				XmlElement e = cDocument.CreateElement("Server");
				e.SetAttribute("Id", cServer.Id);
				e.SetAttribute("BaseURL", cServer.BaseURL);
				cRoot.AppendChild(e);
			}
			cDocument.Save(Path.Combine(cRepository.DirectoryName, ServerListFile));
		}

		private void LoadServers(DirectoryResourceRepository cRepository)
		{
			m_cServers.Clear();
			string sFile = cRepository == null ? null : Path.Combine(cRepository.DirectoryName, ServerListFile);
			if (sFile == null || !File.Exists(sFile))
				return;
			XmlDocument cDocument = new XmlDocument();
			cDocument.Load(sFile);
			foreach (XmlElement e in cDocument.DocumentElement.SelectNodes("Server"))
			{
				DownloadServer cServer = new DownloadServer();
				cServer.Id = e.GetAttribute("Id");
				cServer.BaseURL = e.GetAttribute("BaseURL");
				m_cServers.AddServer(cServer);
			}
			m_cServers.DefaultServerId = cDocument.DocumentElement.GetAttribute("Default");
		}
	}
}

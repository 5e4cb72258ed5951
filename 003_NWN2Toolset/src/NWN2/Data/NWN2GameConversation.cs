/*
 * Pairs a conversation's editable data with the repository resource it is stored in, and keeps the
 * conversation tree of connectors and lines consistent as the editor inserts, links, removes,
 * reorders and reparents nodes. Loading is reference counted: Demand reads the resource through
 * OEIUnserialize on the first call, and Release clears the data when the count returns to zero.
 * Structural edits raise ConnectorAdded, ConnectorRemoved, LineAdded and LineRemoved. The
 * constructors subscribe the class to its own events, so those edits also hook change tracking and
 * keep main-question-node targets in step with their source lines. Most mutations set HasChanged,
 * which a non-autosave write to the resource clears.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using OEIShared.UI;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using XPExplorerBar;
using OEILocalization;

using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Data.EditStubs;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.UI;

namespace NWN2Toolset.NWN2.Data
{
	public class NWN2GameConversation : NWN2Toolset.Data.IGameConversation, OEIShared.IO.IOEISerializable, OEIShared.Utils.IStubEditable, INWN2Exportable
	{
		/// <summary>
		/// Attaches to, or creates, a file named sName plus ".dlg" in sPath. If the file is absent,
		/// the current data is written there first and a new DLG resource entry is created.
		/// Otherwise an existing DLG entry with that name is looked up, and one is created only
		/// when the repository has none.
		/// </summary>
		public NWN2GameConversation(string sName, string sPath, OEIShared.IO.IResourceRepository cRepo)
		{
			// Trace.Assert only reports the problem; execution continues, and the repository calls
			// below are still made on cRepo.
			Trace.Assert(cRepo != null, "Used a NWN2Conversation's CN with a null repo.  This doesn't really make sense.");
			
			string sPathPlusName = Path.Combine(sPath, sName + ".dlg");

			if(!File.Exists(sPathPlusName))
			{
				// The data written here is whatever the field initializer built, since nothing has
				// been loaded yet.
				this.OEISerialize(sPathPlusName);
				m_cResource = cRepo.CreateResource(sName, BWResourceTypes.GetResourceType("DLG"));
			}
			else
			{
				m_cResource = cRepo.FindResource(new OEIResRef(sName), BWResourceTypes.GetResourceType("DLG"));
				if(m_cResource==null)
				{
					m_cResource = cRepo.CreateResource(sName, BWResourceTypes.GetResourceType("DLG"));
				}
			}

			// Goes through the Name setter, which strips the name and may rewrite the resource's
			// ResRef. No container is set yet, so the occupancy check is skipped.
			this.Name = sName;
			addDependencies();
		}

		/// <summary>
		/// Wraps an existing entry without touching disk. The data stays in its initial state until
		/// Demand loads it.
		/// </summary>
		public NWN2GameConversation(IResourceEntry cEntry)
		{
			m_cResource = cEntry;
			this.Name = cEntry.ResRef.Value;
			addDependencies();
		}

		/// <summary>
		/// Returns the hash of the current data object. recursiveIDFixup stamps this value into
		/// every connector ID, and GetConnectorByHash compares against it. IDs are therefore only
		/// valid against the data object that was in place when they were stamped.
		/// </summary>
		public int GetDataHashCode()
		{
			return m_cConversation.GetHashCode();
		}

		[RefreshProperties(RefreshProperties.All), Browsable(false)]
		public string Name
		{
			get { return m_strName; }
			// The name is stripped of illegal path characters. An empty result stores nothing, but
			// NameChanged still fires with the old name twice. A name already in use in the
			// container shows a message box and returns without raising NameChanged.
			set
			{
				string strOldName = m_strName;
				string strLegalName = CommonUtils.StripIllegalPathChars(value);
				
				if (strLegalName != string.Empty)
				{
					if (this.GameResourceContainer != null
							&& this.GameResourceContainer.IsNameOccupied(NWN2Toolset.Data.ModuleResourceType.Conversation, strLegalName))
					{
						MessageBox.Show(RMManager.GetString(GetType(), "Error_NameOccupied"), RMManager.GetString(GetType(), "Error_NameOccupied_Title"),
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					m_strName = strLegalName;

					// The comparison ignores case. Renaming "intro" to "INTRO" updates m_strName
					// but leaves the ResRef as it was, assuming stripping removes nothing from
					// either.
					if (string.Compare(value,m_cResource.ResRef.Value,true) != 0)
					{
						m_cResource.ResRef.Value = m_strName;
					}
				}

				if (NameChanged != null)
				{
					NameChanged(this, new NWN2Toolset.Data.NameChangedEventArgs(
						this, strOldName, m_strName));
				}
			}
		}

		[Browsable(false)]
		public NWN2Toolset.Data.IGameModule Module
		{
			get { return m_cModule; }
			// A module that is not an NWN2GameModule is stored as null. The value is also pushed
			// into GameResourceContainer, whose setter assigns m_cModule again.
			set 
			{ 
				m_cModule = (value as NWN2GameModule); 
				this.GameResourceContainer = m_cModule;			
			}
		}

		/// <summary>
		/// Exposed as a property rather than an event, so each assignment replaces any earlier
		/// handler instead of adding to it.
		/// </summary>
		[Browsable(false)]
		public NWN2Toolset.Data.NameChangedEventHandler NameChanged
		{
			get { return m_NameChangedHandler; }
			set
			{
				m_NameChangedHandler = value;
			}
		}

		/// <summary>
		/// Deletes the resource's file from its directory repository and drops the entry from that
		/// repository. Any exception, including one caused by a repository that is not a
		/// DirectoryResourceRepository, is shown in a message box rather than thrown.
		/// </summary>
		public void DeleteSavedFiles()
		{
			try
			{
				if (m_cResource != null)
				{
					DirectoryResourceRepository cDRR = m_cResource.Repository as DirectoryResourceRepository;
					string strFullPath = Path.Combine(cDRR.DirectoryName,m_cResource.FullName);
					if (File.Exists(strFullPath))
					{
						File.Delete(strFullPath);
					}
					m_cResource.Repository.Resources.Remove(m_cResource);
				}
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(exc.ToString());
			}
		}

		[Browsable(false)]
		public INWN2GameResourceContainer GameResourceContainer
		{
			get { return m_cGameResourceContainer; }
			// m_cModule follows the container only when the container is a module. Any other
			// container leaves m_cModule unchanged.
			set 
			{
				m_cGameResourceContainer = value;
				if (m_cGameResourceContainer is NWN2GameModule)
				{
					m_cModule = m_cGameResourceContainer as NWN2GameModule;
				}
			}
		}

		/// <summary>
		/// FileMode.Create truncates an existing file, so the output fully replaces what was there.
		/// </summary>
		public void OEISerialize(String sFilename)
		{
			using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cStream);
				cStream.Close();
			}
		}

		/// <summary>
		/// Each connector's UnfixupIndex is called with the entry and reply collections before the
		/// GFF is built. This must come before WriteToGFFStruct. The header type is a
		/// four-character field, hence the trailing space in "DLG ".
		/// </summary>
		public void OEISerialize(Stream cStream)
		{
			foreach (NWN2ConversationConnector child in m_cConversation.m_cAllConnectors)
			{
				child.UnfixupIndex(m_cConversation.m_cEntries, m_cConversation.m_cReplies);
			}

			GFFFile cGFF = new GFFFile();
			cGFF.FileHeader.FileType = "DLG ";
			m_cConversation.WriteToGFFStruct(cGFF.TopLevelStruct);

			cGFF.Save(cStream);
		}

		public void OEIUnserialize(string sFilename)
		{
			using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cStream);
				cStream.Close();
			}
		}

		/// <summary>
		/// Clears existing state first, so loading into an already-loaded instance does not mix old
		/// and new nodes. Next, it re-resolves main question nodes, then subscribes change tracking
		/// on every connector and line, and finally marks the result unmodified.
		/// </summary>
		public void OEIUnserialize(Stream cStream)
		{
			clearState();
			GFFFile cGFF = new GFFFile(cStream);
			m_cConversation.ReadFromGFFStruct(cGFF.TopLevelStruct);


			// A stored main-question GUID is looked up in the entries and then in the replies. A
			// GUID that matches neither is left on the line as it is. A match goes through
			// SetMainQuestionNodeForLine, which rebuilds the tuple and may insert automatic links.
			foreach (NWN2ConversationLine Entry in m_cConversation.m_cEntries)
			{
				if (Entry.MainQuestionNodeLink != Guid.Empty)
				{
					NWN2ConversationLine LineFromGUID = m_cConversation.m_cEntries[Entry.MainQuestionNodeLink];
					if (LineFromGUID == null)
					{
						LineFromGUID = m_cConversation.m_cReplies[Entry.MainQuestionNodeLink];
					}
					
					if (LineFromGUID != null)
					{
						this.SetMainQuestionNodeForLine(Entry, LineFromGUID);
					}
				}
			}


			foreach (NWN2ConversationLine Reply in m_cConversation.m_cReplies)
			{
				if (Reply.MainQuestionNodeLink != Guid.Empty)
				{
					NWN2ConversationLine LineFromGUID = m_cConversation.m_cEntries[Reply.MainQuestionNodeLink];
					if (LineFromGUID == null)
					{
						LineFromGUID = m_cConversation.m_cReplies[Reply.MainQuestionNodeLink];
					}
					
					if (LineFromGUID != null)
					{
						this.SetMainQuestionNodeForLine(Reply, LineFromGUID);
					}
				}
			}

			// Runs after main-question setup, so links created during that setup are already in
			// the all-connectors list and get subscribed too. Loaded nodes never pass through
			// LineAdded or ConnectorAdded, which is why they are hooked directly here.
			foreach (NWN2ConversationConnector cConnector in m_cConversation.m_cAllConnectors)
			{
				cConnector.OnChanged += new NWN2ConversationConnector.OnChangeEventHandler(node_OnChanged);
			}

			foreach (NWN2ConversationLine cLine in m_cConversation.m_cEntries)
			{
				cLine.OnChanged += new NWN2ConversationLine.OnChangeEventHandler(node_OnChanged);
			}

			foreach (NWN2ConversationLine cLine in m_cConversation.m_cReplies)
			{
				cLine.OnChanged += new NWN2ConversationLine.OnChangeEventHandler(node_OnChanged);
			}

			// SetMainQuestionNodeForLine sets HasChanged during loading, so it is reset here to
			// keep a fresh load unmodified.
			this.HasChanged = false;
		}

		/// <summary>
		/// Writes to the resource's own stream and releases it afterwards. An autosave leaves
		/// HasChanged set, so a later normal save still sees the pending edits.
		/// </summary>
		public void OEISerialize(bool bAutoSave)
		{
			Stream cStream = m_cResource.GetStream(true);
			OEISerialize(cStream);
			cStream.Close();
			m_cResource.Release();

			if (!bAutoSave)
			{
				this.HasChanged = false;
			}
		}

		[Browsable(false)]
		public bool Loaded
		{
			get
			{
				// True while at least one Demand has not yet been matched by a Release.
				return (m_iNumDemands > 0);
			}
		}

		[Browsable(false)]
		public object PropertyGridObject
		{
			get
			{
				// An unloaded conversation is represented by an edit stub, so the property grid
				// does not show the empty in-memory data.
				if (Loaded)
					return this;
				else
					return new NWN2GameConversationEditStub(this);
			}
		}

		/// <summary>
		/// Only the call that raises the count to one reads the resource; later calls just count.
		/// For example, Demand, Demand, Release leaves the count at 1 with the data loaded, and the
		/// second Release clears it. The count is incremented even when there is no resource, so
		/// calls must stay paired.
		/// </summary>
		public void Demand()
		{
			m_iNumDemands++;

			if (m_cResource == null || m_iNumDemands > 1)
				return;

			Stream cStream = m_cResource.GetStream(false);
			this.OEIUnserialize(cStream);
			m_cResource.Release();
		}

		public void Release()
		{
			m_iNumDemands--;

			// Only an exact return to zero clears the data. A Release without a matching Demand
			// leaves the count negative, and then the next Demand does not load.
			if (m_iNumDemands == 0)
				clearState();
		}

		/// <summary>
		/// Only the DLG resource itself is exported. Scripts are reported separately by
		/// GetResourceDependencies.
		/// </summary>
		public ResourceEntryCollection GetResourcesToExport()
		{
			ResourceEntryCollection allResources = new ResourceEntryCollection();
			
			allResources.Add(this.Resource);

			return allResources;
		}

		public OEIShared.IO.ResourceEntryCollection GetResourcesToVersionControl()
		{
			return this.GetResourcesToExport();
		}

		/// <summary>
		/// Merges the basic dependencies with every condition script on connectors and every action
		/// script on entry and reply lines. Null scripts, MissingResourceEntry placeholders and
		/// scripts already collected are skipped.
		/// </summary>
		public OEIShared.IO.ResourceEntryCollection GetResourceDependencies()
		{
			ResourceEntryCollection dependencies = new ResourceEntryCollection();			

			dependencies.Merge(NWN2TemplateUtils.GetBasicDependencies(this));

			foreach (NWN2ConversationConnector conn in m_cConversation.m_cAllConnectors)
			{
				foreach (NWN2ConditionalFunctor condition in conn.Conditions)
				{
					if (condition.Script != null && !(condition.Script is MissingResourceEntry)
							&& !dependencies.Contains(condition.Script))
					{
						dependencies.Add(condition.Script);
					}
				}
			}

			foreach (NWN2ConversationLine line in m_cConversation.m_cEntries)
			{
				foreach (NWN2ScriptFunctor action in line.Actions)
				{
					if (action.Script != null && !(action.Script is MissingResourceEntry)
						&& !dependencies.Contains(action.Script))
					{
						dependencies.Add(action.Script);
					}
				}
			}

			foreach (NWN2ConversationLine line in m_cConversation.m_cReplies)
			{
				foreach (NWN2ScriptFunctor action in line.Actions)
				{
					if (action.Script != null && !(action.Script is MissingResourceEntry)
						&& !dependencies.Contains(action.Script))
					{
						dependencies.Add(action.Script);
					}
				}
			}

			return dependencies;
		}

		[Browsable(false)]
		public string VersionControlName
		{
			// Empty when no resource is attached.
			get { return (m_cResource == null) ? String.Empty : m_cResource.FullName; }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DelayEntry"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public Single DelayEntry
		{
			get { return m_cConversation.m_fDelayEntry; }
			set
			{
				m_cConversation.m_fDelayEntry = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DelayReply"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public Single DelayReply
		{
			get { return m_cConversation.m_fDelayReply; }
			set
			{
				m_cConversation.m_fDelayReply = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_AbortConversationScript"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts"),
		 Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		 TypeConverter(typeof(ScriptResourceEntryTypeConverter)),
		 ResourceEntry("NSS")]
		public IResourceEntry AbortConversationScript
		{
			get { return m_cConversation.m_cAbortConversationScript; }
			set
			{
				m_cConversation.m_cAbortConversationScript = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_EndConversationScript"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Scripts"),
		 Editor(typeof(ScriptResourceEntryUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		 TypeConverter(typeof(ScriptResourceEntryTypeConverter)),
		 ResourceEntry("NSS")]
		public IResourceEntry EndConversationScript
		{
			get { return m_cConversation.m_cEndConversationScript; }
			set
			{
				m_cConversation.m_cEndConversationScript = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_PreventZoom"),
		OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior")]
		public Boolean PreventZoom
		{
			get { return m_cConversation.m_bPreventZoom; }
			set
			{
				m_cConversation.m_bPreventZoom = value;
				this.HasChanged = true;
			}
		}
        
        [OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_Comments"),
        OEICategory(typeof(NWN2ToolsetResourceDummy), "Comments")]
        public String Comments
        {
            get { return m_cConversation.m_sComments; }
            set
            {
                m_cConversation.m_sComments = value;
                this.HasChanged = true;
            }
        }


		[Browsable(false)]
		public NWN2ConversationConnectorCollection StartingList
		{
			get { return m_cConversation.m_cStartingList; }
			// Unlike the editable properties, replacing the starting list does not set HasChanged.
			set { m_cConversation.m_cStartingList = value; }
		}

		[Browsable(false)]
		public NWN2ConversationLineCollection Entries
		{
			// Entries and Replies hold the non-link lines of each side as flat collections,
			// indexed by line GUID elsewhere in this class. Link connectors never add lines to
			// them.
			get { return m_cConversation.m_cEntries; }
		}

		[Browsable(false)]
		public NWN2ConversationLineCollection Replies
		{
			get { return m_cConversation.m_cReplies; }
		}

		[Browsable(false)]
		public NWN2ConversationConnectorCollection AllConnectors
		{
			get { return m_cConversation.m_cAllConnectors; }
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_NWN1StyleDialogue"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		RefreshProperties(RefreshProperties.All)]
		public bool NWN1StyleDialogue
		{
			get { return m_cConversation.m_bNWN1StyleDialogue; }
			set
			{
				m_cConversation.m_bNWN1StyleDialogue = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_PartyChat"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		RefreshProperties(RefreshProperties.All)]
		public bool PartyChat
		{
			get { return m_cConversation.m_bPartyChat; }
			set
			{
				m_cConversation.m_bPartyChat = value;
				this.HasChanged = true;
			}
		}		

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_MultiplayerCutscene"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		RefreshProperties(RefreshProperties.All)]
		public bool MultiplayerCutscene
		{
			get { return m_cConversation.m_bMultiplayerCutscene; }
			set
			{
				m_cConversation.m_bMultiplayerCutscene = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_OverrideXML"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		 RefreshProperties(RefreshProperties.All)]
		public string OverrideXML
		{
			get { return m_cConversation.m_sOverrideXML; }
			set
			{
				m_cConversation.m_sOverrideXML = value;
				this.HasChanged = true;
			}
		}



		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DefaultTGA"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Behavior"),
		 RefreshProperties(RefreshProperties.All),
		 ResourceEntry("TGA")]
		 public IResourceEntry DefaultTGA
		 {
			// This is the only property here that guards against a null data object. Setting it
			// leaves HasChanged as it was.
			get { return (m_cConversation == null) ? null : m_cConversation.DefaultTGA; }
			set { if (m_cConversation != null) m_cConversation.DefaultTGA = value; }
		 }


		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_UseDefaultSpeakerAppearance"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Voiceover")]
		public bool UseDefaultSpeakerAppearance
		{
			get { return m_cConversation.m_bUseDefaultSpeakerAppearance; }
			set
			{
				m_cConversation.m_bUseDefaultSpeakerAppearance = value;
				this.HasChanged = true;
			}
		}		

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DefaultSpeakerAppearance"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Voiceover")]
		public TwoDAReference DefaultSpeakerAppearance
		{
			get { return m_cConversation.m_cDefaultSpeakerAppearance; }
			set
			{
				m_cConversation.m_cDefaultSpeakerAppearance = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DefaultSpeakerHeadVariation"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Voiceover")]
		public Int32 DefaultSpeakerHeadVariation
		{
			get { return m_cConversation.m_iDefaultSpeakerHeadVariation; }
			set
			{
				m_cConversation.m_iDefaultSpeakerHeadVariation = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_DefaultSpeakerGender"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Voiceover")]
		public CreatureGender DefaultSpeakerGender
		{
			get { return m_cConversation.m_eDefaultSpeakerGender; }
			set
			{
				m_cConversation.m_eDefaultSpeakerGender = value;
				this.HasChanged = true;
			}
		}

		[OEIDescription(typeof(NWN2ToolsetResourceDummy), "Description_NWN2Toolset_NWN2_Data_NWN2GameConversation_VOCharacterName"),
		 OEICategory(typeof(NWN2ToolsetResourceDummy), "Voiceover")]
		public String VOCharacterName
		{
			get { return m_cConversation.m_sVOCharacterName; }
			set
			{
				m_cConversation.m_sVOCharacterName = value;
				this.HasChanged = true;
			}
		}

		/// <summary>
		/// Subscribes the class to its own structural events. Inserting lines or connectors then
		/// hooks change tracking and refreshes main question nodes, and removing them unhooks and
		/// refreshes again.
		/// </summary>
		private void addDependencies()
		{
			ConnectorAdded += new ConversationConnectorEventHandler(addKeepAlive);
			ConnectorRemoved += new ConversationConnectorEventHandler(removeKeepAlive);
			LineAdded += new ConversationLineEventHandler(addKeepAlive);
			LineRemoved += new ConversationLineEventHandler(removeKeepAlive);
		}
		
		private void removeDependencies()
		{
			// Removal with new delegate instances works because delegates compare equal when
			// target and method match.
			ConnectorAdded -= new ConversationConnectorEventHandler(addKeepAlive);
			ConnectorRemoved -= new ConversationConnectorEventHandler(removeKeepAlive);
			LineAdded -= new ConversationLineEventHandler(addKeepAlive);
			LineRemoved -= new ConversationLineEventHandler(removeKeepAlive);
		}

		/// <summary>
		/// Builds a blank line and connector that point at each other, then appends them under
		/// cParent, or at the top level when cParent is null.
		/// </summary>
		public NWN2ConversationConnector InsertChild(NWN2ConversationConnector cParent)
		{
			NWN2ConversationConnector cNW2ConversationConnector = new NWN2ConversationConnector();
			NWN2ConversationLine cLine = new NWN2ConversationLine();
			cNW2ConversationConnector.Line = cLine;
			cLine.OwningConnector = cNW2ConversationConnector;
			return InsertChild(cParent, cNW2ConversationConnector);
		}

		public NWN2ConversationConnector InsertChild(NWN2ConversationConnector cParent, NWN2ConversationConnector cChild)
		{
			return InsertChild(cParent, cChild, -1);
		}

		/// <summary>
		/// The whole subtree is registered and stamped before it is attached. A null parent makes
		/// cChild a starting entry whose line is filed as an entry. In that case only descendant
		/// lines are announced through LineAdded, not the root line itself. With a parent, iIndex
		/// -1 appends and any other value inserts at that position.
		/// </summary>
		public NWN2ConversationConnector InsertChild(NWN2ConversationConnector cParent, NWN2ConversationConnector cChild, int iIndex)
		{
			recursiveIDFixup(cChild);
			cChild.FixUpMQNParents(true);

			cChild.Parent = cParent;

			if (cParent == null)
			{
				m_cConversation.m_cStartingList.Add(cChild);
				cChild.Type = NWN2ConversationConnectorType.StartingEntry;
				if (cChild.Link == false)
				{
					m_cConversation.m_cEntries.Add(cChild.Line);
					cChild.Line.Entry = true;
				}
				foreach (NWN2ConversationConnector node in cChild.Line.Children)
				{
					recursiveFlipFlop(cChild, node);
				}
				if (ConnectorAdded != null)
				{
					ConnectorAdded(this, new NWN2ConversationConnectorEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationConnectorCollection.FromSubtree(cChild)));
				}
				this.HasChanged = true;
				return cChild;
			}
			else
			{
				if(iIndex == -1)
				{
					cParent.Line.Children.Add(cChild);
				}
				else
				{
					cParent.Line.Children.Insert(iIndex, cChild);
				}
				// Gives cChild and its descendants their sides and files their lines, based on the
				// parent's type.
				recursiveFlipFlop(cParent, cChild);
			}

			if (ConnectorAdded != null)
			{
				ConnectorAdded(this, new NWN2ConversationConnectorEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationConnectorCollection.FromSubtree(cChild)));
			}
			this.HasChanged = true;
			return cChild;
		}

		/// <summary>
		/// Adds the connector to the all-connectors list with the current data hash, then descends
		/// through non-link children. It does not descend into a link, because the link's line and
		/// its subtree belong to another connector.
		/// </summary>
		private void recursiveIDFixup(NWN2ConversationConnector cNode)
		{
			cNode.ConnectorID.ConversationHash = this.GetDataHashCode();
			m_cConversation.m_cAllConnectors.Add(cNode);
			if (cNode.Link == false)
			{
				foreach (NWN2ConversationConnector child in cNode.Line.Children)
				{
					recursiveIDFixup(child);
				}
			}
		}

		/// <summary>
		/// Assigns alternating sides. A child of a Reply becomes an Entry; a child of anything
		/// else, including a StartingEntry, becomes a Reply. A chain that starts StartingEntry goes
		/// Reply, Entry, Reply. Non-link lines are filed in the matching collection, announced, and
		/// flagged opposite to the parent line. Links keep their target line's side, and recursion
		/// stops at them so shared lines are not visited again.
		/// </summary>
		private void recursiveFlipFlop(NWN2ConversationConnector cParent, NWN2ConversationConnector cChild)
		{
			if (cParent.Type == NWN2ConversationConnectorType.Reply)
			{
				cChild.Type = NWN2ConversationConnectorType.Entry;
				if (cChild.Link == false)
				{
					m_cConversation.m_cEntries.Add(cChild.Line);
					if (LineAdded != null)
					{
						LineAdded(this, new NWN2ConversationLineEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationLineCollection.FromSubtree(cChild.Line)));
					}
				}
			}
			else
			{
				cChild.Type = NWN2ConversationConnectorType.Reply;
				if (cChild.Link == false)
				{
					m_cConversation.m_cReplies.Add(cChild.Line);
					if (LineAdded != null)
					{
						LineAdded(this, new NWN2ConversationLineEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationLineCollection.FromSubtree(cChild.Line)));
					}
				}
			}

			if (cChild.Link == false)
			{
				cChild.Line.Entry = !cParent.Line.Entry;
			}

			if (cChild.Link == false)
			{
				foreach (NWN2ConversationConnector kid in cChild.Line.Children)
				{
					recursiveFlipFlop(cChild, kid);
				}
			}
		}

		/// <summary>
		/// A link connector points at an existing line instead of owning one, and takes its
		/// Conditions from that line's owning connector, which must therefore be set. The link is
		/// registered in the all-connectors list, but no line is filed or announced. It is always
		/// appended at the end and typed opposite to its parent.
		/// </summary>
		public NWN2ConversationConnector InsertLink(NWN2ConversationConnector cParent, NWN2ConversationLine cLinkDestination)
		{
			NWN2ConversationConnector cLink = new NWN2ConversationConnector();
			cLink.Line = cLinkDestination;
			cLink.Link = true;
			cLink.Parent = cParent;
			cLink.Conditions = cLinkDestination.OwningConnector.Conditions;
			recursiveIDFixup(cLink);

			if (cParent == null)
			{
				m_cConversation.m_cStartingList.Add(cLink);
				cLink.Type = NWN2ConversationConnectorType.StartingEntry;
				if (ConnectorAdded != null)
				{
					ConnectorAdded(this, new NWN2ConversationConnectorEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationConnectorCollection.FromSubtree(cLink)));
				}
				this.HasChanged = true;
				return cLink;
			}

			cParent.Line.Children.Add(cLink);

			if (cParent.Type == NWN2ConversationConnectorType.Reply)
			{
				cLink.Type = NWN2ConversationConnectorType.Entry;
			}
			else
			{
				cLink.Type = NWN2ConversationConnectorType.Reply;
			}

			if (ConnectorAdded != null)
			{
				ConnectorAdded(this, new NWN2ConversationConnectorEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationConnectorCollection.FromSubtree(cLink)));
			}
			this.HasChanged = true;
			return cLink;
		}

		/// <summary>
		/// A main question node is dropped, which clears the setting, when the line has no owning
		/// connector or that connector reports the node as incompatible. Any previous tuple for the
		/// line is removed first. The break also ends the enumeration right after the collection
		/// changes. Setting a node adds a tuple and immediately links the node's children under
		/// this line.
		/// </summary>
		public void SetMainQuestionNodeForLine(NWN2ConversationLine cLine, NWN2ConversationLine cMQN)
		{
			if (cMQN != null)
			{
				if (cLine.OwningConnector == null || !cLine.OwningConnector.IsCompatibleWithMQN(cMQN))
				{
					cMQN = null;
				}
			}

			foreach (NWN2MQNInfoTuple tuple in m_cConversation.m_cMainQuestionNodeTuples)
			{
				if (tuple.Target == cLine)
				{
					m_cConversation.m_cMainQuestionNodeTuples.Remove(tuple);
					break;
				}
			}

			if (cMQN == null)
			{
				cLine.MainQuestionNodeLink = Guid.Empty;
				// Clearing only unflags the children that were created automatically, so earlier
				// automatic links stay as ordinary links and are not removed.
				foreach (NWN2ConversationConnector cConnector in cLine.Children)
				{
					cConnector.AutomaticallyCreated = false;
				}
			}
			else
			{
				cLine.MainQuestionNodeLink = cMQN.LineGuid;
				NWN2MQNInfoTuple newtuple = new NWN2MQNInfoTuple();
				newtuple.MainQuestionNode = cMQN;
				newtuple.Target = cLine;
				this.m_cConversation.m_cMainQuestionNodeTuples.Add(newtuple);
				updateMainQuestionNodeDependents(cMQN, new NWN2ConversationConnectorCollection());
			}
			this.HasChanged = true;
		}

		/// <summary>
		/// Only the outermost call sees m_bSendingEvents clear, so only that call raises events,
		/// and nested recursive calls stay silent. The outermost ConnectorRemoved carries every
		/// removed connector. Removing a link detaches just that link. Removing an owning connector
		/// also removes its line, every link to that line, and its whole subtree, recursively.
		/// </summary>
		public NWN2ConversationConnectorCollection RemoveNode(NWN2ConversationConnector cNode)
		{
			bool bSentEvents = !m_bSendingEvents;
			try
			{
				m_bSendingEvents = true;

				if (m_cConversation.m_cStartingList.Contains(cNode))
				{	
					m_cConversation.m_cStartingList.Remove(cNode);
				}
				m_cConversation.m_cAllConnectors.Remove(cNode);

				foreach (NWN2ConversationLine cLine in m_cConversation.m_cEntries)
				{
					if (cLine.Children.Contains(cNode))
					{
						cLine.Children.Remove(cNode);
					}
				}

				foreach (NWN2ConversationLine cLine in m_cConversation.m_cReplies)
				{
					if (cLine.Children.Contains(cNode))
					{
						cLine.Children.Remove(cNode);
					}
				}

				NWN2ConversationConnectorCollection removedNodes = new NWN2ConversationConnectorCollection();
				removedNodes.Add(cNode);
				if (cNode.Link == true)
				{										
					if (ConnectorRemoved != null)
					{
						if (bSentEvents)
						{
							ConnectorRemoved(this, new NWN2ConversationConnectorEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationConnectorCollection.FromSubtree(cNode)));
						}
					}
					this.HasChanged = true;
					return removedNodes;
				}
				
				if (cNode.Line.Entry)
				{
					m_cConversation.m_cEntries.Remove(cNode.Line);
				}
				else
				{
					m_cConversation.m_cReplies.Remove(cNode.Line);
				}

				// Links to the removed line are detached from their parents and collected here.
				// They are only deleted from the all-connectors list in the next loop, because
				// that list is being enumerated at this point.
				foreach (NWN2ConversationConnector testCNode in m_cConversation.m_cAllConnectors)
				{
					if (testCNode.Link && testCNode.Line == cNode.Line)
					{
						if (testCNode.Parent != null)
						{
							testCNode.Parent.Line.Children.Remove(testCNode);
						}
						removedNodes.Add(testCNode);
					}
				}

				foreach (NWN2ConversationConnector deadNode in removedNodes)
				{
					if (m_cConversation.m_cStartingList.Contains(deadNode))
					{	
						m_cConversation.m_cStartingList.Remove(deadNode);
					}
					m_cConversation.m_cAllConnectors.Remove(deadNode);
				}

				// The children are copied first, because the recursive calls remove connectors
				// from line child lists while this loop runs. For an entry E with reply child R
				// and a link L pointing to E, the result is E and L followed by R and R's subtree.
				NWN2ConversationConnectorCollection removedLines = new NWN2ConversationConnectorCollection();
				foreach (NWN2ConversationConnector child in cNode.Line.Children)
				{
					removedLines.Add(child);
				}

				foreach (NWN2ConversationConnector child in removedLines)
				{
					removedNodes.AddRange(this.RemoveNode(child));
				}			

				if (ConnectorRemoved != null)
				{
					if (bSentEvents)
					{
						ConnectorRemoved(this, new NWN2ConversationConnectorEventArgs(removedNodes));
					}
				}
				if (LineRemoved != null)
				{
					if (bSentEvents)
					{
						LineRemoved(this, new NWN2ConversationLineEventArgs(NWN2Toolset.NWN2.Data.ConversationData.NWN2ConversationLineCollection.FromSubtree(cNode.Line)));
					}
				}

				this.HasChanged = true;
				return removedNodes;
			}
			finally
			{
				// Only the call that set the flag clears it, so nested calls cannot re-enable
				// events for the outer one.
				if (bSentEvents)
				{
					m_bSendingEvents = false;
				}
			}
		}

		/// <summary>
		/// Moves a connector under another line, or to the top level when cParent is null. Its
		/// type, its line's Entry flag and the entry and reply collections are left untouched, and
		/// no events are raised. A move across sides leaves those values as they were.
		/// </summary>
		public void ReparentNode(NWN2ConversationConnector cNodeToMove, NWN2ConversationLine cParent)
		{
			if (cNodeToMove.Parent != null && cNodeToMove.Parent.Line != null)
			{
				cNodeToMove.Parent.Line.Children.Remove(cNodeToMove);
			}

			if (m_cConversation.m_cStartingList.Contains(cNodeToMove))
			{	
				m_cConversation.m_cStartingList.Remove(cNodeToMove);
			}

			if (cParent != null)
			{
				cParent.Children.Add(cNodeToMove);
			}
			else
			{
				m_cConversation.m_cStartingList.Add(cNodeToMove);
			}

			if (cParent != null)
			{
				cNodeToMove.Parent = cParent.OwningConnector;
			}
			else
			{
				cNodeToMove.Parent = null;
			}

			this.HasChanged = true;
		}

		public bool IsNodeLinkedFromAnywhere(NWN2ConversationConnector cNode)
		{
			return IsNodeLinkedFromAnywhere(cNode, new NWN2ConversationConnectorCollection());
		}

		/// <summary>
		/// Matches on the shared line object, so cNode counts itself if it is a link. Connectors
		/// listed in cExceptions are ignored.
		/// </summary>
		public bool IsNodeLinkedFromAnywhere(NWN2ConversationConnector cNode, NWN2ConversationConnectorCollection cExceptions)
		{
			foreach (NWN2ConversationConnector cTestNode in m_cConversation.m_cAllConnectors)
			{
				if (cTestNode.Link && cTestNode.Line == cNode.Line && !cExceptions.Contains(cTestNode)) return true;
			}
			return false;
		}

		public NWN2ConversationConnectorCollection GetLinksToNode(NWN2ConversationLine cLine)
		{
			NWN2ConversationConnectorCollection conns = new NWN2ConversationConnectorCollection();
			foreach (NWN2ConversationConnector cTestNode in m_cConversation.m_cAllConnectors)
			{
				if (cTestNode.Link && cTestNode.Line == cLine)
				{
					conns.Add(cTestNode);
				}
			}

			return conns;
		}

		/// <summary>
		/// Swaps the connector with its previous sibling in its parent's children, or in the
		/// starting list for a top-level node. Children A, B, C with MoveUp(C) become A, C, B. A
		/// first item, or a node not found in the starting list, stays put, but HasChanged is still
		/// set.
		/// </summary>
		public void MoveUp(NWN2ConversationConnector cNode)
		{
			int iIndex;
			if (cNode.Parent != null)
			{
				iIndex = cNode.Parent.Line.Children.IndexOf(cNode);
				if (iIndex > 0)
				{
					cNode.Parent.Line.Children.RemoveAt(iIndex);
					iIndex -= 1;
					cNode.Parent.Line.Children.Insert(iIndex, cNode);
				}
				this.HasChanged = true;
				return;
			}

			iIndex = m_cConversation.m_cStartingList.IndexOf(cNode);
			if (iIndex > 0)
			{
				m_cConversation.m_cStartingList.RemoveAt(iIndex);
				iIndex -= 1;
				m_cConversation.m_cStartingList.Insert(iIndex, cNode);
			}

			this.HasChanged = true;
		}

		/// <summary>
		/// Mirror of MoveUp. Children A, B, C with MoveDown(A) become B, A, C, and a last item
		/// stays where it is.
		/// </summary>
		public void MoveDown(NWN2ConversationConnector cNode)
		{
			int iIndex;
			if (cNode.Parent != null)
			{
				iIndex = cNode.Parent.Line.Children.IndexOf(cNode);
				if (iIndex < cNode.Parent.Line.Children.Count - 1)
				{
					cNode.Parent.Line.Children.RemoveAt(iIndex);
					iIndex += 1;
					cNode.Parent.Line.Children.Insert(iIndex, cNode);
				}
				this.HasChanged = true;
				return;
			}

			iIndex = m_cConversation.m_cStartingList.IndexOf(cNode);
			if (iIndex < m_cConversation.m_cStartingList.Count - 1)
			{
				m_cConversation.m_cStartingList.RemoveAt(iIndex);
				iIndex += 1;
				m_cConversation.m_cStartingList.Insert(iIndex, cNode);
			}

			this.HasChanged = true;
		}

		/// <summary>
		/// The line overload of the keep-alive handlers, chosen by delegate type, hooks each added
		/// line so that its edits set HasChanged.
		/// </summary>
		private void addKeepAlive(NWN2GameConversation cConv, NWN2ConversationLineEventArgs eArgs)
		{
			foreach (NWN2ConversationLine line in eArgs.Lines)
			{
				line.OnChanged += new NWN2ConversationLine.OnChangeEventHandler(node_OnChanged);
			}
		}

		private void removeKeepAlive(NWN2GameConversation cConv, NWN2ConversationLineEventArgs eArgs)
		{
			foreach (NWN2ConversationLine line in eArgs.Lines)
			{
				line.OnChanged -= new NWN2ConversationLine.OnChangeEventHandler(node_OnChanged);
			}
		}

		/// <summary>
		/// Ignored while main-question dependents are being updated, so links inserted there do not
		/// re-trigger this handler. A non-link connector added under a line that is some tuple's
		/// main question node causes that node's targets to be refreshed, which mirrors the new
		/// child as an automatic link. Only such non-link connectors with a parent are hooked for
		/// change tracking here.
		/// </summary>
		private void addKeepAlive(NWN2GameConversation cConv, NWN2ConversationConnectorEventArgs eArgs)
		{
			if (this.m_bLocked == true)
			{
				return;
			}

			foreach (NWN2ConversationConnector connector in eArgs.Connectors)
			{
				if (!connector.Link && connector.Parent != null)
				{
					foreach (NWN2MQNInfoTuple tuple in this.m_cConversation.m_cMainQuestionNodeTuples)
					{
						NWN2ConversationLine targetNode = tuple.MainQuestionNode;
						if (connector.Parent.Line == targetNode)
						{
							updateMainQuestionNodeDependents(targetNode, new NWN2ConversationConnectorCollection());
						}
					}
					connector.OnChanged += new NWN2ConversationConnector.OnChangeEventHandler(node_OnChanged);
				}
			}
			this.HasChanged = true;
		}

		/// <summary>
		/// Passes the removed connectors into every tuple's update, so automatic links mirroring
		/// removed main-question children are deleted, and then unhooks the removed connectors.
		/// </summary>
		private void removeKeepAlive(NWN2GameConversation cConv, NWN2ConversationConnectorEventArgs eArgs)
		{
			if (this.m_bLocked == true)
			{
				return;
			}

			foreach (NWN2MQNInfoTuple tuple in m_cConversation.m_cMainQuestionNodeTuples)
			{
				updateMainQuestionNodeDependents(tuple.MainQuestionNode, eArgs.Connectors);
			}

			foreach (NWN2ConversationConnector connector in eArgs.Connectors)
			{
				connector.OnChanged -= new NWN2ConversationConnector.OnChangeEventHandler(node_OnChanged);
			}
			this.HasChanged = true;
		}

		/// <summary>
		/// Refreshes every tuple with no removed connectors. Does nothing while an update is
		/// already running.
		/// </summary>
		public void UpdateMainQuestionNodeDependents()
		{
			if (this.m_bLocked == true)
			{
				return;
			}
			
			foreach (NWN2MQNInfoTuple kid in this.m_cConversation.m_cMainQuestionNodeTuples)
			{
				updateMainQuestionNodeDependents(kid.MainQuestionNode, new NWN2ConversationConnectorCollection());
			}
		}

		/// <summary>
		/// m_bLocked is held for the whole update, so the InsertLink and RemoveNode calls made here
		/// do not trigger the keep-alive handlers again. For each tuple sourced from cLine, three
		/// steps run in order. First, each child of cLine is matched by line GUID among the
		/// target's children, or inserted as a link, and flagged automatic. Second, target children
		/// matching removed non-link connectors are collected. Third, automatic children whose line
		/// is no longer under the parent line's main question node are collected. The collected
		/// nodes are then removed.
		/// </summary>
		private void updateMainQuestionNodeDependents(NWN2ConversationLine cLine, NWN2ConversationConnectorCollection updatedConnectors)
		{
			try
			{
				m_bLocked = true;
				foreach (NWN2MQNInfoTuple tuple in this.m_cConversation.m_cMainQuestionNodeTuples)
				{
					if (tuple.MainQuestionNode == cLine)
					{
						NWN2ConversationLine target = tuple.Target;
						foreach (NWN2ConversationConnector cn in cLine.Children)
						{
							bool bIsChild = false;
							NWN2ConversationConnector cTarget = null;
							// Children for which the target's owning connector reports IsChildOf
							// are skipped. The target must have an owning connector, which
							// SetMainQuestionNodeForLine checks when the tuple is created.
							if (target.OwningConnector.IsChildOf(cn) == false)
							{
								foreach (NWN2ConversationConnector cnChild in target.Children)
								{
									if (cn.Line.LineGuid.Equals(cnChild.Line.LineGuid))
									{
										bIsChild = true;
										cTarget = cnChild;
										break;
									}
								}
								
								if (!bIsChild)
								{
									cTarget = this.InsertLink(target.OwningConnector, cn.Line);
								}
								// An existing child that matches by GUID is flagged automatic as
								// well, even if the user created it.
								cTarget.AutomaticallyCreated = true;
							}
						}
						NWN2ConversationConnectorCollection removedNodes = new NWN2ConversationConnectorCollection();
						foreach (NWN2ConversationConnector cn in updatedConnectors)
						{
							if (!cn.Link)
							{
								foreach (NWN2ConversationConnector cnChild in target.Children)
								{
									if (cn.Line.LineGuid.Equals(cnChild.Line.LineGuid))
									{
										removedNodes.Add(cnChild);
									}
								}
							}
						}
						foreach (NWN2ConversationConnector cn in target.Children)
						{
							if (cn.AutomaticallyCreated == true && cn.Parent != null && cn.Parent.Line != null)
							{
								NWN2ConversationLine lineFromGUID = this.GetLineFromGUID(cn.Parent.Line.MainQuestionNodeLink);
								if (lineFromGUID != null &&
									(lineFromGUID.Children.ContainsLine(cn.Line.LineGuid) == false))
								{
									removedNodes.Add(cn);
								}
							}
						}

						// Removal happens only after the scan of the target's children, since
						// RemoveNode alters those lists. For example, if Y is removed from the
						// main question node, the removal event passes Y here, and the target's
						// link to Y's line is deleted.
						foreach (NWN2ConversationConnector cn in removedNodes)
						{
							this.RemoveNode(cn);
						}
					}
				}
			}
			finally
			{
				m_bLocked = false;
			}
		}

		/// <summary>
		/// Returns null when the hash comes from a different data object. Otherwise it returns the
		/// first connector whose ID matches.
		/// </summary>
		public NWN2ConversationConnector GetConnectorByHash(int iID, int iConversationHashValue)
		{
			if (this.GetDataHashCode() != iConversationHashValue)
			{
				return null;
			}

			foreach (NWN2ConversationConnector cNode in m_cConversation.m_cAllConnectors)
			{
				if (cNode.ConnectorID.ID == iID) return cNode;
			}

			return null;
		}

		/// <summary>
		/// Resets the data and the modified flag but not the demand count.
		/// </summary>
		private void clearState()
		{
			m_cConversation.ClearState();
			this.HasChanged = false;
		}

		public int GetWordCount() 
		{
			int iWordCount = 0;
			foreach (NWN2ConversationConnector cConn in m_cConversation.m_cAllConnectors)
			{
                // Links are skipped because they share their target line's text, which would
                // otherwise be counted twice. Only the current language's text is counted, after
                // ProcessDialogueComments.
                if (!cConn.Link)
				    iWordCount += CommonUtils.GetWordCount(CommonUtils.ProcessDialogueComments(cConn.Text[BWLanguages.CurrentLanguage], null, null, true, false), false);
			}
			return iWordCount;
		}      

		/// <summary>
		/// Returns a separate collection holding the same connectors, so a caller can iterate it
		/// while edits change the internal list.
		/// </summary>
		public NWN2ConversationConnectorCollection GetAllConnectors()
		{
			NWN2ConversationConnectorCollection all = new NWN2ConversationConnectorCollection();

			foreach(NWN2ConversationConnector connector in this.m_cConversation.m_cAllConnectors)
			{
				all.Add(connector);
			}

			return all;
		}

		[Browsable(false)]
		public IResourceEntry Resource
		{
			get { return m_cResource; }
		}

		/// <summary>
		/// Searches entries before replies. It relies on the GUID indexer returning null on a miss,
		/// and returns null when neither collection holds the GUID.
		/// </summary>
		public NWN2ConversationLine GetLineFromGUID(Guid cLineGuid)
		{
			NWN2ConversationLine cLine = m_cConversation.m_cEntries[cLineGuid];
			if(cLine != null)
				return cLine;
			else
				return m_cConversation.m_cReplies[cLineGuid];		
		}

		/// <summary>
		/// Reapplies each stored main question node down the non-link subtree. A GUID that no
		/// longer resolves becomes null here, which clears the line's link.
		/// </summary>
		public void SetupMainQuestionNodeRecursive(NWN2ConversationLine cLine)
		{
			if (cLine.MainQuestionNodeLink != Guid.Empty)
			{
				SetMainQuestionNodeForLine(cLine, GetLineFromGUID(cLine.MainQuestionNodeLink));
			}

			foreach(NWN2ConversationConnector cConnector in cLine.Children)
			{
				if(!cConnector.Link)
					SetupMainQuestionNodeRecursive(cConnector.Line);
			}
		}

		[Browsable(false)]
		public bool HasChanged
		{
			get { return m_bHasChanged; }
			set { m_bHasChanged = value; }
		}

		[Browsable(false)]
		public NWN2GameConversationData ConversationData
		{
			get { return m_cConversation; }
			// Swapping the data does not rehook change tracking or adjust the demand count. It
			// also changes the hash that connector IDs are checked against.
			set { m_cConversation = value; }
		}

		[Browsable(false)]
		public event ConversationConnectorEventHandler ConnectorAdded;
		[Browsable(false)]
		public event ConversationConnectorEventHandler ConnectorRemoved;
		[Browsable(false)]
		public event ConversationLineEventHandler LineAdded;
		[Browsable(false)]
		public event ConversationLineEventHandler LineRemoved;

		#region "Declarations"
		private string m_strName = string.Empty;
		private NWN2GameConversationData m_cConversation = new NWN2GameConversationData();
		private NWN2GameModule m_cModule = null;
		private NWN2Toolset.Data.NameChangedEventHandler m_NameChangedHandler = null;
		private IResourceEntry m_cResource = null;
		/// <summary>
		/// Outstanding Demand calls; zero means unloaded.
		/// </summary>
		private int m_iNumDemands = 0;
		/// <summary>
		/// Set while main-question dependents are updated, to silence the keep-alive handlers.
		/// </summary>
		private bool m_bLocked = false;
		/// <summary>
		/// Set for the duration of the outermost RemoveNode, so nested removals raise no events.
		/// </summary>
		private bool m_bSendingEvents = false;
		[NonSerialized]
		private INWN2GameResourceContainer m_cGameResourceContainer = null;
		[NonSerialized]
		private bool m_bHasChanged = false;
		#endregion

		[Browsable(false)]
		public StringCollection AnimTagList
		{
			get { return this.m_cConversation.m_cAnimTagList; }
		}

		/// <summary>
		/// Duplicate tags are ignored and leave HasChanged untouched. RemoveAnimTag likewise
		/// ignores absent tags.
		/// </summary>
		public void AddAnimTag(string sNewTag)
		{
			if (this.m_cConversation.m_cAnimTagList.Contains(sNewTag) == true)
			{
				return;
			}
			this.m_cConversation.m_cAnimTagList.Add(sNewTag);
			this.HasChanged = true;
		}

		public void RemoveAnimTag(string sDeadTag)
		{
			if (this.m_cConversation.m_cAnimTagList.Contains(sDeadTag) == false)
			{
				return;
			}
			this.m_cConversation.m_cAnimTagList.Remove(sDeadTag);

			this.HasChanged = true;
		}

		/// <summary>
		/// Shared sink for the OnChanged events of connectors and lines, so any edit to a node
		/// marks the conversation modified.
		/// </summary>
		private void node_OnChanged()
		{
			this.HasChanged = true;
		}
	}
}

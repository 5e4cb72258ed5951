using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using OEIShared.IO;
using Demeanor;
using OEIShared.Utils;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace NWN2Toolset.NWN2.Data
{
	/// <summary>
	/// This class houses the information about what the contents of a directory resource
	/// repository contain. It's basically a cached repository container.
	/// </summary>
	public class NWN2GameResourceContainerData : INWN2GameResourceContainer
	{
		private NWN2GameAreaDictionary m_cAreas = new NWN2GameAreaDictionary();
		private NWN2GameConversationDictionary m_cConversations = new NWN2GameConversationDictionary();
		private NWN2GameScriptDictionary m_cScripts = new NWN2GameScriptDictionary();
		private DirectoryResourceRepository m_cRepository;
		
		private NameChangedEventHandler m_eResourceNameChanged;
		private OEIDictionaryWithEvents.ChangeHandler m_eResourceAdded;
		private OEIDictionaryWithEvents.ChangeHandler m_eResourceRemoved;
		private OEIDictionaryWithEvents.ClearHandler m_eResourcesClearing;

		/// <summary>
		/// All three dictionaries report inserts, removals and clears through the same handlers, so
		/// ResourceAdded and the related events cover every resource kind.
		/// </summary>
		public NWN2GameResourceContainerData()
		{
			// Hook 'n' rock.
			OEIDictionaryWithEvents[] cDictionaries = { this.Areas, this.Conversations, this.Scripts };
			foreach (OEIDictionaryWithEvents cDictionary in cDictionaries)
			{
				cDictionary.Inserted += OnResourceAdded;
				cDictionary.Removed += this.OnResourceRemoved;
				cDictionary.Clearing += OnResourcesClearing;
			}
		}

		#region Properties
		public NWN2GameAreaDictionary Areas
		{
			get { return this.m_cAreas; }
		}

		public NWN2GameConversationDictionary Conversations
		{
			get { return this.m_cConversations; }
		}

		public NWN2GameScriptDictionary Scripts
		{
			get { return this.m_cScripts; }
		}

		public DirectoryResourceRepository Repository
		{
			get { return this.m_cRepository; }
			// Handlers come off the old repository before the swap and go onto the new one after
			// it; then the cache is emptied and rebuilt from the new folder.
			set
			{
				this.UnhookRepositoryHandlers();
				this.m_cRepository = value;
				this.HookRepositoryHandlers();
				this.OnRepositoryChanged(this.Repositories);
			}
		}

		/// <summary>
		/// This collection contains the repository, basically. This really is
		/// just something that we expose to the PropertyGrid to get the benefits
		/// of a collection editor. Under normal circumstances, avoid this property
		/// and stick with straight up "Repository" and ignore the stupid collection.
		/// </summary>
		[Browsable(false)]
		public ResourceRepositoryCollection Repositories
		{
			// Holds a single entry even when no repository is set, so code walking it must allow a
			// null element.
			get { return new ResourceRepositoryCollection(new IResourceRepository[] { this.m_cRepository }); }
		}
		#endregion

		private void OnRepositoryChanged(ResourceRepositoryCollection cRepositories)
		{
			// Clear all of our current content.
			this.Areas.Clear();
			this.Conversations.Clear();
			this.Scripts.Clear();

			// Scan the contents of the repository.
			this.RescanContents(cRepositories);
		}

		/// <summary>
		/// Only directory repositories are scanned. Files are matched by upper-cased extension, and
		/// a base name already cached (ignoring case) is skipped, so the first file found keeps the
		/// name.
		/// </summary>
		public void RescanContents(ResourceRepositoryCollection cRepositories)
		{
			// Scan the contents of the repository.
			foreach (IResourceRepository cRepository in cRepositories)
			{
				if (cRepository is DirectoryResourceRepository)
				{
					DirectoryResourceRepository cDirRepository = cRepository as DirectoryResourceRepository;

					// Construct and scan sub-objects.
					foreach (string sFileName in System.IO.Directory.GetFiles(cDirRepository.DirectoryName))
					{
						string sBaseName = System.IO.Path.GetFileNameWithoutExtension(sFileName);
						string sExtension = System.IO.Path.GetExtension(sFileName).ToUpper();

						if (sExtension == StringEncryptor.Decrypt("ᒗᒪᒻᒮ"))
						{
							if (this.Areas.ContainsCaseInsensitive(sBaseName))
							{
								continue;
							}

							NWN2GameArea cArea = new NWN2GameArea(sBaseName, cDirRepository.DirectoryName, cDirRepository);
							this.AddResource(cArea);
						}
						else if (sExtension == StringEncryptor.Decrypt("ᒗᒭᒵᒰ"))
						{
							if (this.Conversations.ContainsCaseInsensitive(sBaseName))
							{
								continue;
							}

							NWN2GameConversation cConversation = new NWN2GameConversation(sBaseName, cDirRepository.DirectoryName, cDirRepository);
							this.AddResource(cConversation);
						}
						else if (sExtension == StringEncryptor.Decrypt("ᒗᒷᒼᒼ"))
						{
							if (this.Scripts.ContainsCaseInsensitive(sBaseName))
							{
								continue;
							}

							NWN2GameScript cScript;
							cScript = new NWN2GameScript(sBaseName, cDirRepository.DirectoryName, cDirRepository);
							this.AddResource(cScript);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the object now held under that name. When the name is already used, ignoring
		/// case, the given object is not added and the cached one is returned, so callers should
		/// use the return value.
		/// </summary>
		public object AddResource(object oObject)
		{
			NWN2GameArea cArea = oObject as NWN2GameArea;
			NWN2GameConversation cConversation = oObject as NWN2GameConversation;
			NWN2GameScript cScript = oObject as NWN2GameScript;
			object oReturn = null;

			if (cArea != null)
			{
				if (!this.Areas.ContainsCaseInsensitive(cArea.Name))
				{
					this.Areas.Add(cArea);
					cArea.GameResourceContainer = this;
					cArea.NameChanged += OnResourceChanged;
					oReturn = cArea;
				}
				else
				{
					// The check above ignores case but this lookup uses the exact name, so a name
					// differing only in case may not be found by the indexer.
					oReturn = this.Areas[cArea.Name];
				}
			}
			else if (cConversation != null)
			{
				if (!this.Conversations.ContainsCaseInsensitive(cConversation.Name))
				{
					this.Conversations.Add(cConversation);
					cConversation.GameResourceContainer = this;
					cConversation.NameChanged += OnResourceChanged;
					oReturn = cConversation;
				}
				else
				{
					oReturn = this.Conversations[cConversation.Name];
				}
			}
			else if (cScript != null)
			{
				if (!this.Scripts.ContainsCaseInsensitive(cScript.Name))
				{
					this.Scripts.Add(cScript);
					cScript.GameResourceContainer = this;
					cScript.NameChanged += OnResourceChanged;
					oReturn = cScript;
				}
				else
				{
					oReturn = this.Scripts[cScript.Name];
				}
			}
			else 
			{
				throw new Exception(StringEncryptor.Decrypt("ᒲᓗᓟᓊᓕᓒᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓋᓎᓒᓗᓐᒉᓊᓍᓍᓎᓍᒗ"));
			}

			return oReturn;
		}

		/// <summary>
		/// Deletes the resource's saved files as well as removing it from the cache. An object not
		/// in the cache is silently ignored; any other type throws.
		/// </summary>
		public void RemoveResource(object oObject)
		{
			NWN2GameArea cArea = oObject as NWN2GameArea;
			NWN2GameConversation cConversation = oObject as NWN2GameConversation;
			NWN2GameScript cScript = oObject as NWN2GameScript;

			if (cArea != null)
			{
				if (this.Areas.Contains(cArea))
				{
					this.Areas.Remove(cArea);
					// Runs after removal from the dictionary, so the Removed event is raised
					// before the files are deleted.
					cArea.DeleteSavedFiles();

					cArea.NameChanged -= OnResourceChanged;
				}
			}
			else if (cConversation != null)
			{
				if (this.Conversations.Contains(cConversation))
				{
					this.Conversations.Remove(cConversation);
					cConversation.DeleteSavedFiles();
					cConversation.NameChanged -= OnResourceChanged;
				}
			}
			else if (cScript != null)
			{
				if (this.Scripts.Contains(cScript))
				{
					this.Scripts.Remove(cScript);
					cScript.DeleteSavedFiles();
					cScript.NameChanged -= OnResourceChanged;
				}
			}
			else
			{
				throw new Exception(StringEncryptor.Decrypt("ᒲᓗᓟᓊᓕᓒᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓋᓎᓒᓗᓐᒉᓛᓎᓖᓘᓟᓎᓍᒗ"));
			}
		}

		/// <summary>
		/// Gets a temporary name of any given type, based on a localized
		/// default base name for that type.
		/// </summary>
		public string GetTemporaryName(ModuleResourceType eType)
		{
			switch (eType)
			{
				case ModuleResourceType.Area:
					return this.GetTemporaryName(eType, OEILocalization.RMManager.GetString(this.GetType(), StringEncryptor.Decrypt("ᒮᒼᓈᒷᓀᒷᒛᒰᓊᓖᓎᒻᓎᓜᓘᓞᓛᓌᓎᒬᓘᓗᓝᓊᓒᓗᓎᓛᒭᓊᓝᓊᓈᒰᓎᓝᒽᓎᓖᓙᓘᓛᓊᓛᓢᒷᓊᓖᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ")));
				case ModuleResourceType.Conversation:
					return this.GetTemporaryName(eType, OEILocalization.RMManager.GetString(this.GetType(), StringEncryptor.Decrypt("ᒮᒼᓈᒷᓀᒷᒛᒰᓊᓖᓎᒻᓎᓜᓘᓞᓛᓌᓎᒬᓘᓗᓝᓊᓒᓗᓎᓛᒭᓊᓝᓊᓈᒰᓎᓝᒽᓎᓖᓙᓘᓛᓊᓛᓢᒷᓊᓖᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᒛ")));
				case ModuleResourceType.Script:
					return this.GetTemporaryName(eType, OEILocalization.RMManager.GetString(this.GetType(), StringEncryptor.Decrypt("ᒮᒼᓈᒷᓀᒷᒛᒰᓊᓖᓎᒻᓎᓜᓘᓞᓛᓌᓎᒬᓘᓗᓝᓊᓒᓗᓎᓛᒭᓊᓝᓊᓈᒰᓎᓝᒽᓎᓖᓙᓘᓛᓊᓛᓢᒷᓊᓖᓎᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡᒜ")));
				default:
					throw new Exception(StringEncryptor.Decrypt("ᒲᓗᓟᓊᓕᓒᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓝᓢᓙᓎᒉᓙᓊᓜᓜᓎᓍᒉᓝᓘᒉᒰᓎᓝᒽᓎᓖᓙᓘᓛᓊᓛᓢᒷᓊᓖᓎᒑᒒ"));
			}
		}

		/// <summary>
		/// Gets a temporary name of the specified type based on the specified name.
		/// </summary>
		/// <param name="eType">Target resource type</param>
		/// <param name="sBaseName">Base name to nominally attempt</param>
		/// <returns>A unique name close to the passed in base name if one is available</returns>
		/// <remarks>This method isn't thread safe.</remarks>
		public string GetTemporaryName(ModuleResourceType eType, string sBaseName)
		{
			OEIDictionaryWithEvents cResources = null;

			switch (eType)
			{
				case ModuleResourceType.Area:
					cResources = this.Areas;
					break;
				case ModuleResourceType.Conversation:
					cResources = this.Conversations;
					break;
				case ModuleResourceType.Cutscene:
					throw new Exception(StringEncryptor.Decrypt("ᒬᓞᓝᓜᓌᓎᓗᓎᒉᓛᓎᓜᓘᓞᓛᓌᓎᓜᒉᓊᓛᓎᒉᓗᓘᓝᒉᓒᓖᓙᓕᓎᓖᓎᓗᓝᓎᓍᒉᓢᓎᓝ"));
				case ModuleResourceType.Script:
					cResources = this.Scripts;
					break;
				default:
					throw new Exception(StringEncryptor.Decrypt("ᒲᓗᓟᓊᓕᓒᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓝᓢᓙᓎᒉᓙᓊᓜᓜᓎᓍᒉᓝᓘᒉᒲᓜᒷᓊᓖᓎᒸᓌᓌᓞᓙᓒᓎᓍᒑᒒ"));
			}

			// Strip a trailing numeric suffix and continue counting from it.
			Match cMatch = sm_iTemporaryNameCheckSuffix.Match(sBaseName);
			int iTempNameBase = 1;

			if (cMatch.Success)
			{
				sBaseName = cMatch.Groups[1].Value;
				int iStart = 0;
				// If the digits do not parse as an Int32, iStart stays 0 and counting starts at 1.
				Int32.TryParse(cMatch.Groups[2].Value, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo, out iStart);
				iTempNameBase = iStart + 1;
			}

			while (iTempNameBase < Int32.MaxValue)
			{
				// Trim the end of the base name so that the name with its
				// suffix fits within 32 characters.
				string sSuffix = iTempNameBase.ToString();
				// Example: a 30-character base with suffix "123" is 1 over 32, so the base is cut
				// to 29 characters before the suffix is added.
				int iExtraChars = sBaseName.Length + sSuffix.Length - 32;

				string sTempName;

				if (iExtraChars > 0)
				{
					// Breaks if the suffix alone is longer than 32 characters, because the cut
					// length would then be negative; with Int32 suffixes of at most 10 digits this
					// never happens.
					sTempName = sBaseName.Substring(0, sBaseName.Length - iExtraChars) + sSuffix;
				}
				else
				{
					sTempName = sBaseName + sSuffix;
				}

				// Uniqueness ignores case, matching the check AddResource uses.
				if (!cResources.ContainsCaseInsensitive(sTempName))
				{
					return sTempName;
				}
				iTempNameBase++;
			}

			// Only reached once every suffix up to Int32.MaxValue is taken; callers should expect
			// null.
			return null;
		}

		/// <summary>
		/// Tests to see if any given resource name of any given type exists, case insensitively.
		/// </summary>
		public bool IsNameOccupied(ModuleResourceType eType, string sName)
		{
			OEIDictionaryWithEvents cResources = null;

			switch (eType)
			{
				case ModuleResourceType.Area:
					cResources = this.Areas;
					break;
				case ModuleResourceType.Conversation:
					cResources = this.Conversations;
					break;
				case ModuleResourceType.Cutscene:
					throw new System.Exception(StringEncryptor.Decrypt("ᒬᓞᓝᓜᓌᓎᓗᓎᒉᓛᓎᓜᓘᓞᓛᓌᓎᓜᒉᓊᓛᓎᒉᓗᓘᓝᒉᓒᓖᓙᓕᓎᓖᓎᓗᓝᓎᓍᒉᓢᓎᓝ"));
				case ModuleResourceType.Script:
					cResources = this.Scripts;
					break;
				default:
					throw new System.Exception(StringEncryptor.Decrypt("ᒲᓗᓟᓊᓕᓒᓍᒉᓛᓎᓜᓘᓞᓛᓌᓎᒉᓝᓢᓙᓎᒉᓙᓊᓜᓜᓎᓍᒉᓝᓘᒉᒲᓜᒷᓊᓖᓎᒸᓌᓌᓞᓙᓒᓎᓍᒑᒒ"));
			}

			return cResources.ContainsCaseInsensitive(sName);
		}

		#region Event handling
		/// <summary>
		/// Keeps the dictionary key in step with a resource's new name, then passes the event on to
		/// outside listeners.
		/// </summary>
		private void OnResourceChanged(object sender, NameChangedEventArgs args)
		{
			NWN2GameArea cArea = args.Item as NWN2GameArea;
			NWN2GameConversation cConversation = args.Item as NWN2GameConversation;
			NWN2GameScript cScript = args.Item as NWN2GameScript;

			if (cArea != null)
			{
				this.Areas.Rename(args.OldName, args.NewName);
			}
			else if (cConversation != null)
			{
				this.Conversations.Rename(args.OldName, args.NewName);
			}
			else if (cScript != null)
			{
				this.Scripts.Rename(args.OldName, args.NewName);
			}

			// Bubble it up.
			if (this.m_eResourceNameChanged != null)
			{
				this.m_eResourceNameChanged(sender, args);
			}
		}

		/// <summary>
		/// Occurs when a resource is added to one of the collections.
		/// </summary>
		private void OnResourceAdded(OEIDictionaryWithEvents cSender, object oItem, object oItem2)
		{
			if (this.m_eResourceAdded != null)
			{
				this.m_eResourceAdded(cSender, oItem, oItem2);
			}
		}

		/// <summary>
		/// Occurs when a resource is removed from one of the collections.
		/// </summary>
		private void OnResourceRemoved(OEIDictionaryWithEvents cSender, object oItem, object oItem2)
		{
			if (this.m_eResourceRemoved != null)
			{
				this.m_eResourceRemoved(cSender, oItem, oItem2);
			}
		}

		/// <summary>
		/// Occurs when a collection is cleared.
		/// </summary>
		private void OnResourcesClearing(OEIDictionaryWithEvents cSender)
		{
			if (this.m_eResourcesClearing != null)
			{
				this.m_eResourcesClearing(cSender);
			}
		}

		#region Repository event handling
		/// <summary>
		/// Both here and in UnhookRepositoryHandlers, the overloads taking collection arguments are
		/// the ones bound, not the dictionary handlers with the same names.
		/// </summary>
		private void HookRepositoryHandlers()
		{
			if (this.Repository != null)
			{
				this.Repository.Resources.Inserted += this.OnResourceAdded;
				this.Repository.Resources.Removed += this.OnResourceRemoved;
				this.Repository.Resources.Cleared += this.OnResourcesClearing;
			}
		}

		private void UnhookRepositoryHandlers()
		{
			if (this.Repository != null)
			{
				this.Repository.Resources.Inserted -= this.OnResourceAdded;
				this.Repository.Resources.Removed -= this.OnResourceRemoved;
				this.Repository.Resources.Cleared -= this.OnResourcesClearing;
			}
		}

		/// <summary>
		/// Occurs when a resource within the repository has been inserted.
		/// </summary>
		private void OnResourceAdded(OEIGenericCollectionWithEvents<IResourceEntry> cSender, int iIndex, IResourceEntry cItem)
		{
		}

		/// <summary>
		/// Occurs when a resource within the repository has been removed.
		/// </summary>
		private void OnResourceRemoved(OEIGenericCollectionWithEvents<IResourceEntry> cSender, int iIndex, IResourceEntry cItem)
		{
		}

		/// <summary>
		/// Occurs when the contents of the repository are wiped out.
		/// </summary>
		/// <param name="cSender"></param>
		private void OnResourcesClearing(OEIGenericCollectionWithEvents<IResourceEntry> cSender)
		{
			this.Areas.Clear();
			this.Conversations.Clear();
			this.Scripts.Clear();
		}
		#endregion
		#endregion

		#region Events
		public event NameChangedEventHandler ResourceNameChanged
		{
			add { this.m_eResourceNameChanged += value; }
			remove { this.m_eResourceNameChanged -= value; }
		}

		public event OEIDictionaryWithEvents.ChangeHandler ResourceAdded
		{
			add { this.m_eResourceAdded += value; }
			remove { this.m_eResourceAdded -= value; }
		}

		public event OEIDictionaryWithEvents.ChangeHandler ResourceRemoved
		{
			add { this.m_eResourceRemoved += value; }
			remove { this.m_eResourceRemoved -= value; }
		}

		public event OEIDictionaryWithEvents.ClearHandler ResourcesClearing
		{
			add { this.m_eResourcesClearing += value; }
			remove { this.m_eResourcesClearing -= value; }
		}
		#endregion

		private static Regex sm_iTemporaryNameCheckSuffix = 
			new Regex(Demeanor.StringEncryptor.Decrypt("ᒑᒗᒓᒒᒑᓄᒙᒖᒢᓆᒔᒒᒍ"));
	}
}

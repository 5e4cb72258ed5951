/*
 * Exercises the module life cycle through the main form: new, save as a directory, reopen,
 * property grid edits, area export to an ERF and import, autosave, and the prompts around these.
 * Most tests build a fresh temporary module with an 8×8 entry area, area1, whose OnEnter script is
 * script1. Several save under GUID-based names in the modules directory and reopen through the
 * toolset's threaded open helper. Message boxes are answered by MessageBoxAnswer or a WhenModal
 * callback, as each would otherwise block the test thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Views;
using OEIShared.IO;
using OEIShared.IO.ERF;
using OEIShared.Utils;
using Xunit;

namespace NWN2Toolset.Tests
{
	/// <summary>Jobs 4-9 and 12: new, open, save, module properties, import, export, autosave.</summary>
	[Collection("Toolset")]
	public class ModuleTests
	{
		private readonly ToolsetFixture m_cToolset;

		public ModuleTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>
		/// Calls a non-public handler on the main form by name, passing the form as sender and
		/// empty arguments; a wrong name makes GetMethod return null and the call throw.
		/// </summary>
		private static void Invoke(string sMethod)
		{
			typeof(NWN2ToolsetMainForm).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(NWN2ToolsetMainForm.App, new object[] { NWN2ToolsetMainForm.App, EventArgs.Empty });
		}

		/// <summary>A new module with an entry area and a script, as File › New and the new area/script menus make it.</summary>
		private NWN2GameModule NewModuleWithAreaAndScript()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			NWN2GameModule cModule = cApp.Module;
			NWN2GameArea cArea = new NWN2GameArea();
			cArea.Size = new Size(8, 8);
			cArea.Name = "area1";
			// The area is added to the module before InitializeArea, which gets the module's temp
			// folder and repository to write into.
			cModule.AddResource(cArea);
			cArea.InitializeArea("area1", cModule.TempDirectory, cModule.Repository);
			NWN2GameScript cScript = new NWN2GameScript("script1", cModule.TempDirectory, cModule.Repository);
			cModule.AddResource(cScript);
			cScript.Data = "void main() {}";
			// Serializing writes the script text into the module's temp folder, where later tests
			// read script1.nss back.
			cScript.OEISerialize();
			cArea.OnEnterScript = cScript.Resource;
			cArea.OEISerialize();
			// With an entry area set, saving does not stop to ask about a missing one, as it does
			// in SavingWithoutEntryAreaAsksAndNoWritesNothing.
			cModule.ModuleInfo.EntryArea = cArea.AreaResource;
			return cModule;
		}

		private static void OpenDirectory(string sName)
		{
			// CloseModule must return true, otherwise the test fails here instead of opening over
			// the old module.
			Assert.True(NWN2ToolsetMainForm.App.CloseModule(true));
			OEIShared.UI.ThreadedProgressDialog cDialog = new OEIShared.UI.ThreadedProgressDialog();
			// The open runs as the progress dialog's worker thread, and ShowDialog blocks until it
			// finishes.
			cDialog.WorkerThread = new ThreadedOpenHelper(NWN2ToolsetMainForm.App, sName, ModuleLocationType.Directory).Go;
			cDialog.ShowDialog();
		}

		[Fact]
		public void NewModuleReplacesTheOldOneWithATemporaryModule()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			NWN2GameModule cOld = cApp.Module;
			// The old temp folder is kept so the test can check that File › New deletes it.
			string sOldFolder = cOld.TempDirectory;
			cApp.DoNewModule(true);
			Assert.NotSame(cOld, cApp.Module);
			Assert.Equal(ModuleLocationType.Temporary, cApp.Module.LocationType);
			Assert.True(File.Exists(Path.Combine(cApp.Module.TempDirectory, NWN2ToolsetMainForm.ModuleInfoFilenameLeaf)));
			Assert.False(Directory.Exists(sOldFolder));

			// File › New on a changed module, Yes to saving it, then the save dialog cancelled: the module stays.
			NWN2GameModule cChanged = cApp.Module;
			cChanged.Dirty = true;
			// The callback tells the message box (Yes, save) from the save dialog (Cancel) by the
			// form's type name.
			using (CampaignAndPluginTests.WhenModal(f => { f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.Cancel; }))
			{
				Invoke("OnMenuFileNew");
			}
			// Cancelling the save stops the New, so the same module stays dirty; the flag is
			// cleared afterwards so later tests are not prompted.
			Assert.Same(cChanged, cApp.Module);
			Assert.True(cChanged.Dirty);
			cChanged.Dirty = false;
		}

		[Fact]
		public void SaveAsDirectoryThenOpenDirectoryGivesTheModuleBack()
		{
			NWN2GameModule cModule = NewModuleWithAreaAndScript();
			string sName = "dir" + Guid.NewGuid().ToString("N");
			// A bare name puts the module under ModulesDirectory, which the reopen below builds
			// its path from, and the module takes that name.
			m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			Assert.Equal(sName, cModule.Name);
			cModule.ModuleInfo.Tag = "SavedAgain";
			// Changing the tag and saving again checks that File › Save writes to the same folder,
			// since the reopened module must show the new tag.
			Assert.True(m_cToolset.App.DoMenuFileSave());
			OpenDirectory(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName));
			NWN2GameModule cOpened = m_cToolset.App.Module;
			Assert.NotSame(cModule, cOpened);
			Assert.Equal(ModuleLocationType.Directory, cOpened.LocationType);
			Assert.Equal(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName), cOpened.Repository.DirectoryName);
			Assert.Equal("area1", cOpened.ModuleInfo.EntryArea.ResRef.Value);
			Assert.Equal("SavedAgain", cOpened.ModuleInfo.Tag);
			// A missing resource comes back as a MissingResourceEntry, not null, so the check is
			// on the entry's type.
			Assert.False(cOpened.Repository.FindResource(new OEIResRef("script1"), BWResourceTypes.GetResourceType("NSS")) is MissingResourceEntry);
		}

		[Fact]
		public void ModulePropertiesEditedInTheGridStandAfterSaveAndReopen()
		{
			NewModuleWithAreaAndScript();
			Invoke("EditModuleProperties_Click");
			// The handler puts ModuleInfo into the default property grid; setting Tag through
			// TypeDescriptor makes the same change a grid edit makes.
			object oInfo = m_cToolset.App.DefaultPropertyGrid.SelectedObjects[0];
			Assert.Same(m_cToolset.App.Module.ModuleInfo, oInfo);
			TypeDescriptor.GetProperties(oInfo)["Tag"].SetValue(oInfo, "EditedTag");
			string sName = "props" + Guid.NewGuid().ToString("N");
			m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			OpenDirectory(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName));
			Assert.Equal("EditedTag", m_cToolset.App.Module.ModuleInfo.Tag);
		}

		/// <summary>Export as FileExportModule_Click does it: the chosen area, its files and the script it needs.</summary>
		private static string ExportArea(NWN2GameModule cModule, string sFile)
		{
			NWN2GameArea cArea = cModule.Areas["area1"];
			ResourceEntryCollection cEntries = new ResourceEntryCollection();
			// The export set is the area's own files plus its dependencies that live in the
			// module's repository (script1 here), without duplicates; dependencies from other
			// repositories are left out.
			cEntries.Merge(cArea.GetResourcesToExport());
			foreach (IResourceEntry cEntry in cArea.GetResourceDependencies())
			{
				if (cEntry.Repository == cModule.Repository && !cEntries.Contains(cEntry))
				{
					cEntries.Add(cEntry);
				}
			}
			string sTemp = ToolsetFixture.NewFolder();
			using (ERFFile cErf = new ERFFile())
			{
				foreach (IResourceEntry cEntry in cEntries)
				{
					string sPath = Path.Combine(sTemp, cEntry.FullName);
					// Each entry is copied to a file named by its full name and released, then
					// added to the ERF by that disk path for Save to read.
					OEIShared.Utils.CommonUtils.WriteStreamToFile(cEntry.GetStream(false), sPath);
					cEntry.Release();
					ERFResource cResource = new ERFResource();
					cResource.DiskFilename = sPath;
					cErf.Resources.Add(cResource);
				}
				cErf.Save(sFile);
			}
			return sFile;
		}

		/// <summary>Import as OnMenuFileImport does it for one chosen file.</summary>
		private static void Import(string sFile)
		{
			using (ERFResourceRepository cRepo = new ERFResourceRepository(sFile))
			{
				// The ERF repository is registered with the resource manager only while
				// ImportResources runs, and removed before it is disposed.
				ResourceManager.Instance.AddRepository(cRepo);
				NWN2ToolsetMainForm.App.Module.ImportResources(cRepo);
				ResourceManager.Instance.RemoveRepository(cRepo);
			}
		}

		[Fact]
		public void ExportedAreaWithItsScriptImportsIntoANewModule()
		{
			NWN2GameModule cModule = NewModuleWithAreaAndScript();
			string sErf = ExportArea(cModule, Path.Combine(ToolsetFixture.NewFolder(), "area1.erf"));
			m_cToolset.App.DoNewModule(true);
			// OK answers any message box the import shows.
			using (new MessageBoxAnswer(DialogResult.OK))
			{
				Import(sErf);
			}
			NWN2GameModule cNew = m_cToolset.App.Module;
			Assert.True(cNew.Areas.ContainsCaseInsensitive("area1"));
			Assert.True(cNew.Scripts.ContainsCaseInsensitive("script1"));
			// The script's text must come through the ERF unchanged.
			Assert.Equal("void main() {}", File.ReadAllText(Path.Combine(cNew.TempDirectory, "script1.nss")));
		}
	
		[Fact]
		public void AutosaveRotatesTheCopiesInTheSavecacheFolder()
		{
			NWN2GameModule cModule = NewModuleWithAreaAndScript();
			string sFileName = cModule.FileName;
			string sBase = Path.Combine(Path.Combine(cModule.Repository.DirectoryName, "savecache"), cModule.Name + "_autosaved_module");
			Directory.CreateDirectory(Path.GetDirectoryName(sBase));
			int iCopies = NWN2ToolsetPreferences.Instance.General.AutosaveCopies;
			// Fills copies 1 to AutosaveCopies, each holding its own number: with 3 copies,
			// _autosaved_module1.mod holds "1", 2 holds "2" and 3 holds "3".
			for (int i = 1; i <= iCopies; i++)
			{
				File.WriteAllText(sBase + i + ".mod", i.ToString());
			}
			typeof(NWN2ToolsetMainForm).GetMethod("DoAutosave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_cToolset.App, null);
			// After DoAutosave each copy i must hold i+1 (with 3 copies, 1 holds "2" and 2 holds
			// "3"), that is, shifted down one slot; the last copy is not checked.
			for (int i = 1; i < iCopies; i++)
			{
				Assert.Equal((i + 1).ToString(), File.ReadAllText(sBase + i + ".mod"));
			}
			// Autosaving must leave the module's file name and Temporary location as they were.
			Assert.Equal(sFileName, cModule.FileName);
			Assert.Equal(ModuleLocationType.Temporary, cModule.LocationType);
		}
	
		[Fact]
		public void OpeningAFolderThatHoldsNoModuleFallsBackToANewModule()
		{
			string sFolder = ToolsetFixture.NewFolder();
			OpenDirectory(sFolder);
			// A folder with no module in it ends in a new temporary module that still has a
			// repository.
			Assert.Equal(ModuleLocationType.Temporary, m_cToolset.App.Module.LocationType);
			Assert.NotNull(m_cToolset.App.Module.Repository);
		}

		[Fact]
		public void SavingWithoutEntryAreaAsksAndNoWritesNothing()
		{
			m_cToolset.App.DoNewModule(true);
			string sName = "noentry" + Guid.NewGuid().ToString("N");
			// No to the missing entry area question cancels the save: no folder is made and the
			// module stays Temporary.
			using (new MessageBoxAnswer(DialogResult.No))
			{
				m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			}
			Assert.False(Directory.Exists(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName)));
			Assert.Equal(ModuleLocationType.Temporary, m_cToolset.App.Module.LocationType);
		}

		[Fact]
		public void ImportingAResourceTheModuleHasAsksAndYesReplacesItOnce()
		{
			NWN2GameModule cModule = NewModuleWithAreaAndScript();
			string sErf = ExportArea(cModule, Path.Combine(ToolsetFixture.NewFolder(), "area1.erf"));
			// Changing the script on disk lets the test see that the import replaced it.
			File.WriteAllText(Path.Combine(cModule.TempDirectory, "script1.nss"), "changed");
			using (new MessageBoxAnswer(DialogResult.Yes))
			{
				Import(sErf);
			}
			Assert.Equal(1, cModule.Scripts.Count);
			Assert.Equal(1, cModule.Areas.Count);
			Assert.Equal("void main() {}", File.ReadAllText(Path.Combine(cModule.TempDirectory, "script1.nss")));
			// Yes to the replace question restores the exported text and leaves one script, one
			// area and a single NSS entry for script1, with no duplicate.
			Assert.Single(cModule.Repository.Resources, e => e.ResRef.Value == "script1" && e.ResourceType == BWResourceTypes.GetResourceType("NSS"));
		}
	}
}

/*
 * Drives the journal, faction, 2DA and resource finder viewers of the main form through their
 * private handlers, then checks the data they hold or write, often after the fixture saves and
 * reopens the module. ViewMenu runs a View menu handler and returns the viewer it shows. Call
 * finds a private method by name and argument count, and Field<T> reads private fields. Most tests
 * start from a new temporary module. Tests that link a campaign, write to the override folder or
 * replace files with folders undo that before ending.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.IO;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Journal;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.NWN2.Views;
using OEIShared.IO;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using SourceGrid2;
using Xunit;

namespace NWN2Toolset.Tests
{
	/// <summary>Jobs 20-23: journal, factions, the 2DA viewer and the resource finder.</summary>
	[Collection("Toolset")]
	public class ResourceViewerTests
	{
		/// <summary>
		/// Shared with the other classes of the "Toolset" collection.
		/// </summary>
		private readonly ToolsetFixture m_cToolset;

		public ResourceViewerTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		private static object Call(object oTarget, string sMethod, params object[] aArgs)
		{
			// Picks the first instance method with that name and argument count, so overloads that
			// differ only in parameter types are not told apart; an empty aArgs selects a
			// parameterless method.
			foreach (MethodInfo cMethod in oTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (cMethod.Name == sMethod && cMethod.GetParameters().Length == aArgs.Length)
				{
					return cMethod.Invoke(oTarget, aArgs);
				}
			}
			throw new MissingMethodException(sMethod);
		}

		/// <summary>Runs a View menu handler of the main form and gives back the viewer of the tab it shows.</summary>
		private T ViewMenu<T>(string sHandler) where T : Control
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			// The handler gets the main form as sender; DoEvents lets the tab and its viewer come
			// up before the viewers are listed.
			Call(cApp, sHandler, cApp, EventArgs.Empty);
			Application.DoEvents();
			// The first viewer of type T is returned; when there is none, the test fails naming
			// the type.
			foreach (INWN2Viewer cViewer in cApp.GetAllViewers())
			{
				if (cViewer is T)
				{
					return (T)cViewer;
				}
			}
			throw new Xunit.Sdk.XunitException("no " + typeof(T).Name + " shown");
		}

		private static T Field<T>(object oTarget, string sField)
		{
			return (T)oTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTarget);
		}

		[Fact]
		public void JournalCategoryAndEntryAddedInTheViewerStandAfterSaveAndReopen()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2JournalViewer cViewer = ViewMenu<NWN2JournalViewer>("ViewModuleJournal_Click");
			Assert.Same(m_cToolset.App.Module.Journal, cViewer.Journal);
			// Adds a category and then an entry; the checks after reopening read the module's
			// journal as it stands after the fixture's SaveAndReopen.
			Call(cViewer, "OnAddCategory", null, EventArgs.Empty);
			Call(cViewer, "UIAddEntries", null, EventArgs.Empty);
			NWN2JournalCategory cCategory = cViewer.Journal.Categories[0];
			cCategory.Tag = "q_rescue";
			cCategory.Entries[0].Comment = "found the girl";
			m_cToolset.SaveAndReopen();
			NWN2Journal cJournal = m_cToolset.App.Module.Journal;
			Assert.Single(cJournal.Categories);
			Assert.Equal("q_rescue", cJournal.Categories[0].Tag);
			Assert.Equal("found the girl", cJournal.Categories[0].Entries[0].Comment);
		}

		/// <summary>A copied entry pasted with two categories selected: each category gets an entry of its own.</summary>
		[Fact]
		public void JournalEntryPastedIntoTwoCategoriesIsEachCategorysOwn()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2JournalViewer cViewer = ViewMenu<NWN2JournalViewer>("ViewModuleJournal_Click");
			Call(cViewer, "OnAddCategory", null, EventArgs.Empty);
			Call(cViewer, "UIAddEntries", null, EventArgs.Empty);
			// Copy and Paste are called with no arguments, which Call matches to parameterless
			// methods.
			Call(cViewer, "Copy");
			Call(cViewer, "OnAddCategory", null, EventArgs.Empty);
			// The first category is selected too, so the paste has two target categories.
			cViewer.Journal.Categories[0].TreeNode.Selected = true;
			Call(cViewer, "Paste");
			foreach (NWN2JournalCategory cCategory in cViewer.Journal.Categories)
			{
				foreach (NWN2JournalEntry cEntry in cCategory.Entries)
				{
					// Each entry's private parent field must point at the category holding it,
					// which fails if one entry object were shared by both categories.
					Assert.Same(cCategory, Field<NWN2JournalCategory>(cEntry, "m_oParentCategory"));
				}
			}
			Assert.Single(cViewer.Journal.Categories[1].Entries);
		}

		[Fact]
		public void CampaignJournalEditedInTheViewerIsSavedInTheCampaign()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2Campaign cCampaign = new NWN2Campaign();
			// A GUID-based name keeps this campaign apart from any other in the manager's list.
			cCampaign.Name = "j3" + Guid.NewGuid().ToString("N");
			NWN2CampaignManager.Instance.Campaigns.Add(cCampaign);
			m_cToolset.App.Module.ModuleInfo.CampaignID = cCampaign.CampaignID;
			try
			{
				NWN2JournalViewer cViewer = ViewMenu<NWN2JournalViewer>("ViewCampaignJournal_Click");
				Assert.Same(cCampaign.Journal, cViewer.Journal);
				Call(cViewer, "OnAddCategory", null, EventArgs.Empty);
				cViewer.Journal.Categories[0].Tag = "q_campaign";
				// The campaign journal is saved, then read into a fresh journal from the
				// campaign's own folder to show the edit reached that file.
				cViewer.SaveContents(false, 0);
				NWN2Journal cRead = new NWN2Journal();
				cRead.OEIUnserialize(Path.Combine(cCampaign.Repository.DirectoryName, cCampaign.Journal.Resource.FullName));
				Assert.Equal("q_campaign", cRead.Categories[0].Tag);
			}
			finally
			{
				// Unlinks and drops the campaign even when an assertion fails, so later tests see
				// neither.
				m_cToolset.App.Module.ModuleInfo.CampaignID = Guid.Empty;
				NWN2CampaignManager.Instance.Campaigns.Remove(cCampaign);
			}
		}

		/// <summary>A journal or faction viewer closed while its file cannot be written stays open; the journal viewer still numbers new entries.</summary>
		[Fact]
		public void JournalAndFactionViewersClosedWhileTheirSaveFailsStayOpen()
		{
			m_cToolset.App.DoNewModule(true);
			string sFolder = m_cToolset.App.Module.Repository.DirectoryName;
			NWN2JournalViewer cJournalViewer = ViewMenu<NWN2JournalViewer>("ViewModuleJournal_Click");
			NWN2FactionViewer cFactionViewer = ViewMenu<NWN2FactionViewer>("ViewFactionData_Click");
			// The journal file and factions.fac in the module folder are each replaced by a folder
			// of the same name, so writing either file fails.
			string[] aFiles = { Path.Combine(sFolder, cJournalViewer.Journal.Resource.FullName), Path.Combine(sFolder, "factions.fac") };
			foreach (string sFile in aFiles)
			{
				File.Delete(sFile);
				Directory.CreateDirectory(sFile);
			}
			// Each failed save shows a message box answered OK, and the viewers must still be
			// listed afterwards.
			using (new MessageBoxAnswer(DialogResult.OK))
			{
				m_cToolset.App.CloseViewer(cJournalViewer, false);
				m_cToolset.App.CloseViewer(cFactionViewer, false);
			}
			Assert.Contains(cJournalViewer, m_cToolset.App.GetAllViewers());
			Assert.Contains(cFactionViewer, m_cToolset.App.GetAllViewers());
			Call(cJournalViewer, "OnAddCategory", null, EventArgs.Empty);
			cJournalViewer.Journal.Categories[0].AddEntry();
			Assert.Equal(11u, cJournalViewer.Journal.Categories[0].AddEntry().ID);
			// With the folders gone the saves succeed, the viewers close and both files are
			// written again.
			foreach (string sFile in aFiles)
			{
				Directory.Delete(sFile);
			}
			m_cToolset.App.CloseViewer(cJournalViewer, false);
			m_cToolset.App.CloseViewer(cFactionViewer, false);
			Assert.True(File.Exists(aFiles[0]) && File.Exists(aFiles[1]));
		}

		[Fact]
		public void FactionAddedAndStandingChangedInTheGridStandAfterSaveAndReopen()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2FactionViewer cViewer = ViewMenu<NWN2FactionViewer>("ViewFactionData_Click");
			NWN2FactionData cFactions = cViewer.Faction;
			int iCount = cFactions.Factions.Count;
			Call(cViewer, "OnCreateNewFaction", null, EventArgs.Empty);
			Assert.Equal(iCount + 1, cFactions.Factions.Count);
			SuperSourceGrid cGrid = Field<SuperSourceGrid>(cViewer, "m_Grid");
			// Row iCount is the new faction; the test expects grid column 2 to hold its standing
			// toward faction 1, which GetStanding(iCount, 1) reads back as 42.
			Position cPosition = new Position(iCount, 2);
			cGrid[iCount, 2].Value = 42;
			// The grid's update handler is raised by hand with the edited cell and its position.
			Call(cViewer, "OnGridUpdate", cGrid, new PositionCancelEventArgs(cPosition, cGrid[iCount, 2]));
			m_cToolset.SaveAndReopen();
			NWN2FactionData cOpened = m_cToolset.App.Module.FactionData;
			// NotSame shows the faction data was loaded anew rather than kept from before the
			// save.
			Assert.NotSame(cFactions, cOpened);
			Assert.Equal(iCount + 1, cOpened.Factions.Count);
			Assert.Equal(42, cOpened.GetStanding(iCount, 1));
		}
	
		/// <summary>
		/// Remove in the faction viewer: a standard faction stays; an added one goes, and the grid closes up around it
		/// (the standings of the factions after it move with them, their IDs follow their places).
		/// </summary>
		[Fact]
		public void RemovingAFactionKeepsTheStandardOnesAndClosesUpTheGrid()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2FactionViewer cViewer = ViewMenu<NWN2FactionViewer>("ViewFactionData_Click");
			NWN2FactionData cFactions = cViewer.Faction;
			ListView cList = Field<ListView>(cViewer, "listView1");
			int iCount = cFactions.Factions.Count;
			Call(cViewer, "OnCreateNewFaction", null, EventArgs.Empty);
			Call(cViewer, "OnCreateNewFaction", null, EventArgs.Empty);
			// The later of the two added factions is kept, so its place, ID and standings can be
			// followed after the one before it is removed.
			NWN2Faction cLast = cFactions.Factions[iCount + 1];
			// Sets standing 7 at (iCount + 1, 1) and 3 at (1, iCount + 1).
			cFactions.SetStanding(iCount + 1, 1, 7);
			cFactions.SetStanding(1, iCount + 1, 3);
			cList.Items[1].Selected = true;
			// Item 1 is a standard faction, so the removal leaves the count at iCount + 2.
			Call(cViewer, "OnRemoveFaction", null, EventArgs.Empty);
			Assert.Equal(iCount + 2, cFactions.Factions.Count);
			cList.Items[1].Selected = false;
			// Item iCount is the first added faction. With 5 factions at start, factions 5 and 6
			// are added; removing 5 moves faction 6 to index 5 with ID 5, and its standings 7 and
			// 3 move from row and column 6 to 5.
			cList.Items[iCount].Selected = true;
			Call(cViewer, "OnRemoveFaction", null, EventArgs.Empty);
			Assert.Equal(iCount + 1, cFactions.Factions.Count);
			Assert.Same(cLast, cFactions.Factions[iCount]);
			Assert.Equal((uint)iCount, cLast.ID);
			Assert.Equal(7, cFactions.GetStanding(iCount, 1));
			Assert.Equal(3, cFactions.GetStanding(1, iCount));
		}

		/// <summary>An entry's ID already used in its category is refused and the old one stays.</summary>
		[Fact]
		public void JournalEntryKeepsItsIDWhenTheNewOneIsTakenInItsCategory()
		{
			NWN2JournalCategory cCategory = new NWN2Journal().AddCategory();
			NWN2JournalEntry cFirst = cCategory.AddEntry();
			NWN2JournalEntry cSecond = cCategory.AddEntry();
			cFirst.ID = 10;
			cSecond.ID = 20;
			// 10 is already held by cFirst in the same category, so this set is refused and the ID
			// stays 20.
			cSecond.ID = 10;
			Assert.Equal(20u, cSecond.ID);
		}

		[Fact]
		public void TwoDAPickedFromTheResourceManagerIsEditedInTheGridAndSavedToTheOverride()
		{
			NWN2Pick2DADialog cPick = new NWN2Pick2DADialog();
			ListBox cList = Field<ListBox>(cPick, "m_Cursors");
			// The picker's list is searched for the exact table name, and selecting it fills
			// SelectedItem.
			cList.SelectedIndex = cList.FindStringExact("iprp_costtable.2da");
			// DoEvents lets the viewer appear before it is looked up by resource.
			NWN2ToolsetMainForm.App.ShowResource(TwoDAManager.Instance.Get(cPick.SelectedItem.ResRef));
			Application.DoEvents();
			NWN2TwoDAViewer cViewer = (NWN2TwoDAViewer)m_cToolset.App.GetViewerForResource(TwoDAManager.Instance.Get("iprp_costtable"));
			// A row is added and grid row 1 is filled; the checks find these values in the saved
			// file's row 0.
			Call(cViewer, "onClickAdd", null, EventArgs.Empty);
			SuperSourceGrid cGrid = Field<SuperSourceGrid>(cViewer, "myGrid");
			cGrid[1, 1] = new SourceGrid2.Cells.Real.Cell("Plus1", typeof(string));
			cGrid[1, 2] = new SourceGrid2.Cells.Real.Cell("7", typeof(string));
			Call(cViewer, "onClickSave");
			// The save goes to the user override folder. The file is read back, then deleted and
			// the 2DA cache cleared, so later tests load the table without this edit.
			string sSaved = Path.Combine(NWN2ResourceManager.Instance.UserOverrideDirectory.DirectoryName, "iprp_costtable.2da");
			TwoDAFile cSaved = new TwoDAFile(File.OpenRead(sSaved), "iprp_costtable.2da");
			File.Delete(sSaved);
			TwoDAManager.Instance.Clear();
			Assert.Equal(4, cSaved.RowCount);
			Assert.Equal("Plus1", cSaved["Label"][0]);
			Assert.Equal("7", cSaved["Cost"][0]);
		}

		/// <summary>
		/// The finder lists the module's conversations and compiled scripts whose names hold the typed text, in any case.
		/// (Opening the found entry hands it to the conversation or script viewer, which do not come up here; see the report.)
		/// </summary>
		[Fact]
		public void ResourceFinderFindsConversationsAndCompiledScriptsByName()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2GameModule cModule = m_cToolset.App.Module;
			// Only constructed on the module's repository, not added to the module, yet the finder
			// must still list it.
			new NWN2GameConversation("talk_j3", cModule.TempDirectory, cModule.Repository);
			// A compiled script resource is made in the same repository, given one zero byte and
			// released after writing.
			IResourceEntry cEntry = cModule.Repository.CreateResource(new OEIResRef("gate_j3"), BWResourceTypes.GetResourceType("NCS"));
			using (Stream cStream = cEntry.GetStream(true))
			{
				cStream.WriteByte(0);
			}
			cEntry.Release();
			NWN2OpenResourceDialog cFinder = Field<NWN2OpenResourceDialog>(m_cToolset.App, "m_ResourceFinderDialog");
			cFinder.Show();
			// The upper-case "_J3" must still match the lower-case names.
			Field<TextBox>(cFinder, "searchTextBox").Text = "_J3";
			// The search timer's tick handler is called directly instead of waiting for the timer.
			Call(cFinder, "iSearchText_Tick", null, EventArgs.Empty);
			cFinder.Hide();
			ListView cResults = Field<ListView>(cFinder, "resourceListView");
			// Exactly the two resources made above match, each listed by name with its extension.
			Assert.Equal(2, cResults.Items.Count);
			Assert.NotNull(cResults.FindItemWithText("gate_j3.ncs"));
			Assert.NotNull(cResults.FindItemWithText("talk_j3.dlg"));
		}
	}
}

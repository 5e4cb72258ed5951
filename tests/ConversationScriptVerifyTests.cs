/*
 * Exercises conversations, scripts, the conversation search dialog and module verification in the
 * fixture's current module. Resources are made the way the toolset's New commands make them and
 * changed through the data classes. They are then written and read back into fresh objects, so the
 * checks see only what was saved. Private dialog members are reached through Field<T> and
 * MethodInfo lookups. Results in the verify and search panels are read from the first ListView
 * inside each panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.UI;
using NWN2Toolset.Plugins;
using OEIShared.IO;
using OEIShared.Utils;
using Xunit;

namespace NWN2Toolset.Tests
{
	[Collection("Toolset")]
	public class ConversationScriptVerifyTests
	{
		private readonly ToolsetFixture m_cToolset;

		public ConversationScriptVerifyTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>
		/// Keeps the verify panel items whose Tag equals the given output type; each item's Tag is
		/// unboxed as that enum, so an item with any other Tag would make this throw.
		/// </summary>
		private ListViewItem[] VerifyResults(NWN2VerifyOutputType eType)
		{
			ListView cList = m_cToolset.App.VerifyOutput.Controls.OfType<ListView>().First();
			return cList.Items.Cast<ListViewItem>().Where(i => (NWN2VerifyOutputType)i.Tag == eType).ToArray();
		}

		/// <summary>A new conversation made the way File > New conversation makes it, held in the module.</summary>
		private NWN2GameConversation NewConversation()
		{
			NWN2GameModule cModule = m_cToolset.App.Module;
			// Uses a temporary name with the module's temp folder and repository. The instance
			// AddResource returns is the one used from here on, and Demand is called on it before
			// lines are inserted.
			NWN2GameConversation cConv = new NWN2GameConversation(cModule.GetTemporaryName(ModuleResourceType.Conversation), cModule.TempDirectory, cModule.Repository);
			cConv = cModule.AddResource(cConv) as NWN2GameConversation;
			cConv.Demand();
			return cConv;
		}

		private static NWN2GameConversation Reopen(NWN2GameConversation cConv)
		{
			// Writes the conversation to its resource, then builds and loads a new object on that
			// same resource.
			cConv.OEISerialize(false);
			NWN2GameConversation cReopened = new NWN2GameConversation(cConv.Resource);
			cReopened.Demand();
			return cReopened;
		}

		[Fact]
		public void ConversationLinesConditionsActionsAndLinksSaveAndReopen()
		{
			NWN2GameModule cModule = m_cToolset.App.Module;
			NWN2GameScript cScript = new NWN2GameScript(cModule.GetTemporaryName(ModuleResourceType.Script), cModule.TempDirectory, cModule.Repository);
			cScript = cModule.AddResource(cScript) as NWN2GameScript;
			NWN2GameConversation cConv = NewConversation();

			// InsertChild(null) makes a starting entry, and passing a connector makes a child
			// under it, here a reply.
			NWN2ConversationConnector cEntry = cConv.InsertChild(null);
			cEntry.Text[BWLanguages.CurrentLanguage] = "Hello there.";
			cEntry.Comment = "first";
			NWN2ConversationConnector cReply = cConv.InsertChild(cEntry);
			cReply.Text[BWLanguages.CurrentLanguage] = "Goodbye.";
			NWN2ConditionalFunctor cCondition = new NWN2ConditionalFunctor();
			cCondition.Script = cScript.Resource;
			cReply.Conditions.Add(cCondition);
			NWN2ScriptFunctor cAction = new NWN2ScriptFunctor();
			cAction.Script = cScript.Resource;
			cReply.Actions.Add(cAction);
			// The link points back at the entry's line instead of copying it, which is why the
			// reopened conversation still has one entry and one reply.
			NWN2ConversationConnector cLink = cConv.InsertLink(cReply, cEntry.Line);
			Assert.True(cConv.HasChanged);

			NWN2GameConversation cReopened = Reopen(cConv);
			NWN2ConversationConnector cEntry2 = cReopened.StartingList[0];
			Assert.Equal("Hello there.", cEntry2.Text[BWLanguages.CurrentLanguage]);
			Assert.Equal("first", cEntry2.Comment);
			NWN2ConversationConnector cReply2 = cEntry2.Line.Children[0];
			Assert.Equal(NWN2ConversationConnectorType.Reply, cReply2.Type);
			Assert.Equal("Goodbye.", cReply2.Text[BWLanguages.CurrentLanguage]);
			Assert.Equal(cScript.Name, cReply2.Conditions[0].Script.ResRef.Value);
			Assert.Equal(cScript.Name, cReply2.Actions[0].Script.ResRef.Value);
			NWN2ConversationConnector cLink2 = cReply2.Line.Children[0];
			Assert.True(cLink2.Link);
			// Same, not equal: the reopened link and the entry share one line object.
			Assert.Same(cEntry2.Line, cLink2.Line);
			Assert.Equal(1, cReopened.Entries.Count);
			Assert.Equal(1, cReopened.Replies.Count);
		}

		[Fact]
		public void RemovingALineRemovesItsChildrenAndTheLinksToIt()
		{
			NWN2GameConversation cConv = NewConversation();
			NWN2ConversationConnector cEntry = cConv.InsertChild(null);
			NWN2ConversationConnector cReply = cConv.InsertChild(cEntry);
			NWN2ConversationConnector cOther = cConv.InsertChild(null);
			NWN2ConversationConnector cOtherReply = cConv.InsertChild(cOther);
			cConv.InsertLink(cOtherReply, cEntry.Line);

			// Removing the entry takes its reply and the link in the other branch with it: 3
			// connectors go, leaving cOther and cOtherReply, hence 2.
			NWN2ConversationConnectorCollection cRemoved = cConv.RemoveNode(cEntry);

			Assert.Equal(3, cRemoved.Count);
			Assert.Empty(cOtherReply.Line.Children.Cast<NWN2ConversationConnector>());
			Assert.Same(cOther, cConv.StartingList.Cast<NWN2ConversationConnector>().Single());
			Assert.Equal(2, cConv.GetAllConnectors().Count);
			Assert.DoesNotContain(cReply.Line, cConv.Replies.Cast<NWN2ConversationLine>());
		}

		/// <summary>Copying a line whose link points at a line that no connector owns leaves that link out of the copy.</summary>
		[Fact]
		public void CopyingALineLeavesOutALinkToALineNoConnectorOwns()
		{
			NWN2GameConversation cConv = NewConversation();
			NWN2ConversationConnector cEntry = cConv.InsertChild(null);
			NWN2ConversationConnector cReply = cConv.InsertChild(cEntry);
			cConv.InsertLink(cReply, cEntry.Line);
			// Clearing the owner makes the entry's line one that no connector owns.
			cEntry.Line.OwningConnector = null;

			// Replicate copies the reply with its third argument true; FixupLinkRecursive then
			// gets the copy's subtree to resolve links against.
			NWN2ConversationConnector cCopy = NWN2ConversationConnector.Replicate(cReply, cConv, true);
			cCopy.FixupLinkRecursive(cConv, NWN2ConversationConnectorCollection.FromSubtree(cCopy));

			Assert.Empty(cCopy.Line.Children.Cast<NWN2ConversationConnector>());
		}

		/// <summary>Renaming a script or a conversation to the name another of its kind holds is refused with a warning.</summary>
		[Fact]
		public void RenamingToTheNameAnotherResourceOfItsKindHoldsIsRefused()
		{
			NWN2GameModule cModule = m_cToolset.App.Module;
			NWN2GameScript cFirst = cModule.AddResource(new NWN2GameScript(cModule.GetTemporaryName(ModuleResourceType.Script), cModule.TempDirectory, cModule.Repository)) as NWN2GameScript;
			NWN2GameScript cSecond = cModule.AddResource(new NWN2GameScript(cModule.GetTemporaryName(ModuleResourceType.Script), cModule.TempDirectory, cModule.Repository)) as NWN2GameScript;
			NWN2GameConversation cConv = NewConversation();
			NWN2GameConversation cOther = NewConversation();
			string sScript = cSecond.Name;
			string sConv = cOther.Name;
			// MessageBoxAnswer answers the warning boxes with OK while both renames run;
			// afterwards each resref still holds its old name.
			using (new MessageBoxAnswer(DialogResult.OK))
			{
				cSecond.Name = cFirst.Name;
				cOther.Name = cConv.Name;
			}
			Assert.Equal(sScript, cSecond.Resource.ResRef.Value);
			Assert.Equal(sConv, cOther.Resource.ResRef.Value);
		}

		[Fact]
		public void MovingALineUpAndDownKeepsItWithinItsSiblings()
		{
			NWN2GameConversation cConv = NewConversation();
			NWN2ConversationConnector cFirst = cConv.InsertChild(null);
			NWN2ConversationConnector cSecond = cConv.InsertChild(null);

			// Moving the first line up and the last line down are both at the edge and change
			// nothing; only the later MoveUp swaps the two lines.
			cConv.MoveUp(cFirst);
			cConv.MoveDown(cSecond);
			Assert.Same(cFirst, cConv.StartingList[0]);
			cConv.MoveUp(cSecond);
			Assert.Same(cSecond, cConv.StartingList[0]);
			Assert.Same(cFirst, cConv.StartingList[1]);
		}

		[Fact]
		public void ConversationSearchOverTheModuleListsTheMatchingLineInTheResultsPanel()
		{
			NWN2GameConversation cConv = NewConversation();
			cConv.InsertChild(null).Text[BWLanguages.CurrentLanguage] = "Beware the dragon.";
			cConv.InsertChild(null).Text[BWLanguages.CurrentLanguage] = "Nothing here.";
			// Saved and unloaded before the search, so the search must read it from its file; the
			// last assertion shows it is not left loaded.
			cConv.OEISerialize(false);
			cConv.Release();

			using (NWN2ConversationSearchDialog cDialog = new NWN2ConversationSearchDialog(m_cToolset.App))
			{
				// The upper-case find text still has to match "dragon" in lower case.
				Field<TextBox>(cDialog, "tbFind").Text = "DRAGON";
				Field<ComboBox>(cDialog, "cbSearchLocationType").SelectedIndex = 2;
				// The private search routine is invoked directly instead of through the dialog's
				// buttons.
				typeof(NWN2ConversationSearchDialog).GetMethod("findAllResults", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cDialog, null);
			}

			// Single requires exactly one listed result; the other line holds no "dragon".
			ListViewItem cResult = m_cToolset.App.ConversationSearchResults.Controls.OfType<ListView>().First().Items.Cast<ListViewItem>().Single();
			Assert.Equal(cConv.Name, cResult.Text);
			Assert.Equal("Beware the dragon.", cResult.SubItems[1].Text);
			Assert.False(cConv.Loaded);
		}

		/// <summary>Replace keeps to the Whole word and Case sensitive boxes, and an empty find text matches no line.</summary>
		[Fact]
		public void ConversationReplaceKeepsToTheWholeWordAndCaseOptions()
		{
			MethodInfo cMatches = typeof(NWN2ConversationSearchDialog).GetMethod("doesItemContainSearchText", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
			MethodInfo cReplace = typeof(NWN2ConversationSearchDialog).GetMethod("replaceSearchText", BindingFlags.Instance | BindingFlags.NonPublic);
			using (NWN2ConversationSearchDialog cDialog = new NWN2ConversationSearchDialog(m_cToolset.App))
			{
				// Sets the find, replace and option controls, then returns null when
				// doesItemContainSearchText rejects the text and the replaced text otherwise.
				Func<string, string, bool, bool, string> Replace = (sText, sFind, bWhole, bCase) =>
				{
					Field<TextBox>(cDialog, "tbFind").Text = sFind;
					Field<TextBox>(cDialog, "tbReplace").Text = "dog";
					Field<CheckBox>(cDialog, "cbWhole").Checked = bWhole;
					Field<CheckBox>(cDialog, "cbCaseSensitive").Checked = bCase;
					if (!(bool)cMatches.Invoke(cDialog, new object[] { sText }))
						return null;
					return (string)cReplace.Invoke(cDialog, new object[] { sText });
				};
				// Whole word on, case off: "cat" and "Cat" both become "dog", while "Scatter",
				// which holds "cat" inside a longer word, stays.
				Assert.Equal("Scatter the dog, dog.", Replace("Scatter the cat, Cat.", "cat", true, false));
				Assert.Equal("the dog", Replace("the Cat", "CAT", true, false));
				// Without Whole word the "cat" inside "cats" is replaced and the trailing s kept.
				Assert.Equal("dogs and dogs", Replace("cats and cats", "cat", false, false));
				// With both boxes on, only the exact lower-case whole word at the end changes;
				// "Cat" and "cats" stay.
				Assert.Equal("Cat, cats, dog", Replace("Cat, cats, cat", "cat", true, true));
				Assert.Null(Replace("Anything", "", false, true));
			}
		}

		/// <summary>
		/// Reads a non-public instance field and casts it; a wrong name makes GetField return null
		/// and the read throw.
		/// </summary>
		private static T Field<T>(object oOwner, string sName)
		{
			return (T)oOwner.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oOwner);
		}

		[Fact]
		public void NewScriptSavesReopensAndCompileAllReportsInTheVerifyPanel()
		{
			NWN2GameModule cModule = m_cToolset.App.Module;
			NWN2GameScript cScript = new NWN2GameScript(cModule.GetTemporaryName(ModuleResourceType.Script), cModule.TempDirectory, cModule.Repository);
			cScript = cModule.AddResource(cScript) as NWN2GameScript;
			cScript.Demand();
			// The source is saved and read into a new object on the same resource, so the check
			// covers the round trip.
			cScript.Data = "void main()\n{\n}\n";
			cScript.OEISerialize();
			NWN2GameScript cReopened = new NWN2GameScript(cScript.Resource);
			cReopened.Demand();
			Assert.Equal("void main()\n{\n}\n", cReopened.Data);

			m_cToolset.App.CompileAllScripts();

			string[] asInfo = VerifyResults(NWN2VerifyOutputType.Information).Select(i => i.Text).ToArray();
			Assert.Contains("Compiling: " + cScript.Name, asInfo);
			// The compile lines are Information entries, and the completion message must be the
			// last of them.
			Assert.Equal("Script compile has completed", asInfo.Last());
			Assert.Empty(VerifyResults(NWN2VerifyOutputType.Error));
		}

		[Fact]
		public void VerifyRunsTheDefaultVerifierAndFastLeavesOutTheFullChecks()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			// The temporary module has no start area: the fast check reports it, the full run reports it again.
			cApp.RunVerification(NWN2ModuleVerificationType.Fast);
			Assert.Single(VerifyResults(NWN2VerifyOutputType.Error));

			cApp.RunVerification(NWN2ModuleVerificationType.Full);
			Assert.Equal(2, VerifyResults(NWN2VerifyOutputType.Error).Length);
		}

		[Fact]
		public void VerifyWarnsOfACompiledScriptWithoutItsSourceByName()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			DirectoryResourceRepository cRepository = cApp.Module.Repository;
			// A fixed prefix joined to a temporary script name, with .ncs, gives a compiled script
			// with no source of the same name.
			string sName = "orphan" + cApp.Module.GetTemporaryName(ModuleResourceType.Script) + ".ncs";
			// One byte is written so the file exists on disk for the entry registered with the
			// repository on the next line.
			File.WriteAllBytes(Path.Combine(cRepository.DirectoryName, sName), new byte[] { 1 });
			cRepository.Resources.Add(new DirectoryResourceEntry(sName, cRepository));
			try
			{
				cApp.RunVerification(NWN2ModuleVerificationType.Full);
				// Assert.Single requires exactly one warning, and its text must contain the file
				// name.
				Assert.Contains(sName, Assert.Single(VerifyResults(NWN2VerifyOutputType.Warning)).Text);
			}
			finally
			{
				// Runs even if verification fails, finding the registered entry by resref (the
				// name without extension) and the NCS type so later verifications do not see it.
				cRepository.Resources.Remove(cRepository.FindResource(new OEIResRef(Path.GetFileNameWithoutExtension(sName)), BWResourceTypes.GetResourceType("NCS")));
			}
		}

		[Fact]
		public void ProcessorDialogOpensAndRunsWithNoProcessorPlugins()
		{
			using (NWN2ProcessorDialog cDialog = new NWN2ProcessorDialog())
			{
				// Show and DoEvents let the dialog load before its two lists are read.
				cDialog.Show();
				Application.DoEvents();
				Assert.Empty(cDialog.ProcessorsToRun.Cast<INWN2Plugin>());
				Assert.Empty(cDialog.ResourcesToProcess.Cast<INWN2Exportable>());
				cDialog.Close();
			}
		}
	}
}

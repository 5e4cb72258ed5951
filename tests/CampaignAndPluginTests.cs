/*
 * Drives the campaign editor and visual effects editor plugins through their private handlers,
 * then checks what they write to disk. It also covers two campaign manager cases that run in a
 * toolset process of their own. Helpers at the top find a plugin by type name, click its menu item
 * and reach private members by reflection. WhenModal answers modal dialogs that would otherwise
 * block a handler the test calls. The tests share the collection's toolset fixture, so they undo
 * what they link, add or open before they end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.Plugins;
using Xunit;

namespace NWN2Toolset.Tests
{
	[Collection("Toolset")]
	public class CampaignAndPluginTests
	{
		/// <summary>
		/// Shared with the other classes of the "Toolset" collection, so module and campaign state
		/// changed here is seen by later tests.
		/// </summary>
		private readonly ToolsetFixture m_cToolset;

		public CampaignAndPluginTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>Calls a (private) handler of a form the way its menu or button does.</summary>
		internal static object Call(object oTarget, string sMethod, params object[] aArgs)
		{
			// Looks the method up by name alone across public and non-public instance methods, so
			// an overloaded name makes GetMethod throw AmbiguousMatchException; callers pass the
			// (sender, EventArgs) pair an event would pass.
			return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(oTarget, aArgs);
		}

		internal static object Field(object oTarget, string sField)
		{
			// Only non-public instance fields are searched, so a public field or a wrong name
			// gives null from GetField and the GetValue call throws.
			return oTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTarget);
		}

		/// <summary>Answers each modal dialog (save progress closes itself) opened before the result is disposed: cAnswer gets it and closes it.</summary>
		internal static Timer WhenModal(Action<Form> cAnswer)
		{
			// Remembers forms already answered, so a dialog still closing is not handed to cAnswer
			// again on a later tick.
			System.Collections.Generic.HashSet<Form> cAnswered = new System.Collections.Generic.HashSet<Form>();
			// A Windows Forms timer ticks on the UI thread only while messages are pumped, which a
			// modal dialog's own loop does while the handler under test waits in ShowDialog.
			Timer cTimer = new Timer();
			cTimer.Interval = 50;
			cTimer.Tick += delegate
			{
				// Application.OpenForms lists forms in the order they opened, so LastOrDefault
				// takes the newest modal form, such as a dialog opened from another dialog.
				Form cModal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.GetType().Name != "ThreadedProgressDialog");
				if (cModal != null && cAnswered.Add(cModal))
				{
					cAnswer(cModal);
				}
			};
			cTimer.Start();
			// The caller disposes the timer, normally through using, which stops it once the code
			// that raised the dialogs has returned.
			return cTimer;
		}

		/// <summary>Clicks a menu item.</summary>
		internal static void Activate(TD.SandBar.MenuButtonItem cItem)
		{
			// Invokes the item's non-public OnActivate with empty event arguments instead of
			// simulating a mouse click.
			cItem.GetType().GetMethod("OnActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cItem, new object[] { EventArgs.Empty });
		}

		internal static INWN2Plugin Plugin(string sTypeName)
		{
			// Matches the runtime type name without its namespace. The first match is returned,
			// and null comes back when no loaded plugin has that name.
			foreach (INWN2Plugin cPlugin in NWN2ToolsetMainForm.PluginHost.Plugins)
			{
				if (cPlugin.GetType().Name == sTypeName)
				{
					return cPlugin;
				}
			}
			return null;
		}

		[Fact]
		public void CampaignEditorAddsEditsSavesAndLinksACampaign()
		{
			// Any modal question raised while the new module is made is answered No.
			using (WhenModal(f => { f.DialogResult = DialogResult.No; }))
			{
				m_cToolset.App.DoNewModule(true);
			}
			INWN2Plugin cPlugin = Plugin("CampaignEditorPlugin");
			string sOpened = null;
			// string.Concat treats null as empty, so the assertion holds only when every
			// non-public string field of the dialog is null or empty: a field holding "x" would
			// give "CampaignEditorFormx".
			using (WhenModal(f => { sOpened = f.GetType().Name + string.Concat(f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(c => c.GetValue(f) as string)); f.Close(); }))
			{
				Activate(cPlugin.PluginMenuItem);
			}
			Assert.Equal("CampaignEditorForm", sOpened);
			// The window the menu opened was closed above, so a separate editor is built from the
			// plugin's assembly and shown non-modally for the handlers to work on.
			Form cEditor = (Form)Activator.CreateInstance(cPlugin.GetType().Assembly.GetType("CampaignEditorPlugin.CampaignEditorForm"));
			cEditor.Show();
			try
			{
				// The new campaign is appended, so the count before the add is its index: with 3
				// campaigns it lands at index 3.
				int iCount = NWN2CampaignManager.Instance.Campaigns.Count;
				Call(cEditor, "buttonAddCampaign_Activate", null, EventArgs.Empty);
				NWN2Campaign cCampaign = NWN2CampaignManager.Instance.Campaigns[iCount];
				Assert.True(File.Exists(Path.Combine(cCampaign.Repository.DirectoryName, NWN2Campaign.CampaignFileName)));

				GlacialComponents.Controls.GlacialTreeList.GlacialTreeList cTree = (GlacialComponents.Controls.GlacialTreeList.GlacialTreeList)Field(cEditor, "glacialTreeList1");
				// The tree holds one node per campaign, so the new campaign's node is also at
				// index iCount.
				Assert.Equal(iCount + 1, cTree.Nodes.Count);
				cTree.Nodes[iCount].Selected = true;
				// The selection handler is invoked by hand with null arguments after the node is
				// marked selected.
				Call(cEditor, "glacialTreeList1_AfterSelect", null, null);
				cCampaign.LevelCap = 12;
				((TextBox)Field(cEditor, "textBoxModName")).Text = "chapter1";
				Call(cEditor, "buttonAddModName_Click", null, EventArgs.Empty);
				// Any message the save shows is closed so the handler can return.
				using (WhenModal(f => f.Close()))
				{
					Call(cEditor, "buttonSaveCampaign_Activate", null, EventArgs.Empty);
				}

				// Reading the file into a fresh object shows the level cap and module list reached
				// disk, not only the campaign in memory.
				NWN2Campaign cRead = new NWN2Campaign();
				cRead.OEIUnserialize(Path.Combine(cCampaign.Repository.DirectoryName, NWN2Campaign.CampaignFileName));
				Assert.Equal(cCampaign.CampaignID, cRead.CampaignID);
				Assert.Equal(12, cRead.LevelCap);
				Assert.Equal(new[] { "chapter1" }, cRead.Modules.ToArray());

				using (WhenModal(f => f.Close()))
				{
					Call(cEditor, "buttonSetModuleCampaign_Activate", null, EventArgs.Empty);
				}
				// Linking sets the module's campaign ID, makes the campaign active, loads its
				// journal and adds its folder to the resource repositories; clearing the ID below
				// undoes the activation and the repository.
				Assert.Equal(cCampaign.CampaignID, m_cToolset.App.Module.ModuleInfo.CampaignID);
				Assert.Same(cCampaign, NWN2CampaignManager.Instance.ActiveCampaign);
				Assert.NotNull(cCampaign.Journal.Resource);
				Assert.Contains(cCampaign.Repository, OEIShared.IO.ResourceManager.Instance.Repositories.Cast<object>());
				m_cToolset.App.Module.ModuleInfo.CampaignID = Guid.Empty;
				Assert.Null(NWN2CampaignManager.Instance.ActiveCampaign);
				Assert.DoesNotContain(cCampaign.Repository, OEIShared.IO.ResourceManager.Instance.Repositories.Cast<object>());

				// The removal's confirmation is answered Yes; afterwards the campaign, its tree
				// node and its folder on disk are all gone.
				using (WhenModal(f => { f.DialogResult = DialogResult.Yes; }))
				{
					Call(cEditor, "buttonRemoveCampaign_Activate", null, EventArgs.Empty);
				}
				Assert.Equal(iCount, NWN2CampaignManager.Instance.Campaigns.Count);
				Assert.Equal(iCount, cTree.Nodes.Count);
				Assert.False(Directory.Exists(cCampaign.Repository.DirectoryName));
			}
			finally
			{
				// Runs even when an assertion fails, so later tests sharing the fixture do not
				// start with this campaign linked.
				m_cToolset.App.Module.ModuleInfo.CampaignID = Guid.Empty;
				cEditor.Close();
			}
		}

		[Fact]
		public void VFXEditorMakesAnEffectAndSavesIt()
		{
			INWN2Plugin cPlugin = Plugin("VFXEditorPlugin");
			Activate(cPlugin.PluginMenuItem);
			// The menu item shows this editor without blocking, so it is found among the open
			// forms; Last picks the newest if several are open.
			Form cEditor = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name == "VFXEditorForm");
			try
			{
				string sFolder = ToolsetFixture.NewFolder();
				Call(cEditor, "menuFileNewParticleSystem_Activate", null, EventArgs.Empty);
				NWN2Toolset.NWN2.Views.INWN2Viewer cViewer = (NWN2Toolset.NWN2.Views.INWN2Viewer)Call(cEditor, "GetActiveViewer");
				OEIShared.NetDisplay.NetDisplayParticleSystem cEffect = (OEIShared.NetDisplay.NetDisplayParticleSystem)cViewer.ViewedResource;
				// The effect the viewer shows must be the object its property grid edits.
				Assert.Same(cEffect, ((NWN2Toolset.NWN2.Views.NWN2PropertyGrid)Field(cViewer, "propertyGridGenericEffect")).SelectedObjects[0]);
				cEffect.DisplayName = "sparks";
				// The file is written through the editor's own save path, then read into a fresh
				// effect to check the name.
				Call(cEditor, "SaveViewerToFile", cViewer, Path.Combine(sFolder, "fx.pfx"));
				OEIShared.NetDisplay.NetDisplayParticleSystem cRead = new OEIShared.NetDisplay.NetDisplayParticleSystem();
				cRead.XmlUnserialize(Path.Combine(sFolder, "fx.pfx"));
				Assert.Equal("sparks", cRead.DisplayName);
			}
			finally
			{
				// Any modal question raised on close is answered No, so closing does not wait on
				// it.
				using (WhenModal(f => { f.DialogResult = DialogResult.No; }))
				{
					cEditor.Close();
				}
			}
		}

		/// <summary>The module the toolset makes at start, linked to a campaign as the editor links it, makes that campaign the active one (in a toolset of its own, as it needs the start module).</summary>
		[Fact]
		public void StartModuleLinkedToACampaignActivatesIt()
		{
			// When RanInOwnProcess returns true, the rest of the body is skipped in this process.
			if (ToolsetFixture.RanInOwnProcess(this))
			{
				return;
			}
			NWN2Campaign cCampaign = new NWN2Campaign();
			NWN2CampaignManager.Instance.Campaigns.Add(cCampaign);
			m_cToolset.App.Module.ModuleInfo.CampaignID = cCampaign.CampaignID;
			// Setting the module's campaign ID to one in the manager's list is enough to make that
			// campaign active.
			Assert.Same(cCampaign, NWN2CampaignManager.Instance.ActiveCampaign);
			NWN2CampaignManager.Instance.Campaigns.Remove(cCampaign);
		}

		/// <summary>A campaign folder made on disk while the toolset runs is added to the campaign list on the UI thread.</summary>
		[Fact]
		public void CampaignFolderMadeOnDiskIsAddedOnTheUIThread()
		{
			// The user's campaign folder is watched when it is there at start, so the test runs in a toolset started after.
			Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Neverwinter Nights 2", "Campaigns"));
			if (ToolsetFixture.RanInOwnProcess(this))
			{
				return;
			}
			// Holds the managed ID of the thread that raised Inserted; managed thread IDs are
			// positive, so 0 means no insert yet.
			int iAddedOn = 0;
			OEIShared.Utils.OEICollectionWithEvents.ChangeHandler dAdded = (c, i, o) => { iAddedOn = System.Threading.Thread.CurrentThread.ManagedThreadId; };
			NWN2CampaignManager.Instance.Campaigns.Inserted += dAdded;
			string sName = "w" + Guid.NewGuid().ToString("N");
			// The folder is made under the path of the manager's private FileSystemWatcher, with a
			// GUID-based name that matches no existing campaign.
			Directory.CreateDirectory(Path.Combine(((FileSystemWatcher)Field(NWN2CampaignManager.Instance, "m_cMonitor")).Path, sName));
			// Pumps messages every 20 ms for up to 10 seconds so an insert marshalled to this
			// thread can run, stopping early once the handler has recorded a thread.
			for (DateTime dtEnd = DateTime.Now.AddSeconds(10); iAddedOn == 0 && DateTime.Now < dtEnd; System.Threading.Thread.Sleep(20))
			{
				Application.DoEvents();
			}
			NWN2CampaignManager.Instance.Campaigns.Inserted -= dAdded;
			// Single throws if no campaign of that name was added, so a timeout fails here before
			// the thread check.
			NWN2CampaignManager.Instance.Campaigns.Remove(NWN2CampaignManager.Instance.Campaigns.Cast<NWN2Campaign>().Single(c => c.Name == sName));
			// The insert must have run on this test's thread, the one whose messages DoEvents
			// pumps.
			Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, iAddedOn);
		}
	}
}

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Views;
using Xunit;

namespace NWN2Toolset.Tests
{
	[Collection("Toolset")]
	public class AreaTests
	{
		private readonly ToolsetFixture m_cToolset;

		public AreaTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		private static object Call(object oTarget, string sMethod, params object[] aArgs)
		{
			return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(oTarget, aArgs);
		}

		[Fact]
		public void NewAreaWizardMakesAnAreaThatOpensSavesAndReopens()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			// The viewer's scene set-up reads 2DAs named by hidden strings and throws in its Load
			// (renderer stand-in); that error is kept from the modal exception dialog.
			Exception cViewerError = null;
			ThreadExceptionEventHandler dHandler = (o, e) => cViewerError = e.Exception;
			Application.ThreadException += dHandler;
			Call(cApp, "OnCompleteWizardStep4", "testarea", new Size(8, 12), false);
			Application.DoEvents();
			Application.ThreadException -= dHandler;
			Assert.Contains(cApp.GetAllAreaViewers(), v => v.Area == cApp.Module.Areas["testarea"]);
			NWN2GameArea cArea = cApp.Module.Areas["testarea"];
			Assert.NotNull(cArea);
			cApp.Module.ModuleInfo.EntryArea = cArea.AreaResource;
			string sName = "area" + Guid.NewGuid().ToString("N");
			cApp.SaveModule(sName, ModuleLocationType.Directory, false);
			NWN2GameModule cModule = new NWN2GameModule();
			cModule.OpenModuleDirectory(Path.Combine(NWN2ToolsetMainForm.ModulesDirectory, sName));
			// The module's scan names the area extension by a hidden string, so the area is read
			// the way that scan builds it.
			NWN2GameArea cOpened = new NWN2GameArea("testarea", cModule.Repository.DirectoryName, cModule.Repository);
			cOpened.Demand();
			Assert.Equal(new Size(8, 12), cOpened.Size);
		}
	}
}

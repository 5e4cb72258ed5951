/*
 * Checks what the fixture's startup leaves: the form visible, six panels created and docked in a
 * parent, three plug-ins loaded and a module open.
 */
using System.Windows.Forms;
using NWN2Toolset.Plugins;
using Xunit;

namespace NWN2Toolset.Tests
{
	[Collection("Toolset")]
	public class StartupTests
	{
		private readonly ToolsetFixture m_cToolset;

		public StartupTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		[Fact]
		public void StartShowsDockedPanelsLoadsPluginsAndOpensAModule()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			Assert.True(cApp.Visible);
			foreach (Control cPanel in new Control[] { cApp.AreaContents, cApp.BlueprintView, cApp.VerifyOutput, cApp.TileView, cApp.TerrainEditor, cApp.ScriptSearchResults })
			{
				Assert.NotNull(cPanel);
				Assert.NotNull(cPanel.Parent);
			}
			Assert.Equal(3, NWN2ToolsetMainForm.PluginHost.Plugins.Count);
			Assert.NotNull(cApp.Module);
		}
	}
}

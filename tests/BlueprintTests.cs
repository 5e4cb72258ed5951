using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.Views;
using OEIShared.IO;
using Xunit;

namespace NWN2Toolset.Tests
{
	/// <summary>Job 17: blueprints made, edited, saved and deleted through the blueprint palette.</summary>
	[Collection("Toolset")]
	public class BlueprintTests
	{
		private readonly ToolsetFixture m_cToolset;

		public BlueprintTests(ToolsetFixture cToolset)
		{
			m_cToolset = cToolset;
		}

		/// <summary>What the palette's New menu items call: a blueprint of that kind in the module, campaign or global set, written to its repository.</summary>
		private INWN2Blueprint NewBlueprint(NWN2ObjectType eType, NWN2BlueprintLocationType eLocation)
		{
			return (INWN2Blueprint)typeof(NWN2BlueprintView).GetMethod("CreateNewBlueprint", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(m_cToolset.App.BlueprintView, new object[] { eType, eLocation });
		}

		[Fact]
		public void NewModuleBlueprintOfEachKindIsListedAndWritten()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2GameModule cModule = m_cToolset.App.Module;
			foreach (NWN2ObjectType eType in Enum.GetValues(typeof(NWN2ObjectType)))
			{
				INWN2Blueprint cBlueprint = NewBlueprint(eType, NWN2BlueprintLocationType.Module);
				Assert.True(cModule.GetBlueprintCollectionForType(eType).Contains(cBlueprint));
				Assert.True(File.Exists(Path.Combine(cModule.Repository.DirectoryName, cBlueprint.Resource.FullName)), eType.ToString());
			}
		}
	}
}

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.UI.PropertyTabs;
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
	
		[Fact]
		public void ModuleBlueprintEditedInThePropertyGridStandsAfterSaveAndReopen()
		{
			m_cToolset.App.DoNewModule(true);
			INWN2Blueprint cBlueprint = NewBlueprint(NWN2ObjectType.Item, NWN2BlueprintLocationType.Module);
			TypeDescriptor.GetProperties(cBlueprint)["Tag"].SetValue(cBlueprint, "sword_j3");
			string sName = "bp" + Guid.NewGuid().ToString("N");
			using (new MessageBoxAnswer(DialogResult.Yes))
			{
				m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			}
			Assert.True(m_cToolset.App.CloseModule(true));
			OEIShared.UI.ThreadedProgressDialog cDialog = new OEIShared.UI.ThreadedProgressDialog();
			cDialog.WorkerThread = new ThreadedOpenHelper(m_cToolset.App, sName, ModuleLocationType.Directory).Go;
			cDialog.ShowDialog();
			INWN2Object cOpened = (INWN2Object)m_cToolset.App.Module.GetBlueprintCollectionForType(NWN2ObjectType.Item)[0];
			Assert.Equal("sword_j3", cOpened.Tag);
		}

		[Fact]
		public void GlobalBlueprintSelectedInThePaletteIsDeletedWithItsFile()
		{
			NWN2BlueprintView cView = m_cToolset.App.BlueprintView;
			NWN2ObjectType eType = cView.GetFocusedListObjectType();
			INWN2Blueprint cBlueprint = NewBlueprint(eType, NWN2BlueprintLocationType.Global);
			string sFile = Path.Combine(((DirectoryResourceRepository)cBlueprint.Resource.Repository).DirectoryName, cBlueprint.Resource.FullName);
			Assert.True(NWN2GlobalBlueprintManager.Instance.GetBlueprintCollectionForType(eType).Contains(cBlueprint));
			Assert.True(File.Exists(sFile));
			cView.GetFocusedList().AddObjectToSelection((INWN2Object)cBlueprint);
			cView.DeleteSelectedBlueprints();
			Assert.False(NWN2GlobalBlueprintManager.Instance.GetBlueprintCollectionForType(eType).Contains(cBlueprint));
			Assert.False(File.Exists(sFile));
		}
	
		/// <summary>A new blueprint takes the lowest free number after its kind's name, counted in its own set only.</summary>
		[Fact]
		public void NewBlueprintTakesTheLowestFreeNumberInItsSet()
		{
			m_cToolset.App.DoNewModule(true);
			INWN2Blueprint cFirst = NewBlueprint(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module);
			INWN2Blueprint cSecond = NewBlueprint(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module);
			Assert.Equal(cFirst.ResourceName.Value.TrimEnd('1') + "2", cSecond.ResourceName.Value);
			m_cToolset.App.Module.GetBlueprintCollectionForType(NWN2ObjectType.Waypoint).Remove(cFirst);
			Assert.Equal(cFirst.ResourceName.Value, NWN2GlobalBlueprintManager.GetTemporaryBlueprintName(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module));
		}

		[Fact]
		public void CreatureBlueprintShowsItsBasicsPageAndComesBackWithTheKindsAfterIt()
		{
			m_cToolset.App.DoNewModule(true);
			INWN2Blueprint cCreature = NewBlueprint(NWN2ObjectType.Creature, NWN2BlueprintLocationType.Module);
			NewBlueprint(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module);
			m_cToolset.App.CreateNewPropertyPanel(new object[] { cCreature }, null, false, "creature");
			TabControl cTabs = (TabControl)typeof(NWN2PropertyGrid).GetField("m_cTabs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_cToolset.App.PropertiesView.Control);
			Assert.Contains(cTabs.TabPages.Cast<TabPage>(), p => p.Controls[0] is NWN2CreatureBasics);

			string sName = "bp" + Guid.NewGuid().ToString("N");
			using (new MessageBoxAnswer(DialogResult.Yes))
			{
				m_cToolset.App.SaveModule(sName, ModuleLocationType.Directory, false);
			}
			Assert.True(m_cToolset.App.CloseModule(true));
			OEIShared.UI.ThreadedProgressDialog cDialog = new OEIShared.UI.ThreadedProgressDialog();
			cDialog.WorkerThread = new ThreadedOpenHelper(m_cToolset.App, sName, ModuleLocationType.Directory).Go;
			cDialog.ShowDialog();
			Assert.Single(m_cToolset.App.Module.GetBlueprintCollectionForType(NWN2ObjectType.Creature));
			Assert.Single(m_cToolset.App.Module.GetBlueprintCollectionForType(NWN2ObjectType.Waypoint));
		}
	}
}

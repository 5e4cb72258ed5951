using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.Data;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.NWN2.UI;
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

		private static object Field(object oTarget, string sField)
		{
			return oTarget.GetType().GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oTarget);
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
			m_cToolset.SaveAndReopen();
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

		/// <summary>Presses the left mouse button on the list at the middle of the row that shows oTag, found through the list's own hit test, and lets it go.</summary>
		private static void ClickRow(GlacialTreeList cList, object oTag, int iX = -1)
		{
			if (iX < 0)
				iX = cList.ClientSize.Width / 4;
			int[] aRow = Enumerable.Range(0, cList.ClientSize.Height).Where(y => cList.GetNodeAt(iX, y) != null && Equals(cList.GetNodeAt(iX, y).Tag, oTag)).ToArray();
			Assert.NotEmpty(aRow);
			IntPtr pAt = (IntPtr)((aRow[aRow.Length / 2] << 16) | iX);
			MethodInfo cWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			cWndProc.Invoke(cList, new object[] { Message.Create(cList.Handle, 0x201, (IntPtr)1, pAt) });
			cWndProc.Invoke(cList, new object[] { Message.Create(cList.Handle, 0x202, IntPtr.Zero, pAt) });
		}

		/// <summary>Jobs 15 and 17: in the palette the Waypoints button shows, a click on a row makes that row's blueprint the one the open area paints.</summary>
		[Fact]
		public void ClickOnAPaletteRowSelectsThatRowsBlueprintForPainting()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			typeof(NWN2ToolsetMainForm).GetMethod("OnCompleteWizardStep4", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cApp, new object[] { "paintarea", new Size(4, 4), false });
			NWN2AreaViewer cViewer = (NWN2AreaViewer)cApp.GetActiveViewer();
			try
			{
				NWN2BlueprintView cView = cApp.BlueprintView;
				((ToolStrip)Field(cView, "paletteToolBar")).Items.Cast<ToolStripItem>().First(i => i.Text == "Waypoints").PerformClick();
				INWN2Blueprint cFirst = NewBlueprint(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module);
				INWN2Blueprint cSecond = NewBlueprint(NWN2ObjectType.Waypoint, NWN2BlueprintLocationType.Module);
				GlacialTreeList cList = cView.GetFocusedList().Tree;
				cList.ExpandAll();
				Application.DoEvents();
				ClickRow(cList, cFirst);
				ClickRow(cList, cSecond);
				Assert.Equal(MouseMode.PaintObjects, NWN2AreaViewer.MouseMode);
				Assert.Same(cSecond, cViewer.PaintObjectInput.MouseGhostBlueprint);
				Assert.Same(cSecond, Assert.Single(cList.SelectedNodes.Cast<GTLTreeNode>()).Tag);
			}
			finally
			{
				cApp.CloseViewer(cViewer, true);
			}
		}

		/// <summary>The property panel's inventory page opens the store editor on a selected store, and an item added there is kept.</summary>
		[Fact]
		public void StoreItemsAreEditedFromThePropertyPanelsInventoryPage()
		{
			NWN2ToolsetMainForm cApp = m_cToolset.App;
			cApp.DoNewModule(true);
			INWN2Blueprint cStore = NewBlueprint(NWN2ObjectType.Store, NWN2BlueprintLocationType.Module);
			INWN2Blueprint cItem = NewBlueprint(NWN2ObjectType.Item, NWN2BlueprintLocationType.Module);
			cApp.CreateNewPropertyPanel(new object[] { cStore }, cApp.Module, false, "store");
			object cGrid = ((Crownwood.DotNetMagic.Docking.Content)Field(cApp, "m_PropertyWindow")).Control;
			TabControl cTabs = (TabControl)Field(cGrid, "m_cTabs");
			cTabs.SelectedIndex = 1;
			Timer cTimer = new Timer();
			cTimer.Tick += delegate
			{
				foreach (Form cForm in Application.OpenForms)
				{
					if (cForm is NWN2StoreInventoryEditor && cForm.Modal)
					{
						((NWN2PaletteTreeView)Field(cForm, "m_Palette")).AddObjectToSelection((INWN2Object)cItem);
						cForm.GetType().GetMethod("OnAddToInventoryClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cForm, new object[] { cForm, EventArgs.Empty });
						((Button)Field(cForm, "m_Copy")).PerformClick();
						return;
					}
				}
			};
			cTimer.Start();
			((Button)Field(cTabs.SelectedTab.Controls[0], "editButton")).PerformClick();
			cTimer.Dispose();
			Assert.Equal(cItem.Resource.ResRef.Value, ((NWN2BlueprintStoreItemInfo)Assert.Single(((NWN2StoreBlueprint)cStore).ArmorItems)).Item.ResRef.Value);
		}

		/// <summary>Each kind is written under the extension its set reads and comes back as itself; a creature shows its Basics page.</summary>
		[Fact]
		public void NewBlueprintOfEachKindComesBackAsItsKindAfterSaveAndReopen()
		{
			NWN2ObjectType[] aTypes = (NWN2ObjectType[])Enum.GetValues(typeof(NWN2ObjectType));
			m_cToolset.App.DoNewModule(true);
			foreach (NWN2ObjectType eType in aTypes)
			{
				INWN2Blueprint cBlueprint = NewBlueprint(eType, NWN2BlueprintLocationType.Module);
				if (eType == NWN2ObjectType.Creature)
				{
					m_cToolset.App.CreateNewPropertyPanel(new object[] { cBlueprint }, null, false, "creature");
					TabControl cTabs = (TabControl)Field(m_cToolset.App.PropertiesView.Control, "m_cTabs");
					Assert.Contains(cTabs.TabPages.Cast<TabPage>(), p => p.Controls[0] is NWN2CreatureBasics);
				}
			}
			m_cToolset.SaveAndReopen();
			foreach (NWN2ObjectType eType in aTypes)
			{
				Assert.Equal(eType, ((INWN2Blueprint)Assert.Single(m_cToolset.App.Module.GetBlueprintCollectionForType(eType))).ObjectType);
			}
		}

		/// <summary>The appearance wizard, opened from a creature's Basics page, is stepped through its pages, and Finish applies it to the creature.</summary>
		[Fact]
		public void AppearanceWizardStepsThroughItsPagesAndFinishAppliesToTheCreature()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2CreatureBlueprint cCreature = (NWN2CreatureBlueprint)NewBlueprint(NWN2ObjectType.Creature, NWN2BlueprintLocationType.Module);
			m_cToolset.App.CreateNewPropertyPanel(new object[] { cCreature }, null, false, "creature");
			TabControl cTabs = (TabControl)Field(m_cToolset.App.PropertiesView.Control, "m_cTabs");
			cTabs.SelectedTab = cTabs.TabPages.Cast<TabPage>().First(p => p.Controls[0] is NWN2CreatureBasics);
			Timer cTimer = new Timer();
			cTimer.Tick += delegate
			{
				foreach (Form cForm in Application.OpenForms)
				{
					// The first page fills its lists when it is entered.
					if (cForm.GetType().Name != "NWN2AppearanceWizard" || ((ComboBox)Field(cForm, "cmbWPGender")).Items.Count == 0)
						continue;
					cTimer.Stop();
					((ComboBox)Field(cForm, "cmbWPGender")).SelectedIndex = 1;
					AreaTests.FindButton(cForm, "Next >").PerformClick();
					AreaTests.FindButton(cForm, "Next >").PerformClick();
					AreaTests.FindButton(cForm, "Finish").PerformClick();
					return;
				}
			};
			cTimer.Start();
			((Button)Field(cTabs.SelectedTab.Controls[0], "appearancebtn")).PerformClick();
			cTimer.Dispose();
			Assert.Equal(CreatureGender.Female, cCreature.Gender);

			// Two like special abilities are one entry memorized twice; a second look-up finds none left.
			cCreature.SpecialAbilities.Add(new NWN2SpecialAbilityInfo());
			cCreature.SpecialAbilities.Add(new NWN2SpecialAbilityInfo());
			int iSpell = cCreature.SpecialAbilities[0].Spell.Row;
			int iCount;
			cCreature.ClearSpecialAbilityTags();
			Assert.NotNull(cCreature.GetHasSpecialAbility(iSpell, out iCount));
			Assert.Equal(2, iCount);
			Assert.Null(cCreature.GetHasSpecialAbility(iSpell, out iCount));
		}

		/// <summary>The Basics page's subrace, type and gender boxes show the creature's own; the subrace box lists the subraces and a pick is stored as its subrace.</summary>
		[Fact]
		public void BasicsPageShowsTheCreaturesSubraceTypeAndGenderAndStoresTheSubrace()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2CreatureBlueprint cCreature = (NWN2CreatureBlueprint)NewBlueprint(NWN2ObjectType.Creature, NWN2BlueprintLocationType.Module);
			m_cToolset.App.CreateNewPropertyPanel(new object[] { cCreature }, null, false, "creature");
			TabControl cTabs = (TabControl)Field(m_cToolset.App.PropertiesView.Control, "m_cTabs");
			cTabs.SelectedTab = cTabs.TabPages.Cast<TabPage>().First(p => p.Controls[0] is NWN2CreatureBasics);
			Application.DoEvents();
			Assert.Equal(cCreature.AppearanceType, ((ComboBox)Field(cTabs.SelectedTab.Controls[0], "typecmbbox")).SelectedItem);
			Assert.Equal(cCreature.Gender2DA, ((ComboBox)Field(cTabs.SelectedTab.Controls[0], "gendercmbbox")).SelectedItem);
			ComboBox cBox = (ComboBox)Field(cTabs.SelectedTab.Controls[0], "racecmbbox");
			Assert.Equal(cCreature.Subrace, cBox.SelectedItem);
			cBox.SelectedIndex = 1;
			Assert.Equal("moon elf", cCreature.Subrace.Value);
		}

		/// <summary>On the creature's skills page the minus button by a skill lowers its rank and the plus button raises it.</summary>
		[Fact]
		public void SkillsPageMinusLowersAndPlusRaisesTheRank()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2CreatureBlueprint cCreature = (NWN2CreatureBlueprint)NewBlueprint(NWN2ObjectType.Creature, NWN2BlueprintLocationType.Module);
			cCreature.Skills[0].Rank = 5;
			m_cToolset.App.CreateNewPropertyPanel(new object[] { cCreature }, null, false, "creature");
			TabControl cTabs = (TabControl)Field(m_cToolset.App.PropertiesView.Control, "m_cTabs");
			cTabs.SelectedTab = cTabs.TabPages.Cast<TabPage>().First(p => p.Controls[0].GetType().Name == "NWN2SkillPage");
			GlacialTreeList cList = (GlacialTreeList)Field(Field(cTabs.SelectedTab.Controls[0], "mo_skillCollection"), "listSkills");
			Application.DoEvents();
			// A talk table change, here none, refreshes the page's texts; the buttons still step by one.
			m_cToolset.App.Module.ModuleInfo.CustomTalkFile = string.Empty;
			// The skill column narrowed, as a user drags its edge, so that the buttons' columns are in sight on the narrow panel.
			cList.Columns[0].Width = 100;
			int iMinus = cList.Columns[0].Width + cList.Columns[1].Width + cList.Columns[2].Width / 2;
			ClickRow(cList, 0, iMinus);
			cList.Controls.OfType<Button>().Single(b => b.Text == "-").PerformClick();
			Assert.Equal(4, cCreature.Skills[0].Rank);
			ClickRow(cList, 0, iMinus + cList.Columns[2].Width);
			cList.Controls.OfType<Button>().Single(b => b.Text == "+").PerformClick();
			Assert.Equal(5, cCreature.Skills[0].Rank);
		}

		/// <summary>Job 17: a positive item property (Enhancement) makes the item dearer, as the property grid reads its cost.</summary>
		[Fact]
		public void PositiveItemPropertyRaisesTheItemsCost()
		{
			m_cToolset.App.DoNewModule(true);
			NWN2ItemBlueprint cItem = (NWN2ItemBlueprint)NewBlueprint(NWN2ObjectType.Item, NWN2BlueprintLocationType.Module);
			PropertyDescriptor cCost = TypeDescriptor.GetProperties(cItem)["Cost"];
			uint iPlain = (uint)cCost.GetValue(cItem);
			NWN2ItemPropertyInfo cEnhancement = new NWN2ItemPropertyInfo();
			cEnhancement.PropertyName.Row = 0;
			cItem.Properties.Add(cEnhancement);
			Assert.True((uint)cCost.GetValue(cItem) > iPlain);
		}
	}
}

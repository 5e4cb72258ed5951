/*
 * Shows and edits the combat statistics of one selected creature template as a property page tab:
 * ability scores, saving throws, hit points, armor class, to-hit bonuses and attacks per round.
 * Editable spinners write straight into the template through small setter methods, and each setter
 * then rebuilds the read-only derived boxes with SetGeneratedDataFromTemplate, using a stats core
 * taken from the template and disposed after use. The Load handler builds the tables that map rows
 * and columns to controls and only then sets m_bLoaded, so no fill or clear runs before those
 * tables exist. While the code itself writes spinner values it raises m_bInUpdate, and the change
 * handlers skip those writes instead of feeding them back into the template.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Demeanor;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Rules;
using NWN2Toolset.NWN2.Views;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Game;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	public class NWN2CreatureStatistics: UserControl, INWN2PropertyPage
	{
		/// <summary>
		/// Column order of the first index of m_saveControlTable: class bonus 0, ability 1, user
		/// spinner 2, other 3, total 4; Count (5) equals that dimension's size.
		/// </summary>
		private enum SaveColumns
		{
			ClassBonus,
			AbilityMod,
			UserBonus,
			OtherMod,

			Total,
			Count
		}
		/// <summary>
		/// Row index into m_atkControlTable and the row argument of CalcAttackComponent; Count (3)
		/// bounds the to-hit fill loop.
		/// </summary>
		private enum AttackRows
		{
			Melee_Primary,
			Melee_Offhand,
			Ranged,

			Count
		}
		/// <summary>
		/// Second index of m_atkControlTable; Count (5) sizes that dimension, and Total is computed
		/// from the four columns before it.
		/// </summary>
		private enum AttackColumns
		{
			Base,
			Stat,
			Size,
			Other,

			Total,
			Count
		}
		/// <summary>
		/// Column order of the first index of m_controlTable: base spinner 0, racial adjustment 1,
		/// total 2, bonus 3.
		/// </summary>
		private enum StatColumns
		{
			Base,
			RacialMod,
			Total,

			Bonus,

			Count
		}

		private System.Windows.Forms.GroupBox m_statisticsAttributeGroupBox;
		private System.Windows.Forms.Label m_labelStrength;
		private System.Windows.Forms.Label m_labelDexterity;
		private System.Windows.Forms.Label m_labelConstitution;
		private System.Windows.Forms.Label m_labelIntelligence;
		private System.Windows.Forms.Label m_labelWisdom;
		private System.Windows.Forms.Label m_labelCharisma;
		private System.Windows.Forms.NumericUpDown m_numBaseStr;
		private System.Windows.Forms.Label m_labelScoresBase;
		private System.Windows.Forms.NumericUpDown m_numBaseInt;
		private System.Windows.Forms.NumericUpDown m_numBaseWis;
		private System.Windows.Forms.NumericUpDown m_numBaseCha;
		private System.Windows.Forms.Label m_labelScoresRacialMod;
		private System.Windows.Forms.TextBox m_textRacialStr;
		private System.Windows.Forms.TextBox m_textRacialDex;
		private System.Windows.Forms.TextBox m_textRacialCon;
		private System.Windows.Forms.TextBox m_textRacialInt;
		private System.Windows.Forms.TextBox m_textRacialWis;
		private System.Windows.Forms.TextBox m_textRacialCha;
		private System.Windows.Forms.Label m_labelScoreTotal;
		private System.Windows.Forms.TextBox m_textTotalStr;
		private System.Windows.Forms.TextBox m_textTotalDex;
		private System.Windows.Forms.TextBox m_textTotalCon;
		private System.Windows.Forms.TextBox m_textTotalInt;
		private System.Windows.Forms.TextBox m_textTotalWis;
		private System.Windows.Forms.TextBox m_textTotalCha;
		private System.Windows.Forms.Label m_labelScoresBonus;
		private System.Windows.Forms.TextBox m_textModStr;
		private System.Windows.Forms.TextBox m_textModDex;
		private System.Windows.Forms.TextBox m_textModCon;
		private System.Windows.Forms.TextBox m_textModInt;
		private System.Windows.Forms.TextBox m_textModWis;
		private System.Windows.Forms.TextBox m_textModCha;
		private System.Windows.Forms.NumericUpDown m_numBaseCon;
		private System.Windows.Forms.NumericUpDown m_numBaseDex;
		private System.Windows.Forms.GroupBox m_statisticsSavingThrowGroupBox;
		private System.Windows.Forms.Label m_labelFortitude;
		private System.Windows.Forms.Label m_labelReflex;
		private System.Windows.Forms.Label m_labelWill;
		private System.Windows.Forms.Label m_labelSaveBase;
		private System.Windows.Forms.Label m_labelSaveAbilityModifier;
		private System.Windows.Forms.Label m_labelSaveTotal;
		private System.Windows.Forms.TextBox m_textSaveFortTotal;
		private System.Windows.Forms.TextBox m_textSaveReflexTotal;
		private System.Windows.Forms.TextBox m_textSaveWillTotal;
		private System.Windows.Forms.TextBox m_textSaveFortClassBonus;
		private System.Windows.Forms.TextBox m_textSaveReflexClassBonus;
		private System.Windows.Forms.TextBox m_textSaveWillClassBonus;
		private System.Windows.Forms.NumericUpDown m_numSaveReflexUserBonus;
		private System.Windows.Forms.NumericUpDown m_numSaveWillUserBonus;
		private System.Windows.Forms.Panel m_panelCreatureStats;
		private System.Windows.Forms.TextBox m_textSaveFortOtherModifier;
		private System.Windows.Forms.TextBox m_textSaveReflexOtherModifier;
		private System.Windows.Forms.TextBox m_textSaveWillOtherModifier;
		private System.Windows.Forms.Label m_labelSaveOtherMod;
		private System.Windows.Forms.TextBox m_textSaveReflexAbilityBonus;
		private System.Windows.Forms.TextBox m_textSaveFortAbilityBonus;
		private System.Windows.Forms.TextBox m_textSaveWillAbilityBonus;
		private System.Windows.Forms.NumericUpDown m_numSaveFortUserBonus;
		private System.Windows.Forms.Label m_labelSaveUserModifier;
		private System.Windows.Forms.GroupBox m_statisticsHitPointsGroupBox;
		private System.Windows.Forms.Label m_labelHitpointsOtherBonuses;
		private System.Windows.Forms.NumericUpDown m_numBaseHitDice;
		private System.Windows.Forms.Label m_labelHitpointsBase;
		private System.Windows.Forms.Label m_labelHitpointsClassLevelBonuses;
		private System.Windows.Forms.TextBox m_textBaseHitDice;
		private System.Windows.Forms.TextBox m_textCurrentHitDice;
		private System.Windows.Forms.Label m_labelHitpointsTotal;
		private System.Windows.Forms.TextBox m_textMaxHitDice;
		private System.Windows.Forms.Label m_labelHitpointsCurrent;
		private System.Windows.Forms.NumericUpDown m_numCurrentHitDice;
		private System.Windows.Forms.GroupBox m_statisticsArmorClassGroupBox;
		private System.Windows.Forms.Label m_labelACNatural;
		private System.Windows.Forms.Label m_labelACBase;
		private System.Windows.Forms.Label m_labelACDexBonus;
		private System.Windows.Forms.Label m_labelACSizeMod;
		private System.Windows.Forms.Label m_labelACEquipmentBonus;
		private System.Windows.Forms.Label m_labelACTotal;
		private System.Windows.Forms.TextBox m_textAcBase;
		private System.Windows.Forms.TextBox m_textAcStatMods;
		private System.Windows.Forms.TextBox m_textAcSizeMod;
		private System.Windows.Forms.TextBox m_textAcEquipMod;
		private System.Windows.Forms.TextBox m_textAcTotal;
		private System.Windows.Forms.NumericUpDown m_numNaturalAC;
		private System.Windows.Forms.GroupBox m_statisticsAttackGroupBox;
		private System.Windows.Forms.Label m_labelAttackRanged;
		private System.Windows.Forms.TextBox m_textAttackRangedBaseBonus;
		private System.Windows.Forms.TextBox m_textAttackRangedAbilityBonus;
		private System.Windows.Forms.TextBox m_textAttackRangedSizeBonus;
		private System.Windows.Forms.TextBox m_textAttackRangedOtherBonus;
		private System.Windows.Forms.TextBox m_textAttackRangedTotalBonus;
		private System.Windows.Forms.Label m_labelAttackBase;
		private System.Windows.Forms.Label m_labelAttackStatMod;
		private System.Windows.Forms.Label m_labelAttackSizeMod;
		private System.Windows.Forms.Label m_labelAttackOtherMod;
		private System.Windows.Forms.Label m_labelAttackTotalBonus;
		private System.Windows.Forms.TextBox m_textAttackOffhandTotalBonus;
		private System.Windows.Forms.TextBox m_textAttackOffhandSizeBonus;
		private System.Windows.Forms.TextBox m_textAttackOffhandOtherBonus;
		private System.Windows.Forms.TextBox m_textAttackOffhandAbilityBonus;
		private System.Windows.Forms.Label m_labelAttackMeleeOffhand;
		private System.Windows.Forms.TextBox m_textAttackMeleeSizeBonus;
		private System.Windows.Forms.TextBox m_textAttackMeleeBaseBonus;
		private System.Windows.Forms.TextBox m_textAttackMeleeOtherBonus;
		private System.Windows.Forms.TextBox m_textAttackMeleeTotalBonus;
		private System.Windows.Forms.TextBox m_textAttackMeleeAbilityBonus;
		private System.Windows.Forms.Label m_labelAttackMeleePrimary;
		private System.Windows.Forms.Label m_labelAttacksPerRound;
		private System.Windows.Forms.TextBox m_textAttacksPerRound;
		private System.Windows.Forms.TextBox m_textAttackOffhandBaseBonus;
		private System.Windows.Forms.Button m_buttonResetMaxHitpoints;
		private System.Windows.Forms.Button m_buttonResetHalfHitpoints;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised while the code itself sets spinner values, so the ValueChanged and Leave handlers
		/// return early instead of writing those values back into the template.
		/// </summary>
		private bool m_bInUpdate = false;
		/// <summary>
		/// Selection handed in by the property grid; editing happens only when it holds exactly one
		/// NWN2CreatureTemplate.
		/// </summary>
		private object [] m_aObjects = null;
		/// <summary>
		/// Set at the end of the Load handler, after the control tables exist; until then
		/// SelectedObjects only stores the selection.
		/// </summary>
		private bool m_bLoaded = false;
		private bool m_bReadOnly = false;
		/// <summary>
		/// Indexed [StatColumns value, attribute index 0–5]; row 0 holds spinners, rows 1–3 hold
		/// read-only text boxes.
		/// </summary>
		private object [,] m_controlTable = null;
		/// <summary>
		/// Indexed [SaveColumns value, save index]; save index 0 stays null because every save loop
		/// runs from 1 to 3.
		/// </summary>
		private object [,] m_saveControlTable = null;
		/// <summary>
		/// Indexed [AttackRows value, AttackColumns value]; every cell is a read-only text box.
		/// </summary>
		private object [,] m_atkControlTable = null;
		private NWN2PropertyGrid m_propGrid;
		/// <summary>
		/// True only while the selection is exactly one creature template; set by
		/// UpdateControlContents.
		/// </summary>
		private bool m_bTabVisible = false;

		public NWN2CreatureStatistics()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Picks between filling the form and clearing it, based on whether exactly one creature
		/// template is selected.
		/// </summary>
		private void UpdateControlContents()
		{
			if (m_bLoaded)
			{
				if (m_aObjects != null && m_aObjects.Length == 1 && m_aObjects[0] is NWN2CreatureTemplate)
				{
					IsTabVisible = true;
					// While the control is hidden the form is not filled;
					// GenericControl_EnableChanged calls back here once it becomes visible.
					if (Visible)
						SetDataFromCreatureTemplate(m_aObjects[0]);
				}
				else
				{
					IsTabVisible = false;
					ClearForm();
				}
			}

			// Group boxes are enabled whenever the tab is visible and the page is not read-only, whatever the selection count.
			SetContentsEnabled(m_bTabVisible && !m_bReadOnly);
		}

		/// <summary>
		/// Indexes the control tables, so it may only run after the Load handler has built them.
		/// </summary>
		private void ClearForm()
		{
			//Attributes
			for (int i = 0; i < 6; ++i)
			{
				(m_controlTable[0, i] as NumericUpDown).Enabled = false;
				(m_controlTable[0, i] as NumericUpDown).Value = 0;

				(m_controlTable[1, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
				(m_controlTable[2, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
				(m_controlTable[3, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
			}

			//Saving Throws
			for (int i = 1; i < 4; ++i)
			{
				(m_saveControlTable[2, i] as NumericUpDown).Enabled = false;
				(m_saveControlTable[2, i] as NumericUpDown).Value = 0;

				(m_saveControlTable[0, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
				(m_saveControlTable[1, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
				(m_saveControlTable[3, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
				(m_saveControlTable[4, i] as TextBox).Text = StringEncryptor.ᐁ("ᒙ");
			}


			//HP
			m_buttonResetMaxHitpoints.Enabled = false;
			// Each spinner in this method is disabled before it is zeroed, so its change handler,
			// which checks Enabled, does not write the 0 back into the template.
			m_buttonResetHalfHitpoints.Enabled = false;
			m_numBaseHitDice.Enabled = false;
			m_numCurrentHitDice.Enabled = false;
			m_numBaseHitDice.Value = 0;
			m_numCurrentHitDice.Value = 0;

			// Derived text boxes all get the text returned by the same StringEncryptor call.
			m_textBaseHitDice.Text = StringEncryptor.ᐁ("ᒙ");
			m_textCurrentHitDice.Text = StringEncryptor.ᐁ("ᒙ");
			m_textMaxHitDice.Text = StringEncryptor.ᐁ("ᒙ");

			//NaturalAC
			m_numNaturalAC.Enabled = false;
			m_numNaturalAC.Value = 0;

			//AC
			m_textAcBase.Text = StringEncryptor.ᐁ("ᒙ");
			m_textAcStatMods.Text = StringEncryptor.ᐁ("ᒙ"); ;
			m_textAcSizeMod.Text = StringEncryptor.ᐁ("ᒙ"); ;
			m_textAcEquipMod.Text = StringEncryptor.ᐁ("ᒙ"); ;
			m_textAcTotal.Text = StringEncryptor.ᐁ("ᒙ"); ;
		}

		/// <summary>
		/// The template is read from m_aObjects[0]; both callers pass that same object. Spinner
		/// values are loaded first, then the derived boxes.
		/// </summary>
		private void SetDataFromCreatureTemplate( object oTemplate )
		{
			NWN2CreatureTemplate pTemplate = m_aObjects[0] as NWN2CreatureTemplate;
			if( pTemplate != null )
			{
				SetControlDataFromTemplate( pTemplate );
				SetGeneratedDataFromTemplate( pTemplate );
			}
		}

		/// <summary>
		/// Copies stored values into the editable spinners with m_bInUpdate raised, so the
		/// resulting ValueChanged events are ignored.
		/// </summary>
		private void SetControlDataFromTemplate( NWN2CreatureTemplate pTemplate )
		{
			m_bInUpdate = true;

			//Set attributes
			for (int i = 0; i < 6; ++i)
			{
				int val = pTemplate.GetAttribute((ATTRIBUTE)i);
				NumericUpDown num = (m_controlTable[0, i] as NumericUpDown);
				// NumericUpDown.Value throws when set outside Minimum..Maximum, so the stored
				// value is clamped first: with the attribute maximum of 50 a stored 60 shows as
				// 50.
				num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, val));
				num.Enabled = true;
			}

			//Set Saving throws
			for (int i = 1; i < 4; ++i)
			{
				// The loop index is cast directly to SAVING_THROW, so the control at save index i
				// must belong to the save whose enum value is i.
				int val = pTemplate.GetSavingThrowBonus((SAVING_THROW)i);
				NumericUpDown num = (m_saveControlTable[2, i] as NumericUpDown);
				num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, val));
				num.Enabled = true;
			}

			//HP
			m_numBaseHitDice.Value = Math.Max(m_numBaseHitDice.Minimum, Math.Min(m_numBaseHitDice.Maximum, pTemplate.BaseHitPoints));
			m_numCurrentHitDice.Value = Math.Max(m_numCurrentHitDice.Minimum, Math.Min(m_numCurrentHitDice.Maximum, pTemplate.CurrentHitPoints));

			m_numBaseHitDice.Enabled = true;
			m_numCurrentHitDice.Enabled = true;
			m_buttonResetMaxHitpoints.Enabled = true;
			m_buttonResetHalfHitpoints.Enabled = true;

			//NaturalAC
			m_numNaturalAC.Value = Math.Max(m_numNaturalAC.Minimum, Math.Min(m_numNaturalAC.Maximum, pTemplate.NaturalAC));
			m_numNaturalAC.Enabled = true;

			m_bInUpdate = false;
		}

		/// <summary>
		/// Computes one to-hit cell for a row and column. For Total it calls itself for the four
		/// component columns and adds them, e.g. Base 5 + Size −1 + Stat 3 + Other 2 = 9. A column
		/// with no case, such as Count, yields 0.
		/// </summary>
		int CalcAttackComponent(NWN2CreatureTemplate pTemplate, NWN2_CreatureStatsCore pStatsCore, AttackRows row, AttackColumns column)
		{
			//	both melee rows use the equipped weapons, the ranged row does not
			bool bUsesEquippedWeapon = row == 0 || row == AttackRows.Melee_Offhand;
			bool bIsAttackingWithOffhand = row == AttackRows.Melee_Offhand;

			int bIsRangedAttack = NWN2RulesLib.FALSE;
			int bIsOffhandAttack = bIsAttackingWithOffhand ? NWN2RulesLib.TRUE : NWN2RulesLib.FALSE;
			uint unarmedWingsAlreadyProcessed = 0;

			int ret = 0;

			switch(column)
			{
			case AttackColumns.Base:
				ret += pStatsCore.CalcBaseAttackBonus();
				break;

			case AttackColumns.Size:
				{
					int current_template_size = (int)(pTemplate.LookupCreatureSize());
					ret += NWN2RulesMgr.GetRules().GetAttackModForCreatureSize( current_template_size);
				}
				break;

			case AttackColumns.Stat:									//	stat bonuses and malus, i.e. str for melee, dex for melee finesse, dex for ranged
				// Melee rows take the weapon from the slot that matches the row: Left for the
				// offhand row, Weapon for the primary row. An empty slot leaves pEquippedWeapon
				// null, and the null is passed on.
				if (bUsesEquippedWeapon)
				{
					int current_template_size = (int)(pTemplate.LookupCreatureSize());

					CNWItem pEquippedWeapon = null;

					if (bIsAttackingWithOffhand)
					{
						NWN2ItemTemplate pTempWeaponItem = pTemplate.GetItemTemplateAtSlot(InventorySlot.Left);
						if (pTempWeaponItem != null)
							pEquippedWeapon = pTempWeaponItem.GetCNWItem();
					}
					else
					{
						NWN2ItemTemplate pTempWeaponItem = pTemplate.GetItemTemplateAtSlot(InventorySlot.Weapon);
						if (pTempWeaponItem != null)
							pEquippedWeapon = pTempWeaponItem.GetCNWItem();					
					}

					ret += pStatsCore.CalcMeleeAttackStatMod( pEquippedWeapon, bIsRangedAttack, current_template_size);					
				}
				else
				{
					ret += pStatsCore.CalcRangedAttackStatMod( bIsRangedAttack);
				}
				break;

			case AttackColumns.Other:			//	feat modifiers and such. Right hand weapon/AC for melee, weapon for ranged
				// Both melee rows pass both hand items; only bIsOffhandAttack tells the feat
				// modifier which row it is, while the two-weapon modifier gets identical arguments
				// for both rows.
				if (bUsesEquippedWeapon)
				{
					CNWItem pAcItemR = null;
					CNWItem pAcItemL = null;

					{
						NWN2ItemTemplate pTempItem = pTemplate.GetItemTemplateAtSlot(InventorySlot.Left);
						if (pTempItem != null)
							pAcItemL = pTempItem.GetCNWItem();

						pTempItem = pTemplate.GetItemTemplateAtSlot(InventorySlot.Weapon);
						if (pTempItem != null)
							pAcItemR = pTempItem.GetCNWItem();
					}

					int current_template_size = (int)(pTemplate.LookupCreatureSize());

					ret += pStatsCore.CalcMeleeAttackTwoWeaponMod( pAcItemR, pAcItemL, bIsRangedAttack, current_template_size);
					ret += pStatsCore.CalcMeleeAttackFeatMod( pAcItemR, pAcItemL, bIsOffhandAttack, bIsRangedAttack, unarmedWingsAlreadyProcessed);
				}
				else
				{
					// The ranged row looks only at the Weapon slot, for both its feat and
					// class/race modifiers.
					CNWItem pAcItemR = null;

					NWN2ItemTemplate pTempItem = pTemplate.GetItemTemplateAtSlot(InventorySlot.Weapon);
					if (pTempItem != null)
						pAcItemR = pTempItem.GetCNWItem();
			
					int nFeat = pStatsCore.CalcRangedAttackFeatMod( pAcItemR, bIsRangedAttack);
					ret += nFeat;
			
					int nClass = pStatsCore.CalcRangedAttackClassRaceMod( pAcItemR);
					ret += nClass;
				}
				break;

			case AttackColumns.Total:
				// Each recursive call queries the item slots again, so a Total cell always matches
				// the component cells from the same pass.
				ret += CalcAttackComponent(pTemplate, pStatsCore, row, AttackColumns.Base);
				ret += CalcAttackComponent(pTemplate, pStatsCore, row, AttackColumns.Size);
				ret += CalcAttackComponent(pTemplate, pStatsCore, row, AttackColumns.Stat);
				ret += CalcAttackComponent(pTemplate, pStatsCore, row, AttackColumns.Other);
				break;
			}

			return ret;
		}

		/// <summary>
		/// Recomputes every read-only box from the template. The finally block clears m_bInUpdate
		/// even when a rules call throws, and the using block disposes the stats core once all
		/// groups are filled.
		/// </summary>
		private void SetGeneratedDataFromTemplate( NWN2CreatureTemplate pTemplate )
		{
			try
			{
				m_bInUpdate = true;

				CNWRules rules = NWN2RulesMgr.GetRules();

				using( NWN2_CreatureStatsCore pStatsCore = pTemplate.GetStatsCore() )
				{
					//Update CreatureTemplate label values

					//Attributes and stat mods
					for( int attributeIndex = 0; attributeIndex < 6; ++attributeIndex )
					{
						int charSheetValue = pTemplate.GetAttribute((ATTRIBUTE)attributeIndex);
						int raceValue = pStatsCore.GetAttributeRaceAdj((ATTRIBUTE)attributeIndex);
						// Example: a sheet value of 14 with a racial adjustment of +2 gives a
						// total of 16, which is passed to the rules as an sbyte to get the bonus
						// column.
						int statTotal = charSheetValue + raceValue;
						int statModifier = rules.GetAttributeModifier( (sbyte)statTotal);

						(m_controlTable[1, attributeIndex] as TextBox).Text = raceValue.ToString();
						(m_controlTable[2, attributeIndex] as TextBox).Text = statTotal.ToString();
						(m_controlTable[3, attributeIndex] as TextBox).Text = statModifier.ToString();
					}

					//Saving Throws
					for( int saveIndex = 1; saveIndex < 4; ++saveIndex )
					{
						int userValue = pTemplate.GetSavingThrowBonus((SAVING_THROW)saveIndex);
						int classValue = pStatsCore.CalcSavingThrowClassLevelMod((SAVING_THROW)saveIndex);
						int abilityValue = pStatsCore.GetSavingThrowAbilityMod((SAVING_THROW)saveIndex);
						int featValue = pStatsCore.CalcSavingThrowFeatMod((SAVING_THROW)saveIndex);
						// Example: user 1 + class 2 + ability 3 + feat 0 shows a total of 6; the
						// feat value goes in the other-modifier column (index 3).
						int totalValue = userValue + classValue + abilityValue + featValue;

						(m_saveControlTable[0, saveIndex] as TextBox).Text = classValue.ToString();
						(m_saveControlTable[1, saveIndex] as TextBox).Text = abilityValue.ToString();
						(m_saveControlTable[3, saveIndex] as TextBox).Text = featValue.ToString();
						(m_saveControlTable[4, saveIndex] as TextBox).Text = totalValue.ToString();
					}

					//HP
					int numBaseHitDice = pTemplate.BaseHitPoints;
					int numCurrentHitDice = pTemplate.CurrentHitPoints;
					int numAdditionalHitDice = pStatsCore.CalcHitPointModsFromStats();
					int numFeatHitDice = pStatsCore.CalcHitPointModsFromFeats(NWN2RulesLib.TRUE);
					// m_textBaseHitDice receives the stat-derived modifier and
					// m_textCurrentHitDice the feat modifier; the maximum adds both to base, e.g.
					// 20 + 4 + 3 = 27.
					int numMaxHitDice = numBaseHitDice + numAdditionalHitDice + numFeatHitDice;

					m_textBaseHitDice.Text = numAdditionalHitDice.ToString();
					m_textCurrentHitDice.Text = numFeatHitDice.ToString();
					m_textMaxHitDice.Text = numMaxHitDice.ToString();

					//AC
					int naturalAC = pTemplate.NaturalAC;
					int baseAC = NWN2RulesLib.CRULES_ARMOR_CLASS_BASE;
					int statModsAC = pStatsCore.CalcACStatMods() + pStatsCore.CalcACFeatBonuses(0) + pStatsCore.CalcACSkillMod() + pStatsCore.CalcACClassRaceBonuses(null, null);
					int sizeModAC = rules.GetACModForCreatureSize( pTemplate.LookupCreatureSize());
					int equipmentModAc = pTemplate.CalculateEquipmentACModifiers();
					// The total is the sum of five parts, e.g. natural 2, stat 3, size −1 and
					// equipment 4 add 8 to the base constant.
					int totalAC = naturalAC + baseAC + statModsAC + sizeModAC + equipmentModAc;

					m_textAcBase.Text = baseAC.ToString();
					m_textAcStatMods.Text = statModsAC.ToString();
					m_textAcSizeMod.Text = sizeModAC.ToString();
					m_textAcEquipMod.Text = equipmentModAc.ToString();
					m_textAcTotal.Text = totalAC.ToString();

					//To-Hit
					for( int row = 0; row < (int)AttackRows.Count; row++ )
					{
						for( int col = 0; col < (int)AttackColumns.Count; col++ )
						{
							int val = CalcAttackComponent(pTemplate, pStatsCore, (AttackRows)row, (AttackColumns)col);
							(m_atkControlTable[row, col] as TextBox).Text = val.ToString();
						}
					}

					//Attacks Per-round
					int canUseMonkAttack = pTemplate.CanUseMonkAttacks() ? NWN2RulesLib.TRUE : NWN2RulesLib.FALSE;
					int nAttacks = pStatsCore.CalcAttacksPerRound(canUseMonkAttack);
					m_textAttacksPerRound.Text = (nAttacks).ToString();
				}
			}
			finally
			{
				m_bInUpdate = false;
			}
		}

		#region INWN2PropertyPage Members

		public void PageGotFocus()
		{
		}

		public void ShutdownGraphics()
		{
		}

		public void PageLostFocus()
		{
		}

		public NWN2PropertyGrid OwningPropertyGrid
		{
			get
			{
				return m_propGrid;
			}
			set
			{
				m_propGrid = value;
			}
		}

		public object [] SelectedObjects
		{
			get
			{
				return m_aObjects;
			}
			set
			{
				// Arrays compare by reference here, so a new array holding the same objects still
				// counts as new. The first assignment, when m_aObjects is still null, does not
				// count.
				bool bNewObject = (m_aObjects != null) && (!m_aObjects.Equals( value ));

				m_aObjects = value;
				if (m_bLoaded)
				{
					if (bNewObject)
					{
						// Clears values from the previous selection before refilling, since
						// UpdateControlContents does not fill while the control is hidden.
						ClearForm();
					}
					UpdateControlContents();
				}
			}
		}

		public void StringRefsUpdated()
		{
		}

		public bool IsTabVisible
		{
			get
			{
				return m_bTabVisible;
			}
			set
			{
				m_bTabVisible = value;
			}
		}

		/// <summary>
		/// Always false and the setter ignores its value, because edits are written into the
		/// template as they are made.
		/// </summary>
		public bool NeedsSaving
		{
			get
			{
				return false;
			}
			set
			{

			}
		}

		[Browsable( false )]
		public bool ReadOnly
		{
			get
			{
				return m_bReadOnly;
			}
			set
			{
				m_bReadOnly = value;
				// Enables or disables the group boxes as the read-only state changes.
				// UpdateControlContents later re-enables them from the tab visibility and read-only state.
				SetContentsEnabled( !m_bReadOnly );
			}
		}

		#endregion

		/// <summary>
		/// Creates the controls, applies their resources by name and wires the events. Attribute
		/// spinners top out at 50, hit point spinners at 9999, and the save user spinners go down
		/// to −100. Most editable spinners raise their handler on both ValueChanged and Leave; the
		/// current hit point spinner uses ValueChanged only.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2CreatureStatistics));
			this.m_statisticsAttributeGroupBox = new System.Windows.Forms.GroupBox();
			this.m_textModDex = new System.Windows.Forms.TextBox();
			this.m_textModStr = new System.Windows.Forms.TextBox();
			this.m_textTotalCon = new System.Windows.Forms.TextBox();
			this.m_textTotalDex = new System.Windows.Forms.TextBox();
			this.m_textTotalStr = new System.Windows.Forms.TextBox();
			this.m_labelScoreTotal = new System.Windows.Forms.Label();
			this.m_textRacialInt = new System.Windows.Forms.TextBox();
			this.m_textRacialCon = new System.Windows.Forms.TextBox();
			this.m_textRacialDex = new System.Windows.Forms.TextBox();
			this.m_textRacialStr = new System.Windows.Forms.TextBox();
			this.m_labelScoresRacialMod = new System.Windows.Forms.Label();
			this.m_numBaseInt = new System.Windows.Forms.NumericUpDown();
			this.m_numBaseCon = new System.Windows.Forms.NumericUpDown();
			this.m_numBaseDex = new System.Windows.Forms.NumericUpDown();
			this.m_labelScoresBase = new System.Windows.Forms.Label();
			this.m_numBaseStr = new System.Windows.Forms.NumericUpDown();
			this.m_labelCharisma = new System.Windows.Forms.Label();
			this.m_labelWisdom = new System.Windows.Forms.Label();
			this.m_labelIntelligence = new System.Windows.Forms.Label();
			this.m_labelConstitution = new System.Windows.Forms.Label();
			this.m_labelDexterity = new System.Windows.Forms.Label();
			this.m_labelStrength = new System.Windows.Forms.Label();
			this.m_numBaseWis = new System.Windows.Forms.NumericUpDown();
			this.m_numBaseCha = new System.Windows.Forms.NumericUpDown();
			this.m_textRacialWis = new System.Windows.Forms.TextBox();
			this.m_textRacialCha = new System.Windows.Forms.TextBox();
			this.m_textTotalInt = new System.Windows.Forms.TextBox();
			this.m_textTotalWis = new System.Windows.Forms.TextBox();
			this.m_textTotalCha = new System.Windows.Forms.TextBox();
			this.m_labelScoresBonus = new System.Windows.Forms.Label();
			this.m_textModCon = new System.Windows.Forms.TextBox();
			this.m_textModInt = new System.Windows.Forms.TextBox();
			this.m_textModWis = new System.Windows.Forms.TextBox();
			this.m_textModCha = new System.Windows.Forms.TextBox();
			this.m_statisticsSavingThrowGroupBox = new System.Windows.Forms.GroupBox();
			this.m_labelSaveOtherMod = new System.Windows.Forms.Label();
			this.m_textSaveWillOtherModifier = new System.Windows.Forms.TextBox();
			this.m_textSaveReflexOtherModifier = new System.Windows.Forms.TextBox();
			this.m_textSaveFortOtherModifier = new System.Windows.Forms.TextBox();
			this.m_numSaveFortUserBonus = new System.Windows.Forms.NumericUpDown();
			this.m_textSaveReflexAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_textSaveFortAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_textSaveWillClassBonus = new System.Windows.Forms.TextBox();
			this.m_textSaveReflexClassBonus = new System.Windows.Forms.TextBox();
			this.m_textSaveFortClassBonus = new System.Windows.Forms.TextBox();
			this.m_textSaveReflexTotal = new System.Windows.Forms.TextBox();
			this.m_textSaveFortTotal = new System.Windows.Forms.TextBox();
			this.m_labelSaveTotal = new System.Windows.Forms.Label();
			this.m_labelSaveAbilityModifier = new System.Windows.Forms.Label();
			this.m_labelSaveUserModifier = new System.Windows.Forms.Label();
			this.m_labelSaveBase = new System.Windows.Forms.Label();
			this.m_labelWill = new System.Windows.Forms.Label();
			this.m_labelReflex = new System.Windows.Forms.Label();
			this.m_labelFortitude = new System.Windows.Forms.Label();
			this.m_textSaveWillTotal = new System.Windows.Forms.TextBox();
			this.m_textSaveWillAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_numSaveReflexUserBonus = new System.Windows.Forms.NumericUpDown();
			this.m_numSaveWillUserBonus = new System.Windows.Forms.NumericUpDown();
			this.m_panelCreatureStats = new System.Windows.Forms.Panel();
			this.m_statisticsAttackGroupBox = new System.Windows.Forms.GroupBox();
			this.m_textAttacksPerRound = new System.Windows.Forms.TextBox();
			this.m_labelAttacksPerRound = new System.Windows.Forms.Label();
			this.m_labelAttackTotalBonus = new System.Windows.Forms.Label();
			this.m_labelAttackOtherMod = new System.Windows.Forms.Label();
			this.m_labelAttackSizeMod = new System.Windows.Forms.Label();
			this.m_labelAttackStatMod = new System.Windows.Forms.Label();
			this.m_labelAttackBase = new System.Windows.Forms.Label();
			this.m_textAttackRangedTotalBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackRangedOtherBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackRangedSizeBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackRangedAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackRangedBaseBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackOffhandTotalBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackOffhandSizeBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackOffhandOtherBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackOffhandAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackOffhandBaseBonus = new System.Windows.Forms.TextBox();
			this.m_labelAttackRanged = new System.Windows.Forms.Label();
			this.m_labelAttackMeleeOffhand = new System.Windows.Forms.Label();
			this.m_textAttackMeleeSizeBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackMeleeBaseBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackMeleeOtherBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackMeleeTotalBonus = new System.Windows.Forms.TextBox();
			this.m_textAttackMeleeAbilityBonus = new System.Windows.Forms.TextBox();
			this.m_labelAttackMeleePrimary = new System.Windows.Forms.Label();
			this.m_statisticsArmorClassGroupBox = new System.Windows.Forms.GroupBox();
			this.m_numNaturalAC = new System.Windows.Forms.NumericUpDown();
			this.m_textAcTotal = new System.Windows.Forms.TextBox();
			this.m_textAcEquipMod = new System.Windows.Forms.TextBox();
			this.m_textAcSizeMod = new System.Windows.Forms.TextBox();
			this.m_textAcStatMods = new System.Windows.Forms.TextBox();
			this.m_textAcBase = new System.Windows.Forms.TextBox();
			this.m_labelACTotal = new System.Windows.Forms.Label();
			this.m_labelACEquipmentBonus = new System.Windows.Forms.Label();
			this.m_labelACSizeMod = new System.Windows.Forms.Label();
			this.m_labelACDexBonus = new System.Windows.Forms.Label();
			this.m_labelACBase = new System.Windows.Forms.Label();
			this.m_labelACNatural = new System.Windows.Forms.Label();
			this.m_statisticsHitPointsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_buttonResetHalfHitpoints = new System.Windows.Forms.Button();
			this.m_buttonResetMaxHitpoints = new System.Windows.Forms.Button();
			this.m_numCurrentHitDice = new System.Windows.Forms.NumericUpDown();
			this.m_labelHitpointsCurrent = new System.Windows.Forms.Label();
			this.m_textMaxHitDice = new System.Windows.Forms.TextBox();
			this.m_labelHitpointsTotal = new System.Windows.Forms.Label();
			this.m_labelHitpointsOtherBonuses = new System.Windows.Forms.Label();
			this.m_textCurrentHitDice = new System.Windows.Forms.TextBox();
			this.m_textBaseHitDice = new System.Windows.Forms.TextBox();
			this.m_labelHitpointsClassLevelBonuses = new System.Windows.Forms.Label();
			this.m_labelHitpointsBase = new System.Windows.Forms.Label();
			this.m_numBaseHitDice = new System.Windows.Forms.NumericUpDown();
			this.m_statisticsAttributeGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseInt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseCon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseDex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseStr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseWis)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseCha)).BeginInit();
			this.m_statisticsSavingThrowGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveFortUserBonus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveReflexUserBonus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveWillUserBonus)).BeginInit();
			this.m_panelCreatureStats.SuspendLayout();
			this.m_statisticsAttackGroupBox.SuspendLayout();
			this.m_statisticsArmorClassGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numNaturalAC)).BeginInit();
			this.m_statisticsHitPointsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numCurrentHitDice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseHitDice)).BeginInit();
			this.SuspendLayout();
			// 
			// m_statisticsAttributeGroupBox
			// 
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModDex);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModStr);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalCon);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalDex);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalStr);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelScoreTotal);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialInt);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialCon);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialDex);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialStr);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelScoresRacialMod);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseInt);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseCon);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseDex);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelScoresBase);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseStr);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelCharisma);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelWisdom);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelIntelligence);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelConstitution);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelDexterity);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelStrength);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseWis);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_numBaseCha);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialWis);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textRacialCha);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalInt);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalWis);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textTotalCha);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_labelScoresBonus);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModCon);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModInt);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModWis);
			this.m_statisticsAttributeGroupBox.Controls.Add(this.m_textModCha);
			resources.ApplyResources(this.m_statisticsAttributeGroupBox, StringEncryptor.ᐁ("ᓐᓛᓘᓞᓙᓋᓘᓡᒪᓋᓒᓕᓒᓝᓢᒼᓌᓘᓛᓎᓜ"));
			this.m_statisticsAttributeGroupBox.Name = StringEncryptor.ᐁ("ᓐᓛᓘᓞᓙᓋᓘᓡᒪᓋᓒᓕᓒᓝᓢᒼᓌᓘᓛᓎᓜ");
			this.m_statisticsAttributeGroupBox.TabStop = false;
			// 
			// m_textModDex
			// 
			resources.ApplyResources(this.m_textModDex, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒭᓎᓡᓝᓎᓛᓒᓝᓢ"));
			this.m_textModDex.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒭᓎᓡᓝᓎᓛᓒᓝᓢ");
			this.m_textModDex.ReadOnly = true;
			// 
			// m_textModStr
			// 
			resources.ApplyResources(this.m_textModStr, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒼᓝᓛᓎᓗᓐᓝᓑ"));
			this.m_textModStr.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒼᓝᓛᓎᓗᓐᓝᓑ");
			this.m_textModStr.ReadOnly = true;
			// 
			// m_textTotalCon
			// 
			resources.ApplyResources(this.m_textTotalCon, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ"));
			this.m_textTotalCon.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ");
			this.m_textTotalCon.ReadOnly = true;
			// 
			// m_textTotalDex
			// 
			resources.ApplyResources(this.m_textTotalDex, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒭᓎᓡᓝᓎᓛᓒᓝᓢ"));
			this.m_textTotalDex.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒭᓎᓡᓝᓎᓛᓒᓝᓢ");
			this.m_textTotalDex.ReadOnly = true;
			// 
			// m_textTotalStr
			// 
			resources.ApplyResources(this.m_textTotalStr, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒼᓝᓛᓎᓗᓐᓝᓑ"));
			this.m_textTotalStr.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒼᓝᓛᓎᓗᓐᓝᓑ");
			this.m_textTotalStr.ReadOnly = true;
			// 
			// m_labelScoreTotal
			// 
			resources.ApplyResources(this.m_labelScoreTotal, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᒽᓘᓝᓊᓕ"));
			this.m_labelScoreTotal.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᒽᓘᓝᓊᓕ");
			// 
			// m_textRacialInt
			// 
			resources.ApplyResources(this.m_textRacialInt, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"));
			this.m_textRacialInt.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ");
			this.m_textRacialInt.ReadOnly = true;
			// 
			// m_textRacialCon
			// 
			resources.ApplyResources(this.m_textRacialCon, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ"));
			this.m_textRacialCon.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ");
			this.m_textRacialCon.ReadOnly = true;
			// 
			// m_textRacialDex
			// 
			resources.ApplyResources(this.m_textRacialDex, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒭᓎᓡᓝᓎᓛᓒᓝᓢ"));
			this.m_textRacialDex.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒭᓎᓡᓝᓎᓛᓒᓝᓢ");
			this.m_textRacialDex.ReadOnly = true;
			// 
			// m_textRacialStr
			// 
			resources.ApplyResources(this.m_textRacialStr, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒼᓝᓛᓎᓗᓐᓝᓑ"));
			this.m_textRacialStr.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒼᓝᓛᓎᓗᓐᓝᓑ");
			this.m_textRacialStr.ReadOnly = true;
			// 
			// m_labelScoresRacialMod
			// 
			resources.ApplyResources(this.m_labelScoresRacialMod, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒻᓊᓌᓒᓊᓕᒶᓘᓍ"));
			this.m_labelScoresRacialMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒻᓊᓌᓒᓊᓕᒶᓘᓍ");
			// 
			// m_numBaseInt
			// 
			resources.ApplyResources(this.m_numBaseInt, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"));
			this.m_numBaseInt.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseInt.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ");
			this.m_numBaseInt.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseInt.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_numBaseCon
			// 
			resources.ApplyResources(this.m_numBaseCon, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒬᓘᓗᓜᓒᓝᓒᓝᓞᓝᓒᓘᓗ"));
			this.m_numBaseCon.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseCon.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒬᓘᓗᓜᓒᓝᓒᓝᓞᓝᓒᓘᓗ");
			this.m_numBaseCon.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseCon.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_numBaseDex
			// 
			resources.ApplyResources(this.m_numBaseDex, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒭᓎᓡᓝᓎᓛᓒᓝᓢ"));
			this.m_numBaseDex.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseDex.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒭᓎᓡᓝᓎᓛᓒᓝᓢ");
			this.m_numBaseDex.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseDex.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_labelScoresBase
			// 
			resources.ApplyResources(this.m_labelScoresBase, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒼᓌᓘᓛᓎ"));
			this.m_labelScoresBase.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒼᓌᓘᓛᓎ");
			// 
			// m_numBaseStr
			// 
			resources.ApplyResources(this.m_numBaseStr, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒼᓝᓛᓎᓗᓐᓝᓑ"));
			this.m_numBaseStr.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseStr.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒼᓝᓛᓎᓗᓐᓝᓑ");
			this.m_numBaseStr.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseStr.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_labelCharisma
			// 
			resources.ApplyResources(this.m_labelCharisma, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒬᓑᓊᓛᓒᓜᓖᓊ"));
			this.m_labelCharisma.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒬᓑᓊᓛᓒᓜᓖᓊ");
			// 
			// m_labelWisdom
			// 
			resources.ApplyResources(this.m_labelWisdom, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᓀᓒᓜᓍᓘᓖ"));
			this.m_labelWisdom.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᓀᓒᓜᓍᓘᓖ");
			// 
			// m_labelIntelligence
			// 
			resources.ApplyResources(this.m_labelIntelligence, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"));
			this.m_labelIntelligence.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ");
			// 
			// m_labelConstitution
			// 
			resources.ApplyResources(this.m_labelConstitution, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ"));
			this.m_labelConstitution.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ");
			// 
			// m_labelDexterity
			// 
			resources.ApplyResources(this.m_labelDexterity, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒭᓎᓡᓝᓎᓛᓒᓝᓢ"));
			this.m_labelDexterity.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒭᓎᓡᓝᓎᓛᓒᓝᓢ");
			// 
			// m_labelStrength
			// 
			resources.ApplyResources(this.m_labelStrength, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒼᓝᓛᓎᓗᓐᓝᓑ"));
			this.m_labelStrength.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒼᓝᓛᓎᓗᓐᓝᓑ");
			// 
			// m_numBaseWis
			// 
			resources.ApplyResources(this.m_numBaseWis, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᓀᓒᓜᓍᓘᓖ"));
			this.m_numBaseWis.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseWis.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᓀᓒᓜᓍᓘᓖ");
			this.m_numBaseWis.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseWis.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_numBaseCha
			// 
			resources.ApplyResources(this.m_numBaseCha, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒬᓑᓊᓛᓒᓜᓖᓊ"));
			this.m_numBaseCha.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numBaseCha.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓌᓘᓛᓎᒬᓑᓊᓛᓒᓜᓖᓊ");
			this.m_numBaseCha.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent);
			this.m_numBaseCha.Leave += new System.EventHandler(this.GenericControl_ChangedEvent);
			// 
			// m_textRacialWis
			// 
			resources.ApplyResources(this.m_textRacialWis, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᓀᓒᓜᓍᓘᓖ"));
			this.m_textRacialWis.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᓀᓒᓜᓍᓘᓖ");
			this.m_textRacialWis.ReadOnly = true;
			// 
			// m_textRacialCha
			// 
			resources.ApplyResources(this.m_textRacialCha, StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒬᓑᓊᓛᓒᓜᓖᓊ"));
			this.m_textRacialCha.Name = StringEncryptor.ᐁ("ᓝᓋᒻᓊᓌᓒᓊᓕᒶᓘᓍᒬᓑᓊᓛᓒᓜᓖᓊ");
			this.m_textRacialCha.ReadOnly = true;
			// 
			// m_textTotalInt
			// 
			resources.ApplyResources(this.m_textTotalInt, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"));
			this.m_textTotalInt.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ");
			this.m_textTotalInt.ReadOnly = true;
			// 
			// m_textTotalWis
			// 
			resources.ApplyResources(this.m_textTotalWis, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᓀᓒᓜᓍᓘᓖ"));
			this.m_textTotalWis.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᓀᓒᓜᓍᓘᓖ");
			this.m_textTotalWis.ReadOnly = true;
			// 
			// m_textTotalCha
			// 
			resources.ApplyResources(this.m_textTotalCha, StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒬᓑᓊᓛᓒᓜᓖᓊ"));
			this.m_textTotalCha.Name = StringEncryptor.ᐁ("ᓝᓋᒽᓘᓝᓊᓕᒬᓑᓊᓛᓒᓜᓖᓊ");
			this.m_textTotalCha.ReadOnly = true;
			// 
			// m_labelScoresBonus
			// 
			resources.ApplyResources(this.m_labelScoresBonus, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒫᓘᓗᓞᓜ"));
			this.m_labelScoresBonus.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓌᓘᓛᓎᓜᒫᓘᓗᓞᓜ");
			// 
			// m_textModCon
			// 
			resources.ApplyResources(this.m_textModCon, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ"));
			this.m_textModCon.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ");
			this.m_textModCon.ReadOnly = true;
			// 
			// m_textModInt
			// 
			resources.ApplyResources(this.m_textModInt, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"));
			this.m_textModInt.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ");
			this.m_textModInt.ReadOnly = true;
			// 
			// m_textModWis
			// 
			resources.ApplyResources(this.m_textModWis, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᓀᓒᓜᓍᓘᓖ"));
			this.m_textModWis.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᓀᓒᓜᓍᓘᓖ");
			this.m_textModWis.ReadOnly = true;
			// 
			// m_textModCha
			// 
			resources.ApplyResources(this.m_textModCha, StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒬᓑᓊᓛᓒᓜᓖᓊ"));
			this.m_textModCha.Name = StringEncryptor.ᐁ("ᓝᓋᒫᓘᓗᓞᓜᒬᓑᓊᓛᓒᓜᓖᓊ");
			this.m_textModCha.ReadOnly = true;
			// 
			// m_statisticsSavingThrowGroupBox
			// 
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelSaveOtherMod);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveWillOtherModifier);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveReflexOtherModifier);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveFortOtherModifier);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_numSaveFortUserBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveReflexAbilityBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveFortAbilityBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveWillClassBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveReflexClassBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveFortClassBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveReflexTotal);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveFortTotal);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelSaveTotal);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelSaveAbilityModifier);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelSaveUserModifier);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelSaveBase);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelWill);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelReflex);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_labelFortitude);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveWillTotal);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_textSaveWillAbilityBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_numSaveReflexUserBonus);
			this.m_statisticsSavingThrowGroupBox.Controls.Add(this.m_numSaveWillUserBonus);
			resources.ApplyResources(this.m_statisticsSavingThrowGroupBox, StringEncryptor.ᐁ("ᓐᓋᒼᓊᓟᓒᓗᓐᒽᓑᓛᓘᓠᓜ"));
			this.m_statisticsSavingThrowGroupBox.Name = StringEncryptor.ᐁ("ᓐᓋᒼᓊᓟᓒᓗᓐᒽᓑᓛᓘᓠᓜ");
			this.m_statisticsSavingThrowGroupBox.TabStop = false;
			// 
			// m_labelSaveOtherMod
			// 
			resources.ApplyResources(this.m_labelSaveOtherMod, StringEncryptor.ᐁ("ᓕᓊᓋᓊᓕᒸᓝᓑᓎᓛᒶᓘᓍ"));
			this.m_labelSaveOtherMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓊᓕᒸᓝᓑᓎᓛᒶᓘᓍ");
			// 
			// m_textSaveWillOtherModifier
			// 
			resources.ApplyResources(this.m_textSaveWillOtherModifier, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᓀᓒᓕᓕ"));
			this.m_textSaveWillOtherModifier.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᓀᓒᓕᓕ");
			this.m_textSaveWillOtherModifier.ReadOnly = true;
			// 
			// m_textSaveReflexOtherModifier
			// 
			resources.ApplyResources(this.m_textSaveReflexOtherModifier, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᒻᓎᓏᓕᓎᓡ"));
			this.m_textSaveReflexOtherModifier.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᒻᓎᓏᓕᓎᓡ");
			this.m_textSaveReflexOtherModifier.ReadOnly = true;
			// 
			// m_textSaveFortOtherModifier
			// 
			resources.ApplyResources(this.m_textSaveFortOtherModifier, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᒯᓘᓛᓝᓒᓝᓞᓍᓎ"));
			this.m_textSaveFortOtherModifier.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒸᓝᓑᓎᓛᒶᓘᓍᒯᓘᓛᓝᓒᓝᓞᓍᓎ");
			this.m_textSaveFortOtherModifier.ReadOnly = true;
			// 
			// m_numSaveFortUserBonus
			// 
			resources.ApplyResources(this.m_numSaveFortUserBonus, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᒯᓘᓛᓝᓒᓝᓞᓍᓎ"));
			this.m_numSaveFortUserBonus.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.m_numSaveFortUserBonus.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᒯᓘᓛᓝᓒᓝᓞᓍᓎ");
			this.m_numSaveFortUserBonus.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			this.m_numSaveFortUserBonus.Leave += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			// 
			// m_textSaveReflexAbilityBonus
			// 
			resources.ApplyResources(this.m_textSaveReflexAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᒻᓎᓏᓕᓎᓡ"));
			this.m_textSaveReflexAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᒻᓎᓏᓕᓎᓡ");
			this.m_textSaveReflexAbilityBonus.ReadOnly = true;
			// 
			// m_textSaveFortAbilityBonus
			// 
			resources.ApplyResources(this.m_textSaveFortAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᒯᓘᓛᓝᓒᓝᓞᓍᓎ"));
			this.m_textSaveFortAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᒯᓘᓛᓝᓒᓝᓞᓍᓎ");
			this.m_textSaveFortAbilityBonus.ReadOnly = true;
			// 
			// m_textSaveWillClassBonus
			// 
			resources.ApplyResources(this.m_textSaveWillClassBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᓀᓒᓕᓕ"));
			this.m_textSaveWillClassBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᓀᓒᓕᓕ");
			this.m_textSaveWillClassBonus.ReadOnly = true;
			// 
			// m_textSaveReflexClassBonus
			// 
			resources.ApplyResources(this.m_textSaveReflexClassBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᒻᓎᓏᓕᓎᓡ"));
			this.m_textSaveReflexClassBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᒻᓎᓏᓕᓎᓡ");
			this.m_textSaveReflexClassBonus.ReadOnly = true;
			// 
			// m_textSaveFortClassBonus
			// 
			resources.ApplyResources(this.m_textSaveFortClassBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᒯᓘᓛᓝᓒᓝᓞᓍᓎ"));
			this.m_textSaveFortClassBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒫᓊᓜᓎᒯᓘᓛᓝᓒᓝᓞᓍᓎ");
			this.m_textSaveFortClassBonus.ReadOnly = true;
			// 
			// m_textSaveReflexTotal
			// 
			resources.ApplyResources(this.m_textSaveReflexTotal, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᒻᓎᓏᓕᓎᓡ"));
			this.m_textSaveReflexTotal.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᒻᓎᓏᓕᓎᓡ");
			this.m_textSaveReflexTotal.ReadOnly = true;
			// 
			// m_textSaveFortTotal
			// 
			resources.ApplyResources(this.m_textSaveFortTotal, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᒯᓘᓛᓒᓝᓞᓍᓎ"));
			this.m_textSaveFortTotal.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᒯᓘᓛᓒᓝᓞᓍᓎ");
			this.m_textSaveFortTotal.ReadOnly = true;
			// 
			// m_labelSaveTotal
			// 
			resources.ApplyResources(this.m_labelSaveTotal, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒽᓘᓝᓊᓕ"));
			this.m_labelSaveTotal.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒽᓘᓝᓊᓕ");
			// 
			// m_labelSaveAbilityModifier
			// 
			resources.ApplyResources(this.m_labelSaveAbilityModifier, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᓒᓏᓒᓎᓛ"));
			this.m_labelSaveAbilityModifier.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᓒᓏᓒᓎᓛ");
			// 
			// m_labelSaveUserModifier
			// 
			resources.ApplyResources(this.m_labelSaveUserModifier, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒾᓜᓎᓛᒶᓘᓍᓒᓏᓒᓎᓛ"));
			this.m_labelSaveUserModifier.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒾᓜᓎᓛᒶᓘᓍᓒᓏᓒᓎᓛ");
			// 
			// m_labelSaveBase
			// 
			resources.ApplyResources(this.m_labelSaveBase, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒫᓊᓜᓎ"));
			this.m_labelSaveBase.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒼᓊᓟᓎᒫᓊᓜᓎ");
			// 
			// m_labelWill
			// 
			resources.ApplyResources(this.m_labelWill, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᓀᓒᓕᓕ"));
			this.m_labelWill.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᓀᓒᓕᓕ");
			// 
			// m_labelReflex
			// 
			resources.ApplyResources(this.m_labelReflex, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒻᓎᓏᓕᓎᓡ"));
			this.m_labelReflex.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒻᓎᓏᓕᓎᓡ");
			// 
			// m_labelFortitude
			// 
			resources.ApplyResources(this.m_labelFortitude, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒯᓘᓛᓝᓒᓝᓞᓍᓎ"));
			this.m_labelFortitude.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒯᓘᓛᓝᓒᓝᓞᓍᓎ");
			// 
			// m_textSaveWillTotal
			// 
			resources.ApplyResources(this.m_textSaveWillTotal, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᓀᓒᓕᓕ"));
			this.m_textSaveWillTotal.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒽᓘᓝᓊᓕᓀᓒᓕᓕ");
			this.m_textSaveWillTotal.ReadOnly = true;
			// 
			// m_textSaveWillAbilityBonus
			// 
			resources.ApplyResources(this.m_textSaveWillAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᓀᓒᓕᓕ"));
			this.m_textSaveWillAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒼᓊᓟᓎᒪᓋᓒᓕᓒᓝᓢᒶᓘᓍᓀᓒᓕᓕ");
			this.m_textSaveWillAbilityBonus.ReadOnly = true;
			// 
			// m_numSaveReflexUserBonus
			// 
			resources.ApplyResources(this.m_numSaveReflexUserBonus, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᒻᓎᓏᓕᓎᓡ"));
			this.m_numSaveReflexUserBonus.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.m_numSaveReflexUserBonus.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᒻᓎᓏᓕᓎᓡ");
			this.m_numSaveReflexUserBonus.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			this.m_numSaveReflexUserBonus.Leave += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			// 
			// m_numSaveWillUserBonus
			// 
			resources.ApplyResources(this.m_numSaveWillUserBonus, StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᓀᓒᓕᓕ"));
			this.m_numSaveWillUserBonus.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
			this.m_numSaveWillUserBonus.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒼᓊᓟᓎᒫᓘᓗᓞᓜᓀᓒᓕᓕ");
			this.m_numSaveWillUserBonus.ValueChanged += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			this.m_numSaveWillUserBonus.Leave += new System.EventHandler(this.GenericControl_ChangedEvent_FortRefWill);
			// 
			// m_panelCreatureStats
			// 
			resources.ApplyResources(this.m_panelCreatureStats, StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒬᓛᓎᓊᓝᓞᓛᓎᒼᓝᓊᓝᓜ"));
			this.m_panelCreatureStats.Controls.Add(this.m_statisticsAttackGroupBox);
			this.m_panelCreatureStats.Controls.Add(this.m_statisticsArmorClassGroupBox);
			this.m_panelCreatureStats.Controls.Add(this.m_statisticsHitPointsGroupBox);
			this.m_panelCreatureStats.Controls.Add(this.m_statisticsSavingThrowGroupBox);
			this.m_panelCreatureStats.Controls.Add(this.m_statisticsAttributeGroupBox);
			this.m_panelCreatureStats.Name = StringEncryptor.ᐁ("ᓙᓊᓗᓎᓕᒬᓛᓎᓊᓝᓞᓛᓎᒼᓝᓊᓝᓜ");
			// 
			// m_statisticsAttackGroupBox
			// 
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttacksPerRound);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttacksPerRound);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackTotalBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackOtherMod);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackSizeMod);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackStatMod);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackBase);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackRangedTotalBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackRangedOtherBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackRangedSizeBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackRangedAbilityBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackRangedBaseBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackOffhandTotalBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackOffhandSizeBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackOffhandOtherBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackOffhandAbilityBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackOffhandBaseBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackRanged);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackMeleeOffhand);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackMeleeSizeBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackMeleeBaseBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackMeleeOtherBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackMeleeTotalBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_textAttackMeleeAbilityBonus);
			this.m_statisticsAttackGroupBox.Controls.Add(this.m_labelAttackMeleePrimary);
			resources.ApplyResources(this.m_statisticsAttackGroupBox, StringEncryptor.ᐁ("ᓐᓛᓘᓞᓙᓋᓘᓡᒪᓝᓝᓊᓌᓔᓜ"));
			this.m_statisticsAttackGroupBox.Name = StringEncryptor.ᐁ("ᓐᓛᓘᓞᓙᓋᓘᓡᒪᓝᓝᓊᓌᓔᓜ");
			this.m_statisticsAttackGroupBox.TabStop = false;
			// 
			// m_textAttacksPerRound
			// 
			resources.ApplyResources(this.m_textAttacksPerRound, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᓜᒹᓎᓛᒻᓘᓞᓗᓍ"));
			this.m_textAttacksPerRound.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᓜᒹᓎᓛᒻᓘᓞᓗᓍ");
			this.m_textAttacksPerRound.ReadOnly = true;
			// 
			// m_labelAttacksPerRound
			// 
			resources.ApplyResources(this.m_labelAttacksPerRound, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᓜᒹᓎᓛᒻᓘᓞᓗᓍ"));
			this.m_labelAttacksPerRound.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᓜᒹᓎᓛᒻᓘᓞᓗᓍ");
			// 
			// m_labelAttackTotalBonus
			// 
			resources.ApplyResources(this.m_labelAttackTotalBonus, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒽᓘᓝᓊᓕᒫᓘᓗᓞᓜ"));
			this.m_labelAttackTotalBonus.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒽᓘᓝᓊᓕᒫᓘᓗᓞᓜ");
			// 
			// m_labelAttackOtherMod
			// 
			resources.ApplyResources(this.m_labelAttackOtherMod, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒸᓝᓑᓎᓛᒶᓘᓍ"));
			this.m_labelAttackOtherMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒸᓝᓑᓎᓛᒶᓘᓍ");
			// 
			// m_labelAttackSizeMod
			// 
			resources.ApplyResources(this.m_labelAttackSizeMod, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_labelAttackSizeMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒼᓒᓣᓎᒶᓘᓍ");
			// 
			// m_labelAttackStatMod
			// 
			resources.ApplyResources(this.m_labelAttackStatMod, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒼᓝᓊᓝᒶᓘᓍ"));
			this.m_labelAttackStatMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒼᓝᓊᓝᒶᓘᓍ");
			// 
			// m_labelAttackBase
			// 
			resources.ApplyResources(this.m_labelAttackBase, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒫᓊᓜᓎ"));
			this.m_labelAttackBase.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒫᓊᓜᓎ");
			// 
			// m_textAttackRangedTotalBonus
			// 
			resources.ApplyResources(this.m_textAttackRangedTotalBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒽᓘᓝᓊᓕ"));
			this.m_textAttackRangedTotalBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒽᓘᓝᓊᓕ");
			this.m_textAttackRangedTotalBonus.ReadOnly = true;
			// 
			// m_textAttackRangedOtherBonus
			// 
			resources.ApplyResources(this.m_textAttackRangedOtherBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒸᓝᓑᓎᓛᒶᓘᓍ"));
			this.m_textAttackRangedOtherBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒸᓝᓑᓎᓛᒶᓘᓍ");
			this.m_textAttackRangedOtherBonus.ReadOnly = true;
			// 
			// m_textAttackRangedSizeBonus
			// 
			resources.ApplyResources(this.m_textAttackRangedSizeBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_textAttackRangedSizeBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒼᓒᓣᓎᒶᓘᓍ");
			this.m_textAttackRangedSizeBonus.ReadOnly = true;
			// 
			// m_textAttackRangedAbilityBonus
			// 
			resources.ApplyResources(this.m_textAttackRangedAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒼᓝᓊᓝᒶᓘᓍ"));
			this.m_textAttackRangedAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒼᓝᓊᓝᒶᓘᓍ");
			this.m_textAttackRangedAbilityBonus.ReadOnly = true;
			// 
			// m_textAttackRangedBaseBonus
			// 
			resources.ApplyResources(this.m_textAttackRangedBaseBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒫᓊᓜᓎ"));
			this.m_textAttackRangedBaseBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍᒫᓊᓜᓎ");
			this.m_textAttackRangedBaseBonus.ReadOnly = true;
			// 
			// m_textAttackOffhandTotalBonus
			// 
			resources.ApplyResources(this.m_textAttackOffhandTotalBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒽᓘᓝᓊᓕ"));
			this.m_textAttackOffhandTotalBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒽᓘᓝᓊᓕ");
			this.m_textAttackOffhandTotalBonus.ReadOnly = true;
			// 
			// m_textAttackOffhandSizeBonus
			// 
			resources.ApplyResources(this.m_textAttackOffhandSizeBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_textAttackOffhandSizeBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒼᓒᓣᓎᒶᓘᓍ");
			this.m_textAttackOffhandSizeBonus.ReadOnly = true;
			// 
			// m_textAttackOffhandOtherBonus
			// 
			resources.ApplyResources(this.m_textAttackOffhandOtherBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒸᓝᓑᓎᓛᒶᓘᓍ"));
			this.m_textAttackOffhandOtherBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒸᓝᓑᓎᓛᒶᓘᓍ");
			this.m_textAttackOffhandOtherBonus.ReadOnly = true;
			// 
			// m_textAttackOffhandAbilityBonus
			// 
			resources.ApplyResources(this.m_textAttackOffhandAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒼᓝᓊᓝᒶᓘᓍ"));
			this.m_textAttackOffhandAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒼᓝᓊᓝᒶᓘᓍ");
			this.m_textAttackOffhandAbilityBonus.ReadOnly = true;
			// 
			// m_textAttackOffhandBaseBonus
			// 
			resources.ApplyResources(this.m_textAttackOffhandBaseBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒫᓊᓜᓎ"));
			this.m_textAttackOffhandBaseBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍᒫᓊᓜᓎ");
			this.m_textAttackOffhandBaseBonus.ReadOnly = true;
			// 
			// m_labelAttackRanged
			// 
			resources.ApplyResources(this.m_labelAttackRanged, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍ"));
			this.m_labelAttackRanged.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒻᓊᓗᓐᓎᓍ");
			// 
			// m_labelAttackMeleeOffhand
			// 
			resources.ApplyResources(this.m_labelAttackMeleeOffhand, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍ"));
			this.m_labelAttackMeleeOffhand.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒸᓏᓏᓑᓊᓗᓍ");
			// 
			// m_textAttackMeleeSizeBonus
			// 
			resources.ApplyResources(this.m_textAttackMeleeSizeBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_textAttackMeleeSizeBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒼᓒᓣᓎᒶᓘᓍ");
			this.m_textAttackMeleeSizeBonus.ReadOnly = true;
			// 
			// m_textAttackMeleeBaseBonus
			// 
			resources.ApplyResources(this.m_textAttackMeleeBaseBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒫᓊᓜᓎ"));
			this.m_textAttackMeleeBaseBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒫᓊᓜᓎ");
			this.m_textAttackMeleeBaseBonus.ReadOnly = true;
			// 
			// m_textAttackMeleeOtherBonus
			// 
			resources.ApplyResources(this.m_textAttackMeleeOtherBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒸᓝᓑᓎᓛᒶᓘᓍ"));
			this.m_textAttackMeleeOtherBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒸᓝᓑᓎᓛᒶᓘᓍ");
			this.m_textAttackMeleeOtherBonus.ReadOnly = true;
			// 
			// m_textAttackMeleeTotalBonus
			// 
			resources.ApplyResources(this.m_textAttackMeleeTotalBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒽᓘᓝᓊᓕ"));
			this.m_textAttackMeleeTotalBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒽᓘᓝᓊᓕ");
			this.m_textAttackMeleeTotalBonus.ReadOnly = true;
			// 
			// m_textAttackMeleeAbilityBonus
			// 
			resources.ApplyResources(this.m_textAttackMeleeAbilityBonus, StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒼᓝᓊᓝᒶᓘᓍ"));
			this.m_textAttackMeleeAbilityBonus.Name = StringEncryptor.ᐁ("ᓝᓋᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢᒼᓝᓊᓝᒶᓘᓍ");
			this.m_textAttackMeleeAbilityBonus.ReadOnly = true;
			// 
			// m_labelAttackMeleePrimary
			// 
			resources.ApplyResources(this.m_labelAttackMeleePrimary, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢ"));
			this.m_labelAttackMeleePrimary.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᓝᓝᓊᓌᓔᒶᓎᓕᓎᓎᒹᓛᓒᓖᓊᓛᓢ");
			// 
			// m_statisticsArmorClassGroupBox
			// 
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_numNaturalAC);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_textAcTotal);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_textAcEquipMod);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_textAcSizeMod);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_textAcStatMods);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_textAcBase);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACTotal);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACEquipmentBonus);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACSizeMod);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACDexBonus);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACBase);
			this.m_statisticsArmorClassGroupBox.Controls.Add(this.m_labelACNatural);
			resources.ApplyResources(this.m_statisticsArmorClassGroupBox, StringEncryptor.ᐁ("ᓐᓋᒪᓛᓖᓘᓛᒬᓕᓊᓜᓜ"));
			this.m_statisticsArmorClassGroupBox.Name = StringEncryptor.ᐁ("ᓐᓋᒪᓛᓖᓘᓛᒬᓕᓊᓜᓜ");
			this.m_statisticsArmorClassGroupBox.TabStop = false;
			// 
			// m_numNaturalAC
			// 
			resources.ApplyResources(this.m_numNaturalAC, StringEncryptor.ᐁ("ᓗᓞᓍᒪᒬᒷᓊᓝᓞᓛᓊᓕ"));
			this.m_numNaturalAC.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒪᒬᒷᓊᓝᓞᓛᓊᓕ");
			this.m_numNaturalAC.ValueChanged += new System.EventHandler(this.GenericControl_CompletedChange_NaturalAC);
			this.m_numNaturalAC.Leave += new System.EventHandler(this.GenericControl_CompletedChange_NaturalAC);
			// 
			// m_textAcTotal
			// 
			resources.ApplyResources(this.m_textAcTotal, StringEncryptor.ᐁ("ᓝᓋᒪᒬᒽᓘᓝᓊᓕ"));
			this.m_textAcTotal.Name = StringEncryptor.ᐁ("ᓝᓋᒪᒬᒽᓘᓝᓊᓕ");
			this.m_textAcTotal.ReadOnly = true;
			// 
			// m_textAcEquipMod
			// 
			resources.ApplyResources(this.m_textAcEquipMod, StringEncryptor.ᐁ("ᓝᓋᒪᒬᒮᓚᓞᓒᓙᒫᓘᓗᓞᓜ"));
			this.m_textAcEquipMod.Name = StringEncryptor.ᐁ("ᓝᓋᒪᒬᒮᓚᓞᓒᓙᒫᓘᓗᓞᓜ");
			this.m_textAcEquipMod.ReadOnly = true;
			// 
			// m_textAcSizeMod
			// 
			resources.ApplyResources(this.m_textAcSizeMod, StringEncryptor.ᐁ("ᓝᓋᒪᒬᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_textAcSizeMod.Name = StringEncryptor.ᐁ("ᓝᓋᒪᒬᒼᓒᓣᓎᒶᓘᓍ");
			this.m_textAcSizeMod.ReadOnly = true;
			// 
			// m_textAcStatMods
			// 
			resources.ApplyResources(this.m_textAcStatMods, StringEncryptor.ᐁ("ᓝᓋᒪᒬᒭᓎᓡᒫᓘᓗᓞᓜ"));
			this.m_textAcStatMods.Name = StringEncryptor.ᐁ("ᓝᓋᒪᒬᒭᓎᓡᒫᓘᓗᓞᓜ");
			this.m_textAcStatMods.ReadOnly = true;
			// 
			// m_textAcBase
			// 
			resources.ApplyResources(this.m_textAcBase, StringEncryptor.ᐁ("ᓝᓋᒪᒬᒫᓊᓜᓎ"));
			this.m_textAcBase.Name = StringEncryptor.ᐁ("ᓝᓋᒪᒬᒫᓊᓜᓎ");
			this.m_textAcBase.ReadOnly = true;
			// 
			// m_labelACTotal
			// 
			resources.ApplyResources(this.m_labelACTotal, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒽᓘᓝᓊᓕ"));
			this.m_labelACTotal.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒽᓘᓝᓊᓕ");
			// 
			// m_labelACEquipmentBonus
			// 
			resources.ApplyResources(this.m_labelACEquipmentBonus, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒮᓚᓞᓒᓙᓝᓖᓎᓗᓝᒫᓘᓗᓞᓜ"));
			this.m_labelACEquipmentBonus.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒮᓚᓞᓒᓙᓝᓖᓎᓗᓝᒫᓘᓗᓞᓜ");
			// 
			// m_labelACSizeMod
			// 
			resources.ApplyResources(this.m_labelACSizeMod, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒼᓒᓣᓎᒶᓘᓍ"));
			this.m_labelACSizeMod.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒼᓒᓣᓎᒶᓘᓍ");
			// 
			// m_labelACDexBonus
			// 
			resources.ApplyResources(this.m_labelACDexBonus, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒭᓎᓡᒫᓘᓗᓞᓜ"));
			this.m_labelACDexBonus.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒭᓎᓡᒫᓘᓗᓞᓜ");
			// 
			// m_labelACBase
			// 
			resources.ApplyResources(this.m_labelACBase, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒫᓊᓜᓎ"));
			this.m_labelACBase.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒫᓊᓜᓎ");
			// 
			// m_labelACNatural
			// 
			resources.ApplyResources(this.m_labelACNatural, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒷᓊᓝᓞᓛᓊᓕ"));
			this.m_labelACNatural.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒪᒬᒷᓊᓝᓞᓛᓊᓕ");
			// 
			// m_statisticsHitPointsGroupBox
			// 
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_buttonResetHalfHitpoints);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_buttonResetMaxHitpoints);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_numCurrentHitDice);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_labelHitpointsCurrent);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_textMaxHitDice);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_labelHitpointsTotal);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_labelHitpointsOtherBonuses);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_textCurrentHitDice);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_textBaseHitDice);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_labelHitpointsClassLevelBonuses);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_labelHitpointsBase);
			this.m_statisticsHitPointsGroupBox.Controls.Add(this.m_numBaseHitDice);
			resources.ApplyResources(this.m_statisticsHitPointsGroupBox, StringEncryptor.ᐁ("ᓐᓋᒱᓒᓝᒹᓘᓒᓗᓝᓜ"));
			this.m_statisticsHitPointsGroupBox.Name = StringEncryptor.ᐁ("ᓐᓋᒱᓒᓝᒹᓘᓒᓗᓝᓜ");
			this.m_statisticsHitPointsGroupBox.TabStop = false;
			// 
			// m_buttonResetHalfHitpoints
			// 
			resources.ApplyResources(this.m_buttonResetHalfHitpoints, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒱᓒᓝᓙᓘᓒᓗᓝᓜᒻᓎᓜᓎᓝᒱᓊᓕᓏ"));
			this.m_buttonResetHalfHitpoints.Name = StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒱᓒᓝᓙᓘᓒᓗᓝᓜᒻᓎᓜᓎᓝᒱᓊᓕᓏ");
			this.m_buttonResetHalfHitpoints.Click += new System.EventHandler(this.SetHalfHitpoints);
			// 
			// m_buttonResetMaxHitpoints
			// 
			resources.ApplyResources(this.m_buttonResetMaxHitpoints, StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒱᓒᓝᓙᓘᓒᓗᓝᓜᒻᓎᓜᓎᓝᒶᓊᓡ"));
			this.m_buttonResetMaxHitpoints.Name = StringEncryptor.ᐁ("ᓋᓞᓝᓝᓘᓗᒱᓒᓝᓙᓘᓒᓗᓝᓜᒻᓎᓜᓎᓝᒶᓊᓡ");
			this.m_buttonResetMaxHitpoints.Click += new System.EventHandler(this.SetMaxHitpoints);
			// 
			// m_numCurrentHitDice
			// 
			resources.ApplyResources(this.m_numCurrentHitDice, StringEncryptor.ᐁ("ᓗᓞᓍᒱᓒᓝᓙᓘᓒᓗᓝᒬᓞᓛᓛᓎᓗᓝ"));
			this.m_numCurrentHitDice.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.m_numCurrentHitDice.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒱᓒᓝᓙᓘᓒᓗᓝᒬᓞᓛᓛᓎᓗᓝ");
			this.m_numCurrentHitDice.ValueChanged += new System.EventHandler(this.GenericControl_CompletedChange_CurrentHitpoints);
			// 
			// m_labelHitpointsCurrent
			// 
			resources.ApplyResources(this.m_labelHitpointsCurrent, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒬᓞᓛᓛᓎᓗᓝ"));
			this.m_labelHitpointsCurrent.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒬᓞᓛᓛᓎᓗᓝ");
			// 
			// m_textMaxHitDice
			// 
			resources.ApplyResources(this.m_textMaxHitDice, StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒽᓘᓝᓊᓕ"));
			this.m_textMaxHitDice.Name = StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒽᓘᓝᓊᓕ");
			this.m_textMaxHitDice.ReadOnly = true;
			// 
			// m_labelHitpointsTotal
			// 
			resources.ApplyResources(this.m_labelHitpointsTotal, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒽᓘᓝᓊᓕ"));
			this.m_labelHitpointsTotal.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒽᓘᓝᓊᓕ");
			// 
			// m_labelHitpointsOtherBonuses
			// 
			resources.ApplyResources(this.m_labelHitpointsOtherBonuses, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒸᓝᓑᓎᓛᒫᓘᓗᓞᓜ"));
			this.m_labelHitpointsOtherBonuses.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒸᓝᓑᓎᓛᒫᓘᓗᓞᓜ");
			// 
			// m_textCurrentHitDice
			// 
			resources.ApplyResources(this.m_textCurrentHitDice, StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒸᓝᓑᓎᓛᒫᓘᓗᓞᓜᓎᓜ"));
			this.m_textCurrentHitDice.Name = StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒸᓝᓑᓎᓛᒫᓘᓗᓞᓜᓎᓜ");
			this.m_textCurrentHitDice.ReadOnly = true;
			// 
			// m_textBaseHitDice
			// 
			resources.ApplyResources(this.m_textBaseHitDice, StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒬᓕᓊᓜᓜᒵᓎᓟᓎᓕᒫᓘᓗᓞᓜᓎᓜ"));
			this.m_textBaseHitDice.Name = StringEncryptor.ᐁ("ᓝᓋᒱᓒᓝᓙᓘᓒᓗᓝᒬᓕᓊᓜᓜᒵᓎᓟᓎᓕᒫᓘᓗᓞᓜᓎᓜ");
			this.m_textBaseHitDice.ReadOnly = true;
			// 
			// m_labelHitpointsClassLevelBonuses
			// 
			resources.ApplyResources(this.m_labelHitpointsClassLevelBonuses, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒬᓕᓊᓜᓜᒵᓎᓟᓎᓕᒫᓘᓗᓞᓜᓎᓜ"));
			this.m_labelHitpointsClassLevelBonuses.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒬᓕᓊᓜᓜᒵᓎᓟᓎᓕᒫᓘᓗᓞᓜᓎᓜ");
			// 
			// m_labelHitpointsBase
			// 
			resources.ApplyResources(this.m_labelHitpointsBase, StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒫᓊᓜᓎ"));
			this.m_labelHitpointsBase.Name = StringEncryptor.ᐁ("ᓕᓊᓋᓎᓕᒱᓒᓝᓙᓘᓒᓗᓝᒫᓊᓜᓎ");
			// 
			// m_numBaseHitDice
			// 
			resources.ApplyResources(this.m_numBaseHitDice, StringEncryptor.ᐁ("ᓗᓞᓍᒱᓒᓝᓙᓘᓒᓗᓝᒫᓊᓜᓎ"));
			this.m_numBaseHitDice.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
			this.m_numBaseHitDice.Name = StringEncryptor.ᐁ("ᓗᓞᓍᒱᓒᓝᓙᓘᓒᓗᓝᒫᓊᓜᓎ");
			this.m_numBaseHitDice.ValueChanged += new System.EventHandler(this.GenericControl_CompletedChange);
			this.m_numBaseHitDice.Leave += new System.EventHandler(this.GenericControl_CompletedChange);
			// 
			// NWN2CreatureStatistics
			// 
			this.Controls.Add(this.m_panelCreatureStats);
			this.Name = StringEncryptor.ᐁ("ᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒼᓝᓊᓝᓒᓜᓝᓒᓌᓜ");
			resources.ApplyResources(this, StringEncryptor.ᐁ("ᒍᓝᓑᓒᓜ"));
			this.VisibleChanged += new System.EventHandler(this.GenericControl_EnableChanged);
			this.Load += new System.EventHandler(this.NWN2CreatureStatistics_Load);
			this.m_statisticsAttributeGroupBox.ResumeLayout(false);
			this.m_statisticsAttributeGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseInt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseCon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseDex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseStr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseWis)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseCha)).EndInit();
			this.m_statisticsSavingThrowGroupBox.ResumeLayout(false);
			this.m_statisticsSavingThrowGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveFortUserBonus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveReflexUserBonus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numSaveWillUserBonus)).EndInit();
			this.m_panelCreatureStats.ResumeLayout(false);
			this.m_statisticsAttackGroupBox.ResumeLayout(false);
			this.m_statisticsAttackGroupBox.PerformLayout();
			this.m_statisticsArmorClassGroupBox.ResumeLayout(false);
			this.m_statisticsArmorClassGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numNaturalAC)).EndInit();
			this.m_statisticsHitPointsGroupBox.ResumeLayout(false);
			this.m_statisticsHitPointsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numCurrentHitDice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numBaseHitDice)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Does nothing in design mode. Otherwise it builds the three control tables, marks the
		/// page loaded and fills it from whatever selection already arrived.
		/// </summary>
		private void NWN2CreatureStatistics_Load( object sender, System.EventArgs e )
		{
			if (CommonUtils.DesignMode)
				return;

			// The fill loops cast the second index to ATTRIBUTE, so the Str, Dex, Con, Int, Wis,
			// Cha order must match that enum's numbering.
			m_controlTable = new object[4,6];
			m_controlTable[0,0] = m_numBaseStr;
			m_controlTable[0,1] = m_numBaseDex;
			m_controlTable[0,2] = m_numBaseCon;
			m_controlTable[0,3] = m_numBaseInt;
			m_controlTable[0,4] = m_numBaseWis;
			m_controlTable[0,5] = m_numBaseCha;

			m_controlTable[1,0] = m_textRacialStr;
			m_controlTable[1,1] = m_textRacialDex;
			m_controlTable[1,2] = m_textRacialCon;
			m_controlTable[1,3] = m_textRacialInt;
			m_controlTable[1,4] = m_textRacialWis;
			m_controlTable[1,5] = m_textRacialCha;

			m_controlTable[2,0] = m_textTotalStr;
			m_controlTable[2,1] = m_textTotalDex;
			m_controlTable[2,2] = m_textTotalCon;
			m_controlTable[2,3] = m_textTotalInt;
			m_controlTable[2,4] = m_textTotalWis;
			m_controlTable[2,5] = m_textTotalCha;

			m_controlTable[3,0] = m_textModStr;
			m_controlTable[3,1] = m_textModDex;
			m_controlTable[3,2] = m_textModCon;
			m_controlTable[3,3] = m_textModInt;
			m_controlTable[3,4] = m_textModWis;
			m_controlTable[3,5] = m_textModCha;

			m_controlTable[3,0] = m_textModStr;
			m_controlTable[3,1] = m_textModDex;
			m_controlTable[3,2] = m_textModCon;
			m_controlTable[3,3] = m_textModInt;
			m_controlTable[3,4] = m_textModWis;
			m_controlTable[3,5] = m_textModCha;

			// Save index 0 is left null; only indices 1–3 are read.
			m_saveControlTable = new object [5,4];
			for ( int i=0 ; i<5 ; i++ )
				m_saveControlTable[i,0] = null;

			m_saveControlTable[0,1] = m_textSaveFortClassBonus;
			m_saveControlTable[0,2] = m_textSaveReflexClassBonus;
			m_saveControlTable[0,3] = m_textSaveWillClassBonus;

			m_saveControlTable[1,1] = m_textSaveFortAbilityBonus;
			m_saveControlTable[1,2] = m_textSaveReflexAbilityBonus;
			m_saveControlTable[1,3] = m_textSaveWillAbilityBonus;

			m_saveControlTable[3,1] = m_textSaveFortOtherModifier;
			m_saveControlTable[3,2] = m_textSaveReflexOtherModifier;
			m_saveControlTable[3,3] = m_textSaveWillOtherModifier;

			m_saveControlTable[2,1] = m_numSaveFortUserBonus;
			m_saveControlTable[2,2] = m_numSaveReflexUserBonus;
			m_saveControlTable[2,3] = m_numSaveWillUserBonus;

			m_saveControlTable[4,1] = m_textSaveFortTotal;
			m_saveControlTable[4,2] = m_textSaveReflexTotal;
			m_saveControlTable[4,3] = m_textSaveWillTotal;

			m_atkControlTable = new object [3,(int)AttackColumns.Count];
			m_atkControlTable[(int)AttackRows.Melee_Primary,(int)AttackColumns.Base] = m_textAttackMeleeBaseBonus;
			m_atkControlTable[(int)AttackRows.Melee_Primary,(int)AttackColumns.Stat] = m_textAttackMeleeAbilityBonus;
			m_atkControlTable[(int)AttackRows.Melee_Primary,(int)AttackColumns.Size] = m_textAttackMeleeSizeBonus;
			m_atkControlTable[(int)AttackRows.Melee_Primary,(int)AttackColumns.Other] = m_textAttackMeleeOtherBonus;
			m_atkControlTable[(int)AttackRows.Melee_Primary,(int)AttackColumns.Total] = m_textAttackMeleeTotalBonus;

			m_atkControlTable[(int)AttackRows.Melee_Offhand,(int)AttackColumns.Base] = m_textAttackOffhandBaseBonus;
			m_atkControlTable[(int)AttackRows.Melee_Offhand,(int)AttackColumns.Stat] = m_textAttackOffhandAbilityBonus;
			m_atkControlTable[(int)AttackRows.Melee_Offhand,(int)AttackColumns.Size] = m_textAttackOffhandSizeBonus;
			m_atkControlTable[(int)AttackRows.Melee_Offhand,(int)AttackColumns.Other] = m_textAttackOffhandOtherBonus;
			m_atkControlTable[(int)AttackRows.Melee_Offhand,(int)AttackColumns.Total] = m_textAttackOffhandTotalBonus;

			m_atkControlTable[(int)AttackRows.Ranged,(int)AttackColumns.Base] = m_textAttackRangedBaseBonus;
			m_atkControlTable[(int)AttackRows.Ranged,(int)AttackColumns.Stat] = m_textAttackRangedAbilityBonus;
			m_atkControlTable[(int)AttackRows.Ranged,(int)AttackColumns.Size] = m_textAttackRangedSizeBonus;
			m_atkControlTable[(int)AttackRows.Ranged,(int)AttackColumns.Other] = m_textAttackRangedOtherBonus;
			m_atkControlTable[(int)AttackRows.Ranged,(int)AttackColumns.Total] = m_textAttackRangedTotalBonus;

			// Must come before UpdateControlContents, which leaves the form untouched while
			// m_bLoaded is false.
			m_bLoaded = true;
			UpdateControlContents();
		}

		/// <summary>
		/// Toggles the five group boxes; their child controls follow the parent's Enabled state.
		/// </summary>
		private void SetContentsEnabled( bool bEnabled )
		{
			m_statisticsAttributeGroupBox.Enabled = bEnabled;
			m_statisticsSavingThrowGroupBox.Enabled = bEnabled;
			m_statisticsHitPointsGroupBox.Enabled = bEnabled;
			m_statisticsAttackGroupBox.Enabled = bEnabled;
			m_statisticsArmorClassGroupBox.Enabled = bEnabled;
		}

		/// <summary>
		/// Writes one attribute and refreshes only the derived boxes; the spinner already shows the
		/// new value.
		/// </summary>
		private void SetAttribute(ATTRIBUTE AttributeIndex, byte val)
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if ( Template != null )
			{
				Template.SetAttribute(AttributeIndex, val);
				SetGeneratedDataFromTemplate(Template);
			}
		}

		private void SetSave(SAVING_THROW SaveType, short val)
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if ( Template != null )
			{
				Template.SetSavingThrowBonus(SaveType, val);
				SetGeneratedDataFromTemplate(Template);
			}
		}

		/// <summary>
		/// The (short) cast fits because the spinner maximum is 9999.
		/// </summary>
		private void SetBaseHitPoints(int val)
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if ( Template != null )
			{
				Template.BaseHitPoints = (short)val;
				SetGeneratedDataFromTemplate(Template);
			}
		}

		private void SetCurrentHitpoints( int val )
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if ( Template != null )
			{
				Template.CurrentHitPoints = (short)val;
				SetGeneratedDataFromTemplate( Template );
			}
		}

		private void SetNaturalAC( int val )
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if ( Template != null )
			{
				// (byte) keeps only the low 8 bits, so the spinner range must stay within 0–255
				// for the stored value to match the shown one.
				Template.NaturalAC = (byte)val;
				SetGeneratedDataFromTemplate( Template );
			}
		}

		/// <summary>
		/// Sets base hit points to the hit-dice maximum or half, then recomputes current hit points
		/// from that base. ResetBaseHitpointsToCurrent opens a second stats core while this one is
		/// still open.
		/// </summary>
		private void SetMaxHitpoints(bool bMax)
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if (Template == null)
				return;

			using( NWN2_CreatureStatsCore pStatsCore = Template.GetStatsCore() )
			{
				int newValue = 1;
				if(bMax)
				{
					newValue = pStatsCore.CalcMaxHitpointsFromHitDice();
				}
				else
				{
					newValue = pStatsCore.CalcHalfHitpointsFromHitDice();
				}
				Template.BaseHitPoints = (short)newValue;

				ResetBaseHitpointsToCurrent();
			}
		}

		private void ResetBaseHitpointsToCurrent()
		{
			NWN2CreatureTemplate Template = GetCurrentCreatureTemplate();
			if( Template == null )
				return;

			using( NWN2_CreatureStatsCore pStatsCore = Template.GetStatsCore() )
			{
				int baseHit = Template.BaseHitPoints;
				int statMod = pStatsCore.CalcHitPointModsFromStats();
				int featMod = pStatsCore.CalcHitPointModsFromFeats(NWN2RulesLib.TRUE);
				// Example: base 30 + stat modifier 6 + feat modifier 3 gives 39, stored as both
				// current and character-sheet hit points.
				int newHit = baseHit + statMod + featMod;
				Template.CurrentHitPoints = (short)newHit;
				Template.CharsheetHitPoints = (short)newHit;

				// This reload sets control values. The change handlers ignore these loads while
				// m_bInUpdate is set.
				SetDataFromCreatureTemplate(Template);
			}
		}

		/// <summary>
		/// Returns null unless the selection holds exactly one object and that object is a creature
		/// template.
		/// </summary>
		private NWN2CreatureTemplate GetCurrentCreatureTemplate()
		{
			if ( m_aObjects != null && m_aObjects.Length == 1 )
				return m_aObjects[0] as NWN2CreatureTemplate;
			else
				return null;
		}

		private void GenericControl_ChangedEvent(object sender, System.EventArgs e)
		{
			// Skips design mode, a hidden or unloaded page, and values the code itself is writing.
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded) || m_bInUpdate)
				return;

			NumericUpDown control = sender as NumericUpDown;
			// The Enabled check drops events from spinners that ClearForm disabled. A Leave event
			// sends the current value again, which writes the same value and recomputes.
			if (control != null && control.Enabled)
			{
				if (sender == m_numBaseStr)
					SetAttribute(ATTRIBUTE.STRENGTH, (byte) control.Value);
				else if (sender == m_numBaseDex)
					SetAttribute(ATTRIBUTE.DEXTERITY, (byte) control.Value);
				else if (sender == m_numBaseCon)
					SetAttribute(ATTRIBUTE.CONSTITUTION, (byte) control.Value);
				else if (sender == m_numBaseInt)
					SetAttribute(ATTRIBUTE.INTELLIGENCE, (byte) control.Value);
				else if (sender == m_numBaseWis)
					SetAttribute(ATTRIBUTE.WISDOM, (byte) control.Value);
				else if (sender == m_numBaseCha)
					SetAttribute(ATTRIBUTE.CHARISMA, (byte) control.Value);
			}
		}

		/// <summary>
		/// Same guards as the attribute handler; the (short) cast fits the spinner range of −100 up
		/// to its maximum.
		/// </summary>
		private void GenericControl_ChangedEvent_FortRefWill(object sender, System.EventArgs e)
		{
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded) || m_bInUpdate)
				return;

			NumericUpDown control = sender as NumericUpDown;
			if (control != null && control.Enabled)
			{
				if (sender == m_numSaveFortUserBonus)
					SetSave(SAVING_THROW.SAVING_THROW_FORTITUDE, (short) control.Value);
				else if (sender == m_numSaveReflexUserBonus)
					SetSave(SAVING_THROW.SAVING_THROW_REFLEX, (short) control.Value);
				else if (sender == m_numSaveWillUserBonus)
					SetSave(SAVING_THROW.SAVING_THROW_WILL, (short) control.Value);
			}
		}

		/// <summary>
		/// Wired to VisibleChanged; refills the page once it is shown, because
		/// UpdateControlContents skips filling while it is hidden.
		/// </summary>
		private void GenericControl_EnableChanged( object sender, System.EventArgs e )
		{
			if (this.Visible && this.Enabled && m_bLoaded)
				UpdateControlContents();
		}

		private void GenericControl_CompletedChange(object sender, EventArgs e)
		{
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded) || m_bInUpdate)
				return;

			// A new base also resets current hit points: typing 20 sets current to 20 plus the
			// stat and feat modifiers. Leaving the spinner runs this again, so a hand-edited
			// current value is overwritten.
			if (sender == m_numBaseHitDice && m_numBaseHitDice.Enabled)
			{
				SetBaseHitPoints((int)m_numBaseHitDice.Value);

				ResetBaseHitpointsToCurrent();
			}
		}

		private void GenericControl_CompletedChange_CurrentHitpoints(object sender, System.EventArgs e)
		{
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded) || m_bInUpdate)
				return;

			// Changes only current hit points; base hit points stay as they are.
			if (sender == m_numCurrentHitDice && m_numCurrentHitDice.Enabled)
				SetCurrentHitpoints((int)m_numCurrentHitDice.Value);
		}

		private void GenericControl_CompletedChange_NaturalAC(object sender, System.EventArgs e)
		{
			if (CommonUtils.DesignMode || !Visible || !m_bLoaded || m_bInUpdate)
				return;

			if (sender == m_numNaturalAC && m_numNaturalAC.Enabled)
				SetNaturalAC((int)m_numNaturalAC.Value);
		}

		/// <summary>
		/// Click handler overload. There is no m_bInUpdate check here because button clicks are not
		/// raised by code writes to the spinners.
		/// </summary>
		private void SetMaxHitpoints(object sender, EventArgs e)
		{
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded))
				return;

			if (sender == m_buttonResetMaxHitpoints && m_buttonResetMaxHitpoints.Enabled)
				SetMaxHitpoints(true);
		}

		/// <summary>
		/// Same path as the maximum button, but takes the half-hit-points value from the hit dice.
		/// </summary>
		private void SetHalfHitpoints(object sender, EventArgs e)
		{
			if (CommonUtils.DesignMode || (!Visible) || (!m_bLoaded))
				return;

			if (sender == m_buttonResetHalfHitpoints && m_buttonResetHalfHitpoints.Enabled)
				SetMaxHitpoints(false);
		}
	}
}

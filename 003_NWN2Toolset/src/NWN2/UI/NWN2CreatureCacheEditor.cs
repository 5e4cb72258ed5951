/*
 * Lets the user build a set of creature blueprint entries in a dialog. The browse control lists
 * blueprints filtered by the three checkboxes. Add copies entries from its ResourceCollection into
 * the private collection and shows each one's localized name in the list; Remove maps the selected
 * names back to entries. Load fills the list from Collection, so callers set Collection before
 * showing the form and read it back after OK. The list holds only display text, so rows and
 * entries are linked by name alone.
 */
using System;
using System.Windows.Forms;
using OEIShared.IO;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	public partial class NWN2CreatureCacheEditor
	: Form
	{
		public NWN2CreatureCacheEditor()
		{
			InitializeComponent();
		}

		private void blueprintResourceEntryEditControl1_SelectionChanged(object sender, EventArgs e)
		{
		}

		private void checkBoxMod_CheckedChanged(object sender, EventArgs e)
		{
			blueprintResourceEntryEditControl1.ShowModuleBlueprints = checkBoxMod.Checked;
		}

		private void checkBoxCampaign_CheckedChanged(object sender, EventArgs e)
		{
			blueprintResourceEntryEditControl1.ShowCampaignBlueprints = checkBoxCampaign.Checked;
		}

		private void checkBoxGlobal_CheckedChanged(object sender, EventArgs e)
		{
			blueprintResourceEntryEditControl1.ShowGlobalBlueprints = checkBoxGlobal.Checked;
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			// Matches are gathered first so the collection is not changed while it is being
			// enumerated.
			var toRemove = new ResourceEntryCollection();

			foreach (IResourceEntry entry in collection)
			{
				NWN2CreatureBlueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(entry) as NWN2CreatureBlueprint;
				// An entry without a creature blueprint gets an empty name, so selecting one blank
				// row removes every such entry.
				string name = "";
				if (blueprint != null)
					name = blueprint.LocalizedName[BWLanguages.CurrentLanguage];

				foreach (string selected in lstSelected.SelectedItems)
				{
					if (selected == name)
					{
						toRemove.Add(entry);
						break;
					}
				}
			}

			foreach (IResourceEntry entry in toRemove)
			{
				collection.Remove(entry);
				NWN2CreatureBlueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(entry) as NWN2CreatureBlueprint;
				string name = "";
				if (blueprint != null)
					name = blueprint.LocalizedName[BWLanguages.CurrentLanguage];

				// Items.Remove drops the first matching row, and this loop runs it only when that
				// name is actually listed.
				foreach (string item in lstSelected.Items)
				{
					if (item == name)
					{
						lstSelected.Items.Remove(name);
						break;
					}
				}
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			foreach (IResourceEntry entry in blueprintResourceEntryEditControl1.ResourceCollection)
			{
				// Skipping entries already held keeps any one entry from being added, and listed,
				// twice.
				if (!collection.Contains(entry))
				{
					collection.Add(entry);

					NWN2CreatureBlueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(entry) as NWN2CreatureBlueprint;
					string name = "";
					if (blueprint != null)
						name = blueprint.LocalizedName[BWLanguages.CurrentLanguage];

					lstSelected.Items.Add(name);
				}
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			collection.Clear();
			lstSelected.Items.Clear();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void lstSelected_DoubleClick(object sender, EventArgs e)
		{
			btnRemove_Click(sender, e);
		}

		private void blueprintResourceEntryEditControl1_DoubleClick(object sender, EventArgs e)
		{
			btnAdd_Click(sender, e);
		}

		public ResourceEntryCollection Collection
		{
			get { return collection; }
			// The list is rebuilt only in Load, so a collection set after the form is shown is not
			// displayed.
			set { collection = value; }
		}

		private void NWN2CreatureCacheEditor_Load(object sender, EventArgs e)
		{
			foreach (IResourceEntry entry in Collection)
			{
				if (!lstSelected.Items.Contains(entry))
				{
					NWN2CreatureBlueprint blueprint = NWN2GlobalBlueprintManager.FindBlueprint(entry) as NWN2CreatureBlueprint;
					string name = "";
					if (blueprint != null)
						name = blueprint.LocalizedName[BWLanguages.CurrentLanguage];

					lstSelected.Items.Add(name);
				}
			}
		}
	}
}

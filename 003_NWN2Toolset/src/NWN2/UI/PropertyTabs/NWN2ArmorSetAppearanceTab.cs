/*
 * Edits the armor appearance of each selected object that implements INWN2ArmorAccessorySet.
 * Setting SelectedObjects, or choosing an entry in the combo box, reruns OnArmorTypeChanged, which
 * puts the chosen piece of each set into the property grid. For the chest only, the first set's
 * accessories each get an edit control, which receives Creature and its accessory when it loads.
 * Setting Creature later also reaches the controls already shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// Armor appearance of the selected items: pick a piece (chest, helm, ...), edit it in the
	/// grid; the chest's accessories each get an ArmorAccessoryEditControl.
	/// </summary>
	public class NWN2ArmorSetAppearanceTab : UserControl
	{
		private ComboBox m_cArmorTypeCombo;
		private PropertyGrid m_cPieceGrid;
		private FlowLayoutPanel m_cAccessoryPanel;

		private object[] m_aSelectedObjects = new object[0];
		private NWN2CreatureTemplate m_cCreature;

		public NWN2ArmorSetAppearanceTab()
		{
			m_cArmorTypeCombo = new ComboBox();
			m_cArmorTypeCombo.Dock = DockStyle.Top;
			m_cArmorTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			// This order must match the piece array in OnArmorTypeChanged, because each tuple's
			// value is an index into that array: 0 for Chest up to 5 for Cloak.
			string[] aNames = new string[] { "Chest", "Helm", "Boots", "Gloves", "Belt", "Cloak" };
			for (int i = 0; i < aNames.Length; i++)
				m_cArmorTypeCombo.Items.Add(new NWN2ArmorSetAppearanceTabArmorTypeTuple(aNames[i], i));
			m_cArmorTypeCombo.SelectedIndexChanged += new EventHandler(OnArmorTypeChanged);
			m_cPieceGrid = new PropertyGrid();
			m_cPieceGrid.Dock = DockStyle.Fill;
			m_cAccessoryPanel = new FlowLayoutPanel();
			m_cAccessoryPanel.Dock = DockStyle.Bottom;
			m_cAccessoryPanel.Height = 200;
			m_cAccessoryPanel.AutoScroll = true;
			// room for the grid above the accessories until the editor docks the tab
			Size = new System.Drawing.Size(300, 400);
			Controls.Add(m_cPieceGrid);
			Controls.Add(m_cAccessoryPanel);
			Controls.Add(m_cArmorTypeCombo);
			// This raises SelectedIndexChanged, so OnArmorTypeChanged runs once with the empty
			// selection: the grid gets no objects and the panel stays empty.
			m_cArmorTypeCombo.SelectedIndex = 0;
		}

		public object[] SelectedObjects
		{
			get { return m_aSelectedObjects; }
			set
			{
				// A null value becomes an empty array, so OnArmorTypeChanged can loop without a
				// check.
				m_aSelectedObjects = (value != null) ? value : new object[0];
				OnArmorTypeChanged(this, EventArgs.Empty);
			}
		}

		public NWN2CreatureTemplate Creature
		{
			get { return m_cCreature; }
			set
			{
				m_cCreature = value;
				foreach (ArmorAccessoryEditControl cControl in m_cAccessoryPanel.Controls)
					cControl.Creature = m_cCreature;
			}
		}

		private void OnArmorTypeChanged(object sender, EventArgs e)
		{
			int iType = ((NWN2ArmorSetAppearanceTabArmorTypeTuple)m_cArmorTypeCombo.SelectedItem).Value;
			List<object> aPieces = new List<object>();
			foreach (object oObject in m_aSelectedObjects)
			{
				INWN2ArmorAccessorySet cSet = oObject as INWN2ArmorAccessorySet;
				if (cSet == null)
					continue;
				INWN2ArmorPiece[] aSetPieces = new INWN2ArmorPiece[] { cSet.Chest, cSet.Helm, cSet.Boots, cSet.Gloves, cSet.Belt, cSet.Cloak };
				aPieces.Add(aSetPieces[iType]);
			}
			m_cPieceGrid.SelectedObjects = aPieces.ToArray();

			m_cAccessoryPanel.Controls.Clear();
			// Only the chest carries accessories. With two sets selected, the grid edits both
			// chests but the panel shows only the first set's accessories.
			if (iType != 0 || aPieces.Count == 0)
				return;
			foreach (NWN2ArmorAccessory cAccessory in ((INWN2ArmorPieceWithAccessories)aPieces[0]).AllArmorAccessories)
			{
				ArmorAccessoryEditControl cControl = new ArmorAccessoryEditControl();
				// Each pass makes its own copy, so each Load handler gets its own accessory rather
				// than sharing the loop variable.
				NWN2ArmorAccessory cEdited = cAccessory;
				// Creature and Accessory reach the combo box only once the control is loaded.
				cControl.Load += delegate(object oSender, EventArgs cArgs)
				{
					cControl.Creature = m_cCreature;
					cControl.Accessory = cEdited;
				};
				m_cAccessoryPanel.Controls.Add(cControl);
			}
		}
	}
}

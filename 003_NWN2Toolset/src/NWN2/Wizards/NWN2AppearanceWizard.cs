/*
 * Runs a three-page wizard (appearance, armor pieces, chest accessories) that edits a working copy
 * of a creature template and shows it live in a 3D preview panel. Edits go into two objects.
 * m_WizardPreviewBp is the blueprint that is saved, loaded and copied back into the incoming
 * template on Finish. m_WizardDisplayBP is a creature instance rebuilt from that blueprint by
 * UpdatePreviewObjPanel and shown in the scene; most handlers write to both and then push an
 * appearance change. Entering a page moves the shared color panel and camera buttons onto it,
 * picks that page's preview panel and rebuilds the preview. Color-panel changes are routed to the
 * handler of the current page. Graphics preferences and display filters are overridden in the
 * constructor and restored in OnFormClosed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.UI;

using OEIShared.IO.TwoDA;
using OEIShared.IO;
using OEIShared.IO.MDB;
using OEIShared.NetDisplay;
using OEIShared.OEIMath;
using OEIShared.UI.Input;
using OEIShared.UI;
using OEIShared.Utils;
using Crownwood.DotNetMagic.Forms;

using InventorySlot = NWN2Game.InventorySlot;


namespace NWN2Toolset.NWN2.Wizards
{

	internal partial class NWN2AppearanceWizard : WizardDialog
	{
		/// <summary>
		/// Set on the first visit to the armor page, so the default piece selection there is
		/// applied only once.
		/// </summary>
		bool m_armorPageInitialized;
		/// <summary>
		/// True only while the accessory page is active; HandleArmorChanges then clears the chest
		/// and arms slots of the display instance.
		/// </summary>
		bool m_isAccessoryPage;
		/// <summary>
		/// Display filters and graphics flags as they were before the wizard opened; OnFormClosed
		/// writes them back.
		/// </summary>
		NWN2InstanceFilter m_oldFilter;
		NWN2InstanceFilter m_oldSelectFilter;
		NWN2ToolsetGraphicsPreferences m_oldPrefs;
		bool m_oldShowHookPoints, m_oldShowLightSpheres, m_oldWater, m_oldDisplayOBBs, m_oldDisplayAABBs;
		bool m_oldDisplayC2, m_oldDisplayC3, m_oldDisplayFrusta, m_oldDisplayOcclusionGrid, m_oldFog;
		/// <summary>
		/// Direction flags set by the mouse-down handlers and read by the matching timer ticks
		/// (rotate, camera height, zoom).
		/// </summary>
		bool m_rotateLeft;
		bool m_moveDown;
		bool m_zoomIn;
		/// <summary>
		/// Result of the latest SEF resource search; the SEF combo's items point into these entries
		/// through their Tag.
		/// </summary>
		OEIGenericCollectionWithEvents<IResourceEntry> m_wpSEFEntries;
		/// <summary>
		/// Instance built from m_WizardPreviewBp for the current preview. It is null until
		/// UpdatePreviewObjPanel first runs, and the appearance handlers dereference it without a
		/// check.
		/// </summary>
		NWN2CreatureInstance m_WizardDisplayBP;
		/// <summary>
		/// Display object of the previewed creature. Page entry sets it to null so the camera is
		/// refocused; otherwise its orientation survives a rebuild of the preview.
		/// </summary>
		NetDisplayObject m_previewNDO;
		/// <summary>
		/// The preview panel of the current page; the camera timers and UpdatePreviewObjPanel act
		/// only on this panel.
		/// </summary>
		ElectronPanel m_activePreviewPanel;
		INWN2ArmorAccessorySet m_armorSet;
		/// <summary>
		/// Hand items remembered from the first preview instance built while both fields are still
		/// null; they are restored when weapons are shown and on Finish.
		/// </summary>
		NWN2InventoryItem m_rightHandItem;
		NWN2InventoryItem m_leftHandItem;
		/// <summary>
		/// Target of Finish, and the source of the equipped items shown in slots whose armor-set
		/// piece is turned off.
		/// </summary>
		NWN2CreatureTemplate m_incomingTemplate;

		/// <summary>
		/// Lets the first paint of the appearance page run the page-entry setup once.
		/// </summary>
		bool m_firstPaint = true;
		/// <summary>
		/// Replaced in the constructor by a blueprint made from the incoming instance when the
		/// template is an instance.
		/// </summary>
		NWN2CreatureBlueprint m_WizardPreviewBp = new NWN2CreatureBlueprint();
		Random m_random = new Random();

		/// <summary>
		/// Always six entries in the order Chest, Cloak, Gloves, Helm, Belt, Boots, so an armor
		/// check box Tag (0 to 5) is an index into it.
		/// </summary>
		List<ArmorPieceItem> m_armorPieceList = new List<ArmorPieceItem>();
		/// <summary>
		/// Subset of m_armorPieceList picked by the checked piece boxes; type, variation and tint
		/// edits apply only to these.
		/// </summary>
		List<ArmorPieceItem> m_displayArmorPieceList = new List<ArmorPieceItem>();
		/// <summary>
		/// Accessories selected by the checked boxes and the left/right/both choice; variation and
		/// tint edits apply to these.
		/// </summary>
		List<AccessoryListItem> m_displayAccessoryList = new List<AccessoryListItem>();
		/// <summary>
		/// One item per chest accessory, in the order of ArmorSet.Chest.AllArmorAccessories; built
		/// lazily by GetAccessoryList.
		/// </summary>
		List<AccessoryListItem> m_accessoryList = new List<AccessoryListItem>();

		/// <summary>
		/// Create a new AppearanceWizard for the given template.
		/// </summary>
		/// <param name="incomingTemplate">The wizard works on a copy of this template; the template is updated when the wizard finishes.</param>
		public NWN2AppearanceWizard( NWN2CreatureTemplate incomingTemplate )
			:base()
		{
			// Must run first so that the controls exist before their Tags are assigned below.
			InitializeComponent();
			
			m_incomingTemplate = incomingTemplate;

			// An instance is turned into a new blueprint; any other template is copied into the
			// default blueprint created by the field initializer.
			if( incomingTemplate is NWN2CreatureInstance )
			{
				m_WizardPreviewBp = NWN2CreatureInstance.CreateBlueprintFromInstance( incomingTemplate as NWN2CreatureInstance, null, false );
			}
			else
			{
				m_WizardPreviewBp.CopyFromTemplate( incomingTemplate );
			}

			// Current filters and each graphics flag are saved before they are overridden, so
			// OnFormClosed can put them back.
			m_oldFilter = NWN2NetDisplayManager.Instance.InstanceFilter;
			m_oldSelectFilter = NWN2NetDisplayManager.Instance.SelectionFilter;
			m_oldPrefs = NWN2ToolsetPreferences.Instance.Graphics;
			m_oldShowHookPoints = m_oldPrefs.ShowHookPoints;
			m_oldShowLightSpheres = m_oldPrefs.ShowLightSpheres;
			m_oldWater = m_oldPrefs.Water;
			m_oldDisplayOBBs = m_oldPrefs.DisplayOBBs;
			m_oldDisplayAABBs = m_oldPrefs.DisplayAABBs;
			m_oldDisplayC2 = m_oldPrefs.DisplayC2;
			m_oldDisplayC3 = m_oldPrefs.DisplayC3;
			m_oldDisplayFrusta = m_oldPrefs.DisplayFrusta;
			m_oldDisplayOcclusionGrid = m_oldPrefs.DisplayOcclusionGrid;
			m_oldFog = m_oldPrefs.Fog;

			// Helper overlays, water and fog are switched off so only the creature shows in the
			// previews.
			NWN2ToolsetPreferences.Instance.Graphics.ShowHookPoints = false;
			NWN2ToolsetPreferences.Instance.Graphics.ShowLightSpheres = false;
			NWN2ToolsetPreferences.Instance.Graphics.Water = false;						
			NWN2ToolsetPreferences.Instance.Graphics.DisplayOBBs = false;
			NWN2ToolsetPreferences.Instance.Graphics.DisplayAABBs = false;
			NWN2ToolsetPreferences.Instance.Graphics.DisplayC2 = false;
			NWN2ToolsetPreferences.Instance.Graphics.DisplayC3 = false;
			NWN2ToolsetPreferences.Instance.Graphics.DisplayFrusta = false;
            NWN2ToolsetPreferences.Instance.Graphics.DisplayOcclusionGrid = false;
			NWN2ToolsetPreferences.Instance.Graphics.Fog = false;
            NWN2ToolsetPreferences.Instance.Graphics.DisplayOcclusionGrid = false;

			// Raises the preference-change notification so views pick up the flags just set.
			NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged( NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty );

			// Only creatures and items are drawn, and nothing can be selected, while the wizard is
			// open.
			NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.InstanceFilter =
					NWN2Toolset.NWN2.NetDisplay.NWN2InstanceFilter.Creature | 
					NWN2Toolset.NWN2.NetDisplay.NWN2InstanceFilter.Item; 

			NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.SelectionFilter = NWN2Toolset.NWN2.NetDisplay.NWN2InstanceFilter.None;

			//associate radiobuttons with the controls so that the drag handling can work with them.
			btnWPSkinColor.Tag = rbWPSkin;
			// Each color button's Tag is the radio button for its tint slot; HandleColorChange and
			// HandleDragDrop check that radio so the color panel edits that slot.
			btnWPEyeColor.Tag = rbWPEyes;
			btnWPHairAccessoryColor.Tag = rbWPHairAccessory;
			btnWPHair1Color.Tag = rbWPHair1;
			btnWPHair2Color.Tag = rbWPHair2;
			btnWPFacialHairColor.Tag = rbWPFacialHair;

			btnWPTintFirst.Tag = rbWPArmorTint1;
			btnWPTintSecond.Tag = rbWPArmorTint2;
			btnWPTintThird.Tag = rbWPArmorTint3;

			btnWPAccTintFirst.Tag = rbWPAccTint1;
			btnWPAccTintSecond.Tag = rbWPAccTint2;
			btnWPAccTintThird.Tag = rbWPAccTint3;
		}

		/// <summary>
		/// Hidden from designer serialization and the property browser. On first read the getter
		/// points the set at m_WizardPreviewBp, so armor edits land in the edited blueprint. The
		/// setter ignores values in design mode.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public INWN2ArmorAccessorySet ArmorSet
		{
			get
			{
				if( m_armorSet == null )
				{
					ArmorSet = m_WizardPreviewBp;
				}
				
				return m_armorSet;
			}
			set
			{
				if( !CommonUtils.DesignMode )
					m_armorSet = value;
			}
		}

		/// <summary>
		/// Helper function to populate a combobox with reference entries from a two da.
		/// </summary>
		private bool PopulateComboWithTwoDA( System.Windows.Forms.ComboBox box, string twoDAName, string colName, bool bAddRowNumber )
		{
			// Returns false, leaving the box as it is or partly cleared, when a manager, the 2DA
			// file or the requested column is missing.
			if( TwoDAManager.Instance == null )
				return false;

			if( ResourceManager.Instance == null )
				return false;

			// Only the appearance table gets the extra check that the row's NAME column is not
			// empty.
			bool bShowIndexColumn = twoDAName.Equals( "appearance" );
			
			box.BeginUpdate();
			box.Items.Clear();

			TwoDAFile twoDA = TwoDAManager.Instance.Get(twoDAName);
			if( twoDA == null )
				return false;

			if( twoDA.Columns[ colName ] == null )
				return false;

			// One TwoDAReference is added per row whose text is not empty; bAddRowNumber is passed
			// through to each reference. For example, an appearance row with a LABEL but an empty
			// NAME is left out.
			for( int i = 0; i < twoDA.RowCount; ++i )
			{
				TwoDAReference reference = new TwoDAReference( twoDAName, colName, bAddRowNumber, i );

				if( reference.ToString().Length > 0 )
				{
					if( bShowIndexColumn )
					{
						TwoDAReference reference2 = new TwoDAReference( twoDAName, "NAME", false, i );
						if( reference2.ToString().Length > 0 )
							box.Items.Add( reference );
					}
					else						
					{
						box.Items.Add( reference );
					}
				}
			}

			box.EndUpdate();

			return true;
		}

		/// <summary>
		/// Helper function to populate the sef resrefs combobox with the 
		/// sefs available from the resource manager.
		/// </summary>
		private bool PopulateComboWithSEFEntries(  ComboBox box, ushort fileExtension )
		{
			// Fills the box with one item per resource of the given type, preceded by a
			// placeholder with no Tag that stands for no SEF.
			m_wpSEFEntries = ResourceManager.Instance.FindEntriesByType( fileExtension );

			box.BeginUpdate();
			box.Items.Clear();

			//add a dummy value for nothing.
			ListBoxItem noItem = new ListBoxItem(OEILocalization.RMManager.GetString(typeof(ResourceEntryEditControl), "ResourceEntryEditControl_ᐸNoneᐳ"));
			box.Items.Add( noItem );

			foreach( IResourceEntry entry in m_wpSEFEntries )
			{
				ListBoxItem lbItem = new ListBoxItem( entry.ResRef.Value );
				lbItem.Tag = entry;

				box.Items.Add( lbItem );

				// The item whose resref text matches the blueprint's current SEF becomes the
				// selection.
				if( m_WizardPreviewBp.AppearanceSEF != null &&
					m_WizardPreviewBp.AppearanceSEF.ResRef.Value.Equals( lbItem.Text ) )
				{
					box.SelectedItem = lbItem;
				}
			}
	
			box.EndUpdate();

			// Falls back to the placeholder when the blueprint has no SEF or its resref is not
			// among the resources found.
			if( box.SelectedItem == null )
			{
				box.SelectedItem = noItem;
			}
		
			return true;
		}

		#region helpers for setting the combo boxes/selections from the bp.

		/// <summary>
		/// Updates the display and gender arrays from the creature bp.
		/// </summary>
		private void HandleWPUpdateHeadTypeAndGender()
		{
			// Detaches the selection handlers while the combos are refilled and re-selected, so
			// setting SelectedItem does not re-enter TwoDARefChanged, which calls this method
			// itself.
			BeginUpdate();

			if( !PopulateComboWithTwoDA(cmbWPAppType, "appearance", "LABEL", true) )
				return;
			cmbWPAppType.SelectedItem = m_WizardPreviewBp.AppearanceType;
			if( !PopulateComboWithTwoDA(cmbWPGender, "gender", "LABEL", true) )
				return;
			cmbWPGender.SelectedItem = m_WizardPreviewBp.Gender2DA;
			PopulateComboWithSEFEntries(cmbWPSEFResRefs, BWResourceTypes.GetResourceType("sef"));
			cbWPFacialHair.Checked = m_WizardPreviewBp.AppearanceFacialHair;
			PartSelectorAttribute head = GetPartSelectorAttribute(m_WizardPreviewBp, "AppearanceHead");
			if (head != null)
			{
				// Head numbers are the variations found for the blueprint's model-part prefix,
				// using the format strings from the AppearanceHead property's
				// PartSelectorAttribute.
				List<int>	heads = MDBUtils.GetNumPartVariations( m_WizardPreviewBp.GetModelPartPrefix(head.StringToPassToPartPrefixer),
																	head.PartType,
																	head.FileFormatString,
																	head.PacketFormatString,
																	head.SeparateFiles);
				cmbWPVariations.BeginUpdate();
				cmbWPVariations.Items.Clear();
				foreach ( int headNum in heads )
				{
					cmbWPVariations.Items.Add(headNum);
				}
				cmbWPVariations.EndUpdate();

				// A head number not offered for this appearance is replaced by the first one
				// found, keeping the blueprint consistent with the combo.
				if (!cmbWPVariations.Items.Contains((int)m_WizardPreviewBp.AppearanceHead))
					m_WizardPreviewBp.AppearanceHead = (byte)heads[0];
				cmbWPVariations.SelectedIndex = heads.IndexOf((int)m_WizardPreviewBp.AppearanceHead);
			}
			PartSelectorAttribute hair = GetPartSelectorAttribute(m_WizardPreviewBp, "AppearanceHair");
			if (hair != null)
			{
				List<int> hairs = MDBUtils.GetNumPartVariations(m_WizardPreviewBp.GetModelPartPrefix(hair.StringToPassToPartPrefixer),
																hair.PartType,
																hair.FileFormatString,
																hair.PacketFormatString,
																hair.SeparateFiles);
				cmbWPHairTypes.BeginUpdate();
				cmbWPHairTypes.Items.Clear();
				foreach ( int hairNum in hairs )
				{
					// Hair numbers above 255 are not offered because AppearanceHair is a byte.
					if (hairNum <= 255)
						cmbWPHairTypes.Items.Add(hairNum);
				}
				cmbWPHairTypes.EndUpdate();

				if (!cmbWPHairTypes.Items.Contains((int)m_WizardPreviewBp.AppearanceHair))
					m_WizardPreviewBp.AppearanceHair = (byte)hairs[0];
				cmbWPHairTypes.SelectedIndex = hairs.IndexOf((int)m_WizardPreviewBp.AppearanceHair);
			}

			// Color buttons show the blueprint's current tints.
			btnWPSkinColor.BackColor = m_WizardPreviewBp.TintSkin;
			btnWPEyeColor.BackColor = m_WizardPreviewBp.TintEyes;
			btnWPHairAccessoryColor.BackColor = m_WizardPreviewBp.TintHairAccessory;
			btnWPHair1Color.BackColor = m_WizardPreviewBp.TintHair1;
			btnWPHair2Color.BackColor = m_WizardPreviewBp.TintHair2;
			btnWPFacialHairColor.BackColor = m_WizardPreviewBp.TintFacialHair;

			EndUpdate();
		}
		#endregion

		#region Event Handlers for the appearance page
		// Data changed so need to update.
		private void TwoDARefChanged(object sender, System.EventArgs e)
		{
			// Changing the appearance type or gender changes which heads and hair exist, so the
			// combos are refilled and the preview instance is rebuilt.
			if (sender == cmbWPAppType && cmbWPAppType.Enabled)
			{
				m_WizardPreviewBp.AppearanceType = cmbWPAppType.SelectedItem as TwoDAReference;
				HandleWPUpdateHeadTypeAndGender();
				UpdatePreviewObjPanel();
			}

			if (sender == cmbWPGender && cmbWPGender.Enabled)
			{
				// The gender is the row number of the selected gender 2DA reference, cast to
				// CreatureGender.
				m_WizardPreviewBp.Gender = (CreatureGender)((cmbWPGender.SelectedItem as TwoDAReference).Row);
				HandleWPUpdateHeadTypeAndGender();
				UpdatePreviewObjPanel();
			}
		}

		private void cmbWPSEFResRefs_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (sender == cmbWPSEFResRefs && cmbWPSEFResRefs.Enabled)
			{			
				// The SEF is cleared on both objects and the change pushed first. The UI thread
				// then sleeps for one second before the new SEF, taken from the selected item's
				// Tag, is applied and pushed again.
				m_WizardPreviewBp.AppearanceSEF = null;
				m_WizardDisplayBP.AppearanceSEF = null;
				NWN2CreatureTemplate.AppearanceChanged( m_WizardDisplayBP, AppearanceChangeType.Appearance );
				System.Threading.Thread.Sleep(1000);
				m_WizardPreviewBp.AppearanceSEF = (cmbWPSEFResRefs.SelectedItem as ListBoxItem).Tag;
				m_WizardDisplayBP.AppearanceSEF = (cmbWPSEFResRefs.SelectedItem as ListBoxItem).Tag;
				NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
			}
		}

		private void cbWPFacialHair_CheckedChanged(object sender, EventArgs e)
		{
			// Written to both objects; only the display instance is notified, which refreshes the
			// preview.
			m_WizardPreviewBp.AppearanceFacialHair = cbWPFacialHair.Checked;
			m_WizardDisplayBP.AppearanceFacialHair = cbWPFacialHair.Checked;
			NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
		}

		private PartSelectorAttribute GetPartSelectorAttribute(INWN2ModelPartPrefixer wizBp, string propertyName )
		{
			// Looks the property up on the runtime type and returns its first
			// PartSelectorAttribute, searching inherited attributes too, or null when it has none.
			System.Reflection.PropertyInfo propInfo = wizBp.GetType().GetProperty(propertyName);
			object[] attribs = propInfo.GetCustomAttributes(typeof(PartSelectorAttribute), true);
			if( attribs.Length > 0 )
			{
				return attribs[0] as PartSelectorAttribute;
			}
		
			return null;
		}

		private void cmbVariations_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Items are boxed ints; the 0 to 255 check comes before the byte conversion that
			// AppearanceHead needs.
			int iSelected = (int)cmbWPVariations.SelectedItem;
			if( iSelected <= 255 && iSelected >= 0 )
			{
				m_WizardPreviewBp.AppearanceHead = Convert.ToByte( cmbWPVariations.SelectedItem );
				m_WizardDisplayBP.AppearanceHead = Convert.ToByte(cmbWPVariations.SelectedItem);
				NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
			}
		}

		private void cmbHairTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			int iSelected = (int)cmbWPHairTypes.SelectedItem;
			if( iSelected <= 255 && iSelected >= 0 )
			{
				m_WizardPreviewBp.AppearanceHair = Convert.ToByte( cmbWPHairTypes.SelectedItem );
				m_WizardDisplayBP.AppearanceHair = Convert.ToByte( cmbWPHairTypes.SelectedItem );
				NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
			}
		}

		/// <summary>
		/// Step to the previous variation in the list.
		/// </summary>
		private void btnWPVariationBack_Click(object sender, EventArgs e)
		{
			// Back and next wrap around the list: with four items, back from index 0 goes to 3.
			// Changing SelectedIndex runs the combo's handler, which applies the head or hair.
			if( cmbWPVariations.SelectedIndex > 0 )
				cmbWPVariations.SelectedIndex = cmbWPVariations.SelectedIndex - 1;
			else
				cmbWPVariations.SelectedIndex = cmbWPVariations.Items.Count - 1;
		}

		/// <summary>
		/// Step to the next variation in the list.
		/// </summary>
		private void btnWPVariationNext_Click(object sender, EventArgs e)
		{
			if( cmbWPVariations.SelectedIndex < cmbWPVariations.Items.Count - 1 )
				cmbWPVariations.SelectedIndex = cmbWPVariations.SelectedIndex + 1;
			else
				cmbWPVariations.SelectedIndex = 0;			
		}

		/// <summary>
		/// Step to the previous hair type in the list.
		/// </summary>
		private void btnWPHairTypeBack_Click(object sender, EventArgs e)
		{
			if( cmbWPHairTypes.SelectedIndex > 0 )
				cmbWPHairTypes.SelectedIndex = cmbWPHairTypes.SelectedIndex - 1;
			else
				cmbWPHairTypes.SelectedIndex = cmbWPHairTypes.Items.Count - 1;
		}

		/// <summary>
		/// Step to the next hair type in the list.
		/// </summary>
		private void btnWPHairTypeNext_Click(object sender, EventArgs e)
		{
			if( cmbWPHairTypes.SelectedIndex < cmbWPHairTypes.Items.Count - 1 )
				cmbWPHairTypes.SelectedIndex = cmbWPHairTypes.SelectedIndex + 1;
			else
				cmbWPHairTypes.SelectedIndex = 0;			
		}

		private void btnWPRandomize_Click(object sender, EventArgs e)
		{
			// Picks a random head and hair from the full variation lists; Next(Count) gives an
			// index from 0 to Count - 1. Assigning SelectedItem lets the combos' handlers apply
			// the choice. Tints are not changed here.
			PartSelectorAttribute head = GetPartSelectorAttribute(m_WizardPreviewBp, "AppearanceHead");
			if (head != null)
			{
				List<int>	heads = MDBUtils.GetNumPartVariations( m_WizardPreviewBp.GetModelPartPrefix(head.StringToPassToPartPrefixer),
																	head.PartType,
																	head.FileFormatString,
																	head.PacketFormatString,
																	head.SeparateFiles);

				cmbWPVariations.SelectedItem = heads[m_random.Next(heads.Count)];
			}

			PartSelectorAttribute hair = GetPartSelectorAttribute(m_WizardPreviewBp, "AppearanceHair");
			if (hair != null)
			{
				List<int> hairs = MDBUtils.GetNumPartVariations(m_WizardPreviewBp.GetModelPartPrefix(hair.StringToPassToPartPrefixer),
																hair.PartType,
																hair.FileFormatString,
																hair.PacketFormatString,
																hair.SeparateFiles);
				cmbWPHairTypes.SelectedItem = hairs[m_random.Next(hairs.Count)];
			}		
		}

		private void HandleColorChangeHandler (object sender, EventArgs e)
		{
			// Applies the color panel's color to the tint slots picked by the radio buttons, on
			// the blueprint, the display instance and the slot's button. The
			// Begin/EndAppearanceUpdate calls bracket the several tint writes.
			bool changedColor = false;
			m_WizardPreviewBp.BeginAppearanceUpdate();
			m_WizardDisplayBP.BeginAppearanceUpdate();

			if( rbWPSkin.Checked )
			{
				btnWPSkinColor.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintSkin = wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintSkin = wpColorPanel.SelectedColor;

				// With naked gloves, the display gloves take the display instance's tint so the
				// hands match the new skin color.
				if( ArmorSet.Gloves.ArmorVisualType.ToString() == "Naked") // Hands should match skin color
					m_WizardDisplayBP.Gloves.BaseTint.CopyFrom(m_WizardDisplayBP.Tint);
				changedColor = true;
			}
			if( rbWPEyes.Checked )
			{
				btnWPEyeColor.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintEyes = wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintEyes = wpColorPanel.SelectedColor;
				changedColor = true;
			}
			if( rbWPHairAccessory.Checked )
			{
				btnWPHairAccessoryColor.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintHairAccessory = wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintHairAccessory = wpColorPanel.SelectedColor;
				changedColor = true;
			}

			// With cbRandomTints checked, picking any of the three hair slots colors hair 1, hair
			// 2 and facial hair together; otherwise only the checked slot changes.
			if( cbRandomTints.Checked && (rbWPHair1.Checked || rbWPHair2.Checked || rbWPFacialHair.Checked ))
			{
				btnWPHair1Color.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintHair1 	= wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintHair1 	= wpColorPanel.SelectedColor;
				btnWPHair2Color.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintHair2 	= wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintHair2 	= wpColorPanel.SelectedColor;
				btnWPFacialHairColor.BackColor = wpColorPanel.SelectedColor;
				m_WizardPreviewBp.TintFacialHair 	= wpColorPanel.SelectedColor;
				m_WizardDisplayBP.TintFacialHair 	= wpColorPanel.SelectedColor;
				changedColor = true;
			}
			else
			{
				if( rbWPHair1.Checked )
				{
					btnWPHair1Color.BackColor = wpColorPanel.SelectedColor;
					m_WizardPreviewBp.TintHair1 	= wpColorPanel.SelectedColor;
					m_WizardDisplayBP.TintHair1 	= wpColorPanel.SelectedColor;
					changedColor = true;
				}
				if( rbWPHair2.Checked )
				{
					btnWPHair2Color.BackColor = wpColorPanel.SelectedColor;
					m_WizardPreviewBp.TintHair2 	= wpColorPanel.SelectedColor;
					m_WizardDisplayBP.TintHair2 	= wpColorPanel.SelectedColor;
					changedColor = true;
				}
				if( rbWPFacialHair.Checked )
				{
					btnWPFacialHairColor.BackColor = wpColorPanel.SelectedColor;
					m_WizardPreviewBp.TintFacialHair 	= wpColorPanel.SelectedColor;
					m_WizardDisplayBP.TintFacialHair 	= wpColorPanel.SelectedColor;
					changedColor = true;
				}
			}

			m_WizardPreviewBp.EndAppearanceUpdate();
			m_WizardDisplayBP.EndAppearanceUpdate();
		}

		#endregion

		#region Preview camera handling

		private float GetSpeedMultiplierFromMouseEvent( MouseEventArgs e )
		{
			// Factor applied to the 50 ms timer interval: middle button 3 (150 ms, slower), right
			// button 0.25 (12 ms after truncation, faster), any other button 1.
			if( e.Button == MouseButtons.Middle )
			{
				return 3.0f;
			}

			else if( e.Button == MouseButtons.Right )
			{
				return .25f;
			}

			return 1.0f;
		}

		private void OnRotatePreviewCameraRightMouseDown(object sender, MouseEventArgs e)
		{
			m_rotateLeft = false;
			// The timer repeats the rotation until the button's mouse-up stops it.
			RotateTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			RotateTimer.Start();
		}

		private void OnRotatePreviewCameraLeftMouseDown(object sender, MouseEventArgs e)
		{
			m_rotateLeft = true;
			RotateTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			RotateTimer.Start();
		}

		private void OnRotateViewerCameraMouseUp (object sender, MouseEventArgs e)
		{
			RotateTimer.Stop();		
		}

		private void RotateTimer_Tick(object sender, EventArgs e)
		{	
			// Rotates every object in the active scene, lights included, by 0.1 about Z per tick,
			// with the sign set by m_rotateLeft.
			IEnumerator enumerator = m_activePreviewPanel.NDWindow.Scene.Objects.GetEnumerator();
			enumerator.Reset();

			float fAngle = m_rotateLeft ? 0.1f : -0.1f;

			while (enumerator.MoveNext())
			{				
				NWN2NetDisplayManager.Instance.RotateObject( (NetDisplayObject)enumerator.Current, 
																(ChangeType)1, 
																RHQuaternion.RotationZ( fAngle ) );
				
				// If we just rotated the actual object then update the Wizard model as well			
				NetDisplayObject obj  = enumerator.Current as NetDisplayObject;
				// The stored orientation of the creature's object is updated too, so
				// UpdatePreviewObjPanel can restore it after a rebuild.
				if( obj.ID == m_previewNDO.ID )
					m_previewNDO.Orientation = RHQuaternion.Multiply( m_previewNDO.Orientation, RHQuaternion.RotationZ(fAngle));
			}
		}

		private void btnWPZoomIn_MouseDown(object sender, MouseEventArgs e)
		{
			m_zoomIn = true;
			ZoomTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			ZoomTimer.Start();
		}

		private void btnWPZoomOut_MouseDown(object sender, MouseEventArgs e)
		{
			m_zoomIn = false;
			ZoomTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			ZoomTimer.Start();
		}

		private void OnZoomMouseUp(object sender, MouseEventArgs e)
		{
			ZoomTimer.Stop();
		}

		private void btnWPCameraDown_MouseDown(object sender, MouseEventArgs e)
		{
			m_moveDown = true;
			HeightTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			HeightTimer.Start();
		}

		private void btnWPCameraUp_MouseDown(object sender, MouseEventArgs e)
		{
			m_moveDown = false;
			HeightTimer.Interval = (int)(50*GetSpeedMultiplierFromMouseEvent(e));
			HeightTimer.Start();
		}

		private void OnCameraHeightMouseUp(object sender, MouseEventArgs e)
		{
			HeightTimer.Stop();
		}

		private void HeightTimer_Tick(object sender, EventArgs e)
		{
			// Raises or lowers the camera by 0.1 along world Z per tick.
			float fAmount = m_moveDown ? -0.1F : +0.1F;

			Microsoft.DirectX.Vector3 position = m_activePreviewPanel.CameraPosition;
			position.Z = position.Z + fAmount;
			m_activePreviewPanel.CameraPosition = position;
		}	

		private void ZoomTimer_Tick(object sender, EventArgs e)
		{
			// Moves the camera 0.1 per tick along its own forward axis: the local Y vector is
			// transformed by the camera orientation before it is added.
			float fAmount = m_zoomIn ? +0.1F : -0.1F;
			
			Microsoft.DirectX.Vector3 moveAmount = new Microsoft.DirectX.Vector3( 0, fAmount, 0);

			moveAmount = m_activePreviewPanel.CameraOrientation.TransformCoordinate( moveAmount );

			Microsoft.DirectX.Vector3 newCamera = m_activePreviewPanel.CameraPosition;

			newCamera += moveAmount;

			m_activePreviewPanel.CameraPosition = newCamera;
		}

		/// <summary>
		/// One-shot: the first tick, after the 3000 ms interval set in the designer, stops the
		/// timer.
		/// </summary>
		private void WizManualAccessoryTimer_Tick(object sender, EventArgs e)
		{
			WizManualAccessoryTimer.Stop();
		}

		#endregion

		#region Event handlers for the armor/accessories page.

		private List<AccessoryListItem> GetAccessoryList()
		{
			// Builds the list on first use. When the appearance has no accessory prefix, nothing
			// is added and each call tries again.
			if( m_accessoryList.Count == 0 )
			{
				UpdateAccessoryWPArmor();
			}

			return m_accessoryList;
		}

		private string GetCurrentAccessoryString()
		{
			// Looks up the SEFPREFIXACCV column for the blueprint's appearance row; an empty value
			// is returned as is.
			TwoDAFile wpAppearanceTwoDA = TwoDAManager.Instance.Get("appearance");
			TwoDAColumn lookupColumn = wpAppearanceTwoDA["SEFPREFIXACCV"]; 
			string lookupAppearance = lookupColumn[m_WizardPreviewBp.AppearanceType.Row];
			
			if( lookupAppearance == string.Empty )
				return lookupAppearance;
				
			// A '?' in the prefix stands for gender: for example X?Y becomes XFY for a female and
			// XMY for anything else.
			lookupAppearance = lookupAppearance.Replace('?', (m_WizardPreviewBp.Gender == CreatureGender.Female) ? 'F' : 'M');

			return lookupAppearance;
		}

		private string GetCurrentVariationString()
		{
			// Same as GetCurrentAccessoryString but reads the SEFPREFIXACCN column;
			// BuildArmorPiece uses it only for the helm.
			TwoDAFile wpAppearanceTwoDA = TwoDAManager.Instance.Get("appearance");
			TwoDAColumn lookupColumn = wpAppearanceTwoDA["SEFPREFIXACCN"]; 
			string lookupAppearance = lookupColumn[m_WizardPreviewBp.AppearanceType.Row];
			
			if( lookupAppearance == string.Empty )
				return lookupAppearance;
				
			lookupAppearance = lookupAppearance.Replace('?', (m_WizardPreviewBp.Gender == CreatureGender.Female) ? 'F' : 'M');

			return lookupAppearance;
		}

		#endregion

		/// <summary>
		/// One armor piece of the set, with the armor types and variations found for it. Being a
		/// struct, copies from lists or foreach still share the piece, the type list and the label,
		/// so edits through a copy reach the same objects.
		/// </summary>
		internal struct ArmorPieceItem
		{
			internal string m_ArmorStr;
			public INWN2ArmorPiece m_ArmorPiece;
			private List<ArmorType> m_armorTypeList;
			public Label lblPieceLabel; //the label showing this piece's armor and variation.
			private bool m_bIsBody;
			private INWN2ArmorAccessorySet m_wpArmorSet;

			public ArmorPieceItem(INWN2ArmorPiece aPiece, string aName, Label aLabel, INWN2ArmorAccessorySet armorSet)
			{
				m_ArmorPiece = aPiece;
				m_ArmorStr = aName;
				m_armorTypeList = new List<ArmorType>();
				lblPieceLabel = aLabel;
				// Only the piece named "Chest" counts as the body; its tints live on the set's
				// common BaseTint.
				if( m_ArmorStr.CompareTo("Chest") == 0 )
					m_bIsBody = true;
				else
					m_bIsBody = false;
				m_wpArmorSet = armorSet;
			}
			
			/// <summary>
			/// Maps wizard tint slot entry (0 to 2) through the current type's remap to a BaseTint
			/// index. An empty remap or a negative entry gives white.
			/// </summary>
			private Color GetTintFromRemapEntry( int entry )
			{
				if (ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap.Count == 0)
					return Color.White;
				if (ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[entry] < 0)
					return Color.White;
				// If a body piece use the common tint on the chest
				if( IsBody )
				{
					return m_wpArmorSet.BaseTint[ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[entry]];
				}

				return m_ArmorPiece.BaseTint[ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[entry]];
			}

			/// <summary>
			/// Writes a wizard tint slot through the remap; a negative remap entry leaves the tint
			/// unchanged. For the body piece, the set's common tint and the chest's own tint are
			/// both written.
			/// </summary>
			public void SetColorTint( int index, Color newColor )
			{
				if (ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[index] < 0)
					return;
				if( IsBody )
				{
					m_wpArmorSet.BaseTint[ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[index]] =  newColor;
					m_ArmorPiece.BaseTint[ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[index]] =  newColor;
				}
				else
				{
					m_ArmorPiece.BaseTint[ArmorTypeList[CurrentArmorTypeIndex].m_TintRemap[index]] =  newColor;
				}
			}

			/// <summary>
			/// True when the current armor type's name is exactly "Naked".
			/// </summary>
			public bool IsNaked
			{
				get
				{
					if(ArmorTypeList[CurrentArmorTypeIndex].m_Name == "Naked")
						return true;
					return false;
				}
			}

			public bool IsBody
			{
				get
				{
					return m_bIsBody;
				}
			}

			/// <summary>
			/// A naked piece shows the skin tint passed in. Otherwise the three remapped colors are
			/// gathered, for example a remap of 1,0,2 swaps the first two BaseTint colors.
			/// </summary>
			public OEITintSet GetRemappedTintSet(OEITintSet skinTint)
			{
				if (IsNaked)
					return skinTint;

				OEITintSet tintSet = new OEITintSet( GetTintFromRemapEntry(0),
													 GetTintFromRemapEntry(1),
													 GetTintFromRemapEntry(2) );
				return tintSet;
			}
			
			public List<ArmorType> ArmorTypeList
			{
				get
				{
					// A default-constructed struct has a null list, so one is created on first
					// access.
					if (m_armorTypeList == null)
						m_armorTypeList = new List<ArmorType>();
					return m_armorTypeList;
				}
			}

			/// <summary>
			/// The piece's visual-type row is used directly as an index into ArmorTypeList. This
			/// works because BuildArmorPiece adds one entry per 2DA row, in row order.
			/// </summary>
			public int CurrentArmorTypeIndex
			{
				get
				{
					return m_ArmorPiece.ArmorVisualType.Row;
				}
			}

			public List<int> CurrentVariationList
			{
				get
				{
					return ArmorTypeList[CurrentArmorTypeIndex].m_VariationList;
				}
			}

			public override string ToString()
			{
				return m_ArmorStr;
			}

			/// <summary>
			/// The label shows the type name and variation number, or the localized "none" text
			/// when there are no types or the row is negative.
			/// </summary>
			public void UpdateLabel()
			{
				if (ArmorTypeList.Count == 0 || CurrentArmorTypeIndex < 0)
				{
					lblPieceLabel.Text = OEILocalization.RMManager.GetString( typeof(OEIShared.Utils.ResourceEntryEditControl), "ResourceEntryEditControl_ᐸNoneᐳ");
					return;
				}

				this.lblPieceLabel.Text = this.ArmorTypeList[this.CurrentArmorTypeIndex].m_Name + " " + this.m_ArmorPiece.ArmorVariation.ToString();
			}
		}

		/// <summary>
		/// One armor type for a piece. Value is its row in the lookup 2DA. m_VariationList holds
		/// the sorted zero-based variations that exist. m_TintRemap has three BaseTint indices or
		/// is empty.
		/// </summary>
		internal struct ArmorType
		{
			public List<int> m_VariationList;
			public int Value;
			public string m_ArmorPrefix;
			public List<int> m_TintRemap;
			public string m_Name;

			public ArmorType( string armorPrefix, int value, List<int> varList, string name, List<int> remap )
			{
				m_ArmorPrefix = armorPrefix;
				Value = value;
				m_VariationList = varList;
				m_Name = name;
				m_TintRemap = remap;
			}
		}

		/// <summary>
		/// Combo item for the SEF list: ToString gives the displayed text and Tag the resource,
		/// which is null for the "none" entry.
		/// </summary>
		internal class ListBoxItem
		{
			public IResourceEntry Tag;
			public String Text = "";
			
			public ListBoxItem()
			{
			}

			public ListBoxItem( String sTextValue)
			{
				Text = sTextValue;
			}
			
			public ListBoxItem( String sTextValue, IResourceEntry tag )
			{
				Text = sTextValue;
				Tag = tag;
			}

			public override String ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Armor type entry in the type combo. As a struct it compares by field values, so
		/// Items.Contains merges the same type coming from several pieces into one entry.
		/// </summary>
		internal struct ArmorSetComboItem
		{
			internal string m_Name;
			internal int m_Value;
			internal string m_ArmorPrefix;

			internal ArmorSetComboItem(string sName, int iValue, string sArmorPrefix)
			{
				m_Name = sName;
				m_Value = iValue;
				m_ArmorPrefix = sArmorPrefix;
			}

			public override string ToString()
			{
				return m_Name;
			}

			/// <summary>
			/// m_Value is the type's position in each piece's ArmorTypeList.
			/// </summary>
			public string ArmorTypePrefix
			{
				get
				{
					return m_ArmorPrefix;
				}
			}
		}

		/// <summary>
		/// A chest accessory with its label and variation numbers. Being a class, List.Remove finds
		/// it by reference, which the check-box handler relies on.
		/// </summary>
		internal class AccessoryListItem
		{
			NWN2ArmorAccessory m_wpAccessory;
			Label m_wpAccLabel;
			int m_index;

			public List<byte> variationList;

			public AccessoryListItem( NWN2ArmorAccessory acc, Label lbl, int index, List<byte> varList )
			{
				m_wpAccessory = acc;
				m_wpAccLabel = lbl;
				m_index = index;
				variationList = varList;
			}

			public NWN2ArmorAccessory Accessory
			{
				get
				{
					return m_wpAccessory;
				}
			}

			public Label AccLabel
			{
				get
				{
					return m_wpAccLabel;
				}
			}

			/// <summary>
			/// Position of the accessory in ArmorSet.Chest.AllArmorAccessories.
			/// </summary>
			public int AccIndex
			{
				get
				{
					return m_index;
				}
			}
		}

		#region Top-level dressing route functions
		/// <summary>
		/// Refresh the list of armor pieces (chest/head/etcetera) available on 
		/// this model.		
		/// </summary>
		private void ReloadColorDressing()
		{
			// Rebuilds the six pieces in the fixed order that the check box Tags index into.
			m_armorPieceList.Clear();

			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Chest, "Chest", lblWPPieceChest ) );
			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Cloak, "Cloak", lblWPPieceCloak ) );
			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Gloves, "Gloves", lblWPPieceGloves ) );
			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Helm, "Helm", lblWPPieceHelm ) );
			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Belt, "Belt", lblWPPieceBelt ) );
			m_armorPieceList.Add( BuildArmorPiece( ArmorSet.Boots, "Boots", lblWPPieceBoots ) );

			// The armor controls are enabled only when there is something to choose: more than one
			// chest variation for its current type, or at least one variation for any other piece.
			bool bChanged = false;
			foreach (ArmorPieceItem item in m_armorPieceList)
			{
				if( item.IsBody )
				{
					if( item.CurrentVariationList.Count > 1 )
					{
						bChanged = true;
						break;
					}
				}
				else
				{
					if( item.CurrentVariationList.Count > 0 )
					{
						bChanged = true;
						break;
					}
				}
			}

			panelWPArmorConfig.Enabled = bChanged;
		}

		private List<int> FindVarList(string sbp, string type, string sColor)
		{
			List<int> variationList = new List<int>();
			// Matches mdb resref names of the form {bp}_{type}_{name}{number}_ followed by exactly
			// four characters, ignoring case; the pieces are put in as is.
			Regex searchRegex = new Regex("^" + sbp + "_" + type + "_" + sColor + "(?<ccgns_variationNumber>\\d{1,5})_.{4}$", RegexOptions.IgnoreCase);

			OEIGenericCollectionWithEvents<IResourceEntry> entries = ResourceManager.Instance.FindEntriesByRegex(searchRegex, BWResourceTypes.GetResourceType("mdb"));

			foreach (IResourceEntry res in entries)
			{
				Match match = searchRegex.Match(res.ResRef.Value);
				if (match.Success)
				{
					// File numbers start at 1 and variations at 0, so a name ending in 03 followed
					// by the suffix becomes variation 2. Duplicates are skipped and the list is
					// returned sorted.
					int variationNumber = 0;
					if (int.TryParse(match.Groups["ccgns_variationNumber"].Value,
							System.Globalization.NumberStyles.Integer,
							System.Globalization.NumberFormatInfo.InvariantInfo,
							out variationNumber))
					{
						if (!variationList.Contains(variationNumber - 1))
							variationList.Add(variationNumber - 1);
					}
				}
			}

			variationList.Sort();
			return (variationList);
		}

		/// <summary>
		/// Gather the armor types and variations available for a piece of the current model.
		/// </summary>
		private ArmorPieceItem BuildArmorPiece(INWN2ArmorPiece aPiece, string aName, Label aLabel)
		{
			// The lookup 2DA gives each armor type's name from ARMORPREFIX and its file prefix
			// from TYPES; one ArmorType is added per row, so list positions equal row numbers.
			TwoDAFile dressingTaxonomyFile = TwoDAManager.Instance.Get("chc_tcg_lookup");

			TwoDAColumn columnNames = dressingTaxonomyFile["ARMORPREFIX"];
			TwoDAColumn columnPrefixes = dressingTaxonomyFile["TYPES"];
	
			TwoDAFile remapFile = null;
			// The tint remap table is optional; when it is missing, every type gets an empty remap
			// and GetTintFromRemapEntry yields white.
			try
			{
				remapFile = TwoDAManager.Instance.Get("cud_tintremap");
			}
			catch (Exception)	// not a big deal if the remap table isn't there
			{
				remapFile = null;
			}

			ArmorPieceItem piece = new ArmorPieceItem( aPiece, aName, aLabel, this.ArmorSet);

			for (int currentSlotEntry = 0; currentSlotEntry < columnNames.Count; ++currentSlotEntry)
			{
				string bp = GetCurrentAccessoryString();

				// Helm files are searched under the SEFPREFIXACCN prefix, all other pieces under
				// SEFPREFIXACCV.
				if( aName.Equals( "Helm", System.StringComparison.InvariantCultureIgnoreCase ) )
				{
					bp = GetCurrentVariationString();
				}
				List<int> variationList = FindVarList(bp, columnPrefixes[currentSlotEntry], aName);

				string typeName = columnNames[currentSlotEntry];

				List<int> entryRemap = new List<int>();

				if (remapFile != null)
				{
					// Three remap entries are built per type. The remap column is chosen by the
					// piece's current visual type and the row by its current variation.
					for (int j = 0; j < 3; j++)
					{
						int entry = j;
						TwoDAColumn remapEntryColumn = remapFile[columnPrefixes[aPiece.ArmorVisualType.Row]];
						if (remapEntryColumn != null)
						{
							string entryString = remapEntryColumn[(int)aPiece.ArmorVariation];
							// A three-character cell gives one digit per slot, for example "102"
							// becomes 1,0,2 and "1x2" becomes 1,-1,2. A cell of any other length
							// keeps the slot's own index.
							if (entryString.Length == 3)
							{
								entry = -1;
								int parsed;
								if ( Int32.TryParse(entryString[j].ToString(),
									NumberStyles.Integer, 
									NumberFormatInfo.InvariantInfo, out parsed))
								{
									entry = parsed;
								}
							}
						}
						entryRemap.Add(entry);
					}
				}
				
				ArmorType type = new ArmorType(
						columnPrefixes[currentSlotEntry],
						currentSlotEntry,
						variationList, 
						typeName,				
						entryRemap );

				piece.ArmorTypeList.Add( type );
			}
			return piece;
		}

		private void UpdateArmorsFromCheckboxes()
		{
			// Rebuilds the selected pieces from the checked boxes, using each Tag as an index into
			// m_armorPieceList, then refreshes the combos and tint buttons.
			m_displayArmorPieceList.Clear();

			foreach( Control control in groupBoxWPArmorPieces.Controls )
			{				
				CheckBox check = control as CheckBox;
				if( check != null && check.Checked )
				{
					int fn = Convert.ToInt32( check.Tag );
					m_displayArmorPieceList.Add( m_armorPieceList[ fn ] );
				}
			}

			HandleWPArmorListIndexChanged();
		}

		private void HandleWPArmorCheck(object sender, EventArgs e)
		{
			UpdateArmorsFromCheckboxes();
		}

		#endregion

		#region Event handlers for the wizard body dressing route.
		private void cmbWPArmorVariations_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The variation is applied only to selected pieces whose current type offers it. The
			// controls are refilled, the armor is pushed to the display instance and the change is
			// announced.
			byte selectedByte = Convert.ToByte((sender as ComboBox).SelectedItem);

			foreach( ArmorPieceItem item in m_displayArmorPieceList )
			{
				if( item.CurrentVariationList.Contains((int)selectedByte) )
				{
					item.m_ArmorPiece.ArmorVariation = selectedByte;
				}
			}

			HandleWPArmorListIndexChanged();
			HandleArmorChanges();
			NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
		}

		private void cmbWPArmorTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The type is applied to every selected piece that has variations for it. A piece
			// whose current variation does not exist for the new type gets the first one.
			ArmorSetComboItem wpItem = (ArmorSetComboItem)cmbWPArmorTypes.SelectedItem;
			foreach( ArmorPieceItem item in m_displayArmorPieceList )
			{
				// check for empty armors
				if (item.ArmorTypeList[wpItem.m_Value].m_VariationList.Count == 0)
					continue;
				item.m_ArmorPiece.ArmorVisualType.Row = item.ArmorTypeList[wpItem.m_Value].Value;
				if (!item.CurrentVariationList.Contains((int)item.m_ArmorPiece.ArmorVariation))
					item.m_ArmorPiece.ArmorVariation = (byte)item.CurrentVariationList[0];
			}
			HandleWPArmorListIndexChanged();
			HandleArmorChanges();
			NWN2CreatureTemplate.AppearanceChanged(m_WizardDisplayBP, AppearanceChangeType.Appearance);
		}
   
		private void HandleArmorChanges()
		{
			// Does nothing until a display instance exists. It builds the display's equipped items
			// from the weapon, page and piece visibility settings, then copies the armor set and
			// its tints onto it.
			if( m_WizardDisplayBP != null )
			{
				m_WizardDisplayBP.BeginAppearanceUpdate();
 
 				// Unchecked hides the hand items on both objects; checked puts the remembered
 				// items back, on the display instance only.
 				if (!chkShowWeapons.Checked)
 				{	         
 					if (m_WizardDisplayBP.EquippedItems[InventorySlot.LeftHand].Item != null)
 						m_WizardDisplayBP.EquippedItems[InventorySlot.LeftHand].Item = null;
 					if (m_WizardDisplayBP.EquippedItems[InventorySlot.RightHand].Item != null)
 						m_WizardDisplayBP.EquippedItems[InventorySlot.RightHand].Item = null;
					if (m_WizardPreviewBp.EquippedItems[InventorySlot.LeftHand].Item != null)
						m_WizardPreviewBp.EquippedItems[InventorySlot.LeftHand].Item = null;
					if (m_WizardPreviewBp.EquippedItems[InventorySlot.RightHand].Item != null)
						m_WizardPreviewBp.EquippedItems[InventorySlot.RightHand].Item = null;
 				}
 				else 
 				{
					m_WizardDisplayBP.EquippedItems[InventorySlot.RightHand].Item = m_rightHandItem;
					m_WizardDisplayBP.EquippedItems[InventorySlot.LeftHand].Item = m_leftHandItem;
 				}
				if (m_isAccessoryPage)
				{
					// On the accessory page, the chest and arms slots are emptied on the display
					// instance.
					m_WizardDisplayBP.EquippedItems[InventorySlot.Chest].Item = null;
					m_WizardDisplayBP.EquippedItems[InventorySlot.Arms].Item = null;
				} 
				else 
				{	// if we're using a default set of armor, show it, otherwise maybe turn off default armor
					// With NeverShowArmor set, chest and creature-armor items are removed;
					// otherwise an empty chest slot is refilled from the incoming template.
					if (m_WizardDisplayBP.NeverShowArmor) 
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Chest].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Chest].Item = null;
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.CreatureArmor].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.CreatureArmor].Item = null;
					}
					else if (m_WizardDisplayBP.EquippedItems[InventorySlot.Chest].Item == null)
						m_WizardDisplayBP.EquippedItems[InventorySlot.Chest].Item = m_incomingTemplate.EquippedItems[InventorySlot.Chest].Item;
					// For each optional piece: when the set has it, the equipped item in that slot
					// is removed; otherwise the incoming template's item is shown. Helm, boots,
					// belt, cloak and gloves all follow this rule.
					if (ArmorSet.HasHelm)
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Head].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Head].Item = null;
					}
					else
						m_WizardDisplayBP.EquippedItems[InventorySlot.Head].Item = m_incomingTemplate.EquippedItems[InventorySlot.Head].Item;

					if (ArmorSet.HasBoots)
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Boots].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Boots].Item = null;
					}
					else
						m_WizardDisplayBP.EquippedItems[InventorySlot.Boots].Item = m_incomingTemplate.EquippedItems[InventorySlot.Boots].Item;

					if (ArmorSet.HasBelt)
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Belt].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Belt].Item = null;
					}
					else
						m_WizardDisplayBP.EquippedItems[InventorySlot.Belt].Item = m_incomingTemplate.EquippedItems[InventorySlot.Belt].Item;

					if (ArmorSet.HasCloak)
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Cloak].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Cloak].Item = null;
					}
					else
						m_WizardDisplayBP.EquippedItems[InventorySlot.Cloak].Item = m_incomingTemplate.EquippedItems[InventorySlot.Cloak].Item;

					if (ArmorSet.HasGloves)
					{
						if (m_WizardDisplayBP.EquippedItems[InventorySlot.Arms].Item != null)
							m_WizardDisplayBP.EquippedItems[InventorySlot.Arms].Item = null;
					}
					else
						m_WizardDisplayBP.EquippedItems[InventorySlot.Arms].Item = m_incomingTemplate.EquippedItems[InventorySlot.Arms].Item;
				}

				m_WizardDisplayBP.CopyArmorFrom( ArmorSet );
				m_WizardDisplayBP.BaseTint.CopyFrom( ArmorSet.BaseTint );
				// Armor tints 1 and 2 of the display instance come from the set's second and third
				// base colors.
				m_WizardDisplayBP.TintArmor1 = ArmorSet.BaseTint.Color2;
				m_WizardDisplayBP.TintArmor2 = ArmorSet.BaseTint.Color3;
				m_WizardDisplayBP.Helm.BaseTint.CopyFrom( ArmorSet.Helm.BaseTint );
				m_WizardDisplayBP.Boots.BaseTint.CopyFrom( ArmorSet.Boots.BaseTint );
				if( ArmorSet.Gloves.ArmorVisualType.ToString() == "Naked") // Hands should match skin color
    				m_WizardDisplayBP.Gloves.BaseTint.CopyFrom(m_WizardDisplayBP.Tint);
				else
					m_WizardDisplayBP.Gloves.BaseTint.CopyFrom( ArmorSet.Gloves.BaseTint );
				m_WizardDisplayBP.Belt.BaseTint.CopyFrom( ArmorSet.Belt.BaseTint );
				m_WizardDisplayBP.Cloak.BaseTint.CopyFrom( ArmorSet.Cloak.BaseTint );

				m_WizardDisplayBP.EndAppearanceUpdate();
			}
		}

		private void chkHasArmorCheckedChanged(object sender, EventArgs e)
		{
			// Applies the state of the visibility box to every selected piece. For the chest it
			// sets NeverShowArmor; for the others it sets the set's Has flag. The controls and
			// preview are then rebuilt and the armor reapplied.
			if( chkChest.Checked )
			{
				m_WizardPreviewBp.NeverShowArmor = chkHasArmor.Checked;
				m_WizardDisplayBP.NeverShowArmor = chkHasArmor.Checked;
			}
			if( chkCloak.Checked )
				ArmorSet.HasCloak = chkHasArmor.Checked;
			if( chkBelt.Checked )
				ArmorSet.HasBelt = chkHasArmor.Checked;
			if( chkGloves.Checked )
				ArmorSet.HasGloves = chkHasArmor.Checked;
			if( chkBoots.Checked )
				ArmorSet.HasBoots = chkHasArmor.Checked;
			if( chkHelm.Checked )
				ArmorSet.HasHelm = chkHasArmor.Checked;

			HandleWPArmorListIndexChanged();
			UpdatePreviewObjPanel();
			HandleArmorChanges();
		}

		/// <summary>
		/// Shows in the visibility checkbox whether the selected pieces are all set, all clear or mixed.
		/// </summary>
		private void UpdateHasArmorCheckState()
		{
			// Counts the selected pieces whose flag is set or clear. For example, a checked chest
			// with NeverShowArmor false and a checked cloak with HasCloak true give Indeterminate.
			// No selected piece gives Unchecked.
			int setCount = 0;
			int clearCount = 0;

			if( chkChest.Checked )
			{
				if( !m_WizardPreviewBp.NeverShowArmor )
					clearCount++;
				else
					setCount++;
			}
			if( chkCloak.Checked )
			{
				if( !ArmorSet.HasCloak )
					clearCount++;
				else
					setCount++;
			}
			if( chkBelt.Checked )
			{
				if( !ArmorSet.HasBelt )
					clearCount++;
				else
					setCount++;
			}
			if( chkGloves.Checked )
			{
				if( !ArmorSet.HasGloves )
					clearCount++;
				else
					setCount++;
			}
			if( chkBoots.Checked )
			{
				if( !ArmorSet.HasBoots )
					clearCount++;
				else
					setCount++;
			}
			if( chkHelm.Checked )
			{
				if( !ArmorSet.HasHelm )
					clearCount++;
				else
					setCount++;
			}

			if( setCount > 0 && clearCount > 0 )
				chkHasArmor.CheckState = CheckState.Indeterminate;
			else if( setCount > 0 )
				chkHasArmor.CheckState = CheckState.Checked;
			else
				chkHasArmor.CheckState = CheckState.Unchecked;
		}

		/// <summary>
		/// Detaches the piece boxes' handler so the show and hide buttons can change all six boxes
		/// and rebuild only once; it must be paired with EndArmorCheckUpdate.
		/// </summary>
		private void BeginArmorCheckUpdate()
		{
			chkChest.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
			chkCloak.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
			chkBelt.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
			chkGloves.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
			chkBoots.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
			chkHelm.CheckedChanged -= new EventHandler( HandleWPArmorCheck );
		}

		private void EndArmorCheckUpdate()
		{
			chkChest.CheckedChanged += new EventHandler( HandleWPArmorCheck );
			chkCloak.CheckedChanged += new EventHandler( HandleWPArmorCheck );
			chkBelt.CheckedChanged += new EventHandler( HandleWPArmorCheck );
			chkGloves.CheckedChanged += new EventHandler( HandleWPArmorCheck );
			chkBoots.CheckedChanged += new EventHandler( HandleWPArmorCheck );
			chkHelm.CheckedChanged += new EventHandler( HandleWPArmorCheck );
		}

		private void btnWPShow_Click(object sender, EventArgs e)
		{
			BeginArmorCheckUpdate();
			chkChest.Checked = true;
			chkCloak.Checked = true;
			chkBelt.Checked = true;
			chkGloves.Checked = true;
			chkBoots.Checked = true;
			chkHelm.Checked = true;
			EndArmorCheckUpdate();
			// Single refresh after the boxes were changed with the handler detached.
			HandleWPArmorCheck( null, null );
		}

		private void btnWPHide_Click(object sender, EventArgs e)
		{
			BeginArmorCheckUpdate();
			chkChest.Checked = false;
			chkCloak.Checked = false;
			chkBelt.Checked = false;
			chkGloves.Checked = false;
			chkBoots.Checked = false;
			chkHelm.Checked = false;
			EndArmorCheckUpdate();
			HandleWPArmorCheck( null, null );
		}

		private void btnWPArmorVariationNext_Click(object sender, EventArgs e)
		{
			if( cmbWPVariation.SelectedIndex < cmbWPVariation.Items.Count - 1 )
				cmbWPVariation.SelectedIndex = cmbWPVariation.SelectedIndex + 1;
			else
				cmbWPVariation.SelectedIndex = 0;
		}

		private void btnWPArmorVariationBack_Click(object sender, EventArgs e)
		{
			if( cmbWPVariation.SelectedIndex > 0 )
				cmbWPVariation.SelectedIndex = cmbWPVariation.SelectedIndex - 1;
			else
				cmbWPVariation.SelectedIndex = cmbWPVariation.Items.Count - 1;
		}

		private void chkHasArmor_Click(object sender, EventArgs e)
		{
			// Clicking while the box shows Indeterminate forces it to Checked and applies that to
			// the selected pieces by calling the change handler directly.
			if( chkHasArmor.CheckState == CheckState.Indeterminate )
			{
				chkHasArmor.CheckState = CheckState.Checked;
				chkHasArmor.Checked = true;
				chkHasArmorCheckedChanged( sender, e );
			}
		}

		private void ArmorTintChange(object sender, EventArgs e)
		{
			// Writes the panel color into the chosen wizard tint slot, or all three, for every
			// selected piece through its remap, then pushes the armor to the display.
			bool changedColor = false;

			if( rbWPArmorTint1.Checked )
			{
				btnWPTintFirst.BackColor = wpColorPanel.SelectedColor;
				foreach( ArmorPieceItem item in m_displayArmorPieceList )
					item.SetColorTint( 0, wpColorPanel.SelectedColor );
				changedColor = true;
			}
			if( rbWPArmorTint2.Checked )
			{
				btnWPTintSecond.BackColor = wpColorPanel.SelectedColor;
				foreach( ArmorPieceItem item in m_displayArmorPieceList )
					item.SetColorTint( 1, wpColorPanel.SelectedColor );
				changedColor = true;
			}
			if( rbWPArmorTint3.Checked )
			{
				btnWPTintThird.BackColor = wpColorPanel.SelectedColor;
				foreach( ArmorPieceItem item in m_displayArmorPieceList )
					item.SetColorTint( 2, wpColorPanel.SelectedColor );
				changedColor = true;
			}
			if( rbWPArmorTintAll.Checked )
			{
				btnWPTintFirst.BackColor = wpColorPanel.SelectedColor;
				btnWPTintSecond.BackColor = wpColorPanel.SelectedColor;
				btnWPTintThird.BackColor = wpColorPanel.SelectedColor;
				foreach( ArmorPieceItem item in m_displayArmorPieceList )
				{
					item.SetColorTint( 0, wpColorPanel.SelectedColor );
					item.SetColorTint( 1, wpColorPanel.SelectedColor );
					item.SetColorTint( 2, wpColorPanel.SelectedColor );
				}
				changedColor = true;
			}

			if( changedColor )
				HandleArmorChanges();
		}

		#endregion

		#region Event handlers for the accessories page.

		private void LoadAccessoryComboBox()
		{
			// Nothing is loaded when the appearance has no accessories or no SEFPREFIXACCC prefix.
			if( GetAccessoryList().Count == 0 )
				return;

			TwoDAFile wpAppearanceTwoDA = TwoDAManager.Instance.Get("appearance");
			TwoDAColumn lookupColumn = wpAppearanceTwoDA["SEFPREFIXACCC"];
			string lookupAppearance = lookupColumn[m_WizardDisplayBP.AppearanceType.Row];
			if ( lookupAppearance == string.Empty ) return;
			lookupAppearance = lookupAppearance.Replace('?', (m_WizardDisplayBP.Gender == CreatureGender.Female) ? 'F' : 'M');

			BeginUpdate();

			cmbWPAccessories.BeginUpdate();
			cmbWPAccessories.Items.Clear();

			int selectedIndex = -1;
			int numIndex = -1;
			bool first = false;
			OEITintSet temp = new OEITintSet();

			// The combo lists the union of the variation numbers of the selected accessories;
			// boxed bytes compare by value, so shared numbers appear once.
			foreach (AccessoryListItem item in m_displayAccessoryList)
			{
				int select = item.Accessory.Accessory;
				// add all items in variationList to the combo box
				for(int i=0; i<item.variationList.Count; i++)
				{
					Object x = new Object();
					x = item.variationList[i];

					if (!cmbWPAccessories.Items.Contains(x))
					{
						cmbWPAccessories.Items.Add(x);
					}
				}

				for (int i = 0; i < cmbWPAccessories.Items.Count; i++)
				{
					int index = Convert.ToInt32(cmbWPAccessories.Items[i]);
					if (index == select)
						numIndex = i;
				}

				// A variation is preselected only when every selected accessory agrees on it.
				// Tints that differ between them show as white on the buttons.
				selectedIndex = CompareIndex(selectedIndex, numIndex);
				temp.CopyFrom( first ? CompareTints(temp, item.Accessory.Tint) : item.Accessory.Tint );
				first = true;
			}

			if (selectedIndex < 0)
			{
				cmbWPAccessories.SelectedIndex = -1;
				cmbWPAccessories.ResetText();
			}
			else
				cmbWPAccessories.SelectedIndex = selectedIndex;

			btnWPAccTintFirst.BackColor = temp.Color1;
			btnWPAccTintSecond.BackColor = temp.Color2;
			btnWPAccTintThird.BackColor =  temp.Color3;

			cmbWPAccessories.EndUpdate();

			EndUpdate();
		}

		private void cbAccessoryCheckedChanged (object sender, EventArgs e)
		{
			CheckBox box = sender as CheckBox;
			if( box == null )
				return;

			// Box Tags are even numbers N: accessory N is the left one and N + 1 the right one of
			// a pair, for example Tag 4 covers entries 4 and 5.
			int tagNum = Convert.ToInt32(box.Tag);

			if( GetAccessoryList().Count == 0 )
				return;

			AccessoryListItem counterPart = GetAccessoryList()[tagNum];
			AccessoryListItem counterPart2 = GetAccessoryList()[tagNum + 1];

			// Unchecking removes both sides. Checking adds the side or sides chosen by the radio
			// buttons.
			if( !box.Checked )
			{
				m_displayAccessoryList.Remove(counterPart);
				m_displayAccessoryList.Remove(counterPart2);
			}
			else if( rbWPLeftOnly.Checked )
			{
				m_displayAccessoryList.Add(counterPart);
			}
			else if( rbWPRightOnly.Checked )
			{
				m_displayAccessoryList.Add(counterPart2);
			}
			else if( rbWPBoth.Checked )
			{
				m_displayAccessoryList.Add(counterPart);
				m_displayAccessoryList.Add(counterPart2);
			}

			// A null EventArgs marks a batch call from the side radios, which reload the combo
			// once at the end.
			if (e != null)
				LoadAccessoryComboBox();
		}

		private void UpdateAccessoryList( AccessoryListItem acccessoryItem )
		{
			// Shows the pair's variations as "left - right" on the shared label, whose Tag is the
			// left index.
			if(	acccessoryItem == null ||
				acccessoryItem.AccLabel == null)
			{
				return;
			}

			if( acccessoryItem.variationList.Count == 0 )
			{
				acccessoryItem.AccLabel.Text = string.Empty;
				return;
			}

			int lblTag = Convert.ToInt32(acccessoryItem.AccLabel.Tag);
			int accVar1 = -1;
			int accVar2 = -1;
			// When the item is the right side (its index differs from the label Tag), its own
			// value goes second and the left value is read from the chest. For example, item 5 on
			// label 4 shows "variation of 4 - variation of 5".
			if( lblTag != acccessoryItem.AccIndex )
			{
				accVar2 = Convert.ToInt32(acccessoryItem.Accessory.Accessory);
				accVar1 = Convert.ToInt32(ArmorSet.Chest.AllArmorAccessories[lblTag].Accessory);
			}
			else
			{
				accVar1 = Convert.ToInt32(acccessoryItem.Accessory.Accessory);
				accVar2 = Convert.ToInt32(ArmorSet.Chest.AllArmorAccessories[lblTag+1].Accessory);
			}

			acccessoryItem.AccLabel.Text = accVar1.ToString() + " - " + accVar2.ToString();
		}

		private void cmbAccessories_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( m_displayAccessoryList.Count == 0 )
				return;

			// With no selection, Convert.ToByte(null) gives 0, and 0 is applied to every selected
			// accessory.
			byte var = Convert.ToByte( cmbWPAccessories.SelectedItem );

			foreach( AccessoryListItem counterpart in m_displayAccessoryList )
			{
				// Variation 0 is applied to all selected accessories; any other value only to
				// those that offer it.
				if (counterpart.variationList.Contains(var) || var == 0)
				{
					counterpart.Accessory.Accessory = var;
					UpdateAccessoryList( counterpart );
				}
			}
			
			HandleArmorChanges();
		}

		private void rbWPAccessorySide_CheckedChanged(object sender, EventArgs e)
		{			
			// Rebuilds the selection from every box under the new side choice. Switching radios
			// raises CheckedChanged on both the old and the new button, so this runs twice. Labels
			// and buttons are not CheckBoxes and return at once.
			m_displayAccessoryList.Clear();

			foreach( Control control in groupBoxWPAccessories.Controls )
			{
				cbAccessoryCheckedChanged( control, null );
			}

			LoadAccessoryComboBox();
		}

		private void AccessoryTintChange(object sender, EventArgs e)
		{
			if( m_displayAccessoryList.Count == 0 )
				return;

			// Writes the panel color into the chosen tint slot, or all three, of each selected
			// accessory, then pushes the change.
			foreach( AccessoryListItem accItem in m_displayAccessoryList )
			{
				if( rbWPAccTint1.Checked || rbWPAccTintAll.Checked )
				{
					accItem.Accessory.Tint.Color1 = wpColorPanel.SelectedColor;
					btnWPAccTintFirst.BackColor = wpColorPanel.SelectedColor;
				}
				if( rbWPAccTint2.Checked || rbWPAccTintAll.Checked )
				{
					accItem.Accessory.Tint.Color2 = wpColorPanel.SelectedColor;
					btnWPAccTintSecond.BackColor = wpColorPanel.SelectedColor;
				}
				if( rbWPAccTint3.Checked || rbWPAccTintAll.Checked )
				{					
					accItem.Accessory.Tint.Color3 = wpColorPanel.SelectedColor;
					btnWPAccTintThird.BackColor = wpColorPanel.SelectedColor;
				}
			}
			
			HandleArmorChanges();
		}	

		#region Check All/Uncheck All
		private void btnWPTintAccUncheckAll_Click (object sender, EventArgs e)
		{
			// Each box changed here raises its own CheckedChanged, so the selection and combo are
			// updated once per box.
			foreach (Control  control in groupBoxWPAccessories.Controls)
			{
				CheckBox cb = control as CheckBox;
				if (cb != null)
				{
					if ( cb.Checked )				
						cb.Checked = false;
				}								
			}	
		}

		private void btnWPTintAccCheckAll_Click (object sender, EventArgs e)
		{
			foreach (Control  control in groupBoxWPAccessories.Controls)
			{
				CheckBox cb = control as CheckBox;
				if (cb != null)
				{
					if ( !(cb.Checked) )				
						cb.Checked = true;
				}								
			}
		}
		#endregion

		private void btnWPAccBack_Click(object sender, EventArgs e)
		{
			if (cmbWPAccessories.Items.Count == 0)
				return;
			if (cmbWPAccessories.SelectedIndex > 0)
				cmbWPAccessories.SelectedIndex = cmbWPAccessories.SelectedIndex - 1;
			else
				cmbWPAccessories.SelectedIndex = cmbWPAccessories.Items.Count - 1;
		}

		private void btnWPAccNext_Click(object sender, EventArgs e)
		{
			if (cmbWPAccessories.Items.Count == 0)
				return;
			if (cmbWPAccessories.SelectedIndex < cmbWPAccessories.Items.Count - 1)
				cmbWPAccessories.SelectedIndex = cmbWPAccessories.SelectedIndex + 1;
			else
				cmbWPAccessories.SelectedIndex = 0;
		}

		private void btnWPCopyArmorTint_Click(object sender, EventArgs e)
		{
			if( m_displayAccessoryList.Count == 0 || m_armorPieceList.Count == 0 )
				return;

			foreach( AccessoryListItem accItem in m_displayAccessoryList )
			{
				// Accessories take the chest's remapped tint, or the skin tint when the chest is
				// naked; m_armorPieceList[0] is always the chest.
				OEITintSet remapped = m_armorPieceList[0].GetRemappedTintSet(m_WizardDisplayBP.Tint);

				accItem.Accessory.Tint.Color1 = remapped.Color1;
				btnWPAccTintFirst.BackColor = remapped.Color1;

				accItem.Accessory.Tint.Color2 = remapped.Color2;
				btnWPAccTintSecond.BackColor = remapped.Color2;

				accItem.Accessory.Tint.Color3 =  remapped.Color3;
				btnWPAccTintThird.BackColor = remapped.Color3;
			}

			HandleArmorChanges();
		}

		private void UpdateAccessoryWPArmor()
		{
			// Builds one list item per chest accessory and fills the labels. The panel is disabled
			// when the appearance has no SEFPREFIXACCC prefix.
			TwoDAFile wpAppearanceTwoDA = TwoDAManager.Instance.Get("appearance");
			TwoDAColumn lookupColumn = wpAppearanceTwoDA["SEFPREFIXACCC"]; 
			string lookupAppearance = lookupColumn[m_WizardDisplayBP.AppearanceType.Row];
			
			if( lookupAppearance == string.Empty )
			{
				panelWPAccessoryConfig.Enabled = false;
				return;
			}
			panelWPAccessoryConfig.Enabled = true;
			lookupAppearance = lookupAppearance.Replace('?', (m_WizardDisplayBP.Gender == CreatureGender.Female) ? 'F' : 'M');

			int accVarCombCount = 0;

			m_accessoryList.Clear();
			foreach( NWN2ArmorAccessory acc in ArmorSet.Chest.AllArmorAccessories )
			{
				// The accessory type's name comes from the game's name table; files named
				// {prefix}_{name}{number} plus a four-character suffix give its variations.
				string sAccType = NWN2Game.NWN2GameGlobals.g_pcAccessoryNames[(int)acc.AccessoryType];
			
				Regex searchRegex = new Regex("^" + lookupAppearance + "_" + sAccType + "(?<ccgns_variationNumber>\\d{1,5})_.{4}$", RegexOptions.IgnoreCase);
			
				OEIGenericCollectionWithEvents<IResourceEntry> entries = ResourceManager.Instance.FindEntriesByRegex(searchRegex, BWResourceTypes.GetResourceType("mdb"));

				List<byte> variationList = new List<byte>();

				foreach (IResourceEntry variation in entries)
				{
					Match match = searchRegex.Match(variation.ResRef.Value);
					if (match.Success)
					{
						byte varIndex = 0;
					
	                	// Byte.TryParse drops numbers above 255. Variation 0 is always added, and
	                	// the list is sorted.
	                	if ( Byte.TryParse(match.Groups["ccgns_variationNumber"].Value,  
    	                    NumberStyles.Integer, 
        	                NumberFormatInfo.InvariantInfo,
            	            out varIndex ) )
						{
							variationList.Add(varIndex);
						}
					}
				}
				
				if( !variationList.Contains((byte)0) )
				{
					variationList.Add((byte)0);
				}

				variationList.Sort();

				Label acclbl = null;
				foreach (Control  control in groupBoxWPAccessories.Controls)
				{
					Label lblControl = control as Label;
					if (lblControl != null)
					{
						// The first label whose Tag equals the index or the index minus one is
						// used, so with even Tags accessories N and N + 1 share label N: index 7
						// gets label 6. Indices without a matching label get null, and
						// UpdateAccessoryList then skips them.
						if (accVarCombCount == Convert.ToInt32(lblControl.Tag) ||
							accVarCombCount-1 == Convert.ToInt32(lblControl.Tag))
						{
							acclbl = lblControl;
							break;
						}
					}
				}

				AccessoryListItem accItem = new AccessoryListItem( acc,
																 acclbl,
																 accVarCombCount, 
																 variationList );

				if (accItem.variationList.Count == 0)
				{
					foreach ( Control y in groupBoxWPAccessories.Controls )
					{
						CheckBox cb = (y) as CheckBox;
						if ( cb != null ) 
						{							
							if ( Convert.ToInt32(cb.Tag) == accVarCombCount || Convert.ToInt32(cb.Tag) == accVarCombCount-1 )
								cb.Enabled = false;
						}
					}
				}

				UpdateAccessoryList( accItem );

				m_accessoryList.Add( accItem );

				accVarCombCount++;
			}
		}
		#endregion


		#region UI Refresh handling.
		/// <summary>
		/// Block events from the window we need to disable
		/// </summary>
		private void BeginUpdate()
		{
			// Removing a new delegate to the same method and target detaches the existing handler.
			// BeginUpdate and EndUpdate must be called in matched pairs: an extra EndUpdate
			// subscribes a handler twice, and an extra BeginUpdate leaves it detached.
			cmbWPGender.SelectedIndexChanged -= new System.EventHandler(TwoDARefChanged);
			cmbWPAppType.SelectedIndexChanged -= new System.EventHandler(TwoDARefChanged);
			cmbWPSEFResRefs.SelectionChangeCommitted -= new EventHandler( cmbWPSEFResRefs_SelectionChangeCommitted );
			cmbWPHairTypes.SelectedIndexChanged -= new System.EventHandler(cmbHairTypes_SelectedIndexChanged);
			cmbWPVariations.SelectedIndexChanged -= new System.EventHandler(cmbVariations_SelectedIndexChanged);
			cmbWPVariation.SelectedIndexChanged -= new System.EventHandler(cmbWPArmorVariations_SelectedIndexChanged);
			cmbWPArmorTypes.SelectedIndexChanged -= new EventHandler( cmbWPArmorTypes_SelectedIndexChanged );
			chkHasArmor.CheckedChanged -= new System.EventHandler(chkHasArmorCheckedChanged);
			cmbWPAccessories.SelectedIndexChanged -= new System.EventHandler(cmbAccessories_SelectedIndexChanged);
		}

		/// <summary>
		/// Enable events for the window
		/// </summary>
		private void EndUpdate()
		{
			cmbWPGender.SelectedIndexChanged += new System.EventHandler(TwoDARefChanged);
			cmbWPAppType.SelectedIndexChanged += new System.EventHandler(TwoDARefChanged);
			cmbWPSEFResRefs.SelectionChangeCommitted += new EventHandler(cmbWPSEFResRefs_SelectionChangeCommitted);
			cmbWPHairTypes.SelectedIndexChanged += new System.EventHandler(cmbHairTypes_SelectedIndexChanged);
			cmbWPVariations.SelectedIndexChanged += new System.EventHandler(cmbVariations_SelectedIndexChanged);
			cmbWPVariation.SelectedIndexChanged += new System.EventHandler(cmbWPArmorVariations_SelectedIndexChanged);
			cmbWPArmorTypes.SelectedIndexChanged += new EventHandler(cmbWPArmorTypes_SelectedIndexChanged);
			chkHasArmor.CheckedChanged += new System.EventHandler(chkHasArmorCheckedChanged);
			cmbWPAccessories.SelectedIndexChanged += new System.EventHandler(cmbAccessories_SelectedIndexChanged);
		}

		/// <summary>
		/// Fill the armor type/variation comboboxes and tint buttons from all armor pieces.
		/// </summary>
		private void UpdateAllArmorPieceControls()
		{
			// Used after an import, when every piece may have changed, not only the selected ones.
			FillArmorControls( m_armorPieceList );
		}

		/// <summary>
		/// Fill the armor type/variation comboboxes and tint buttons from the selected armor pieces.
		/// </summary>
		private void HandleWPArmorListIndexChanged()
		{
			FillArmorControls( m_displayArmorPieceList );
		}

		/// <summary>
		/// Refills the type and variation combos and the tint buttons for the given pieces, with
		/// change events blocked. A type or variation is preselected only when all pieces agree on
		/// it.
		/// </summary>
		private void FillArmorControls( List<ArmorPieceItem> pieces )
		{
			// Block events
			BeginUpdate();

			cmbWPArmorTypes.BeginUpdate();
			cmbWPVariation.BeginUpdate();
			cmbWPArmorTypes.Items.Clear();
			cmbWPVariation.Items.Clear();

			int commonType = -1;
			int commonVariation = -1;
			int typeIndex = -1;
			int variationIndex = -1;
			bool firstItem = false;
			OEITintSet tint = new OEITintSet();

			foreach (ArmorPieceItem item in pieces)
			{			
				int nIndex = 0;
				foreach (ArmorType type in item.ArmorTypeList)
				{			
					if( type.m_VariationList.Count > 0 )
					{
						// Only types that have at least one variation are offered; the item's
						// value is the type's position in the piece's list.
						ArmorSetComboItem cItem = new ArmorSetComboItem(type.m_Name, nIndex, type.m_ArmorPrefix);

						if (!cmbWPArmorTypes.Items.Contains(cItem))
							cmbWPArmorTypes.Items.Add(cItem);

						if (cItem.m_Value == item.CurrentArmorTypeIndex)
							typeIndex = cmbWPArmorTypes.Items.IndexOf(cItem);
					}
					++nIndex;
				}
				// Variations listed are those of each piece's current type, merged across pieces.
				foreach (int variation in item.ArmorTypeList[item.CurrentArmorTypeIndex].m_VariationList)
				{
					if (!cmbWPVariation.Items.Contains(variation))
						cmbWPVariation.Items.Add(variation);
					if (variation == item.m_ArmorPiece.ArmorVariation)
						variationIndex = cmbWPVariation.Items.IndexOf(variation);
				}

				// Patch the remapping settings into the tint buttons
				tint.CopyFrom( firstItem ? CompareTints(tint, item.GetRemappedTintSet(m_WizardDisplayBP.Tint)) : item.GetRemappedTintSet(m_WizardDisplayBP.Tint) );
				firstItem = true;

				commonType = CompareIndex(commonType, typeIndex);
				commonVariation = CompareIndex(commonVariation, variationIndex);

				item.UpdateLabel();
			}

			if (commonType < 0)
			{
				cmbWPArmorTypes.SelectedIndex = -1;
				cmbWPArmorTypes.ResetText();
			}
			else
				cmbWPArmorTypes.SelectedIndex = commonType;

			if (commonVariation < 0)
			{
				cmbWPVariation.SelectedIndex = -1;
				cmbWPVariation.ResetText();
			}
			else
				cmbWPVariation.SelectedIndex = commonVariation;

			// Tints that differ between pieces show as white
			btnWPTintFirst.BackColor = tint.Color1;
			btnWPTintSecond.BackColor = tint.Color2;
			btnWPTintThird.BackColor =  tint.Color3;

			cmbWPArmorTypes.EndUpdate();
			cmbWPVariation.EndUpdate();

			UpdateHasArmorCheckState();
			EndUpdate();
		}

		/// <summary>
		/// Merges one more index into a running common value: -1 means nothing seen yet and -2
		/// means a mismatch. For example 3,3 gives 3; 3,5 gives -2; -2 then stays -2. Callers treat
		/// a negative result as no selection.
		/// </summary>
		private int CompareIndex(int c1, int c2)
		{
			if (c1 == -1)
				return c2;
			if (c1 != c2)
				return -2;
			return c1;
		}

		/// <summary>
		/// Sets each color of t1 that differs from t2 to white and returns t1, which is changed in
		/// place.
		/// </summary>
		private OEITintSet CompareTints(OEITintSet t1, OEITintSet t2)
		{
			if (t1.Color1 != t2.Color1)
				t1.Color1 = Color.White;
			if (t1.Color2 != t2.Color2)
				t1.Color2 = Color.White;
			if (t1.Color3 != t2.Color3)
				t1.Color3 = Color.White;

			return t1;
		}

		/// <summary>
		/// Rebuilds the preview creature and its lighting in the active preview panel.
		/// </summary>
		private void UpdatePreviewObjPanel()
		{
			// Rebuilds the scene of the active panel: it removes every object, creates a fresh
			// instance from the blueprint, and adds the creature and two lights. It returns early
			// while the panel has no scene.
			if( m_activePreviewPanel.Scene == null )
				return;

			NetDisplayObjectCollection oldObjects = new NetDisplayObjectCollection();
			foreach( NetDisplayObject ndo in m_activePreviewPanel.Scene.Objects )
			{
				oldObjects.Add( ndo );
			}
			NWN2NetDisplayManager.Instance.RemoveObjects( oldObjects );

			NWN2CreatureInstance instance = null;
			if( m_WizardPreviewBp != null )
			{
				instance = NWN2GlobalBlueprintManager.CreateInstanceFromBlueprint( m_WizardPreviewBp ) as NWN2CreatureInstance;
			}

			m_activePreviewPanel.Scene = null;
			m_activePreviewPanel.OpenWindow();

			if( instance != null )
			{
				// The hand items are remembered from the first instance built, so hiding weapons
				// later does not lose them.
				if( m_rightHandItem == null && m_leftHandItem == null )
				{
					m_rightHandItem = instance.EquippedItems[InventorySlot.RightHand].Item;
					m_leftHandItem = instance.EquippedItems[InventorySlot.LeftHand].Item;
				}
				NWN2CreatureTemplate.AppearanceChanged( instance, AppearanceChangeType.All );

				// A previous creature object means this is a refresh, so its orientation is kept.
				// Otherwise the camera is focused at (0, 1, 1) with distance 2 and minimum 0.1.
				bool keepOrientation = false;
				RHQuaternion orientation = RHQuaternion.Identity;
				if( m_previewNDO != null )
				{
					keepOrientation = true;
					orientation = m_previewNDO.Orientation;
				}

				m_previewNDO = NWN2NetDisplayManager.Instance.CreateNDOForInstance( instance, m_activePreviewPanel.NDWindow.Scene, 0 );
				m_previewNDO.Position = new Microsoft.DirectX.Vector3( 0f, 0f, 0f );

				if( keepOrientation )
				{
					m_previewNDO.Orientation = orientation;
					NWN2NetDisplayManager.Instance.RotateObject( m_previewNDO, (ChangeType)1, m_previewNDO.Orientation );
				}
				else
				{
					m_activePreviewPanel.FocusOn( new Microsoft.DirectX.Vector3( 0f, 1f, 1f ) );
					ModelViewerInputCameraReceiver receiver = m_activePreviewPanel.CameraMovementReceiver as ModelViewerInputCameraReceiver;
					if( receiver != null )
					{
						receiver.Distance = 2f;
						receiver.DistanceMin = 0.1f;
					}
				}

				ModelViewerInputCameraReceiver cameraReceiver = m_activePreviewPanel.CameraMovementReceiver as ModelViewerInputCameraReceiver;
				if( cameraReceiver != null )
				{
					cameraReceiver.CameraAngleYZ = 0f;
				}

				m_activePreviewPanel.NDWindow.Scene.DayNightCycleStages[7].ShadowIntensity = 0f;

				// Front and back lights at y = -4 and y = 4, one unit high, range 50, intensity
				// 0.7, without shadows.
				NWN2LightInstance frontLight = new NWN2LightInstance();
				frontLight.CastsShadow = false;
				frontLight.Position = new Microsoft.DirectX.Vector3( 0f, -4f, 1f );
				frontLight.Range = 50f;
				frontLight.Color.Intensity = 0.7f;
				NWN2NetDisplayManager.Instance.CreateNDOForInstance( frontLight, m_activePreviewPanel.Scene, 0 );

				NWN2LightInstance backLight = new NWN2LightInstance();
				backLight.CastsShadow = false;
				backLight.Position = new Microsoft.DirectX.Vector3( 0f, 4f, 1f );
				backLight.Range = 50f;
				backLight.Color.Intensity = 0.7f;
				NWN2NetDisplayManager.Instance.CreateNDOForInstance( backLight, m_activePreviewPanel.Scene, 0 );
			}

			// The new instance becomes the display object (null if none was created), and the
			// armor state is reapplied to it.
			m_WizardDisplayBP = instance;
			HandleArmorChanges();
		}

		#endregion

		#region Save/Load functionality
		private void btnWPExportTemplate_Click(object sender, EventArgs e)
		{
			// Both save buttons serialize the edited blueprint into a .bak file, starting in
			// data\ocs\Templates under the resource base directory, which is created if missing.
			SaveFileDialog dlgTemplateSave = new SaveFileDialog();
			dlgTemplateSave.Filter = "Appearances (*.bak)|*.bak||";
			dlgTemplateSave.OverwritePrompt = true;
			dlgTemplateSave.CheckPathExists = true;

			string templatepath = System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, "data\\ocs\\Templates");

			if (!Directory.Exists(templatepath)) Directory.CreateDirectory(templatepath);
			dlgTemplateSave.InitialDirectory = templatepath;
			if ( dlgTemplateSave.ShowDialog() == DialogResult.OK )
			{
				m_WizardPreviewBp.OEISerialize(dlgTemplateSave.FileName);
			}
		}

		private void HandleArmorSetConfigChanged()
		{
			// After an import, each piece whose current type has no variations is moved to a type
			// that has some; without a break, the last such type wins. The variation is then
			// clamped to the first available one, or 0.
			foreach( ArmorPieceItem part in m_armorPieceList)
			{
				if (part.ArmorTypeList[part.CurrentArmorTypeIndex].m_VariationList.Count == 0)
				{
					//Change the Armor type to an armor type that has at least one valid variation
					foreach (ArmorType type in part.ArmorTypeList)
					{
						if (type.m_VariationList.Count != 0) 
						{
							part.m_ArmorPiece.ArmorVisualType.Row = type.Value;
						}
					}
				}
				if (!part.CurrentVariationList.Contains((int)part.m_ArmorPiece.ArmorVariation))
				{
					if (part.CurrentVariationList.Count > 0)
						part.m_ArmorPiece.ArmorVariation = (byte)part.CurrentVariationList[0];
					else
						part.m_ArmorPiece.ArmorVariation = 0;
				}
			}

			// Accessory variations not offered for the appearance become the first offered one, or
			// 0.
			foreach( AccessoryListItem item in GetAccessoryList())
			{
				if (!item.variationList.Contains(item.Accessory.Accessory))
				{
					if (item.variationList.Count == 0)
						item.Accessory.Accessory = 0;
					else
						item.Accessory.Accessory = item.variationList[0];
				}
			}
		}

		private void btnWPImportArmor_Click(object sender, EventArgs e)
		{
			// Loads a .bak blueprint and applies its armor visibility and pieces to the current
			// set, then clamps, refreshes and redraws.
			OpenFileDialog dlgImport = new OpenFileDialog();

			dlgImport.Filter = "Appearances (*.bak)|*.bak||";
			dlgImport.CheckPathExists = true;
			string importpath;

			importpath = System.IO.Path.Combine(ResourceManager.Instance.BaseDirectory, "data\\ocs\\Templates");

			if (!Directory.Exists(importpath)) Directory.CreateDirectory(importpath);
			dlgImport.InitialDirectory = importpath;
			if ( dlgImport.ShowDialog() == DialogResult.OK )
			{
				NWN2CreatureBlueprint importBp = new NWN2CreatureBlueprint();

				importBp.OEIUnserialize(dlgImport.FileName);

				// Template was loaded, now set the values on the current model
				m_WizardPreviewBp.NeverShowArmor = importBp.NeverShowArmor;
				m_WizardDisplayBP.NeverShowArmor = importBp.NeverShowArmor;
				m_WizardDisplayBP.HasHelm = importBp.HasHelm;
				m_WizardDisplayBP.HasBoots = importBp.HasBoots;
				m_WizardDisplayBP.HasBelt = importBp.HasBelt;
				m_WizardDisplayBP.HasCloak = importBp.HasCloak;
				m_WizardDisplayBP.HasGloves = importBp.HasGloves;
				// With the color option off, the types and variations are imported but the belt,
				// boots, cloak, gloves and helm tints saved before the copy are put back.
				if (!chkUseColor.Checked)
				{
					// Store the old values
					NWN2ArmorAccessorySetData oldData = new NWN2ArmorAccessorySetData();
					oldData.CopyArmorFrom(m_armorSet);

					m_armorSet.CopyArmorFrom(importBp);

					// Keep old tint values
					m_armorSet.Belt.BaseTint.CopyFrom(oldData.Belt.BaseTint);
					m_armorSet.Boots.BaseTint.CopyFrom(oldData.Boots.BaseTint);
					m_armorSet.Cloak.BaseTint.CopyFrom(oldData.Cloak.BaseTint);
					m_armorSet.Gloves.BaseTint.CopyFrom(oldData.Gloves.BaseTint);
					m_armorSet.Helm.BaseTint.CopyFrom(oldData.Helm.BaseTint);
				}
				else
				{
					//  Overwrite both the types/variations and the tints
					m_armorSet.CopyArmorFrom(importBp);
					m_armorSet.BaseTint.CopyFrom(importBp.BaseTint);
				}

				HandleArmorSetConfigChanged();

				UpdateAllArmorPieceControls();
				HandleArmorChanges();
			}
		}
		#endregion

		#region Wizard page handling

		/// <summary>
		/// Moves the preview camera controls onto the given page.
		/// </summary>
		private void SetSubPages( Crownwood.DotNetMagic.Controls.WizardPage page )
		{
			// A control has only one parent, so the shared camera buttons and weapon box are
			// removed from every page and added to the entered one.
			WPAppSelect.Controls.Remove( btnWPRotatePreviewLeft );
			WPAppSelect.Controls.Remove( btnWPRotatePreviewRight );
			WPAppSelect.Controls.Remove( btnWPZoomOut );
			WPAppSelect.Controls.Remove( btnWPZoomIn );
			WPAppSelect.Controls.Remove( btnWPCameraUp );
			WPAppSelect.Controls.Remove( btnWPCameraDown );
			WPAppSelect.Controls.Remove( chkShowWeapons );
			WPArmor.Controls.Remove( btnWPRotatePreviewLeft );
			WPArmor.Controls.Remove( btnWPRotatePreviewRight );
			WPArmor.Controls.Remove( btnWPZoomOut );
			WPArmor.Controls.Remove( btnWPZoomIn );
			WPArmor.Controls.Remove( btnWPCameraUp );
			WPArmor.Controls.Remove( btnWPCameraDown );
			WPArmor.Controls.Remove( chkShowWeapons );
			WPAccessories.Controls.Remove( btnWPRotatePreviewLeft );
			WPAccessories.Controls.Remove( btnWPRotatePreviewRight );
			WPAccessories.Controls.Remove( btnWPZoomOut );
			WPAccessories.Controls.Remove( btnWPZoomIn );
			WPAccessories.Controls.Remove( btnWPCameraUp );
			WPAccessories.Controls.Remove( btnWPCameraDown );
			WPAccessories.Controls.Remove( chkShowWeapons );
			page.Controls.Add( btnWPRotatePreviewLeft );
			page.Controls.Add( btnWPRotatePreviewRight );
			page.Controls.Add( btnWPZoomOut );
			page.Controls.Add( btnWPZoomIn );
			page.Controls.Add( btnWPCameraUp );
			page.Controls.Add( btnWPCameraDown );
			page.Controls.Add( chkShowWeapons );
		}

		/// <summary>
		/// Sets up the color panel and the preview panel for the entered page.
		/// </summary>
		private void OnWizardPageEnter(Crownwood.DotNetMagic.Controls.WizardPage page, Crownwood.DotNetMagic.Controls.WizardControl wizardControl)
		{
			// Configures the entered page. The shared color panel moves to it, the other previews
			// close, and its own preview opens with a fresh camera receiver. m_previewNDO is
			// cleared so the camera refocuses, and the preview is rebuilt.
			WizardControlProperty.Title = page.Title;
			m_isAccessoryPage = false;

			SetSubPages( page );

			if (page == WPAppSelect)
			{			
				panelWPConfig.Controls.Add( wpColorPanel );
				panelWPArmorColors.Controls.Remove( wpColorPanel );
				panelWPAccessoryColors.Controls.Remove( wpColorPanel );

				wpAccessoryPreviewPanel.CloseWindow();
				wpArmorPreviewPanel.CloseWindow();

				m_activePreviewPanel = wpPreviewPanel;
				m_activePreviewPanel.CameraMovementReceiver = null;
				m_activePreviewPanel.CameraMovementReceiver = new ModelViewerInputCameraReceiver();			
				m_activePreviewPanel.OpenWindow();
				
				m_previewNDO = null;				

				UpdatePreviewObjPanel();
				HandleWPUpdateHeadTypeAndGender();
			}
			else if (page == WPArmor)
			{			
				panelWPConfig.Controls.Remove( wpColorPanel );
				panelWPArmorColors.Controls.Add( wpColorPanel );
				panelWPAccessoryColors.Controls.Remove( wpColorPanel );

				wpPreviewPanel.CloseWindow();
				wpAccessoryPreviewPanel.CloseWindow();

				m_activePreviewPanel = wpArmorPreviewPanel;
				m_activePreviewPanel.CameraMovementReceiver = null;
				m_activePreviewPanel.CameraMovementReceiver = new ModelViewerInputCameraReceiver();			
				m_activePreviewPanel.OpenWindow();

				// Pieces must be rebuilt before the preview, because HandleArmorChanges reads the
				// armor set state they reflect.
				ReloadColorDressing();
				
				m_previewNDO = null;
				
				UpdatePreviewObjPanel();

				// First visit only: the chest box is checked first so it is selected when setting
				// the visibility box, if that changes its value, runs chkHasArmorCheckedChanged.
				if( !m_armorPageInitialized )
				{
					UpdateAllArmorPieceControls();
					chkChest.Checked = true;
					chkHasArmor.Checked = true;
					m_armorPageInitialized = true;										
				}
			}
			else if (page == WPAccessories)
			{
				m_isAccessoryPage = true;

				panelWPConfig.Controls.Remove( wpColorPanel );
				panelWPArmorColors.Controls.Remove( wpColorPanel );
				panelWPAccessoryColors.Controls.Add( wpColorPanel );

				wpPreviewPanel.CloseWindow();
				wpArmorPreviewPanel.CloseWindow();

				// The accessory list and combo are built before the preview panel opens.
				UpdateAccessoryWPArmor();
				LoadAccessoryComboBox();

				m_activePreviewPanel = wpAccessoryPreviewPanel;
				m_activePreviewPanel.CameraMovementReceiver = null;
				m_activePreviewPanel.CameraMovementReceiver = new ModelViewerInputCameraReceiver();			
				m_activePreviewPanel.OpenWindow();

				m_previewNDO = null;

				UpdatePreviewObjPanel();
			}

			// Display filter is set again to creatures and items only on every page change.
			NWN2NetDisplayManager.Instance.InstanceFilter = NWN2InstanceFilter.Creature | NWN2InstanceFilter.Item;
		}

		/// <summary>
		/// Copies the edited appearance back into the incoming template.
		/// </summary>
		private void WP_FinishWizard(object sender, EventArgs e)
		{
			// The hand items may have been hidden for the preview; the remembered ones are kept.
			m_WizardPreviewBp.EquippedItems[InventorySlot.RightHand].Item = m_rightHandItem;
			m_WizardPreviewBp.EquippedItems[InventorySlot.LeftHand].Item = m_leftHandItem;
			// An instance target receives a new instance created from the blueprint; other
			// templates copy the blueprint directly.
			if( m_incomingTemplate is NWN2CreatureInstance )
			{
				m_incomingTemplate.CopyFromTemplate( NWN2CreatureInstance.CreateFromBlueprint( m_WizardPreviewBp ) );
			}
			else
			{
				m_incomingTemplate.CopyFromTemplate( m_WizardPreviewBp );
			}

			NWN2PropertyGrid propertyGrid = NWN2ToolsetMainForm.App.PropertiesView.Control as NWN2PropertyGrid;
			// Reassigning the selected objects makes the property grid show the updated values.
			propertyGrid.SelectedObjects = propertyGrid.SelectedObjects;
			NWN2ToolsetMainForm.App.UpdateGhostObjectAndMouseMode();
		}

		private void WPAppSelect_Paint(object sender, PaintEventArgs e)
		{
			if( m_firstPaint )
			{
				// Runs the entry setup for whichever page is selected at the first paint, once.
				OnWizardPageEnter( WizardControlField.WizardPages[WizardControlField.SelectedIndex], WizardControlField );
				m_firstPaint = false;
			}
		}

		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			// Puts back the filters and each graphics flag saved in the constructor, then raises
			// the change notification.
			NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.InstanceFilter = m_oldFilter;
			NWN2Toolset.NWN2.NetDisplay.NWN2NetDisplayManager.Instance.SelectionFilter = m_oldSelectFilter;

			NWN2ToolsetPreferences.Instance.Graphics = m_oldPrefs;
			m_oldPrefs.ShowHookPoints = m_oldShowHookPoints;
			m_oldPrefs.ShowLightSpheres = m_oldShowLightSpheres;
			m_oldPrefs.Water = m_oldWater;
			m_oldPrefs.DisplayOBBs = m_oldDisplayOBBs;
			m_oldPrefs.DisplayAABBs = m_oldDisplayAABBs;
			m_oldPrefs.DisplayC2 = m_oldDisplayC2;
			m_oldPrefs.DisplayC3 = m_oldDisplayC3;
			m_oldPrefs.DisplayFrusta = m_oldDisplayFrusta;
			m_oldPrefs.DisplayOcclusionGrid = m_oldDisplayOcclusionGrid;
			m_oldPrefs.Fog = m_oldFog;

			NWN2ToolsetGraphicsPreferences.GraphicsPreferencesChanged( NWN2ToolsetPreferences.Instance.Graphics, EventArgs.Empty );
		}

		private void chkUseColor_CheckedChanged(object sender, EventArgs e)
		{
			// The two color options mirror each other; the loop ends because CheckedChanged only
			// fires when the value actually changes.
			chkUseArmorColors.Checked = chkUseColor.Checked;
		}

		private void chkUseArmorColors_CheckedChanged(object sender, EventArgs e)
		{
			chkUseColor.Checked = chkUseArmorColors.Checked;
		}

		private void chkShowWeapons_CheckedChanged(object sender, EventArgs e)
		{
			HandleArmorChanges();
		}

		private void OnWPColorValueChanged(object sender, EventArgs e)
		{
			// Sends a color-panel change to the handler of the page currently selected in the
			// wizard.
			Crownwood.DotNetMagic.Controls.WizardPage coloringPage = WizardControlProperty.WizardPages[WizardControlProperty.SelectedIndex];
			if (coloringPage == WPAppSelect)
				HandleColorChangeHandler(sender, e);
			else if (coloringPage == WPArmor)
				ArmorTintChange(sender, e);
			else if (coloringPage == WPAccessories)
				AccessoryTintChange(sender, e);
		}

		#endregion

		#region Colour mechanism

		/// <summary>
		/// Starts dragging the color of a color button.
		/// </summary>
		private void HandleMouseDragStart(object sender, MouseEventArgs e)
		{
			Control control = sender as Control;
			if( control == null )
				return;

			// Dragging with the left button held carries the button's BackColor as a Color for
			// copying.
			if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				control.DoDragDrop( control.BackColor, DragDropEffects.Copy );
			}
		}

		private void HandleDragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Handle the standard drop behaviour.
		/// </summary>
		private void HandleDragDrop(object sender, DragEventArgs e)
		{
			// Only a Color payload is accepted. The target's tied radio is checked before the
			// color is set, so, if the panel raises ColorValueChanged, OnWPColorValueChanged
			// writes the color into that button's slot.
			if( e.Data.GetDataPresent( typeof(System.Drawing.Color) ) )
			{
				Control senderControl = sender as Control;
				RadioButton buttonSent = senderControl.Tag as RadioButton;
				if( buttonSent != null )
				{
					buttonSent.Checked = true;
					wpColorPanel.SelectedColor = (System.Drawing.Color)e.Data.GetData( typeof(System.Drawing.Color) );
				}
			}
		}

		private void HandleColorChange(object sender, System.EventArgs e)
		{
			Control control = sender as Control;

			// A click only selects the button's tint slot; the color changes when the panel's
			// value changes.
			RadioButton button = control.Tag as RadioButton;
			if( button != null )
			{
				button.Checked = true;
			}
		}
		#endregion
	}
}

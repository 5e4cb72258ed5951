using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Templates;
using System.Windows.Forms.Design;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Drop-down type editor for selecting a model part.
	/// </summary>
	public class PartSelectorTypeEditor : UITypeEditor
	{
		// in-place UI
		IWindowsFormsEditorService wfes = null;
		PartSelectorControl psc;

		/// <summary>
		/// PartSelector Type Editor
		/// </summary>
		public PartSelectorTypeEditor()
		{
		}
		/// <summary>
		/// Retrieves the editing style of the Edit method. If the method is not
		/// supported, this method will return None.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Edits the value of the specified object using the editor style indicated by the GetEditStyle method.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object oValue)
		{
			// Without a context, a provider, an instance or a value there is nothing to edit, so
			// the value comes back unchanged.
			if (context == null || provider == null || context.Instance == null || oValue == null)
			{
				return oValue;
			}

			// Uses the IWindowsFormsEditorService to display a 
			// drop-down UI in the Properties window.
			wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (wfes == null)
				return oValue;

			AttributeCollection symbolAttributes = context.PropertyDescriptor.Attributes;

			PropertyGridSurrogate originalObject = context.Instance as PropertyGridSurrogate;
			INWN2ModelPartPrefixer mpp = context.Instance as INWN2ModelPartPrefixer;
			// When several objects are selected, the instance is an array, and the first element
			// stands in for the lookup of attributes and prefixer.
			if ( originalObject == null)
			{
				Array a = context.Instance as Array;
				if (a != null && a.Length > 0)
					originalObject = a.GetValue(0) as PropertyGridSurrogate;
			}

			if (originalObject != null)
			{
				PropertyGridSurrogate pgs = originalObject;
				// Attributes are read from the wrapped object's own descriptor, because the
				// surrogate's descriptor may not carry the PartSelectorAttribute.
				PropertyDescriptor pd = pgs.GetOriginalPropertyDescriptor( context.PropertyDescriptor );
				mpp = pgs.OriginalObject as INWN2ModelPartPrefixer;
				if (pd != null) symbolAttributes = pd.Attributes;
			}

			PartSelectorAttribute psa = null;
			foreach (Attribute symbolAttribute in symbolAttributes )
			{
				PartSelectorAttribute tempPsa = symbolAttribute as PartSelectorAttribute;
				if (tempPsa != null)
				{
					psa = tempPsa;
					break;
				}
			}

			// Only properties marked with PartSelectorAttribute get the drop-down; any other
			// property keeps its value.
			if (psa == null) return oValue;

			using( psc = new PartSelectorControl() )
			{
				psc.SelectedPart = Convert.ToInt32(oValue);
				psc.ModelPartPrefix = mpp != null ? mpp.GetModelPartPrefix(psa.StringToPassToPartPrefixer) : string.Empty;
				psc.ModelPartPrefixSecondPart = psa.PrefixSecondPart;
				psc.ModelPart = psa.PartType;
				psc.UseSeparateFiles = psa.SeparateFiles;
				psc.FileFormatString = psa.FileFormatString;
				psc.PacketFormatString = psa.PacketFormatString;
				psc.PartSelected += new EventHandler(partPaletteTileSets_PartSelected);
				// A control with no parts loaded gets an empty part type, so an empty list is
				// shown.
				if (psc.PartCount == 0) // failed to load
					psc.ModelPart = string.Empty;

				// Height is ten twenty-seconds of the primary screen, using integer division: a
				// 1080-pixel screen gives 1080/22 = 49, times 10 = 490.
				psc.Size = new System.Drawing.Size(600, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 22 * 10);
				wfes.DropDownControl(psc); //drops down control

				// The result is converted back to the incoming value's type, so a property of a
				// non-int numeric type gets the same type back.
				return Convert.ChangeType(psc.SelectedPart, oValue.GetType());
			}
		}

		private void partPaletteTileSets_PartSelected(object sender, EventArgs e)
		{
			// Picking a part closes the drop-down, and DropDownControl then returns to EditValue.
			wfes.CloseDropDown();
		}


		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{

			ListView lv = sender as ListView;
			if (lv.SelectedItems.Count > 0)
				lv.EnsureVisible(lv.SelectedIndices[0]);
		}
	}
}

/*
 * A property-grid drop-down editor for blueprint resource values. It takes the object type from
 * the first BlueprintResourceAttribute on the edited property, or on the original property behind
 * a PropertyGridSurrogate, and uses Creature when there is none. It then shows a
 * BlueprintResourceEntryEditControl, closes the drop-down when a resource is selected, writes the
 * chosen resource into the property and returns it.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using NWN2Toolset.NWN2.Data;
using OEIShared.IO;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI
{
	public class BlueprintResourceEntryUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Set on each EditValue call so OnResourceSelected can close the drop-down that is open.
		/// </summary>
		private IWindowsFormsEditorService m_pEditorService = null;

		public BlueprintResourceEntryUITypeEditor()
		{
		}

		// Determines the Style of editor we must use
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object oValue)
		{
			// Without a context, provider or instance there is nothing to edit, so the value is
			// returned unchanged.
			if(context == null || provider == null || context.Instance == null)
			{
				return oValue;
			}

			m_pEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if(m_pEditorService == null)
			{
				return oValue;
			}

			//look for this object's object type
			NWN2ObjectType eObjectType = NWN2ObjectType.Creature;
			AttributeCollection pAttributes = context.PropertyDescriptor.Attributes;
			PropertyGridSurrogate pSurrogate = context.Instance as PropertyGridSurrogate;
			if(pSurrogate == null)
			{
				// When several objects are selected the instance is an array, and only its first
				// element's surrogate is consulted.
				Array pArray = context.Instance as Array;
				if(pArray != null && pArray.Length > 0)
				{
					pSurrogate = pArray.GetValue(0) as PropertyGridSurrogate;
				}
			}
			if(pSurrogate != null)
			{
				PropertyDescriptor pOriginalDescriptor = pSurrogate.GetOriginalPropertyDescriptor(context.PropertyDescriptor);
				if(pOriginalDescriptor != null)
				{
					pAttributes = pOriginalDescriptor.Attributes;
				}
			}
			foreach(Attribute oAttrib in pAttributes)
			{
				BlueprintResourceAttribute pResourceAttribute = oAttrib as BlueprintResourceAttribute;
				if(pResourceAttribute != null)
				{
					eObjectType = pResourceAttribute.ObjectType;
					break;
				}
			}

			BlueprintResourceEntryEditControl pEditControl = new BlueprintResourceEntryEditControl();
			pEditControl.ResourceSelected += new EventHandler(OnResourceSelected);
			pEditControl.ObjectType = eObjectType;
			pEditControl.Resource = oValue as IResourceEntry;

			// Blocks until the drop-down closes, either through OnResourceSelected or by the user
			// dismissing it.
			m_pEditorService.DropDownControl(pEditControl);

			IResourceEntry pNewValue = pEditControl.Resource;
			// The property is set on the instance directly, even when the resource didn't change.
			context.PropertyDescriptor.SetValue(context.Instance, pNewValue);

			pEditControl.Dispose();

			return pNewValue;
		}

		void OnResourceSelected(object sender, EventArgs e)
		{
			m_pEditorService.CloseDropDown();
		}

	}

}

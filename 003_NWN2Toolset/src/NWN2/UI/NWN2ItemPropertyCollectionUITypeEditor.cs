/*
 * Opens a modal item-property dialog from a property grid to edit an NWN2ItemPropertyCollection.
 * It passes the dialog the owning item template's base item type. The dialog edits a serialization
 * clone, so the original collection stays untouched unless the user confirms with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using OEIShared.Utils;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ItemPropertyCollectionUITypeEditor : UITypeEditor
	{
		private IWindowsFormsEditorService m_EditorService;

		public NWN2ItemPropertyCollectionUITypeEditor()
		{}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// A missing context, provider or instance leaves the value unchanged.
			if(context == null || provider == null || context.Instance == null)
				return value;

			m_EditorService = (IWindowsFormsEditorService) provider.GetService( typeof(IWindowsFormsEditorService) );
			if(m_EditorService == null)
				return value;

			if(!(value is NWN2ItemPropertyCollection))
				return value;

			// The template supplies BaseItem. A grid may instead show a PropertyGridSurrogate,
			// whose OriginalObject is unwrapped.
			NWN2ItemTemplate Template = context.Instance as NWN2ItemTemplate;
			if(Template == null)
			{
				if(context.Instance is PropertyGridSurrogate)
					Template = (context.Instance as PropertyGridSurrogate).OriginalObject as NWN2ItemTemplate;
				
				if(Template == null)
					return value;
			}

			NWN2ItemPropertyEditor ItemPropEditor = new NWN2ItemPropertyEditor();
			// A clone, so that cancelling discards every edit.
			ItemPropEditor.Properties = CommonUtils.SerializationClone(value) as NWN2ItemPropertyCollection;
			ItemPropEditor.BaseItemType = Template.BaseItem;

			// Only OK replaces the value with the edited clone; any other result returns the
			// original collection.
			if( m_EditorService.ShowDialog(ItemPropEditor) == DialogResult.OK)
			{
				return ItemPropEditor.Properties;
			}

			return value;
		}
	}
}

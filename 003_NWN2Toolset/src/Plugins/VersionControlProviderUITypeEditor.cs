/*
 * Provides a drop-down editor that lets a property grid pick a version-control plugin. EditValue
 * fills a VersionControlProviderEditControl with the current value and waits in DropDownControl
 * until the drop-down closes, then returns the control's selected provider. Picking a provider
 * raises ProviderSelected, which closes the drop-down through the editor service stored in a
 * field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NWN2Toolset.Plugins
{
	public class VersionControlProviderUITypeEditor : UITypeEditor
	{
		private IWindowsFormsEditorService m_editorService;

		public VersionControlProviderUITypeEditor()
			: base()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object oValue)
		{
			// Without a context, instance, provider or editor service, the original value is
			// returned unchanged.
			if (context == null || provider == null || context.Instance == null)
			{
				return oValue;
			}
			m_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (m_editorService == null)
			{
				return oValue;
			}
			VersionControlProviderEditControl cVCProvider = new VersionControlProviderEditControl();
			cVCProvider.ProviderSelected += new EventHandler(OnProviderSelected);
			cVCProvider.SelectedProvider = oValue as INWN2VersionControlPlugin;
			m_editorService.DropDownControl(cVCProvider);
			return cVCProvider.SelectedProvider;
		}

		private void OnProviderSelected(object sender, EventArgs e)
		{
			m_editorService.CloseDropDown();
		}
	}
}

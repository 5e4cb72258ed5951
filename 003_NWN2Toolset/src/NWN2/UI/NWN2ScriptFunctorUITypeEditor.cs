/*
 * Property-grid editor that opens a modal script functor dialog, but only for values whose runtime
 * type is exactly NWN2ScriptFunctor. A subclass or any other type comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ScriptFunctorUITypeEditor : System.Drawing.Design.UITypeEditor
	{
        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
            if (!(value.GetType() == typeof(NWN2ScriptFunctor)))
            return value;
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc != null)
            {
                NWN2ScriptFunctorDialog x = new NWN2ScriptFunctorDialog();
                x.ScriptFunctor = value as NWN2ScriptFunctor;
                edSvc.ShowDialog(x);
                // The dialog's result code is not checked: the functor held by the dialog is
                // returned whichever way it was closed.
                return x.ScriptFunctor;
            }
            return base.EditValue(context, provider, value);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}

}

/*
 * Property-grid editor that shows an edit control for an NWN2SkillCollection in a 300 by 500
 * drop-down. It returns the value unchanged when the context, provider, instance or editor service
 * is missing, or when the value is of another type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using NWN2Toolset.NWN2.Data.Templates;

namespace NWN2Toolset.NWN2.UI
{
    public class NWN2SkillCollectionUITypeEditor : UITypeEditor
    {
        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

        public NWN2SkillCollectionUITypeEditor()
        { 
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if ((context == null) || (provider == null) || (context.Instance == null))
                return value;

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            
            if (edSvc == null)
                return value;

            if (!(value is NWN2SkillCollection))
                return value;

            NWN2SkillCollectionEditControl skillEdit = new NWN2SkillCollectionEditControl();
            skillEdit.Size = new System.Drawing.Size(300, 500);
            // The control gets the collection object itself and no copy of it.
            skillEdit.Skills = value as NWN2SkillCollection;
            edSvc.DropDownControl(skillEdit);
            
            // The same reference comes back, so any edit has to happen on the passed collection.
            return value;
        }
    }
}

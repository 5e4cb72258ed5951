/*
 * Property-grid editor that shows a faction picker in a drop-down under the property and returns
 * the chosen faction number in the property's own type. EditValue reads the current value as an
 * unsigned integer and shows the picker seeded with it. It then blocks in DropDownControl until
 * the picker raises FactionSelected, whose handler closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2FactionUITypeEditor : System.Drawing.Design.UITypeEditor
	{
        /// <summary>
        /// Kept in a field so factionControl_FactionSelected can close the drop-down that the
        /// latest EditValue call opened.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        public NWN2FactionUITypeEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
            return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            uint originalFaction = 0;
            try
            {
                // A value that cannot convert leaves originalFaction at 0.
                originalFaction = Convert.ToUInt32(value);
            }
            catch (Exception)
            {

            }
            if (edSvc != null)
            {
                NWN2FactionEditControl factionControl = new NWN2FactionEditControl();
                factionControl.FactionSelected += new EventHandler(factionControl_FactionSelected);
                factionControl.SelectedFaction = originalFaction;
                edSvc.DropDownControl(factionControl);
                // Converting back to the property's declared type means a property typed, for
                // example, int still receives an int rather than the picker's uint.
                object returnObj = Convert.ChangeType(factionControl.SelectedFaction, context.PropertyDescriptor.PropertyType); 
                
                return returnObj;
            }
            return base.EditValue (context, provider, value);
		}

        private void factionControl_FactionSelected(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.ConversationData;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Drop-down property-grid editor that lets the user pick a quest and entry for an
	/// NWN2QuestTuple.
	/// </summary>
	public class NWN2QuestTupleUITypeEditor : UITypeEditor
	{
		IWindowsFormsEditorService m_EditorService;

		public NWN2QuestTupleUITypeEditor()
		{}


		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any value that is not exactly an NWN2QuestTuple, subclasses included, is returned
			// unchanged; a null value would throw here.
			if( value.GetType() != typeof(NWN2QuestTuple) )
				return value;

			m_EditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (m_EditorService != null)
			{
				NWN2QuestTupleEditor	editor = new NWN2QuestTupleEditor();

				// The editor works on a serialized copy so the original tuple is left untouched
				// unless the grid accepts the returned value.
				editor.Quest = CommonUtils.SerializationClone(value) as NWN2QuestTuple;
				// set initial size - when drop down closes original size is restored.
				editor.Size = new Size( 300, 300 );

				// Bind our event
				editor.listViewQuest.ItemActivate	+= new EventHandler(OnItemActivated);
				// Activating an item in either list closes the drop-down, which lets the
				// DropDownControl call below return.
				editor.listViewEntry.ItemActivate	+= new EventHandler(OnItemActivated);

				// This will display our control as a dropdown.
				m_EditorService.DropDownControl(editor);
				// When the DropDown control is closed this function will continue 
				// from this point.
				return editor.Quest;
			}
			return base.EditValue(context, provider, value);
		}

		void OnItemActivated(object sender, EventArgs e)
		{
			// close the drop down on double click
			m_EditorService.CloseDropDown();
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

	}
}

/*
 * Opens a modal dialog from a property grid to edit a game area's creature cache, held as a
 * ResourceEntryCollection. EditValue finds the area behind the grid's selection and copies its
 * cache entries into an NWN2CreatureCacheEditor. It shows that editor through the grid's editor
 * service and writes the edited collection back to the area only when the dialog closes with OK.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.UI;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2CreatureCacheUITypeEditor : System.Drawing.Design.UITypeEditor
	{
		//Use this service to show the modal editor dialog
		private IWindowsFormsEditorService m_EditorService;
		
		public NWN2CreatureCacheUITypeEditor()
		{}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the grid show an ellipsis button, and clicking it calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		//This method gets called when the UI for this control should get brought up.
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,System.IServiceProvider provider,object oValue)
		{
			if( context == null || provider == null || context.Instance == null )
			{
				return oValue;
			}

			//Get an instance of IWindowsFormsEditorService.
			m_EditorService = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService) );
			if( m_EditorService == null )
			{
				return oValue;
			}
			
			if( typeof(ResourceEntryCollection) != oValue.GetType() )
			{
				return oValue;
			}

			// The selected object can be a PropertyGridSurrogate, or an array of them when several
			// objects are selected (only the first is used), or the area itself.
			PropertyGridSurrogate surrogate = context.Instance as PropertyGridSurrogate;
			if( surrogate == null )
			{
				System.Array list = context.Instance as System.Array;
				if( list != null && list.Length > 0 )
				{
					surrogate = list.GetValue(0) as PropertyGridSurrogate;
				}
			}

			NWN2GameArea gameArea = null;
			if( surrogate != null )
			{
				gameArea = surrogate.OriginalObject as NWN2GameArea;
			}

			if( gameArea == null )
			{
				gameArea = context.Instance as NWN2GameArea;
			}

			if( gameArea == null )
			{
				return oValue;
			}

			NWN2CreatureCacheEditor cacheEditor = new NWN2CreatureCacheEditor();

			// The cache is not touched until OK; up to then its entries are only added to the
			// editor's collection.
			foreach( IResourceEntry resEntry in gameArea.CreatureCache )
			{
				cacheEditor.Collection.Add( resEntry );
			}

			m_EditorService.ShowDialog( cacheEditor );


			if ( cacheEditor.DialogResult == DialogResult.OK )
			{
				// The editor's collection itself becomes the new cache, and the value read back
				// from the area goes to the grid.
				gameArea.CreatureCache = cacheEditor.Collection;
				return gameArea.CreatureCache;
			}
			else
			{
				return oValue;
			}
		}

	}
}

/*
 * Shows a drop-down property editor for script resource references. EditValue takes the resource
 * type from a ResourceEntryAttribute on the property, reading the original property when the grid
 * shows a PropertyGridSurrogate. It lists every resource of that type in a
 * ScriptResourceEntryEditControl. When ResourceEntryUITypeEditor has mappings for the type, it
 * also adds a previewer and an Open button. Picking an entry raises ResourceSelected, which closes
 * the drop-down; the chosen entry is then set on the property and returned.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.UI;

namespace NWN2Toolset.NWN2.UI
{
	public class ScriptResourceEntryUITypeEditor : UITypeEditor
	{
		//Use this service to close the dropdown
		private IWindowsFormsEditorService m_EditorService;

		/// <summary>
		/// Set only when an open delegate is mapped for the type; OpenClick calls it with the
		/// current selection.
		/// </summary>
		private ResourceEntryUITypeEditor.OpenResourceDelegate m_OpenResourceFunction;

		public ScriptResourceEntryUITypeEditor()
		{ }
		

		//This method gets called when the UI for this control should get brought up.
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object oValue)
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

			// Stays 0 when no ResourceEntryAttribute is found, and FindEntriesByType is then
			// called with 0.
			ushort type = 0;
			AttributeCollection attrs = context.PropertyDescriptor.Attributes;

			PropertyGridSurrogate surrogate = context.Instance as PropertyGridSurrogate;
			if( surrogate == null )
			{
				System.Array oInstances = context.Instance as System.Array;
				if( oInstances != null && oInstances.Length > 0 )
				{
					surrogate = oInstances.GetValue(0) as PropertyGridSurrogate;
				}
			}

			if( surrogate != null )
			{
				PropertyDescriptor pd;

				// The original property's attributes are used when the surrogate can map back to
				// it; otherwise the grid's own descriptor is kept.
				pd = surrogate.GetOriginalPropertyDescriptor(context.PropertyDescriptor);
				if (null != pd)
				{
					attrs = pd.Attributes;
				}
			}


			foreach ( Attribute a in attrs )
			{
				ResourceEntryAttribute resAttr = a as ResourceEntryAttribute;
				if( resAttr != null )
				{
					type = BWResourceTypes.GetResourceType( resAttr.Extension );
					// The first matching attribute decides the type.
					break;
				}
			}
			rsrcEditor = new ScriptResourceEntryEditControl();
			rsrcEditor.ResourceSelected += new EventHandler( rsrcEditor_ResourceSelected );
			rsrcEditor.Items = ResourceManager.Instance.FindEntriesByType(type);
			rsrcEditor.SelectedResource = oValue as IResourceEntry;
						
			//create the IResourcePreviewer
			if( ResourceEntryUITypeEditor.ResourceTypeToEditorMapping.Contains( type ) )
			{
				Type editor_type = ResourceEntryUITypeEditor.ResourceTypeToEditorMapping[ type ] as Type;
				if( editor_type != null )
				{
					// A previewer type needs a public parameterless constructor; without one no
					// preview is shown.
					ConstructorInfo ctor = editor_type.GetConstructor( Type.EmptyTypes );
					if( ctor != null )
					{
						object preview = ctor.Invoke( new object[]{} );
						rsrcEditor.Previewer = preview as IResourcePreviewer;
						
						// If loading the preview throws, the preview is cleared rather than ending
						// the edit.
						try
						{
							( preview as IResourcePreviewer ).PreviewTarget = oValue as IResourceEntry;

						}
						catch (Exception)
						{
							(preview as IResourcePreviewer).PreviewTarget = null;

						}


					}
				}
			}

			// Hidden by default and shown only when an open delegate exists for the type.
			rsrcEditor.buttonOpen.Visible = false;
			if( ResourceEntryUITypeEditor.ResourceTypeToOpenDelegateMapping.Contains( type ) )
			{
				ResourceEntryUITypeEditor.OpenResourceDelegate open_delegate = ResourceEntryUITypeEditor.ResourceTypeToOpenDelegateMapping[ type ] as ResourceEntryUITypeEditor.OpenResourceDelegate;
				if( open_delegate != null )
				{
					rsrcEditor.buttonOpen.Visible = true;
					rsrcEditor.buttonOpen.Click += new EventHandler(OpenClick);
					m_OpenResourceFunction = open_delegate;
				}
			}
			

			// make sure the dropdown doesn't get larger than the total screen size for really large document trees
			rsrcEditor.Size = new System.Drawing.Size(600, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 22 * 10);

			// Blocks until the drop-down closes, whether by a selection or by the user dismissing
			// it.
			m_EditorService.DropDownControl( rsrcEditor );

			IResourceEntry selectedResource = rsrcEditor.SelectedResource as IResourceEntry;

			// The selection is written through the descriptor on the instance and also returned to
			// the grid.
			context.PropertyDescriptor.SetValue(context.Instance, selectedResource);

			rsrcEditor.Dispose();
			return selectedResource;

		}




		private void rsrcEditor_ResourceSelected( object did_double_click, EventArgs ev )
		{
			// close the dropdown
			m_EditorService.CloseDropDown();
		}




		private void rsrcEditor_ScrollIntoItemView( object o, EventArgs ev )
		{
			ListView button = o as ListView;

			if( button.SelectedItems.Count > 0 )
			{
				button.EnsureVisible( button.SelectedIndices[0] );
			}
		}




		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;

		}

		#region Open File Handling

		private ScriptResourceEntryEditControl rsrcEditor;

		private void OpenClick( object sender, EventArgs ev )
		{
			//get the button that handles opening this
			if( m_OpenResourceFunction != null )
			{
				// Uses rsrcEditor's current selection, so Open acts on the highlighted entry while
				// the drop-down is still open.
				m_OpenResourceFunction( rsrcEditor.SelectedResource );
			}
		}

		#endregion
	}
}

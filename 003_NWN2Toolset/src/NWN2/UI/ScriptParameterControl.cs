/*
 * A user control that lays out one label and one text box per script parameter in a flow panel.
 * The rows are rebuilt from scratch whenever Parameters or ParameterNames is assigned, on Load,
 * and whenever the bound collection reports an insert or remove. Typing in a box parses the text
 * by the parameter's type and writes it straight into that parameter. It then raises
 * ParameterChanged and widens or narrows the box to fit the text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Specialized;
using System.Windows.Forms;
using OEIShared.Utils;
using OEIShared.UI;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.UI
{
	public class ScriptParameterControl : System.Windows.Forms.UserControl
	{	
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Names pair with parameters by index. A parameter past the end of this list gets a label
		/// with only its type suffix.
		/// </summary>
		private StringCollection parameterNames = new StringCollection();
		private NWN2ScriptParameterCollection parameterCollection = null;

		/// <summary>
		/// Holds the generated Label controls so a rebuild can remove them from the panel.
		/// </summary>
		private ArrayList controlCollection = new ArrayList();
		/// <summary>
		/// Holds the generated TextBox controls, each tagged with its parameter.
		/// </summary>
		private ArrayList labelCollection = new ArrayList();

		/// <summary>
		/// Backing delegate for ParameterChanged, invoked from paramChanged after every edit.
		/// </summary>
		private EventHandler parameterSet;

		private OEIShared.UI.FlowPanel m_fpScriptParameterFlowPanel;

		public ScriptParameterControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptParameterControl));
			this.m_fpScriptParameterFlowPanel = new OEIShared.UI.FlowPanel();
			this.SuspendLayout();
			// 
			// m_fpScriptParameterFlowPanel
			// 
			this.m_fpScriptParameterFlowPanel.FlowDirection = OEIShared.UI.FlowPanelDirection.Left;
			resources.ApplyResources(this.m_fpScriptParameterFlowPanel, "m_fpScriptParameterFlowPanel");
			this.m_fpScriptParameterFlowPanel.Name = "m_fpScriptParameterFlowPanel";
			this.m_fpScriptParameterFlowPanel.Spacing = 2;
			// 
			// ScriptParameterControl
			// 
			this.Controls.Add(this.m_fpScriptParameterFlowPanel);
			this.Name = "ScriptParameterControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.ScriptParameterControl_Load);
			this.SizeChanged += new System.EventHandler(this.ScriptParameterControl_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public event EventHandler ParameterChanged
		{
			add
			{
				parameterSet += value;
			}
			remove
			{
				parameterSet -= value;
			}
		}

		public NWN2ScriptParameterCollection Parameters
		{
			get
			{
				return parameterCollection;
			}
			set
			{
				// Unhooks from the previous collection first, so edits to it no longer trigger
				// rebuilds here. Null is accepted.
				if (parameterCollection != null)
				{
					parameterCollection.Inserted -= new OEICollectionWithEvents.ChangeHandler( inserted );
					parameterCollection.Removed -= new OEICollectionWithEvents.ChangeHandler( removed );
				}

				parameterCollection = value;

				if (parameterCollection != null)
				{
					parameterCollection.Inserted += new OEICollectionWithEvents.ChangeHandler( inserted );
					parameterCollection.Removed += new OEICollectionWithEvents.ChangeHandler( removed );
				}

				// Rebuilds even when the same collection is assigned again.
				buildControls();
			}
		}

		public StringCollection ParameterNames
		{
			get
			{
				return parameterNames;
			}
			set
			{
				this.parameterNames = value;
				buildControls();
			}
		}

		#endregion
		#region Private Methods

		private void buildControls()
		{
			// Clears the old rows first, so a null collection leaves the control empty.
			destroyControls();
			if (parameterCollection == null)
				return;

			for (int i = 0; i < parameterCollection.Count; i++)
			{			
				NWN2ScriptParameter currParam = parameterCollection[i];
				string labelText = string.Empty;

				Label paramLabel = new Label();
				// For example, with names ["Target","Delay"] and three parameters, the third int
				// label reads " (int): ".
				if (parameterNames != null
					&& i < parameterNames.Count)
					labelText = parameterNames[i];

				switch (currParam.ParameterType)
				{
					case NWN2ScriptParameterType.Float:
						labelText += @" (float): ";
						break;
					case NWN2ScriptParameterType.Int:
						labelText += @" (int): ";
						break;
					case NWN2ScriptParameterType.String:
						labelText += @" (string): ";
						break;
					case NWN2ScriptParameterType.Object:
						labelText += @" (object): ";
						break;
					default:
						// Any other type aborts the rebuild, and rows already added for earlier
						// parameters stay in the panel.
						throw new Exception( @"Unrecognized parameter type!" );
				}
				paramLabel.Text = labelText;
				paramLabel.AutoSize = true;
				
				m_fpScriptParameterFlowPanel.Controls.Add( paramLabel );
				controlCollection.Add( paramLabel );

				TextBox paramBox = new TextBox();
                // This sets width 350 and the panel's height; the later Width = 90 replaces the
                // width.
                paramBox.Bounds = new Rectangle(paramBox.Bounds.Left, paramBox.Bounds.Top, 350, m_fpScriptParameterFlowPanel.Height);
                
                paramBox.Text = currParam.Value.ToString();
				paramBox.TextChanged += new EventHandler( paramChanged );
				// The tag is how paramChanged finds which parameter to write.
				paramBox.Tag = currParam;
				m_fpScriptParameterFlowPanel.Controls.Add( paramBox );
				labelCollection.Add( paramBox );
				paramBox.Width = 90;

			}
            // After all rows are added, the control takes on the flow panel's size.
            this.Bounds = new Rectangle(this.Bounds.Location, m_fpScriptParameterFlowPanel.Bounds.Size);

            
		}
			
		private void destroyControls()
		{
			foreach (Control cont in controlCollection)
				m_fpScriptParameterFlowPanel.Controls.Remove( cont );
			foreach (Control cont in labelCollection)
				m_fpScriptParameterFlowPanel.Controls.Remove( cont );
			
			controlCollection.Clear();
			labelCollection.Clear();
		}

		#endregion


		#region Event Handlers

		private void ScriptParameterControl_Load(object sender, System.EventArgs e)
		{
			buildControls();
		}

		private void ScriptParameterControl_SizeChanged(object sender, System.EventArgs e)
		{
            // Keeps the panel as tall as the control; its width is left unchanged.
            m_fpScriptParameterFlowPanel.Size = new Size(m_fpScriptParameterFlowPanel.Width, this.Height);
		}	

		private void inserted( OEICollectionWithEvents collection, int index, object collectionItem )
		{
			// Rebuilds every row rather than patching one; the index and item are not used.
			buildControls();
		}

		private void removed( OEICollectionWithEvents collection, int index, object collectionItem )
		{
			buildControls();
		}

		private void paramChanged( object sender, EventArgs e )
		{
			TextBox thisBox = sender as TextBox;
			NWN2ScriptParameter thisParam = thisBox.Tag as NWN2ScriptParameter;
			switch (thisParam.ParameterType)
			{
				case NWN2ScriptParameterType.Int:
					try
					{
						// Text that will not parse, such as "12a" or an empty box, stores 0 while
						// the box keeps showing the typed text.
						thisParam.ValueInt = Convert.ToInt32( thisBox.Text );
					}
					catch (Exception)
					{
						thisParam.ValueInt = 0;
					}
					break;
				case NWN2ScriptParameterType.Float:
					try
					{
						// Convert.ToSingle parses with the current culture; a failure stores 0.
						thisParam.ValueFloat = Convert.ToSingle( thisBox.Text );
					}
					catch (Exception)
					{
						thisParam.ValueFloat = 0f;
					}
					break;
				case NWN2ScriptParameterType.String:
					try
					{
						thisParam.ValueString = thisBox.Text;
					}
					catch (Exception)
					{
						thisParam.ValueString = string.Empty;
					}
					break;
				case NWN2ScriptParameterType.Object:
					try
					{
						// Object parameters are stored as their raw text.
						thisParam.ValueString = thisBox.Text;
					}
					catch (Exception)
					{
						thisParam.ValueString = string.Empty;
					}
					break;
				default:
					throw new Exception( @"Unrecognized parameter type!" );
			}
			if (parameterSet != null)
				parameterSet( this, EventArgs.Empty );

			/// Shrink or expand the contents of the parameter values.
			int nCharacterSize = 0;
			try{
        		// Any failure getting the font falls back to 8 points.
        		System.Drawing.Font font = Font.FromHdc( NWN2ToolsetMainForm.App.Handle );
				nCharacterSize =  (int) font.SizeInPoints;
			}
			catch( Exception ) // has no handle
			{
				nCharacterSize = 8;
			}

			// With 20 characters at 8 points the box is 160 wide; 5 characters give 40, which is
			// raised to the minimum of 90.
			int nWidth  = thisBox.Text.Length * nCharacterSize;
			if ( nWidth < 90 )
				nWidth = 90;
			thisBox.Width = nWidth;

		}
		#endregion
	}
}

/*
 * Shows a script resource as read-only text in a SyntaxEdit control, for code that expects an
 * IResourcePreviewer. Setting PreviewTarget reads the entry's stream into the editor's source
 * text, or clears the text for a null or missing entry. It also remembers the entry, so setting
 * the same entry again skips the reload. The Load handler makes the source read-only and, when a
 * CodeEditor instance exists, lets it set up the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using OEIShared.Utils;
using OEIShared.IO;
using QWhale.Editor;
using OEIShared.CodeEditor;
using Demeanor;

namespace NWN2Toolset.NWN2.UI
{
	public class NWN2ScriptPreviewer : System.Windows.Forms.UserControl, IResourcePreviewer
	{
		#region Member Variables
		private QWhale.Editor.SyntaxEdit rScriptPreviewer;
		private System.ComponentModel.IContainer components = null;

		//Resource Entry target
		private IResourceEntry m_target;

		#endregion

		public NWN2ScriptPreviewer()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ScriptPreviewer));
            this.rScriptPreviewer = new QWhale.Editor.SyntaxEdit(this.components);
            this.SuspendLayout();
            // 
            // rScriptPreviewer
            // 
            this.rScriptPreviewer.BackColor = System.Drawing.SystemColors.Window;
            this.rScriptPreviewer.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.rScriptPreviewer, StringEncryptor.ᐁ("ᓜᓢᓗᓝᓊᓡᒮᓍᓒᓝᒚ"));
            this.rScriptPreviewer.Name = StringEncryptor.ᐁ("ᓜᓢᓗᓝᓊᓡᒮᓍᓒᓝᒚ");
            this.rScriptPreviewer.SyntaxErrorsHints = false;
            // 
            // NWN2ScriptPreviewer
            // 
            this.Controls.Add(this.rScriptPreviewer);
            this.Name = "NWN2ScriptPreviewer";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.NWN2ScriptPreviewer_Load);
            this.ResumeLayout(false);

		}
		#endregion

		#region IResourcePreviewer implementation
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public System.Windows.Forms.UserControl PreviewControl
		{
			get
			{
				return this;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IResourceEntry PreviewTarget
		{
			set
			{				
				// In the designer nothing is loaded and m_target keeps its old value.
				if( this.DesignMode == true )
				{				
					return;
				}

				if( value != null && !(value is MissingResourceEntry) )
				{
					if( m_target != value ) // don't reload the same resource that may have been opened again
					{
						Stream ResourceStream =  value.GetStream(false);
						StreamReader textReader = new StreamReader(@ResourceStream);
						rScriptPreviewer.Source.Text = textReader.ReadToEnd();
						textReader.Close();
						// Release comes after the text is read, pairing with the GetStream call
						// above.
						value.Release();
					}
				}
				else
				{
					rScriptPreviewer.Source.Text = String.Empty;
				}
				// m_target is updated even for null, so HasTarget reports false after a clear and
				// the next real entry is loaded in full.
				m_target = value;				
				rScriptPreviewer.Invalidate();
			}
		}
		#endregion

		#region IResourcePreviewer member

		public bool HasTarget()
		{
			return m_target != null;
		}
		#endregion

		#region IResourcePreviewer Members


		public string PreviewText
		{
			get
			{
				// Reads the control's Text property, not the Source.Text that PreviewTarget fills.
				return rScriptPreviewer.Text;
			}
		}

		#endregion

        private void NWN2ScriptPreviewer_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                if (rScriptPreviewer != null)
                {
                    if (rScriptPreviewer.Source != null)
                    {
                        // The text can be viewed and scrolled but not edited.
                        rScriptPreviewer.Source.ReadOnly = true;
                    }

                    if( CodeEditor.Instance != null )
                    {
                        // The shared code editor applies its own setup to this control; when no
                        // instance exists the control keeps its defaults.
                        CodeEditor.Instance.PrepareCsEditor(rScriptPreviewer);
                    }
                }
            }
        }
	}
}

/*
 * Lets the user pick an object tag, either by typing it in a text box or by choosing it from a
 * tree list that groups tagged instances under each area of the open module. Area nodes are added
 * on load with a placeholder child, and an area's instances are read only when its node is
 * expanded and are dropped again on collapse. Double-clicking an instance stores its tag and
 * raises TagChosen, and pressing Return in the text box raises it for the typed text. OEITag is
 * pushed into the text box only after OnLoad has run. PartSelectorAttribute just carries six
 * values that are set through its constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using OEIShared.IO;
using OEIShared.UI;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.TypedCollections;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;
using NWN2Toolset.NWN2.Views;
using OEIShared.NetDisplay;
using NWN2Toolset.NWN2.NetDisplay;
using NWN2Toolset.NWN2.Views.Input;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Attribute for building the OEIPartSelector
	/// </summary>
	public class PartSelectorAttribute
		: Attribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PartSelectorAttribute( string sPartType, string sPrefixSecondPart, string sStringToPassToPartPrefixer, bool bSeparateFiles, string sFileFormatString, string sPacketFormatString )
		{
			// Each constructor argument replaces the matching field's initial value, so the field
			// defaults only matter if a field is later changed directly.
			PartType = sPartType;
			PrefixSecondPart = sPrefixSecondPart;
			StringToPassToPartPrefixer = sStringToPassToPartPrefixer;
			SeparateFiles = bSeparateFiles;
			FileFormatString = sFileFormatString;
			PacketFormatString = sPacketFormatString;
		}

		public string PartType							= string.Empty;
		public string PrefixSecondPart					= string.Empty;
		public string StringToPassToPartPrefixer		= string.Empty;
		public bool SeparateFiles						= true;
		public string FileFormatString					= string.Empty;
		public string PacketFormatString				= string.Empty;
	}

	/// <summary>
	/// User Control to allow the selection of a tag from a dropdown
	/// </summary>
	public class NWN2TagEditControl
		: UserControl,
		IOEITagEditControl
	{
		/// <summary>
		/// Create a new NWN2TagEditControl
		/// </summary>
		public NWN2TagEditControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// cleanup
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlcolumn = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2TagEditControl));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlcolumn2 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn gtlcolumn3 = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_treeListTags = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.m_textBoxTag = new System.Windows.Forms.TextBox();
			this.TagPanel = new System.Windows.Forms.Panel();
			this.TagPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TagColumn
			// 
			gtlcolumn.ImageIndex = -1;
			gtlcolumn.Name = "m_TagColumn";
			resources.ApplyResources(gtlcolumn, "m_TagColumn");
			gtlcolumn.Width = 150;
			// 
			// m_NameColumn
			// 
			gtlcolumn2.ImageIndex = -1;
			gtlcolumn2.Name = "m_NameColumn";
			resources.ApplyResources(gtlcolumn2, "m_NameColumn");
			gtlcolumn2.Width = 150;
			// 
			// m_AreaColumn
			// 
			gtlcolumn3.ImageIndex = -1;
			gtlcolumn3.Name = "m_AreaColumn";
			resources.ApplyResources(gtlcolumn3, "m_AreaColumn");
			gtlcolumn3.Width = 150;
			// 
			// m_treeListTags
			// 
			this.m_treeListTags.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
            gtlcolumn,
            gtlcolumn2,
            gtlcolumn3});
			resources.ApplyResources(this.m_treeListTags, "m_treeListTags");
			this.m_treeListTags.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_treeListTags.Name = "m_treeListTags";
			this.m_treeListTags.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_treeListTags.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_treeListTags.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_treeListTags.BeforeExpand += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnBeforeExpand);
			this.m_treeListTags.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.m_treeListTags.BeforeCollapse += new GlacialComponents.Controls.GlacialTreeList.GTLEventHandler(this.OnBeforeCollapse);
			// 
			// m_textBoxTag
			// 
			resources.ApplyResources(this.m_textBoxTag, "m_textBoxTag");
			this.m_textBoxTag.Name = "m_textBoxTag";
			this.m_textBoxTag.TextChanged += new System.EventHandler(this.OnTagTextChanged);
			this.m_textBoxTag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// TagPanel
			// 
			this.TagPanel.Controls.Add(this.m_textBoxTag);
			resources.ApplyResources(this.TagPanel, "TagPanel");
			this.TagPanel.Name = "TagPanel";
			// 
			// NWN2TagEditControl
			// 
			this.Controls.Add(this.m_treeListTags);
			this.Controls.Add(this.TagPanel);
			this.Name = "NWN2TagEditControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.OnLoad);
			this.TagPanel.ResumeLayout(false);
			this.TagPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private void OnLoad(object sender, EventArgs e)
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}

			NWN2GameModule cModule = NWN2ToolsetMainForm.App.Module;

			try
			{
				m_treeListTags.BeginUpdate();
				m_treeListTags.Nodes.Clear();

				// Set directly because _isInitialized is still false here, so a value assigned to
				// OEITag before loading has not yet reached the box.
				m_textBoxTag.Text = this.OEITag;

				foreach( NWN2GameArea cArea in cModule.Areas.Values )
				{
					GTLTreeNode cTagNode = new GTLTreeNode();
					cTagNode.Tag = cArea;
					m_treeListTags.Nodes.Add( cTagNode );
					cTagNode.Collapse();
					CommonUtils.CreateSubItemsForTreeItem( cTagNode, m_treeListTags );

					cTagNode.SubItems["m_TagColumn"].Text = cArea.Name;
					// The empty child makes the area node expandable; OnBeforeExpand replaces it
					// with the area's instances.
					cTagNode.Nodes.Add( new GTLTreeNode() );
				}

				m_treeListTags.Columns["m_TagColumn"].SortDirection = GSortDirectionTypes.SortNone;
				m_treeListTags.Columns["m_TagColumn"].Sort( m_treeListTags.Nodes );
				
				// From now on, assigning OEITag also updates the text box.
				_isInitialized = true;
			}
			finally
			{
				m_treeListTags.EndUpdate();
			}
		}

		private void OnBeforeExpand(object sender, GTLEventArgs e)
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}
			try
			{
				m_treeListTags.BeginUpdate();
				// Removes the placeholder, or the children from an earlier expansion, before
				// refilling.
				e.TreeNode.Nodes.Clear();

				NWN2GameArea cArea = e.TreeNode.Tag as NWN2GameArea;
				if( cArea == null )
				{
					return;
				}
				// Records the load state so that only an area loaded by Demand here is released
				// afterwards.
				bool bLoadedPreExpand = cArea.Loaded;
				if( !cArea.Loaded )
				{
					cArea.Demand();
				}
				foreach( NWN2InstanceCollection instances in cArea.AllInstances )
				{
					foreach( INWN2Template aInstance in instances )
					{
						INWN2Instance cInstance = aInstance as INWN2Instance;
						INWN2Object cObject = aInstance as INWN2Object;

						if( FilterByType &&
							cInstance.ObjectType != (NWN2ObjectType)FilterType )
						{
							break;
						}
						
						// Instances with an empty tag are not listed.
						if( cObject.Tag != string.Empty )
						{
							GTLTreeNode cTagNode = new GTLTreeNode();
							cTagNode.Tag = cInstance;
							e.TreeNode.Nodes.Add( cTagNode );
							CommonUtils.CreateSubItemsForTreeItem( cTagNode, m_treeListTags );

							cTagNode.SubItems["m_TagColumn"].Text = cObject.Tag;
							cTagNode.SubItems["m_NameColumn"].Text = cObject.LocalizedName[BWLanguages.CurrentLanguage];
							// The third column shows the instance's template resref rather than an
							// area.
							cTagNode.SubItems["m_AreaColumn"].Text = ResourceEntry.SafeResRef(cInstance.Template).Value;
						}
					}
				}
				if( !bLoadedPreExpand )
				{
					cArea.Release();
				}

				m_treeListTags.Columns["m_TagColumn"].SortDirection = GSortDirectionTypes.SortNone;
				m_treeListTags.Columns["m_TagColumn"].Sort( m_treeListTags.Nodes );
            }
            finally
            {
                m_treeListTags.EndUpdate();
            }
        }

		private void OnBeforeCollapse(object sender, GTLEventArgs e)
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}

			try
			{
				m_treeListTags.BeginUpdate();
				// Collapsing discards the listed instances and restores the placeholder, so each
				// expansion reads the area again.
				e.TreeNode.Nodes.Clear();
				e.TreeNode.Nodes.Add( new GTLTreeNode() );
			}
			finally
			{
				m_treeListTags.EndUpdate();
			}
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}

			if( m_treeListTags.SelectedNodes.Count == 0 )
			{
				return;
			}
			// Only the first selected node is used, and area nodes hold an NWN2GameArea, so the
			// cast gives null and double-clicking an area does nothing.
			GTLTreeNode cNode = m_treeListTags.SelectedNodes[0] as GTLTreeNode;
			INWN2Instance cInstance = cNode.Tag as INWN2Instance;

			if( cInstance != null )
			{
				INWN2Object cObject = cInstance as INWN2Object;

				// The control is loaded at this point, so this assignment also updates the text
				// box.
				OEITag = cObject.Tag;

				if( TagChosen != null )
				{
					TagChosen( this, EventArgs.Empty );
				}
			}
		}

		private void OnKeyDown( object sender, KeyEventArgs e )
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}

			// Return does not change the tag; OnTagTextChanged has already copied the typed text
			// into m_strTag.
			if( e.KeyCode == Keys.Return )
			{
				if( TagChosen != null )
				{
					TagChosen( this, EventArgs.Empty );
                }
            }
        }

		private void OnTagTextChanged( object sender, EventArgs e )
		{
			if( CommonUtils.DesignMode )
			{
				return;
			}

			// Keeps the stored tag in step with typing, so OEITag returns what the user entered.
			m_strTag = m_textBoxTag.Text;
		}

		#region Public Accessors

		/// <summary>
		/// Raised when a tag has been chosen.
		/// </summary>
		public event EventHandler TagChosen;

		public string OEITag
		{
			get
			{
				return m_strTag;
			}
			set
			{
				m_strTag = value;
				// Before OnLoad the value is only stored, and OnLoad copies it into the box.
				if( _isInitialized )
				{
					m_textBoxTag.Text = value;
				}
			}
		}

		[Browsable( false )]
		public bool FilterByType
		{
			get
			{
				return m_bFilterByType;
			}
			set
			{
				m_bFilterByType = value;
			}
		}

		[Browsable( false )]
		public object FilterType
		{
			get
			{
				return m_eFilterType;
			}
			set
			{
				// The assigned object must unbox to NWN2ObjectType, otherwise this cast throws.
				m_eFilterType = (NWN2ObjectType)value;
			}
		}
		#endregion

		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_treeListTags 
			= null;
		private System.Windows.Forms.Panel TagPanel;
		private System.Windows.Forms.TextBox m_textBoxTag;
		private System.ComponentModel.IContainer components = null;
		private bool _isInitialized			= false;
		private bool m_bFilterByType		= false;
		private NWN2ObjectType m_eFilterType;
		private string m_strTag				= string.Empty;
	}
}

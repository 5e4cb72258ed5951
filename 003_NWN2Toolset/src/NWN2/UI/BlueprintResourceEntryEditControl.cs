/*
 * Shows the blueprints of one object type in a two-column tree list (localized name and resref)
 * and lets the user pick one or several. Loading the control fills the tree from the global
 * blueprint manager, filtered by ObjectType and the global, module and campaign flags. Setting any
 * of those properties after load rebuilds the tree. A selection change, a double-click and the
 * Return key each copy the selected blueprints' resources into Resource and ResourceCollection. A
 * selection change then raises SelectionChanged, a double-click raises ResourceSelected, and
 * Return raises nothing. Setting Resource before load preselects its row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO;
using OEIShared.Utils;
using OEILocalization;

namespace NWN2Toolset.NWN2.UI
{
	public class BlueprintResourceEntryEditControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// A public delegate field rather than an event. OnDoubleClick invokes it after Resource
		/// and ResourceCollection have been refreshed.
		/// </summary>
		public System.EventHandler ResourceSelected;

		public BlueprintResourceEntryEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn LocalizedNameCol = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlueprintResourceEntryEditControl));
			GlacialComponents.Controls.GlacialTreeList.GTLColumn ResRefCol = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_BlueprintTree = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.SuspendLayout();
			// 
			// LocalizedNameCol
			// 
			LocalizedNameCol.ImageIndex = -1;
			LocalizedNameCol.Name = "LocalizedNameCol";
			LocalizedNameCol.SortDirection = GlacialComponents.Controls.GTLCommon.GSortDirectionTypes.None;
			resources.ApplyResources(LocalizedNameCol, "LocalizedNameCol");
			LocalizedNameCol.Width = 200;
			// 
			// ResRefCol
			// 
			ResRefCol.ImageIndex = -1;
			ResRefCol.Name = "ResRefCol";
			resources.ApplyResources(ResRefCol, "ResRefCol");
			// 
			// m_BlueprintTree
			// 
			resources.ApplyResources(this.m_BlueprintTree, "m_BlueprintTree");
			this.m_BlueprintTree.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																												LocalizedNameCol,
																												ResRefCol});
			this.m_BlueprintTree.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_BlueprintTree.Name = "m_BlueprintTree";
			this.m_BlueprintTree.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_BlueprintTree.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_BlueprintTree.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_BlueprintTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeKeyPressed);
			this.m_BlueprintTree.SelectedIndexChanged += new GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventHandler(this.OnSelectionChanged);
			this.m_BlueprintTree.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			this.Controls.Add(this.m_BlueprintTree);
			this.Name = "BlueprintResourceEntryEditControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.OnControlLoad);
			this.ResumeLayout(false);

		}
		#endregion

		void OnControlLoad(object sender, System.EventArgs e)
		{
			// Set before the design-mode check so that later setters of ObjectType and the scope
			// flags rebuild the tree. Before Load those setters only store values, and this call
			// applies them all at once.
			m_bLoaded = true;

			if(CommonUtils.DesignMode)
				return;
			
			RepopulateTree();
		}

		private void RepopulateTree()
		{
			this.m_BlueprintTree.BeginUpdate();
			// Clearing first keeps a rebuild after a property change from duplicating rows.
			this.m_BlueprintTree.Nodes.Clear();

			// This top row has no Tag, so selecting it makes the handlers set Resource to null and
			// leave it out of ResourceCollection.
			GlacialComponents.Controls.GlacialTreeList.GTLTreeNode topNode = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();

			this.m_BlueprintTree.Nodes.Add(topNode);

			// One empty subitem per column must exist before the column-keyed lookups below can
			// set text.
			topNode.SubItems.Add("");
			topNode.SubItems.Add("");
			topNode.SubItems["LocalizedNameCol"].Text = RMManager.GetString(this.GetType(),"LocalizedNameCol");

			// Returns only blueprints of m_ObjectType from the scopes whose include flags are
			// true.
			NWN2BlueprintCollection Blueprints = NWN2Toolset.NWN2.Data.Blueprints.NWN2GlobalBlueprintManager.GetBlueprintsOfType(m_ObjectType, m_bIncludeGlobal, m_bIncludeModule, m_bIncludeCampaign);

			foreach(INWN2Blueprint blueprint in Blueprints)
			{
				GlacialComponents.Controls.GlacialTreeList.GTLTreeNode NewNode = new GlacialComponents.Controls.GlacialTreeList.GTLTreeNode();

				m_BlueprintTree.Nodes.Add(NewNode);

				NewNode.SubItems.Add("");
				NewNode.SubItems.Add("");

				INWN2Object nwObject = blueprint as INWN2Object;

				// Shows the name in the current UI language.
				NewNode.SubItems["LocalizedNameCol"].Text = nwObject.LocalizedName[BWLanguages.CurrentLanguage];

				NewNode.SubItems["ResRefCol"].Text = blueprint.Resource.ResRef.Value;

				// The Tag lets the selection handlers map a row back to its blueprint.
				NewNode.Tag = blueprint;
				// Matches by reference against the current Resource, so a row is preselected only
				// when Resource was set to that blueprint's own entry. The inner null check stops
				// a null Resource from selecting anything.
				if(blueprint.Resource == m_IResourceEntry)
				{
					if(blueprint.Resource != null)
					{
						NewNode.Selected = true;
						this.m_BlueprintTree.FocusedNode = NewNode;
					}
				}


			}

			// Sorts every root node by localized name, including the top row.
			this.m_BlueprintTree.Columns["LocalizedNameCol"].Sort(m_BlueprintTree.Nodes);

			this.m_BlueprintTree.CollapseAll();

			// Pairs with BeginUpdate above so the tree repaints once after all rows are added.
			this.m_BlueprintTree.EndUpdate();
		}

		void OnDoubleClick(object sender, EventArgs e)
		{
			if(CommonUtils.DesignMode || m_BlueprintTree.SelectedNodes.Count == 0)
				return;

			// Cleared first so the collection holds only the current selection. Callers holding
			// the object from ResourceCollection see the refill.
			m_ResourceCollection.Clear();

			// The first selected node sets Resource. For example, selecting rows A, B and C gives
			// Resource = A's entry and ResourceCollection = [A, B, C]. If the first node is the
			// top row, Resource becomes null and the collection holds only B and C.
			INWN2Blueprint blueprint = (m_BlueprintTree.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;

			if(blueprint != null)
			{
				m_IResourceEntry = blueprint.Resource;
				m_ResourceCollection.Add(m_IResourceEntry);
			}
			else
				m_IResourceEntry = null;

			if (m_BlueprintTree.SelectedNodes.Count > 1)
			{
				for (int i=1; i< m_BlueprintTree.SelectedNodes.Count; i++ )
				{
					blueprint = (m_BlueprintTree.SelectedNodes[i] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;
					if (blueprint != null)
					{
						m_ResourceCollection.Add(blueprint.Resource);
					}
				}
			}


			// Raised even when Resource ended up null because the top row was picked.
			if(ResourceSelected != null)
				ResourceSelected(this, System.EventArgs.Empty);
		}

		void OnTreeKeyPressed(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(CommonUtils.DesignMode == true)
				return;

			if(e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				// Marked handled so the tree does not also act on Return. The code then rebuilds
				// the selection like OnDoubleClick but raises no event.
				e.Handled = true;

				if(m_BlueprintTree.SelectedNodes.Count ==0)
					return;

				m_ResourceCollection.Clear();

				INWN2Blueprint blueprint = (m_BlueprintTree.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;

				if(blueprint != null)
				{
					m_IResourceEntry = blueprint.Resource;
					m_ResourceCollection.Add(m_IResourceEntry);
				}
				else
					m_IResourceEntry = null;

				if (m_BlueprintTree.SelectedNodes.Count > 1)
				{
					for (int i=1; i< m_BlueprintTree.SelectedNodes.Count; i++ )
					{
						blueprint = (m_BlueprintTree.SelectedNodes[i] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;
						if (blueprint != null)
						{
							m_ResourceCollection.Add(blueprint.Resource);
						}
					}
				}

			}
		}

		void OnSelectionChanged(object sender, GlacialComponents.Controls.GlacialTreeList.GTSelectionChangedEventArgs e)
		{
			// An empty selection returns early and leaves Resource and ResourceCollection as they
			// were.
			if(m_BlueprintTree.SelectedNodes.Count ==0)
				return;

			m_ResourceCollection.Clear();

			INWN2Blueprint blueprint = (m_BlueprintTree.SelectedNodes[0] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;

			if(blueprint != null)
			{
				m_IResourceEntry = blueprint.Resource;
				m_ResourceCollection.Add(m_IResourceEntry);
			}
			else
				m_IResourceEntry = null;

			if (m_BlueprintTree.SelectedNodes.Count > 1)
			{
				for (int i=1; i< m_BlueprintTree.SelectedNodes.Count; i++ )
				{
					blueprint = (m_BlueprintTree.SelectedNodes[i] as GlacialComponents.Controls.GlacialTreeList.GTLTreeNode).Tag as INWN2Blueprint;
					if (blueprint != null)
					{
						m_ResourceCollection.Add(blueprint.Resource);
					}
				}
			}


			// Raised only after Resource and ResourceCollection match the new selection, so
			// handlers can read them.
			if(EVENT_SelectionChanged != null)
				EVENT_SelectionChanged(this,EventArgs.Empty);
		}

		/// <summary>
		/// Event is fired when the selection changes.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			// Forwards to the private delegate EVENT_SelectionChanged, which OnSelectionChanged
			// invokes.
			add
			{
				EVENT_SelectionChanged += value;			
			}
			remove
			{
				EVENT_SelectionChanged -= value;
			}
		}
		EventHandler EVENT_SelectionChanged;

		/// <summary>
		/// The base object type that will be loaded into this control.
		/// </summary>
		public NWN2ObjectType ObjectType
		{
			get
			{
				return m_ObjectType;
			}
			set
			{
				m_ObjectType = value;
				// Before Load, or in design mode, the new type is only stored; OnControlLoad uses
				// it on first population.
				if(m_bLoaded && !CommonUtils.DesignMode)
					RepopulateTree();
			}
		}

		/// <summary>
		/// The currently selected resource, if applicable.
		/// </summary>
		[Browsable(false)]
		public IResourceEntry Resource
		{
			get
			{
				return m_IResourceEntry;
			}
			set
			{
				// Does not rebuild or reselect the tree; the value only decides which row
				// RepopulateTree preselects.
				m_IResourceEntry = value;
			}
		}

		/// <summary>
		/// Is used to support multiple select
		/// </summary>
		[Browsable(false)]
		public ResourceEntryCollection ResourceCollection
		{
			get
			{
				return m_ResourceCollection;
			}
			set
			{
				// Replaces the list that the selection handlers clear and refill.
				m_ResourceCollection = value;
			}
		}

		/// <summary>
		/// Sets/Gets whether or not to include the global blueprints
		/// </summary>
		[Browsable(false)]
		public bool ShowGlobalBlueprints
		{
			get
			{
				return m_bIncludeGlobal;
			}
			set
			{
				m_bIncludeGlobal = value;
				// Like the other scope flags, this triggers an immediate rebuild once loaded.
				if(m_bLoaded && !CommonUtils.DesignMode)
					RepopulateTree();
			}
		}

		/// <summary>
		/// Sets/Gets whether or not to include the module blueprints
		/// </summary>
		[Browsable(false)]
		public bool ShowModuleBlueprints
		{
			get
			{
				return m_bIncludeModule;
			}
			set
			{
				m_bIncludeModule = value;
				if(m_bLoaded && !CommonUtils.DesignMode)
					RepopulateTree();
			}
		}

		/// <summary>
		/// Sets/Gets whether or not to include the campaign blueprints
		/// </summary>
		[Browsable(false)]
		public bool ShowCampaignBlueprints
		{
			get
			{
				return m_bIncludeCampaign;
			}
			set
			{
				m_bIncludeCampaign = value;
				if(m_bLoaded && !CommonUtils.DesignMode)
					RepopulateTree();
			}
		}

		/// <summary>
		/// Sets whether or not the tree is multiselect
		/// </summary>
		[Browsable(true)]
		public bool MultiSelect
		{
			get
			{
				return this.m_BlueprintTree.MultiSelect;
			}
			set
			{
				// With multiselect on, the handlers put every selected blueprint's resource into
				// ResourceCollection.
				m_BlueprintTree.MultiSelect = value;
			}
		}

		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_BlueprintTree;
	

		private NWN2.Data.Templates.NWN2ObjectType m_ObjectType;
		private OEIShared.IO.IResourceEntry m_IResourceEntry = null;
		private OEIShared.IO.ResourceEntryCollection m_ResourceCollection = new OEIShared.IO.ResourceEntryCollection();
		/// <summary>
		/// All three scopes start enabled, so by default blueprints from every scope are listed.
		/// </summary>
		private bool m_bIncludeGlobal = true;
		private bool m_bIncludeCampaign = true;
		private bool m_bIncludeModule = true;
		/// <summary>
		/// Stays false until OnControlLoad, which keeps property setters from populating the tree
		/// before the control loads.
		/// </summary>
		private bool m_bLoaded = false;
	}
}

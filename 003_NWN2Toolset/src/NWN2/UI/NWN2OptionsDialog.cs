/*
 * Lets the user edit toolset preferences on a serialization clone of the global preferences
 * object, so the global one is untouched until OK is clicked. A tree lists one node per category
 * plus one child per plugin, and each node is tagged with an NWN2OptionsNodeTuple naming its
 * category and, for plugin children, the plugin. Selecting a node records the category and points
 * the property grid at that category's object. Reset restores defaults for the recorded category,
 * and OK installs the copy as the global instance and applies it. The window bounds are saved when
 * the dialog closes and restored when it opens.
 */
using OEIShared.Utils;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using OEILocalization;
using NWN2Toolset;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Options dialog for the NWN2 Toolset.
	/// </summary> 
	public class NWN2OptionsDialog : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Has DialogResult.OK and is the form's AcceptButton, so Enter also triggers it; its Click
		/// handler installs the edited copy.
		/// </summary>
		private System.Windows.Forms.Button m_okButton;
		/// <summary>
		/// Has DialogResult.Cancel and no Click handler; cancelling just drops the copy held in
		/// m_optionsPrefs.
		/// </summary>
		private System.Windows.Forms.Button m_cancelButton;

        /// <summary>
        /// Enabled after each selection unless the selected node's category is None; see
        /// m_optionsTree_AfterSelect.
        /// </summary>
        private System.Windows.Forms.Button m_ResetButton;
		private System.Windows.Forms.TreeView m_optionsTree;
		/// <summary>
		/// Edits made here go straight into whatever object is selected: a category object of
		/// m_optionsPrefs, or a plugin's own Preferences object, which is not part of the copy.
		/// </summary>
		private System.Windows.Forms.PropertyGrid m_optionsPropertyGrid;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set on every tree selection and read by the Reset handler to pick which category to
        /// reset; while it is None, Reset does nothing because the switch has no None case.
        /// </summary>
        private NWN2OptionsTypeToDisplay m_currentDisplay = NWN2OptionsTypeToDisplay.None;

        /// <summary>
        /// We always work off of a copy of the prefs. Then when we click "ok", we make the global ones equal to our local copy.
        /// </summary>
        private NWN2ToolsetPreferences m_optionsPrefs = null;
		
		public NWN2OptionsDialog()
		{
			InitializeComponent();
            InitializeTree();

            // The clone is taken after the tree is built and before any node can be selected, so
            // every grid object comes from the copy rather than the global instance.
            m_optionsPrefs = CommonUtils.SerializationClone( NWN2ToolsetPreferences.Instance ) as NWN2ToolsetPreferences;
            // The clone comes out of a serialization round trip, so the post-deserialization step
            // is run on it by hand before it is shown.
            m_optionsPrefs.RunAfterDeserialization();

            // The handler runs on OK and Cancel alike, so bounds are saved whether or not the
            // edits are kept.
            FormClosing += new FormClosingEventHandler( NWN2OptionsDialog_OnFormClosing );

            // Restore the saved window bounds.
            if( NWN2ToolsetPreferences.Instance.Windows.ContainsGenericWindowPref(this.ToString()) == true )
            {
                // Bounds are keyed by this.ToString(), the same key the closing handler writes,
                // and are stored as a Rectangle.
                this.Bounds = (Rectangle)NWN2ToolsetPreferences.Instance.Windows.GetGenericWindowPref(this.ToString());
            }

            // Called after the saved bounds are restored, so the restored position is the one that
            // gets checked.
            NWN2ToolsetMainForm.EnsureControlIsOnScreen( this );
        }

        private void NWN2OptionsDialog_OnFormClosing( object in_sender, FormClosingEventArgs in_args )
        {
            // Writes to whichever object NWN2ToolsetPreferences.Instance refers to when the form
            // closes, and that is the copy if OKButton_Click has already replaced it.
            NWN2ToolsetPreferences.Instance.Windows.SetGenericWindowPref(this.ToString(), this.Bounds);
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( NWN2OptionsDialog ) );
            this.m_optionsTree = new System.Windows.Forms.TreeView();
            this.m_optionsPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_ResetButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_optionsTree
            // 
            resources.ApplyResources( this.m_optionsTree, "m_optionsTree" );
            this.m_optionsTree.HideSelection = false;
            this.m_optionsTree.Name = "m_optionsTree";
            this.m_optionsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.m_optionsTree_AfterSelect );
            // 
            // m_optionsPropertyGrid
            // 
            resources.ApplyResources( this.m_optionsPropertyGrid, "m_optionsPropertyGrid" );
            this.m_optionsPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.m_optionsPropertyGrid.Name = "m_optionsPropertyGrid";
            // 
            // m_ResetButton
            // 
            resources.ApplyResources( this.m_ResetButton, "m_ResetButton" );
            this.m_ResetButton.Name = "m_ResetButton";
            this.m_ResetButton.Click += new System.EventHandler( this.m_ResetButton_Click );
            // 
            // m_okButton
            // 
            resources.ApplyResources( this.m_okButton, "m_okButton" );
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler( this.OKButton_Click );
            // 
            // m_cancelButton
            // 
            resources.ApplyResources( this.m_cancelButton, "m_cancelButton" );
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // NWN2OptionsDialog
            // 
            resources.ApplyResources( this, "$this" );
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.ControlBox = false;
            this.Controls.Add( this.m_cancelButton );
            this.Controls.Add( this.m_okButton );
            this.Controls.Add( this.m_ResetButton );
            this.Controls.Add( this.m_optionsPropertyGrid );
            this.Controls.Add( this.m_optionsTree );
            this.Name = "NWN2OptionsDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout( false );
		}
		#endregion
    
        /// <summary>
        /// Handles iniitializing the Option Tree
        /// </summary>
        private void InitializeTree()
        {
            #region General Options
            // Each top-level node carries a tuple with a null Tag; only the category enum tells
            // the handlers what to show.
            TreeNode generalNode = new TreeNode( RMManager.GetString( this.GetType(), "GeneralOptionsText" ) );
            generalNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.General, null );
            m_optionsTree.Nodes.Add( generalNode );
            #endregion

            #region Graphics Options
            TreeNode graphicsNode = new TreeNode( RMManager.GetString( this.GetType(), "GraphicsOptionsText" ) );
            graphicsNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Graphics, null );
            m_optionsTree.Nodes.Add( graphicsNode );
            #endregion

            #region Windows Options
            TreeNode windowsNode = new TreeNode( RMManager.GetString( this.GetType(), "WindowsOptionsText" ) );
            windowsNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Windows, null );
            m_optionsTree.Nodes.Add( windowsNode );
            #endregion

            #region Conversation Editor Options
            TreeNode conversationNode = new TreeNode( RMManager.GetString( this.GetType(), "ConversationEditorOptionsText" ) );
            conversationNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Conversation, null );
            m_optionsTree.Nodes.Add( conversationNode );
            #endregion

            #region Journal Options
            TreeNode journalNode = new TreeNode( RMManager.GetString( this.GetType(), "JournalOptionsText" ) );
            journalNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Journal, null );
            m_optionsTree.Nodes.Add( journalNode );
            #endregion

            #region Script Options
            TreeNode scriptNode = new TreeNode( RMManager.GetString( this.GetType(), "ScriptOptionsText" ) );
            scriptNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Script, null );
            m_optionsTree.Nodes.Add( scriptNode );
            #endregion

            #region VersionControl Options

            TreeNode VCNode = new TreeNode( RMManager.GetString( this.GetType(), "VersionControlOptionsText" ) );
            VCNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.VersionControl, null );
            m_optionsTree.Nodes.Add( VCNode );
            #endregion

            #region Plugin Options
            TreeNode pluginNode = new TreeNode( RMManager.GetString( this.GetType(), "PluginsOptionsText" ) );
            pluginNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Plugins, null );
            m_optionsTree.Nodes.Add( pluginNode );

            // One child per plugin, skipping verify plugins; the child's tuple carries the plugin
            // itself, while the parent Plugins node keeps a null Tag, so selecting the parent
            // shows an empty grid and Reset on it does nothing.
            foreach( NWN2Toolset.Plugins.INWN2Plugin plugin in NWN2ToolsetMainForm.PluginHost.Plugins )
            {
                if( !( plugin is NWN2Toolset.Plugins.INWN2VerifyPlugin ) )
                {
                    TreeNode pluginSubNode = new TreeNode( plugin.DisplayName );
                    pluginSubNode.Tag = new NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay.Plugins, plugin );
                    pluginNode.Nodes.Add( pluginSubNode );
                }
            }
            #endregion

            // Expanded so that plugin children are visible without clicking the Plugins node.
            m_optionsTree.ExpandAll();
        }

        /// <summary>
        /// Resets the preferences of the currently displayed category to their defaults.
        /// </summary>
        /// <param name="in_sender"></param>
        /// <param name="in_args"></param>
        private void m_ResetButton_Click( object in_sender, EventArgs in_args )
        {
            switch( m_currentDisplay )
            {
                case NWN2OptionsTypeToDisplay.General:
                    {
                        m_optionsPrefs.ResetGeneralPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.General;
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Graphics:
                    {
                        m_optionsPrefs.ResetGraphicsPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Graphics;
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Windows:
                    {
                        // We need to clear out the windowing schematics.
                        // Which forces all of the forms we know about to do the reset.
                        NWN2ToolsetPreferences.ClearWindowPreferencesOnExit = true;
                        // Windows has no grid object, so after the reset only a message is shown;
                        // the static flag above is set on the class right away, not on the copy,
                        // so it is already set even if the dialog is later cancelled.
                        m_optionsPrefs.ResetWindowPreferences();

                        MessageBox.Show(RMManager.GetString(this.GetType(), "ResetWindowingOptionsMessage" ));
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Conversation :
                    {
                        m_optionsPrefs.ResetConversationPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Conversation;
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Journal:
                    {
                        m_optionsPrefs.ResetJournalPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Journal;
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Script:
                    {
                        m_optionsPrefs.ResetScriptPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Script;
                    }
                    break;
                case NWN2OptionsTypeToDisplay.VersionControl :
                    {
                        m_optionsPrefs.ResetVersionControlPreferences();
                        m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.VersionControl;
                    }
                    break;

                case NWN2OptionsTypeToDisplay.Plugins:
                    {
                        // A node is always selected here, because m_currentDisplay only becomes
                        // Plugins inside the AfterSelect handler.
                        NWN2OptionsNodeTuple optionsTuple = m_optionsTree.SelectedNode.Tag as NWN2OptionsNodeTuple;
                        NWN2Toolset.Plugins.INWN2Plugin plugin = optionsTuple.Tag as NWN2Toolset.Plugins.INWN2Plugin;

                        if( plugin != null 
                            && plugin.Preferences != null 
                        )
                        {
                            Type prefType = plugin.Preferences.GetType();
                            // GetConstructor with Type.EmptyTypes finds only a public
                            // parameterless constructor; if there is none, the plugin's
                            // preferences are left as they are.
                            System.Reflection.ConstructorInfo constructorInfo
                                = prefType.GetConstructor( Type.EmptyTypes );

                            if( null != constructorInfo )
                            {
                                // The fresh default instance replaces the plugin's object
                                // directly, outside m_optionsPrefs, and the grid is pointed at the
                                // new object so it stops editing the old one.
                                plugin.Preferences = constructorInfo.Invoke( null );
                                m_optionsPropertyGrid.SelectedObject = plugin.Preferences;
                            }
                        }
                    }
                        break;
            }
        }
    
        /// <summary>
        /// Shows the preferences belonging to the selected tree node.
        /// </summary>
        /// <param name="in_sender"></param>
        /// <param name="in_args"></param>
        private void m_optionsTree_AfterSelect( object in_sender, TreeViewEventArgs in_args )
        {
            // Every node built in InitializeTree has a tuple Tag, so the cast is expected to
            // succeed.
            NWN2OptionsNodeTuple optionsTuple = m_optionsTree.SelectedNode.Tag as NWN2OptionsNodeTuple;

            m_currentDisplay = optionsTuple.OptionsType;
            switch ( optionsTuple.OptionsType )
            {
                case NWN2OptionsTypeToDisplay.None:
                    m_optionsPropertyGrid.SelectedObject = null;
                    break;

                case NWN2OptionsTypeToDisplay.General:
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.General;
                    break;

                case NWN2OptionsTypeToDisplay.Graphics:
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Graphics;
                    break;

                case NWN2OptionsTypeToDisplay.Conversation:
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Conversation;
                    break;

                case NWN2OptionsTypeToDisplay.Journal:
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Journal;
                    break;

                case NWN2OptionsTypeToDisplay.Script :
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.Script;
                    break;
                case NWN2OptionsTypeToDisplay.VersionControl:
                    m_optionsPropertyGrid.SelectedObject = m_optionsPrefs.VersionControl;
                    break;
                // Window preferences are never edited in the grid; the category only exists so
                // that Reset can act on it.
                case NWN2OptionsTypeToDisplay.Windows :
                    m_optionsPropertyGrid.SelectedObject = null;
                    break;
                case NWN2OptionsTypeToDisplay.Plugins:
                    {
                        // Cleared first so the parent Plugins node, whose Tag is null, shows an
                        // empty grid rather than the previous selection.
                        m_optionsPropertyGrid.SelectedObject = null;
                        NWN2Toolset.Plugins.INWN2Plugin plugin = optionsTuple.Tag as NWN2Toolset.Plugins.INWN2Plugin;

                        if( plugin != null )
                        {
                            m_optionsPropertyGrid.SelectedObject = plugin.Preferences;
                        }
                    }
                    break;
                default:
                    // better throw, this  should never happen.
                    throw new Exception( "Unhandled NWN2OptionsNodeType in NWN2OptionsDialog.m_optionsTree_Click" );
            }

            // No node is built with category None, so in practice the button is enabled after any
            // selection.
            m_ResetButton.Enabled = ! (optionsTuple.OptionsType == NWN2OptionsTypeToDisplay.None);
        }
    
        /// <summary>
        /// Makes the edited copy the active preferences and applies them.
        /// </summary>
        /// <param name="in_sender"></param>
        /// <param name="in_args"></param>
        private void OKButton_Click( object in_sender, EventArgs in_args )
        {
            // The global reference is replaced by the edited copy, which then pushes its settings
            // out through Apply.
            NWN2ToolsetPreferences.Instance = m_optionsPrefs;
            NWN2ToolsetPreferences.Instance.Apply();
        }
    }
    
    /// <summary>
    /// This tuple of sorts holds the options type associated with a tree node and an
    /// Object that can contain anything you want this options node to refer to specifically.
    /// </summary>
    public class NWN2OptionsNodeTuple
    {
        /// <summary>
        /// Used as a TreeNode.Tag; oTag is null for category nodes and holds the INWN2Plugin for
        /// plugin child nodes.
        /// </summary>
        public NWN2OptionsNodeTuple( NWN2OptionsTypeToDisplay eType, Object oTag )
        {
            m_eType = eType;
            m_oTag = oTag;
        }

        /// <summary>
        /// The options category of the node.
        /// </summary>
        public NWN2OptionsTypeToDisplay OptionsType
        {
            get { return m_eType; }
            set { m_eType = value; }
        }

        /// <summary>
        /// The object the node refers to.
        /// </summary>
        public Object Tag
        {
            get { return m_oTag; }
            set { m_oTag = value; }
        }

        private NWN2OptionsTypeToDisplay m_eType;
        private Object m_oTag;
    }
}

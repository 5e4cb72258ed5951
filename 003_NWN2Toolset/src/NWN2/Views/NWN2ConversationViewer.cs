/*
 * Hosts the editing view for one conversation model. The constructor demands the model and hooks
 * its name and connector events. A load handler then applies the stored column visibility, widths
 * and font to the tree list, refreshes the results, subscribes to preference changes and starts a
 * background word-counting thread. Dispose reverses these steps: it detaches the handlers through
 * UnSubscribeHandlers, aborts the thread and releases the model. The model is demanded only
 * outside design mode and released only when Dispose runs with disposing true.
 */
namespace NWN2Toolset.NWN2.Views
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Threading;

	using Crownwood.DotNetMagic.Controls;

	using GlacialComponents.Controls.GlacialTreeList;

	using Demeanor;

	using Microsoft.DirectX.AudioVideoPlayback;
	using NWN2Toolset.NWN2.Data.ConversationData;
	using NWN2Toolset.Plugins;

	using NWN2Toolset.NWN2.Data;
	using OEIShared.Utils;

	using OEILocalization;

	using NameChangedEventHandler = NWN2Toolset.Data.NameChangedEventHandler;

	using OEIShared.UI;
	using NWN2Toolset.NWN2.Data.Factions;
	using NWN2Toolset.NWN2.UI;
	using NWN2Toolset.NWN2.Dialogs;

	using OEIShared.IO;

	/// <summary>
	/// NWN2ConversationViewer creates the conversation editing view.
	/// </summary>
	public partial class NWN2ConversationViewer : UserControl, INWN2Viewer, IClipboardSupport
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Set true only around the programmatic selection clears in the load handler, and false at
		/// construction and right after those clears.
		/// </summary>
		private bool m_bLoading;
		// Set when the last SaveContents failed with an error.
		private bool m_bSaveFailed;
		/// <summary>
		/// The model this view edits. It is demanded in the constructor, released in Dispose(true)
		/// and then nulled, so a later Dispose skips the release.
		/// </summary>
		private NWN2GameConversation m_cConversation;
		private Crownwood.DotNetMagic.Controls.TabControl tabControl;
		private GlacialComponents.Controls.GlacialTreeList.GlacialTreeList root_GlacialTreeList;
		private Crownwood.DotNetMagic.Controls.TabPage tabPage1;
		private NWN2PropertyGrid propertyGrid;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ContextMenu treeContextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private OEIExoLocStringEditControl exoLocStringEditControl;
		public Crownwood.DotNetMagic.Controls.TabPage TabPage;
		private GTLTreeNode RootTreeNode;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem15;
		private TD.SandBar.ToolBar toolBar;
		private TD.SandBar.ButtonItem buttonItem1;
		private TD.SandBar.ButtonItem buttonItem2;
		private TD.SandBar.ButtonItem buttonItem3;
		private TD.SandBar.ButtonItem buttonItem4;
		private TD.SandBar.ButtonItem buttonItem5;
		private TD.SandBar.ButtonItem buttonItem6;
		private TD.SandBar.ButtonItem buttonItem7;
		private TD.SandBar.ButtonItem buttonItem8;
		private TD.SandBar.DropDownMenuItem columnsDropDown;
		private TD.SandBar.MenuButtonItem columnButtonItem1;
		private TD.SandBar.MenuButtonItem columnButtonItem2;
		private TD.SandBar.MenuButtonItem columnButtonItem3;
		private TD.SandBar.MenuButtonItem columnButtonItem4;
		private TD.SandBar.MenuButtonItem columnButtonItem5;
		private TD.SandBar.MenuButtonItem columnButtonItem6;
		private TD.SandBar.MenuButtonItem columnButtonItem7;
		private TD.SandBar.MenuButtonItem columnButtonItem8;
		private TD.SandBar.MenuButtonItem columnButtonItem9;
		private TD.SandBar.MenuButtonItem columnButtonItem10;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem columnMenuItem1;
		private System.Windows.Forms.MenuItem columnMenuItem2;
		private System.Windows.Forms.MenuItem columnMenuItem3;
		private TD.SandBar.ButtonItem buttonItem9;
		private TD.SandBar.ButtonItem buttonItem10;
		private NWN2ConversationLine InitialPropertyGridConversationLine;
		private TD.SandBar.ButtonItem buttonItem11;
		private TD.SandBar.ButtonItem buttonItem12;
		private bool m_bShowComments = true;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel;
		private ArrayList DraggingTreeNodes;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Runs DoWordCounting. The load handler starts it and Dispose aborts it and sets it to
		/// null.
		/// </summary>
		private Thread m_cTreeThread;
		private bool DragDropHasAddedNodeAlready;
		private NWN2ConversationConnectorCollection DraggingConnectors;
		private System.Windows.Forms.MenuItem columnMenuItem4;
		private System.Windows.Forms.MenuItem columnMenuItem5;
		private System.Windows.Forms.MenuItem columnMenuItem6;
		private System.Windows.Forms.MenuItem columnMenuItem7;
		private Crownwood.DotNetMagic.Controls.TabPage tabPage2;
		private Crownwood.DotNetMagic.Controls.TabPage tabPage3;
		private TD.SandBar.ButtonItem buttonItem13;
		private TD.SandBar.MenuButtonItem columnButtonItem11;
		private TD.SandBar.ButtonItem buttonItem14;
		private System.Windows.Forms.MenuItem columnMenuItem8;
		private TD.SandBar.ButtonItem buttonItem15;
		private System.Windows.Forms.MenuItem columnMenuItem9;
		private NWN2ScriptFunctorCollectionControl conditionsControl;
		private NWN2ScriptFunctorCollectionControl actionsControl;
		private System.Windows.Forms.MenuItem columnMenuItem10;
		private System.Windows.Forms.MenuItem columnMenuItem11;
		private System.Windows.Forms.MenuItem columnMenuItem12;
		private TD.SandBar.MenuButtonItem columnButtonItem12;
		private TD.SandBar.MenuButtonItem columnButtonItem13;
		/// <summary>
		/// Stays false until the first paint has run, so the paint handler's column snap happens on
		/// that first paint only.
		/// </summary>
		private bool m_bShowVerticalScroll;
		private System.Windows.Forms.MenuItem columnMenuItem13;
		private System.Windows.Forms.MenuItem subMenuItem1;
		private System.Windows.Forms.MenuItem subMenuItem2;
		private Crownwood.DotNetMagic.Controls.TabPage link_script_entry_picker;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox AnimTagName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListView AnimTagList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ListView m_cBranchTree;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ListView m_cLinkListView;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private bool VOCheckboxUpdating;
		private NWN2ConversationSearchDialog m_cSearchDialog;
		/// <summary>
		/// A private object created once per viewer, available as a lock target.
		/// </summary>
		private object m_cLock = new object();
		/// <summary>
		/// Created unsignaled, since the constructor argument is false.
		/// </summary>
		private ManualResetEvent m_cTreeEvent = new ManualResetEvent(false);
		/// <summary>
		/// Starts as an empty string rather than null, so string calls on it need no null check.
		/// </summary>
		private string tempPlayingSoundFileName = string.Empty;
		/// <summary>
		/// Both header readers are created with the viewer, so they exist before any sound is
		/// examined.
		/// </summary>
		private MP3Header m_cMP3Header = new MP3Header();
		private WAVHeader m_cWAVHeader = new WAVHeader();
		private Audio m_cAudio;
		private IResourceEntry m_cSoundResource;

		#region Constructor

		/// <summary>
		/// Create an NWN2ConversationViewer, which is an edit window for working with a single convo file
		/// </summary>
		/// <param name="cConversation">Pointer to the conversation model object</param>
		public NWN2ConversationViewer(NWN2GameConversation cConversation)
		{
			
			// Outside design mode, the model is stored and demanded before InitializeComponent
			// builds any control. In design mode m_cConversation stays null, which is why later
			// code guards it.
			if(!DesignMode)
			{
				m_cConversation = cConversation;
				m_cConversation.Demand();
			}

			InitializeComponent();

			// Different list backgrounds make the conditions list and the actions list easy to
			// tell apart.
			conditionsControl.ListBackColor = Color.LightGreen;
			actionsControl.ListBackColor = Color.LightPink;

			if( !DesignMode )
			{
				// These three subscriptions are hooked only after InitializeComponent has created
				// the controls. UnSubscribeHandlers detaches exactly these three handlers.
				m_cConversation.NameChanged += new NameChangedEventHandler(OnConversationNameChanged);
				m_cConversation.ConnectorAdded += new ConversationConnectorEventHandler(ConversationInstallConnector);
				m_cConversation.ConnectorRemoved += new ConversationConnectorEventHandler(ConversationDeleteConnector);

				// Cleared here so the viewer starts outside any loading phase.
				m_bLoading = false;
			}
		}

		#endregion

		#region Callbacks

		
		/// <summary>
		/// Read-only access to the model. It is null when the viewer was built in design mode or
		/// after Dispose(true).
		/// </summary>
		public NWN2GameConversation Conversation
		{
			get
			{
				return m_cConversation;
			}
		}


		/// <summary>
		/// Runs the one-time setup of the tree list, the animation lists and the selection state.
		/// The whole body sits in a try block, so a failure at any step shows a message box with
		/// the exception text and skips every later step.
		/// </summary>
		private void OnConversationPropertyChanged( object oSource, EventArgs e )
		{
			try
			{
				// Set the show/hide on every column
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓘᓞᓗᓍ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒼᓘᓞᓗᓍ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒪᓌᓝᓒᓘᓗᓜ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒪᓌᓝᓒᓘᓗᓜ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒭᓎᓕᓊᓢ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒭᓎᓕᓊᓢ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒺᓞᓎᓜᓝ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒺᓞᓎᓜᓝ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓑᓘᓠᒸᓗᓌᓎ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒼᓑᓘᓠᒸᓗᓌᓎ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓙᓎᓊᓔᓎᓛ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒼᓙᓎᓊᓔᓎᓛ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒵᓒᓜᓝᓎᓗᓎᓛ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒵᓒᓜᓝᓎᓗᓎᓛ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒷᓎᓎᓍᓜᒿᒸ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒷᓎᓎᓍᓜᒿᒸ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ"  )].Visible = (bool) NWN2ToolsetPreferences.Instance.Conversation.ColumnVisible[StringEncryptor.ᐁ(  "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ"  )];
			
				// Set the width on every column
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒪᓗᓒᓖᓊᓝᓒᓘᓗ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓘᓞᓗᓍ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒼᓘᓞᓗᓍ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒪᓌᓝᓒᓘᓗᓜ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒪᓌᓝᓒᓘᓗᓜ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒬᓘᓗᓍᓒᓝᓒᓘᓗᓜ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒬᓊᓖᓎᓛᓊᒲᓗᓏᓘ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒭᓎᓕᓊᓢ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒭᓎᓕᓊᓢ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒬᓘᓖᓖᓎᓗᓝᓎᓍ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒺᓞᓎᓜᓝ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒺᓞᓎᓜᓝ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓑᓘᓠᒸᓗᓌᓎ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒼᓑᓘᓠᒸᓗᓌᓎ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒼᓙᓎᓊᓔᓎᓛ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒼᓙᓎᓊᓔᓎᓛ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒵᓒᓜᓝᓎᓗᓎᓛ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒵᓒᓜᓝᓎᓗᓎᓛ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒷᓎᓎᓍᓜᒿᒸ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒷᓎᓎᓍᓜᒿᒸ"  )];
				this.root_GlacialTreeList.Columns[StringEncryptor.ᐁ(  "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ"  )].Width = (int) NWN2ToolsetPreferences.Instance.Conversation.ColumnWidth[StringEncryptor.ᐁ(  "ᒿᒸᒷᓎᓎᓍᓜᒽᓘᒫᓎᒻᓎᓌᓘᓛᓍᓎᓍ"  )];

				// The font is applied before ExpandAll, so the fully expanded tree is laid out
				// with the preferred font.
				this.root_GlacialTreeList.Font = NWN2ToolsetPreferences.Instance.Conversation.Font;
				this.root_GlacialTreeList.ExpandAll();

				// Runs after the columns and font are set, so the refreshed rows use the final
				// layout.
				this.RefreshResults();
				
				// subscribe for further changes
				NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged += new EventHandler(OnConversationViewerPreferencesChanged);

				// The word-counting thread starts only after the tree is configured and expanded.
				// IsBackground must be set before Start, and a background thread does not keep the
				// process alive once the foreground threads end.
				m_cTreeThread = new Thread(new ThreadStart(DoWordCounting));
				m_cTreeThread.IsBackground = true;
				m_cTreeThread.Start();

				// The cast fixes which overload receives the null, meaning no conversation line is
				// selected yet.
				InitAnimList((NWN2ConversationLine)null);
				InitAnimTypes();

				// The link picker tab begins disabled. The three lists are cleared while
				// m_bLoading is true, and the flag is restored to false straight afterwards.
				link_script_entry_picker.Enabled = false;
				m_bLoading = true;
				AnimTagList.SelectedIndices.Clear();
				m_cLinkListView.SelectedItems.Clear();
				m_cBranchTree.SelectedItems.Clear();
				m_bLoading = false;
			}
			catch (Exception ex)
			{
				// The message joins a localized resource string with the full exception text,
				// including its stack trace.
				MessageBox.Show(RMManager.GetString(
						this.GetType(),StringEncryptor.ᐁ(  "ᒮᒼᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᒷᓀᒷᒛᒬᓘᓗᓟᓎᓛᓜᓊᓝᓒᓘᓗᒿᓒᓎᓠᓎᓛᓈᒵᓘᓊᓍᓈᒶᓎᓜᓜᓊᓐᓎᒫᓘᓡ"  )) + ex.ToString());
			}
		}

		/// <summary>
		/// While m_bShowVerticalScroll is false, looks up the column index by key and passes 400 to
		/// SnapColumnToMaxWidth. The flag is then set true, so every later paint skips the snap.
		/// </summary>
		private void OnConversationViewerPaint( object sender, PaintEventArgs e )
		{
			if(!m_bShowVerticalScroll)
			{
				root_GlacialTreeList.SnapColumnToMaxWidth(root_GlacialTreeList.Columns.GetColumnIndex(StringEncryptor.ᐁ(  "ᒽᓎᓡᓝ"  )),400);
			}
			m_bShowVerticalScroll = true;
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Detaches what the constructor and the load attached.
		/// </summary>
		private void UnSubscribeHandlers()
		{
			// The preference subscription is removed even when no model exists, because the load
			// handler adds it independently of the model. Removal through a new delegate works
			// because delegate removal matches on target and method.
			NWN2ToolsetConversationPreferences.ConversationViewerPreferencesChanged -= new EventHandler(OnConversationViewerPreferencesChanged);
			// A design-mode viewer never subscribed to the model, so the null check skips the
			// model handlers.
			if( m_cConversation != null )
			{
				m_cConversation.NameChanged -= new NameChangedEventHandler(OnConversationNameChanged);
				m_cConversation.ConnectorAdded -= new ConversationConnectorEventHandler(ConversationInstallConnector);
				m_cConversation.ConnectorRemoved -= new ConversationConnectorEventHandler(ConversationDeleteConnector);
			}
		}

		/// <summary>
		/// UnSubscribeHandlers and the thread abort run on both the disposing and the finalizing
		/// paths. The model and the components are touched only when disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			UnSubscribeHandlers();

			// Nulling the field after Abort makes a repeated Dispose skip this block.
			if( m_cTreeThread != null )
			{
				m_cTreeThread.Abort();
				m_cTreeThread = null;
			}


			if( disposing )
			{
				// The component container can be null when the designer created no components.
				if(components != null)
				{
					components.Dispose();
				}

				if( m_cConversation != null )
				{
					// Balances the Demand made in the constructor. The field is nulled after the
					// release, so only one release is made even when Dispose is called twice.
					m_cConversation.Release();
				}
				m_cConversation = null;
			}
			// The base control is disposed last, after the model is released and the thread is
			// stopped.
			base.Dispose( disposing );
		}
		#endregion
	}
}

/*
 * Edits one script resource in a syntax-highlighting editor, saves and compiles it, lists compiler
 * output, and keeps a script-assist panel of functions, constants and templates. The constructor
 * loads template files and the built-in declarations parsed from the nwscript resource, caching
 * the built-ins in static lists shared by all viewers. The Load handler then fills the editor and
 * starts a background assist thread. The parser's reparse event, the search-box timer, tab changes
 * and the filter checkbox set ScriptState and signal parseRequired; the thread then walks the
 * syntax tree, replaces the user-defined entries and rebuilds the list boxes through Invoke.
 * Saving writes through the script object into a directory repository or override folder before
 * compiling, and compiler lines of the form name(line): Error ... can be double-clicked to select
 * that line here or in another script.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.ComponentModel ;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;

using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.IO;

using OEIShared.UI;
using OEIShared.IO;
using OEIShared.Utils;

using OEILocalization;

using NWN2Toolset;
using NWN2Toolset.Data;

using TD.SandBar ;

using QWhale.Editor;
using QWhale.Syntax;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// Besides the viewer and clipboard roles, GetInclude lets the editor's parser fetch included
	/// scripts by name through this control.
	/// </summary>
	public class NWN2ScriptViewer :
		UserControl,
		INWN2Viewer,
		IClipboardSupport,
		IIncludeSource
	{
		/// <summary>
		/// Node-type codes compared against ISyntaxNode.NodeType in ParseMatches: FUNCTION selects
		/// function nodes, VARIABLE and DECLARATION the nodes listed as constants.
		/// </summary>
		private const int FUNCTION = 17;
		private const int VARIABLE = 13;
		private const int DECLARATION = 9;
		/// <summary>
		/// Attribute node type whose Name holds the quoted source file name and whose Position
		/// gives where the declaration sits; Y is then used as a 0-based line index.
		/// </summary>
		private const int PARAMETER = 158;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ListBox lsSCompCommands;
		/// <summary>
		/// Recorded by SetPreviousControlFocus at the start of each RefreshList.
		/// </summary>
		private System.Windows.Forms.Control ControlFocused ;
		private System.Windows.Forms.ToolStripMenuItem tsmiCut;
		private System.Windows.Forms.ToolStripMenuItem tsmiCopy;
		private System.Windows.Forms.ToolStripMenuItem tsmiPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
		private System.Windows.Forms.ListBox lbUserTasks ;
		private System.Windows.Forms.ListBox lbUserFuncs ;
		/// <summary>
		/// Demanded in the constructor and released in Dispose; SaveAndCompile can swap it for a
		/// new script in the module's repository after releasing the old one.
		/// </summary>
		private NWN2GameScript viewedScript ;
		/// <summary>
		/// Set by the hosting code; TabPageTitle_Handler retitles it when the script is renamed and
		/// does nothing while it is null.
		/// </summary>
		public Crownwood.DotNetMagic.Controls.TabPage TabPage;
		private System.Windows.Forms.Splitter splitter1;
		private TD.SandBar.ButtonItem btCompile;
		private TD.SandBar.ToolBar tbScriptViewer;
		private System.Windows.Forms.ImageList tbImageList;
		private TD.SandBar.ButtonItem btSave;
		private TD.SandBar.ButtonItem btOpenSearch;
		private System.Windows.Forms.Panel panel;
		private SyntaxEdit editor;
		private System.Windows.Forms.Panel pAssist;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.Label lbSearch;
		private TD.SandBar.ButtonItem btScriptAssist;
		/// <summary>
		/// Last search dialog opened, kept so F3 can call FindNext on it; stays null until one of
		/// the search handlers runs.
		/// </summary>
		private NWN2EditorSearchDialog searchDialog = null ;
		/// <summary>
		/// Matches a declaration line that starts with a letter and ends in a parenthesised list
		/// with no nested parentheses and a semicolon, e.g. 'int GetFoo(object o);'.
		/// </summary>
		Regex regNWScriptFunctions = new Regex("^[a-zA-Z].*\\([^\\(\\)]*\\)\\s*;\\s*$" ) ;
		/// <summary>
		/// Matches constant lines such as 'const int FOO = 1;'.
		/// </summary>
		Regex regNWScriptConstants = new Regex("^const\\s.+=.*;" ) ;
		/// <summary>
		/// Per-viewer constant entries: built-ins copied from the static cache plus user constants
		/// found in the syntax tree; the source of the constants list.
		/// </summary>
		List<SCRIPTASSISTITEM> lProvidedComps = new List<SCRIPTASSISTITEM>() ;
		/// <summary>
		/// Shared by all viewers: built-in constants from the nwscript resource, refilled only when
		/// it or lProvidedTasks is empty.
		/// </summary>
		static List<SCRIPTASSISTITEM> lProvidedCommands = new List<SCRIPTASSISTITEM>() ;
		/// <summary>
		/// Template entries, one per .nss file in the templates directory;
		/// CreateScriptAssistItemsForFiles reads it back by the same index as its file array.
		/// </summary>
		List<SCRIPTASSISTITEM> lUserComps = new List<SCRIPTASSISTITEM>() ;
		/// <summary>
		/// Per-viewer function entries, built-in and user-defined, the source of the functions
		/// list.
		/// </summary>
		List<SCRIPTASSISTITEM> lProvidedFuncs = new List<SCRIPTASSISTITEM>() ;
		/// <summary>
		/// Shared by all viewers: built-in functions from the nwscript resource; entries are the
		/// same objects later added to each viewer's lProvidedFuncs.
		/// </summary>
		static List<SCRIPTASSISTITEM> lProvidedTasks = new List<SCRIPTASSISTITEM>() ;
		/// <summary>
		/// Filtered snapshots built by RefreshList (possibly on the assist thread) and copied into
		/// the list boxes on the UI thread; displayTasks holds functions, displayFunctions
		/// constants.
		/// </summary>
		List<object> displayTasks = new List<object>() ;
		List<object> displayFunctions = new List<object>() ;
		/// <summary>
		/// True while tabPage2, the functions tab, is selected; parse and refresh passes touch only
		/// the current tab's list unless told to do both.
		/// </summary>
		bool tabTasksSelected = true ;
		/// <summary>
		/// Maps a script name to its text split on '\r'; LoadScript(string) adds an entry once and
		/// returns early on later calls, and FetchScriptFile reads it.
		/// </summary>
		Hashtable fileLines = new Hashtable() ;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TabControl tcMisc;
		private System.Windows.Forms.TabPage tpScriptBrowser;
		private System.Windows.Forms.TabPage tpClassInfo;
		private System.Windows.Forms.ListBox errorBox;
		private System.Windows.Forms.RichTextBox classInfoText;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ContextMenuStrip cmIgnoreItem;
		private System.Windows.Forms.ToolStripMenuItem ignoreToolStripMenuItem;
		private System.Windows.Forms.CheckBox cbFilter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem contextHelp;
		private System.Windows.Forms.ToolStripMenuItem tsmiGoToDefinition;
		/// <summary>
		/// PARSE and PARSEALL request work from the assist thread, WAIT is the value the parse and
		/// refresh methods need in order to continue, EXIT ends the loop.
		/// </summary>
		private ScriptAssistState ScriptState;
		private Thread assistThread;
		/// <summary>
		/// Manual-reset: handlers set ScriptState first and then Set this, and the assist loop
		/// resets it itself; parseFinished is set once the loop has exited.
		/// </summary>
		private EventWaitHandle parseRequired = new EventWaitHandle(false, EventResetMode.ManualReset);
		private EventWaitHandle parseFinished = new EventWaitHandle(false, EventResetMode.ManualReset); 

		/// <summary>
		/// Demand here is balanced by Release in Dispose, or in SaveAndCompile when the script is
		/// replaced.
		/// </summary>
		public NWN2ScriptViewer(NWN2GameScript cScript)
		{
			viewedScript = cScript ;

			if( viewedScript != null )
			{
				viewedScript.Demand();
			}

			// Must precede LoadScript, which adds template entries to lsSCompCommands.
			InitializeComponent() ;

			tbScriptViewer.Visible = true;
			// Fills the assist lists in the constructor so they exist before the Load handler's
			// first RefreshList.
			LoadScript();
		}

		/// <summary>
		/// Does nothing in design mode. Otherwise subscribes to rename and preference events,
		/// prepares the editor, loads the text, builds the first lists and starts the assist
		/// thread; any exception is shown in a message box and the remaining setup is skipped.
		/// </summary>
		private void NWN2ScriptViewer_Load(object sender, System.EventArgs e)
		{
			if( CommonUtils.DesignMode == true )
			{
				return ;
			}

			try
			{
				if (viewedScript != null)
				{
					viewedScript.NameChanged += TabPageTitle_Handler;
				}
				NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged +=  new System.EventHandler(PreferencesChanged_Handler);
				
				OEIShared.CodeEditor.CodeEditor.Instance.PrepareCsEditor( editor ) ;
				// The editor's lexer is used as a CsParser: its TextReparsed event requests an
				// assist pass, and include files are resolved through this viewer's GetInclude.
				CsParser commandParser = editor.Lexer as CsParser;
				((SyntaxParser)commandParser).TextReparsed += new System.EventHandler(tbSearch_TextChanged);
				commandParser.IncludeSource = this ;

				if(viewedScript != null)
				{
					// A null script leaves the editor with an empty buffer.
					editor.Source.Text = viewedScript.Data ;
				}
				else
				{
					editor.Source.Text = string.Empty ;
				}

				editor.CodeCompletionEnabled = NWN2ToolsetPreferences.Instance.Script.EnableCodeCompletion ;
				commandParser.Options = SyntaxOptions.CodeCompletion;

				IResourceEntry hEntry = ResourceManager.Instance.GetEntry( new OEIResRef( "nwscript" ), BWResourceTypes.GetResourceType( "nss" ) ) ;

				System.IO.Stream source = hEntry.GetStream( false ) ;
				StreamReader myReader = new StreamReader( source ) ;

				source.Close() ;
				hEntry.Release() ;

				// Runs on the UI thread, where Control.Invoke calls the delegate directly;
				// ScriptState still holds its default WAIT, so with bRefreshAll true both display
				// lists are built.
				RefreshList(true);
				ScriptState = ScriptAssistState.WAIT;
				// Background thread, so it does not keep the process alive; its priority follows
				// whether the assist panel is shown.
				assistThread = new Thread(new ThreadStart(StartScriptAssist));
				assistThread.IsBackground = true;
				if (NWN2ToolsetPreferences.Instance.Script.ShowScriptAssist)
				{
					pAssist.Visible = true;
					btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextFulltext");
					assistThread.Priority = ThreadPriority.Normal;
				}
				else
				{
					pAssist.Visible = false;
					btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextHidden");
					assistThread.Priority = ThreadPriority.Lowest;
				}
				assistThread.Start();

				NWN2ToolsetScriptPreferences scriptPrefs = NWN2ToolsetPreferences.Instance.Script;
				editor.Font = scriptPrefs.Font;
				errorBox.Font = scriptPrefs.Font;
				classInfoText.Font = scriptPrefs.Font;
			}
			catch ( Exception hError )
			{
				MessageBox.Show( RMManager.GetString(GetType(), "CouldNotLoadScriptFile") + hError.ToString() ) ;
			}
		}

		#region Threading
		/// <summary>
		/// Assist thread loop: blocks on parseRequired, then runs one parse and refresh, for the
		/// current tab on PARSE or both lists on PARSEALL. State returns to WAIT before the work
		/// because ParseFileForFunctionsAndTasks and RefreshList return at once unless it is WAIT;
		/// a request arriving mid-pass changes the state, making them stop early, and the still-set
		/// event starts the next pass.
		/// </summary>
		private void StartScriptAssist()
		{
			Object[] o = new object[1];
			o[0] = false;
			while (ScriptState != ScriptAssistState.EXIT) 
			{
				parseRequired.WaitOne();
				// The event is manual-reset, so it is cleared here before the state is read. A Set
				// made during the pass that follows then starts another pass.
				parseRequired.Reset() ;
				if (ScriptState == ScriptAssistState.PARSE) 
				{
					ScriptState = ScriptAssistState.WAIT;
					ParseFileForFunctionsAndTasks(false);
					RefreshList(false);
				}
				else if (ScriptState == ScriptAssistState.PARSEALL) 
				{
					ScriptState = ScriptAssistState.WAIT;
					ParseFileForFunctionsAndTasks(true);
					RefreshList(true);
				}
			}
			// Reached only after ScriptState becomes EXIT; marks the thread finished and signals
			// parseFinished.
			ScriptState = ScriptAssistState.TERMINATED;
			parseFinished.Set();
		}

		/// <summary>
		/// Handler for the parser's TextReparsed event as wired in the Load handler, not for the
		/// search box; it requests a current-tab pass only while the assist panel is visible.
		/// </summary>
		private void tbSearch_TextChanged(object sender, System.EventArgs e)
		{
			if (pAssist.Visible) 
			{
				ScriptState = ScriptAssistState.PARSE;
				parseRequired.Set();
			}
		}
		#endregion

		public NWN2GameScript Script
		{
			get
			{
				return viewedScript;
			}
		}

		/// <summary>
		/// The static preferences event is left before the disposing check, so the subscription
		/// ends on either path; removing a new delegate works because delegates compare by target
		/// and method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			NWN2ToolsetScriptPreferences.ScriptViewerPreferencesChanged -= new System.EventHandler(PreferencesChanged_Handler);

			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (viewedScript != null)
				{
					// Releases the Demand taken in the constructor or in SaveAndCompile.
					viewedScript.Release();
				}
				viewedScript = null ;
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ScriptViewer));
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tbScriptViewer = new TD.SandBar.ToolBar();
			this.tbImageList = new System.Windows.Forms.ImageList(this.components);
			this.btCompile = new TD.SandBar.ButtonItem();
			this.btSave = new TD.SandBar.ButtonItem();
			this.btOpenSearch = new TD.SandBar.ButtonItem();
			this.btScriptAssist = new TD.SandBar.ButtonItem();
			this.panel = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.editor = new QWhale.Editor.SyntaxEdit(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiCut = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.contextHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiGoToDefinition = new System.Windows.Forms.ToolStripMenuItem();
			this.tcMisc = new System.Windows.Forms.TabControl();
			this.tpScriptBrowser = new System.Windows.Forms.TabPage();
			this.errorBox = new System.Windows.Forms.ListBox();
			this.tpClassInfo = new System.Windows.Forms.TabPage();
			this.classInfoText = new System.Windows.Forms.RichTextBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.pAssist = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.cbFilter = new System.Windows.Forms.CheckBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.lbUserFuncs = new System.Windows.Forms.ListBox();
			this.cmIgnoreItem = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ignoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.lbUserTasks = new System.Windows.Forms.ListBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.lsSCompCommands = new System.Windows.Forms.ListBox();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.lbSearch = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.tcMisc.SuspendLayout();
			this.tpScriptBrowser.SuspendLayout();
			this.tpClassInfo.SuspendLayout();
			this.pAssist.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.cmIgnoreItem.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// tbScriptViewer
			// 
			this.tbScriptViewer.Guid = new System.Guid("3a1c85a0-e9a1-4ccc-89d7-e25aa60e12ae");
			this.tbScriptViewer.ImageList = this.tbImageList;
			this.tbScriptViewer.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.btCompile,
            this.btSave,
            this.btOpenSearch,
            this.btScriptAssist});
			resources.ApplyResources(this.tbScriptViewer, "tbScriptViewer");
			this.tbScriptViewer.Name = "tbScriptViewer";
			this.tbScriptViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// tbImageList
			// 
			this.tbImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbImageList.ImageStream")));
			this.tbImageList.TransparentColor = System.Drawing.Color.Black;
			this.tbImageList.Images.SetKeyName(0, "");
            // 
            // btCompile
            // 
            this.btCompile.ImageIndex = 0;
			resources.ApplyResources(this.btCompile, "btCompile");
			this.btCompile.Activate += new System.EventHandler(this.OnCompileClick);
			// 
			// btSave
			// 
			this.btSave.BeginGroup = true;
			resources.ApplyResources(this.btSave, "btSave");
			this.btSave.Activate += new System.EventHandler(this.OnOpenSearchClick);
			// 
			// btOpenSearch
			// 
			resources.ApplyResources(this.btOpenSearch, "btOpenSearch");
			this.btOpenSearch.Activate += new System.EventHandler(this.OnOpenReplaceClick);
			// 
			// btScriptAssist
			// 
			this.btScriptAssist.BeginGroup = true;
			resources.ApplyResources(this.btScriptAssist, "btScriptAssist");
			this.btScriptAssist.Activate += new System.EventHandler(this.OnScriptAssistOpenCloseClick);
			// 
			// panel
			// 
			this.panel.Controls.Add(this.splitContainer1);
			this.panel.Controls.Add(this.splitter2);
			this.panel.Controls.Add(this.pAssist);
			resources.ApplyResources(this.panel, "panel");
			this.panel.Name = "panel";
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.editor);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tcMisc);
			// 
			// editor
			// 
			this.editor.BackColor = System.Drawing.SystemColors.Window;
			this.editor.Braces.BracesOptions = QWhale.Editor.BracesOptions.Highlight;
			this.editor.ContextMenuStrip = this.contextMenu;
			this.editor.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.editor, "editor");
			this.editor.Gutter.DrawLineBookmarks = true;
			this.editor.HyperText.UrlColor = System.Drawing.SystemColors.WindowText;
			this.editor.HyperText.UrlStyle = System.Drawing.FontStyle.Regular;
			this.editor.IndentOptions = QWhale.Editor.IndentOptions.AutoIndent;
			this.editor.Name = "editor";
			this.editor.Outlining.OutlineOptions = QWhale.Editor.OutlineOptions.None;
			this.editor.Selection.InActiveBackColor = System.Drawing.SystemColors.Highlight;
			this.editor.Selection.InActiveForeColor = System.Drawing.SystemColors.HighlightText;
			this.editor.Spelling.SpellColor = System.Drawing.Color.DodgerBlue;
			this.editor.SyntaxErrorsHints = false;
			this.editor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnEditorClick);
			this.editor.DoubleClick += new System.EventHandler(this.Autocomplete_DoubleClick);
			this.editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnEditorKeyUp);
			this.editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditorKeyDown);
			this.editor.Click += new System.EventHandler(this.OnEditorLeftClicked);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCut,
            this.tsmiCopy,
            this.tsmiPaste,
            this.tsmiSelectAll,
            this.toolStripMenuItem1,
            this.contextHelp,
            this.tsmiGoToDefinition});
			this.contextMenu.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			this.contextMenu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenu_Closing);
			// 
			// tsmiCut
			// 
			this.tsmiCut.Name = "tsmiCut";
			resources.ApplyResources(this.tsmiCut, "tsmiCut");
			this.tsmiCut.Click += new System.EventHandler(this.tsmiCut_Click);
			// 
			// tsmiCopy
			// 
			this.tsmiCopy.Name = "tsmiCopy";
			resources.ApplyResources(this.tsmiCopy, "tsmiCopy");
			this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
			// 
			// tsmiPaste
			// 
			this.tsmiPaste.Name = "tsmiPaste";
			resources.ApplyResources(this.tsmiPaste, "tsmiPaste");
			this.tsmiPaste.Click += new System.EventHandler(this.tsmiPaste_Click);
			// 
			// tsmiSelectAll
			// 
			this.tsmiSelectAll.Name = "tsmiSelectAll";
			resources.ApplyResources(this.tsmiSelectAll, "tsmiSelectAll");
			this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// contextHelp
			// 
			this.contextHelp.Name = "contextHelp";
			resources.ApplyResources(this.contextHelp, "contextHelp");
			this.contextHelp.Click += new System.EventHandler(this.TSMISelectNextInstance);
			// 
			// tsmiGoToDefinition
			// 
			this.tsmiGoToDefinition.Name = "tsmiGoToDefinition";
			resources.ApplyResources(this.tsmiGoToDefinition, "tsmiGoToDefinition");
			this.tsmiGoToDefinition.Click += new System.EventHandler(this.TSMISelectInstance);
			// 
			// tcMisc
			// 
			this.tcMisc.Controls.Add(this.tpScriptBrowser);
			this.tcMisc.Controls.Add(this.tpClassInfo);
			resources.ApplyResources(this.tcMisc, "tcMisc");
			this.tcMisc.Multiline = true;
			this.tcMisc.Name = "tcMisc";
			this.tcMisc.SelectedIndex = 0;
			// 
			// tpScriptBrowser
			// 
			resources.ApplyResources(this.tpScriptBrowser, "tpScriptBrowser");
			this.tpScriptBrowser.Controls.Add(this.errorBox);
			this.tpScriptBrowser.Name = "tpScriptBrowser";
			this.tpScriptBrowser.UseVisualStyleBackColor = true;
			// 
			// errorBox
			// 
			resources.ApplyResources(this.errorBox, "errorBox");
			this.errorBox.Name = "errorBox";
			this.errorBox.DoubleClick += new System.EventHandler(this.ErrorBox_DoubleClick);
			this.errorBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorBox_KeyDown);
			// 
			// tpClassInfo
			// 
			resources.ApplyResources(this.tpClassInfo, "tpClassInfo");
			this.tpClassInfo.BackColor = System.Drawing.Color.Gainsboro;
			this.tpClassInfo.Controls.Add(this.classInfoText);
			this.tpClassInfo.Name = "tpClassInfo";
			this.tpClassInfo.Click += new System.EventHandler(this.tabPage3_click);
			// 
			// classInfoText
			// 
			this.classInfoText.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.classInfoText.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.classInfoText, "classInfoText");
			this.classInfoText.Name = "classInfoText";
			this.classInfoText.ReadOnly = true;
			this.classInfoText.Text = "";
			this.classInfoText.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.OnLinkClicked);
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// pAssist
			// 
			this.pAssist.Controls.Add(this.label1);
			this.pAssist.Controls.Add(this.cbFilter);
			this.pAssist.Controls.Add(this.tabControl1);
			this.pAssist.Controls.Add(this.tbSearch);
			this.pAssist.Controls.Add(this.lbSearch);
			resources.ApplyResources(this.pAssist, "pAssist");
			this.pAssist.Name = "pAssist";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.Gray;
			this.label1.Name = "label1";
			// 
			// cbFilter
			// 
			this.cbFilter.AutoEllipsis = true;
			this.cbFilter.Checked = true;
			this.cbFilter.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.cbFilter, "cbFilter");
			this.cbFilter.Name = "cbFilter";
			this.cbFilter.UseVisualStyleBackColor = true;
			this.cbFilter.CheckedChanged += new System.EventHandler(this.onCBFilterCheckedChanged);
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Autocomplete_MouseDoubleClick);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.Transparent;
			this.tabPage2.Controls.Add(this.lbUserFuncs);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// lbUserFuncs
			// 
			this.lbUserFuncs.ContextMenuStrip = this.cmIgnoreItem;
			resources.ApplyResources(this.lbUserFuncs, "lbUserFuncs");
			this.lbUserFuncs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbUserFuncs.Name = "lbUserFuncs";
			this.lbUserFuncs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnLbUserFuncs_MouseDoubleClick);
			this.lbUserFuncs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBox_DrawItem);
			this.lbUserFuncs.SelectedIndexChanged += new System.EventHandler(this.Autocomplete_SelectedIndexChanged);
			this.lbUserFuncs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Autocomplete_KeyDown);
			// 
			// cmIgnoreItem
			// 
			this.cmIgnoreItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ignoreToolStripMenuItem});
			this.cmIgnoreItem.Name = "cmIgnoreItem";
			resources.ApplyResources(this.cmIgnoreItem, "cmIgnoreItem");
			// 
			// ignoreToolStripMenuItem
			// 
			this.ignoreToolStripMenuItem.Name = "ignoreToolStripMenuItem";
			resources.ApplyResources(this.ignoreToolStripMenuItem, "ignoreToolStripMenuItem");
			this.ignoreToolStripMenuItem.Click += new System.EventHandler(this.ignoreToolStripMenuItem_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.lbUserTasks);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// lbUserTasks
			// 
			this.lbUserTasks.CausesValidation = false;
			this.lbUserTasks.ContextMenuStrip = this.cmIgnoreItem;
			resources.ApplyResources(this.lbUserTasks, "lbUserTasks");
			this.lbUserTasks.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbUserTasks.FormattingEnabled = true;
			this.lbUserTasks.Name = "lbUserTasks";
			this.lbUserTasks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Autocomplete_MouseDoubleClick);
			this.lbUserTasks.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBox_DrawItem);
			this.lbUserTasks.SelectedIndexChanged += new System.EventHandler(this.Autocomplete_SelectedIndexChanged1);
			this.lbUserTasks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Autocomplete_KeyDown1);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.lsSCompCommands);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// lsSCompCommands
			// 
			resources.ApplyResources(this.lsSCompCommands, "lsSCompCommands");
			this.lsSCompCommands.FormattingEnabled = true;
			this.lsSCompCommands.Name = "lsSCompCommands";
			this.lsSCompCommands.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ClicktbImageList);
			// 
			// tbSearch
			// 
			resources.ApplyResources(this.tbSearch, "tbSearch");
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// lbSearch
			// 
			resources.ApplyResources(this.lbSearch, "lbSearch");
			this.lbSearch.Name = "lbSearch";
			// 
			// timer1
			// 
			this.timer1.Interval = 400;
			this.timer1.Tick += new System.EventHandler(this.OnTimerEvent);
			// 
			// NWN2ScriptViewer
			// 
			this.Controls.Add(this.panel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.tbScriptViewer);
			resources.ApplyResources(this, "$this");
			this.Name = "NWN2ScriptViewer";
			this.Load += new System.EventHandler(this.NWN2ScriptViewer_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this.panel.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.contextMenu.ResumeLayout(false);
			this.tcMisc.ResumeLayout(false);
			this.tpScriptBrowser.ResumeLayout(false);
			this.tpClassInfo.ResumeLayout(false);
			this.pAssist.ResumeLayout(false);
			this.pAssist.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.cmIgnoreItem.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reapplies fonts, assist visibility, code completion and tabs-as-spaces; unlike the
		/// toolbar toggle it leaves the assist thread's priority unchanged.
		/// </summary>
		private void PreferencesChanged_Handler(object sender, System.EventArgs e)
		{
			NWN2ToolsetScriptPreferences  scriptPrefs = NWN2ToolsetPreferences.Instance.Script;
			editor.Font = scriptPrefs.Font ;
			errorBox.Font = scriptPrefs.Font;
			classInfoText.Font = scriptPrefs.Font;

			if ( scriptPrefs.ShowScriptAssist )
			{
				pAssist.Visible = true;
				btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextFulltext");
			}
			else
			{
				pAssist.Visible = false;
				btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextHidden");
			}

			editor.CodeCompletionEnabled = scriptPrefs.EnableCodeCompletion;
			editor.Lines.UseSpaces = scriptPrefs.TabsAsSpaces;
		}

		#region INWN2Viewer Members
		public void OnViewerFocused()
		{
		}
		
		/// <summary>
		/// Except for auto-saves, version control is asked first and a refusal returns globalResult
		/// unchanged; after saving and compiling it may update globalResult. Exceptions are shown
		/// and swallowed, so the caller still gets the incoming or updated result.
		/// </summary>
		public OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult globalResult)
		{
			try
			{
				if (!bAutoSave && !NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
				{
					return globalResult;
				}

				SaveAndCompile( false ) ;

				if (!bAutoSave)
				{
					globalResult = NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, globalResult);
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show( e.ToString() );
			}

			return globalResult;
		}

		/// <summary>
		/// Returns true at once when bAttemptToSave is false. Otherwise version control and
		/// SaveAndCompile must both succeed; an exception leaves the result false. Because returns
		/// inside try still pass through finally, any true result, including the no-save case,
		/// aborts the assist thread, and a ThreadStateException from Abort is ignored.
		/// </summary>
		public bool Close(bool bAttemptToSave)
		{
			bool bReturnValue = false;

			try
			{
				if (!bAttemptToSave)
				{
					bReturnValue = true;
					return bReturnValue;
				}

				if (!NWN2ToolsetMainForm.VersionControlManager.OnResourceSaving(ViewedResource))
				{
					bReturnValue = false;
					return bReturnValue;
				}

				if (!SaveAndCompile(true))
				{
					bReturnValue = false;
					return bReturnValue;
				}

				NWN2ToolsetMainForm.VersionControlManager.OnResourceSaved(ViewedResource, OEIMessageBoxResult.OK);

				bReturnValue = true;
			}
			catch ( Exception e )
			{
				MessageBox.Show( e.ToString() ) ;
			}
			finally
			{
				if (bReturnValue == true)
				{
					try
					{
						assistThread.Abort();
						assistThread = null;
					}
					catch (ThreadStateException)
					{
					}
				}
			}

			return bReturnValue;
		}
		#endregion

		#region IOEIContentViewContainer Members

        /// <summary>
        /// The clipboard members all delegate to the editor selection; the context menu reads the
        /// Can* properties each time it opens.
        /// </summary>
        [ Browsable( false ) ]
		public bool CanCut
		{
			get
			{
				return editor.Selection.CanCut();
			}
		}

        [Browsable(false)]
		public bool CanCopy
		{
			get
			{
				return editor.Selection.CanCopy();
			}
		}

        [Browsable(false)]
		public bool CanPaste
		{
			get
			{
				return editor.Selection.CanPaste();
			}
		}

		public void Cut()
		{
			editor.Selection.Cut();
		}

		public void Copy()
		{
			editor.Selection.Copy();
		}

		public void Paste()
		{
			editor.Selection.Paste();
		}

		/// <summary>
		/// Undo association and viewed-resource identity are both the Script object.
		/// </summary>
		public object UndoAssociatedObject
		{
			get
			{
				return Script ;
			}
		}

		public object ViewedResource
		{
			get { return Script; }
		}
		#endregion

		#region IIncludeSource Members

		/// <summary>
		/// Called by the editor's parser for each include; a null or missing nss entry yields an
		/// empty string, and the entry is released even if reading throws.
		/// </summary>
		public string GetInclude(string sName)
		{
			IResourceEntry entry = ResourceManager.Instance.GetEntry( new OEIResRef( sName ), BWResourceTypes.GetResourceType( "nss" ) ) ;
			if( entry == null || entry is MissingResourceEntry )
			{
				return string.Empty ;
			}

			string data = string.Empty ;

			try
			{
				StreamReader sr = new StreamReader( entry.GetStream( false ) );
				data = sr.ReadToEnd();
				sr.Close();
			}
			finally
			{
				entry.Release();
			}

			return data ;
		}
		#endregion

		/// <summary>
		/// Copies the editor text into the script and serialises it; Modified is cleared only after
		/// serialising succeeds. A failure is shown and rethrown, and a null script is skipped
		/// silently.
		/// </summary>
		public void SaveScript()
		{
			if( viewedScript != null )
			{
				viewedScript.Data = editor.Source.Text;
				try
				{
					viewedScript.OEISerialize();
					editor.Modified = false;
				}
				catch ( Exception e )
				{
					MessageBox.Show( e.ToString() ) ;
					throw e ;
				}
			}		

		}

		private void TabPageTitle_Handler(object sender, NameChangedEventArgs e)
		{
            if ( TabPage != null )
			{
				TabPage.Title = e.NewName;
			}
		}

		/// <summary>
		/// The whole body runs through Invoke on the UI thread, so callers on any thread get the
		/// result only after it finishes. It returns false only when the target file is read-only
		/// with unsaved edits or SaveScript throws.
		/// </summary>
		public bool SaveAndCompile(bool bClosing)
		{
			bool bReturnValue = true;

			// Caret position saved here is restored after the compile output is listed.
			int iCursorIndex = editor.StorePosition( editor.Position ) ;

			this.Invoke( new MethodInvoker(
				() =>
				{
					tcMisc.SelectTab(tpScriptBrowser);
					NWN2GameModule nwn2Module = viewedScript.Module as NWN2GameModule;

					// A script outside a directory repository cannot be written in place: if
					// unmodified nothing happens; otherwise, once the user agrees, a same-named
					// script is created in the module's directory repository, added to the module
					// and used in place of the released original.
					if ( (viewedScript.Resource.Repository is DirectoryResourceRepository) == false )
					{
						if ( editor.Modified == false )
						{
							return;
						}

						// Let the user know that this script is new or from an older 
						// version so we are breaking it off
						DialogResult save_as_dlgr = MessageBox.Show( RMManager.GetString( GetType(), "OldScriptMessage"), 
							RMManager.GetString( GetType(), "OldScriptCaption" ) ,
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question ) ;

						if ( save_as_dlgr == DialogResult.No ) return;

						NWN2GameScript newScript = new NWN2GameScript(viewedScript.Name, 
							NWN2ToolsetMainForm.App.Module.Repository.DirectoryName, 
							NWN2ToolsetMainForm.App.Module.Repository ) ;

						newScript.Module = NWN2ToolsetMainForm.App.Module ;
						NWN2ToolsetMainForm.App.Module.AddResource( newScript ) ;
						viewedScript.Release() ;

						newScript.Demand() ;

						viewedScript = newScript ;
					}

					// Target folder falls back from the script's own directory repository to the
					// user override directory and then the override directory; with none, the user
					// is told and nothing is compiled.
					DirectoryResourceRepository hDirRepo = Script.Resource.Repository as DirectoryResourceRepository ;

					if( hDirRepo == null )
					{
						// Can't open a a script on readonly repository, so try to open it from the override
						hDirRepo = NWN2ResourceManager.Instance.UserOverrideDirectory;
					}

					if( hDirRepo == null )
					{
						// Can't open a a script on readonly repository, so try to open it from the override
						hDirRepo = NWN2ResourceManager.Instance.OverrideDirectory;
					}

					if( hDirRepo == null )
					{
						MessageBox.Show( RMManager.GetString( GetType(), "CannotEditWithoutUserOverride"),
							RMManager.GetString( GetType(), "CannotEditWithoutUserOverrideCaption" ),
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error ) ;
						return;
					}

					string szOverrideFolder = hDirRepo.DirectoryName ;

					// E.g. a script named foo in folder F is written and compiled as F\foo.nss.
					string szTargetFile = Path.Combine( szOverrideFolder, viewedScript.Name + ".nss") ;

					// If we have an existing file AND its read only AND we're not
					// headed to the process box just issue a warning so it can be fixed...
					if( File.Exists( szTargetFile ) == true )
					{
						FileInfo hInfo = new FileInfo( szTargetFile ) ;

						// A read-only target blocks only when there are edits to write; an
						// unmodified read-only file still goes on to compile.
						if( hInfo.IsReadOnly == true && editor.Modified == true )
						{
							errorBox.Items.Clear() ;

							errorBox.Items.Add( String.Format( RMManager.GetString( GetType(), "TargetFileIsReadOnly"),
								szTargetFile ) ) ;
							bReturnValue = false ;
							return ;
						}
					}

					try
					{
						// A read-only editor skips the save and compiles the file already on disk.
						if( editor.ReadOnly == false )
						{
							SaveScript();
						}
					}
					catch( Exception e )
					{
						OEIExceptionLogger.LogException( e ) ;
						bReturnValue = false ;
					}

					// An empty result means success; any other text is shown as a single errorBox
					// item.
					string szResult = NWN2ToolsetMainForm.Compiler.CompileFile(viewedScript.Name, szOverrideFolder) ;

					errorBox.Items.Clear() ;

					if( szResult == String.Empty )
					{
						errorBox.Items.Add( String.Format( RMManager.GetString( GetType(), "CompileCompleteNoErrors"), 
							szOverrideFolder ) ) ;
					}
					else
					{
						errorBox.Items.Add( szResult ) ;
					}

					editor.RestorePosition(iCursorIndex);
				} ) );

			return bReturnValue ;
		}

		private void OnCompileClick(object sender, System.EventArgs e)
		{
			SaveAndCompile( false ) ;
			tcMisc.SelectTab(tpScriptBrowser);
		}

		/// <summary>
		/// F7 compiles, F5 saves through SaveContents as a non-auto save and F3 repeats the last
		/// search, each only with no modifier key held.
		/// </summary>
		private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == Keys.F7 && Control.ModifierKeys == 0 )
			{
				SaveAndCompile(false);
			}
			else
			if( e.KeyCode == Keys.F5 && Control.ModifierKeys == 0 )
			{
				SaveContents(false, OEIMessageBoxResult.OK );
			}
			else
			if( (e.KeyCode == Keys.F3) && Control.ModifierKeys == 0 )
			{
				if( searchDialog != null )
				{
					searchDialog.FindNext();
				}
			}
		}

		private void OnOpenSearchClick(object sender, System.EventArgs e)
		{
			// Each click creates a new dialog seeded with the current selection; the boolean
			// differs between this and the replace handler.
			searchDialog = new NWN2EditorSearchDialog(ParentForm);
			searchDialog.ShowDialog(false, editor.Selection.SelectedText);
		}

		private void OnOpenReplaceClick(object sender, System.EventArgs e)
		{
			searchDialog = new NWN2EditorSearchDialog(ParentForm);
			searchDialog.ShowDialog(true, editor.Selection.SelectedText);
		}

		private void ErrorBox_DoubleClick(object sender, System.EventArgs e)
		{
			// Only string items are acted on, and other scripts may be opened to show the line.
			string errorString = errorBox.SelectedItem as string;
			if( errorString != null && errorString != string.Empty )
			{
				FocusOnErrorString( errorString, true ) ;
			}
		}

		private void ErrorBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter behaves like a double-click.
			if (e.KeyCode == Keys.Return) 
			{
				ErrorBox_DoubleClick(sender, e);
			}
		}

		/// <summary>
		/// Parses a compiler line with regFileinfo: group 1 is the script name, group 2 the line,
		/// e.g. 'foo(12): Error E123: ...' gives foo and 12. A name equal to this script's ResRef
		/// selects the line here; another script is opened only when bOpenOtherFiles is true.
		/// Non-matching text returns false.
		/// </summary>
		public bool FocusOnErrorString( string sError, bool bOpenOtherFiles )
		{
			Match matchFileInfo = regFileinfo.Match(sError);
			if (matchFileInfo.Success)
			{
				string scriptFileName = matchFileInfo.Groups[1].Value ;
				string lineNumberString = matchFileInfo.Groups[2].Value;

				int iLineNumber = 0 ;

				try
				{
					// Group 2 holds only digits, so parsing fails only on overflow, e.g.
					// '99999999999'; the line then stays 0.
					iLineNumber = int.Parse(lineNumberString, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				catch( Exception e )
				{
					OEIExceptionLogger.LogException( e ) ;
				}

				OEIResRef resref = new OEIResRef( scriptFileName ) ;
				if( resref.Equals( Script.Resource.ResRef ) )
				{
					// Make sure it's our script
					HighlightLine( iLineNumber ) ;
					return true ;
				}
				else if( bOpenOtherFiles == true )
				{
					return FocusOnErrorStringOtherFiles( scriptFileName, iLineNumber) ;
				}
			}

			return false ;
		}

		/// <summary>
		/// Static form that only opens a matching module script; the parsed line number is not used
		/// and campaign scripts are not searched.
		/// </summary>
		public static void ShowScriptFromErrorString( string sError )
		{
			Match matchFileInfo = regFileinfo.Match(sError);
			if (matchFileInfo.Success)
			{
				string scriptFileName = matchFileInfo.Groups[1].Value ;
				string lineNumberString = matchFileInfo.Groups[2].Value;

				try
				{
					int.Parse(lineNumberString, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				catch( Exception hError )
				{
					OEIExceptionLogger.LogException( hError ) ;
				}
				NWN2GameModule nwn2Module = NWN2ToolsetMainForm.App.Module ;
				NWN2Campaign nwn2Campaign = NWN2CampaignManager.Instance.ActiveCampaign ;
				if (nwn2Module.Scripts.ContainsCaseInsensitive(scriptFileName))
				{
					NWN2GameScript moduleScript = nwn2Module.Scripts[scriptFileName] as NWN2GameScript ;
					NWN2ToolsetMainForm.App.ShowResource(moduleScript) ;
				}
			}
		}

		/// <summary>
		/// Takes a 1-based line as in compiler output and moves to the 0-based editor line before
		/// selecting it; errors are shown, not thrown.
		/// </summary>
		public void HighlightLine(int iLine )
		{
			try
			{
				editor.Source.MoveToLine(iLine - 1);
				editor.Selection.SelectLine();
			}
			catch( Exception e )
			{
				MessageBox.Show( RMManager.GetString( GetType(), "CounldNotHighlightError") + e.ToString() ,
					                    RMManager.GetString( GetType(), "CounldNotHighlightCaption" ),
					                    MessageBoxButtons.OK,
					                    MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Searches the module scripts, then the active campaign's, then any nss resource; the
		/// first hit is shown, its viewer fetched and the line highlighted, with a bare resource
		/// wrapped in a new script bound to the module. Exceptions are shown and, like no match,
		/// give false.
		/// </summary>
		private bool FocusOnErrorStringOtherFiles(string sFile, int iLineNumber)
		{
			try
			{
				NWN2GameModule nwn2Module = NWN2ToolsetMainForm.App.Module ;
				NWN2Campaign nwn2Campaign = NWN2CampaignManager.Instance.ActiveCampaign ;
				if (nwn2Module.Scripts.ContainsCaseInsensitive(sFile))
				{
					NWN2GameScript moduleScript = nwn2Module.Scripts[sFile] as NWN2GameScript ;
					NWN2ToolsetMainForm.App.ShowResource(moduleScript) ;
					NWN2ScriptViewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource( moduleScript ) as NWN2ScriptViewer;
					viewer.HighlightLine(iLineNumber);
					return true ;
				}
				else if (nwn2Campaign != null && nwn2Campaign.Scripts.ContainsCaseInsensitive(sFile))
				{
					NWN2GameScript campScript = nwn2Campaign.Scripts[sFile] as NWN2GameScript ;
					NWN2ToolsetMainForm.App.ShowResource(campScript) ;
					NWN2ScriptViewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource( campScript ) as NWN2ScriptViewer;
					viewer.HighlightLine(iLineNumber);
					return true ;
				}

				IResourceEntry hEntry = ResourceManager.Instance.GetEntry( new OEIResRef(sFile), BWResourceTypes.GetResourceType( "nss" ) ) ;
				if( hEntry != null && !(hEntry is MissingResourceEntry) )
				{
					NWN2GameScript newScript = new NWN2GameScript( hEntry ) ;
					newScript.Module = NWN2ToolsetMainForm.App.Module ;
					NWN2ToolsetMainForm.App.ShowResource(newScript) ;
					NWN2ScriptViewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource( newScript ) as NWN2ScriptViewer;
					viewer.HighlightLine(iLineNumber);
					return true;
				}
			}
			catch( Exception e )
			{
				MessageBox.Show( RMManager.GetString( GetType(), "CouldNotFocusOtherFilesError") + e.ToString() ,
					RMManager.GetString( GetType(), "CouldNotFocusOtherFilesCaption" ),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}

			return (false);
		}

		/// <summary>
		/// Builds an entry with old cleared and files it by type: constants into lProvidedComps,
		/// functions into lProvidedFuncs, templates into lUserComps; built-in constants and
		/// functions also go to the static caches. TYPEVARIABLE has no case and only shows a
		/// message.
		/// </summary>
		public void AddScriptAssistItem(string name, bool isUserItem, string filename, SCRIPTASSISTTYPE itemType, string description, Point textPos) 
		{
			try
			{
				SCRIPTASSISTITEM item = new SCRIPTASSISTITEM();
				item.name = name;
				item.userItem = isUserItem;
				item.filename = filename;
				item.description = description;
				item.textPos = textPos;
				item.old = false;
              
				switch( itemType )
				{
					case SCRIPTASSISTTYPE.TYPECONSTANT:
						if (!isUserItem) 
						{
							lProvidedCommands.Add(item);
						}
						lProvidedComps.Add(item);
						break;
					case SCRIPTASSISTTYPE.TYPEFUNCTION:
						if (!isUserItem) 
						{
							lProvidedTasks.Add(item);
						}
						lProvidedFuncs.Add(item);
						break;
					case SCRIPTASSISTTYPE.TYPETEMPLATE:
						lUserComps.Add(item);
						break;
	                
					default:
						MessageBox.Show( RMManager.GetString( GetType(), "ScriptItemTypeOutOfBounds") );
						break;
				}
	            
			}
			catch( System.Exception e )
			{
				OEIExceptionLogger.LogException( e ) ;
			}
		}

		/// <summary>
		/// Callable from either thread; all control work goes through Invoke. It stops unless
		/// ScriptState is WAIT, so a newer request cancels it. The search is a substring match
		/// after upper-casing both sides; with cbFilter checked every entry passes, unchecked only
		/// user entries. bRefreshAll rebuilds both lists, otherwise only the selected tab's.
		/// </summary>
		public void RefreshList(bool bRefreshAll)
		{
			// Records the focused child before the lists change; done through Invoke because this
			// method also runs on the assist thread.
			this.Invoke(new RunVoidMethod(SetPreviousControlFocus));
			if (ScriptState != ScriptAssistState.WAIT) return;
			string search = tbSearch.Text.ToUpper();
			// Populate display items with all tasks or functions
			if (tabTasksSelected || bRefreshAll)
			{
				int cap = displayTasks.Capacity;
				displayTasks.Clear();
				displayTasks.Capacity = cap;
				for (int i = 0; i < lProvidedFuncs.Count; i++)
				{
					if (tbSearch.Text == string.Empty || lProvidedFuncs[i].name.ToUpper().Contains(search))
					{
						if (cbFilter.Checked || lProvidedFuncs[i].userItem) displayTasks.Add(lProvidedFuncs[i]);
					}
				} 
			}
					
			if (!tabTasksSelected || bRefreshAll) 
			{
				int cap = displayFunctions.Capacity;
				displayFunctions.Clear();
				displayFunctions.Capacity = cap;
				for (int i = 0; i < lProvidedComps.Count; i++)
				{
					if (tbSearch.Text == string.Empty || lProvidedComps[i].name.ToUpper().Contains(search))
					{
						if (cbFilter.Checked || lProvidedComps[i].userItem) displayFunctions.Add(lProvidedComps[i]);
					}
				}
			}
			// Each Invoke blocks the calling thread until the UI thread has finished the call.
			this.Invoke(new RunVoidMethod(InvokedListBoxUpdate));
			this.Invoke(new RunVoidMethod(FocusOnPreviousControl));
		}

		public void SetPreviousControlFocus() 
		{
			ControlFocused = FindFocusedChildControl(this);
		}

		/// <summary>
		/// Depth-first search over child controls for one whose Focused is true; null when nothing
		/// inside has focus.
		/// </summary>
		public Control FindFocusedChildControl(Control parent)
		{
			foreach (Control thisControl in parent.Controls)
			{
				if (thisControl.Focused)
				{
					return thisControl;
				}
				else
				{
					Control theChild = FindFocusedChildControl(thisControl);
					if (theChild != null) return theChild;
				}
			}
			return null;
		}
		public void FocusOnPreviousControl() 
		{
		}

		/// <summary>
		/// Only the box of the selected tab is refilled, even after a refresh-all; OnTabChanged
		/// requests a pass when the other tab is chosen. The old selected index is kept if still in
		/// range, e.g. index 5 survives only with at least 6 items.
		/// </summary>
		public void InvokedListBoxUpdate() 
		{
			if (tabTasksSelected) 
			{
				lbUserFuncs.BeginUpdate();
				int index = lbUserFuncs.SelectedIndex;
				lbUserFuncs.Items.Clear();
				lbUserFuncs.Items.AddRange(displayTasks.ToArray());
				if (index >= 0 && index < lbUserFuncs.Items.Count)
					lbUserFuncs.SetSelected(index, true);
				lbUserFuncs.EndUpdate();
			}
			else
			{
				lbUserTasks.BeginUpdate();
				int index = lbUserTasks.SelectedIndex;
				lbUserTasks.Items.Clear();
				lbUserTasks.Items.AddRange(displayFunctions.ToArray());
				if (index != -1 && index < lbUserTasks.Items.Count)
					lbUserTasks.SelectedIndex = index;
				lbUserTasks.EndUpdate();
			}
		}

		/// <summary>
		/// Toggles the panel and saves the choice; while hidden, reparses no longer request passes
		/// and the thread runs at lowest priority.
		/// </summary>
		private void OnScriptAssistOpenCloseClick(object sender, System.EventArgs e)
		{
			pAssist.Visible = !pAssist.Visible;
			NWN2ToolsetPreferences.Instance.Script.ShowScriptAssist = pAssist.Visible;
			if (pAssist.Visible)
			{
				btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextFulltext");
				assistThread.Priority = ThreadPriority.Normal;
			}
			else 
			{
				btScriptAssist.Text = RMManager.GetString(GetType(), "ScriptAssistHelpTextHidden");
				assistThread.Priority = ThreadPriority.Lowest;
			}
		}

		/// <summary>
		/// Holds the syntax tree's TreeLock while walking the root's direct children, skipping
		/// nodes named '#null'. Function nodes are gathered for the functions tab or a full
		/// refresh, variable and declaration nodes for the constants tab or a full refresh. Returns
		/// false without a lexer, on an empty root or on an exception.
		/// </summary>
		private bool ParseMatches(List<ISyntaxNode> functionMatches, List<ISyntaxNode> constantMatches, bool refreshAll) 
		{
			// Grab the lexer from the viewer
			CsParser lexer = editor.Lexer as CsParser;
			// Exit if it is null
			if (lexer == null) return false;
			// Safely handle the reparsing of the lexer
			try {
				// Acquire the treelock from the lexer
				lexer.SyntaxTree.TreeLock.WaitOne();
				// Get the syntax tree
				ISyntaxNode baseNode = lexer.SyntaxTree.Root;

				// Returning here leaves the caller's lists untouched, so previous user entries
				// remain.
				if (!baseNode.HasChildren) return false;

				if ((refreshAll) || tabTasksSelected) 
				{

					// Get all function nodes present in the syntax tree
					foreach (SyntaxNode item in baseNode.ChildList) 
					{
						if (item.Name != "#null") {
							GetNodesByType(item, FUNCTION, functionMatches);
						}
					}
				}

				if ((refreshAll) || !tabTasksSelected) 
				{

					// Get all variable and constant nodes present in the syntax tree
					foreach (SyntaxNode item in baseNode.ChildList) 
					{
						if (item.Name != "#null") {
							GetNodesByType(item, VARIABLE, constantMatches);
						}
						if (item.Name != "#null") {
							GetNodesByType(item, DECLARATION, constantMatches);
						}
					}
				}
			}
			catch( Exception e ) 
			{
				OEIExceptionLogger.LogException( e ) ;
				return false;
			}
			finally
			{
				lexer.SyntaxTree.TreeLock.ReleaseMutex();
			}

			return true;
		}

		/// <summary>
		/// Runs on the assist thread. Every user entry in both lists is marked old, a fresh entry
		/// is added per declaration found, then old ones are removed, so a pass for one tab also
		/// drops the other list's user entries until its own tab triggers a pass. If ScriptState
		/// leaves WAIT midway, old and new entries stay side by side until the next finished pass.
		/// </summary>
		private void ParseFileForFunctionsAndTasks(bool refreshAll) 
		{
			if (ScriptState != ScriptAssistState.WAIT) return;
			// Match lists for storing found functions and variables
			List<ISyntaxNode> functionMatches = new List<ISyntaxNode>();
			List<ISyntaxNode> constantMatches = new List<ISyntaxNode>();
			if (!ParseMatches(functionMatches, constantMatches, refreshAll)) return;
			string filename = string.Empty ;
			string description = string.Empty;
			UncheckUserItems();
			Hashtable modLines = new Hashtable();
			for (int i = 0; i < functionMatches.Count; i++) 
			{
				bool descriptionFound = false;
				ISyntaxNode funcNode = functionMatches[i];
				filename = string.Empty;
				description = string.Empty;
				Point textPos = new Point(0, 0);
				if (funcNode.HasAttributes)
					foreach (ISyntaxAttribute catt in funcNode.Attributes) 
					{
						SyntaxAttribute att = catt as SyntaxAttribute;
						// Checked per attribute so a new request can abandon a long pass.
						if (ScriptState != ScriptAssistState.WAIT) return;
						// Populate the filename and description fields if there is a parameter node
						if (att.NodeType == PARAMETER) 
						{
							textPos = att.Position;
							filename = att.Name.Trim('\"');
							// If the filename is empty, it's our own file
							if (filename == string.Empty) 
							{
								// An empty quoted name means the declaration is in the viewed
								// script itself.
								filename = (ViewedResource as NWN2GameScript).Name;
							}
							if (filename != "nwscript") {
								LoadScript(filename);
								description = SearchFileForDescription(filename, textPos.Y).Trim();
								// A name seen first on a line accepted by IsDescriptionFound is
								// held in modLines and not added. When a later node with that name
								// comes, the longer of the two descriptions is kept, the key is
								// removed and the later node is added.
								if (IsDescriptionFound(filename, textPos.Y) && !modLines.ContainsKey(funcNode.Name))
								{
									descriptionFound = true;
									modLines.Add(funcNode.Name, description);
								}
								else 
								{
									descriptionFound = false;
									if (modLines.ContainsKey(funcNode.Name)) 
									{
										string newd = modLines[funcNode.Name] as string;
										if (newd.Length > description.Length) {
											description = newd;
										}
										modLines.Remove(funcNode.Name);
									}
								}
							}
						}
					}

				// Declarations from nwscript are left out here, since those come from the built-in
				// cache.
				if (filename != "nwscript" && !descriptionFound) 
				{
					AddScriptAssistItem(funcNode.Name, true, filename, SCRIPTASSISTTYPE.TYPEFUNCTION, description, textPos);
				}
			}
			if (ScriptState != ScriptAssistState.WAIT) return;

			for (int i = 0; i < constantMatches.Count; i++) 
			{
				ISyntaxNode funcNode = constantMatches[i];
				filename = string.Empty;
				description = string.Empty;
				Point textPos = new Point(0, 0);
				if (funcNode.HasAttributes)
					foreach (ISyntaxAttribute catt in funcNode.Attributes) 
					{
						SyntaxAttribute att = catt as SyntaxAttribute;
						if (att.NodeType == PARAMETER) 
						{
							textPos = att.Position;
							filename = att.Name.Trim('\"');
							// If the filename is empty, it's our own file
							if (filename == string.Empty) 
							{
								filename = (ViewedResource as NWN2GameScript).Name;
							}
							if (filename != "nwscript") {
								LoadScript(filename);
							}

						}
					}
				// Constants get no description, and nodes named INVALID are excluded.
				if (filename != "nwscript" && funcNode.Name != "INVALID") 
				{
					AddScriptAssistItem(funcNode.Name, true, filename, SCRIPTASSISTTYPE.TYPECONSTANT, description, textPos);
				}
			}
			// Removing after the new entries are added lets the old flag tell the previous pass's
			// entries apart.
			RemoveOldUserItems();
			// Sorting by name interleaves user and built-in entries.
			lProvidedComps.Sort(new CompareSAI());
			lProvidedFuncs.Sort(new CompareSAI());
		}

		/// <summary>
		/// Tests only the given node, not its descendants, so ParseMatches gathers top-level nodes
		/// only.
		/// </summary>
		public void GetNodesByType(ISyntaxNode parent, int nodeType, List<ISyntaxNode> nodeCollection)
		{
			if (parent.NodeType == nodeType)
			{
				nodeCollection.Add(parent);
			}
		}

		/// <summary>
		/// Adds one template entry per .nss file in the toolset templates directory.
		/// </summary>
		private void GetProvidedFunctions() 
		{
			CreateScriptAssistItemsForFiles("*.nss", NWN2ToolsetMainForm.TemplatesDirectory);
		}

		/// <summary>
		/// Templates are loaded for every viewer. When both static caches already hold entries,
		/// they are appended to this viewer's lists and the method returns; otherwise both caches
		/// are cleared and rebuilt by reading the nwscript resource line by line.
		/// </summary>
		private void LoadScript()
		{
			GetProvidedFunctions();
			if (lProvidedTasks.Count > 0 && lProvidedCommands.Count > 0)
			{
				lProvidedFuncs.AddRange(lProvidedTasks);
				lProvidedComps.AddRange(lProvidedCommands);
				return;
			}
			lProvidedCommands.Clear();
			lProvidedTasks.Clear();

			OEIResRef rf = new OEIResRef("nwscript");
			IResourceEntry hEntry = ResourceManager.Instance.GetEntry( rf, BWResourceTypes.GetResourceType( "nss" ) ) ;
			StreamReader myReader = new StreamReader( hEntry.GetStream( false ) );

			if (hEntry == null || myReader == null) 
			{
				MessageBox.Show( "nwscript equals " + hEntry.ToString() + " and reader equals " +  myReader.ToString() ) ;
			}

			// lineCount starts at 1 so messages give 1-based lines; the loop stops once it reaches
			// 15000, and reaching that bound shows a warning.
			int lineCount = 1;

			try
			{
				bool bInCommentLine = false;
				// Collects the lines above a declaration: a blank line clears it and each recorded
				// declaration starts a new buffer, so a description is the comment block directly
				// above plus the declaration.
				StringBuilder description = new StringBuilder(1024);
				string line = myReader.ReadLine();
				while (line != null && lineCount < 15000)
				{
					// Trim the line whitespace off
					string trimmedLine = line.Trim();

					// Strip any end of line comments as they don't happen in functions and constants
					line = StripEndOfLineComments(trimmedLine);

					// Keep track of the functions and constants
					description.AppendLine(line);
					if (IsStartMultipleLineComment(trimmedLine)) 
					{
						bInCommentLine = true;
					}

					if (bInCommentLine)
					{
						bInCommentLine = !IsFinishMultipleLineComment(trimmedLine);
					}
					else if (trimmedLine != string.Empty && !IsSingleLineComment(trimmedLine) && !IsPreprocessorDirective(trimmedLine))
					{
						// look for a function definition
						if (regNWScriptFunctions.IsMatch(line))
						{
							StringBuilder paramList = new StringBuilder(512);
							// Appends lines to the declaration until one contains ');'.
							do 
							{
								paramList.Append(line);
								if (!description.ToString().Contains(line)) 
								{
									description.Append(trimmedLine);
								}
								if (!line.Contains(");"))
									line = myReader.ReadLine();
							} 
							while (!line.Contains(");"));

							// RemoveParams reduces the declaration to its name, e.g. 'int
							// GetFoo(object o);' gives 'GetFoo'.
							AddScriptAssistItem(RemoveParams(paramList.ToString()), false, string.Empty, SCRIPTASSISTTYPE.TYPEFUNCTION, description.ToString().Trim(), new Point(0, 0));

							description = new StringBuilder(1024);
						}
						else if (regNWScriptConstants.IsMatch(line))
						{
							// Drops the first token before taking the name, e.g. 'const int FOO =
							// 1;' becomes 'int FOO = 1;' and then 'FOO'; the description is that
							// one line.
							AddScriptAssistItem(RemoveParams(line.Substring(ExtractNonAlpha(line, 0).Length).Trim()), false, string.Empty, SCRIPTASSISTTYPE.TYPECONSTANT, trimmedLine, new Point(0, 0)); 
	                    
							description = new StringBuilder(1024);
						}
						else
						{
							MessageBox.Show( RMManager.GetString( GetType(), "UnexpectedLineReadInFile") + lineCount.ToString() + ": " + line,
								RMManager.GetString( GetType(), "UnexpectedLineReadInFileCaption"), 
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
						}
					}
					else if (trimmedLine == string.Empty) 
					{
						description.Remove(0, description.Length);
					}

					line = myReader.ReadLine();
					lineCount++;
				}
	            
				if (lineCount >= 15000) 
				{
					
					MessageBox.Show( RMManager.GetString( GetType(), "PossibleCommentStructureErrorOrNotEnoughLinesToRead") + line,
						RMManager.GetString( GetType(), "PossibleCommentStructureErrorOrNotEnoughLinesToReadCaption"),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
				}
							
				myReader.Close();
	            
				lProvidedCommands.Sort( new CompareSAI() ) ;
				lProvidedTasks.Sort( new CompareSAI() ) ;
			}
			catch( System.Exception e )
			{
				MessageBox.Show(RMManager.GetString( GetType(), "ErrorReadingNwscriptScriptFileLine") + lineCount + " " + e.ToString() ,
					                    RMManager.GetString( GetType(), "ErrorReadingNwscriptScriptFileCaption"),
					                    MessageBoxButtons.OK,
					                    MessageBoxIcon.Error);
			}
            finally 
            {
                hEntry.Release() ;
            }
		}

		/// <summary>
		/// Adds one template entry per file matching sWildcard in sPath and lists it in
		/// lsSCompCommands; a missing directory adds nothing.
		/// </summary>
		public void CreateScriptAssistItemsForFiles(string sWildcard, string sPath)
		{
			if( Directory.Exists( sPath ) )
			{
				string[] templates = Directory.GetFiles( sPath, sWildcard );
				Point textPos = new Point(0, 0);
				for (int iCount = 0 ; iCount < templates.Length ; iCount++)
				{
					string desc = SearchFileForDescription( templates[iCount], textPos.Y ).Trim();
					AddScriptAssistItem( Path.GetFileNameWithoutExtension(templates[iCount]),false, templates[iCount], SCRIPTASSISTTYPE.TYPETEMPLATE, desc, textPos);
					// lUserComps[iCount] is the entry just added as long as lUserComps started
					// empty.
					lsSCompCommands.Items.Add(lUserComps[iCount]);
					
				}
			}
		}

		/// <summary>
		/// Cuts at the first // only when it is after position 0, e.g. 'int x; // n' becomes 'int
		/// x; ', while a line starting with // stays whole for the comment tests.
		/// </summary>
		private string StripEndOfLineComments(string input) 
		{
			string ret = input;
			int i = input.IndexOf("//") ;
			if (i > 0)
			{
				ret = input.Substring(0, i);
			}		
			return ret;
		}

		// Remove any parameters from a function or constant
		private string RemoveParams(string line)
		{
			// Skips the first token and the separator after it, then returns the second token.
			return ExtractNonAlpha(line, ExtractNonAlpha(line, 0).Length + 1);
		}

		private bool IsPreprocessorDirective(string line)
		{
			return line.StartsWith("#");
		}

		private bool IsSingleLineComment(string line)
		{
			return line.StartsWith("//");
		}

		private bool IsStartMultipleLineComment(string line)
		{
			return line.Contains("/*");
		}

		private bool IsFinishMultipleLineComment(string line) 
		{
			return line.Contains("*/");
		}
		/// <summary>
		/// True for whitespace and the listed punctuation, false for everything else, including
		/// letters and digits; ExtractNonAlpha uses it as the token separator test.
		/// </summary>
		private bool IsAlpha(char c)
		{
			switch( c )
			{
				case ' ' :
				case '\n' :
				case '\f' :
				case '\r' :
				case '\t' :
				case '=' :
				case '(' :
				case ')' :
				case '\'' :
				case '\"' :
				case ':' :
				case ';' :
				case '.' :
				case ',' :
				case '!' :
				case '?' :
				case '*' :
					return true ;
				default:
					return false;
			}
		}

		/// <summary>
		/// Skips separators from start, then returns the following run of non-separators, e.g.
		/// ('int Foo(', 0) gives 'int'; an empty line gives an empty string.
		/// </summary>
		private string ExtractNonAlpha(string line, int start)
		{
			if (line.Length == 0) return string.Empty;
			while (IsAlpha(line[start])) start++;
			int nonAlpha = start;
			int count = 0;
			for (; nonAlpha < line.Length && !IsAlpha(line[nonAlpha]); nonAlpha++) count++;
			return line.Substring(start, count);
		}

		private void OnLinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// Opens the clicked link text through the shell.
			System.Diagnostics.Process.Start(e.LinkText);
		}

		/// <summary>
		/// Restarting the 400 ms timer debounces typing: a pass is requested only after 400 ms
		/// without a change.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			timer1.Stop();
			timer1.Start();
		}

		/// <summary>
		/// Selecting tabPage2 means functions, any other tab constants; the filter label follows
		/// and a pass for the new tab is requested.
		/// </summary>
		private void OnTabChanged(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedTab == tabPage2)
			{
				tabTasksSelected = true;
				cbFilter.Text = RMManager.GetString(GetType(), "FilterCheckBoxFunctionsText");
			}
			else
			{
				tabTasksSelected = false;
				cbFilter.Text = RMManager.GetString(GetType(), "FilterCheckBoxConstantsText");
			}
			ScriptState = ScriptAssistState.PARSE;
			parseRequired.Set();
		}

		/// <summary>
		/// Shows the selected function's description and enables the item menu only for user
		/// entries, then switches the lower tabs to the info page and gives focus back to whatever
		/// had it, or to the editor.
		/// </summary>
		private void Autocomplete_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lbUserFuncs.SelectedItems.Count > 0)
			{
				SCRIPTASSISTITEM item = (SCRIPTASSISTITEM)lbUserFuncs.SelectedItems[0];
				classInfoText.Text = item.description;
				cmIgnoreItem.Enabled = item.userItem;
			}
			if (tcMisc.SelectedTab != tpClassInfo)
			{
				Control focused = FindFocusedChildControl(this);
				tcMisc.SelectedTab = tpClassInfo;
				if (focused != null)
				{
					focused.Focus();
				}
				else
				{
					editor.Focus();
				}
			}
		}

		/// <summary>
		/// Same as Autocomplete_SelectedIndexChanged, for the constants list.
		/// </summary>
		private void Autocomplete_SelectedIndexChanged1(object sender, System.EventArgs e)
		{
			if (lbUserTasks.SelectedItems.Count > 0)
			{
				SCRIPTASSISTITEM item = (SCRIPTASSISTITEM)lbUserTasks.SelectedItems[0];
				classInfoText.Text = item.description;
				cmIgnoreItem.Enabled = item.userItem;
			}
			if (tcMisc.SelectedTab != tpClassInfo)
			{
				Control focused = FindFocusedChildControl(this);
				tcMisc.SelectedTab = tpClassInfo;
				if (focused != null)
				{
					focused.Focus();
				}
				else
				{
					editor.Focus();
				}
			}
		}

		/// <summary>
		/// Fires once per debounce: requests a current-tab pass and stops the timer.
		/// </summary>
		private void OnTimerEvent(object sender, EventArgs e)
		{
			Object[] o = new object[1];
			o[0] = false;
			ScriptState = ScriptAssistState.PARSE;
			parseRequired.Set();
			timer1.Stop();
		}
		/// <summary>
		/// j = 0 walks lProvidedFuncs and j = 1 lProvidedComps; only user entries are marked.
		/// </summary>
		private void UncheckUserItems() 
		{
			List<SCRIPTASSISTITEM> list = lProvidedFuncs;
			for (int j = 0; j < 2; j++) 
			{
				if (j == 1) list = lProvidedComps;
				for (int i = 0; i < list.Count; i++) {
					if (list[i].userItem) {
						list[i].old = true;
					}
				}
			}
		}
		/// <summary>
		/// Old entries are collected first and removed afterwards so the list is not changed while
		/// being indexed; Remove finds the same object reference.
		/// </summary>
		private void RemoveOldUserItems()
		{
			List<SCRIPTASSISTITEM> list = lProvidedFuncs;
			List<SCRIPTASSISTITEM> toRemoveList = new List<SCRIPTASSISTITEM>();
			for (int j = 0; j < 2; j++) 
			{
				if (j == 1) list = lProvidedComps;
				try 
				{
					for (int i = 0; i < list.Count; i++) 
					{
						if (list[i].old) 
						{
							toRemoveList.Add(list[i]);
						}
						
					}
					for (int i = 0; i < toRemoveList.Count; i++) 
					{
						list.Remove(toRemoveList[i]);
					}
					toRemoveList.Clear();
				}
				catch( Exception e )
				{
					OEIExceptionLogger.LogException( e ) ;
				}
			}
		}
		/// <summary>
		/// Jumps to the declaration of the entry selected in whichever list's tab is showing.
		/// </summary>
		private void ignoreToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (tabControl1.SelectedTab == tabPage2 && lbUserFuncs.SelectedItems.Count > 0) {
				ShowMatchingItem((SCRIPTASSISTITEM)lbUserFuncs.SelectedItems[0]);
			}

			if (tabControl1.SelectedTab == tabPage3 && lbUserTasks.SelectedItems.Count > 0) {
				ShowMatchingItem((SCRIPTASSISTITEM)lbUserTasks.SelectedItems[0]);
			}
		}

		/// <summary>
		/// Entries without a file name do nothing. For another file, an open viewer is brought
		/// forward, else the nss resource is opened by full name; the active viewer, which must
		/// then be a script viewer, gets its caret moved to textPos.
		/// </summary>
		private void ShowMatchingItem(SCRIPTASSISTITEM item) 
		{
			if (item.filename != string.Empty) 
			{
				if (item.filename != (ViewedResource as NWN2GameScript).Name) 
				{
					INWN2Viewer viewer = NWN2ToolsetMainForm.App.GetViewerForResource(item.filename + ".nss");
					if (viewer == null) 
					{
						IResourceEntry entry = ResourceManager.Instance.GetEntry( new OEIResRef( item.filename ), BWResourceTypes.GetResourceType( "nss" ) ) ;
						NWN2ToolsetMainForm.App.ShowResource(entry.FullName);
					}
					else 
					{
						NWN2ToolsetMainForm.App.ShowResource(viewer.ViewedResource);
					}
				}
				(NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2ScriptViewer).editor.Position = item.textPos;
				(NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2ScriptViewer).editor.Select(); 
			}
		}

		private void onCBFilterCheckedChanged(object sender, System.EventArgs e)
		{
			ScriptState = ScriptAssistState.PARSEALL;
			parseRequired.Set();
		}
		
		/// <summary>
		/// Reads a script resource once into fileLines, split on '\r' so CRLF text leaves a leading
		/// '\n' on each later element; failures are shown and nothing is cached, so a later call
		/// tries again.
		/// </summary>
		private void LoadScript(string filename)
		{
			if (fileLines.ContainsKey(filename)) return;
			try
			{
				IResourceEntry fileEntry = ResourceManager.Instance.GetEntry( new OEIResRef( filename ), BWResourceTypes.GetResourceType( "nss" ) ) ;
				StreamReader myReader = new StreamReader( fileEntry.GetStream( false ) );

				string file = myReader.ReadToEnd();
				fileLines.Add(filename, file.Split('\r'));
				myReader.Close();
				fileEntry.Release();
			}
			catch( Exception e )
			{
				MessageBox.Show(e.ToString(), 
					RMManager.GetString( GetType(), "ErrorReadingScriptAssistDatafile"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
		}

		private bool IsDescriptionFound(string filename, int iTextLine) 
		{
			string[] fileLines = FetchScriptFile(filename);
			if (iTextLine >= fileLines.GetLength(0)) return false;
			return fileLines[iTextLine].Contains(@"//*!") && fileLines[iTextLine].Contains(@"//* ") && fileLines[iTextLine].Contains("?>") && !fileLines[iTextLine].Contains("<?");
		}
		private string SearchFileForDescription(string searchString, int iTextLine) 
		{
			if (iTextLine < 0)
			{
				return (iTextLine + " is of the value that would evaulate to a parameter for script comments");
			}
			string[] fileLines = FetchScriptFile(searchString);
			if (iTextLine >= fileLines.Length) 
			{
				return (iTextLine + " is beyond the bounds of the array");
			}
			// Takes the declaration line and moves the index to the line above.
			StringBuilder fileDesc = new StringBuilder(fileLines[iTextLine--]);
			while (iTextLine >= 0) 
			{
				String line = fileLines[iTextLine].Trim();
				if (!IsSingleLineComment(line)) break;
				fileDesc.Insert(0, fileLines[iTextLine--]);
			}
			return fileDesc.ToString();
		}
		/// <summary>
		/// The viewed script is read from the live editor text, so unsaved edits count; other names
		/// come from the fileLines cache, and an unknown name gives an empty array.
		/// </summary>
		private string[] FetchScriptFile(string searchString) 
		{
			if (searchString == (ViewedResource as NWN2GameScript).Name)
			{
				return editor.Source.Text.Split('\r');
			}
			if (fileLines.ContainsKey(searchString)) 
			{
				return fileLines[searchString] as string[];
			}
			return new string[0] ;
		}
		/// <summary>
		/// Selects the word at the caret if nothing is selected, then shows the description of a
		/// function with exactly that name, or else a constant; a list is searched only if its box
		/// has items, and the last match wins. Without one a fixed notice appears. Ends on the info
		/// tab with focus in the editor.
		/// </summary>
		private void TSMISelectNextInstance(object sender, System.EventArgs e)
		{
			bool found = false;
			if (editor.Selection.SelectionLength == 0) 
			{
				editor.Selection.SelectWord();
			}
			if (editor.Selection.SelectionLength > 0) 
			{
				if (lbUserFuncs.Items.Count > 0) 
				{
					for (int i = 0; i < lProvidedFuncs.Count; i++) {
						if (lProvidedFuncs[i].name == editor.Selection.SelectedText.Trim()) 
						{
							classInfoText.Text = lProvidedFuncs[i].description;
							found = true;
						}
					}
				}
				if (lbUserTasks.Items.Count > 0 && !found) 
				{
					for (int i = 0; i < lProvidedComps.Count; i++) 
					{
						if (lProvidedComps[i].name == editor.Selection.SelectedText.Trim()) 
						{
							classInfoText.Text = lProvidedComps[i].description;
							found = true;
						}
					}
				}
			}
			if (!found)
			{
				classInfoText.Text = RMManager.GetString( GetType(), "StatusBarBuiltInReferenceFileLoadedSeeScriptAssist");
			}
			tcMisc.SelectTab(tpClassInfo);
			editor.Focus();
		}

		private void tabPage3_click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Right-click moves the caret to the click point so the context menu's word lookups act on
		/// the clicked word.
		/// </summary>
		private void OnEditorClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				editor.Source.MoveTo(editor.ScreenToText(e.Location));
			}
		}

		/// <summary>
		/// Calls ShowMatchingItem for every function with the selected name; constants are searched
		/// only when no function matched.
		/// </summary>
		private void TSMISelectInstance(object sender, System.EventArgs e)
		{
			bool found = false;
			if (editor.Selection.SelectionLength == 0) 
			{
				editor.Selection.SelectWord() ;
			}
			if (editor.Selection.SelectionLength > 0) 
			{
				for (int i = 0; i < lProvidedFuncs.Count; i++) {
					if (lProvidedFuncs[i].name == editor.Selection.SelectedText.Trim()) 
					{
						ShowMatchingItem(lProvidedFuncs[i]);
						found = true;
					}
				}
				if ( !found )
				{
					for (int i = 0; i < lProvidedComps.Count; i++) 
					{
						if (lProvidedComps[i].name == editor.Selection.SelectedText.Trim()) 
						{
							ShowMatchingItem(lProvidedComps[i]);
						}
					}
				}
			}
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Cancels opening while the menu is already shown, and refreshes the clipboard items'
			// enabled state.
			if ( contextMenu.Visible ) e.Cancel = true ;

			tsmiCut.Enabled = CanCut ;
			tsmiCopy.Enabled = CanCopy ;
			tsmiPaste.Enabled = CanPaste ;
		}

		private void tsmiCut_Click(object sender, System.EventArgs e)
		{
			Cut();
		}

		private void tsmiCopy_Click(object sender, System.EventArgs e)
		{
			Copy();
		}

		private void tsmiPaste_Click(object sender, System.EventArgs e)
		{
			Paste();
		}

		private void tsmiSelectAll_Click(object sender, System.EventArgs e)
		{
			editor.Selection.SelectAll();
		}

		/// <summary>
		/// Ctrl+F opens search and Ctrl+H replace, each as a new dialog seeded from the selection;
		/// Handled stops further processing of the key.
		/// </summary>
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control )
			{
				if ( e.KeyCode == Keys.F )
				{
					searchDialog = new NWN2EditorSearchDialog(ParentForm);
					searchDialog.ShowDialog(false, editor.Selection.SelectedText);
					searchDialog.Focus();
					e.Handled = true;
				}
				else if ( e.KeyCode == Keys.H )
				{
					searchDialog = new NWN2EditorSearchDialog(ParentForm);
					searchDialog.ShowDialog(true, editor.Selection.SelectedText);
					searchDialog.Focus();
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Lets F7 compile while the editor has focus.
		/// </summary>
		private void OnEditorKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Check to see if this is our hotkeys
			if( e.KeyCode == Keys.F7 && Control.ModifierKeys == 0 )
			{
				SaveAndCompile(false);
			}
		}

		private void OnEditorKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control)
			{
				if ( e.KeyCode == Keys.F )
				{
					searchDialog = new NWN2EditorSearchDialog(ParentForm);
					searchDialog.ShowDialog(false, editor.Selection.SelectedText);
					e.Handled = true;
				}
				else if ( e.KeyCode == Keys.H )
				{
					searchDialog = new NWN2EditorSearchDialog(ParentForm);
					searchDialog.ShowDialog(true, editor.Selection.SelectedText);
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Helpers matching the GetCount and GetText delegate signatures.
		/// </summary>
		public int GetItemCount(ListView listView)
		{
			return listView.Items.Count ;
		}


		public string GetItemText(ListView listView, int index)
		{
			return listView.Items[index].Text ;
		}

		public SyntaxEdit Editor
		{
			get { return editor; }
		}

		/// <summary>
		/// Wired to both tabControl1 and the constants list: replaces the editor selection with the
		/// selected constant's name, which is its ToString.
		/// </summary>
		private void Autocomplete_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (lbUserTasks.SelectedItems.Count > 0) 
			{
				editor.Selection.Delete();
				editor.Source.Insert(lbUserTasks.SelectedItems[0].ToString());
				editor.Select();
			}
		}

		/// <summary>
		/// Replaces the editor selection with the selected function's name.
		/// </summary>
		private void OnLbUserFuncs_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (lbUserFuncs.SelectedItems.Count > 0) 
			{
				editor.Selection.Delete();
				editor.Source.Insert(lbUserFuncs.SelectedItems[0].ToString());
				editor.Select();
			}
		}

		/// <summary>
		/// Owner-draw for both assist lists: selected rows use system highlight colours, built-in
		/// entries blue and user entries the list's fore colour. Only brushes created here are
		/// disposed; the selected-row brush is the shared system one.
		/// </summary>
		private void ListBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index == -1) return;

			System.Windows.Forms.ListBox listBox = (System.Windows.Forms.ListBox)sender;
			SCRIPTASSISTITEM thisItem = (SCRIPTASSISTITEM)listBox.Items[e.Index];

			//Draw the background of the ListBox control for each item.
			Rectangle th = e.Bounds;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, th);
			else
				e.Graphics.FillRectangle(SystemBrushes.Window, th);

			//Determine what style to draw the text in
			SolidBrush myBrush;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				myBrush = SystemBrushes.HighlightText as SolidBrush;
			else
				if (!thisItem.userItem)
				myBrush = new SolidBrush(Color.Blue);
			else
				myBrush = new SolidBrush(e.ForeColor);
			//Draw the ListBox items
			e.Graphics.DrawString(thisItem.name, e.Font, myBrush,
				th.X + 1, th.Y);

			//Dispose the brush if it isn't pointing to a build-in brush
			if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                myBrush.Dispose();
		}

		/// <summary>
		/// Enter inserts the name at the caret without deleting the selection, unlike double-click.
		/// </summary>
		private void Autocomplete_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && lbUserFuncs.SelectedItems.Count > 0) 
			{
				editor.Source.Insert(lbUserFuncs.SelectedItems[0].ToString());
				editor.Select();
			}
		}

		private void Autocomplete_KeyDown1(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && lbUserTasks.SelectedItems.Count > 0) 
			{
				editor.Source.Insert(lbUserTasks.SelectedItems[0].ToString());
				editor.Select();
			}
		}

		private void OnEditorLeftClicked(object sender, System.EventArgs e)
		{
		}

		private void Autocomplete_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking in the editor runs the same description lookup as the context menu.
			this.TSMISelectNextInstance(sender, e);
		}

		private void contextMenu_Closing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e)
		{
		}
		/// <summary>
		/// Inserts the template file's contents, read from its full path, in place of the
		/// selection.
		/// </summary>
		private void ClicktbImageList(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (lsSCompCommands.SelectedItems.Count > 0) 
			{
				NWN2ScriptViewer.SCRIPTASSISTITEM item = lsSCompCommands.SelectedItems[0] as NWN2ScriptViewer.SCRIPTASSISTITEM;
				if (item != null)
				{
					editor.Selection.Delete();
					editor.Source.InsertFromFile(item.filename);
					editor.Select();
				}
			}
		}
		/// <summary>
		/// Catches F3 before child controls do and still passes the key on to normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (Keys.F3 == keyData)
			{
				if (searchDialog != null) searchDialog.FindNext();
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		//Regular expressions for searching functions and variables
		private static Regex regFileinfo = new Regex(@"(\w+)\(" + @"(\d+" + @")\)\s*:\s*(Warning|Error)\s*(E\d+|W\d+)\s*:.*", RegexOptions.IgnoreCase) ;
		/// <summary>
		/// Kind passed to AddScriptAssistItem, which chooses the target list from it.
		/// </summary>
		public enum SCRIPTASSISTTYPE 
		{
			TYPEFUNCTION,
			TYPEVARIABLE,
			TYPECONSTANT,
			TYPETEMPLATE
		}

		/// <summary>
		/// Mutable entry shared by reference between the static caches and every viewer's lists, so
		/// a field changed on a built-in entry changes it for all viewers. ToString returns name,
		/// which the list boxes show and insertion uses.
		/// </summary>
		internal class SCRIPTASSISTITEM 
		{
			public string name;
			public string description;
			public string filename;
			public bool userItem;
			public Point textPos;
			/// <summary>
			/// Set by UncheckUserItems before a pass and false on new entries; entries still old at
			/// the end of the pass are removed.
			/// </summary>
			public bool old;

			public override string ToString()
			{
				return name;
			}
		}

		/// <summary>
		/// Orders entries by name using string.CompareTo, which compares by the current culture.
		/// </summary>
		internal class CompareSAI : IComparer<SCRIPTASSISTITEM> 
		{
			public int Compare(SCRIPTASSISTITEM x, SCRIPTASSISTITEM y)
			{
				return x.name.CompareTo(y.name);
			}
		}
		public delegate ListViewItem AddItemToList(ListViewItem item);
        public delegate int GetCount(ListView myListView);
        public delegate string GetText(ListView myListView, int index);
        public delegate ListViewItem InsertItemIntoList(int index, ListViewItem item);
        public delegate void RemoveItemFromList(int index);

		public delegate void runRefreshList(bool refreshAll);
		/// <summary>
		/// RunVoidMethod is the delegate type RefreshList passes to Invoke.
		/// </summary>
		public delegate void RunVoidMethod();

		/// <summary>
		/// WAIT is idle and the state the parse and refresh methods require to proceed; PARSE and
		/// PARSEALL request work; EXIT ends the assist loop, which sets TERMINATED as it leaves.
		/// </summary>
		public enum ScriptAssistState 
		{ 
			WAIT, 
			PARSE,
			PARSEALL,
			EXIT, 
			TERMINATED 
		}
	}
}
#pragma warning restore 1591

/*
 * A modeless, always-on-top find and replace dialog for script editors. LocalIndexOf applies the
 * chosen options (whole word, match case, regex) to one string. Highlight turns a match into a
 * selection in the active editor, and FindNext walks a cached tail of the editor text before
 * moving on through the scripts that BuildScriptList collects. Almost every option change calls
 * VariableReset, which re-reads the active editor, rebuilds the script list and clears the
 * selection, so the position state starts again from the top. When FindNext or ReplaceText returns
 * true, it means no further match was found.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Common;
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Dialogs
{
	/// <summary>
	/// Summary description for NWN2EditorSearchDialog.
	/// </summary>
	public class NWN2EditorSearchDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The values equal the item indexes of cbSearchIn, because cbSearchIn_SelectedIndexChanged
		/// casts SelectedIndex straight to this enum.
		/// </summary>
		private enum SearchMode
		{
			CurrentScript = 0,
			OpenScripts = 1,
			AllScripts = 2
		}

		private System.ComponentModel.IContainer components;

		private CheckBox cbMatchWholeWordsOnly;

		private Button Find;

		private Button Replace;

		private TextBox tbReplace;

		private Label labelReplace;

		private CheckBox cbReplace;

		private Button ReplaceAll;

		private CheckBox cbRegEx;

		private CheckBox cbMatchCase;

		private TextBox tbFind;

		private Label labelFind;

		private ComboBox cbSearchIn;

		private Label labelSearchIn;

		private Button closeButton;

		private SyntaxEdit SelectedEditor;

		/// <summary>
		/// LocalIndexOf compiles this from tbFind only when it is null, and tbFind_TextChanged
		/// nulls it so that a new pattern gets compiled.
		/// </summary>
		private System.Text.RegularExpressions.Regex regExSearcher;

		/// <summary>
		/// Holds the part of the active editor's text not yet searched; positions returned by
		/// Highlight are relative to this tail.
		/// </summary>
		private string toSeachTextCopy;

		/// <summary>
		/// Holds the offset of toSeachTextCopy within the full editor text. A match at 4 in a tail
		/// starting at 10 is selected from 14.
		/// </summary>
		private int initialPosition;

		/// <summary>
		/// scriptIndex is the current entry in _scriptList, and startScriptIndex is where the walk
		/// began, so wrapping around stops before revisiting it.
		/// </summary>
		private int scriptIndex;

		private int startScriptIndex;

		/// <summary>
		/// Only LocalIndexOf sets this, and only in regex mode, because a regex match can differ in
		/// length from the pattern text.
		/// </summary>
		private int matchLength;

		private SearchMode searchMode;

		private System.Windows.Forms.Form parentForm;

		/// <summary>
		/// Holds NWN2GameScript objects; VariableReset clears it before BuildScriptList appends to
		/// it again.
		/// </summary>
		private global::System.Collections.ArrayList _scriptList = new global::System.Collections.ArrayList();

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2Toolset.NWN2.Dialogs.NWN2EditorSearchDialog));
			this.cbMatchWholeWordsOnly = new System.Windows.Forms.CheckBox();
			this.Find = new System.Windows.Forms.Button();
			this.Replace = new System.Windows.Forms.Button();
			this.tbReplace = new System.Windows.Forms.TextBox();
			this.labelReplace = new System.Windows.Forms.Label();
			this.cbReplace = new System.Windows.Forms.CheckBox();
			this.ReplaceAll = new System.Windows.Forms.Button();
			this.cbRegEx = new System.Windows.Forms.CheckBox();
			this.cbMatchCase = new System.Windows.Forms.CheckBox();
			this.tbFind = new System.Windows.Forms.TextBox();
			this.labelFind = new System.Windows.Forms.Label();
			this.cbSearchIn = new System.Windows.Forms.ComboBox();
			this.labelSearchIn = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cbMatchWholeWordsOnly
			// 
			resources.ApplyResources(this.cbMatchWholeWordsOnly, "cbMatchCase");
			this.cbMatchWholeWordsOnly.Name = "cbMatchCase";
			this.cbMatchWholeWordsOnly.CheckedChanged += new System.EventHandler(this.cbMatchWholeWordsOnly_CheckedChanged);
			// 
			// Find
			// 
			resources.ApplyResources(this.Find, "Find");
			this.Find.Name = "Find";
			this.Find.Click += new System.EventHandler(this.Find_Click);
			// 
			// Replace
			// 
			resources.ApplyResources(this.Replace, "Replace");
			this.Replace.Name = "Replace";
			this.Replace.Click += new System.EventHandler(this.Replace_Click);
			// 
			// tbReplace
			// 
			resources.ApplyResources(this.tbReplace, "tbReplace");
			this.tbReplace.Name = "tbReplace";
			// 
			// labelReplace
			// 
			resources.ApplyResources(this.labelReplace, "labelReplace");
			this.labelReplace.Name = "labelReplace";
			// 
			// cbReplace
			// 
			resources.ApplyResources(this.cbReplace, "cbMatchWholeWordsOnly");
			this.cbReplace.Name = "cbMatchWholeWordsOnly";
			this.cbReplace.CheckedChanged += new System.EventHandler(this.cbReplace_CheckedChanged);
			// 
			// ReplaceAll
			// 
			resources.ApplyResources(this.ReplaceAll, "ReplaceAll");
			this.ReplaceAll.Name = "ReplaceAll";
			this.ReplaceAll.Click += new System.EventHandler(this.ReplaceAll_Click);
			// 
			// cbRegEx
			// 
			resources.ApplyResources(this.cbRegEx, "cbRegEx");
			this.cbRegEx.Name = "cbRegEx";
			this.cbRegEx.CheckedChanged += new System.EventHandler(this.cbRegEx_CheckedChanged);
			// 
			// cbMatchCase
			// 
			resources.ApplyResources(this.cbMatchCase, "cbWildCards");
			this.cbMatchCase.Name = "cbWildCards";
			this.cbMatchCase.CheckedChanged += new System.EventHandler(this.cbMatchCase_CheckedChanged);
			// 
			// tbFind
			// 
			resources.ApplyResources(this.tbFind, "tbFind");
			this.tbFind.Name = "tbFind";
			this.tbFind.TextChanged += new System.EventHandler(this.tbFind_TextChanged);
			// 
			// labelFind
			// 
			resources.ApplyResources(this.labelFind, "labelFind");
			this.labelFind.Name = "labelFind";
			// 
			// cbSearchIn
			// 
			this.cbSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSearchIn.FormattingEnabled = true;
			this.cbSearchIn.Items.AddRange(new object[]
			{
				resources.GetString("cbSearchIn.Items"),
				resources.GetString("cbSearchIn.Items1"),
				resources.GetString("cbSearchIn.Items2")
			});
			resources.ApplyResources(this.cbSearchIn, "cbSearchIn");
			this.cbSearchIn.Name = "cbSearchIn";
			this.cbSearchIn.SelectedIndexChanged += new System.EventHandler(this.cbSearchIn_SelectedIndexChanged);
			// 
			// labelSearchIn
			// 
			resources.ApplyResources(this.labelSearchIn, "labelSearchIn");
			this.labelSearchIn.Name = "labelSearchIn";
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			this.closeButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.closeButton_KeyDown);
			// 
			// NWN2EditorSearchDialog
			// 
			this.AcceptButton = this.ReplaceAll;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.CancelButton = this.closeButton;
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.labelSearchIn);
			this.Controls.Add(this.cbSearchIn);
			this.Controls.Add(this.cbMatchWholeWordsOnly);
			this.Controls.Add(this.Find);
			this.Controls.Add(this.Replace);
			this.Controls.Add(this.tbReplace);
			this.Controls.Add(this.labelReplace);
			this.Controls.Add(this.cbReplace);
			this.Controls.Add(this.ReplaceAll);
			this.Controls.Add(this.cbRegEx);
			this.Controls.Add(this.cbMatchCase);
			this.Controls.Add(this.tbFind);
			this.Controls.Add(this.labelFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NWN2EditorSearchDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NWN2EditorSearchDialog_FormClosed);
			this.Enter += new System.EventHandler(this.SearchDialog_Enter);
			this.Activated += new System.EventHandler(this.SearchDialog_Enter);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NWN2EditorSearchDialog_KeyUp);
			this.Load += new System.EventHandler(this.NWN2EditorSearchDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public NWN2EditorSearchDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Subscribes to the parent's Resize so the dialog follows minimize; FormClosed removes the
		/// handler again.
		/// </summary>
		public NWN2EditorSearchDialog(System.Windows.Forms.Form aParent)
		{
			parentForm = aParent;
			parentForm.Resize += new EventHandler(parent_Resize);
			InitializeComponent();
		}

		private void parent_Resize(System.Object sender, EventArgs args)
		{
			System.Windows.Forms.Form parentForm = sender as System.Windows.Forms.Form;
			if (parentForm != null)
			{
				this.Visible = parentForm.WindowState != System.Windows.Forms.FormWindowState.Minimized;
			}
		}

		/// <summary>
		/// Setting Checked and Text can fire their change handlers, each of which calls
		/// VariableReset; the call after Show resets once more regardless.
		/// </summary>
		public void ShowDialog(bool replace, string searchFor)
		{
			cbReplace.Checked = replace;
			tbFind.Text = searchFor;

			this.Show();
			this.BringToFront();
			VariableReset();
		}

		public void ShowDialog(SyntaxEdit myEditor)
		{
			ShowDialog(false, "");
		}

		private void cbMatchCase_CheckedChanged(System.Object sender, EventArgs e)
		{
			VariableReset();
		}

		/// <summary>
		/// Unchecks and disables match case while regex is on; the Regex is built without options,
		/// so regex matching is always case-sensitive.
		/// </summary>
		private void cbRegEx_CheckedChanged(System.Object sender, EventArgs e)
		{
			VariableReset();

			if (cbRegEx.Checked)
			{
				cbMatchCase.Checked = false;
			}

			cbMatchCase.Enabled = !cbRegEx.Checked;
		}

		private void cbMatchWholeWordsOnly_CheckedChanged(System.Object sender, EventArgs e)
		{
			VariableReset();
		}

		/// <summary>
		/// Swaps the button captions between find and replace wording, and entering replace mode
		/// also turns regex off.
		/// </summary>
		private void cbReplace_CheckedChanged(System.Object sender, EventArgs e)
		{
			VariableReset();

			if (cbReplace.Checked)
			{
				this.ReplaceAll.Text = OEILocalization.RMManager.GetString(this.GetType(), "ReplaceAllCaption");
				this.Replace.Text = OEILocalization.RMManager.GetString(this.GetType(), "ReplaceCaption");
				this.cbRegEx.Checked = false;
			}
			else
			{
				this.ReplaceAll.Text = OEILocalization.RMManager.GetString(this.GetType(), "FindAllCaption");
				this.Replace.Text = OEILocalization.RMManager.GetString(this.GetType(), "FindCaption");
			}

			labelReplace.Visible = cbReplace.Checked;
			tbReplace.Visible = cbReplace.Checked;

		}

		/// <summary>
		/// F3 also routes here. In find mode it selects the next match; in replace mode it replaces
		/// the current selection and then selects the next match. When nothing more is found, it
		/// reports done, resets and hides Find.
		/// </summary>
		private void ReplaceAll_Click(System.Object sender, EventArgs e)
		{
			bool notFound = false;

			if (!cbReplace.Checked)
			{
				notFound = FindNext();
			}
			else
			{
				notFound = ReplaceText();
			}


			if (notFound)
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "FindDoneText"), OEILocalization.RMManager.GetString(this.GetType(), "FindNotFindTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				VariableReset();
				Find.Visible = false;
			}
		}

		/// <summary>
		/// Resetting first makes the search start at the top. Without replace mode it lists every
		/// matching line; with it, every match is replaced.
		/// </summary>
		private void Replace_Click(System.Object sender, EventArgs e)
		{
			VariableReset();
			// If not replacing list every match
			if (!cbReplace.Checked)
			{
				BuildScriptSearchResults();
				return;
			}
			// Replacing
			ReplaceAllText();
		}

		private void Find_Click(System.Object sender, EventArgs e)
		{
			if (FindNext())
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "FindDoneText"), OEILocalization.RMManager.GetString(this.GetType(), "FindNotFindTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				VariableReset();
				Find.Visible = false;
			}
		}

		#region Find
		/// <summary>
		/// Returns false after selecting a match and true when none is left. For "abcabc" and "bc",
		/// the first call selects 1..3 and keeps the tail "abc" at offset 3. The second call
		/// selects 4..6, and posIncrement 3 equals the tail length, so the search moves to the next
		/// script.
		/// </summary>
		public bool FindNext()
		{
			// The list is built on demand. If BuildScriptList adds no module script, an error is
			// shown and true is returned, so callers treat it as finished.
			if (_scriptList.Count == 0 && !BuildScriptList())
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "FileNotOpen"), OEILocalization.RMManager.GetString(this.GetType(), "FindNotFindTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return true;
			}

			int pos = Highlight(toSeachTextCopy, initialPosition);
			bool nextFile = false;

			if (pos >= 0)
			{
				int posIncrement = pos;

				if (cbRegEx.Checked)
				{
					posIncrement += matchLength;
				}
				else
				{
					posIncrement += tbFind.Text.Length;
				}

				initialPosition += posIncrement;

				// A match ending exactly at the tail's end leaves nothing to search, so the next
				// script is taken.
				if (posIncrement < toSeachTextCopy.Length)
				{
					toSeachTextCopy = toSeachTextCopy.Substring(posIncrement);
				}
				else
				{
					nextFile = true;
				}
			}
			else
			{ //Can't find
				nextFile = true;
			}

			if (nextFile)
			{
				nextFile = false;
				// In current-script mode the first miss ends the search.
				if (searchMode != SearchMode.CurrentScript)
				{
					do
					{
						// move to next script
						int i = scriptIndex + 1;
						if (i >= _scriptList.Count)
						{
							i = 0;
						}
						// Stops once the next index, after wrapping to 0, would return to the
						// starting script.
						if (i != startScriptIndex)
						{
							scriptIndex++;
							if (scriptIndex >= _scriptList.Count)
							{
								scriptIndex = 0;
							}

							NWN2GameScript script = (NWN2GameScript)_scriptList[scriptIndex];

							// Scripts that aren't loaded are skipped when only open scripts are searched
							if (script.Loaded || searchMode != SearchMode.OpenScripts)
							{
								// If were not looking for open scripts we need to load this script
								bool releaseAfterSearch = false;
								// Demand loads the script text. It is released only when nothing
								// matched, because a matching script stays open.
								if (!script.Loaded)
								{
									script.Demand();
									releaseAfterSearch = true;
								}

								// find in this file
								string checkSet = script.Data;

								if (CompareStrings(checkSet))
								{
									// Opens the matching script, keeps the dialog shown, points
									// the search at the newly active editor, and recurses so the
									// first match there gets selected.
									NWN2ToolsetMainForm.App.ShowResource(_scriptList[scriptIndex]);
									this.Show();
									ResetEditor();
									FindNext();
								}
								else if (releaseAfterSearch)
								{
									script.Release();
								}
							}
						}
						else
						{
							nextFile = true;
						}

						// Leaves the loop as soon as the script at scriptIndex contains a match.
						if (CompareStrings(((NWN2GameScript)_scriptList[scriptIndex]).Data))
						{
							break;
						}
					}
					while (!nextFile);
				}
				else
				{
					nextFile = true;
				}
			}


			return nextFile;
		}
		#endregion

		#region Search All Files
		// Build a list of every matching line in the scripts to search
		private void BuildScriptSearchResults()
		{
			bool anyResults = false;
			// The active viewer must be a script viewer here, because viewer.Script is read
			// directly.
			NWN2Toolset.NWN2.Views.NWN2ScriptViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2Toolset.NWN2.Views.NWN2ScriptViewer;
			NWN2GameScript activeScript = viewer.Script;

			// Clear List
			NWN2ToolsetMainForm.App.ScriptSearchResults.clear();

			List<string> lines = new List<string>();
			// The active script's lines come from the live editor rather than script.Data, and
			// each result records its line index i.
			lines.AddRange(viewer.Editor.Lines.ToStringArray());



			// look in open file for a match
			for (int i = 0; i < lines.Count; i++)
			{

				if (CompareStrings(lines[i]))
				{
					NWN2ToolsetMainForm.App.ScriptSearchResults.AddResult(activeScript, lines[i], i);
					anyResults = true;
				}
			}

			if (searchMode != SearchMode.CurrentScript)
			{
				foreach (NWN2GameScript script in _scriptList)
				{
					// skip open file
					if (script == activeScript)
					{
						continue;
					}
					lines.Clear();

					bool scriptLoaded = script.Loaded;
					if (!scriptLoaded)
					{
						if (searchMode == SearchMode.OpenScripts)
						{
							continue;
						}
						script.Demand();
					}

					// Testing the whole text first avoids splitting scripts that contain no match.
					if (CompareStrings(script.Data))
					{
						// Splits on '\r' only, so with CRLF text every line after the first keeps
						// a leading '\n'.
						lines.AddRange(script.Data.Split(new char[] { '\r' }));

						// look in file for a match
						for (int j = 0; j < lines.Count; j++)
						{
							if (CompareStrings(lines[j]))
							{
								NWN2ToolsetMainForm.App.ScriptSearchResults.AddResult(script, lines[j], j);
								anyResults = true;
							}
						}
					}

					// Releases only scripts that this method loaded itself.
					if (!scriptLoaded)
					{
						script.Release();
					}
				}
			}

			if (anyResults)
			{
				NWN2ToolsetMainForm.App.ShowScriptSearchResults();
				this.Hide();
			}
			else
			{
				MessageBox.Show(OEILocalization.RMManager.GetString(this.GetType(), "NoMatchResultsText"), OEILocalization.RMManager.GetString(this.GetType(), "FindNotFindTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion

		#region Replace
		/// <summary>
		/// Relies on the selection that the previous Highlight made. The match length (regex or
		/// find text) is deleted and tbReplace is inserted inside one update.
		/// </summary>
		private bool ReplaceText()
		{
			Find.Visible = true;
			// replace text
			if (SelectedEditor.Selection.SelectedText != "")
			{
				SelectedEditor.Source.BeginUpdate(UpdateReason.Clear);
				if (cbRegEx.Checked)
				{
					SelectedEditor.Source.DeleteRight(matchLength);
				}
				else
				{
					SelectedEditor.Source.DeleteRight(tbFind.Text.Length);
				}
				SelectedEditor.Source.Insert(tbReplace.Text);
				SelectedEditor.Source.EndUpdate();

				// offset position accordingly
				if (cbRegEx.Checked)
				{
					// Shifts the offset by the length change so later positions stay aligned.
					// Replacing "ab" with "xyz" moves the following text by +1.
					initialPosition += tbReplace.Text.Length - matchLength;
				}
				else
				{
					initialPosition += tbReplace.Text.Length - tbFind.Text.Length;
				}
			}

			// find next
			bool result = FindNext();

			return result;
		}

		/// <summary>
		/// Each false return means a match was selected, which the next call replaces. The count is
		/// therefore the number of matches selected before the search ran out.
		/// </summary>
		private void ReplaceAllText()
		{
			int iReplacements = 0;
			while (!ReplaceText())
			{
				iReplacements++;
			}

			MessageBox.Show(string.Format(OEILocalization.RMManager.GetString(this.GetType(), "ReplaceDoneText"), iReplacements), OEILocalization.RMManager.GetString(this.GetType(), "FindNotFindTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			VariableReset();
		}
		#endregion

		#region Highlight
		/// <summary>
		/// foundPos is relative to toSearch; adding startAt gives the position in the full editor
		/// text.
		/// </summary>
		private int Highlight(string toSearch, int startAt)
		{
			int foundPos = LocalIndexOf(toSearch);
			if (foundPos >= 0)
			{
				SelectedEditor.Selection.Clear();
				SelectedEditor.Selection.SelectionStart = foundPos + startAt;
				if (cbRegEx.Checked)
				{
					SelectedEditor.Selection.SelectionLength = matchLength;
				}
				else
				{
					SelectedEditor.Selection.SelectionLength = tbFind.Text.Length;
				}
			}
			return foundPos;
		}
		#endregion

		#region Data Management
		/// <summary>
		/// Index 0 (current script) and index 2 (all scripts) take every module script, while index
		/// 1 takes only loaded ones. The return value reflects only this first loop.
		/// </summary>
		private bool BuildScriptList()
		{
			bool anyScriptsLoaded = false;

			// add scripts to the valid script list
			foreach (DictionaryEntry scriptEntry in NWN2ToolsetMainForm.App.Module.Scripts)
			{
				if (cbSearchIn.SelectedIndex == 0 || cbSearchIn.SelectedIndex == 2 || ((NWN2GameScript)scriptEntry.Value).Loaded)
				{
					_scriptList.Add(scriptEntry.Value);
					anyScriptsLoaded = true;
				}
			}

			// add viewers to the valid viewer list
			// Need to search open viewers!
			List<NWN2Toolset.NWN2.Views.INWN2Viewer> viewers = NWN2ToolsetMainForm.App.GetAllViewers();

			// Clear viewers for single file seach!
			if (cbSearchIn.SelectedIndex == 0)
			{
				// For single-script search, only the active script viewer is kept.
				viewers.Clear();
				NWN2Toolset.NWN2.Views.NWN2ScriptViewer scriptView = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2Toolset.NWN2.Views.NWN2ScriptViewer;
				if (scriptView != null)
				{
					viewers.Add(scriptView);
				}
			}

			for (int i = 0; i < viewers.Count; i++)
			{
				// Appends scripts from open viewers that are not among the module's scripts.
				if (viewers[i] is NWN2Toolset.NWN2.Views.NWN2ScriptViewer && IsAValidScript((viewers[i] as NWN2Toolset.NWN2.Views.NWN2ScriptViewer).Script))
				{
					_scriptList.Add((viewers[i] as NWN2Toolset.NWN2.Views.NWN2ScriptViewer).Script);
				}
			}

			// find the active script
			for (int i = 0; i < _scriptList.Count; i++)
			{
				// Matches by name against the active viewer's resource, which must be an
				// NWN2GameScript. If no entry matches, scriptIndex keeps the 0 set by
				// VariableReset.
				if (((NWN2GameScript)_scriptList[i]).Name == ((NWN2GameScript)NWN2ToolsetMainForm.App.GetActiveViewer().ViewedResource).Name)
				{
					scriptIndex = i;
					startScriptIndex = i;
				}
			}

			return anyScriptsLoaded;

		}

		// Determine whether this script is not already one of the module's scripts
		private bool IsAValidScript(NWN2GameScript ScriptToCompare)
		{
			// Compares by reference, so it returns true only for a script object that is not in
			// the module collection.
			foreach (DictionaryEntry scriptEntry in NWN2ToolsetMainForm.App.Module.Scripts)
			{
				NWN2GameScript script = scriptEntry.Value as NWN2GameScript;
				if (script == ScriptToCompare)
				{
					return false;
				}
			}
			return true;
		}

		// true if passes all checks
		private bool CompareStrings(string toCheck)
		{
			if (LocalIndexOf(toCheck) >= 0)
			{
				return true;
			}
			return false;
		}
		#endregion

		#region Utility
		/// <summary>
		/// Whole-word mode is checked first and takes precedence over regex. Case-insensitive
		/// matching upper-cases both strings.
		/// </summary>
		private int LocalIndexOf(string toSearch)
		{
			if (toSearch == null)
			{
				return -1;
			}
			if (cbMatchWholeWordsOnly.Checked)
			{
				if (!cbMatchCase.Checked)
				{
					return MatchRoutine(toSearch.ToUpper(), tbFind.Text.ToUpper());
				}
				return MatchRoutine(toSearch, tbFind.Text);
			}
			if (!cbRegEx.Checked)
			{
				if (cbMatchCase.Checked)
				{
					return toSearch.IndexOf(tbFind.Text);
				}
				string text = toSearch.ToUpper();
				string value = tbFind.Text.ToUpper();
				return text.IndexOf(value);
			}
			// An invalid pattern leaves regExSearcher null, so every call retries compiling it and
			// returns -1.
			if (regExSearcher == null)
			{
				try
				{
					regExSearcher = new System.Text.RegularExpressions.Regex(tbFind.Text);
				}
				catch (ArgumentException)
				{
					return -1;
				}
			}
			System.Text.RegularExpressions.Match match = regExSearcher.Match(toSearch);
			if (match.Success)
			{
				matchLength = match.Length;
				return match.Index;
			}
			return -1;
		}

		/// <summary>
		/// The list must be cleared first because BuildScriptList only appends. startScriptIndex is
		/// not reset here.
		/// </summary>
		private void VariableReset()
		{
			ResetEditor();

			// change scripts to search
			_scriptList.Clear();

			scriptIndex = 0;

			BuildScriptList();

			SelectedEditor.Selection.Clear();
		}

		/// <summary>
		/// The active viewer must be a script viewer. The editor's full text becomes the search
		/// tail, and the offset goes back to 0.
		/// </summary>
		private void ResetEditor()
		{
			SelectedEditor = ((NWN2Toolset.NWN2.Views.NWN2ScriptViewer)NWN2ToolsetMainForm.App.GetActiveViewer()).Editor;
			if (SelectedEditor == null)
			{
				MessageBox.Show("no editor selected");
			}
			toSeachTextCopy = SelectedEditor.Text;
			initialPosition = 0;
		}

		private bool WildCardsIndexOf(string toSearch, string foundString)
		{
			if (foundString.Contains("*"))
			{
				return toSearch.Contains(foundString);
			}
			else if (MatchRoutine(toSearch, foundString) >= 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Splits the text into whitespace-separated tokens and returns the start of the first
		/// token equal to the find text. For "int x;", "x;" matches but "x" does not, because
		/// punctuation stays in the token. A find text containing '*' falls back to a plain
		/// IndexOf.
		/// </summary>
		private int MatchRoutine(string toSearch, string foundString)
		{
			int index = 0;
			if (foundString.Contains("*"))
			{
				return toSearch.IndexOf(foundString);
			}
			while (index < toSearch.Length)
			{
				string element = GetElement(toSearch, index);
				if (element == foundString)
				{
					// When the token was reached by skipping a leading space, its start is one
					// past index.
					return toSearch[index] == ' ' ? index + 1 : index;
				}
				// After a skipped leading space, this advance lands on the separator after the
				// token, and the next GetElement call skips it.
				index += (element.Length + 1);
			}
			return -1;
		}

		/// <summary>
		/// startAt must be less than the length. One leading space is skipped, then characters are
		/// read until a space, newline, carriage return, tab, vertical tab (11) or form feed.
		/// </summary>
		private string GetElement(string toSearch, int startAt)
		{

			string ret = "";
			if (toSearch[startAt] == ' ')
			{
				startAt++;
			}
			while (startAt < toSearch.Length && toSearch[startAt] != ' ' && toSearch[startAt] != '\n' && toSearch[startAt] != '\r' && toSearch[startAt] != '\t' && toSearch[startAt] != 11 && toSearch[startAt] != '\f')
			{
				ret += toSearch[startAt++];
			}
			return ret;
		}


		#endregion

		/// <summary>
		/// VariableReset runs before searchMode changes, but BuildScriptList reads cbSearchIn
		/// directly, so the list already matches the new choice.
		/// </summary>
		private void cbSearchIn_SelectedIndexChanged(System.Object sender, EventArgs e)
		{
			VariableReset();

			searchMode = (SearchMode)cbSearchIn.SelectedIndex;
		}

		private void tbFind_TextChanged(System.Object sender, EventArgs e)
		{
			VariableReset();

			regExSearcher = null; // Reset
		}

		private void NWN2EditorSearchDialog_Load(System.Object sender, EventArgs e)
		{
			// Setting the index fires SelectedIndexChanged, which builds the list for the current
			// script when the dialog loads.
			cbSearchIn.SelectedIndex = 0;
		}

		/// <summary>
		/// Enter and Activated both call this, so the find box gets focus whenever the dialog is
		/// activated.
		/// </summary>
		private void SearchDialog_Enter(System.Object sender, EventArgs e)
		{
			tbFind.Focus();
		}

		private void NWN2EditorSearchDialog_FormClosed(System.Object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (parentForm != null)
			{
				parentForm.Resize -= new EventHandler(parent_Resize);
			}
		}

		private void closeButton_Click(System.Object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// F3 acts like the ReplaceAll button and Escape closes the dialog; the key is still passed
		/// on to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == Keys.F3)
			{
				ReplaceAll_Click(null, null);
			}
			if (keyData == Keys.Escape)
			{
				Close();
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void closeButton_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void NWN2EditorSearchDialog_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
	}
}

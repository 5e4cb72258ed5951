/*
 * Searches the module's conversations for user-entered text and steps through, lists or replaces
 * the hits. generateAllResults fills m_myResults by scanning entry text (prefixed with the
 * speaker), reply text, action script names and condition text. It then scans, through
 * lookInEntireProject, conversations open in viewers that are not in the module's collection.
 * m_next is a cursor into that list: find-next and replace-next select the hit at m_next in the
 * conversation tree and advance it, while the second button acts on every hit at once. Changing
 * the find or replace text, the case, whole-word or replace boxes, the scope, or the dialog's
 * visibility calls resetSearch, so the next click rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OEIShared.Utils;
using GlacialComponents.Controls.GlacialTreeList;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.UI;
using OEILocalization;

namespace NWN2Toolset.NWN2.Dialogs
{
    /// <summary>
    /// A tool window that keeps its hit list and cursor between button clicks, so repeated clicks
    /// walk the same list until resetSearch clears it.
    /// </summary>
    public class NWN2ConversationSearchDialog : Form
    {
        /// <summary>
        /// Identifies one hit by its conversation and its position in that conversation's Entries
        /// or Replies list; stored boxed in m_myResults.
        /// </summary>
        struct SearchResult
        {
            public NWN2GameConversation Convo;
            /// <summary>
            /// Index into Replies when isReply is true, else into Entries; every select and replace
            /// path reads the hit back through this index.
            /// </summary>
            public int matchLine;
            public bool isReply;
        }

        Label label1;
        TextBox tbFind;
        CheckBox cbCaseSensitive;
        CheckBox cbRegEx;
        Button bnFindAll;
        CheckBox cbReplace;
        TextBox tbReplace;
        Label label2;
        /// <summary>
        /// Hits in scan order. Empty means "not searched yet", so each find or replace path
        /// regenerates the list when it is empty.
        /// </summary>
        System.Collections.ArrayList m_myResults = new System.Collections.ArrayList();
        /// <summary>
        /// Index of the next hit to select. After a find-next or replace-next, m_next - 1 is the
        /// hit currently selected in the tree.
        /// </summary>
        int m_next;
        /// <summary>
        /// Name of the conversation shown in the active viewer at the last click; a hit in any
        /// other conversation is opened with ShowResource first.
        /// </summary>
        private String m_currentConvo;
        Button bnFind;
        Button bnReset;
        CheckBox cbWhole;
        static NWN2ConversationSearchDialog m_Instance = null;
        /// <summary>
        /// Compiled find pattern, rebuilt whenever the find text changes or RegEx is ticked; null
        /// when the pattern fails to parse.
        /// </summary>
        private Regex m_rx = null;
        GTLTreeNode m_currentRoot;
        /// <summary>
        /// Viewer captured at the last Find or Reset click; selection, focus and tree refreshes all
        /// go through it.
        /// </summary>
        NWN2ConversationViewer m_viewer = null;
        Label label3;
        /// <summary>
        /// Search scope by index: 0 scans only the conversation in the active viewer, 1 scans every
        /// loaded module conversation, 2 also loads and scans unloaded ones.
        /// </summary>
        ComboBox cbSearchLocationType;

        System.ComponentModel.Container components = null;

        public NWN2ConversationSearchDialog(Form aOwner)
        {
            // The owner is set before the controls are built, so the dialog stays tied to the
            // toolset window.
            this.Owner = aOwner;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their localized text and layout from resources. bnFind
        /// is the AcceptButton, so Enter runs find-next or replace-next, and TopMost keeps the
        /// dialog above the toolset.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2ConversationSearchDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.tbFind = new System.Windows.Forms.TextBox();
            this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.cbRegEx = new System.Windows.Forms.CheckBox();
            this.bnFind = new System.Windows.Forms.Button();
            this.cbReplace = new System.Windows.Forms.CheckBox();
            this.tbReplace = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bnReset = new System.Windows.Forms.Button();
            this.bnFindAll = new System.Windows.Forms.Button();
            this.cbWhole = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSearchLocationType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbFind
            // 
            resources.ApplyResources(this.tbFind, "tbFind");
            this.tbFind.Name = "tbFind";
            this.tbFind.TextChanged += new System.EventHandler(this.tbFind_TextChanged);
            // 
            // cbCaseSensitive
            // 
            resources.ApplyResources(this.cbCaseSensitive, "cbCaseSensitive");
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.CheckedChanged += new System.EventHandler(this.cbCaseSensitive_CheckedChanged);
            // 
            // cbRegEx
            // 
            resources.ApplyResources(this.cbRegEx, "cbRegEx");
            this.cbRegEx.Name = "cbRegEx";
            this.cbRegEx.CheckedChanged += new System.EventHandler(this.cbRegEx_CheckedChanged);
            // 
            // bnFind
            // 
            resources.ApplyResources(this.bnFind, "bnFind");
            this.bnFind.Name = "bnFind";
            this.bnFind.Click += new System.EventHandler(this.bnFind_Click);
            // 
            // cbReplace
            // 
            resources.ApplyResources(this.cbReplace, "cbReplace");
            this.cbReplace.Name = "cbReplace";
            this.cbReplace.CheckedChanged += new System.EventHandler(this.cbReplace_CheckedChanged);
            // 
            // tbReplace
            // 
            resources.ApplyResources(this.tbReplace, "tbReplace");
            this.tbReplace.Name = "tbReplace";
            this.tbReplace.TextChanged += new System.EventHandler(this.tbReplace_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bnReset
            // 
            resources.ApplyResources(this.bnReset, "bnReset");
            this.bnReset.Name = "bnReset";
            this.bnReset.Click += new System.EventHandler(this.bnReset_Click);
            // 
            // bnFindAll
            // 
            resources.ApplyResources(this.bnFindAll, "bnFindAll");
            this.bnFindAll.Name = "bnFindAll";
            this.bnFindAll.Click += new System.EventHandler(this.bnFindAll_Click);
            // 
            // cbWhole
            // 
            resources.ApplyResources(this.cbWhole, "cbWhole");
            this.cbWhole.Name = "cbWhole";
            this.cbWhole.CheckedChanged += new System.EventHandler(this.cbWhole_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbSearchLocationType
            // 
            this.cbSearchLocationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchLocationType.FormattingEnabled = true;
            this.cbSearchLocationType.Items.AddRange(new object[] {
            resources.GetString("cbSearchLocationType.Items"), 
            resources.GetString("cbSearchLocationType.Items1"),
            resources.GetString("cbSearchLocationType.Items2")});
            resources.ApplyResources(this.cbSearchLocationType, "cbSearchLocationType");
            this.cbSearchLocationType.Name = "cbSearchLocationType";
            this.cbSearchLocationType.SelectedIndexChanged += new System.EventHandler(this.cbSearchLocationType_SelectedIndexChanged);
            // 
            // NWN2ConversationSearchDialog
            // 
            this.AcceptButton = this.bnFind;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSearchLocationType);
            this.Controls.Add(this.cbWhole);
            this.Controls.Add(this.bnFindAll);
            this.Controls.Add(this.bnReset);
            this.Controls.Add(this.tbReplace);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbReplace);
            this.Controls.Add(this.bnFind);
            this.Controls.Add(this.cbRegEx);
            this.Controls.Add(this.cbCaseSensitive);
            this.Controls.Add(this.tbFind);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NWN2ConversationSearchDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.NWN2ConversationSearchDialog_VisibleChanged);
            this.Load += new System.EventHandler(this.NWN2ConversationSearchDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void bnFind_Click(object sender, EventArgs e)
        {
            // Every search needs a conversation viewer in front; without one a warning is shown
            // and nothing changes.
            NWN2ConversationViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2ConversationViewer;
            if (viewer == null)
            {
                string message = RMManager.GetString(GetType(), "m_kMessageBoxResetWarning");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The viewed resource is assumed to be a conversation because the viewer is a
            // conversation viewer.
            m_currentConvo = ((NWN2GameConversation)(viewer.ViewedResource)).Name;

            // The extra button is shown only in replace mode, where it moves the selection on
            // without replacing the selected hit.
            bnFindAll.Visible = cbReplace.Checked;

            // reset the data
            if (m_viewer != viewer)
            {
                // Only the viewer and tree root are updated here; the hit list is kept, so a
                // second click continues from m_next.
                m_viewer = viewer;
                m_currentRoot = null;
            }
            if (cbReplace.Checked)
            {
                // Each click replaces the hit selected by the previous click, then selects the
                // next one.
                replaceResults();
            }
            else
            {
                // False only when a fresh scan finds nothing, so the message is shown and the
                // state cleared.
                if (!findNextResult())
                {
                    string message = RMManager.GetString(GetType(), "m_kMessageBoxResetWarningWholeModule");
                    MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    resetSearch();
                }
            }

            // gotoNextResult focuses the viewer, so focus is pulled back here to let Enter trigger
            // bnFind again.
            Select();
            bnFind.Select();
        }

        private void bnReset_Click(object sender, EventArgs e)
        {
            NWN2ConversationViewer viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2ConversationViewer;
            if (viewer == null)
            {
                string message = RMManager.GetString(GetType(), "m_kMessageBoxResetWarning");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            m_currentConvo = ((NWN2GameConversation)(viewer.ViewedResource)).Name;

            // reset the data
            if (m_viewer != viewer)
            {
                m_viewer = viewer;
                m_currentRoot = null;
            }
            // Replace mode rewrites every hit at once; otherwise all hits go to the results panel.
            if (cbReplace.Checked)
            {
                replaceAllResults();
            }
            else
            {
                findAllResults();
            }
            // Both paths leave the list cleared, so the next click rescans from scratch.
            resetSearch();
        }

        private void bnFindAll_Click(object sender, EventArgs e)
        {
            // In replace mode this skips the selected hit: it selects m_myResults[m_next], so the
            // next replace acts on that one and the previous selection is never replaced.
            gotoNextResult();
        }

        private bool findNextResult()
        {
            // The list is built only on the first click after a reset; later clicks reuse it.
            if (m_myResults.Count == 0 && !generateAllResults())
            {
                return false;
            }
            gotoNextResult();
            return true;
        }

        private void replaceAllResults()
        {
            if (m_myResults.Count == 0 && !generateAllResults())
            {
                string message = RMManager.GetString(GetType(), "m_kMessageBoxNotFound");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                resetSearch();
                return;
            }
            // Every hit is rewritten in the current language only. m_currentConvo is not updated,
            // so each hit outside the starting conversation calls ShowResource again.
            for (int i = 0; i < m_myResults.Count; ++i)
            {
                SearchResult result = (SearchResult)m_myResults[i];
                if (result.Convo.Name != m_currentConvo)
                {
                    NWN2ToolsetMainForm.App.ShowResource(result.Convo);
                }
                string text = "";
                if (result.isReply)
                {
                    text = result.Convo.Replies[result.matchLine].Text[BWLanguages.CurrentLanguage];
                }
                else
                {
                    text = result.Convo.Entries[result.matchLine].Text[BWLanguages.CurrentLanguage];
                }
                // All occurrences in the line are replaced, not just one, under the same case and
                // whole-word rules as the search.
                text = replaceSearchText(text);
                if (result.isReply)
                {
                    result.Convo.Replies[result.matchLine].Text[BWLanguages.CurrentLanguage] = text;
                    // Refreshing the connector's tree item makes the new text appear in the
                    // viewer.
                    m_viewer.RefreshTreeItemForConnector(result.Convo.Replies[result.matchLine].OwningConnector);
                }
                else
                {
                    result.Convo.Entries[result.matchLine].Text[BWLanguages.CurrentLanguage] = text;
                    m_viewer.RefreshTreeItemForConnector(result.Convo.Entries[result.matchLine].OwningConnector);
                }
            }
        }

        private void gotoNextResult()
        {
            // Guards against m_next running past the end; m_next == Count is handled below with a
            // message.
            if (m_next > m_myResults.Count)
            {
                bnFindAll.Visible = false;
                return;
            }
            // Clears the previous selection so only the new hit is highlighted.
            foreach (GTLTreeNode node in m_viewer.SelectedTreeNodes)
            {
                node.Selected = false;
            }
            if (m_next < m_myResults.Count)
            {
                SearchResult result = (SearchResult)m_myResults[m_next];
                if (result.Convo.Name != m_currentConvo)
                {
                    NWN2ToolsetMainForm.App.ShowResource(result.Convo);
                }
                m_viewer.Focus();
                // Selecting the node throws when a connector has no tree node; that hit is passed
                // over silently.
                try
                {
                    if (result.isReply)
                    {
                        result.Convo.Replies[result.matchLine].OwningConnector.TreeNode.Selected = true;
                        result.Convo.Replies[result.matchLine].OwningConnector.TreeNode.EnsureVisible();
                    }
                    else
                    {
                        result.Convo.Entries[result.matchLine].OwningConnector.TreeNode.Selected = true;
                        result.Convo.Entries[result.matchLine].OwningConnector.TreeNode.EnsureVisible();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The cursor advances even when selection failed, so a bad hit cannot block
                    // the walk.
                    m_next++;
                }
            }
            else
            {
                // Reached when every hit has been shown; the state is reset so the next click
                // starts from the first hit.
                string message = RMManager.GetString(GetType(), "m_kMessageBoxResetWarningWholeModule");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                bnFindAll.Visible = false;
                resetSearch();
            }
        }

        private void replaceResults()
        {
            if (m_myResults.Count == 0 && !generateAllResults())
            {
                // Clears any leftover tree selection before reporting that nothing matched.
                CommonUtils.ClearGlacialTreeListSelection(m_viewer.TreeRootNode);
                string message = RMManager.GetString(GetType(), "m_kMessageBoxNotFound");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                resetSearch();
                return;
            }
            // The first click (m_next == 0) only selects hit 0. With two hits: click 1 selects hit
            // 0; click 2 replaces hit 0 and selects hit 1; click 3 replaces hit 1, finds m_next ==
            // Count and shows the end message.
            if (m_next != 0)
            {
                SearchResult result = (SearchResult)m_myResults[m_next - 1];
                foreach (GTLTreeNode node in m_viewer.SelectedTreeNodes)
                {
                    node.Selected = false;
                }
                string text = "";
                if (result.isReply)
                {
                    text = result.Convo.Replies[result.matchLine].Text[BWLanguages.CurrentLanguage];
                }
                else
                {
                    text = result.Convo.Entries[result.matchLine].Text[BWLanguages.CurrentLanguage];
                }
                text = replaceSearchText(text);
                if (result.isReply)
                {
                    result.Convo.Replies[result.matchLine].Text[BWLanguages.CurrentLanguage] = text;
                    m_viewer.RefreshTreeItemForConnector(result.Convo.Replies[result.matchLine].OwningConnector);
                }
                else
                {
                    result.Convo.Entries[result.matchLine].Text[BWLanguages.CurrentLanguage] = text;
                    m_viewer.RefreshTreeItemForConnector(result.Convo.Entries[result.matchLine].OwningConnector);
                }
            }
            // Selects the following hit so the user sees what the next click will replace.
            if (m_next < m_myResults.Count)
            {
                SearchResult next = (SearchResult)m_myResults[m_next];
                if (next.Convo.Name != m_currentConvo)
                {
                    NWN2ToolsetMainForm.App.ShowResource(next.Convo);
                }
                // As in gotoNextResult, a hit without a tree node is not selected, but is still
                // replaced on the next click.
                try
                {
                    if (next.isReply)
                    {
                        next.Convo.Replies[next.matchLine].OwningConnector.TreeNode.Selected = true;
                        next.Convo.Replies[next.matchLine].OwningConnector.TreeNode.EnsureVisible();
                    }
                    else
                    {
                        next.Convo.Entries[next.matchLine].OwningConnector.TreeNode.Selected = true;
                        next.Convo.Entries[next.matchLine].OwningConnector.TreeNode.EnsureVisible();
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                string message = RMManager.GetString(GetType(), "m_kMessageBoxResetWarningWholeModule");
                MessageBox.Show(message, RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                bnFindAll.Visible = false;
                resetSearch();
                return;
            }
            // Advanced only when a next hit was selected; the end branch has already reset m_next
            // to 0.
            m_next++;
        }

        private string replaceSearchText(string text)
        {
            // The position is found in upper-cased copies and then applied to the original text,
            // so the original casing around the hit is kept.
            if (!cbCaseSensitive.Checked)
            {
                int index = findSearchText(text.ToUpper(), tbFind.Text.ToUpper());
                if (index < 0)
                {
                    return text;
                }
                text = text.Remove(index, tbFind.Text.Length);
                text = text.Insert(index, tbReplace.Text);
                // Searching resumes after the inserted text, so a replacement containing the find
                // text is not matched again. For "Go go GO" with find "go" and replace "run": hits
                // at 0, 4 and 8 give "run run run", and the search stops at index 11.
                index += tbReplace.Text.Length;
                while (findSearchText(text.Substring(index).ToUpper(), tbFind.Text.ToUpper()) >= 0)
                {
                    string rest = text.Substring(index);
                    index += findSearchText(rest.ToUpper(), tbFind.Text.ToUpper());
                    text = text.Remove(index, tbFind.Text.Length);
                    text = text.Insert(index, tbReplace.Text);
                    index += tbReplace.Text.Length;
                }
            }
            else if (!cbWhole.Checked)
            {
                // String.Replace is case-exact and replaces every occurrence.
                text = text.Replace(tbFind.Text, tbReplace.Text);
            }
            else
            {
                // Each pass looks only at the part after the last replacement; stringContains and
                // findFirstWithSpaceDelim apply the same word rules.
                int index = 0;
                // The case-sensitive whole-word check and position are both case-exact.
                while (stringContains(text.Substring(index), tbFind.Text))
                {
                    string rest = text.Substring(index);
                    index += findFirstWithSpaceDelim(rest, tbFind.Text);
                    text = text.Remove(index, tbFind.Text.Length);
                    text = text.Insert(index, tbReplace.Text);
                    index += tbReplace.Text.Length;
                }
            }
            return text;
        }

        /// <summary>
        /// Where chk starts in str: as a whole word when Whole word is ticked, else anywhere; -1
        /// when it is not there.
        /// </summary>
        private int findSearchText(string str, string chk)
        {
            return cbWhole.Checked ? findFirstWithSpaceDelim(str, chk) : str.IndexOf(chk);
        }

        private bool generateAllResults()
        {
            bool userAddedConvo = false;
            // Walks every conversation in the module; the scope index decides which ones are
            // scanned.
            foreach (System.Collections.DictionaryEntry conv in NWN2ToolsetMainForm.App.Module.Conversations)
            {
                bool doneWithConvo = false;
                NWN2GameConversation convo = conv.Value as NWN2GameConversation;

                // Unloaded conversations are skipped except in scope 2, where they are loaded for
                // the scan and released afterwards.
                if (!convo.Loaded)
                {
                    if (cbSearchLocationType.SelectedIndex == 2)
                    {
                        convo.Demand();
                        userAddedConvo = true;
                    }
                    else
                    {
                        doneWithConvo = true;
                    }
                }
                else
                {
                    // Loaded conversations were not loaded by this search, so they must not be
                    // released.
                    userAddedConvo = false;
                    if (cbSearchLocationType.SelectedIndex == 0 && convo.Name != m_currentConvo)
                    {
                        doneWithConvo = true;
                    }
                }

                // In scope 2 doneWithConvo is always false, so every conversation is scanned.
                if (cbSearchLocationType.SelectedIndex == 2 || doneWithConvo == false)
                {
                    for (int i = 0; i < convo.Entries.Count; ++i)
                    {
                        String value = convo.Entries[i].Text[BWLanguages.CurrentLanguage];
                        // Lines without an owning connector are skipped; select and refresh both
                        // go through the connector.
                        if (convo.Entries[i].OwningConnector != null)
                        {
                            // Entry text is tested as "<Speaker>: text", so the find text can
                            // match the speaker tag as well as the spoken line. Reply text is
                            // tested bare.
                            if (doesItemContainSearchText("<" + convo.Entries[i].Speaker + ">: " + value) || doesItemContainSearchText(convo.Entries[i].Actions) || doesItemContainSearchText(convo.Entries[i].OwningConnector.Conditions))
                            {
                                SearchResult searchResult = new SearchResult();
                                searchResult.Convo = convo;
                                searchResult.matchLine = i;
                                searchResult.isReply = false;
                                m_myResults.Add(searchResult);
                            }
                        }
                    }
                    for (int i = 0; i < convo.Replies.Count; ++i)
                    {
                        String value = convo.Replies[i].Text[BWLanguages.CurrentLanguage];
                        if (convo.Replies[i].OwningConnector != null)
                        {
                            if (doesItemContainSearchText(value) || doesItemContainSearchText(convo.Replies[i].Actions) || doesItemContainSearchText(convo.Replies[i].OwningConnector.Conditions))
                            {
                                SearchResult searchResult = new SearchResult();
                                searchResult.Convo = convo;
                                searchResult.matchLine = i;
                                searchResult.isReply = true;
                                m_myResults.Add(searchResult);
                            }
                        }
                    }
                }
                if (userAddedConvo)
                {
                    // Only conversations loaded by this scan are released.
                    convo.Release(); // queues resource for memory cleanup
                }

                // In scope 0 the scan stops once the current conversation is done and reports
                // success even with no hits; find-next then reaches gotoNextResult's end branch,
                // which shows the message and resets.
                if (cbSearchLocationType.SelectedIndex == 0 && convo.Name == m_currentConvo)
                {
                    return true;
                }
            }
            // Also scans conversations open in viewers that are not in the module's collection;
            // its return value is not used, and the final count decides the result.
            lookInEntireProject();

            if (m_myResults.Count == 0)
            {
                return false;
            }
            return true;
        }

        bool doesItemContainSearchText(NWN2ScriptFunctorCollection functor)
        {
            foreach (NWN2ScriptFunctor actFunctors in functor)
            {
                // Action scripts match on their full name with the upper-case ".NSS" text removed.
                if (doesItemContainSearchText(actFunctors.Script.FullName.Replace(".NSS", "")))
                {
                    return true;
                }
            }
            return false;
        }
        bool doesItemContainSearchText(NWN2ConditionalFunctorCollection functor)
        {
            foreach (NWN2ConditionalFunctor cntFunctors in functor)
            {
                // Conditions match on their ToString form.
                if (doesItemContainSearchText(cntFunctors.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        private bool lookInEntireProject()
        {
            List<INWN2Viewer> viewers = NWN2ToolsetMainForm.App.GetAllViewers();
            List<NWN2GameConversation> unloadedConvos = new List<NWN2GameConversation>();

            // Scope 0 limits this pass to the viewer captured at the click.
            if (cbSearchLocationType.SelectedIndex == 0)
            {
                viewers.Clear();
                viewers.Add(m_viewer);
            }

            for (int j = 0; j < viewers.Count; ++j)
            {
                // Only viewers whose conversation is outside the module's collection are added, so
                // module conversations are not scanned twice.
                if (viewers[j] is NWN2ConversationViewer && addConvo(((viewers[j] as NWN2ConversationViewer).Conversation)))
                {
                    unloadedConvos.Add(((viewers[j] as NWN2ConversationViewer).Conversation));
                }
            }

            foreach (NWN2GameConversation convo in unloadedConvos)
            {
                for (int i = 0; i < convo.Entries.Count; ++i)
                {
                    String value = convo.Entries[i].Text[BWLanguages.CurrentLanguage];
                    if (convo.Entries[i].OwningConnector != null)
                    {
                        if (doesItemContainSearchText("<" + convo.Entries[i].Speaker + ">: " + value) || doesItemContainSearchText(convo.Entries[i].Actions) || doesItemContainSearchText(convo.Entries[i].OwningConnector.Conditions))
                        {
                            SearchResult searchResult = new SearchResult();
                            {
                                searchResult.Convo = convo;
                                searchResult.matchLine = i;
                                searchResult.isReply = false;
                            };
                            m_myResults.Add(searchResult);
                        }
                    }
                }
                for (int i = 0; i < convo.Replies.Count; ++i)
                {
                    String value = convo.Replies[i].Text[BWLanguages.CurrentLanguage];
                    if (convo.Replies[i].OwningConnector != null)
                    {
                        if (doesItemContainSearchText(value) || doesItemContainSearchText(convo.Replies[i].Actions) || doesItemContainSearchText(convo.Replies[i].OwningConnector.Conditions))
                        {
                            SearchResult searchResult = new SearchResult();
                            {
                                searchResult.Convo = convo;
                                searchResult.matchLine = i;
                                searchResult.isReply = true;
                            };
                            m_myResults.Add(searchResult);
                        }
                    }
                }

                // Mirrors generateAllResults: in scope 0 the pass ends after the current
                // conversation.
                if (cbSearchLocationType.SelectedIndex == 0 && convo.Name == m_currentConvo)
                {
                    return true;
                }
            }

            if (m_myResults.Count == 0)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Returns false when the conversation is one of the module's collection values, compared
        /// with ==, and true otherwise, so true means the conversation is found only in an open
        /// viewer.
        /// </summary>
        private bool addConvo(NWN2GameConversation convo)
        {
            foreach (System.Collections.DictionaryEntry conv in NWN2ToolsetMainForm.App.Module.Conversations)
            {
                if (conv.Value as NWN2GameConversation == convo)
                {
                    return false;
                }
            }
            return true;
        }

        private void cbWhole_CheckedChanged(object sender, EventArgs e)
        {
            resetSearch();
        }

        private void cbRegEx_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRegEx.Checked)
            {
                // The regex is built without options, so regex searches are always case-sensitive.
                // The case box is disabled to show this. An invalid pattern leaves no regex, so
                // nothing matches.
                try
                {
                    m_rx = new Regex(tbFind.Text);
                }
                catch (ArgumentException)
                {
                    m_rx = null;
                }
            }
            // Disabling the case box while RegEx is ticked matches the case-sensitive regex
            // matching.
            cbCaseSensitive.Enabled = !cbRegEx.Checked;
        }

        private void NWN2ConversationSearchDialog_VisibleChanged(object sender, EventArgs e)
        {
            resetSearch();
        }

        private void tbFind_TextChanged(object sender, EventArgs e)
        {
            // Any edit invalidates the hit list before the pattern is rebuilt.
            resetSearch();
            if (cbRegEx.Checked)
            {
                try
                {
                    m_rx = new Regex(tbFind.Text);
                }
                catch (ArgumentException)
                {
                    m_rx = null;
                }
            }
        }

        private void tbReplace_TextChanged(object sender, EventArgs e)
        {
            resetSearch();
        }

        private void cbCaseSensitive_CheckedChanged(object sender, EventArgs e)
        {
            resetSearch();
        }

        void resetSearch()
        {
            // Clearing the list forces the next find or replace to rescan with the current
            // settings, and restarts the cursor at the first hit.
            m_next = 0;
            bnFindAll.Visible = false;
            m_myResults.Clear();
        }

        private bool doesItemContainSearchText(string str)
        {
            // An empty find text matches nothing. Whole-word mode ignores the regex pattern and
            // does a plain word match, case-insensitive unless Case sensitive is ticked (with
            // RegEx ticked, always).
            if (tbFind.Text.Length == 0)
            {
                return false;
            }
            // Whole-word mode treats a find text containing a space as a plain substring; see
            // stringContains.
            if (cbWhole.Checked)
            {
                if (cbRegEx.Checked || !cbCaseSensitive.Checked)
                {
                    return stringContains(str.ToUpper(), tbFind.Text.ToUpper());
                }
                else
                {
                    return stringContains(str, tbFind.Text);
                }
            }
            else
            {
                // Plain mode is a substring test, case-exact or on upper-cased copies.
                if (!cbRegEx.Checked)
                {
                    if (cbCaseSensitive.Checked)
                    {
                        if (str.IndexOf(tbFind.Text) >= 0)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        string upperCaseStr = str.ToUpper();
                        string upperCaseTBFind = tbFind.Text.ToUpper();
                        if (upperCaseStr.IndexOf(upperCaseTBFind) >= 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (m_rx == null)
                    {
                        return false;
                    }

                    Match match = m_rx.Match(str);
                    if (match.Success == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void cbReplace_CheckedChanged(object sender, EventArgs e)
        {
            resetSearch();

            // Both branches load the same two captions; only the replace controls and the RegEx
            // box depend on the tick.
            if (cbReplace.Checked)
            {
                bnFind.Text = RMManager.GetString(GetType(), "m_kFindRegExConvoText");
                bnReset.Text = RMManager.GetString(GetType(), "m_kFindAllRegExConvoText");
                // Unticking RegEx keeps replacement plain, since replaceSearchText never uses the
                // pattern.
                cbRegEx.Checked = false;
            }
            else
            {
                bnFind.Text = RMManager.GetString(GetType(), "m_kFindRegExConvoText");
                bnReset.Text = RMManager.GetString(GetType(), "m_kFindAllRegExConvoText");
            }
            // The replace label and box appear only in replace mode, and RegEx cannot be ticked
            // again until replace mode is left.
            label2.Visible = cbReplace.Checked;
            tbReplace.Visible = cbReplace.Checked;
            cbRegEx.Enabled = !cbReplace.Checked;
        }

        void findAllResults()
        {
            List<NWN2GameConversation> unloadedConvos = new List<NWN2GameConversation>();
            NWN2ConversationSearchResultsControl myResultsControl = NWN2ToolsetMainForm.App.ConversationSearchResults;
            myResultsControl.clear();

            m_myResults.Clear();
            // The return value is ignored; the count of m_myResults is checked below.
            generateAllResults(); // m_myResults will be filled

            foreach (SearchResult result in m_myResults)
            {
                // Hits may point to conversations the scan released, so these are loaded again
                // while the results panel reads them, then released at the end.
                if (!result.Convo.Loaded)
                {
                    result.Convo.Demand();
                    unloadedConvos.Add(result.Convo);
                }
                myResultsControl.addResult(result.Convo, result.matchLine, result.isReply);
            }
            if (m_myResults.Count > 0)
            {
                // With hits, the results panel is shown and the dialog hidden; with none, only a
                // message is shown.
                NWN2ToolsetMainForm.App.ShowConversationSearchResults();
                this.Hide();
            }
            else
            {
                MessageBox.Show(RMManager.GetString(GetType(), "m_kMessageBoxNoFindResultsDialogConv"),
                                RMManager.GetString(GetType(), "m_kMessageBoxResetWarningTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }

            for (int j = 0; j < unloadedConvos.Count; ++j)
            {
                unloadedConvos[j].Release();
            }

            // The list is cleared so the next find-next rescans instead of reusing these hits.
            m_myResults.Clear();
        }

        bool stringContains(string str, string chk)
        {
            // A find text containing a space cannot be a single token, so it falls back to a
            // substring test.
            if (chk.Contains(" "))
            {
                return str.Contains(chk);
            }

            if (findFirstWithSpaceDelim(str, chk) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns where chk starts in str as a whole token bounded by isDelim characters, or -1.
        /// Tokens are compared exactly, so callers upper-case both strings for a case-insensitive
        /// test.
        /// </summary>
        int findFirstWithSpaceDelim(string str, string chk)
        {
            int oldIndex = 0;

            if (chk.Contains(" "))
            {
                return str.IndexOf(chk);
            }

            // For "a cat, go" and "go": the tokens "a" (oldIndex 0 to 2) and "cat" (2 to 6) fail,
            // then the space at 6 is skipped, "go" matches, and 7 is returned.
            while (oldIndex < str.Length)
            {
                string testStr = findNextWithSpaceDelim(str, oldIndex);
                if (testStr == chk)
                {
                    // The token starts after the single space findNextWithSpaceDelim skips.
                    return str.IndexOf(chk, oldIndex);
                }

                // The +1 steps over the delimiter that ended the token. Two delimiters in a row
                // give an empty token, which moves the scan on by one character.
                oldIndex = oldIndex + testStr.Length + 1;
            }
            return -1;
        }

        static bool isDelim(char ch)
        {
            // Characters that end a word. Any other character, such as '-' or '(', counts as part
            // of a word, so "go-go" is one token.
            switch (ch)
            {
                case ' ':
                case '!':
                case '\"':
                case '\'':
                case '\t':
                case '\n':
                case '\r':
                case '\f':
                case '*':
                case ',':
                case '.':
                case '?':
                case ';':
                case ':':
                    return true;
            }
            return false;
        }
        private string findNextWithSpaceDelim(string str, int oldIndex)
        {
            string ret = "";
            // The caller's loop keeps oldIndex below str.Length, so this index is always valid.
            // Only one leading space is skipped.
            if (str[oldIndex] == ' ')
            {
                ++oldIndex;
            }
            while (oldIndex < str.Length && !isDelim(str[oldIndex]))
            {
                ret += str[oldIndex++];
            }
            return ret;
        }

        private void cbSearchLocationType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            resetSearch();
            // Changing scope clears the old hits, which were gathered under a different scope.
            m_myResults.Clear();
        }

        private void NWN2ConversationSearchDialog_Load(object sender, System.EventArgs e)
        {
            // Starts each session in the current-conversation scope; setting the index also fires
            // the change handler, which resets the search.
            cbSearchLocationType.SelectedIndex = 0;
        }
    }
}

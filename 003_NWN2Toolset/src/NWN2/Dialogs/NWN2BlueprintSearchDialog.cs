/*
 * A reusable, non-modal find box that walks a blueprint tree list for nodes whose text or any
 * subitem text contains the typed string, ignoring case. Each search starts just after the
 * currently selected node, clears the selection, then selects and scrolls to the first match.
 * After a miss the selection stays cleared, so the next search begins again at the top. The box
 * turns red only if nothing has matched since the text last changed. BeginSearch or
 * ChangeBlueprintType must set the tree before any search runs. Closing by the user only hides the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;



namespace NWN2Toolset.NWN2.Dialogs
{
	//=====================================================================
	public partial class NWN2BlueprintSearchDialog : Form
	{
		//=================================================================
		public NWN2BlueprintSearchDialog()
		{
			InitializeComponent();
			this.TopLevel = true;
		}

		GlacialComponents.Controls.GlacialTreeList.GlacialTreeList m_pTree = null;
		/// <summary>
		/// True once any match is found for the current text. It stops a later miss at the end of
		/// the tree from turning the box red.
		/// </summary>
		bool m_bFoundMatch = false;
		int m_iSearchPosition = 0;

		//=================================================================
		#region Frame
		//-----------------------------------------------------------------
		public void ChangeBlueprintType(GlacialComponents.Controls.GlacialTreeList.GlacialTreeList tree)
		{
			// Only swaps the tree being searched; it doesn't show the dialog.
			m_pTree = tree;
		}

		//-----------------------------------------------------------------
		public void BeginSearch(GlacialComponents.Controls.GlacialTreeList.GlacialTreeList tree)
		{
			m_pTree = tree;

			// The form is hidden before Show is called with the main form as owner, then the text
			// box takes focus.
			this.Visible = false;
			Show(NWN2ToolsetMainForm.App);
			search_textbox.Select();
		}
		#endregion
		//=================================================================


		//=================================================================
		#region Search
		//-----------------------------------------------------------------
		void Search()
		{
			if (m_pTree.SelectedNodes.Count > 0)
			{
				// With nodes A, B and C and B selected (index 1), the search starts at index 2.
				// With no selection it starts at 0.
				m_iSearchPosition = m_pTree.AllNodes.IndexOf(m_pTree.SelectedNodes[0]) + 1;
			}
			else
			{
				m_iSearchPosition = 0;
			}

			// The selection is cleared before the empty-string check, so an empty search still
			// deselects.
			m_pTree.ClearSelection();

			//don't search if the string is empty
			if (this.SearchString == "")
				return;
			
			GlacialComponents.Controls.GlacialTreeList.GTLTreeNode pLastFoundNode = null;
			bool bMatchFound = false;
			for (int i = m_iSearchPosition; i < m_pTree.AllNodes.Count; i++)
			{
				pLastFoundNode = (GlacialComponents.Controls.GlacialTreeList.GTLTreeNode)m_pTree.AllNodes[i];

				//search the text shown
				if (pLastFoundNode.Text.ToLower().Contains(this.SearchString))
				{
					bMatchFound = true;
				}
				//search any subitems
				else if (ContainsMatch(pLastFoundNode.SubItems))
				{
					bMatchFound = true;
				}

				//if we found a match, stop looking
				if(bMatchFound)
				{
					break;
				}
			}

			//update fields based on our results
			if (bMatchFound)
			{
				search_textbox.BackColor =  System.Drawing.SystemColors.Window;
				m_bFoundMatch = true;
				// The stored position points just past the match. The next search recomputes its
				// start from this node's selection.
				m_iSearchPosition = m_pTree.AllNodes.IndexOf(pLastFoundNode) + 1;
				pLastFoundNode.Selected = true;
				pLastFoundNode.EnsureVisible();
			}
			else
			{
				m_iSearchPosition = 0;
			}

			//if nothing found, show red
			if (!m_bFoundMatch) 
			{
				search_textbox.BackColor =  System.Drawing.Color.IndianRed;
			}

		}

		//-----------------------------------------------------------------
		bool ContainsMatch(GlacialComponents.Controls.GlacialTreeList.GTLSubItemCollection column)
		{
			// Returns true on the first subitem whose lowercased text contains the search string.
			for (int j = 0; j < column.Count; j++)
			{
				GlacialComponents.Controls.GlacialTreeList.GTLSubItem item = (GlacialComponents.Controls.GlacialTreeList.GTLSubItem)column[j];

				if (item.Text.ToLower().Contains(this.SearchString))
				{
					return true;
				}
			}
			return false;
		}

		//-----------------------------------------------------------------
		private void Next_Callback(object sender, EventArgs e)
		{
			//don't search if the string is empty
			if (this.SearchString == "")
				return;
			Search();
		}

		//-----------------------------------------------------------------
		public string SearchString
		{
			get
			{
				// Lowercased so the comparisons in Search and ContainsMatch ignore case.
				return search_textbox.Text.ToLower();
			}
			set
			{
				search_textbox.Text = value;
			}
		}

		//-----------------------------------------------------------------
		void OnTextChanged(object sender, EventArgs e)
		{
			//reset search
			search_textbox.BackColor = System.Drawing.SystemColors.Window;
			// Editing the text forgets the last search, so the red state reflects only the new
			// string.
			m_bFoundMatch = false;
			m_iSearchPosition = 0;
		}

		//-----------------------------------------------------------------
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			//search on Enter
			if(e.KeyCode == Keys.Return)
			{
				if(this.SearchString == "")
					return;
				Search();
			}

			//close on Esc
			if(e.KeyCode == Keys.Escape)
			{
				// Close raises FormClosing with UserClosing, which hides the form instead of
				// disposing it.
				this.Close();
			}
		}

		//-----------------------------------------------------------------
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing by the user only hides the form, so the same instance can be reused by BeginSearch.
			if (e.CloseReason != CloseReason.UserClosing)
				return;
			e.Cancel = true;
			this.Hide();
		}
		#endregion
		//=================================================================


		//=================================================================
		#region Shortcut properties
		//-----------------------------------------------------------------
		public string Title
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}
		#endregion
		//=================================================================
	}
}

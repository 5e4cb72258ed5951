// working replacement of Crownwood.DotNetMagic (tabbed groups: sequences of tab leaves) built on WinForms Panel and TabControl
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	public enum IDE2005Style
	{
		Standard,
		StandardDark,
		Enhanced,
		EnhancedDark,
		VS2005Document
	}

	public class TGCloseRequestEventArgs : CancelEventArgs
	{
		private TabPage m_cPage;

		public TGCloseRequestEventArgs(TabPage cPage)
		{
			m_cPage = cPage;
		}

		public TabPage TabPage { get { return m_cPage; } }
	}

	public abstract class TabGroupBase
	{
		protected TabbedGroups m_cTabbedGroups;

		protected TabGroupBase(TabbedGroups cTabbedGroups)
		{
			m_cTabbedGroups = cTabbedGroups;
		}

		internal abstract Control GroupControl { get; }

		internal abstract void CollectLeaves(List<TabGroupLeaf> aLeaves);
	}

	/// <summary>
	/// A leaf shows its pages in one tab control. The close button at the right of the tab strip,
	/// the close shortcut or a middle click ask to close the shown page; a right click on a tab
	/// offers Close.
	/// </summary>
	public class TabGroupLeaf : TabGroupBase
	{
		private Crownwood.DotNetMagic.Controls.TabControl m_cTabControl = new Crownwood.DotNetMagic.Controls.TabControl();
		private Panel m_cPanel = new Panel();
		private Button m_cClose = new Button();

		public TabGroupLeaf(TabbedGroups cTabbedGroups) : base(cTabbedGroups)
		{
			m_cTabControl.Dock = DockStyle.Fill;
			m_cClose.Text = "x";
			m_cClose.FlatStyle = FlatStyle.Flat;
			m_cClose.SetBounds(0, 0, 18, 18);
			m_cClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_cClose.Visible = false;
			m_cClose.Click += delegate(object sender, EventArgs e) { m_cTabbedGroups.RequestClose(this, m_cTabControl.SelectedPage); };
			m_cPanel.Controls.Add(m_cClose);
			m_cPanel.Controls.Add(m_cTabControl);
			m_cPanel.Resize += delegate(object sender, EventArgs e) { m_cClose.Left = m_cPanel.ClientSize.Width - m_cClose.Width - 2; };
			m_cTabControl.PageChanged += delegate(object sender, EventArgs e)
			{
				m_cClose.Visible = m_cTabControl.SelectedPage != null;
				m_cTabbedGroups.OnLeafPageChanged(this);
			};
			m_cTabControl.Enter += delegate(object sender, EventArgs e) { m_cTabbedGroups.ActiveLeaf = this; };
			m_cTabControl.MouseDown += delegate(object sender, MouseEventArgs e) { m_cTabbedGroups.ActiveLeaf = this; };
			m_cTabControl.MouseUp += OnTabMouseUp;
			m_cTabControl.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyData == m_cTabbedGroups.CloseShortcut && e.KeyData != Keys.None)
					m_cTabbedGroups.RequestClose(this, m_cTabControl.SelectedPage);
			};
		}

		public TabPageCollection TabPages { get { return m_cTabControl.TabPages; } }

		public Crownwood.DotNetMagic.Controls.TabControl TabControl { get { return m_cTabControl; } }

		internal override Control GroupControl { get { return m_cPanel; } }

		internal override void CollectLeaves(List<TabGroupLeaf> aLeaves)
		{
			aLeaves.Add(this);
		}

		private void OnTabMouseUp(object sender, MouseEventArgs e)
		{
			TabPage cPage = null;
			for (int nIndex = 0; nIndex < m_cTabControl.TabCount; nIndex++)
			{
				if (m_cTabControl.GetTabRect(nIndex).Contains(e.Location))
					cPage = m_cTabControl.TabPages[nIndex];
			}
			if (cPage == null)
				return;
			if (e.Button == MouseButtons.Middle)
			{
				m_cTabbedGroups.RequestClose(this, cPage);
			}
			else if (e.Button == MouseButtons.Right)
			{
				TGCloseRequestEventArgs cArgs = new TGCloseRequestEventArgs(cPage);
				m_cTabbedGroups.OnPageContextMenu(cArgs);
				if (cArgs.Cancel)
					return;
				ContextMenuStrip cMenu = new ContextMenuStrip();
				cMenu.Items.Add("Close", null, delegate(object o, EventArgs a) { m_cTabbedGroups.RequestClose(this, cPage); });
				cMenu.Show(m_cTabControl, e.Location);
			}
		}
	}

	/// <summary>
	/// A sequence lays its children side by side (Horizontal) or one above the other (Vertical),
	/// sharing the space equally.
	/// </summary>
	public class TabGroupSequence : TabGroupBase
	{
		private List<TabGroupBase> m_aChildren = new List<TabGroupBase>();
		private Panel m_cPanel = new Panel();
		private LayoutDirection m_eDirection;

		public TabGroupSequence(TabbedGroups cTabbedGroups, LayoutDirection eDirection) : base(cTabbedGroups)
		{
			m_eDirection = eDirection;
			m_cPanel.Layout += OnPanelLayout;
		}

		public LayoutDirection Direction
		{
			get { return m_eDirection; }
			set { m_eDirection = value; Reposition(); }
		}

		public int Count { get { return m_aChildren.Count; } }

		public TabGroupBase this[int nIndex] { get { return m_aChildren[nIndex]; } }

		internal override Control GroupControl { get { return m_cPanel; } }

		internal override void CollectLeaves(List<TabGroupLeaf> aLeaves)
		{
			foreach (TabGroupBase cChild in m_aChildren)
				cChild.CollectLeaves(aLeaves);
		}

		private T Add<T>(T cChild) where T : TabGroupBase
		{
			m_aChildren.Add(cChild);
			m_cPanel.Controls.Add(cChild.GroupControl);
			Reposition();
			return cChild;
		}

		public TabGroupLeaf AddNewLeaf()
		{
			TabGroupLeaf cLeaf = Add(new TabGroupLeaf(m_cTabbedGroups));
			if (m_cTabbedGroups.ActiveLeaf == null)
				m_cTabbedGroups.ActiveLeaf = cLeaf;
			return cLeaf;
		}

		public TabGroupSequence AddNewSequence()
		{
			return AddNewSequence(m_eDirection == LayoutDirection.Horizontal ? LayoutDirection.Vertical : LayoutDirection.Horizontal);
		}

		public TabGroupSequence AddNewSequence(LayoutDirection eDirection)
		{
			return Add(new TabGroupSequence(m_cTabbedGroups, eDirection));
		}

		public void RemoveAt(int nIndex)
		{
			TabGroupBase cChild = m_aChildren[nIndex];
			m_aChildren.RemoveAt(nIndex);
			m_cPanel.Controls.Remove(cChild.GroupControl);
			m_cTabbedGroups.OnGroupRemoved();
			Reposition();
		}

		public void RemoveAt(int nIndex, bool bPageRemoval, bool bCompact)
		{
			RemoveAt(nIndex);
		}

		public void Clear()
		{
			while (m_aChildren.Count > 0)
				RemoveAt(m_aChildren.Count - 1);
			if (this == m_cTabbedGroups.RootSequence && m_cTabbedGroups.AtLeastOneLeaf)
				AddNewLeaf();
		}

		public void Reposition()
		{
			m_cPanel.PerformLayout();
		}

		/// <summary>
		/// This stub splits the space equally and has no resize bars between groups, unlike
		/// DotNetMagic, where the user can drag the bars to resize groups.
		/// </summary>
		private void OnPanelLayout(object sender, LayoutEventArgs e)
		{
			int nCount = m_aChildren.Count;
			Rectangle cArea = m_cPanel.ClientRectangle;
			for (int nIndex = 0; nIndex < nCount; nIndex++)
			{
				Control cChild = m_aChildren[nIndex].GroupControl;
				if (m_eDirection == LayoutDirection.Horizontal)
					cChild.SetBounds(cArea.Width * nIndex / nCount, 0, cArea.Width * (nIndex + 1) / nCount - cArea.Width * nIndex / nCount, cArea.Height);
				else
					cChild.SetBounds(0, cArea.Height * nIndex / nCount, cArea.Width, cArea.Height * (nIndex + 1) / nCount - cArea.Height * nIndex / nCount);
			}
		}
	}

	/// <summary>
	/// Tab leaves arranged in nested sequences; the active leaf's shown page is the ActiveTabPage.
	/// </summary>
	public class TabbedGroups : Panel, ISupportInitialize
	{
		public delegate void PageChangeHandler(TabbedGroups tg, TabPage tp);
		public delegate void PageCloseRequestHandler(TabbedGroups tg, TGCloseRequestEventArgs e);
		public delegate void PageContextMenuHandler(TabbedGroups tg, TGCloseRequestEventArgs e);

		private TabGroupSequence m_cRoot;
		private TabGroupLeaf m_cActiveLeaf;
		private TabPage m_cLastPage;

		public event PageChangeHandler PageChanged;
		public event PageCloseRequestHandler PageCloseRequest;
		public event PageContextMenuHandler PageContextMenu;

		public TabbedGroups()
		{
			AtLeastOneLeaf = true;
			CloseShortcut = Keys.Control | Keys.F4;
			m_cRoot = new TabGroupSequence(this, LayoutDirection.Horizontal);
			m_cRoot.GroupControl.Dock = DockStyle.Fill;
			Controls.Add(m_cRoot.GroupControl);
			m_cRoot.AddNewLeaf();
		}

		public TabGroupSequence RootSequence { get { return m_cRoot; } }

		public LayoutDirection RootDirection
		{
			get { return m_cRoot.Direction; }
			set { m_cRoot.Direction = value; }
		}

		public TabGroupLeaf ActiveLeaf
		{
			get { return m_cActiveLeaf; }
			set
			{
				if (m_cActiveLeaf == value)
					return;
				m_cActiveLeaf = value;
				OnLeafPageChanged(value);
			}
		}

		public TabPage ActiveTabPage
		{
			get { return m_cActiveLeaf == null ? null : m_cActiveLeaf.TabControl.SelectedPage; }
		}

		public bool AtLeastOneLeaf { get; set; }
		public Keys CloseShortcut { get; set; }
		public bool Dirty { get; set; }
		/// <summary>
		/// Style, IDE2005StyleNormal and ResizeBarColor are only stored in this stub and change
		/// nothing on screen, unlike DotNetMagic, where they set the look of the tabs and resize
		/// bars.
		/// </summary>
		public VisualStyle Style { get; set; }
		public IDE2005Style IDE2005StyleNormal { get; set; }
		public TabGroupLeaf ProminentLeaf { get; set; }
		public bool ProminentOnly { get; set; }
		public Color ResizeBarColor { get; set; }

		private List<TabGroupLeaf> Leaves()
		{
			List<TabGroupLeaf> aLeaves = new List<TabGroupLeaf>();
			m_cRoot.CollectLeaves(aLeaves);
			return aLeaves;
		}

		public TabGroupLeaf FirstLeaf()
		{
			List<TabGroupLeaf> aLeaves = Leaves();
			return aLeaves.Count > 0 ? aLeaves[0] : null;
		}

		public TabGroupLeaf NextLeaf(TabGroupLeaf cLeaf)
		{
			List<TabGroupLeaf> aLeaves = Leaves();
			int nIndex = aLeaves.IndexOf(cLeaf);
			return nIndex >= 0 && nIndex + 1 < aLeaves.Count ? aLeaves[nIndex + 1] : null;
		}

		/// <summary>
		/// Rebuilds the groups from a layout written as nested H(...)/V(...) sequences of L leaves,
		/// e.g. "H(V(L,L),L)"; the pages are then added by the caller.
		/// </summary>
		public void LoadConfigFromArray(byte[] aData)
		{
			string sLayout = Encoding.UTF8.GetString(aData).Trim();
			int nPos = 0;
			m_cActiveLeaf = null;
			while (m_cRoot.Count > 0)
				m_cRoot.RemoveAt(0);
			if (sLayout.Length > 1 && sLayout[1] == '(')
			{
				m_cRoot.Direction = sLayout[0] == 'V' ? LayoutDirection.Vertical : LayoutDirection.Horizontal;
				nPos = 2;
				ReadChildren(m_cRoot, sLayout, ref nPos);
			}
			if (m_cRoot.Count == 0 && AtLeastOneLeaf)
				m_cRoot.AddNewLeaf();
		}

		private void ReadChildren(TabGroupSequence cSequence, string sLayout, ref int nPos)
		{
			while (nPos < sLayout.Length && sLayout[nPos] != ')')
			{
				char cKind = sLayout[nPos++];
				if (cKind == 'L')
				{
					cSequence.AddNewLeaf();
				}
				else if (cKind == 'H' || cKind == 'V')
				{
					nPos++;
					ReadChildren(cSequence.AddNewSequence(cKind == 'V' ? LayoutDirection.Vertical : LayoutDirection.Horizontal), sLayout, ref nPos);
				}
			}
			nPos++;
		}

		internal void OnLeafPageChanged(TabGroupLeaf cLeaf)
		{
			if (cLeaf != m_cActiveLeaf)
			{
				if (m_cActiveLeaf != null)
					return;
				m_cActiveLeaf = cLeaf;
			}
			TabPage cPage = ActiveTabPage;
			// A leaf that has pages but no shown page yet is between two states (a page being
			// added); the change that follows reports the shown page.
			if (cPage == m_cLastPage || (cPage == null && cLeaf != null && cLeaf.TabPages.Count > 0))
				return;
			m_cLastPage = cPage;
			if (PageChanged != null)
				PageChanged(this, cPage);
		}

		internal void OnGroupRemoved()
		{
			if (m_cActiveLeaf != null && !Leaves().Contains(m_cActiveLeaf))
			{
				m_cActiveLeaf = null;
				ActiveLeaf = FirstLeaf();
			}
		}

		internal void OnPageContextMenu(TGCloseRequestEventArgs e)
		{
			if (PageContextMenu != null)
				PageContextMenu(this, e);
		}

		internal void RequestClose(TabGroupLeaf cLeaf, TabPage cPage)
		{
			if (cPage == null)
				return;
			TGCloseRequestEventArgs e = new TGCloseRequestEventArgs(cPage);
			if (PageCloseRequest != null)
				PageCloseRequest(this, e);
			if (!e.Cancel)
				cLeaf.TabPages.Remove(cPage);
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout();
		}
	}
}

// working replacement of Crownwood.DotNetMagic (tab pages, tab control, status bar) built on WinForms TabControl and StatusBar
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	public enum Status
	{
		Default,
		Yes,
		No
	}

	/// <summary>
	/// A page that shows its Control filling the page, under the tab Title.
	/// </summary>
	public class TabPage : System.Windows.Forms.TabPage
	{
		private Control m_cControl;
		private ImageList m_cImageList;

		public TabPage()
		{
		}

		public TabPage(string sTitle, Control cControl)
		{
			Title = sTitle;
			Control = cControl;
		}

		public string Title { get { return Text; } set { Text = value; } }

		public Control Control
		{
			get { return m_cControl; }
			set
			{
				if (m_cControl != null)
					Controls.Remove(m_cControl);
				m_cControl = value;
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					Controls.Add(value);
				}
			}
		}

		public bool Selected
		{
			get { return Parent is System.Windows.Forms.TabControl && ((System.Windows.Forms.TabControl)Parent).SelectedTab == this; }
			set
			{
				if (value && Parent is System.Windows.Forms.TabControl)
					((System.Windows.Forms.TabControl)Parent).SelectedTab = this;
			}
		}

		/// <summary>
		/// The images that ImageIndex picks from; given to the tab control that shows the page.
		/// </summary>
		public ImageList ImageList
		{
			get { return m_cImageList; }
			set
			{
				m_cImageList = value;
				if (Parent is System.Windows.Forms.TabControl)
					((System.Windows.Forms.TabControl)Parent).ImageList = value;
			}
		}

		public Color InactiveBackColor { get; set; }
		public Color InactiveTextBackColor { get; set; }
		public Color InactiveTextColor { get; set; }
		public Color SelectBackColor { get; set; }
		public Color SelectTextBackColor { get; set; }
		public Color SelectTextColor { get; set; }
		public bool PageDimmed { get; set; }
	}

	/// <summary>
	/// The pages of a tab control, typed as the replacement's TabPage.
	/// </summary>
	public class TabPageCollection : IEnumerable
	{
		private TabControl m_cOwner;

		internal TabPageCollection(TabControl cOwner)
		{
			m_cOwner = cOwner;
		}

		private System.Windows.Forms.TabControl.TabPageCollection Pages
		{
			get { return ((System.Windows.Forms.TabControl)m_cOwner).TabPages; }
		}

		public int Count { get { return Pages.Count; } }

		public TabPage this[int nIndex] { get { return (TabPage)Pages[nIndex]; } }

		public TabPage Add(TabPage cPage)
		{
			Pages.Add(cPage);
			return cPage;
		}

		public void AddRange(TabPage[] aPages)
		{
			foreach (TabPage cPage in aPages)
				Add(cPage);
		}

		public void Remove(TabPage cPage)
		{
			Pages.Remove(cPage);
			m_cOwner.CheckPageChanged();
		}

		public bool Contains(TabPage cPage) { return Pages.Contains(cPage); }

		public IEnumerator GetEnumerator() { return Pages.GetEnumerator(); }
	}

	/// <summary>
	/// A tab control whose pages are the replacement's TabPage; PageChanged is raised whenever the
	/// shown page changes (selection, first page added, shown page removed).
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		private Crownwood.DotNetMagic.Controls.TabPageCollection m_cPages;
		private TabPage m_cLastPage;

		public event EventHandler PageChanged;

		public TabControl()
		{
			m_cPages = new Crownwood.DotNetMagic.Controls.TabPageCollection(this);
		}

		public new Crownwood.DotNetMagic.Controls.TabPageCollection TabPages { get { return m_cPages; } }

		/// <summary>
		/// The shown page; null while none is (also while a removal has left the index behind).
		/// </summary>
		public TabPage SelectedPage
		{
			get
			{
				int nIndex = SelectedIndex;
				return nIndex >= 0 && nIndex < base.TabPages.Count ? base.TabPages[nIndex] as TabPage : null;
			}
		}

		public VisualStyle Style { get; set; }
		public bool OfficeDockSides { get; set; }
		public bool ShowDropSelect { get; set; }
		public bool TextTips { get; set; }

		internal void CheckPageChanged()
		{
			if (SelectedPage != m_cLastPage)
			{
				m_cLastPage = SelectedPage;
				if (PageChanged != null)
					PageChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			CheckPageChanged();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is TabPage && ((TabPage)e.Control).ImageList != null)
				ImageList = ((TabPage)e.Control).ImageList;
			CheckPageChanged();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			CheckPageChanged();
		}
	}

	public class StatusPanel : StatusBarPanel
	{
		public StatusBarPanelAutoSize AutoSizing { get { return AutoSize; } set { AutoSize = value; } }
	}

	public class StatusPanelCollection
	{
		private StatusBar m_cOwner;

		internal StatusPanelCollection(StatusBar cOwner)
		{
			m_cOwner = cOwner;
		}

		public void AddRange(StatusPanel[] aPanels) { m_cOwner.Panels.AddRange(aPanels); }
	}

	public class StatusBarControl : StatusBar
	{
		private StatusPanelCollection m_cPanels;

		public StatusBarControl()
		{
			ShowPanels = true;
			Dock = DockStyle.Bottom;
			m_cPanels = new StatusPanelCollection(this);
		}

		public StatusPanelCollection StatusPanels { get { return m_cPanels; } }

		public VisualStyle Style { get; set; }
	}
}

// working replacement of Crownwood.DotNetMagic (docking manager, contents, windows, zones) built on WinForms Panel, TabControl and Splitter
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
	public enum State
	{
		Floating,
		DockTop,
		DockBottom,
		DockLeft,
		DockRight
	}

	/// <summary>
	/// A control handed to the docking manager under a title; shown as a tab page of a window.
	/// </summary>
	public class Content
	{
		private DockingManager m_cManager;
		private Control m_cControl;
		private string m_sFullTitle;
		internal System.Windows.Forms.TabPage m_cPage = new System.Windows.Forms.TabPage();
		internal WindowContent m_cWindow;
		internal bool m_bVisible;

		public Content(DockingManager cManager, Control cControl, string sTitle)
		{
			m_cManager = cManager;
			m_cPage.Text = sTitle;
			m_sFullTitle = sTitle;
			Control = cControl;
			FloatingSize = new Size(150, 250);
			CloseButton = true;
			ImageIndex = -1;
		}

		public Control Control
		{
			get { return m_cControl; }
			set
			{
				if (m_cControl != null)
					m_cPage.Controls.Remove(m_cControl);
				m_cControl = value;
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					m_cPage.Controls.Add(value);
				}
			}
		}

		public string Title { get { return m_cPage.Text; } set { m_cPage.Text = value; } }

		public string FullTitle
		{
			get { return m_sFullTitle; }
			set
			{
				m_sFullTitle = value;
				if (m_cWindow != null)
					m_cWindow.UpdateCaption();
			}
		}

		public Size FloatingSize { get; set; }
		public ImageList ImageList { get; set; }
		public int ImageIndex { get { return m_cPage.ImageIndex; } set { m_cPage.ImageIndex = value; } }
		public bool CloseButton { get; set; }
		public bool CloseOnHide { get; set; }
		public bool Visible { get { return m_bVisible; } }
		public bool IsDocked { get { return m_cWindow != null && m_cWindow.ParentZone != null; } }
		public WindowContent ParentWindowContent { get { return m_cWindow; } }

		public Point DisplayLocation
		{
			get { return m_cWindow == null ? Point.Empty : m_cWindow.RectangleToScreen(m_cWindow.ClientRectangle).Location; }
		}

		public Size DisplaySize
		{
			get { return m_cWindow == null ? FloatingSize : m_cWindow.Size; }
		}
	}

	public class ContentCollection : IEnumerable
	{
		private List<Content> m_aContents = new List<Content>();
		private DockingManager m_cManager;

		internal ContentCollection(DockingManager cManager)
		{
			m_cManager = cManager;
		}

		public Content this[string sTitle]
		{
			get { return m_aContents.Find(delegate(Content c) { return c.Title == sTitle; }); }
		}

		public Content Add(Control cControl, string sTitle)
		{
			return Add(new Content(m_cManager, cControl, sTitle));
		}

		public Content Add(Content cContent)
		{
			m_aContents.Add(cContent);
			return cContent;
		}

		public void Remove(Content cContent)
		{
			m_aContents.Remove(cContent);
			if (cContent.m_cWindow != null)
				cContent.m_cWindow.RemoveContent(cContent);
		}

		internal List<Content> ToList() { return new List<Content>(m_aContents); }

		public IEnumerator GetEnumerator() { return m_aContents.GetEnumerator(); }
	}

	/// <summary>
	/// A window holding one or more contents as tabs under a caption with a close button; docked
	/// in a zone or floating in its own form.
	/// </summary>
	public class WindowContent : Panel
	{
		private DockingManager m_cManager;
		private Label m_cCaption = new Label();
		private Button m_cClose = new Button();
		private System.Windows.Forms.TabControl m_cTabs = new System.Windows.Forms.TabControl();
		private List<Content> m_aContents = new List<Content>();
		internal Zone m_cZone;
		internal Form m_cFloatForm;
		internal bool m_bShown;

		public WindowContent(DockingManager cManager)
		{
			m_cManager = cManager;
			m_cTabs.Dock = DockStyle.Fill;
			m_cTabs.Alignment = TabAlignment.Bottom;
			m_cCaption.Dock = DockStyle.Top;
			m_cCaption.Height = 18;
			m_cCaption.BackColor = SystemColors.ActiveCaption;
			m_cCaption.ForeColor = SystemColors.ActiveCaptionText;
			m_cClose.Text = "x";
			m_cClose.Dock = DockStyle.Right;
			m_cClose.Width = 18;
			m_cClose.FlatStyle = FlatStyle.Flat;
			m_cClose.BackColor = SystemColors.Control;
			m_cClose.ForeColor = SystemColors.ControlText;
			m_cCaption.Controls.Add(m_cClose);
			Controls.Add(m_cTabs);
			Controls.Add(m_cCaption);
			m_cTabs.SelectedIndexChanged += delegate(object sender, EventArgs e) { UpdateCaption(); };
			m_cClose.Click += delegate(object sender, EventArgs e)
			{
				Content cContent = SelectedContent;
				if (cContent != null)
					m_cManager.HideContent(cContent);
			};
			m_cCaption.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right)
					m_cManager.OnContextMenu(m_cCaption, e.Location);
			};
		}

		public Zone ParentZone { get { return m_cZone; } }

		public Form ParentForm { get { return m_cFloatForm; } }

		private Content SelectedContent
		{
			get
			{
				int nIndex = m_cTabs.SelectedIndex;
				System.Windows.Forms.TabPage cPage = nIndex >= 0 && nIndex < m_cTabs.TabPages.Count ? m_cTabs.TabPages[nIndex] : null;
				return m_aContents.Find(delegate(Content c) { return c.m_cPage == cPage; });
			}
		}

		internal void AddContent(Content cContent)
		{
			if (cContent.m_cWindow != null)
				cContent.m_cWindow.RemoveContent(cContent);
			m_aContents.Add(cContent);
			cContent.m_cWindow = this;
			if (cContent.ImageList != null)
				m_cTabs.ImageList = cContent.ImageList;
			UpdateContents();
		}

		internal void RemoveContent(Content cContent)
		{
			m_aContents.Remove(cContent);
			m_cTabs.TabPages.Remove(cContent.m_cPage);
			cContent.m_cWindow = null;
			UpdateContents();
		}

		internal void Select(Content cContent)
		{
			if (m_cTabs.TabPages.Contains(cContent.m_cPage))
				m_cTabs.SelectedTab = cContent.m_cPage;
		}

		/// <summary>
		/// Puts the visible contents' pages in the tabs in order, removes the hidden ones, and
		/// shows the window (and its zone or floating form) only while a content is visible.
		/// </summary>
		internal void UpdateContents()
		{
			int nPage = 0;
			foreach (Content cContent in m_aContents)
			{
				bool bIn = m_cTabs.TabPages.Contains(cContent.m_cPage);
				if (cContent.m_bVisible)
				{
					if (!bIn)
						m_cTabs.TabPages.Insert(nPage, cContent.m_cPage);
					nPage++;
				}
				else if (bIn)
				{
					m_cTabs.TabPages.Remove(cContent.m_cPage);
				}
			}
			m_bShown = nPage > 0;
			Visible = m_bShown;
			if (m_cFloatForm != null && m_cFloatForm.Visible != m_bShown)
			{
				if (m_bShown)
					m_cFloatForm.Show();
				else
					m_cFloatForm.Hide();
			}
			if (m_cZone != null)
				m_cZone.UpdateZone();
			UpdateCaption();
		}

		internal void UpdateCaption()
		{
			Content cContent = SelectedContent;
			m_cCaption.Text = cContent == null ? "" : cContent.FullTitle;
			m_cClose.Visible = cContent != null && cContent.CloseButton;
			if (m_cFloatForm != null)
				m_cFloatForm.Text = m_cCaption.Text;
		}
	}

	/// <summary>
	/// The strip along one edge of the host that holds docked windows, sharing its length
	/// equally; resized through the splitter beside it.
	/// </summary>
	public class Zone : Panel
	{
		private List<WindowContent> m_aWindows = new List<WindowContent>();
		private State m_eState;
		internal Splitter m_cSplitter;

		public Zone(State eState)
		{
			m_eState = eState;
		}

		internal void AddWindow(WindowContent cWindow, int nIndex)
		{
			if (nIndex < 0 || nIndex > m_aWindows.Count)
				nIndex = m_aWindows.Count;
			m_aWindows.Insert(nIndex, cWindow);
			cWindow.m_cZone = this;
			Controls.Add(cWindow);
			UpdateZone();
		}

		internal void UpdateZone()
		{
			bool bShown = m_aWindows.Exists(delegate(WindowContent w) { return w.m_bShown; });
			Visible = bShown;
			if (m_cSplitter != null)
				m_cSplitter.Visible = bShown;
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			List<WindowContent> aShown = m_aWindows.FindAll(delegate(WindowContent w) { return w.m_bShown; });
			Rectangle cArea = ClientRectangle;
			bool bAcross = m_eState == State.DockTop || m_eState == State.DockBottom;
			for (int nIndex = 0; nIndex < aShown.Count; nIndex++)
			{
				int nCount = aShown.Count;
				if (bAcross)
					aShown[nIndex].SetBounds(cArea.Width * nIndex / nCount, 0, cArea.Width * (nIndex + 1) / nCount - cArea.Width * nIndex / nCount, cArea.Height);
				else
					aShown[nIndex].SetBounds(0, cArea.Height * nIndex / nCount, cArea.Width, cArea.Height * (nIndex + 1) / nCount - cArea.Height * nIndex / nCount);
			}
		}
	}

	/// <summary>
	/// Lays contents out in zones along the edges of the host form, between the inner control
	/// (which keeps the remaining space) and the controls docked outside it, or in floating forms.
	/// </summary>
	public class DockingManager
	{
		public delegate void ContextMenuHandler(ContextMenuStrip cm, CancelEventArgs e);

		private ContainerControl m_cHost;
		private ContentCollection m_cContents;
		private Dictionary<State, Zone> m_cZones = new Dictionary<State, Zone>();

		public event ContextMenuHandler ContextMenu;

		public DockingManager(ContainerControl cHost, VisualStyle eStyle)
		{
			m_cHost = cHost;
			Style = eStyle;
			m_cContents = new ContentCollection(this);
		}

		/// <summary>
		/// Style is only stored in this stub, like the style passed to the constructor. In
		/// DotNetMagic the visual style decides how the docking windows and zones are drawn, but
		/// nothing here reads it.
		/// </summary>
		public VisualStyle Style { get; set; }
		public bool StubsShowAll { get; set; }
		public Control InnerControl { get; set; }
		public Control OuterControl { get; set; }
		public ContentCollection Contents { get { return m_cContents; } }

		private Zone ZoneFor(State eState)
		{
			Zone cZone;
			if (m_cZones.TryGetValue(eState, out cZone))
				return cZone;
			cZone = new Zone(eState);
			DockStyle eDock = eState == State.DockLeft ? DockStyle.Left : eState == State.DockRight ? DockStyle.Right : eState == State.DockTop ? DockStyle.Top : DockStyle.Bottom;
			cZone.Dock = eDock;
			cZone.Width = 200;
			cZone.Height = 150;
			cZone.m_cSplitter = new Splitter();
			cZone.m_cSplitter.Dock = eDock;
			int nIndex = InnerControl != null && m_cHost.Controls.Contains(InnerControl) ? m_cHost.Controls.GetChildIndex(InnerControl) + 1 : m_cHost.Controls.Count;
			m_cHost.Controls.Add(cZone);
			m_cHost.Controls.SetChildIndex(cZone, nIndex);
			m_cHost.Controls.Add(cZone.m_cSplitter);
			m_cHost.Controls.SetChildIndex(cZone.m_cSplitter, nIndex);
			m_cZones[eState] = cZone;
			return cZone;
		}

		public WindowContent AddContentWithState(Content cContent, State eState)
		{
			WindowContent cWindow = new WindowContent(this);
			if (eState == State.Floating)
			{
				Form cForm = new Form();
				cForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				cForm.ShowInTaskbar = false;
				cForm.ClientSize = cContent.FloatingSize;
				cForm.Owner = m_cHost as Form;
				cForm.FormClosing += delegate(object sender, FormClosingEventArgs e)
				{
					if (e.CloseReason != CloseReason.UserClosing)
						return;
					e.Cancel = true;
					foreach (Content cShown in m_cContents.ToList())
					{
						if (cShown.m_cWindow == cWindow)
							HideContent(cShown);
					}
				};
				cWindow.Dock = DockStyle.Fill;
				cWindow.m_cFloatForm = cForm;
				cForm.Controls.Add(cWindow);
			}
			else
			{
				ZoneFor(eState).AddWindow(cWindow, -1);
			}
			cWindow.AddContent(cContent);
			ShowContent(cContent);
			return cWindow;
		}

		public WindowContent AddContentToZone(Content cContent, Zone cZone, int nIndex)
		{
			WindowContent cWindow = new WindowContent(this);
			cZone.AddWindow(cWindow, nIndex);
			cWindow.AddContent(cContent);
			ShowContent(cContent);
			return cWindow;
		}

		public WindowContent AddContentToWindowContent(Content cContent, WindowContent cWindow)
		{
			cWindow.AddContent(cContent);
			Show(cContent);
			return cWindow;
		}

		public void ShowContent(Content cContent)
		{
			Show(cContent);
			cContent.m_cWindow.Select(cContent);
		}

		private void Show(Content cContent)
		{
			if (cContent.m_cWindow == null)
			{
				AddContentWithState(cContent, State.Floating);
				return;
			}
			cContent.m_bVisible = true;
			cContent.m_cWindow.UpdateContents();
		}

		public void HideContent(Content cContent)
		{
			cContent.m_bVisible = false;
			if (cContent.m_cWindow != null)
				cContent.m_cWindow.UpdateContents();
			if (cContent.CloseOnHide)
				m_cContents.Remove(cContent);
		}

		public void ShowAllContents()
		{
			foreach (Content cContent in m_cContents)
				Show(cContent);
		}

		public void HideAllContents()
		{
			foreach (Content cContent in m_cContents.ToList())
				HideContent(cContent);
		}

		internal void OnContextMenu(Control cControl, Point cPoint)
		{
			ContextMenuStrip cMenu = new ContextMenuStrip();
			foreach (Content cContent in m_cContents)
			{
				Content cItemContent = cContent;
				ToolStripMenuItem cItem = new ToolStripMenuItem(cContent.Title);
				cItem.Checked = cContent.Visible;
				cItem.Click += delegate(object sender, EventArgs e)
				{
					if (cItemContent.Visible)
						HideContent(cItemContent);
					else
						ShowContent(cItemContent);
				};
				cMenu.Items.Add(cItem);
			}
			CancelEventArgs cArgs = new CancelEventArgs();
			if (ContextMenu != null)
				ContextMenu(cMenu, cArgs);
			if (!cArgs.Cancel)
				cMenu.Show(cControl, cPoint);
		}

		/// <summary>
		/// Writes which contents are shown and the size of each zone.
		/// </summary>
		public void SaveConfigToFile(string sFile)
		{
			// Only each content's title and visibility, plus the size of each zone made so far, go
			// into the file. DotNetMagic's own saved layout also records where each content is
			// docked or floating, and this format cannot restore that.
			XmlDocument cDoc = new XmlDocument();
			XmlElement cRoot = cDoc.CreateElement("DockingConfig");
			cDoc.AppendChild(cRoot);
			foreach (Content cContent in m_cContents)
			{
				XmlElement cElement = cDoc.CreateElement("Content");
				cElement.SetAttribute("Title", cContent.Title);
				cElement.SetAttribute("Visible", cContent.Visible.ToString());
				cRoot.AppendChild(cElement);
			}
			foreach (KeyValuePair<State, Zone> cPair in m_cZones)
			{
				XmlElement cElement = cDoc.CreateElement("Zone");
				cElement.SetAttribute("State", cPair.Key.ToString());
				cElement.SetAttribute("Width", cPair.Value.Width.ToString());
				cElement.SetAttribute("Height", cPair.Value.Height.ToString());
				cRoot.AppendChild(cElement);
			}
			cDoc.Save(sFile);
		}

		/// <summary>
		/// Shows or hides the contents and sizes the zones as a file written by SaveConfigToFile says.
		/// </summary>
		public void LoadConfigFromFile(string sFile)
		{
			XmlDocument cDoc = new XmlDocument();
			cDoc.Load(sFile);
			// DotNetMagic rebuilds the saved layout, but this stub only shows or hides contents
			// that already sit in a window and resizes zones that already exist. Contents are
			// matched by title, so an unknown or unplaced title is skipped, and no window or zone
			// is ever created.
			foreach (XmlElement cElement in cDoc.DocumentElement.SelectNodes("Content"))
			{
				Content cContent = m_cContents[cElement.GetAttribute("Title")];
				if (cContent == null || cContent.m_cWindow == null)
					continue;
				if (bool.Parse(cElement.GetAttribute("Visible")))
					ShowContent(cContent);
				else
					HideContent(cContent);
			}
			foreach (XmlElement cElement in cDoc.DocumentElement.SelectNodes("Zone"))
			{
				Zone cZone;
				if (m_cZones.TryGetValue((State)Enum.Parse(typeof(State), cElement.GetAttribute("State")), out cZone))
				{
					cZone.Width = int.Parse(cElement.GetAttribute("Width"));
					cZone.Height = int.Parse(cElement.GetAttribute("Height"));
				}
			}
		}
	}
}

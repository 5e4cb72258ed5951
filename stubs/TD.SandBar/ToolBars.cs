// working replacement of TD.SandBar (toolbars, menu bar, containers, manager) built on WinForms ToolStrip and Panel
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace TD.SandBar
{
	public enum ToolBarOverflow
	{
		None,
		Hide,
		Wrap,
		WrappableAndHideable
	}

	public class ToolBar : ToolStrip
	{
		private ToolbarItemBaseCollection m_cItems;
		private bool m_bShown = true;
		private ToolBarOverflow m_eOverflow;

		public ToolBar()
		{
			m_cItems = new ToolbarItemBaseCollection(base.Items);
			// SandBar's bars take the font of the controls; Mono's strips would take a larger menu font
			Font = Control.DefaultFont;
		}

		public new ToolbarItemBaseCollection Items { get { return m_cItems; } }

		public Guid Guid { get; set; }
		public bool Movable { get; set; }
		public bool Tearable { get; set; }
		public bool Resizable { get; set; }
		public bool Closable { get; set; }
		public bool AddRemoveButtonsVisible { get; set; }
		public int DockLine { get; set; }
		/// <summary>
		/// Wrap lets the items flow onto further rows; otherwise items that do not fit go to the
		/// overflow button.
		/// </summary>
		public ToolBarOverflow Overflow
		{
			get { return m_eOverflow; }
			set
			{
				m_eOverflow = value;
				LayoutStyle = value == ToolBarOverflow.Wrap || value == ToolBarOverflow.WrappableAndHideable ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.StackWithOverflow;
			}
		}
		public Form OwnerForm { get; set; }

		internal bool Shown { get { return m_bShown; } }

		protected override void SetVisibleCore(bool bValue)
		{
			m_bShown = bValue;
			base.SetVisibleCore(bValue);
			if (Parent != null)
				Parent.PerformLayout();
		}
	}

	public class MenuBar : ToolBar
	{
	}

	public class StatusBar : ToolBar
	{
		public StatusBar()
		{
			Dock = DockStyle.Bottom;
		}
	}

	/// <summary>
	/// A strip along one edge of the form that stacks the toolbars put into it.
	/// </summary>
	public class ToolBarContainer : Panel
	{
		private SandBarManager m_cManager;

		public Guid Guid { get; set; }

		public SandBarManager Manager
		{
			get { return m_cManager; }
			set
			{
				m_cManager = value;
				if (value != null)
					value.Register(this);
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			bool bSide = Dock == DockStyle.Left || Dock == DockStyle.Right;
			int nSize = 0;
			foreach (Control cChild in Controls)
			{
				DockStyle eDock = bSide ? DockStyle.Left : DockStyle.Top;
				if (cChild.Dock != eDock)
					cChild.Dock = eDock;
				if (!(cChild is ToolBar) || ((ToolBar)cChild).Shown)
					nSize += bSide ? cChild.Width : cChild.Height;
			}
			if (bSide && Width != nSize)
				Width = nSize;
			else if (!bSide && Height != nSize)
				Height = nSize;
			base.OnLayout(e);
		}
	}

	public class SandBarManager : Component
	{
		public SandBarManager()
		{
		}

		public SandBarManager(IContainer cContainer)
		{
			cContainer.Add(this);
		}

		private List<ToolBarContainer> m_aContainers = new List<ToolBarContainer>();

		public Form OwnerForm { get; set; }
		public bool EnableContextMenu { get; set; }

		internal void Register(ToolBarContainer cContainer)
		{
			if (!m_aContainers.Contains(cContainer))
				m_aContainers.Add(cContainer);
		}

		/// <summary>
		/// Describes, for each toolbar of the managed containers, its container, its place there
		/// and whether it is shown.
		/// </summary>
		public string GetLayout(bool bIncludeHidden)
		{
			XmlDocument cDoc = new XmlDocument();
			XmlElement cRoot = cDoc.CreateElement("Layout");
			cDoc.AppendChild(cRoot);
			foreach (ToolBarContainer cContainer in m_aContainers)
			{
				foreach (Control cChild in cContainer.Controls)
				{
					ToolBar cToolBar = cChild as ToolBar;
					if (cToolBar == null || (!bIncludeHidden && !cToolBar.Shown))
						continue;
					XmlElement cElement = cDoc.CreateElement("ToolBar");
					cElement.SetAttribute("Guid", cToolBar.Guid.ToString());
					cElement.SetAttribute("Container", cContainer.Guid.ToString());
					cElement.SetAttribute("Index", cContainer.Controls.GetChildIndex(cToolBar).ToString());
					cElement.SetAttribute("Visible", cToolBar.Shown.ToString());
					cRoot.AppendChild(cElement);
				}
			}
			return cDoc.OuterXml;
		}

		/// <summary>
		/// Puts the toolbars back as a string from GetLayout describes.
		/// </summary>
		public void SetLayout(string sLayout)
		{
			XmlDocument cDoc = new XmlDocument();
			cDoc.LoadXml(sLayout);
			foreach (XmlElement cElement in cDoc.DocumentElement.SelectNodes("ToolBar"))
			{
				ToolBarContainer cTarget = m_aContainers.Find(delegate(ToolBarContainer c) { return c.Guid.ToString() == cElement.GetAttribute("Container"); });
				ToolBar cToolBar = null;
				foreach (ToolBarContainer cContainer in m_aContainers)
				{
					foreach (Control cChild in cContainer.Controls)
					{
						if (cChild is ToolBar && ((ToolBar)cChild).Guid.ToString() == cElement.GetAttribute("Guid"))
							cToolBar = (ToolBar)cChild;
					}
				}
				if (cTarget == null || cToolBar == null)
					continue;
				cTarget.Controls.Add(cToolBar);
				cTarget.Controls.SetChildIndex(cToolBar, Math.Min(int.Parse(cElement.GetAttribute("Index")), cTarget.Controls.Count - 1));
				cToolBar.Visible = bool.Parse(cElement.GetAttribute("Visible"));
			}
		}
	}
}

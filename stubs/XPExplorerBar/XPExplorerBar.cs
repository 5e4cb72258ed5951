// working replacement of XPExplorerBar (task pane and collapsible expandos) built on WinForms Panel
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XPExplorerBar
{
	/// <summary>
	/// TaskPane stacks its child controls from the top, 8 pixels apart and as wide as the client
	/// area less both margins, and lays out again when a child resizes. An Expando toggles between
	/// its 25-pixel title bar and ExpandedHeight.
	/// </summary>
	public class TaskPaneSettings
	{
		public Color GradientStartColor { get; set; }
		public Color GradientEndColor { get; set; }
	}

	public class ExpandoCollection
	{
		private TaskPane m_cOwner;

		internal ExpandoCollection(TaskPane cOwner)
		{
			m_cOwner = cOwner;
		}

		public void AddRange(Expando[] aExpandos) { m_cOwner.Controls.AddRange(aExpandos); }
	}

	public class ItemCollection
	{
		private Expando m_cOwner;

		internal ItemCollection(Expando cOwner)
		{
			m_cOwner = cOwner;
		}

		public void AddRange(Control[] aItems) { m_cOwner.Controls.AddRange(aItems); }
	}

	/// <summary>
	/// A scrolling pane that stacks its expandos from the top, each as wide as the pane.
	/// </summary>
	public class TaskPane : Panel, ISupportInitialize
	{
		private const int Margin_ = 8;
		private ExpandoCollection m_cExpandos;
		private TaskPaneSettings m_cSettings = new TaskPaneSettings();

		public TaskPane()
		{
			m_cExpandos = new ExpandoCollection(this);
			AutoScroll = true;
		}

		public ExpandoCollection Expandos { get { return m_cExpandos; } }

		public TaskPaneSettings CustomSettings { get { return m_cSettings; } }

		protected override void OnLayout(LayoutEventArgs e)
		{
			int nTop = Margin_ + AutoScrollPosition.Y;
			foreach (Control cChild in Controls)
			{
				cChild.SetBounds(Margin_, nTop, ClientSize.Width - 2 * Margin_, cChild.Height);
				nTop += cChild.Height + Margin_;
			}
			base.OnLayout(e);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.SizeChanged += delegate(object sender, EventArgs a) { PerformLayout(); };
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			// Only the start colour is used here, as a flat back colour; GradientEndColor is never
			// read.
			if (m_cSettings.GradientStartColor != Color.Empty)
				BackColor = m_cSettings.GradientStartColor;
			ResumeLayout();
		}
	}

	/// <summary>
	/// A group under a title bar; a click on the title collapses it to the bar or expands it to
	/// ExpandedHeight.
	/// </summary>
	public class Expando : Panel, ISupportInitialize
	{
		private const int HeaderHeight = 25;
		private ItemCollection m_cItems;
		private int m_nExpandedHeight = 100;
		private bool m_bCollapsed;

		public Expando()
		{
			m_cItems = new ItemCollection(this);
			CanCollapse = true;
			DoubleBuffered = true;
		}

		public ItemCollection Items { get { return m_cItems; } }
		public bool CanCollapse { get; set; }
		public bool SpecialGroup { get; set; }

		public int ExpandedHeight
		{
			get { return m_nExpandedHeight; }
			set
			{
				m_nExpandedHeight = value;
				if (!m_bCollapsed)
					Height = value;
			}
		}

		public bool Collapsed
		{
			get { return m_bCollapsed; }
			set
			{
				m_bCollapsed = value;
				Height = value ? HeaderHeight : m_nExpandedHeight;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle cHeader = new Rectangle(0, 0, Width, HeaderHeight);
			e.Graphics.FillRectangle(SpecialGroup ? SystemBrushes.Highlight : SystemBrushes.ControlDark, cHeader);
			using (Font cBold = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, (CanCollapse ? (m_bCollapsed ? "+ " : "- ") : "") + Text, cBold, cHeader,
					SpecialGroup ? SystemColors.HighlightText : SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (CanCollapse && e.Y < HeaderHeight)
				Collapsed = !Collapsed;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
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

// working replacement of TD.SandBar (menu and button items) built on WinForms ToolStrip items
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// Each toolbar or menu item wraps one WinForms ToolStripItem and its own ToolStripSeparator.
	/// The separator is shown only while both BeginGroup and Visible are true. The collections add
	/// the separator and then the item to the ToolStripItemCollection they wrap, so that collection
	/// holds two entries per item, and Clear empties both. A click on the wrapped item raises
	/// Activate. Drop-down items raise BeforePopup on DropDownOpening and keep their child items in
	/// a collection over DropDownItems.
	/// </summary>
	public class ItemPadding
	{
		public int Right;
	}

	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>
	/// An item of a toolbar or menu: shown through one WinForms ToolStripItem, preceded by a
	/// separator that is visible when BeginGroup is set. A click raises Activate.
	/// </summary>
	public abstract class ToolbarItemBase : Component
	{
		private ToolStripItem m_cItem;
		private ToolStripSeparator m_cSeparator = new ToolStripSeparator();
		private bool m_bBeginGroup;
		private bool m_bVisible = true;
		private bool m_bChecked;
		private ItemPadding m_cPadding = new ItemPadding();

		public event EventHandler Activate;

		protected ToolbarItemBase(ToolStripItem cItem)
		{
			m_cItem = cItem;
			m_cSeparator.Visible = false;
			m_cItem.Click += delegate(object sender, EventArgs e) { OnActivate(e); };
		}

		internal ToolStripItem Item { get { return m_cItem; } }
		internal ToolStripSeparator Separator { get { return m_cSeparator; } }

		public string Text { get { return m_cItem.Text; } set { m_cItem.Text = value; } }
		public bool Enabled { get { return m_cItem.Enabled; } set { m_cItem.Enabled = value; } }
		public Image Image { get { return m_cItem.Image; } set { m_cItem.Image = value; } }
		public int ImageIndex { get { return m_cItem.ImageIndex; } set { m_cItem.ImageIndex = value; } }
		public object Tag { get; set; }
		public ItemPadding Padding { get { return m_cPadding; } }

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; m_cItem.Visible = value; m_cSeparator.Visible = value && m_bBeginGroup; }
		}

		public bool BeginGroup
		{
			get { return m_bBeginGroup; }
			set { m_bBeginGroup = value; m_cSeparator.Visible = value && m_bVisible; }
		}

		public bool Checked
		{
			get { return m_bChecked; }
			set
			{
				m_bChecked = value;
				if (m_cItem is ToolStripButton)
					((ToolStripButton)m_cItem).Checked = value;
				else if (m_cItem is ToolStripMenuItem)
					((ToolStripMenuItem)m_cItem).Checked = value;
			}
		}

		protected virtual void OnActivate(EventArgs e)
		{
			if (Activate != null)
				Activate(this, e);
		}
	}

	public class ButtonItem : ToolbarItemBase
	{
		public ButtonItem() : base(new ToolStripButton()) { }
	}

	public class LabelItem : ToolbarItemBase
	{
		public LabelItem() : base(new ToolStripLabel()) { }
	}

	public class StatusBarItem : ToolbarItemBase
	{
		public StatusBarItem() : base(new ToolStripStatusLabel()) { }

		public bool Stretch { get { return ((ToolStripStatusLabel)Item).Spring; } set { ((ToolStripStatusLabel)Item).Spring = value; } }
	}

	public class ComboBoxItem : ToolbarItemBase
	{
		public ComboBoxItem() : base(new ToolStripComboBox()) { }

		public int ControlHeight { get; set; }
		public int MinimumControlWidth { get { return Item.Width; } set { ((ToolStripComboBox)Item).Width = value; } }
	}

	/// <summary>
	/// An item that opens a list of items; BeforePopup is raised just before the list opens.
	/// </summary>
	public abstract class MenuItemBase : ToolbarItemBase
	{
		public delegate void BeforePopupEventHandler(object sender, MenuPopupEventArgs e);

		private MenuButtonItemCollection m_cItems;

		public event BeforePopupEventHandler BeforePopup;

		protected MenuItemBase(ToolStripDropDownItem cItem) : base(cItem)
		{
			m_cItems = new MenuButtonItemCollection(cItem.DropDownItems);
			cItem.DropDownOpening += delegate(object sender, EventArgs e)
			{
				if (BeforePopup != null)
					BeforePopup(this, new MenuPopupEventArgs());
			};
		}

		public MenuButtonItemCollection Items { get { return m_cItems; } }

		public void Show()
		{
			((ToolStripDropDownItem)Item).ShowDropDown();
		}
	}

	public class MenuButtonItem : MenuItemBase
	{
		public MenuButtonItem() : base(new ToolStripMenuItem()) { }

		public MenuButtonItem(string sText) : this()
		{
			Text = sText;
		}
	}

	public class MenuBarItem : MenuItemBase
	{
		public MenuBarItem() : base(new ToolStripDropDownButton())
		{
			((ToolStripDropDownButton)Item).ShowDropDownArrow = false;
		}

		public bool MdiWindowList { get; set; }
	}

	public class DropDownMenuItem : MenuItemBase
	{
		public DropDownMenuItem() : base(new ToolStripDropDownButton()) { }
	}

	/// <summary>
	/// The items of a toolbar or menu, kept in step with the WinForms item collection that shows
	/// them (each item preceded by its group separator).
	/// </summary>
	public class ToolbarItemBaseCollection : IEnumerable
	{
		private ArrayList m_aItems = new ArrayList();
		private ToolStripItemCollection m_cTarget;

		internal ToolbarItemBaseCollection(ToolStripItemCollection cTarget)
		{
			m_cTarget = cTarget;
		}

		public int Count { get { return m_aItems.Count; } }

		public ToolbarItemBase this[int nIndex] { get { return (ToolbarItemBase)m_aItems[nIndex]; } }

		public int Add(ToolbarItemBase cItem)
		{
			m_aItems.Add(cItem);
			m_cTarget.Add(cItem.Separator);
			m_cTarget.Add(cItem.Item);
			return m_aItems.Count - 1;
		}

		public void AddRange(ToolbarItemBase[] aItems)
		{
			foreach (ToolbarItemBase cItem in aItems)
				Add(cItem);
		}

		public void Clear()
		{
			m_aItems.Clear();
			m_cTarget.Clear();
		}

		public IEnumerator GetEnumerator() { return m_aItems.GetEnumerator(); }
	}

	public class MenuButtonItemCollection : ToolbarItemBaseCollection
	{
		internal MenuButtonItemCollection(ToolStripItemCollection cTarget) : base(cTarget) { }

		public new MenuButtonItem this[int nIndex] { get { return (MenuButtonItem)base[nIndex]; } }

		public int Add(string sText)
		{
			return Add(new MenuButtonItem(sText));
		}
	}
}

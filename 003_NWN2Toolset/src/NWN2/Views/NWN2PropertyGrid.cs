/*
 * Shows the selected objects in a PropertyGrid on a fixed first tab and, unless Minimal is set, in
 * property pages on further tabs. Setting SelectedObjects or Minimal calls UpdatePages, which
 * builds the pages once, hands them the selection and shows each page's tab only while the page
 * reports IsTabVisible. Edits made in the grid are passed on as ValueChanged, with the whole
 * selection as the changed objects.
 */
using System;
using System.Windows.Forms;

using NWN2Toolset.NWN2.UI.PropertyTabs;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// The property panel: a PropertyGrid on the first tab, and one tab for each property page
	/// that reports itself visible for the selection (pages are left out when Minimal).
	/// </summary>
	public class NWN2PropertyGrid : System.Windows.Forms.UserControl
	{
		public delegate void NWN2PropertyValueChangedHandler(object sender, NWN2PropertyValueChangedEventArgs e);

		public event NWN2PropertyValueChangedHandler ValueChanged;
		public event EventHandler PreviewStateChanged;

		private TabControl m_cTabs;
		private TabPage m_cGridPage;
		private PropertyGrid m_cGrid;
		private INWN2PropertyPage[] m_aPages;
		private TabPage[] m_aPageTabs;

		private object[] m_aSelectedObjects = new object[0];
		private object m_oUndoObject;
		private bool m_bMinimal;
		private bool m_bShowPreview;
		private bool m_bShowBlueprintChangeToolbarButtons;

		public NWN2PropertyGrid()
		{
			m_cGrid = new PropertyGrid();
			m_cGrid.Dock = DockStyle.Fill;
			m_cGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(OnGridPropertyValueChanged);
			m_cGridPage = new TabPage("Properties");
			m_cGridPage.Controls.Add(m_cGrid);
			m_cTabs = new TabControl();
			m_cTabs.Dock = DockStyle.Fill;
			m_cTabs.TabPages.Add(m_cGridPage);
			Controls.Add(m_cTabs);
		}

		public object[] SelectedObjects
		{
			get { return m_aSelectedObjects; }
			set
			{
				// A null value becomes an empty array, so UpdatePages and
				// OnGridPropertyValueChanged never see null.
				m_aSelectedObjects = (value != null) ? value : new object[0];
				m_cGrid.SelectedObjects = m_aSelectedObjects;
				UpdatePages();
			}
		}

		public object UndoObject
		{
			get { return m_oUndoObject; }
			set { m_oUndoObject = value; }
		}

		public bool Minimal
		{
			get { return m_bMinimal; }
			set
			{
				m_bMinimal = value;
				UpdatePages();
			}
		}

		public bool ShowPreview
		{
			get { return m_bShowPreview; }
			set
			{
				// PreviewStateChanged fires only on a real change; setting the same value again
				// does nothing.
				if (m_bShowPreview == value)
					return;
				m_bShowPreview = value;
				if (PreviewStateChanged != null)
					PreviewStateChanged(this, EventArgs.Empty);
			}
		}

		public bool ShowBlueprintChangeToolbarButtons
		{
			get { return m_bShowBlueprintChangeToolbarButtons; }
			set { m_bShowBlueprintChangeToolbarButtons = value; }
		}

		public void RefreshGrid()
		{
			m_cGrid.Refresh();
		}

		public void ShowPropertyGrid()
		{
			m_cTabs.SelectedTab = m_cGridPage;
			Show();
			Focus();
		}

		public void UpdateStringRefs()
		{
			m_cGrid.Refresh();
			if (m_aPages != null)
			{
				foreach (INWN2PropertyPage cPage in m_aPages)
					cPage.StringRefsUpdated();
			}
		}

		public void PromptToSaveTabs()
		{
			if (m_aPages == null)
				return;
			foreach (INWN2PropertyPage cPage in m_aPages)
			{
				// Only the spells page is asked to prompt; other pages that need saving are passed
				// over.
				if (cPage.NeedsSaving && cPage is NWN2CreatureSpellsPage)
					((NWN2CreatureSpellsPage)cPage).PromptToSave();
			}
		}

		private void UpdatePages()
		{
			if (m_aPages == null)
			{
				// Pages are built on the first call that has Minimal off and a non-empty
				// selection. Until then nothing is created, and later calls reuse the pages.
				if (m_bMinimal || m_aSelectedObjects.Length == 0)
					return;
				Type[] aPageTypes = new Type[] { typeof(NWN2CreatureBasics), typeof(NWN2CreatureStatistics), typeof(NWN2SkillPage), typeof(NWN2FeatPage), typeof(NWN2CreatureSpellsPage), typeof(NWN2CreatureSpecialAbilitiesPage), typeof(NWN2InventoryPropertyPage) };
				System.Collections.Generic.List<INWN2PropertyPage> aPages = new System.Collections.Generic.List<INWN2PropertyPage>();
				foreach (Type cPageType in aPageTypes)
				{
					// A page whose designer cannot be built here (e.g. a hidden Guid string the
					// string stand-in leaves unreadable) is left out; the grid and the other pages stay.
					try
					{
						// Passing true lets CreateInstance use a non-public parameterless
						// constructor.
						aPages.Add((INWN2PropertyPage)Activator.CreateInstance(cPageType, true));
					}
					catch (Exception cException)
					{
						OEIShared.Utils.OEIExceptionLogger.LogException(cException);
					}
				}
				// m_aPages and m_aPageTabs share indexes. A page that failed leaves no slot, so
				// both arrays can be shorter than the type list.
				m_aPages = aPages.ToArray();
				m_aPageTabs = new TabPage[m_aPages.Length];
				for (int i = 0; i < m_aPages.Length; i++)
				{
					Control cPage = (Control)m_aPages[i];
					m_aPages[i].OwningPropertyGrid = this;
					cPage.Dock = DockStyle.Fill;
					// Created before it is parented, so its Load runs and it answers IsTabVisible.
					cPage.CreateControl();
					// The tab title is the type name without NWN2, so NWN2SkillPage becomes
					// SkillPage.
					m_aPageTabs[i] = new TabPage(cPage.GetType().Name.Replace("NWN2", ""));
					m_aPageTabs[i].Controls.Add(cPage);
				}
			}
			for (int i = 0; i < m_aPages.Length; i++)
			{
				// In Minimal mode the pages keep their last selection, and every page tab is
				// removed.
				if (!m_bMinimal)
					m_aPages[i].SelectedObjects = m_aSelectedObjects;
				bool bShow = !m_bMinimal && m_aPages[i].IsTabVisible;
				// Tabs are appended, so a tab that is hidden and shown again moves to the end.
				// With pages A and B shown, hiding A and showing it again gives the order B, A.
				if (bShow && !m_cTabs.TabPages.Contains(m_aPageTabs[i]))
					m_cTabs.TabPages.Add(m_aPageTabs[i]);
				else if (!bShow && m_cTabs.TabPages.Contains(m_aPageTabs[i]))
					m_cTabs.TabPages.Remove(m_aPageTabs[i]);
			}
		}

		private void OnGridPropertyValueChanged(object oSender, PropertyValueChangedEventArgs e)
		{
			if (ValueChanged == null)
				return;
			NWN2PropertyValueChangedEventArgs cArgs = new NWN2PropertyValueChangedEventArgs();
			cArgs.ChangedObjects = m_aSelectedObjects;
			// The descriptor name is preferred, and the label is used only when the changed item
			// has no descriptor.
			cArgs.PropertyName = (e.ChangedItem.PropertyDescriptor != null) ? e.ChangedItem.PropertyDescriptor.Name : e.ChangedItem.Label;
			cArgs.OldValue = e.OldValue;
			cArgs.NewValue = e.ChangedItem.Value;
			ValueChanged(this, cArgs);
		}
	}
}

// working replacement of Crownwood.DotNetMagic (wizard control and pages) built on WinForms Panel and Button
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	public class WizardPage : Panel
	{
		public string Title { get; set; }
		public string SubTitle { get; set; }
		public bool FullPage { get; set; }
		public Control StartFocus { get; set; }
		public bool Selected { get; set; }
		public Color InactiveBackColor { get; set; }
		public Color InactiveTextBackColor { get; set; }
		public Color InactiveTextColor { get; set; }
		public Color SelectBackColor { get; set; }
		public Color SelectTextBackColor { get; set; }
		public Color SelectTextColor { get; set; }
		public bool PageDimmed { get; set; }
	}

	public class WizardPageCollection : IEnumerable
	{
		private ArrayList m_aPages = new ArrayList();
		private WizardControl m_cOwner;

		internal WizardPageCollection(WizardControl cOwner)
		{
			m_cOwner = cOwner;
		}

		public int Count { get { return m_aPages.Count; } }

		public WizardPage this[int nIndex] { get { return (WizardPage)m_aPages[nIndex]; } }

		public void Add(WizardPage cPage)
		{
			m_aPages.Add(cPage);
			m_cOwner.UpdatePage();
		}

		public void AddRange(WizardPage[] aPages)
		{
			foreach (WizardPage cPage in aPages)
				Add(cPage);
		}

		public IEnumerator GetEnumerator() { return m_aPages.GetEnumerator(); }
	}

	/// <summary>
	/// Shows one page at a time under a header (title and the page's subtitle) and above Back,
	/// Next, Finish and Cancel buttons. A button whose Show/Enable status is Default is shown or
	/// enabled where the page position makes it meaningful.
	/// </summary>
	public class WizardControl : UserControl
	{
		public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);

		private Panel m_cHeader = new Panel();
		private Panel m_cTrailer = new Panel();
		private Panel m_cPageHost = new Panel();
		private Label m_cTitle = new Label();
		private Label m_cSubTitle = new Label();
		private Button m_cBack = new Button();
		private Button m_cNext = new Button();
		private Button m_cFinish = new Button();
		private Button m_cCancel = new Button();
		private WizardPageCollection m_cPages;
		private int m_nSelected = -1;
		private Status m_eShowNext, m_eEnableNext, m_eShowFinish;

		public event EventHandler CancelClick;
		public event EventHandler FinishClick;
		public event WizardPageHandler WizardPageEnter;
		public event WizardPageHandler WizardPageLeave;

		public WizardControl()
		{
			m_cPages = new WizardPageCollection(this);
			m_cHeader.Dock = DockStyle.Top;
			m_cHeader.Height = 56;
			m_cTitle.Dock = DockStyle.Top;
			m_cTitle.Font = new Font(Font, FontStyle.Bold);
			m_cSubTitle.Dock = DockStyle.Fill;
			m_cHeader.Controls.Add(m_cSubTitle);
			m_cHeader.Controls.Add(m_cTitle);
			m_cTrailer.Dock = DockStyle.Bottom;
			m_cTrailer.Height = 40;
			FlowLayoutPanel cButtons = new FlowLayoutPanel();
			cButtons.Dock = DockStyle.Fill;
			cButtons.FlowDirection = FlowDirection.RightToLeft;
			m_cCancel.Text = "Cancel";
			m_cFinish.Text = "Finish";
			m_cNext.Text = "Next >";
			m_cBack.Text = "< Back";
			cButtons.Controls.AddRange(new Control[] { m_cCancel, m_cFinish, m_cNext, m_cBack });
			m_cTrailer.Controls.Add(cButtons);
			m_cPageHost.Dock = DockStyle.Fill;
			Controls.Add(m_cPageHost);
			Controls.Add(m_cTrailer);
			Controls.Add(m_cHeader);
			m_cBack.Click += delegate(object sender, EventArgs e) { SelectedIndex = m_nSelected - 1; };
			m_cNext.Click += delegate(object sender, EventArgs e) { SelectedIndex = m_nSelected + 1; };
			m_cFinish.Click += delegate(object sender, EventArgs e)
			{
				if (FinishClick != null)
					FinishClick(this, e);
			};
			m_cCancel.Click += delegate(object sender, EventArgs e)
			{
				if (CancelClick != null)
					CancelClick(this, e);
			};
		}

		public Panel HeaderPanel { get { return m_cHeader; } }
		public Panel TrailerPanel { get { return m_cTrailer; } }
		public WizardPageCollection WizardPages { get { return m_cPages; } }
		/// <summary>
		/// Style is only stored in this stub. In DotNetMagic the visual style changes how the
		/// wizard is drawn, but here nothing on screen follows it.
		/// </summary>
		public VisualStyle Style { get; set; }

		public string Title { get { return m_cTitle.Text; } set { m_cTitle.Text = value; } }

		public Status ShowNextButton { get { return m_eShowNext; } set { m_eShowNext = value; UpdateButtons(); } }
		public Status EnableNextButton { get { return m_eEnableNext; } set { m_eEnableNext = value; UpdateButtons(); } }
		public Status ShowFinishButton { get { return m_eShowFinish; } set { m_eShowFinish = value; UpdateButtons(); } }

		public int SelectedIndex
		{
			get { return m_nSelected; }
			set
			{
				if (value < 0 || value >= m_cPages.Count || value == m_nSelected)
				{
					m_nSelected = value < m_cPages.Count ? value : m_nSelected;
					return;
				}
				if (m_nSelected >= 0 && m_nSelected < m_cPages.Count && WizardPageLeave != null)
					WizardPageLeave(m_cPages[m_nSelected], this);
				m_nSelected = value;
				UpdatePage();
				if (WizardPageEnter != null)
					WizardPageEnter(m_cPages[m_nSelected], this);
				if (m_cPages[m_nSelected].StartFocus != null)
					m_cPages[m_nSelected].StartFocus.Focus();
			}
		}

		internal void UpdatePage()
		{
			if (m_nSelected < 0 && m_cPages.Count > 0)
				m_nSelected = 0;
			if (m_nSelected >= m_cPages.Count)
				return;
			WizardPage cPage = m_cPages[m_nSelected];
			if (!m_cPageHost.Controls.Contains(cPage))
			{
				m_cPageHost.Controls.Clear();
				cPage.Dock = DockStyle.Fill;
				m_cPageHost.Controls.Add(cPage);
			}
			m_cHeader.Visible = !cPage.FullPage;
			m_cSubTitle.Text = cPage.SubTitle;
			UpdateButtons();
		}

		private static bool Resolve(Status eStatus, bool bDefault)
		{
			return eStatus == Status.Default ? bDefault : eStatus == Status.Yes;
		}

		private void UpdateButtons()
		{
			bool bLast = m_nSelected >= m_cPages.Count - 1;
			m_cBack.Enabled = m_nSelected > 0;
			m_cNext.Visible = Resolve(m_eShowNext, true);
			m_cNext.Enabled = Resolve(m_eEnableNext, !bLast);
			m_cFinish.Visible = Resolve(m_eShowFinish, bLast);
		}
	}
}

/*
 * A two-page wizard that collects a new area's name, type and width and height, then reports them
 * through cWizardCompleteHandler when Finish is clicked. On the first page, Next is enabled only
 * while CanProceed holds, and leaving the page strips illegal path characters from the name. On
 * the second page, a list of preset sizes drives two scroll bars. The vertical bar is inverted, so
 * height is 33 minus its Value, while the horizontal bar's Value is the width. When area type
 * index 1 is selected, the scroll handlers snap both values to multiples of 4 between 4 and 32.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Forms;

using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Wizards
{
	public class NWN2NewAreaWizard : WizardDialog
	{
		private System.Windows.Forms.HScrollBar m_XScrollBar;
		private System.Windows.Forms.VScrollBar m_YScrollBar;
		private System.Windows.Forms.ListBox m_AreaSize;
		private System.Windows.Forms.Label m_AreaSizeValueLabel;
		private System.Windows.Forms.Label m_XScrollBarValueLabel;

		/// <summary>
		/// Sizes matching the five m_AreaSize entries by index. Each preset is used for both width
		/// and height.
		/// </summary>
		private int[] m_aenumAreaSizes = new int[] {4, 8, 16, 24, 32};

		private System.Windows.Forms.Label m_AreaTypeLabel;
		private System.Windows.Forms.Label m_AreaNameLabel;
		private System.Windows.Forms.ComboBox m_AreaType;
		/// <summary>
		/// Invoked on Finish with the name, a Size whose width is the X bar's Value and whose
		/// height is 33 minus the Y bar's Value, and true when area type index 0 is selected.
		/// </summary>
		public delegate void AreaWizardCompletionHandler(string sName, System.Drawing.Size cSize, bool bInterior);
		public AreaWizardCompletionHandler cWizardCompleteHandler;
		private Crownwood.DotNetMagic.Controls.WizardPage m_SetupPage;
		private Crownwood.DotNetMagic.Controls.WizardPage m_AreaSizePage;
		private System.Windows.Forms.Panel m_SetupPanel;
		private System.Windows.Forms.TextBox m_AreaNameTB;
		private System.Windows.Forms.Panel m_AreaSizePanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Construction

		public NWN2NewAreaWizard(string sDefaultAreaName)
		{
			//
			// Required for Win Form Designer support
			//
			InitializeComponent();

			// Finish stays hidden and Next stays disabled until a name and type satisfy
			// CanProceed.
			WizardControlProperty.ShowFinishButton = Crownwood.DotNetMagic.Controls.Status.No;
			WizardControlProperty.EnableNextButton = Crownwood.DotNetMagic.Controls.Status.No;

			// Selecting preset index 1 sets both bars through m_AreaSize_SelectedIndexChanged,
			// giving an 8 by 8 area with a Y Value of 25.
			m_AreaSize.SelectedIndex = 1;

			m_AreaNameTB.Text = sDefaultAreaName;
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Win Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWN2NewAreaWizard));
			this.m_SetupPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.m_SetupPanel = new System.Windows.Forms.Panel();
			this.m_AreaType = new System.Windows.Forms.ComboBox();
			this.m_AreaNameLabel = new System.Windows.Forms.Label();
			this.m_AreaTypeLabel = new System.Windows.Forms.Label();
			this.m_AreaNameTB = new System.Windows.Forms.TextBox();
			this.m_AreaSizePage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.m_AreaSizePanel = new System.Windows.Forms.Panel();
			this.m_XScrollBarValueLabel = new System.Windows.Forms.Label();
			this.m_AreaSizeValueLabel = new System.Windows.Forms.Label();
			this.m_AreaSize = new System.Windows.Forms.ListBox();
			this.m_YScrollBar = new System.Windows.Forms.VScrollBar();
			this.m_XScrollBar = new System.Windows.Forms.HScrollBar();
			this.m_SetupPage.SuspendLayout();
			this.m_SetupPanel.SuspendLayout();
			this.m_AreaSizePage.SuspendLayout();
			this.m_AreaSizePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// WizardControlField
			// 
			resources.ApplyResources(this.WizardControlField, "WizardControlField");
			// 
			// WizardControlField.HeaderPanel
			// 
			this.WizardControlField.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.WizardControlField.HeaderPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WizardControlField.HeaderPanel.Dock")));
			this.WizardControlField.HeaderPanel.Location = ((System.Drawing.Point)(resources.GetObject("WizardControlField.HeaderPanel.Location")));
			this.WizardControlField.HeaderPanel.Name = "HeaderPanel";
			this.WizardControlField.HeaderPanel.Size = ((System.Drawing.Size)(resources.GetObject("WizardControlField.HeaderPanel.Size")));
			this.WizardControlField.HeaderPanel.TabIndex = ((int)(resources.GetObject("WizardControlField.HeaderPanel.TabIndex")));
			this.WizardControlField.SelectedIndex = 0;
			this.WizardControlField.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
			// 
			// WizardControlField.TrailerPanel
			// 
			this.WizardControlField.TrailerPanel.BackColor = System.Drawing.SystemColors.Control;
			this.WizardControlField.TrailerPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("WizardControlField.TrailerPanel.Dock")));
			this.WizardControlField.TrailerPanel.Location = ((System.Drawing.Point)(resources.GetObject("WizardControlField.TrailerPanel.Location")));
			this.WizardControlField.TrailerPanel.Name = "TrailerPanel";
			this.WizardControlField.TrailerPanel.Size = ((System.Drawing.Size)(resources.GetObject("WizardControlField.TrailerPanel.Size")));
			this.WizardControlField.TrailerPanel.TabIndex = ((int)(resources.GetObject("WizardControlField.TrailerPanel.TabIndex")));
			this.WizardControlField.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
																											 this.m_SetupPage,
																											 this.m_AreaSizePage});
			this.WizardControlField.CancelClick += new System.EventHandler(this.WizardControlField_CancelClick);
			this.WizardControlField.WizardPageEnter += new Crownwood.DotNetMagic.Controls.WizardControl.WizardPageHandler(this.OnPageEnter);
			this.WizardControlField.WizardPageLeave += new Crownwood.DotNetMagic.Controls.WizardControl.WizardPageHandler(this.OnPageLeave);
			this.WizardControlField.FinishClick += new System.EventHandler(this.WizardControlField_FinishClick);
			// 
			// m_SetupPage
			// 
			resources.ApplyResources(this.m_SetupPage, "m_SetupPage");
			this.m_SetupPage.Controls.Add(this.m_SetupPanel);
			this.m_SetupPage.StartFocus = this.m_AreaNameTB;
			// 
			// m_SetupPanel
			// 
			this.m_SetupPanel.Controls.Add(this.m_AreaType);
			this.m_SetupPanel.Controls.Add(this.m_AreaNameLabel);
			this.m_SetupPanel.Controls.Add(this.m_AreaTypeLabel);
			this.m_SetupPanel.Controls.Add(this.m_AreaNameTB);
			resources.ApplyResources(this.m_SetupPanel, "m_SetupPanel");
			// 
			// m_AreaType
			// 
			resources.ApplyResources(this.m_AreaType, "m_AreaType");
			this.m_AreaType.Items.AddRange(new object[] {
															resources.GetString("m_AreaType.Items"),
															resources.GetString("m_AreaType.Items1")});
			this.m_AreaType.SelectedIndexChanged += new System.EventHandler(this.OnAreaSelectionSubmit);
			// 
			// m_AreaNameLabel
			// 
			resources.ApplyResources(this.m_AreaNameLabel, "m_AreaNameLabel");
			// 
			// m_AreaTypeLabel
			// 
			resources.ApplyResources(this.m_AreaTypeLabel, "m_AreaTypeLabel");
			// 
			// m_AreaNameTB
			// 
			resources.ApplyResources(this.m_AreaNameTB, "m_AreaNameTB");
			this.m_AreaNameTB.TextChanged += new System.EventHandler(this.m_AreaNameTB_TextChanged);
			// 
			// m_AreaSizePage
			// 
			resources.ApplyResources(this.m_AreaSizePage, "m_AreaSizePage");
			this.m_AreaSizePage.Controls.Add(this.m_AreaSizePanel);
			// 
			// m_AreaSizePanel
			// 
			this.m_AreaSizePanel.Controls.Add(this.m_XScrollBarValueLabel);
			this.m_AreaSizePanel.Controls.Add(this.m_AreaSizeValueLabel);
			this.m_AreaSizePanel.Controls.Add(this.m_AreaSize);
			this.m_AreaSizePanel.Controls.Add(this.m_YScrollBar);
			this.m_AreaSizePanel.Controls.Add(this.m_XScrollBar);
			resources.ApplyResources(this.m_AreaSizePanel, "m_AreaSizePanel");
			// 
			// m_XScrollBarValueLabel
			// 
			resources.ApplyResources(this.m_XScrollBarValueLabel, "m_XScrollBarValueLabel");
			// 
			// m_AreaSizeValueLabel
			// 
			resources.ApplyResources(this.m_AreaSizeValueLabel, "m_AreaSizeValueLabel");
			// 
			// m_AreaSize
			// 
			resources.ApplyResources(this.m_AreaSize, "m_AreaSize");
			this.m_AreaSize.Items.AddRange(new object[] {
															resources.GetString("m_AreaSize.Items"),
															resources.GetString("m_AreaSize.Items1"),
															resources.GetString("m_AreaSize.Items2"),
															resources.GetString("m_AreaSize.Items3"),
															resources.GetString("m_AreaSize.Items4")});
			this.m_AreaSize.SelectedIndexChanged += new System.EventHandler(this.m_AreaSize_SelectedIndexChanged);
			// 
			// m_YScrollBar
			// 
			resources.ApplyResources(this.m_YScrollBar, "m_YScrollBar");
			this.m_YScrollBar.ValueChanged += new System.EventHandler(this.m_YScrollBar_Scroll);
			// 
			// m_XScrollBar
			// 
			resources.ApplyResources(this.m_XScrollBar, "m_XScrollBar");
			this.m_XScrollBar.ValueChanged += new System.EventHandler(this.m_XScrollBar_Scroll);
			// 
			// NWN2NewAreaWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "NWN2NewAreaWizard";
			this.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
			this.Load += new System.EventHandler(this.NWN2NewAreaWizard_Load);
			this.m_SetupPage.ResumeLayout(false);
			this.m_SetupPanel.ResumeLayout(false);
			this.m_SetupPanel.PerformLayout();
			this.m_AreaSizePage.ResumeLayout(false);
			this.m_AreaSizePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region User's interface

		private void WizardControlField_CancelClick(object sender, System.EventArgs e)
		{
		}

		private void OnPageEnter(Crownwood.DotNetMagic.Controls.WizardPage wizardPage, Crownwood.DotNetMagic.Controls.WizardControl owner)
		{
			if (wizardPage.Name == "m_SetupPage")
			{
				owner.ShowFinishButton = Crownwood.DotNetMagic.Controls.Status.No;
				owner.ShowNextButton   = Crownwood.DotNetMagic.Controls.Status.Yes;
				owner.EnableNextButton = CanProceed() ? Crownwood.DotNetMagic.Controls.Status.Yes : Crownwood.DotNetMagic.Controls.Status.No;
			}
			else if (wizardPage.Name == "m_AreaSizePage")
			{
				// On the size page, Finish replaces Next, because this is the last page.
				owner.Title = "";
				owner.ShowFinishButton = Crownwood.DotNetMagic.Controls.Status.Yes;
				owner.ShowNextButton = Crownwood.DotNetMagic.Controls.Status.No;
			}
		}

		private void OnPageLeave(Crownwood.DotNetMagic.Controls.WizardPage wizardPage, Crownwood.DotNetMagic.Controls.WizardControl owner)
		{
			if(wizardPage.Name == "m_SetupPage")
			{
				//make sure the name doesn't contain any illegal string chars
				m_AreaNameTB.Text = CommonUtils.StripIllegalPathChars(m_AreaNameTB.Text);
			}
		}

		private void OnAreaSelectionSubmit(object sender, System.EventArgs e)
		{
			if (CanProceed())
			{
				WizardControlProperty.EnableNextButton = Crownwood.DotNetMagic.Controls.Status.Yes;
			}
			else
			{
				WizardControlProperty.EnableNextButton = Crownwood.DotNetMagic.Controls.Status.No;
			}

			// Type index 1 steps the bars by 4. The scroll handlers are run at once so that values
			// already on the bars snap to the new grid.
			if (m_AreaType.SelectedIndex == 1)
			{
				m_YScrollBar.SmallChange = 4;
				m_XScrollBar.SmallChange = 4;
				m_YScrollBar.LargeChange = 4;
				m_XScrollBar.LargeChange = 4;
				m_XScrollBar_Scroll(m_XScrollBar, EventArgs.Empty);
				m_YScrollBar_Scroll(m_YScrollBar, EventArgs.Empty);
			}
			else
			{
				m_YScrollBar.SmallChange = 1;
				m_XScrollBar.SmallChange = 1;
				m_YScrollBar.LargeChange = 1;
				m_XScrollBar.LargeChange = 1;
			}
		}

		private void m_YScrollBar_Scroll(object sender, System.EventArgs e)
		{
			// The Y bar is inverted: a Value of 1 means height 32, and 29 means height 4. When
			// snapping, 10 becomes (int)(13/4) * 4 = 12, is clamped to the range 4..32, and is
			// written back as Value 21. Writing Value raises ValueChanged again, which now finds
			// 12 aligned and only updates the label.
			int val = 33 - m_YScrollBar.Value;
			if ((m_AreaType.SelectedIndex == 1) && ((val % 4) != 0))
			{
				val = (int)(((float)val + 3) / 4) * 4;

				val = Math.Max(Math.Min(32, val), 4);
				m_YScrollBar.Value = 33 - val;
			}

			m_AreaSizeValueLabel.Text = (33 - m_YScrollBar.Value).ToString();
		}

		private void m_XScrollBar_Scroll(object sender, System.EventArgs e)
		{
			if ((m_AreaType.SelectedIndex == 1) && ((m_XScrollBar.Value % 4) != 0))
			{
				// Rounds up to the next multiple of 4. For example, 5 becomes (int)(8/4) * 4 = 8,
				// and the clamp keeps the result between 4 and 32.
				int val = (int)(((float)m_XScrollBar.Value + 3) / 4) * 4;
				val = Math.Max(Math.Min(32, val), 4);
				m_XScrollBar.Value = val;
			}
			m_XScrollBarValueLabel.Text = m_XScrollBar.Value.ToString();
		}

		private void m_AreaSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// For example, preset index 2 (16) sets the Y Value to 17 and the X Value to 16. Each
			// assignment fires the matching scroll handler, which updates the labels.
			m_YScrollBar.Value = 33 - m_aenumAreaSizes[m_AreaSize.SelectedIndex];
			m_XScrollBar.Value = m_aenumAreaSizes[m_AreaSize.SelectedIndex];
		}

		#endregion
		#region Auxiliary methods

		/// <summary>
		/// The name must be 1 to 31 characters long, and an area type must be selected, meaning
		/// index 0 or 1 rather than -1.
		/// </summary>
		private bool CanProceed()
		{
			if ((m_AreaNameTB.Text.Length > 0) &&
				(m_AreaNameTB.Text.Length < 32))
			{
				if ((m_AreaType.SelectedIndex == 0) ||
					(m_AreaType.SelectedIndex == 1))
				{
					return true;
				}
			}
			return false;
		}

		private bool NameCheck()
		{
			return true;
		}

		#endregion

		private void WizardControlField_FinishClick(object sender, System.EventArgs e)
		{
			// The dialog is hidden before the handler runs, and the base finish handling follows
			// afterwards.
			this.Visible = false;
			if (cWizardCompleteHandler != null)
			{
				cWizardCompleteHandler(m_AreaNameTB.Text,
					new Size(m_XScrollBar.Value, 33 - m_YScrollBar.Value),
					((m_AreaType.SelectedIndex == 0) ? true : false));
			}
			base.OnFinishClick(sender, e);
		}

		private void m_AreaNameTB_TextChanged(object sender, System.EventArgs e)
		{
			if (CanProceed())
			{
				WizardControlProperty.EnableNextButton = Crownwood.DotNetMagic.Controls.Status.Yes;
			}
			else
			{
				WizardControlProperty.EnableNextButton = Crownwood.DotNetMagic.Controls.Status.No;
			}
		}

		private void NWN2NewAreaWizard_Load(object sender, System.EventArgs e)
		{
			// Selecting type index 1 fires OnAreaSelectionSubmit, so the 4-step snapping is active
			// when the wizard first appears.
			m_AreaType.SelectedIndex = 1;	
		}


	}
}

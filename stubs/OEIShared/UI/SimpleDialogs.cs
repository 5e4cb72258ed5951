// OEIShared.UI.OEIStringInputDialog/OEIStringListForm/FlowPanel: working replacement of the maker's shared library (small dialogs and a flow panel)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OEIShared.UI
{
	public class OEIStringInputDialog : Form
	{
		private Label m_cPrompt = new Label();
		private TextBox m_cText = new TextBox();

		public OEIStringInputDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(360, 110);
			m_cPrompt.SetBounds(12, 10, 336, 22);
			m_cText.SetBounds(12, 36, 336, 22);
			Button cOK = new Button(), cCancel = new Button();
			cOK.Text = "OK";
			cOK.DialogResult = DialogResult.OK;
			cOK.SetBounds(192, 72, 75, 25);
			cCancel.Text = "Cancel";
			cCancel.DialogResult = DialogResult.Cancel;
			cCancel.SetBounds(273, 72, 75, 25);
			AcceptButton = cOK;
			CancelButton = cCancel;
			Controls.AddRange(new Control[] { m_cPrompt, m_cText, cOK, cCancel });
		}

		public string TextResult
		{
			get { return m_cText.Text; }
			set { m_cText.Text = value; }
		}

		public DialogResult ShowMessageBox(string sPrompt, string sCaption)
		{
			m_cPrompt.Text = sPrompt;
			Text = sCaption;
			return ShowDialog();
		}
	}

	public class OEIStringListForm : Form
	{
		public OEIStringListForm(string sCaption, IEnumerable<string> cLines)
		{
			Text = sCaption;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 320);
			ListBox cList = new ListBox();
			cList.Dock = DockStyle.Fill;
			cList.HorizontalScrollbar = true;
			if (cLines != null)
			{
				foreach (string sLine in cLines)
					cList.Items.Add(sLine);
			}
			Button cClose = new Button();
			cClose.Text = "OK";
			cClose.DialogResult = DialogResult.OK;
			cClose.Dock = DockStyle.Bottom;
			Controls.Add(cList);
			Controls.Add(cClose);
			AcceptButton = CancelButton = cClose;
		}
	}

	public enum FlowPanelDirection
	{
		Left,
		Right,
		Top,
		Bottom
	}

	// Lays its controls out one after another with Spacing between them.
	public class FlowPanel : Panel
	{
		private FlowPanelDirection m_eDirection = FlowPanelDirection.Left;
		private int m_iSpacing;

		public FlowPanelDirection FlowDirection
		{
			get { return m_eDirection; }
			set { m_eDirection = value; PerformLayout(); }
		}

		public int Spacing
		{
			get { return m_iSpacing; }
			set { m_iSpacing = value; PerformLayout(); }
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			bool bHorizontal = m_eDirection == FlowPanelDirection.Left || m_eDirection == FlowPanelDirection.Right;
			int iPos = 0;
			foreach (Control c in Controls)
			{
				if (!c.Visible)
					continue;
				switch (m_eDirection)
				{
					case FlowPanelDirection.Left: c.Location = new Point(iPos, 0); break;
					case FlowPanelDirection.Right: c.Location = new Point(Width - iPos - c.Width, 0); break;
					case FlowPanelDirection.Top: c.Location = new Point(0, iPos); break;
					default: c.Location = new Point(0, Height - iPos - c.Height); break;
				}
				iPos += (bHorizontal ? c.Width : c.Height) + m_iSpacing;
			}
		}
	}
}

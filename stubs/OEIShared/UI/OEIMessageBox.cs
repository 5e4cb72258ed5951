// OEIShared.UI.OEIMessageBox and its buttons and results: working replacement of the maker's shared library (message box with an optional check box)
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OEIShared.UI
{
	public enum OEIMessageBoxResult
	{
		None,
		Unknown,
		Default,
		OK,
		Cancel,
		Yes,
		No,
		YesToAll,
		NoToAll
	}

	public enum OEIMessageBoxButtons
	{
		OK,
		OKCancel,
		YesNo,
		YesNoCancel
	}

	public class OEIMessageBox : Form
	{
		private Label m_cMessage = new Label();
		private CheckBox m_cCheckBox1 = new CheckBox();
		private FlowLayoutPanel m_cButtonPanel = new FlowLayoutPanel();
		private OEIMessageBoxButtons m_eButtons = OEIMessageBoxButtons.OK;
		private OEIMessageBoxResult m_eResult = OEIMessageBoxResult.None;

		public OEIMessageBox()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(380, 150);
			m_cMessage.SetBounds(12, 12, 356, 70);
			m_cCheckBox1.SetBounds(12, 84, 356, 22);
			m_cCheckBox1.Visible = false;
			m_cButtonPanel.FlowDirection = FlowDirection.RightToLeft;
			m_cButtonPanel.Dock = DockStyle.Bottom;
			m_cButtonPanel.Height = 36;
			Controls.Add(m_cMessage);
			Controls.Add(m_cCheckBox1);
			Controls.Add(m_cButtonPanel);
			Buttons = OEIMessageBoxButtons.OK;
		}

		public string MessageText
		{
			get { return m_cMessage.Text; }
			set { m_cMessage.Text = value; }
		}

		public string MessageBoxCaption
		{
			get { return Text; }
			set { Text = value; }
		}

		public CheckBox CheckBox1
		{
			get { return m_cCheckBox1; }
		}

		public OEIMessageBoxResult Result
		{
			get { return m_eResult; }
		}

		public OEIMessageBoxButtons Buttons
		{
			get { return m_eButtons; }
			set
			{
				m_eButtons = value;
				m_cButtonPanel.Controls.Clear();
				switch (value)
				{
					case OEIMessageBoxButtons.OKCancel:
						AddButtons(OEIMessageBoxResult.Cancel, OEIMessageBoxResult.OK);
						break;
					case OEIMessageBoxButtons.YesNo:
						AddButtons(OEIMessageBoxResult.No, OEIMessageBoxResult.Yes);
						break;
					case OEIMessageBoxButtons.YesNoCancel:
						AddButtons(OEIMessageBoxResult.Cancel, OEIMessageBoxResult.No, OEIMessageBoxResult.Yes);
						break;
					default:
						AddButtons(OEIMessageBoxResult.OK);
						break;
				}
			}
		}

		private void AddButtons(params OEIMessageBoxResult[] aResults)
		{
			foreach (OEIMessageBoxResult eResult in aResults)
			{
				Button cButton = new Button();
				cButton.Text = eResult.ToString();
				cButton.Tag = eResult;
				cButton.Click += delegate(object oSender, EventArgs e)
				{
					m_eResult = (OEIMessageBoxResult)((Button)oSender).Tag;
					DialogResult = m_eResult == OEIMessageBoxResult.Cancel || m_eResult == OEIMessageBoxResult.No ? DialogResult.No : DialogResult.OK;
				};
				m_cButtonPanel.Controls.Add(cButton);
				if (eResult == OEIMessageBoxResult.Cancel || aResults.Length == 1)
					CancelButton = cButton;
			}
		}
	}
}

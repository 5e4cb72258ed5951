/*
 * Dialog with one numeric field per side of an area, each holding how many steps that side grows
 * or shrinks. The caller sets AreaSize, which fixes each field's range and refreshes the size
 * label. The caller then shows the dialog and reads the side values or NewSize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Resize dialog for an area: how many steps to add (or, negative, remove) on each side.
	/// NewSize is the area size with those steps applied.
	/// </summary>
	public class NWN2AreaSizeEditor : Form
	{
		private NumericUpDown m_cNorth;
		private NumericUpDown m_cSouth;
		private NumericUpDown m_cEast;
		private NumericUpDown m_cWest;
		private Label m_cSizeLabel;

		private Size m_cAreaSize;
		private bool m_bHasTerrain;

		public NWN2AreaSizeEditor()
		{
			Text = "Area Size";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(260, 190);
			m_cNorth = AddSide("North", 10);
			m_cSouth = AddSide("South", 40);
			m_cEast = AddSide("East", 70);
			m_cWest = AddSide("West", 100);
			m_cSizeLabel = new Label();
			m_cSizeLabel.SetBounds(10, 130, 240, 20);
			Controls.Add(m_cSizeLabel);
			Button cOK = new Button();
			cOK.Text = "OK";
			cOK.DialogResult = DialogResult.OK;
			cOK.SetBounds(90, 155, 75, 25);
			Button cCancel = new Button();
			cCancel.Text = "Cancel";
			cCancel.DialogResult = DialogResult.Cancel;
			cCancel.SetBounds(175, 155, 75, 25);
			Controls.Add(cOK);
			Controls.Add(cCancel);
			AcceptButton = cOK;
			CancelButton = cCancel;
		}

		private NumericUpDown AddSide(string sName, int iTop)
		{
			Label cLabel = new Label();
			cLabel.Text = sName;
			cLabel.SetBounds(10, iTop + 3, 80, 20);
			NumericUpDown cValue = new NumericUpDown();
			cValue.SetBounds(100, iTop, 80, 20);
			cValue.ValueChanged += new EventHandler(OnSideChanged);
			Controls.Add(cLabel);
			Controls.Add(cValue);
			return cValue;
		}

		public Size AreaSize
		{
			get { return m_cAreaSize; }
			set
			{
				m_cAreaSize = value;
				// Each side may shrink by at most one less than the area's size across it, so for
				// a height of 8, North and South start at -7.
				m_cNorth.Minimum = m_cSouth.Minimum = -(m_cAreaSize.Height - 1);
				m_cEast.Minimum = m_cWest.Minimum = -(m_cAreaSize.Width - 1);
				// The upper limit is 64 steps for every side, whatever the area size.
				m_cNorth.Maximum = m_cSouth.Maximum = m_cEast.Maximum = m_cWest.Maximum = 64;
				// The label is refreshed here because a new range need not change any value, and
				// then no ValueChanged would be raised.
				OnSideChanged(this, EventArgs.Empty);
			}
		}

		public bool HasTerrain
		{
			get { return m_bHasTerrain; }
			set { m_bHasTerrain = value; }
		}

		public int North { get { return (int)m_cNorth.Value; } }
		public int South { get { return (int)m_cSouth.Value; } }
		public int East { get { return (int)m_cEast.Value; } }
		public int West { get { return (int)m_cWest.Value; } }

		public Size NewSize
		{
			// East and West change the width, and North and South change the height: for an 8 x 8
			// area with North 2 and West -3, the result is 5 x 10.
			get { return new Size(m_cAreaSize.Width + East + West, m_cAreaSize.Height + North + South); }
		}

		private void OnSideChanged(object sender, EventArgs e)
		{
			// This runs on every side change, so the label always shows the old size and NewSize,
			// as in "8 x 8  ->  5 x 10".
			m_cSizeLabel.Text = m_cAreaSize.Width + " x " + m_cAreaSize.Height + "  ->  " + NewSize.Width + " x " + NewSize.Height;
		}
	}
}

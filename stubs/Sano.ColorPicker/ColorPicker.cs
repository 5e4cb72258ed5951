// working replacement of Sano.PersonalProjects.ColorPicker (colour panel, colour dialog, property-grid editor) built on WinForms TrackBar and ColorDialog
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Sano.PersonalProjects.ColorPicker.Controls
{
	/// <summary>
	/// Picks a colour with red, green and blue sliders (or the system colour dialog with the
	/// custom swatches through the "..." button) and shows it in a swatch; a change by the user
	/// raises ColorValueChanged.
	/// </summary>
	public class ColorPanel : UserControl
	{
		private TrackBar[] m_aBars = new TrackBar[3];
		private Panel m_cSwatch = new Panel();
		private Button m_cMore = new Button();
		private bool m_bUpdating;

		public event EventHandler ColorValueChanged;

		public ColorPanel()
		{
			string[] aNames = { "R", "G", "B" };
			for (int nIndex = 0; nIndex < 3; nIndex++)
			{
				Label cLabel = new Label();
				cLabel.Text = aNames[nIndex];
				cLabel.SetBounds(4, 8 + nIndex * 40, 16, 20);
				m_aBars[nIndex] = new TrackBar();
				m_aBars[nIndex].Maximum = 255;
				m_aBars[nIndex].TickFrequency = 32;
				m_aBars[nIndex].SetBounds(22, 4 + nIndex * 40, 160, 40);
				m_aBars[nIndex].ValueChanged += OnBarChanged;
				Controls.Add(cLabel);
				Controls.Add(m_aBars[nIndex]);
			}
			m_cSwatch.SetBounds(190, 8, 48, 80);
			m_cSwatch.BorderStyle = BorderStyle.FixedSingle;
			m_cMore.Text = "...";
			m_cMore.SetBounds(190, 94, 48, 24);
			m_cMore.Click += OnMoreClick;
			Controls.Add(m_cSwatch);
			Controls.Add(m_cMore);
			// the sliders stand 45 pixels high (the least height a track bar keeps)
			Size = new Size(244, 129);
			SelectedColor = Color.Black;
		}

		public Color SelectedColor
		{
			get { return m_cSwatch.BackColor; }
			set
			{
				m_bUpdating = true;
				m_aBars[0].Value = value.R;
				m_aBars[1].Value = value.G;
				m_aBars[2].Value = value.B;
				m_cSwatch.BackColor = Color.FromArgb(value.R, value.G, value.B);
				m_bUpdating = false;
			}
		}

		private void OnBarChanged(object sender, EventArgs e)
		{
			if (m_bUpdating)
				return;
			m_cSwatch.BackColor = Color.FromArgb(m_aBars[0].Value, m_aBars[1].Value, m_aBars[2].Value);
			OnColorValueChanged();
		}

		private void OnMoreClick(object sender, EventArgs e)
		{
			using (ColorDialog cDialog = new ColorDialog())
			{
				cDialog.Color = SelectedColor;
				cDialog.CustomColors = ColorSwatchPanel.LoadCustomColors();
				if (cDialog.ShowDialog(this) == DialogResult.OK)
				{
					ColorSwatchPanel.SaveCustomColors(cDialog.CustomColors);
					SelectedColor = cDialog.Color;
					OnColorValueChanged();
				}
			}
		}

		protected virtual void OnColorValueChanged()
		{
			if (ColorValueChanged != null)
				ColorValueChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Keeps the user's custom colours between sessions in CustomSwatchesFile.
	/// </summary>
	public static class ColorSwatchPanel
	{
		public static string CustomSwatchesFile { get; set; }

		internal static int[] LoadCustomColors()
		{
			List<int> aColors = new List<int>();
			if (CustomSwatchesFile != null && File.Exists(CustomSwatchesFile))
			{
				XmlDocument cDoc = new XmlDocument();
				cDoc.Load(CustomSwatchesFile);
				foreach (XmlElement cElement in cDoc.DocumentElement.SelectNodes("Color"))
					aColors.Add(int.Parse(cElement.InnerText));
			}
			return aColors.ToArray();
		}

		internal static void SaveCustomColors(int[] aColors)
		{
			if (CustomSwatchesFile == null)
				return;
			XmlDocument cDoc = new XmlDocument();
			cDoc.AppendChild(cDoc.CreateElement("Swatches"));
			foreach (int nColor in aColors)
				cDoc.DocumentElement.AppendChild(cDoc.CreateElement("Color")).InnerText = nColor.ToString();
			cDoc.Save(CustomSwatchesFile);
		}
	}

	/// <summary>
	/// A dialog holding a colour panel with OK and Cancel.
	/// </summary>
	public class ColorEditForm : Form
	{
		public ColorPanel colorPanel = new ColorPanel();

		public ColorEditForm()
		{
			Button cOK = new Button();
			Button cCancel = new Button();
			cOK.Text = "OK";
			cOK.DialogResult = DialogResult.OK;
			cCancel.Text = "Cancel";
			cCancel.DialogResult = DialogResult.Cancel;
			colorPanel.Location = new Point(4, 4);
			cOK.SetBounds(88, 134, 75, 24);
			cCancel.SetBounds(168, 134, 75, 24);
			Controls.Add(colorPanel);
			Controls.Add(cOK);
			Controls.Add(cCancel);
			AcceptButton = cOK;
			CancelButton = cCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(252, 164);
		}
	}

	/// <summary>
	/// Edits a Color property of a property grid in the colour dialog and paints its swatch.
	/// </summary>
	public class ColorPanelUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (ColorEditForm cForm = new ColorEditForm())
			{
				if (value is Color)
					cForm.colorPanel.SelectedColor = (Color)value;
				if (cForm.ShowDialog() == DialogResult.OK)
					return cForm.colorPanel.SelectedColor;
			}
			return value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value is Color)
			{
				using (SolidBrush cBrush = new SolidBrush((Color)e.Value))
					e.Graphics.FillRectangle(cBrush, e.Bounds);
			}
		}
	}
}

// working replacement of Crownwood.DotNetMagic (wizard dialog) built on a WinForms Form
using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;

namespace Crownwood.DotNetMagic.Forms
{
	/// <summary>
	/// A form filled by a wizard control; Finish closes it with OK, Cancel with Cancel.
	/// </summary>
	public class WizardDialog : Form
	{
		public enum TitleModes
		{
			None,
			WizardPageTitle,
			WizardPageSubTitle,
			WizardPageCaptionTitle,
			Steps
		}

		protected WizardControl WizardControlField;

		public WizardDialog()
		{
			WizardControlField = new WizardControl();
			WizardControlField.Dock = DockStyle.Fill;
			WizardControlField.FinishClick += new EventHandler(OnFinishClick);
			WizardControlField.CancelClick += new EventHandler(OnCancelClick);
			Controls.Add(WizardControlField);
		}

		public WizardControl WizardControlProperty { get { return WizardControlField; } }

		public TitleModes TitleMode { get; set; }

		public VisualStyle Style
		{
			get { return WizardControlField.Style; }
			set { WizardControlField.Style = value; }
		}

		protected virtual void OnFinishClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		protected virtual void OnCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}

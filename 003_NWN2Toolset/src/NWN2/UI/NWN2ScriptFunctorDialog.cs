/*
 * Edits one script functor in a modal window. ScriptFunctor passes straight through to the
 * embedded control, and OK or Enter closes the window with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.UI
{
	/// <summary>
	/// Modal window around an NWN2ScriptFunctorControl: script and parameters of one functor.
	/// </summary>
	public class NWN2ScriptFunctorDialog : Form
	{
		private NWN2ScriptFunctorControl m_cFunctorControl;

		public NWN2ScriptFunctorDialog()
		{
			Text = "Script";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 300);
			m_cFunctorControl = new NWN2ScriptFunctorControl();
			m_cFunctorControl.Dock = DockStyle.Fill;
			Button cOK = new Button();
			cOK.Text = "OK";
			cOK.DialogResult = DialogResult.OK;
			cOK.Dock = DockStyle.Bottom;
			// The control is added before the bottom button because WinForms docks the last-added
			// control first, so the fill control takes whatever space the button leaves.
			Controls.Add(m_cFunctorControl);
			Controls.Add(cOK);
			AcceptButton = cOK;
		}

		public NWN2ScriptFunctor ScriptFunctor
		{
			get { return m_cFunctorControl.Functor; }
			set { m_cFunctorControl.Functor = value; }
		}
	}
}

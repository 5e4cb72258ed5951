// OEIShared.UI.OEIWaitCursor: working replacement of the maker's shared library (wait cursor while the object lives)
using System;
using System.Windows.Forms;

namespace OEIShared.UI
{
	public class OEIWaitCursor : IDisposable
	{
		private Cursor m_cOldCursor;
		private bool m_bDisposed;

		public OEIWaitCursor()
		{
			m_cOldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			if (m_bDisposed)
				return;
			m_bDisposed = true;
			Cursor.Current = m_cOldCursor ?? Cursors.Default;
		}
	}

	public interface IClipboardSupport
	{
		bool CanCut { get; }
		bool CanCopy { get; }
		bool CanPaste { get; }
		void Cut();
		void Copy();
		void Paste();
	}
}

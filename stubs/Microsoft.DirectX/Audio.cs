// plain stand-in for Microsoft.DirectX.AudioVideoPlayback (no sound device: nothing plays)
using System;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public class Audio : IDisposable
	{
		private bool m_bDisposed;

		public Audio(string fileName, bool autoRun) { }

		public bool Playing { get { return false; } }
		public bool Disposed { get { return m_bDisposed; } }

		public void Play() { }
		public void Stop() { }
		public void Dispose() { m_bDisposed = true; }
	}
}

/*
 * Contract for a document viewer: a focus notice, saving with an auto-save flag that takes and
 * returns an OEIMessageBoxResult, closing with an optional save, and disposal.
 */
using System;
using OEIShared.UI;

namespace NWN2Toolset.NWN2.Views
{
	public interface INWN2Viewer : IDisposable, IClipboardSupport
	{
		void OnViewerFocused();
			
		OEIMessageBoxResult SaveContents(bool bAutoSave, OEIMessageBoxResult globalResult);
			
		bool Close(bool bAttemptToSave);
		
		object UndoAssociatedObject { get; }
		object ViewedResource { get; }
	}
}

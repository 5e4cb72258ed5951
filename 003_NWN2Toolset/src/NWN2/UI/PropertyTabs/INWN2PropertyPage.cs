using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.UI.PropertyTabs
{
	/// <summary>
	/// A property-grid tab that tracks the selection, visibility and save state.
	/// </summary>
	public interface INWN2PropertyPage
	{
		/// <summary>
		/// Get / Set the currently selected objects
		/// </summary>
		object[] SelectedObjects { get; set; }

		/// <summary>
		/// Get / Set wether the page needs to save any changes
		/// </summary>
		bool NeedsSaving { get; set; }

		/// <summary>
		/// Get / Set wether the tab is appropriate for the current selection
		/// </summary>
		bool IsTabVisible { get; set; }

		/// <summary>
		/// Wether the control is read only
		/// </summary>
		bool ReadOnly { get; set; }

		/// <summary>
		/// The property grid that owns this tab / page
		/// </summary>
		NWN2PropertyGrid OwningPropertyGrid { get; set; }

		/// <summary>
		/// Free up device memory
		/// </summary>
		void ShutdownGraphics();

		/// <summary>
		/// Called when the page gains focus.
		/// </summary>
		void PageGotFocus();

		/// <summary>
		/// Called when the page loses focus.
		/// </summary>
		void PageLostFocus();
		/// <summary>
		/// Notify the page that the toolset has reloaded it's strings, and that it needs to update it's display accordingly.
		/// </summary>
		void StringRefsUpdated();
	}
}

using System;

namespace NWN2Toolset.NWN2.Views
{
	/// <summary>
	/// The blueprints selected in the palette now, and those selected before.
	/// </summary>
	public class BlueprintSelectionChangedEventArgs : EventArgs
	{
		private object[] m_aSelection;
		private object[] m_aPreviousSelection;

		public BlueprintSelectionChangedEventArgs(object[] aSelection, object[] aPreviousSelection)
		{
			m_aSelection = aSelection;
			m_aPreviousSelection = aPreviousSelection;
		}

		public object[] Selection
		{
			get { return m_aSelection; }
		}

		public object[] PreviousSelection
		{
			get { return m_aPreviousSelection; }
		}
	}
}

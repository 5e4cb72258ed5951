/*
 * Carries the renamed item with its old and new names as event data, filled once by the
 * constructor.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX;

using OEIShared.IO;
using OEIShared.Utils;

namespace NWN2Toolset.Data
{
	public class NameChangedEventArgs : EventArgs
	{
		public string OldName;

		public string NewName;

		public object Item;

		public NameChangedEventArgs( object oItem, string sOldName, string sNewName )
		{
			Item = oItem;
			OldName = sOldName;
			NewName = sNewName;
		}
	}
}

/*
 * Carries the kind of appearance change to handlers of Changed events, chosen by the raiser.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace NWN2Toolset.NWN2.Data.Templates
{
	public class AppearanceChangeEventArgs : EventArgs
	{
		public AppearanceChangeType ChangeType;

		public AppearanceChangeEventArgs(AppearanceChangeType eType)
		{
			this.ChangeType = eType;
		}
	}
}

using System;

namespace NWN2Toolset.NWN2.Helper
{
	/// <summary>
	/// Field labels of a position saved as three floats.
	/// </summary>
	internal static class GFF
	{
		public const string X = "XPosition";
		public const string Y = "YPosition";
		public const string Z = "ZPosition";
	}
}

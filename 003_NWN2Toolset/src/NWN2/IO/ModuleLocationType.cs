/*
 * Where a module is kept: a temporary location, a single file or a directory; Temporary is 0, the
 * zero default.
 */
using System.IO;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.Utils;
#region GameNameSpace
using ManagedNWScript;
#pragma warning disable 1591
#endregion

namespace NWN2Toolset.NWN2.IO
{
	public enum ModuleLocationType
	{
		Temporary,
		File,
		Directory
	}
}

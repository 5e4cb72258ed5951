namespace NWN2Toolset.NWN2.Data.Gruffy
{
    using System.Drawing.Design;
    using System.Security.Permissions;
    using Microsoft.DirectX;
    using NWN2Toolset.NWN2.Data.Instances;
    using NWN2Toolset.NWN2.Data.Templates;
    using OEIShared.IO;
    using OEIShared.IO.GFF;
    using OEIShared.Utils;
}

namespace NWN2Toolset.NWN2.Data.Generators
{
    #region Using Directives

    using Microsoft.DirectX;
    using NWN2Toolset.NWN2.Data.Types;
    using NWN2Toolset.NWN2.Data.Position;
    using OEIShared.IO;
    using OEIShared.IO.GFF;
    using OEIShared.IO.TWODA;
    using OEIShared.IO.TwoDA;
    using OEIShared.Utils;

    #endregion
}

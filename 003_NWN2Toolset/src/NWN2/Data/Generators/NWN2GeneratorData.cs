namespace NWN2Toolset.NWN2.Data.Generators
{
    #region Using Directives

    using Microsoft.DirectX;
    using OEIShared.IO;
    using OEIShared.IO.GFF;
    using OEIShared.IO.TwoDA;
    using OEIShared.Utils;

    #endregion
}

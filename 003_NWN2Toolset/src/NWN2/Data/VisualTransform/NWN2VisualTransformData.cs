namespace NWN2Toolset.NWN2.Data.VisualTransform
{
    #region Using Directives

    using Microsoft.DirectX;
    using NWN2Toolset.NWN2.Data.Types;
    using OEIShared.IO.GFF;
    #endregion
}

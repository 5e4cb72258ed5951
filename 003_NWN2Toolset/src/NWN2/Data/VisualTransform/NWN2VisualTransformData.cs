namespace NWN2Toolset.NWN2.Data.VisualTransform
{
    #region Using Directives

    using Microsoft.DirectX;
    using OEIShared.IO.GFF;
    #endregion
}

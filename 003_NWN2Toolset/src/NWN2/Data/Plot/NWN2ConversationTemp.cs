namespace NWN2Toolset.NWN2.Data.Plot
{
    #region Using Directives

    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using OEIShared.IO;
    using OEIShared.IO.GFF;
    using OEIShared.Utils;
    #endregion
}

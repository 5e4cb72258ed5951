namespace NWN2Toolset.NWN2.Data.ScriptVariables
{
    #region Using Directives

    using OEIShared.IO.GFF;

    #endregion

}

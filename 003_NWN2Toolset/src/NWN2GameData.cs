#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualC;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using NWN2Toolset.NWN2.Data.Generators;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Plot;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.VisualTransform;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Gruffy;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using ManagedNWScript;
using Microsoft.DirectX;
using FunctionData = ManagedNWScript.FunctionData;
using ParameterData = ManagedNWScript.ParameterData;
using TypeData = ManagedNWScript.TypeData;
using OEILocalization;


#endregion

namespace NWN2Toolset
{
	#region Delegates

	public delegate void ModuleChangedEventHandler ( object oSender, ModuleChangedEventArgs eArgs );

	#endregion

	#region Enums

   

    /// <summary>
    /// Decides which plug-ins are loaded sandboxed and which run without restriction.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    [Editor(typeof(LocalizedEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public enum PluginSecurityPreference
    {
        None,       // Sandbox all plug-ins - they can't do much damage
        Obsidian,   // Sandbox third party plug-ins only - artists are trusted
        All,        // Always load all plug-ins - use at your own risk
        Prohibited, // Load no plug-ins at all
    }

    /// <summary>
    /// Chooses which renderer build is loaded, trading speed against debuggability.
    /// </summary>
    public enum RendererPreference
    {
        Final,           // Bad for regular developers as they will not have symbols or console access, but may be a performance boost
        Release,         // Default - General case
        ReleaseSymbols,  // More debuggable than Release, but should run about the same
        Debug,           // Always run assert/debug code - VERY SLOW
    }

	#endregion

}

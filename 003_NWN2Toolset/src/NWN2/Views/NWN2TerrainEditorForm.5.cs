using System.ComponentModel;
using System.Windows.Forms;


using QWhale.Editor;
using Syntax=QWhale.Syntax;

using QWhale.Common;

using OEIShared;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Minimap;
using OEIShared.RenderEngine;
using OEIShared.UI;
using OEIShared.IO;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;

using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using Microsoft.DirectX;
using OEIShared.Collections;

using OEIShared.UI.FileSystemView;
using Microsoft.DirectX.Direct3D;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Rendering;
using OEIShared.IO.Module;
using NWN2Toolset.NWN2.Data.CommandHistory;
using NWN2Toolset.NWN2.Views.Common;
using OEIShared.OEIGraphEditor;
using NWN2.Toolset.Jalvivex;
using NWN2Toolset.NWN2.Resources;
using NWN2Toolset.Security;
using OEIControls;
using OEIShared;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.OEIGraphEditor;
using OEIShared.RenderEngine;
using DotNetMagic.Common;
using DotNetMagic.Controls;
using OEIShared.UI;
using OEIShared.IO;
using OEIShared.IO.Module;
using NWN2Toolset.NWN2.Data.Files;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Rendering;
using NWN2Toolset.NWN2.Rendering.Editors;
using NWN2Toolset.NWN2.Data.CommandHistory;
using NWN2Toolset.NWN2.Data.Factions;
using NWN2Toolset.NWN2.Data.Minimap;
using NWN2Toolset.NWN2.Views.Common;
using NWN2Toolset.NWN2.Resources;
using NWN2Toolset.NWN2.TreeNodes;
using NWN2Toolset.Security;
using NWN2.Toolset.Jalvivex;

namespace NWN2Toolset.NWN2.Views {
public partial class NWN2TerrainEditorForm : UserControl
{
public partial struct EnvironmentBrush { public int Outer { get { return ᐁ; } set { ᐁ = value; } } public int Inner { get { return ᐂ; } set { ᐂ = value; } } public int Value { get { return ᐃ; } set { ᐃ = value; } } public int Value2 { get { return ᐄ; } set { ᐄ = value; } } }
/// <summary>
/// Each brush kind has a fixed number, from 0 to 3, so reordering members keeps the values the
/// same. A new kind needs an unused number. An int cast to BrushType outside 0 to 3 is still
/// accepted but matches no named kind.
/// </summary>
public enum BrushType : int { StandardTerrain=0, FlattenTerrain=1, FloraGrass=2, FloraTrees=3 }
}
}

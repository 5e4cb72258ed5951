/*
 * Declares two nested types of the terrain editor control: a brush settings struct and an
 * enumeration of brush kinds. The struct's four integer properties, Outer, Inner, Value and
 * Value2, read and write their backing fields directly, with no range checks, so any integer
 * passes through unchanged.
 */
using System.ComponentModel;
using System.Windows.Forms;


using QWhale.Editor;
using Syntax=QWhale.Syntax;

using QWhale.Common;

using OEIShared;
using NWN2Toolset.NWN2.Data.Factions;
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

using Microsoft.DirectX.Direct3D;
using NWN2Toolset.NWN2.Dialogs;
using OEIShared;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.RenderEngine;
using OEIShared.UI;
using OEIShared.IO;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Dialogs;
using NWN2Toolset.NWN2.Data.Factions;

namespace NWN2Toolset.NWN2.Views {
public partial class NWN2TerrainEditorForm : UserControl
{
public partial struct EnvironmentBrush { public int Outer { get { return m_iOuter; } set { m_iOuter = value; } } public int Inner { get { return m_iInner; } set { m_iInner = value; } } public int Value { get { return m_iValue; } set { m_iValue = value; } } public int Value2 { get { return m_iValue2; } set { m_iValue2 = value; } } }
/// <summary>
/// The int-backed values are explicit, so casting 0 through 3 yields StandardTerrain,
/// FlattenTerrain, FloraGrass and FloraTrees in that order; casting any other integer raises no
/// error but matches no named member.
/// </summary>
public enum BrushType : int { StandardTerrain=0, FlattenTerrain=1, FloraGrass=2, FloraTrees=3 }
}
}

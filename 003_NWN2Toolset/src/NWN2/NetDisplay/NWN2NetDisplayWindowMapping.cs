/*
 * Pairs a native window handle with the game area it shows; the constructor sets both public
 * fields.
 */
using System;
using OEIShared.IO;
using OEIShared.RenderEngine;
using OEIShared.UI;
using QWhale.Editor;
using OEIShared.Utils;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset;

namespace NWN2Toolset.NWN2.NetDisplay
{
    internal class NWN2NetDisplayWindowMapping
    {
        public IntPtr Handle = (IntPtr)0;
        public NWN2GameArea Area;

        public NWN2NetDisplayWindowMapping(IntPtr cHandle, NWN2GameArea cArea)
        {
            Handle = cHandle;
            Area = cArea;
        }
    }
}

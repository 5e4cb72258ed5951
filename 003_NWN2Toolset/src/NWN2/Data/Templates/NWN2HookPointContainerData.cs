/*
 * Holds a serializable collection of hook points, created empty with each new instance.
 */
using System;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
    
    [Serializable]
    
    public class NWN2HookPointContainerData
    {
        
        public HookPointCollection HookPoints = new HookPointCollection();
    }
}

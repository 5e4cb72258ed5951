/*
 * Carries the previously loaded module to module-change listeners through ModuleChangedEventArgs,
 * whose OldModule cannot change after construction; the other class here is empty.
 */
using System;


namespace NWN2Toolset
{
	public class ModuleChangedEventArgs : EventArgs
    {
        private NWN2Toolset.NWN2.Data.NWN2GameModule m_cOldModule;
 
        public ModuleChangedEventArgs( NWN2Toolset.NWN2.Data.NWN2GameModule cOldModule )
        {
            m_cOldModule = cOldModule;
        }

        public NWN2Toolset.NWN2.Data.NWN2GameModule OldModule
        {
            get { return m_cOldModule; }
        }
    }

	class NWN2ToolsetResourceDummy
	{
	}

}

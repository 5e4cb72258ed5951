/*
 * Wraps an NWN2GameScript so that reads and writes of Name go straight through to the wrapped
 * script.
 */
using NWN2Toolset.NWN2.Data;

namespace NWN2Toolset.NWN2.Data.EditStubs
{
	public class NWN2GameScriptEditStub
	{
		NWN2GameScript script;

		public NWN2GameScriptEditStub(NWN2GameScript script)
		{
			this.script = script;
		}

		[System.ComponentModel.Browsable(false)]
		public string Name
		{
			get { return script.Name; }
			set { script.Name = value; }
		}
	}
}

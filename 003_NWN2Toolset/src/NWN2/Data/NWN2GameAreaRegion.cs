/*
 * Area-region game thing whose four serialization methods use `new` to hide the NWN2GameThing
 * versions; all four bodies here are empty, so they read and write nothing.
 */
using OEIShared.IO;
using System.IO;

using NWN2Toolset.Data;

using OEIShared.IO.GFF;
using NWN2Toolset.NWN2.IO;

using NWN2Toolset.NWN2.Views;
using OEIShared.IO.SSF;

using NWN2Toolset.NWN2.Data.Blueprints;



namespace NWN2Toolset.NWN2.Data
{
	public class NWN2GameAreaRegion : NWN2GameThing, IGameAreaRegion
	{
		public new void OEISerialize( string sFilename )
        {
        }
        public new void OEISerialize( System.IO.Stream cStream )
        {
        }
		public new void OEIUnserialize( string sFilename )
        {
        }
		public new void OEIUnserialize( System.IO.Stream cStream )
        {
        }
	}
}

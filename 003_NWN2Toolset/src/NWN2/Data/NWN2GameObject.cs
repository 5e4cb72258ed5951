/*
 * Defines a game object built on NWN2GameThing with two placement field labels and its own
 * serialize and unserialize overloads for files and streams.
 */
using OEIShared.IO;

using NWN2Toolset.Data;

namespace NWN2Toolset.NWN2.Data
{
	public class NWN2GameObject : NWN2GameThing, IGameObject, IOEISerializable
	{
		// Labels an item instance saves its placement under.
		public static readonly string s_FIELD_Pos = "Position";
		public static readonly string s_FIELD_Dir = "Direction";

		public NWN2GameObject()
			: base()
		{
		}

        /// <summary>
        /// Marked new, so these hide the base members only for calls made through this type.
        /// </summary>
        public new void OEISerialize(string sFilename)
        {
        }
        public new void OEISerialize(System.IO.Stream cStream)
        {
        }

        public new void OEIUnserialize(string sFilename)
        {
        }

        public new void OEIUnserialize(System.IO.Stream cStream)
        {
        }
	}
}

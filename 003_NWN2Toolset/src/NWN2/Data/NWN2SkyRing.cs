/*
 * Holds four 2DA row references for the north, east, south and west sky ring textures, exposed
 * through plain read/write properties with no validation or change notification.
 */
using OEIShared.Utils;
using OEIShared.IO.TwoDA;

namespace NWN2Toolset.NWN2.Data
{     
    /// <summary>
    /// Skyring textures
    /// </summary>
    public class NWN2SkyRing
    {
        /// <summary>
        /// Each direction gets its own TwoDAReference built from identical constructor arguments,
        /// so changing the row of one direction leaves the other three untouched; a setter can also
        /// swap in a whole new reference.
        /// </summary>
        private TwoDAReference cNorth = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓔᓢᓛᓒᓗᓐ"), Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕ"), false);
        private TwoDAReference cEast = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓔᓢᓛᓒᓗᓐ"), Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕ"), false);
        private TwoDAReference cWest = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓔᓢᓛᓒᓗᓐ"), Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕ"), false);
        private TwoDAReference cSouth = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓜᓔᓢᓛᓒᓗᓐ"), Demeanor.StringEncryptor.ᐁ("ᒶᓘᓍᓎᓕ"), false);

        public TwoDAReference North
        {
            get { return cNorth; }
            set { cNorth = value; }
        }

        public TwoDAReference East
        {
            get { return cEast; }
            set { cEast = value; }
        }

        public TwoDAReference South
        {
            get { return cSouth; }
            set { cSouth = value; }
        }

        public TwoDAReference West
        {
            get { return cWest; }
            set { cWest = value; }
        }
    }
}

/*
 * Wraps an NWN2GameArea and passes its Name straight through to the wrapped area in both
 * directions, hiding the property from property grids.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using OEILocalization;

using NWN2Toolset.NWN2.Data.TypedCollections;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.EditStubs
{
    public class NWN2GameAreaEditStub
    {
        private NWN2GameArea m_cArea = null;

        public NWN2GameAreaEditStub(NWN2GameArea cArea)
        {
            m_cArea = cArea;
        }

        [Browsable(false)]
        public string Name
        {
            get { return m_cArea.Name; }
            set { m_cArea.Name = value; }
        }

    }
}

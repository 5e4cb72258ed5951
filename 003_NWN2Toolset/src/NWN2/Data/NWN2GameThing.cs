/*
 * Base game object that holds a name and the area it belongs to. Renaming first asks the area to
 * rename the entry, then raises NameChanged with the old and new names. Its serialization methods
 * have empty bodies.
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
    public class NWN2GameThing : IGameThing, IOEISerializable
    {
        private NWN2GameArea m_cArea;
		public NWN2Toolset.Data.IGameArea Area
		{
			get { return m_cArea; }
			// The `as` cast stores null for any area that is not an NWN2GameArea, so Area then
			// reads back null.
			set { m_cArea = value as NWN2GameArea;}
		}

		private string m_sName = "";
		public string Name
		{
			get { return m_sName; }
			set
			{
				string sOldName = m_sName;
				// The area is told while m_sName still holds the old name, so it can find the
				// entry under that name.
				if ( Area != null )
					Area.RenameThing( m_sName, value );
				m_sName = value;
				if ( NameChanged != null )
					NameChanged( this, new NameChangedEventArgs( this, sOldName, m_sName ));
			}
		}
		NameChangedEventHandler m_cNameChangedEvent;
		public NameChangedEventHandler NameChanged
		{
			get { return m_cNameChangedEvent; }
			set { m_cNameChangedEvent = value; }
		}

        
        public void OEISerialize( string sFilename )
        {
        }
        public void OEISerialize( System.IO.Stream cStream )
        {
        }
		public void OEIUnserialize( string sFilename )
        {
        }
		public void OEIUnserialize( System.IO.Stream cStream )
        {
        }
	}
}

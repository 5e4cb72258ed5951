/*
 * Holds a module's faction list together with a square grid of standing values between every pair
 * of factions, and reads and writes both as a GFF file. The grid is indexed by faction position.
 * The collection's insert, remove and clear events reshape it: each Add grows it by one neutral
 * row and column, and each removal cuts out the row and column at that index. A new instance fills
 * five standard factions and their standings from a 2DA table. OEIUnserialize replaces these with
 * the file's factions, and OEISerialize writes one standing entry per ordered pair of factions.
 */
using System;
using System.ComponentModel;
using System.IO;

using Demeanor;
using ManagedElectron;

using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using NWN2Toolset.NWN2.IO;

using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;

namespace NWN2Toolset.NWN2.Data.Factions
{
	/// <summary>
	/// Faction file data.  This encapsulates the Factions collection.
	/// </summary>
	public class NWN2FactionData : IOEISerializable, INWN2Exportable
	{

		/// <summary>
		/// Resource of this faction file.
		/// </summary>
		private IResourceEntry m_Resource;

		/// <summary>
		/// Faction file's Factions collection
		/// </summary>
		private NWN2FactionCollection	m_Factions = new NWN2FactionCollection();

		/// <summary>
		/// Array storing relationship between all currently defined factions
		/// </summary>
		private int[,] m_StandingGrid = new int[1,1];

		/// <summary>
		/// Filename of this faction collection.
		/// </summary>
		private string m_sFileName = String.Empty;

		/// <summary>
		/// The handlers are attached before InitializeGridToDefault runs, so each Add made there
		/// already grows the grid through FactionCollectionChanged.
		/// </summary>
		public NWN2FactionData()
		{
			m_Factions.Inserted += new OEICollectionWithEvents.ChangeHandler(FactionCollectionChanged);
			m_Factions.Removed += new OEICollectionWithEvents.ChangeHandler(FactionCollectionRemoved);
			m_Factions.Cleared += new OEICollectionWithEvents.ClearHandler(FactionCollectionCleared);
			InitializeGridToDefault();
		}

		/// <summary>
		/// Handler for Inserted; it ignores iIndex and treats the new faction as the last position.
		/// It copies the old (Count-1)-square grid into the top-left of a new Count-square grid,
		/// then sets the last row and column to neutral. For example, going from 2 to 3 factions
		/// copies cells [0..1,0..1] and sets [2,*] and [*,2] to neutral. When the grid is null
		/// after a clear, the first insert copies nothing, because Count-1 is zero.
		/// </summary>
		private void FactionCollectionChanged(OEICollectionWithEvents cSource, int iIndex, Object cValue)
		{
			int[,] standingTemp = m_StandingGrid;
			m_StandingGrid = new int[m_Factions.Count, m_Factions.Count];

			for (int i = 0; i < m_Factions.Count-1; i++)
				for (int j = 0; j < m_Factions.Count-1; j++)
					m_StandingGrid[i,j] = standingTemp[i,j];

			// This loop also sets the corner cell [Count-1,Count-1], so a faction's standing
			// toward itself starts neutral.
			for (int i = 0; i < m_Factions.Count; i++)
			{
				m_StandingGrid[m_Factions.Count - 1, i] = NWN2Faction.FACTION_STANDING_NEUTRAL;
				m_StandingGrid[i, m_Factions.Count - 1] = NWN2Faction.FACTION_STANDING_NEUTRAL;
			}

		}

		/// <summary>
		/// Handler for Removed, run with Count already one less, so the old grid is Count+1 square.
		/// It walks the old rows and columns, skips iIndex, and shifts every later row and column
		/// up or left by one through k and l. For example, with an old 3x3 grid and iIndex 1, old
		/// row 2 becomes row 1 and old cell [2,2] becomes [1,1].
		/// </summary>
		private void FactionCollectionRemoved(OEICollectionWithEvents cSource, int iIndex, Object cValue)
		{
			int[,] standingTemp = m_StandingGrid;
			m_StandingGrid = new int[m_Factions.Count, m_Factions.Count];

			int k = 0;
			for (int i = 0; i < m_Factions.Count + 1; i++)
			{
				if (i == iIndex)
				{
					k = -1;
					continue;
				}

				int l = 0;
				for (int j = 0; j < m_Factions.Count + 1; j++)
				{
					if (j == iIndex)
					{
						l = -1;
						continue;
					}

					m_StandingGrid[i + k, j + l] = standingTemp[i, j];
				}

			}

			// Remaining IDs above the removed index drop by one, so IDs set from list position in
			// OEIUnserialize keep matching grid positions.
			for (int i = 0; i < m_Factions.Count; i++)
				if (m_Factions[i].ID > iIndex)
					m_Factions[i].ID--;
		}

		/// <summary>
		/// The grid stays null until the next Add rebuilds it; calling GetStanding or SetStanding
		/// in between throws.
		/// </summary>
		private void FactionCollectionCleared(OEICollectionWithEvents cSource)
		{
			m_StandingGrid = null;
		}

		/// <summary>
		/// Get the faction which matches the specified ID.  Assumes factions have unique IDs.
		/// </summary>
		/// <param name="uiID">The ID you're looking for</param>
		/// <returns>The faction which matches the specified ID, or null if not found.</returns>
		public NWN2Faction GetFactionByID(UInt32 uiID)
		{
			// A linear scan that returns the first faction whose ID matches.
			foreach (NWN2Faction faction in m_Factions)
				if (faction.ID == uiID)
					return faction;

			return null;
		}

		/// <summary>
		/// Names for the five standard factions come from the 2DA rows indexed by their constants.
		/// Each Add goes through FactionCollectionChanged, so the grid is 5x5 and all neutral
		/// before the loop below overwrites it.
		/// </summary>
		private void InitializeGridToDefault()
		{
			TwoDAFile cRelationTwoDA = TwoDAManager.Instance.Get(new OEIResRef(StringEncryptor.ᐁ("ᓛᓎᓙᓞᓝᓎ")));

			TwoDAColumn nameColumn		= cRelationTwoDA[StringEncryptor.ᐁ("ᒵᒪᒫᒮᒵ")];
			TwoDAColumn parentColumn	= cRelationTwoDA[StringEncryptor.ᐁ("ᒱᒸᒼᒽᒲᒵᒮ")];
			TwoDAColumn noPcColumn		= cRelationTwoDA[StringEncryptor.ᐁ("ᒬᒸᒶᒶᒸᒷᒮᒻ")];
			TwoDAColumn oppFcColumn		= cRelationTwoDA[StringEncryptor.ᐁ("ᒶᒮᒻᒬᒱᒪᒷᒽ")];
			TwoDAColumn fcTeamColumn	= cRelationTwoDA[StringEncryptor.ᐁ("ᒭᒮᒯᒮᒷᒭᒮᒻ")];

			// Column order matters: arrColumn[i] supplies row i of the grid, so the name column at
			// index 0 is never parsed as a standing.
			TwoDAColumn[] arrColumn = new TwoDAColumn[5]{nameColumn, parentColumn, noPcColumn, oppFcColumn, fcTeamColumn};

			bool bBaseFactionToInquireAboutOverriding = false;
			NWN2Faction defaultFaction = new NWN2Faction(nameColumn[(int)NWN2Faction.STANDARD_FACTION_PC], NWN2Faction.STANDARD_FACTION_PC, bBaseFactionToInquireAboutOverriding);
			m_Factions.Add(defaultFaction);

			defaultFaction = new NWN2Faction(nameColumn[(int)NWN2Faction.STANDARD_FACTION_HOSTILE], NWN2Faction.STANDARD_FACTION_HOSTILE, bBaseFactionToInquireAboutOverriding);
			m_Factions.Add(defaultFaction);

			defaultFaction = new NWN2Faction(nameColumn[(int)NWN2Faction.STANDARD_FACTION_COMMONER], NWN2Faction.STANDARD_FACTION_COMMONER, bBaseFactionToInquireAboutOverriding);			
			m_Factions.Add(defaultFaction);

			defaultFaction = new NWN2Faction(nameColumn[(int)NWN2Faction.STANDARD_FACTION_MERCHANT], NWN2Faction.STANDARD_FACTION_MERCHANT, bBaseFactionToInquireAboutOverriding);
			m_Factions.Add(defaultFaction);

			defaultFaction = new NWN2Faction(nameColumn[(int)NWN2Faction.STANDARD_FACTION_DEFENDER], NWN2Faction.STANDARD_FACTION_DEFENDER, bBaseFactionToInquireAboutOverriding);
			m_Factions.Add(defaultFaction);

			for (int i = 0; i < m_Factions.Count; i++)
				for (int j = 0; j < m_Factions.Count; j++)
				{
					// The first row and first column are fixed rather than read. The switch sends
					// cell [1,0] to hostile absolute and every other cell in row 0 or column 0 to
					// friendly absolute. Every other cell parses column i, row j of the table, and
					// text that is not an integer throws FormatException.
					if (i == 0 || j == 0)
					{
						switch (i)
						{
							case 0: break;
							case 1: m_StandingGrid[i, j] = NWN2Faction.FACTION_STANDING_HOSTILE_ABSOLUTE; continue;
						}

						m_StandingGrid[i, j] = NWN2Faction.FACTION_STANDING_FRIENDLY_ABSOLUTE;
					}
					else
						m_StandingGrid[i, j] = Int32.Parse(arrColumn[i][j], System.Globalization.NumberFormatInfo.InvariantInfo);
				}
		}
		#region Serialization

		/// <summary>
		/// The filename is stored before the file is opened, so it changes even if opening or
		/// parsing fails.
		/// </summary>
		public void OEIUnserialize(string sFilename)
		{
			m_sFileName = sFilename;

			using (FileStream cStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				OEIUnserialize(cStream);
				cStream.Close();
			}
		}

		public void OEIUnserialize(Stream cStream)
		{
			GFFFile cGFFFile = new GFFFile(cStream);

			// Clearing nulls the grid through the Cleared handler. Each Add below rebuilds it, so
			// after the loop the grid is N-square and all neutral until the standing list
			// overwrites cells.
			m_Factions.Clear();
			
			GFFList cFactionList = cGFFFile.TopLevelStruct.GetListSafe(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒵᓒᓜᓝ"));

			for (int i = 0; i < cFactionList.StructList.Count; i++)
			{
				GFFStruct cFactionInstance = cFactionList[i];

				NWN2Faction faction = NWN2Faction.CreateFromStruct(cFactionInstance);
				// The ID is the faction's position in the file's list, which is the grid index
				// used for standings below.
				faction.m_uiID = (UInt32)i;
				m_Factions.Add(faction);
			}
			
			GFFList cStandingGrid = cGFFFile.TopLevelStruct.GetListSafe(StringEncryptor.ᐁ("ᒻᓎᓙᒵᓒᓜᓝ"));

			// A missing ID field reads as 0 and a missing standing as 100. An ID at or past the
			// faction count throws IndexOutOfRangeException. Pairs absent from the list keep their
			// neutral value.
			for (int i = 0; i < cStandingGrid.StructList.Count; i++)
			{
				GFFStruct standing = cStandingGrid[i];
				UInt32 uiStrayingID		= standing.GetDwordSafe(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭᒚ"), 0);
				UInt32 uiLeadingID		= standing.GetDwordSafe(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭᒛ"), 0);
				UInt32 uiLeadingStanding = standing.GetDwordSafe(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒻᓎᓙ"), 100);

				// Casting the dword back to int undoes the unsigned cast in OEISerialize, so any
				// int standing comes back with the same bits.
				m_StandingGrid[uiLeadingID, uiStrayingID] = (int)uiLeadingStanding;
			}			
		}
		
		public void OEISerialize(string sFilename)
		{
			// FileMode.Create replaces any existing content of the file.
			using (FileStream cStream = CommonUtils.CreateWriteStreamOverwriteReadOnly(sFilename, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				OEISerialize(cStream);
				cStream.Close();
			}
		}
		
		public void OEISerialize(Stream cStream)
		{
			GFFFile cGFFFile = new GFFFile();
			cGFFFile.FileHeader.FileType = StringEncryptor.ᐁ("ᒯᒪᒬᒉ");
			
			GFFList cFactionList = new GFFList();
			
			for (int i = 0; i < m_Factions.Count; i++)
			{
				GFFStruct cFactionInstance	= m_Factions[i].SaveToStruct();
				// StructType records the faction's position in the list.
				cFactionInstance.StructType = (UInt32)i;
				cFactionList.StructList.Add(cFactionInstance);
			}
			
			cGFFFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒵᓒᓜᓝ"), cFactionList));

			GFFList standingList = new GFFList();

			// Writes one entry for each ordered pair, N squared in total, so five factions give 25
			// entries. j goes under the key read back as uiStrayingID and i under the key read as
			// uiLeadingID, so OEIUnserialize puts each value back at [i,j].
			for (int i = 0; i < m_Factions.Count; i++)
				for (int j = 0; j < m_Factions.Count; j++)
				{
					GFFStruct standing = new GFFStruct();
					standing.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭᒚ"), (UInt32)j));
					standing.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒲᒭᒛ"), (UInt32)i));
					standing.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒯᓊᓌᓝᓒᓘᓗᒻᓎᓙ"), (UInt32)m_StandingGrid[i,j]));
                    standingList.StructList.Add(standing);
				}

			cGFFFile.TopLevelStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒻᓎᓙᒵᓒᓜᓝ"), standingList));

			cGFFFile.Save(cStream);
		}

		/// <summary>
		/// Writes to the stored filename, which is empty until Filename is set or a file has been
		/// loaded.
		/// </summary>
		public void OEISerialize()
		{
			OEISerialize(m_sFileName);
		}		

		#endregion

		#region INWN2Exportable implementation

		public ResourceEntryCollection GetResourcesToExport()
		{
			// The collection always holds exactly one entry, the Resource property, which may be
			// null.
			return new ResourceEntryCollection(new IResourceEntry[]{Resource});
		}

		public ResourceEntryCollection GetResourcesToVersionControl()
		{
			// Version control tracks the same set of resources as export.
			return GetResourcesToExport();
		}

		public ResourceEntryCollection GetResourceDependencies()
		{
			// An empty collection: this data reports no dependencies.
			return new ResourceEntryCollection();
		}

		#endregion

		[Browsable(false)]
		public string VersionControlName
		{
			get 
			{
				if(Resource != null)
				{
					return Resource.FullName;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Returns perceived standing from source to target factions.
		/// </summary>
		/// <param name="iSource">Faction index of the source faction</param>
		/// <param name="iTarget">Faction index of the target faction</param>
		/// <returns>Standing of the source faction to the target faction</returns>
		public int GetStanding(int iSource, int iTarget)
		{
			// Indices are positions in Factions and are not checked here; an index out of range
			// throws IndexOutOfRangeException.
			return m_StandingGrid[iSource, iTarget];
		}
		
		/// <summary>
		/// Sets perceived standing from source to target factions.
		/// </summary>
		/// <param name="iSource">Faction index of the source faction</param>
		/// <param name="iTarget">Faction index of the target faction</param>
		/// <param name="iStanding">Standing of the source faction to the target faction</param>
		public void SetStanding(int iSource, int iTarget, int iStanding)
		{
			// The value is stored as given, with no range check, and serialization writes it
			// unchanged.
			m_StandingGrid[iSource, iTarget] = iStanding;
		}

		#region Properties
		
		[Browsable(false)]
		public NWN2FactionCollection Factions
		{ 
			get{return m_Factions;}
		}


		[Browsable(false)]
		public string Filename 
		{ 
			get{return m_sFileName;}
			set{m_sFileName = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourceEntry Resource
		{
			get { return m_Resource; }
			set { m_Resource = value; }
		}

		#endregion

	}
}

/*
 * Holds one character class entry and its spells, and reads and writes it as a GFF struct.
 * NWN2ClassInfo keeps a row reference into the "classes" 2DA table, a level, and ten parallel
 * slots of memorized and known spell collections. SaveToStruct writes slot i as the lists
 * "MemorizedList{i}" and "KnownList{i}". CreateFromStruct reads those lists back only when the
 * class row's SpellCaster column is "1". NWN2ClassInfoCollection is a typed list of these entries
 * on top of OEICollectionWithEvents.
 */
using System;
using System.ComponentModel;

using OEIShared.IO;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;


namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NWN2ClassInfo 
    {
        /// <summary>
        /// Class level, stored in GFF as the short field "ClassLevel".
        /// </summary>
        short        m_shLevel        = 0;
        /// <summary>
        /// Only the Row of this reference is saved, and on load the same row indexes the
        /// SpellCaster column.
        /// </summary>
        TwoDAReference m_cClass          = new TwoDAReference("classes", "Name", true);
        /// <summary>
        /// Ten slots, indexed 0 to 9, paired index for index with m_cKnownSpells. Save and load
        /// both walk exactly these ten indices.
        /// </summary>
        NWN2SpellCollection[]    m_cMemorizedSpells = new NWN2SpellCollection[10];
        NWN2SpellCollection[]    m_cKnownSpells     = new NWN2SpellCollection[10];


        /// <summary>
        /// Every slot starts as an empty collection, so CreateFromStruct can add to any slot
        /// without checking for null.
        /// </summary>
        public NWN2ClassInfo()
        {
            for (int i = 0; i < 10; i++)
            {
                m_cMemorizedSpells[i] = new NWN2SpellCollection();
                m_cKnownSpells[i]     = new NWN2SpellCollection();
            }
        }
        /// <summary>
        /// Produces text like "&lt;class text&gt; (5)" for a level-5 entry, which the expandable
        /// property view shows.
        /// </summary>
        public override string ToString()
        {
            return Class.ToString() + " (" + Level.ToString() + ")";
        }
        /// <summary>
        /// Compares by value: class reference, level, both array lengths, then each spell slot
        /// pairwise. Identical contents in separate instances therefore compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            NWN2ClassInfo cInfo = obj as NWN2ClassInfo;
            if (cInfo == null)
            {
                return false;
            }
            if (!Class.Equals(cInfo.Class))
            {
                return false;
            }
            if (Level != cInfo.Level)
            {
                return false;
            }
            if (MemorizedSpells.Length != cInfo.MemorizedSpells.Length)
            {
                return false;
            }
            if (KnownSpells.Length != cInfo.KnownSpells.Length)
            {
                return false;
            }

            for (int i = 0; i < MemorizedSpells.Length; i++)
            {
                // Two null slots count as equal. The XOR is true only when exactly one side is
                // null, and that mismatch makes the entries unequal.
                if (MemorizedSpells[i] == null || cInfo.MemorizedSpells[i] == null)
                {
                    if (MemorizedSpells[i] == null ^ cInfo.MemorizedSpells[i] == null)
                    {
                        return false;
                    }
                }
                else if (!MemorizedSpells[i].Equals(cInfo.MemorizedSpells[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < KnownSpells.Length; i++)
            {
                if (KnownSpells[i] == null || cInfo.KnownSpells[i] == null)
                {
                    if ( KnownSpells[i] == null ^ cInfo.KnownSpells[i] == null)
                    {
                        return false;
                    }
                }
                else if (!KnownSpells[i].Equals(cInfo.KnownSpells[i]))
                {
                    return false;
                }
            }

            return true;
            
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes "Class" as the table row and "ClassLevel", then one memorized and one known list
        /// for each slot. A list is written even when it is empty, so a full save holds twenty list
        /// fields.
        /// </summary>
        public GFFStruct SaveToStruct()
        {
            GFFStruct cStruct = new GFFStruct();
            cStruct.StructType = 2;
            cStruct.Fields.Add(GFFField.CreateGFFField("Class",                Class.Row));
            cStruct.Fields.Add(GFFField.CreateGFFField("ClassLevel",           m_shLevel));

            for (int i = 0; i < 10; i++)
            {
                // A null memorized slot ends the loop, so no later slot of either kind is written.
                // Arrays built by the constructor never trigger this.
                if (m_cMemorizedSpells[i] == null)
                {
                    break;
                }
                GFFList cListMem   = new GFFList();
                GFFList cListKnown = new GFFList();

                foreach (NWN2SpellInfo cInfo in m_cMemorizedSpells[i])
                {
                    cListMem.StructList.Add(cInfo.SaveToStruct());
                }
                foreach (NWN2SpellInfo cInfo in m_cKnownSpells[i])
                {
                    cListKnown.StructList.Add(cInfo.SaveToStruct());
                }

                {
                    string szNodeNameMem   = "MemorizedList" + i.ToString();
                    {
                        string szNodeNameKnown = "KnownList" + i.ToString();

                        cStruct.Fields.Add(GFFField.CreateGFFField ( szNodeNameMem,   cListMem )  );
                        cStruct.Fields.Add(GFFField.CreateGFFField ( szNodeNameKnown, cListKnown ));
                    }
                }
            }

            return cStruct;
        }
         /// <summary>
         /// Starts from a fresh instance so that all twenty slots already exist. A missing "Class"
         /// or "ClassLevel" field falls back to 0.
         /// </summary>
         public static NWN2ClassInfo CreateFromStruct(GFFStruct cStruct)
        {
            NWN2ClassInfo cClassInfo   = new NWN2ClassInfo();
            cClassInfo.Class.Row          = cStruct.GetIntSafe("Class", 0);

            cClassInfo.Level          = cStruct.GetShortSafe("ClassLevel", 0);
           
            // The classes table is consulted at the loaded row. For any value other than "1", both
            // spell arrays stay empty even if the struct holds lists.
            if ( TwoDAManager.Instance.Get(new OEIResRef("classes"))["SpellCaster"][cClassInfo.m_cClass.Row] == "1")
            {
                for (int i = 0; i < 10; i++)
                {
                    
                    string szMemorized = "MemorizedList" + i.ToString();

                    GFFList cMemorizedList  = cStruct.GetListSafe(szMemorized);
                    foreach(GFFStruct cEntry in cMemorizedList.StructList)
                    {
                        cClassInfo.m_cMemorizedSpells[i].Add( 
                            NWN2SpellInfo.CreateFromStruct(cEntry));
                    }

                    {
                        string szKnown  = "KnownList" + i.ToString();

                        GFFList cKnownList      = cStruct.GetListSafe (szKnown);
                        foreach (GFFStruct cEntry in cKnownList.StructList)
                        {
                            cClassInfo.m_cKnownSpells[i].Add(NWN2SpellInfo.CreateFromStruct(cEntry));
                        }
                    }
                }
            }
            return cClassInfo;
        }


        #region Properties

		public TwoDAReference Class
		{
			get
			{
				return m_cClass;
			}
			set
			{
				m_cClass = value;
			}
		}
		public short Level
		{
			get
			{
				return m_shLevel;
			}
			set
			{
				m_shLevel = value;
			}
		}
		[Browsable(false)]
		public NWN2SpellCollection[] MemorizedSpells
		{
			get
			{
				return m_cMemorizedSpells;
			}
			set
			{
				m_cMemorizedSpells = value;
			}
		}
		[Browsable(false)]
		public NWN2SpellCollection[] KnownSpells
		{
			get
			{
				return m_cKnownSpells;
			}
			set
			{
				m_cKnownSpells = value;
			}
        }
        #endregion
    }


    [Serializable]
    [OEICollectionType(typeof(NWN2ClassInfo))]
    public class NWN2ClassInfoCollection : OEICollectionWithEvents
    {
        public NWN2ClassInfoCollection()
        {
        }

        /// <summary>
        /// Returns the index the underlying list assigned to the new entry.
        /// </summary>
        public int Add(NWN2ClassInfo cClass)
        {
            return List.Add(cClass);
        }

        /// <summary>
        /// Removes only when the entry is present, and returns the argument whether or not anything
        /// was removed.
        /// </summary>
        public NWN2ClassInfo Remove(NWN2ClassInfo cClass)
        {    
            if (List.Contains(cClass))
            {
                List.Remove(cClass);
            }

            return cClass;
        }

        public NWN2ClassInfo Remove(int iIndex)
        {
            // The entry is fetched before RemoveAt so it can still be returned afterward.
            NWN2ClassInfo cClass = this[iIndex];
            List.RemoveAt(iIndex);
            return cClass;
        }

        public bool Contains(NWN2ClassInfo cClass)
        {
            return List.Contains(cClass);
        }

        #region Properties
        public NWN2ClassInfo this[int iIndex]
        {
            get
            {
                // The "as" cast yields null instead of throwing if the stored item is not an
                // NWN2ClassInfo.
                return List[iIndex] as NWN2ClassInfo;
            }
        }
        #endregion
    }
}

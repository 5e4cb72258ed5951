/*
 * Holds a spell-like ability as a row reference into the spells 2DA plus a flags byte, with
 * Readied, Spontaneous and Unlimited booleans that mirror those bits for property-grid editing.
 * ExportToStruct reads the row and flags from a GFF struct and derives the booleans from them, and
 * AddFieldsToStruct writes the two fields back. Each boolean setter rebuilds the flags from all
 * three booleans.
 */
using System;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEILocalization;
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable()]
    public abstract class NWN2SpellLikeAbilityInfo
    {
        private TwoDAReference m_Spell = new TwoDAReference("spells", "name", true);
        private NWN2SpellFlags m_SpellFlags = NWN2SpellFlags.Readied;
        /// <summary>
        /// Starts true to agree with the Readied default above, so the flags and the booleans are
        /// in step before any load.
        /// </summary>
        private bool m_boolReadied = true;
        private bool m_boolSpontaneous = false;
        private bool m_boolUnlimited = false;
        
        public NWN2SpellLikeAbilityInfo()
        {
        }

        /// <summary>
        /// Anything outside this hierarchy is unequal; otherwise only the spell reference and the
        /// flags value are compared, not the booleans on their own.
        /// </summary>
        public override bool Equals(Object obj)
        {
            NWN2SpellLikeAbilityInfo cInfo = obj as NWN2SpellLikeAbilityInfo;
            if (cInfo == null)
                return false;
            
            // Spell
            if (!this.Spell.Equals(cInfo.Spell))
                return false;

            // SpellFlags
            if (!this.SpellFlags.Equals(cInfo.SpellFlags))
                return false;

            return true;
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region Export/Import

        internal void ExportToStruct(GFFStruct cStruct)
        {
            this.Spell.RowWORD = cStruct.GetWordSafe("Spell", (ushort)0);
            // A missing SpellFlags field reads as 1; the three checks below then set each boolean
            // from its bit, so after a load the booleans match the flags.
            this.SpellFlags = (NWN2SpellFlags)cStruct.GetByteSafe("SpellFlags", (byte)1);
			if ((this.SpellFlags & NWN2SpellFlags.Readied) == NWN2SpellFlags.Readied)
				m_boolReadied = true;
			else
				m_boolReadied = false;

			if ((this.SpellFlags & NWN2SpellFlags.Spontaneous) == NWN2SpellFlags.Spontaneous)
				m_boolSpontaneous = true;
			else
				m_boolSpontaneous = false;

			if ((this.SpellFlags & NWN2SpellFlags.Unlimited) == NWN2SpellFlags.Unlimited)
				m_boolUnlimited = true;
			else
				m_boolUnlimited = false;
        }

        /// <summary>
        /// Writes only the spell row and flags; a subclass appends its own fields afterwards, as
        /// SaveToStruct does with CasterLvl.
        /// </summary>
        internal void AddFieldsToStruct(GFFStruct cStruct)
        {
            cStruct.Fields.Add(GFFField.CreateGFFField("Spell", this.Spell.RowWORD));
            cStruct.Fields.Add(GFFField.CreateGFFField("SpellFlags", (byte)this.SpellFlags));
        }

        #endregion

		#region Properties

		[Browsable(false)]
		public TwoDAReference Spell
		{
			get { return m_Spell; }
			set { m_Spell = value; }
        }

        [Browsable(false)]
        public NWN2SpellFlags SpellFlags
        {
			get { return m_SpellFlags; }
            // Assigning flags here leaves the three booleans unchanged, so the next boolean setter
            // rebuilds the flags from them.
            set
            {
				m_SpellFlags = value;
            }
        }

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "SpellFlags")]
        public bool Readied
        {
			get { return m_boolReadied; }
			set
			{
				m_boolReadied = value;
				UpdateSpellFlags();
			}
        }

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "SpellFlags")]
		public bool Spontaneous
		{
			get { return m_boolSpontaneous; }
			set
			{
				m_boolSpontaneous = value;
				UpdateSpellFlags();
			}
		}

		[OEICategory(typeof(NWN2ToolsetResourceDummy), "SpellFlags")]
		public bool Unlimited
		{
			get { return m_boolUnlimited; }
			set
			{
				m_boolUnlimited = value;
				UpdateSpellFlags();
			}
		}

		#endregion

		#region Functions

		/// <summary>
		/// Starts from None and ORs in one bit per true boolean, e.g. Readied and Unlimited true
		/// give Readied | Unlimited; other bits are dropped.
		/// </summary>
		private void UpdateSpellFlags()
		{
			m_SpellFlags = NWN2SpellFlags.None;
			if (m_boolReadied == true)
				m_SpellFlags |= NWN2SpellFlags.Readied;

			if (m_boolSpontaneous == true)
				m_SpellFlags |= NWN2SpellFlags.Spontaneous;

			if (m_boolUnlimited == true)
				m_SpellFlags |= NWN2SpellFlags.Unlimited;
		}

		#endregion

	}
}

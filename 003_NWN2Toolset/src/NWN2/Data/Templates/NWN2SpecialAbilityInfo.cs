using System;

using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEILocalization;
using System.ComponentModel;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable()]
    public class NWN2SpecialAbilityInfo : NWN2SpellLikeAbilityInfo
    {
        private Byte m_CasterLevel = 0;
        private Object m_Tag;

        public NWN2SpecialAbilityInfo()
        {
            
        }

        public override string ToString()
        {
            // For example a spell with caster level 5 shows as its name followed by " (5)".
            return Spell.ToString() + " (" + CasterLevel.ToString() + ")";
        }
        
        public override bool Equals(Object obj)
        {
            // The base returns false for anything that is not this hierarchy, but a plain spell
            // info can still reach the cast below, so its result may be null.
            if (!base.Equals (obj))
                return false;

            NWN2SpecialAbilityInfo cInfo = obj as NWN2SpecialAbilityInfo;
            if (cInfo == null)
                return false;

            // CasterLevel
            if (this.CasterLevel != cInfo.CasterLevel)
                return false;

            return true;
        }
        
        /// <summary>
        /// Equals compares fields but the hash stays the base identity hash, so equal instances may
        /// hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        public static NWN2SpecialAbilityInfo CreateFromStruct(GFFStruct cStruct)
        {
            // Create a new Info and fill it
            NWN2SpecialAbilityInfo cInfo = new NWN2SpecialAbilityInfo();
            // Loads spell and flags first, then the extra caster level field, which defaults to 0
            // when absent.
            cInfo.ExportToStruct(cStruct);

            // CasterLevel
            cInfo.CasterLevel = cStruct.GetByteSafe("CasterLvl", (byte)0);

            return cInfo;
        }

        public GFFStruct SaveToStruct()
        {
            // Create a new struct and add to it
            GFFStruct cStruct = new GFFStruct();
            // Sets the struct type to 4 before the shared fields are added.
            cStruct.StructType = 4u;
            this.AddFieldsToStruct(cStruct);

            // Add additional fields
            cStruct.Fields.Add(GFFField.CreateGFFField("CasterLvl", this.CasterLevel));

            return cStruct;
        }

        #region Properties

        public Byte CasterLevel
        {
            get { return m_CasterLevel; }
            set { m_CasterLevel = value; }
        }

        /// <summary>
        /// A generic tag you can pass around
        /// </summary>
        [Browsable(false)]
        public Object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        #endregion
    }
}

/*
 * Holds a tree's appearance row, seed, scale, shadow modes and fade byte, and writes them to or
 * reads them back from a GFF struct under fixed field labels.
 */
using System;
using OEIShared.IO.GFF;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;

namespace NWN2Toolset.NWN2.Data.Templates
{
    /// <summary>
    /// Encapsulates the data for a tree state object.
    /// </summary>
    [Serializable]
    public class NWN2TreeTemplateData
    {
        /// <summary>
        /// Only the row number, as a WORD, is saved and loaded; the table and column names are
        /// fixed here.
        /// </summary>
        public TwoDAReference Appearance = new TwoDAReference("treetype", "STRREF", true);
        public uint           Seed       = 0;
        /// <summary>
        /// Starts at 1, but loading a struct that has no ModelScale field sets it to 0.
        /// </summary>
        public float          Scale      = 1f;

        /// <summary>
        /// Both shadow modes are written as one byte each by a plain cast, so only values that fit
        /// a byte round-trip.
        /// </summary>
        public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;
        public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

        public byte           Fade = 1;

        /// <summary>
        /// Load from and save into the GFF structure.
        /// </summary>
        public void SaveIntoGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            // Field labels must match those read in LoadFromGFFStruct, or the value falls back to
            // its default on load.
            cStruct.Fields.Add(GFFField.CreateGFFField("Appearance_Type", Appearance.RowWORD));
            cStruct.Fields.Add(GFFField.CreateGFFField("Seed", Seed));
            cStruct.Fields.Add(GFFField.CreateGFFField("ModelScale", Scale));
            cStruct.Fields.Add(GFFField.CreateGFFField("CastsShadow", (byte)m_bCastsShadow));
            cStruct.Fields.Add(GFFField.CreateGFFField("ReceivesShadow", (byte)m_bReceivesShadow));
            cStruct.Fields.Add(GFFField.CreateGFFField("Fade", (byte)Fade));
        }


        /// <summary>
        /// Load from and save into the GFF structure.
        /// </summary>
        public void LoadFromGFFStruct(OEIShared.IO.GFF.GFFStruct cStruct, bool bIsBlueprint)
        {
            Appearance.RowWORD = cStruct.GetWordSafe("Appearance_Type", 0);
            Seed               = cStruct.GetDwordSafe("Seed", 0);
            Scale              = cStruct.GetFloatSafe("ModelScale", 0);
            // A missing CastsShadow or ReceivesShadow field reads as byte 1; whatever byte is
            // stored is cast straight to the enum.
            byte nTmp = cStruct.GetByteSafe("CastsShadow", (byte)1);

            m_bCastsShadow = (NWN2_SHADOW_CAST)nTmp;

            nTmp = cStruct.GetByteSafe("ReceivesShadow", (byte)1);

            m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)nTmp;

            Fade = cStruct.GetByteSafe("Fade", (byte)1);
        }


    }
}

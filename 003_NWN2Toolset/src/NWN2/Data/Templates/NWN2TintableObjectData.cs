/*
 * Holds a three-colour tint set, white by default, and writes it to or reads it from a GFF struct
 * under the field name "Tint_List". Saving appends a new field to the struct, and loading fetches
 * the struct with GetStructSafe and passes it to the tint set.
 */
using System;

using OEIShared.Utils;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable()]
    public class NWN2TintableObjectData
    {
        public OEITintSet Tint = new OEITintSet(System.Drawing.Color.White, System.Drawing.Color.White, System.Drawing.Color.White);

        public NWN2TintableObjectData()
        {
        }

        public void SaveIntoGFFStruct(GFFStruct cStruct)
        {
            cStruct.Fields.Add(GFFField.CreateGFFField("Tint_List", Tint.SaveToStruct()));
        }

        public void LoadFromGFFStruct(GFFStruct cStruct)
        {
            GFFStruct cTintStruct = cStruct.GetStructSafe("Tint_List");

            Tint.LoadFromStruct(cTintStruct);
        }
    }
}

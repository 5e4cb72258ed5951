/*
 * Holds a placed effect's effect resource and active flag, and copies both to and from a GFF
 * struct under matching field names.
 */
using System;
using OEIShared.IO;
using OEIShared.Utils;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{
    [Serializable]
    public class NWN2PlacedEffectTemplateData
    {
        public bool Active;
        public IResourceEntry Effect;

        public NWN2PlacedEffectTemplateData()
        {
        }

        #region Serialization

        public void SaveIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒮᓏᓏᓎᓌᓝ"), ResourceEntry.SafeResRef(Effect)));
            // Active is written as a byte 1 or 0; on load any nonzero byte is true, and a struct
            // lacking the field loads as active because the default passed is 1.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒪᓌᓝᓒᓟᓎᒛ"), (Byte)(Active ? 1 : 0)));
        }

        public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            this.Effect = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒮᓏᓏᓎᓌᓝ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒼᒮᒯ")));
            this.Active = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒪᓌᓝᓒᓟᓎᒛ"), (Byte)1) == 0 ? false : true;
        }

        #endregion
    }
}

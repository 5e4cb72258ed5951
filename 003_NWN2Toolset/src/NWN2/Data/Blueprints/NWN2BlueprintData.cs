/*
 * Holds a blueprint's comment text and template resource reference, and writes both to or reads
 * both from a GFF struct. Save and load use the same StringEncryptor.ᐁ keys, so a change to one
 * side must be matched on the other.
 */
namespace NWN2Toolset.NWN2.Data.Blueprints
{
    using System;
    using System.Runtime.CompilerServices;

    using Demeanor;

    using OEIShared.IO.GFF;
    using OEIShared.Utils;

    [Serializable]
    public class NWN2BlueprintData
    {

        public string Comment = string.Empty;

        public OEIResRef TemplateResRef = new OEIResRef();

        public NWN2BlueprintData()
        { }

        /// <summary>
        /// The bIsBlueprint argument is not read here or in LoadEverythingFromGFFStruct.
        /// </summary>
        public void SaveEverythingIntoGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝ"), this.Comment));
            cStruct.Fields.Add(GFFField.CreateGFFField(StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒻᓎᓜᒻᓎᓏ"), this.TemplateResRef));
        }

        public void LoadEverythingFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            this.Comment = cStruct.GetStringSafe(StringEncryptor.ᐁ("ᒬᓘᓖᓖᓎᓗᓝ"));
            this.TemplateResRef = cStruct.GetResRefSafe(StringEncryptor.ᐁ("ᒽᓎᓖᓙᓕᓊᓝᓎᒻᓎᓜᒻᓎᓏ"));
        }

    }
}

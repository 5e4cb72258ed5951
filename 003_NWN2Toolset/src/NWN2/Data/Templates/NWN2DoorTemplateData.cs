/*
 * Stores a door template's transition, script, flag and shadow settings and copies them to and
 * from a GFF struct. SaveIntoGFFStruct appends one field per member and LoadFromGFFStruct reads
 * the same field names back, so a field added to one method needs a counterpart in the other under
 * the identical name and type. Scripts are held as resource entries and persisted only as resrefs.
 */
using System;
using OEIShared.IO.TwoDA;
using OEIShared.Utils;
using OEIShared.IO;
using OEIShared.IO.GFF;

namespace NWN2Toolset.NWN2.Data.Templates
{      
    [Serializable]   
    public class NWN2DoorTemplateData
    {
        /// <summary>
        /// The door's generic type
        /// </summary>
        public TwoDAReference GenericType = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓐᓎᓗᓎᓛᓒᓌᓍᓘᓘᓛᓜ"), Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛᒻᓎᓏ"), true);

        /// <summary>
        /// The destination to transition to when the door is opened
        /// </summary>
        public string LinkedTo = string.Empty;
        /// <summary>
        /// The type of LinkedTo
        /// </summary>
        public DoorTransitionType LinkedToType;
        /// <summary>
        /// The load screen to load when transitioning
        /// </summary>
        public TwoDAReference LoadScreen = new TwoDAReference(Demeanor.StringEncryptor.ᐁ("ᓕᓘᓊᓍᓜᓌᓛᓎᓎᓗᓜ"), Demeanor.StringEncryptor.ᐁ("ᒼᓝᓛᒻᓎᓏ"), true);
        /// <summary>
        /// The door's OnFailToOpen script.
        /// </summary>
        public IResourceEntry OnFailToOpen;
        /// <summary>
        /// Whether the doorway transitions the party as a group (true) or as individuals (false)
        /// </summary>
        public bool PartyTransition;
        /// <summary>
        /// These four flags are saved as the integers 1 or 0, and on load any nonzero integer
        /// becomes true while a missing field becomes false.
        /// </summary>
        public bool CanTalkToNonPlayerOwnedCreatures;
        public bool bStatic;
        public bool InvisibleTransition;

        public IResourceEntry OnClick;

        /// <summary>
        /// Both shadow settings are written as byte casts of their enums; on load a missing field
        /// falls back to byte value 1 cast to the enum, not to these initializers.
        /// </summary>
        public NWN2_SHADOW_CAST m_bCastsShadow = NWN2_SHADOW_CAST.CAST_ANY;

        public NWN2_SHADOW_RECEIVE m_bReceivesShadow = NWN2_SHADOW_RECEIVE.RECEIVE_ANY;

        public NWN2DoorTemplateData()
        {

        }

        public void SaveIntoGFFStruct(GFFStruct cStruct,bool bIsBlueprint)
        {
            // The order of these calls only sets the field order in the struct; loading looks each
            // field up by name, so reordering here does not affect loading.
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓗᓎᓛᓒᓌᒽᓢᓙᓎ"),GenericType.RowByte));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓒᓗᓔᓎᓍᒽᓘ"),LinkedTo));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓒᓗᓔᓎᓍᒽᓘᒯᓕᓊᓐᓜ"), (byte)LinkedToType));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓊᓍᒼᓌᓛᓎᓎᓗᒲᒭ"), LoadScreen.RowWORD));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒸᓗᒯᓊᓒᓕᒽᓘᒸᓙᓎᓗ"), ResourceEntry.SafeResRef(OnFailToOpen)));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒹᓊᓛᓝᓢᒽᓛᓊᓗᓜᓒᓝᓒᓘᓗ"), PartyTransition ? 1 : 0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓕᓔᒹᓕᓊᓢᓎᓛᒸᓠᓗ"), CanTalkToNonPlayerOwnedCreatures ? 1 : 0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓝᓒᓌ"), bStatic ? 1 : 0));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓟᒽᓛᓊᓗᓜ"), InvisibleTransition ? 1 : 0));

            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓘᓘᓛᒬᓊᓜᓝᓜᒼᓑᓊᓍᓘᓠ"), (byte)m_bCastsShadow));
            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒭᓘᓘᓛᒻᓌᓟᒼᓑᓊᓍᓘᓠ"), (byte)m_bReceivesShadow));

            cStruct.Fields.Add(GFFField.CreateGFFField(Demeanor.StringEncryptor.ᐁ("ᒸᓗᒬᓕᓒᓌᓔ"), ResourceEntry.SafeResRef(OnClick)));
        }

        public void LoadFromGFFStruct(GFFStruct cStruct, bool bIsBlueprint)
        {
            // Every read goes through a Safe accessor with an explicit default, so a struct that
            // lacks any of these fields still loads, taking the default given in that call.
            GenericType.RowByte = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒰᓎᓗᓎᓛᓒᓌᒽᓢᓙᓎ"), (Byte)0);
            LinkedTo = cStruct.GetStringSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓒᓗᓔᓎᓍᒽᓘ"));
            LinkedToType = (DoorTransitionType)cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓒᓗᓔᓎᓍᒽᓘᒯᓕᓊᓐᓜ"), (Byte)0);
            LoadScreen.RowWORD = cStruct.GetWordSafe(Demeanor.StringEncryptor.ᐁ("ᒵᓘᓊᓍᒼᓌᓛᓎᓎᓗᒲᒭ"), (ushort)0);
            // The stored resref is resolved through the shared ResourceManager instance under a
            // fixed resource type, so the entry found depends on which repositories are registered
            // at that moment.
            OnFailToOpen = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒸᓗᒯᓊᓒᓕᒽᓘᒸᓙᓎᓗ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
            PartyTransition = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒹᓊᓛᓝᓢᒽᓛᓊᓗᓜᓒᓝᓒᓘᓗ"), 0) == 0 ? false : true;
            CanTalkToNonPlayerOwnedCreatures = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒽᓊᓕᓔᒹᓕᓊᓢᓎᓛᒸᓠᓗ"), 0) == 0 ? false : true;
            bStatic = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒼᓝᓊᓝᓒᓌ"), 0) == 0 ? false : true;
            InvisibleTransition = cStruct.GetIntSafe(Demeanor.StringEncryptor.ᐁ("ᒲᓗᓟᒽᓛᓊᓗᓜ"), 0) == 0 ? false : true;

            Byte bVal = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓘᓘᓛᒬᓊᓜᓝᓜᒼᓑᓊᓍᓘᓠ"), (Byte)1);
            m_bCastsShadow = (NWN2_SHADOW_CAST)bVal;

            bVal = cStruct.GetByteSafe(Demeanor.StringEncryptor.ᐁ("ᒭᓘᓘᓛᒻᓌᓟᒼᓑᓊᓍᓘᓠ"), (Byte)1);
            m_bReceivesShadow = (NWN2_SHADOW_RECEIVE)bVal;

            OnClick = ResourceManager.Instance.GetEntry(cStruct.GetResRefSafe(Demeanor.StringEncryptor.ᐁ("ᒸᓗᒬᓕᓒᓌᓔ")), BWResourceTypes.GetResourceType(Demeanor.StringEncryptor.ᐁ("ᒷᒼᒼ")));
        }
    }
}

namespace NWN2Toolset {
    internal partial class NWN2ToolsetResources {
        
        internal static string ResourceString01 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓛᓊᓐᒼᓎᓕᓎᓌᓝᒮᓗᓊᓋᓕᓎᓍ", cng);
            }
        }
        
        internal static string ResourceString02 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒴᓎᓢᓋᓘᓊᓛᓍᒶᓘᓟᓎᓖᓎᓗᓝᒼᓙᓎᓎᓍ", cng);
            }
        }
        
        internal static string ResourceString03 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒴᓎᓢᓋᓘᓊᓛᓍᒻᓘᓝᓊᓝᓒᓘᓗᓊᓕᒼᓙᓎᓎᓍ", cng);
            }
        }
        
        internal static string ResourceString04 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒶᓘᓞᓜᓎᓀᓑᓎᓎᓕᒼᓙᓎᓎᓍ", cng);
            }
        }
        
        internal static string ResourceString05 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒪᓖᓋᓒᓎᓗᓝᒼᓘᓞᓗᓍ", cng);
            }
        }
        
        internal static string ResourceString06 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒫᓕᓘᓘᓖ", cng);
            }
        }
        
        internal static string ResourceString07 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒫᓊᓌᓔᓍᓛᓘᓙᒬᓘᓕᓘᓛ", cng);
            }
        }
        
        internal static string ResourceString08 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒰᓛᓘᓞᓗᓍᒹᓕᓊᓗᓎᒬᓘᓕᓘᓛ", cng);
            }
        }
        
        internal static string ResourceString09 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒪᒪᒫᒫᓜ", cng);
            }
        }
        
        internal static string ResourceString10 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒬᒛ", cng);
            }
        }
        
        internal static string ResourceString11 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒬᒜ", cng);
            }
        }
        
        internal static string ResourceString12 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒯᓛᓞᓜᓝᓊ", cng);
            }
        }
        
        internal static string ResourceString13 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒰᓛᓒᓍ", cng);
            }
        }
        
        internal static string ResourceString14 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒸᒫᒫᓜ", cng);
            }
        }
        
        internal static string ResourceString15 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒸᓌᓌᓕᓞᓜᓒᓘᓗᒰᓛᓒᓍ", cng);
            }
        }
        
        internal static string ResourceString16 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒼᓔᓎᓕᓎᓝᓘᓗᓜ", cng);
            }
        }
        
        internal static string ResourceString17 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒼᓞᓛᓏᓊᓌᓎᒶᓎᓜᓑ", cng);
            }
        }
        
        internal static string ResourceString18 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓊᓛᒹᓕᓊᓗᓎ", cng);
            }
        }
        
        internal static string ResourceString19 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓊᓜᓝᒭᓊᓢᒷᓒᓐᓑᓝᒬᓢᓌᓕᓎ", cng);
            }
        }
        
        internal static string ResourceString20 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓐ", cng);
            }
        }
        
        internal static string ResourceString21 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒶᓞᓜᓒᓌ", cng);
            }
        }
        
        internal static string ResourceString22 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒷᓎᓊᓛᒹᓕᓊᓗᓎ", cng);
            }
        }
        
        internal static string ResourceString23 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒷᓘᓛᓖᓊᓕᒶᓊᓙᓙᓎᓍᒽᓎᓛᓛᓊᓒᓗ", cng);
            }
        }
        
        internal static string ResourceString24 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒹᓕᓊᓌᓎᓍᒼᓘᓞᓗᓍ", cng);
            }
        }
        
        internal static string ResourceString25 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᓎᓛᒽᓘᒾᓜᓎ", cng);
            }
        }
        
        internal static string ResourceString26 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᒼᓒᓣᓎ", cng);
            }
        }
        
        internal static string ResourceString27 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᒽᓒᓖᓎᓘᓞᓝ", cng);
            }
        }
        
        internal static string ResourceString28 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓑᓘᓠᒼᓝᓊᓝᓜ", cng);
            }
        }
        
        internal static string ResourceString29 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓔᓢ", cng);
            }
        }
        
        internal static string ResourceString30 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒾᓜᓎᒭᓊᓢᒷᓒᓐᓑᓝᒬᓢᓌᓕᓎ", cng);
            }
        }
        
        internal static string ResourceString31 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᓀᓊᓝᓎᓛ", cng);
            }
        }
        
        internal static string ResourceString32 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᓀᓒᓛᓎᓏᓛᓊᓖᓎ", cng);
            }
        }
        
        internal static string ResourceString33 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒬᓘᓗᓏᓒᓛᓖᒭᓎᓕᓎᓝᓒᓘᓗ", cng);
            }
        }
        
        internal static string ResourceString34 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓗᓝ", cng);
            }
        }
        
        internal static string ResourceString35 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒰᓎᓗᓎᓛᓊᓝᓎᒭᓎᓋᓞᓐᒲᓗᓏᓘᓛᓖᓊᓝᓒᓘᓗ", cng);
            }
        }
        
        internal static string ResourceString36 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓑᓘᓠᒼᓌᓛᓒᓙᓝᒪᓜᓜᓒᓜᓝ", cng);
            }
        }
        
        internal static string ResourceString37 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒼᓌᓛᓒᓙᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓗᓝ", cng);
            }
        }
        
        internal static string ResourceString38 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒪᓕᓕ", cng);
            }
        }
        
        internal static string ResourceString39 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒷᓘᓗᓎ", cng);
            }
        }
        
        internal static string ResourceString40 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒸᓋᓜᓒᓍᓒᓊᓗ", cng);
            }
        }
        
        internal static string ResourceString41 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒶᓘᓍᓞᓕᓎᒹᓊᓝᓑ", cng);
            }
        }
        
        internal static System.Drawing.Bitmap ResourceBitmap1 {
            get {
                object obj = ResourceManager.GetObject("ᓙᓕᓞᓜ", cng);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ResourceBitmap2 {
            get {
                object obj = ResourceManager.GetObject("ᓞᓙ", cng);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

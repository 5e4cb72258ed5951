/*
 * Exposes a fixed set of localized strings and two bitmaps as static read-only properties. Each
 * property resolves one fixed key through the class's shared ResourceManager and resourceCulture
 * at the moment it is read. The getters cache nothing, so every read is a fresh lookup, and a
 * change to resourceCulture affects the next read. String properties go through GetString, while
 * bitmap properties go through GetObject followed by a cast. No property depends on another, so
 * they can be read in any order.
 */
namespace NWN2Toolset {
    internal partial class NWN2ToolsetResources {
        
        /// <summary>
        /// GetString returns null, not an exception, when the key is absent from the resources for
        /// the requested culture and all its fallbacks, so a caller that uses the value directly
        /// must handle null.
        /// </summary>
        internal static string ResourceString01 {
            get {
                // If the resource stored under this key is not a string, GetString throws
                // InvalidOperationException rather than converting the value.
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓛᓊᓐᒼᓎᓕᓎᓌᓝᒮᓗᓊᓋᓕᓎᓍ", resourceCulture);
            }
        }
        
        /// <summary>
        /// Passing resourceCulture lets one static setting steer every lookup in the class. When
        /// that argument is null, ResourceManager uses the current thread's UI culture instead.
        /// </summary>
        internal static string ResourceString02 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒴᓎᓢᓋᓘᓊᓛᓍᒶᓘᓟᓎᓖᓎᓗᓝᒼᓙᓎᓎᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString03 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒴᓎᓢᓋᓘᓊᓛᓍᒻᓘᓝᓊᓝᓒᓘᓗᓊᓕᒼᓙᓎᓎᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString04 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓎᓗᓎᓛᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒶᓘᓞᓜᓎᓀᓑᓎᓎᓕᒼᓙᓎᓎᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString05 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒪᓖᓋᓒᓎᓗᓝᒼᓘᓞᓗᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString06 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒫᓕᓘᓘᓖ", resourceCulture);
            }
        }
        
        internal static string ResourceString07 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒫᓊᓌᓔᓍᓛᓘᓙᒬᓘᓕᓘᓛ", resourceCulture);
            }
        }
        
        internal static string ResourceString08 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒰᓛᓘᓞᓗᓍᒹᓕᓊᓗᓎᒬᓘᓕᓘᓛ", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys are matched exactly against resource names, because ResourceManager ignores case
        /// only when its IgnoreCase flag is set. Any change to a key literal therefore turns the
        /// lookup into a null result.
        /// </summary>
        internal static string ResourceString09 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒪᒪᒫᒫᓜ", resourceCulture);
            }
        }
        
        internal static string ResourceString10 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒬᒛ", resourceCulture);
            }
        }
        
        internal static string ResourceString11 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒬᒜ", resourceCulture);
            }
        }
        
        internal static string ResourceString12 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒯᓛᓞᓜᓝᓊ", resourceCulture);
            }
        }
        
        internal static string ResourceString13 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒰᓛᓒᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString14 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒸᒫᒫᓜ", resourceCulture);
            }
        }
        
        internal static string ResourceString15 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒸᓌᓌᓕᓞᓜᓒᓘᓗᒰᓛᓒᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString16 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒼᓔᓎᓕᓎᓝᓘᓗᓜ", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading the property twice performs two lookups. Holding the value in a local avoids
        /// repeating the work inside a loop.
        /// </summary>
        internal static string ResourceString17 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓒᓜᓙᓕᓊᓢᒼᓞᓛᓏᓊᓌᓎᒶᓎᓜᓑ", resourceCulture);
            }
        }
        
        internal static string ResourceString18 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓊᓛᒹᓕᓊᓗᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString19 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓊᓜᓝᒭᓊᓢᒷᓒᓐᓑᓝᒬᓢᓌᓕᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString20 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓐ", resourceCulture);
            }
        }
        
        internal static string ResourceString21 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒶᓞᓜᓒᓌ", resourceCulture);
            }
        }
        
        internal static string ResourceString22 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒷᓎᓊᓛᒹᓕᓊᓗᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString23 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒷᓘᓛᓖᓊᓕᒶᓊᓙᓙᓎᓍᒽᓎᓛᓛᓊᓒᓗ", resourceCulture);
            }
        }
        
        internal static string ResourceString24 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒹᓕᓊᓌᓎᓍᒼᓘᓞᓗᓍ", resourceCulture);
            }
        }
        
        internal static string ResourceString25 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᓎᓛᒽᓘᒾᓜᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString26 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᒼᓒᓣᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString27 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒻᓎᓗᓍᓎᓛᒽᓒᓖᓎᓘᓞᓝ", resourceCulture);
            }
        }
        
        internal static string ResourceString28 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓑᓘᓠᒼᓝᓊᓝᓜ", resourceCulture);
            }
        }
        
        internal static string ResourceString29 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓔᓢ", resourceCulture);
            }
        }
        
        internal static string ResourceString30 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒾᓜᓎᒭᓊᓢᒷᓒᓐᓑᓝᒬᓢᓌᓕᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString31 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᓀᓊᓝᓎᓛ", resourceCulture);
            }
        }
        
        internal static string ResourceString32 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒰᓛᓊᓙᓑᓒᓌᓜᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᓀᓒᓛᓎᓏᓛᓊᓖᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString33 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒬᓘᓗᓏᓒᓛᓖᒭᓎᓕᓎᓝᓒᓘᓗ", resourceCulture);
            }
        }
        
        internal static string ResourceString34 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓗᓝ", resourceCulture);
            }
        }
        
        internal static string ResourceString35 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒰᓎᓗᓎᓛᓊᓝᓎᒭᓎᓋᓞᓐᒲᓗᓏᓘᓛᓖᓊᓝᓒᓘᓗ", resourceCulture);
            }
        }
        
        internal static string ResourceString36 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒳᓘᓞᓛᓗᓊᓕᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒼᓑᓘᓠᒼᓌᓛᓒᓙᓝᒪᓜᓜᓒᓜᓝ", resourceCulture);
            }
        }
        
        internal static string ResourceString37 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒼᓌᓛᓒᓙᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒯᓘᓗᓝ", resourceCulture);
            }
        }
        
        internal static string ResourceString38 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒪᓕᓕ", resourceCulture);
            }
        }
        
        internal static string ResourceString39 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒷᓘᓗᓎ", resourceCulture);
            }
        }
        
        internal static string ResourceString40 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒹᓕᓞᓐᓒᓗᒼᓎᓌᓞᓛᓒᓝᓢᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓈᒸᓋᓜᓒᓍᓒᓊᓗ", resourceCulture);
            }
        }
        
        /// <summary>
        /// This property follows the same lookup and culture rules as the strings above it, so
        /// switching resourceCulture changes its value together with theirs on their next reads.
        /// </summary>
        internal static string ResourceString41 {
            get {
                return ResourceManager.GetString("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒹᓛᓎᓏᓎᓛᓎᓗᓌᓎᓜᓈᒭᓎᓏᓊᓞᓕᓝᒶᓘᓍᓞᓕᓎᒹᓊᓝᓑ", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetObject returns whatever object is stored under the key, or null when the key is
        /// missing. That null passes through the cast unchanged, so callers receive a null Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResourceBitmap1 {
            get {
                object obj = ResourceManager.GetObject("ᓙᓕᓞᓜ", resourceCulture);
                // The direct cast, rather than the as operator, makes a resource of any other type
                // throw InvalidCastException here instead of returning null.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This property is independent of ResourceBitmap1. The two share only ResourceManager and
        /// resourceCulture.
        /// </summary>
        internal static System.Drawing.Bitmap ResourceBitmap2 {
            get {
                object obj = ResourceManager.GetObject("ᓞᓙ", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

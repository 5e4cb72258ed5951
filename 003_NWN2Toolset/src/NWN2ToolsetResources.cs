/*
 * Provides static, read-only access to localized strings stored as embedded resources of this
 * assembly. A single ResourceManager backs every lookup. It is created the first time the
 * ResourceManager property is read and then cached. Each String property turns an encoded literal
 * into a resource name with Demeanor.StringEncryptor.Decrypt, then asks the shared manager for
 * that entry in the culture held by Culture. Culture is shared static state: a value assigned to
 * it applies to every later lookup from every caller, and leaving it null makes lookups follow the
 * thread's current UI culture. No call order is required, because the manager is created on demand
 * by whichever property is read first.
 */
namespace NWN2Toolset {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class NWN2ToolsetResources {
        
        /// <summary>
        /// Holds the cached manager. It stays null until the ResourceManager getter first runs;
        /// after that, every String property reuses it for the rest of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Holds the culture passed to every GetString call. It starts as null and changes only
        /// through the Culture setter.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty and every member is static, so an instance carries no state and
        /// nothing needs to be constructed before strings are read.
        /// </summary>
        internal NWN2ToolsetResources() {
        }
        
        /// <summary>
        /// Returns the shared manager and creates it on the first read. Every String property
        /// reaches the resources through this getter, so the first string read anywhere pays the
        /// one-time creation cost.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The field is read once into a local, so the null test and the returned value
                // always refer to the same reference.
                global::System.Resources.ResourceManager manager = resourceMan;
                if ((manager == null)) {
                    // Decrypt supplies the base name, which is paired with this class's own
                    // assembly. Lookups therefore search that assembly's embedded resources and
                    // its satellite assemblies. Constructing the manager opens no resource yet, so
                    // a base name that matches nothing is only detected later, when GetString
                    // finds no resources for it.
                    global::System.Resources.ResourceManager created = new global::System.Resources.ResourceManager(Demeanor.StringEncryptor.Decrypt("ᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒗᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᒻᓎᓜᓘᓞᓛᓌᓎᓜ"), typeof(NWN2ToolsetResources).Assembly);
                    // Storing the new instance in the static field lets later reads skip creation.
                    // This call still returns the instance it just built, through the local.
                    resourceMan = created;
                    manager = created;
                }
                // After the first call this returns the cached instance without allocating
                // anything.
                return manager;
            }
        }
        
        /// <summary>
        /// Overrides the culture used for lookups. Because the value is static, setting it changes
        /// the result of every String property for all callers, not only the caller that set it.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null until something is assigned, which means no override is in effect.
                return resourceCulture;
            }
            set {
                // Assigning null restores the default, which looks strings up in the current
                // thread's UI culture. As an example, after a specific culture is assigned here,
                // String05 searches that culture's satellite resources first, then its parent
                // culture, and finally the neutral resources embedded in the assembly.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every String property follows one pattern. On each read it decodes its literal into a
        /// resource name, then fetches that entry through the shared manager with the current
        /// Culture. Nothing is cached per property, so a change to Culture takes effect on the very
        /// next read.
        /// </summary>
        internal static string String01 {
            get {
                // GetString returns null when no entry carries the decoded name. It throws
                // MissingManifestResourceException when no resource set can be found for the base
                // name at all, which makes the first string read the place where a bad base name
                // surfaces.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒜᒭᓀᓒᓗᓍᓘᓠᓜ"), resourceCulture);
            }
        }
        
        internal static string String02 {
            get {
                // Reads that happen before any Culture is assigned use the UI culture of the
                // calling thread. The same property can therefore return different text on two
                // threads whose UI cultures differ.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓌᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String03 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓍᓟᓊᓗᓌᓎᓍ"), resourceCulture);
            }
        }
        
        internal static string String04 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓕᓒᓐᓗᓖᓎᓗᓝ"), resourceCulture);
            }
        }
        
        internal static string String05 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎ"), resourceCulture);
            }
        }
        
        internal static string String06 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓛᓖᓘᓛ"), resourceCulture);
            }
        }
        
        internal static string String07 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓝᓝᓛᓒᓋᓞᓝᓎᓜ"), resourceCulture);
            }
        }
        
        internal static string String08 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒪᓞᓝᓘᓜᓊᓟᓎ"), resourceCulture);
            }
        }
        
        internal static string String09 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒫᓎᓑᓊᓟᓒᓘᓛ"), resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒫᓕᓞᓎᓙᓛᓒᓗᓝ"), resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                // The string is fetched afresh on every access. A caller that needs a stable value
                // across a later change to Culture should keep the returned string itself rather
                // than read the property again.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒬᓘᓕᓘᓛᒹᓒᓌᓔᓎᓛ"), resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒬᓘᓖᓖᓎᓗᓝᓜ"), resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒬᓛᓎᓊᓝᓞᓛᓎ"), resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒭᓒᓏᓏᓒᓌᓞᓕᓝᓢᒬᓕᓊᓜᓜ"), resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒮᓗᓟᓒᓛᓘᓗᓖᓎᓗᓝ"), resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒮᓟᓎᓗᓝ"), resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒯᓊᓌᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String18 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒯᓘᓐ"), resourceCulture);
            }
        }
        
        internal static string String19 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒰᓎᓗᓎᓛᓊᓕ"), resourceCulture);
            }
        }
        
        internal static string String20 {
            get {
                // A null resourceCulture here is not an error. GetString treats it as a request
                // for CultureInfo.CurrentUICulture and applies the usual fallback from specific
                // culture to neutral resources.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒲᓝᓎᓖᓜ"), resourceCulture);
            }
        }
        
        internal static string String21 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒳᓘᓞᓛᓗᓊᓕᒬᓊᓝᓎᓐᓘᓛᓢ"), resourceCulture);
            }
        }
        
        internal static string String22 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒳᓘᓞᓛᓗᓊᓕᒮᓗᓝᓛᓢ"), resourceCulture);
            }
        }
        
        internal static string String23 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒴᓎᓢ"), resourceCulture);
            }
        }
        
        internal static string String24 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒵᓒᓐᓑᓝ"), resourceCulture);
            }
        }
        
        internal static string String25 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒵᓒᓗᓎ"), resourceCulture);
            }
        }
        
        internal static string String26 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒵᓘᓌᓊᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String27 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒶᓒᓜᓌ"), resourceCulture);
            }
        }
        
        internal static string String28 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒶᓘᓍᓒᓏᓒᓎᓛᓜ"), resourceCulture);
            }
        }
        
        internal static string String29 {
            get {
                // The manager's IgnoreCase stays at its default of false. The decoded name must
                // therefore match the stored entry's name exactly, including letter case, or the
                // lookup returns null.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓊᓟᓒᓗᓐᒽᓑᓛᓘᓠᓜ"), resourceCulture);
            }
        }
        
        internal static string String30 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓌᓛᓒᓙᓝᓜ"), resourceCulture);
            }
        }
        
        internal static string String31 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓎᓌᓞᓛᓒᓝᓢ"), resourceCulture);
            }
        }
        
        internal static string String32 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓎᓕᓎᓌᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String33 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓑᓊᓍᓘᓠᓜ"), resourceCulture);
            }
        }
        
        internal static string String34 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓘᓞᓗᓍ"), resourceCulture);
            }
        }
        
        internal static string String35 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓙᓎᓕᓕᒮᓡᓝᓛᓊᓜ"), resourceCulture);
            }
        }
        
        internal static string String36 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓙᓎᓕᓕᒯᓕᓊᓐᓜ"), resourceCulture);
            }
        }
        
        internal static string String37 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓝᓊᓛᓝᓒᓗᓐᒪᓛᓎᓊ"), resourceCulture);
            }
        }
        
        internal static string String38 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒼᓝᓊᓝᓒᓜᓝᓒᓌᓜ"), resourceCulture);
            }
        }
        
        internal static string String39 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒽᓒᓖᓎ"), resourceCulture);
            }
        }
        
        internal static string String40 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒽᓛᓊᓙ"), resourceCulture);
            }
        }
        
        internal static string String41 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᒿᓘᓒᓌᓎᓘᓟᓎᓛ"), resourceCulture);
            }
        }
        
        internal static string String42 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒬᓊᓝᓎᓐᓘᓛᓢᓈᓀᓎᓊᓝᓑᓎᓛ"), resourceCulture);
            }
        }
        
        /// <summary>
        /// This lookup works like the properties above, through the same manager and the same
        /// culture. The encoded literals from here through String75 begin with a shared run of
        /// characters that differs from the one used by String01 through String42.
        /// </summary>
        internal static string String43 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒫᓕᓞᓎᓙᓛᓒᓗᓝᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᒻᓎᓜᒻᓎᓏ"), resourceCulture);
            }
        }
        
        internal static string String44 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᓈᒪᓕᓙᓑᓊ"), resourceCulture);
            }
        }
        
        internal static string String45 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᓈᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᒽᓢᓙᓎ"), resourceCulture);
            }
        }
        
        internal static string String46 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᓈᒵᓎᓛᓙᒲᓗᒽᓒᓖᓎ"), resourceCulture);
            }
        }
        
        internal static string String47 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᓈᒵᓎᓛᓙᒸᓞᓝᒽᓒᓖᓎ"), resourceCulture);
            }
        }
        
        internal static string String48 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓊᓖᓎᒶᓘᓍᓎᓕᒮᓏᓏᓎᓌᓝᓈᒼᓔᓒᓗᒽᓒᓗᓝᒬᓘᓕᓘᓛ"), resourceCulture);
            }
        }
        
        internal static string String49 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓛᓘᓞᓙᓈᒯᓘᓐᒶᓞᓕᓝᓒᓙᓕᓒᓎᓛ"), resourceCulture);
            }
        }
        
        internal static string String50 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒰᓛᓘᓞᓙᓈᒶᓊᓡᓒᓖᓞᓖᒭᓞᓛᓊᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String51 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒵᒲᓐᓑᓝᓈᒬᓊᓜᓝᓜᒼᓑᓊᓍᓘᓠ"), resourceCulture);
            }
        }
        
        internal static string String52 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒵᒲᓐᓑᓝᓈᒼᓑᓊᓍᓘᓠᒲᓗᓝᓎᓗᓜᓒᓝᓢ"), resourceCulture);
            }
        }
        
        internal static string String53 {
            get {
                // Each read repeats both the decode and the resource lookup. Code that uses one of
                // these strings inside a tight loop can hold the returned value in a local and
                // avoid that repeated work.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒼᒮᒯᒵᒲᓐᓑᓝᓈᒿᓒᓜᓒᓘᓗᒮᓏᓏᓎᓌᓝ"), resourceCulture);
            }
        }
        
        internal static string String54 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒾᓝᓒᓕᓜᓈᒯᓘᓐᒹᓊᓒᓛᓈᒯᓘᓐᒬᓕᓒᓙ"), resourceCulture);
            }
        }
        
        internal static string String55 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒾᓝᓒᓕᓜᓈᒯᓘᓐᒹᓊᓒᓛᓈᒯᓘᓐᒬᓘᓕᓘᓛ"), resourceCulture);
            }
        }
        
        internal static string String56 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒾᓝᓒᓕᓜᓈᒯᓘᓐᒹᓊᓒᓛᓈᒯᓘᓐᒮᓗᓍ"), resourceCulture);
            }
        }
        
        internal static string String57 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒮᓏᓏᓎᓌᓝᓜᓈᒾᓝᓒᓕᓜᓈᒯᓘᓐᒹᓊᓒᓛᓈᒯᓘᓐᒼᓝᓊᓛᓝ"), resourceCulture);
            }
        }
        
        internal static string String58 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒬᓕᓊᓜᓜᓒᓏᓒᓌᓊᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String59 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒬᓘᓖᓖᓎᓗᓝ"), resourceCulture);
            }
        }
        
        internal static string String60 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒵᓘᓌᓊᓕᓒᓣᓎᓍᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String61 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒵᓘᓌᓊᓕᓒᓣᓎᓍᒷᓊᓖᓎ"), resourceCulture);
            }
        }
        
        internal static string String62 {
            get {
                // If the entry exists in the neutral resources but not in the current culture's
                // satellite, the fallback supplies the neutral text rather than null. Null is
                // returned only when no level of the fallback chain has the entry.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒹᓊᓕᓎᓝᓝᓎᒲᒭ"), resourceCulture);
            }
        }
        
        internal static string String63 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒰᓛᓘᓞᓙᓈᒽᓊᓐ"), resourceCulture);
            }
        }
        
        internal static string String64 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒬᓑᓊᓛᓒᓜᓖᓊ"), resourceCulture);
            }
        }
        
        internal static string String65 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒬᓘᓗᓜᓝᓒᓝᓞᓝᓒᓘᓗ"), resourceCulture);
            }
        }
        
        internal static string String66 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒭᓎᓡᓝᓎᓛᓒᓝᓢ"), resourceCulture);
            }
        }
        
        internal static string String67 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒲᓗᓝᓎᓕᓕᓒᓐᓎᓗᓌᓎ"), resourceCulture);
            }
        }
        
        internal static string String68 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒼᓌᓊᓕᓎ"), resourceCulture);
            }
        }
        
        internal static string String69 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒼᓝᓛᓎᓗᓐᓝᓑ"), resourceCulture);
            }
        }
        
        internal static string String70 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᒾᒿᒼᓌᓛᓘᓕᓕ"), resourceCulture);
            }
        }
        
        internal static string String71 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒰᓎᓗᓎᓛᓒᓌᓈᓀᓒᓜᓍᓘᓖ"), resourceCulture);
            }
        }
        
        internal static string String72 {
            get {
                // The length of the encoded literal does not change how the lookup is made. Only
                // the decoded name is passed to GetString, exactly as in the shorter keys.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒽᓎᓖᓙᓕᓊᓝᓎᓈᒪᓕᓠᓊᓢᓜᒹᓎᓛᓌᓎᓒᓟᓊᓋᓕᓎ"), resourceCulture);
            }
        }
        
        internal static string String73 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒽᓎᓖᓙᓕᓊᓝᓎᓈᒪᓗᓒᓖᓊᓕᒬᓘᓖᓙᓊᓗᓒᓘᓗᒷᓊᓖᓎ"), resourceCulture);
            }
        }
        
        internal static string String74 {
            get {
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒽᓎᓖᓙᓕᓊᓝᓎᓈᒪᓗᓒᓖᓊᓕᒬᓘᓖᓙᓊᓗᓒᓘᓗᒽᓢᓙᓎ"), resourceCulture);
            }
        }
        
        internal static string String75 {
            get {
                // Adding a string means adding an entry to the embedded resources and a matching
                // property here whose literal decodes to that entry's name. Without a matching
                // entry, the property returns null rather than throwing.
                return ResourceManager.GetString(Demeanor.StringEncryptor.Decrypt("ᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᓈᒷᓀᒷᒛᒽᓘᓘᓕᓜᓎᓝᓈᒭᓊᓝᓊᓈᒽᓎᓖᓙᓕᓊᓝᓎᓜᓈᒷᓀᒷᒛᒬᓛᓎᓊᓝᓞᓛᓎᒽᓎᓖᓙᓕᓊᓝᓎᓈᒪᓙᓙᓎᓊᓛᓊᓗᓌᓎᒯᓊᓌᓒᓊᓕᒱᓊᓒᓛ"), resourceCulture);
            }
        }
    }
}

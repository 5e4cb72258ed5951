/*
 * Exposes localized UI strings as static read-only properties of the internal NWN2ToolsetResources
 * class, one property per resource key. Each getter passes its key to the class's ResourceManager
 * along with resourceCulture and returns whatever string comes back. The key is spelled the same
 * as the property name. The properties keep no state of their own and cache nothing, so they can
 * be read in any order and any number of times. Keys are grouped by a prefix naming the screen or
 * feature that shows them, such as material preview, file type search options, new area and new
 * interior options, play session settings and directory search results.
 */
namespace NWN2Toolset {
    internal partial class NWN2ToolsetResources {
        
        /// <summary>
        /// Every read runs a fresh lookup with resourceCulture as the culture; nothing is cached here, so a
        /// change of culture shows up on the next read. When resourceCulture is null, ResourceManager uses the
        /// thread's current UI culture. If no resource set is found for that culture, its parents
        /// or the neutral resources, GetString throws MissingManifestResourceException instead of
        /// returning null.
        /// </summary>
        internal static string MaterialPreviewControl_PreviewResourceString0 {
            get {
                // The literal key must match an entry name exactly, and by default case counts
                // too. If the resource set is found but has no entry of that name, GetString
                // returns null rather than throwing. A mismatched key therefore shows up as a null
                // string where the text is used.
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every getter below uses the same text for its key and its property name. Renaming the
        /// property alone leaves the lookup unchanged, while editing the literal changes which
        /// resource entry is read.
        /// </summary>
        internal static string MaterialPreviewControl_PreviewResourceString1 {
            get {
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString1", resourceCulture);
            }
        }
        
        internal static string MaterialPreviewControl_PreviewResourceString2 {
            get {
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString2", resourceCulture);
            }
        }
        
        internal static string MaterialPreviewControl_PreviewResourceString3 {
            get {
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString3", resourceCulture);
            }
        }
        
        internal static string MaterialPreviewControl_PreviewResourceString4 {
            get {
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered MaterialPreviewControl keys run from 0 through 5 with no gap. The digit is
        /// fixed inside each key and this class offers no indexed access, so each string is reached
        /// only through its own property.
        /// </summary>
        internal static string MaterialPreviewControl_PreviewResourceString5 {
            get {
                return ResourceManager.GetString("MaterialPreviewControl_PreviewResourceString5", resourceCulture);
            }
        }

        /// <summary>
        /// The OptionFileType keys come in two kinds, SearchTarget and SearchWarning, each followed
        /// by an object type. Among these properties, Creatures and Placeables have both kinds.
        /// Factions, Feats, Spells, TerrainTypes and Armour have only a target, and Areas, Doors,
        /// Encounters and Items have only a warning.
        /// </summary>
        internal static string OptionFileType_SearchTarget_Factions {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Factions", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_Feats {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Feats", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_Spells {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Spells", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_TerrainTypes {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_TerrainTypes", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_Armour {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Armour", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Areas {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Areas", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Doors {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Doors", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_Creatures {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Creatures", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Creatures {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Creatures", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Encounters {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Encounters", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Items {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Items", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchTarget_Placeables {
            get {
                return ResourceManager.GetString("OptionFileType_SearchTarget_Placeables", resourceCulture);
            }
        }

        internal static string OptionFileType_SearchWarning_Placeables {
            get {
                return ResourceManager.GetString("OptionFileType_SearchWarning_Placeables", resourceCulture);
            }
        }

        /// <summary>
        /// OptionNewArea and OptionNewInterior share three suffixes: CopyEvents,
        /// CopyObjectsAsStrings and CopyTileAndLightingAndSkies. They still use separate keys, so
        /// each pair can be worded differently, and editing one entry leaves the other unchanged.
        /// </summary>
        internal static string OptionNewArea_ClearNewAreaPage {
            get {
                return ResourceManager.GetString("OptionNewArea_ClearNewAreaPage", resourceCulture);
            }
        }

        internal static string OptionNewArea_CopyEvents {
            get {
                return ResourceManager.GetString("OptionNewArea_CopyEvents", resourceCulture);
            }
        }

        internal static string OptionNewArea_CopyObjectsAsStrings {
            get {
                return ResourceManager.GetString("OptionNewArea_CopyObjectsAsStrings", resourceCulture);
            }
        }

        internal static string OptionNewArea_CopyTileAndLightingAndSkies {
            get {
                return ResourceManager.GetString("OptionNewArea_CopyTileAndLightingAndSkies", resourceCulture);
            }
        }

        internal static string OptionNewArea_CreateFromTemplate {
            get {
                return ResourceManager.GetString("OptionNewArea_CreateFromTemplate", resourceCulture);
            }
        }

        internal static string OptionNewArea_NewAreaFromSelection {
            get {
                return ResourceManager.GetString("OptionNewArea_NewAreaFromSelection", resourceCulture);
            }
        }

        internal static string OptionNewArea_TagsMatch {
            get {
                return ResourceManager.GetString("OptionNewArea_TagsMatch", resourceCulture);
            }
        }

        /// <summary>
        /// This group also has options with no OptionNewArea counterpart here, such as
        /// GenerateNewExteriorTags, GestaltProps, MarkNewAreasAsLinked and MergeCrossAreaLinks,
        /// each read from its own key.
        /// </summary>
        internal static string OptionNewInterior_ClearNewAreaChaseLinks {
            get {
                return ResourceManager.GetString("OptionNewInterior_ClearNewAreaChaseLinks", resourceCulture);
            }
        }

        internal static string OptionNewInterior_CopyEvents {
            get {
                return ResourceManager.GetString("OptionNewInterior_CopyEvents", resourceCulture);
            }
        }

        internal static string OptionNewInterior_CopyObjectsAsStrings {
            get {
                return ResourceManager.GetString("OptionNewInterior_CopyObjectsAsStrings", resourceCulture);
            }
        }

        internal static string OptionNewInterior_CopyTileAndLightingAndSkies {
            get {
                return ResourceManager.GetString("OptionNewInterior_CopyTileAndLightingAndSkies", resourceCulture);
            }
        }

        internal static string OptionNewInterior_GenerateNewExteriorTags {
            get {
                return ResourceManager.GetString("OptionNewInterior_GenerateNewExteriorTags", resourceCulture);
            }
        }

        internal static string OptionNewInterior_GestaltProps {
            get {
                return ResourceManager.GetString("OptionNewInterior_GestaltProps", resourceCulture);
            }
        }

        internal static string OptionNewInterior_MarkNewAreasAsLinked {
            get {
                return ResourceManager.GetString("OptionNewInterior_MarkNewAreasAsLinked", resourceCulture);
            }
        }

        internal static string OptionNewInterior_MergeCrossAreaLinks {
            get {
                return ResourceManager.GetString("OptionNewInterior_MergeCrossAreaLinks", resourceCulture);
            }
        }

        internal static string OptionNewInterior_NewInteriorFromTargetedArea {
            get {
                return ResourceManager.GetString("OptionNewInterior_NewInteriorFromTargetedArea", resourceCulture);
            }
        }

        /// <summary>
        /// The PlaySessionCfg flag suffixes run 0, 1, 4, 5, 6, 7 and 9, not a full sequence. Each
        /// number is part of a fixed key rather than a position in a list, and these getters
        /// include none for 2, 3 or 8.
        /// </summary>
        internal static string PlaySessionCfg_DisplayText_Flag0 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag0", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag1 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag1", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag4 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag4", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag5 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag5", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag6 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag6", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag7 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag7", resourceCulture);
            }
        }

        internal static string PlaySessionCfg_DisplayText_Flag9 {
            get {
                return ResourceManager.GetString("PlaySessionCfg_DisplayText_Flag9", resourceCulture);
            }
        }

        /// <summary>
        /// ScriptParamsSelect_Label_Text is the only key with its prefix among these. Like the
        /// others, it yields null when a resource set for the culture chain exists but lacks this
        /// key.
        /// </summary>
        internal static string ScriptParamsSelect_Label_Text {
            get {
                return ResourceManager.GetString("ScriptParamsSelect_Label_Text", resourceCulture);
            }
        }

        /// <summary>
        /// The column name keys also skip numbers, going from 0 to 3 and then from 8 to 12, nine
        /// properties in all. This code does not build the suffix from a column position; each one
        /// is written into its key.
        /// </summary>
        internal static string SearchDirectorySearchResult_ColumnName0 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName0", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName1 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName1", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName2 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName2", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName3 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName3", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName8 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName8", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName9 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName9", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName10 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName10", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName11 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName11", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_ColumnName12 {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_ColumnName12", resourceCulture);
            }
        }

        /// <summary>
        /// FieldNotFound and StatusProgress use the same lookup as the column names. The getter
        /// returns the resolved text unchanged, so any placeholders it contains are left for the
        /// caller to fill.
        /// </summary>
        internal static string SearchDirectorySearchResult_FieldNotFound {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_FieldNotFound", resourceCulture);
            }
        }

        internal static string SearchDirectorySearchResult_StatusProgress {
            get {
                return ResourceManager.GetString("SearchDirectorySearchResult_StatusProgress", resourceCulture);
            }
        }

        /// <summary>
        /// As with every key here, the literal is matched character for character, so the resource
        /// entry must carry exactly this name, spelling included.
        /// </summary>
        internal static string SpeakString_ContructionWorker_DoWork_Warning {
            get {
                return ResourceManager.GetString("SpeakString_ContructionWorker_DoWork_Warning", resourceCulture);
            }
        }

        /// <summary>
        /// resourceCulture is read on each call, so a value a caller fetches once and stores will
        /// not follow a later culture change. Reading the property again will pick up the change.
        /// </summary>
        internal static string ToolsetPerspective_SettingsModuleLabelText {
            get {
                return ResourceManager.GetString("ToolsetPerspective_SettingsModuleLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last getter follows the same pattern: no fallback text and no formatting, just the
        /// string the ResourceManager resolves for the culture and its parents.
        /// </summary>
        internal static string VerifyOutput_Warning {
            get {
                return ResourceManager.GetString("VerifyOutput_Warning", resourceCulture);
            }
        }
    }
}

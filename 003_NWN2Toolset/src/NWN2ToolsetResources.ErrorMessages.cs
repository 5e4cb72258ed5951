/*
 * Returns localized text, and two images, for the toolset to show. Each method is parameterless
 * and static, and it passes one fixed key to the class's shared ResourceManager together with the
 * resourceCulture member, then returns what comes back. None of these methods keeps state of its
 * own, so every call does a fresh lookup, and the text follows whatever culture resourceCulture
 * names at that moment. Most methods go through GetString; only the two zoom images use GetObject
 * and a cast. No call order is needed, because the methods do not depend on one another.
 */
namespace NWN2Toolset
{
    internal partial class NWN2ToolsetResources
    {

                /// <summary>
                /// The key here is mixed case ("ToolsetVersionBuild"), while most keys below are
                /// upper case with underscores, so a key can't be derived from the method name by
                /// any single rule. Each literal must match the entry name in the resource data
                /// exactly. When no entry is found, ResourceManager.GetString returns null rather
                /// than throwing, so a misspelled key shows up only as a null string for the
                /// caller.
                /// </summary>
                internal static string ToolsetVersionBuild()
                {
                    // The shared ResourceManager is asked on every access, and nothing is
                    // cached in this class. Callers that need the text repeatedly should hold on
                    // to the returned string.
                    return ResourceManager.GetString("ToolsetVersionBuild", resourceCulture);
                }

                /// <summary>
                /// The cart-prop messages that start here take their keys from a common
                /// "RESOURCE_ERROR_..._CART_..." family. Changing a method name has no effect on
                /// which entry it reads, because only the quoted literal decides the lookup.
                /// </summary>
                internal static string ResourceErrorCartPartNotFound()
                {
                    // If the entry under this key holds something other than a string, GetString
                    // throws InvalidOperationException rather than converting it. A null result
                    // therefore means the entry was missing, not that it held the wrong type.
                    return ResourceManager.GetString("RESOURCE_ERROR_CART_PART_NOT_FOUND", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropClassStandingPose()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_CLASS_STANDING_POSE", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeHeight()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeHeightWingPropPair()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT_WING_PROP_PAIR", resourceCulture);
                }

                /// <summary>
                /// The plural "PAIRS" key and the singular "PAIR" key above are separate entries.
                /// Each method reads only its own key and never falls back to the other.
                /// </summary>
                internal static string ResourceErrorInvalidCartPropShapeHeightWingPropPairs()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT_WING_PROP_PAIRS", resourceCulture);
                }

                /// <summary>
                /// The tip text is stored under its own "_TIP" key, apart from the message it goes
                /// with. A caller that shows both has to call this method and the one above it
                /// separately.
                /// </summary>
                internal static string ResourceErrorInvalidCartPropShapeHeightWingPropPairsTip()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT_WING_PROP_PAIRS_TIP", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeHeightWingPropPairDifferentClasses()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT_WING_PROP_PAIR_DIFFERENT_CLASSES", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeHeightWingPropPairDifferentStances()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_HEIGHT_WING_PROP_PAIR_DIFFERENT_STANCES", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeInfo()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_INFO", resourceCulture);
                }

                /// <summary>
                /// Same pattern as the message at 65: message and tip are two lookups. Neither
                /// method builds one string from the other.
                /// </summary>
                internal static string ResourceErrorInvalidCartPropShapeInfoFirstAndLastPropValidity()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_INFO_FIRST_AND_LAST_PROP_VALIDITY", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeInfoFirstAndLastPropValidityTip()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_INFO_FIRST_AND_LAST_PROP_VALIDITY_TIP", resourceCulture);
                }

                internal static string ResourceErrorInvalidCartPropShapeValidity()
                {
                    return ResourceManager.GetString("RESOURCE_ERROR_INVALID_CART_PROP_SHAPE_VALIDITY", resourceCulture);
                }

                /// <summary>
                /// The description comes in two numbered pieces, Desc1 and Desc2. These methods
                /// return them separately, and any joining or formatting of the two happens in the
                /// caller, not here.
                /// </summary>
                internal static string MsgNwn2ItemPropDbNotFoundDesc1()
                {
                    return ResourceManager.GetString("MSG_NWN2ITEMPROPDB_NOT_FOUND_DESC_1", resourceCulture);
                }

                internal static string MsgNwn2ItemPropDbNotFoundDesc2()
                {
                    return ResourceManager.GetString("MSG_NWN2ITEMPROPDB_NOT_FOUND_DESC_2", resourceCulture);
                }

                internal static string ErrorTutorialFileNotFound()
                {
                    return ResourceManager.GetString("ERROR_TUTORIALFILENOTFOUND", resourceCulture);
                }

                /// <summary>
                /// The seven numbered campaign-variable errors map one to one onto keys ending in 1
                /// to 7, in the same order. For example, MsgCampaignVariableError3 reads
                /// "MSG_CAMPAIGNVARIABLEERROR3".
                /// </summary>
                internal static string MsgCampaignVariableError1()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR1", resourceCulture);
                }

                internal static string MsgCampaignVariableError2()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR2", resourceCulture);
                }

                internal static string MsgCampaignVariableError3()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR3", resourceCulture);
                }

                internal static string MsgCampaignVariableError4()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR4", resourceCulture);
                }

                internal static string MsgCampaignVariableError5()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR5", resourceCulture);
                }

                internal static string MsgCampaignVariableError6()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR6", resourceCulture);
                }

                internal static string MsgCampaignVariableError7()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERROR7", resourceCulture);
                }

                /// <summary>
                /// The file-creation and file-retrieval keys follow one pattern:
                /// "MSG_CAMPAIGNVARIABLEFILE" plus the operation, then the condition, with every
                /// underscore removed. The method names drop the same underscores.
                /// </summary>
                internal static string MsgCampaignVariableFileCreationEmptyModuleGuid()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILECREATIONEMPTYMODULEGUID", resourceCulture);
                }

                internal static string MsgCampaignVariableFileCreationNumExistingCampaigns()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILECREATIONNUMEXISTINGCAMPAIGNS", resourceCulture);
                }

                internal static string MsgCampaignVariableFileCreationNwnCampaignPathsDirectoryNotFound()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILECREATIONNWNCAMPAIGNPATHSDIRECTORYNOTFOUND", resourceCulture);
                }

                internal static string MsgCampaignVariableFileRetrievalEmptyModuleGuid()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILERETRIEVALEMPTYMODULEGUID", resourceCulture);
                }

                internal static string MsgCampaignVariableFileRetrievalHitKnownEmptyModuleGuid()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILERETRIEVALHITKNOWNEMPTYMODULEGUID", resourceCulture);
                }

                internal static string MsgCampaignVariableFileRetrievalHitKnownInvalidModuleGuid()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILERETRIEVALHITKNOWNINVALIDMODULEGUID", resourceCulture);
                }

                internal static string MsgCampaignVariableFileRetrievalModuleGuidNotFound()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILERETRIEVALMODULEGUIDNOTFOUND", resourceCulture);
                }

                /// <summary>
                /// The stored text is returned exactly as found. Nothing here trims it, checks it
                /// or adds a leading dot, so any code that builds a file name from it relies on the
                /// resource data for the right form.
                /// </summary>
                internal static string MsgCampaignVariableExtension()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEEXTENSION", resourceCulture);
                }

                internal static string MsgCampaignVariableFileCreationEmptyCampaignName()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEFILECREATIONEMPTYCAMPAIGNNAME", resourceCulture);
                }

                /// <summary>
                /// The title is a separate entry from the numbered error texts above. A dialog that
                /// needs both a caption and a body makes two lookups.
                /// </summary>
                internal static string MsgCampaignVariableErrorTitle()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLEERRORTITLE", resourceCulture);
                }

                internal static string MsgCampaignVariableResetSucceeded()
                {
                    return ResourceManager.GetString("MSG_CAMPAIGNVARIABLERESETSUCCEEDED", resourceCulture);
                }

                /// <summary>
                /// The message and the title at 185 form a pair of separate keys. They are fetched
                /// independently, just like the campaign-variable title.
                /// </summary>
                internal static string MsgFatalModuleAreaList()
                {
                    return ResourceManager.GetString("MSG_FATALMODULEAREALIST", resourceCulture);
                }

                internal static string MsgFatalModuleAreaListTitle()
                {
                    return ResourceManager.GetString("MSG_FATALMODULEAREALISTTITLE", resourceCulture);
                }

                /// <summary>
                /// The action editor error keys start with "ERROR_" rather than "MSG_". Callers
                /// can't take the prefix as a sign of how the text is shown, because these methods
                /// return plain strings either way.
                /// </summary>
                internal static string ErrorActionEditorInvalidCaller()
                {
                    return ResourceManager.GetString("ERROR_ACTIONEDITORINVALIDCALLER", resourceCulture);
                }

                internal static string ErrorActionEditorRequiresValidCallerAndDefaultStrings()
                {
                    return ResourceManager.GetString("ERROR_ACTIONEDITORREQUIRESVALIDCALLERANDDEFAULTSTRINGS", resourceCulture);
                }

                internal static string ErrorStrRefIdsToStringsFailed()
                {
                    return ResourceManager.GetString("ERROR_STRREFIDSTOSTRINGSFAILED", resourceCulture);
                }

                /// <summary>
                /// The language-id messages differ only by their suffix: WITHOUT_C1 and WITHOUT_C2,
                /// WITH_CUSTOM, and WITH_C1 to WITH_C4. A wrong suffix in any literal would quietly
                /// read a different entry, or a missing one that returns null.
                /// </summary>
                internal static string MsgConversationEditorLanguageIdUseWithoutC1()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITHOUT_C1", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithoutC2()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITHOUT_C2", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithCustom()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITH_CUSTOM", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithC1()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITH_C1", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithC2()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITH_C2", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithC3()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITH_C3", resourceCulture);
                }

                internal static string MsgConversationEditorLanguageIdUseWithC4()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_LANGUAGE_ID_USE_WITH_C4", resourceCulture);
                }

                /// <summary>
                /// The key spelled here is the only link between this method and its text.
                /// </summary>
                internal static string MsgConversationEditorVoiceFolderTerminatingSlash()
                {
                    return ResourceManager.GetString("MSG_CONVERSATIONEDITOR_VOICE_FOLDER_TERMINATING_SLASH", resourceCulture);
                }

                /// <summary>
                /// The five keys from here through 265 all contain "ACCUROG", and each method name
                /// matches its key with the underscores removed. The wording is left as it stands
                /// in both.
                /// </summary>
                internal static string MsgCannotQueryAccurogRuntime()
                {
                    return ResourceManager.GetString("MSG_CANNOTQUERYACCUROGRUNTIME", resourceCulture);
                }

                internal static string MsgCannotQueryAccurogVersion()
                {
                    return ResourceManager.GetString("MSG_CANNOTQUERYACCUROGVERSION", resourceCulture);
                }

                internal static string MsgUseAccurogInternetConnectionSettings()
                {
                    return ResourceManager.GetString("MSG_USEACCUROGINTERNETCONNECTIONSETTINGS", resourceCulture);
                }

                internal static string MsgUseAccurogRuntime()
                {
                    return ResourceManager.GetString("MSG_USEACCUROGRUNTIME", resourceCulture);
                }

                internal static string MsgUseAccurogVersionLatestV()
                {
                    return ResourceManager.GetString("MSG_USEACCUROGVERSIONLATESTV", resourceCulture);
                }

                /// <summary>
                /// Reads the "ERROR_RADIATORINVALIDCALLER" entry. Like the action editor key at
                /// 190, it takes the "ERROR_" prefix.
                /// </summary>
                internal static string ErrorRadiatorInvalidCaller()
                {
                    return ResourceManager.GetString("ERROR_RADIATORINVALIDCALLER", resourceCulture);
                }

                /// <summary>
                /// This is another mixed-case key, like the one at 7. It is looked up exactly as
                /// written, underscores absent.
                /// </summary>
                internal static string AppearanceWizardSubTitle()
                {
                    return ResourceManager.GetString("AppearanceWizardSubTitle", resourceCulture);
                }

                /// <summary>
                /// GetObject returns object, so the result is cast to Image. An entry that exists
                /// but is not an Image makes the cast throw InvalidCastException. A missing entry
                /// gives null, which the reference cast passes through unchanged, so callers can
                /// receive a null image.
                /// </summary>
                internal static System.Drawing.Image ZoomInImage()
                {
                    return (System.Drawing.Image)ResourceManager.GetObject("ZoomInImage", resourceCulture);
                }

                /// <summary>
                /// Fetched the same way as ZoomInImage, with the same outcomes: an
                /// InvalidCastException for an entry of the wrong type, and null when the key is
                /// absent.
                /// </summary>
                internal static System.Drawing.Image ZoomOutImage()
                {
                    return (System.Drawing.Image)ResourceManager.GetObject("ZoomOutImage", resourceCulture);
                }
    }
}

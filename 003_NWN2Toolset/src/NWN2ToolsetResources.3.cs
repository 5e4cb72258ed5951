using System.Windows.Forms;

namespace NWN2Toolset
{
	internal partial class NWN2ToolsetResources
	{
		/// <summary>
		/// Every accessor in this file carries this attribute and has the same shape: a fixed key
		/// passed with the shared culture value. Keep both when adding an entry so new accessors
		/// behave like the rest.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string AllFiles()
		{
			// The text is fetched again on every call rather than cached here. A culture change
			// before the call is therefore reflected in the returned text.
			return ᐁ().GetString("AllFiles", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DesignerApplicationName()
		{
			return ᐁ().GetString("DesignerApplicationName", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string NewFileName()
		{
			// The method name and the key differ in casing and underscores. The key string, not
			// the method name, is what must exist in the table.
			return ᐁ().GetString("NEW_FILE_NAME", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkBinFilter()
		{
			return ᐁ().GetString("TLK_BIN_FILTER", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkTextFilter()
		{
			return ᐁ().GetString("TLK_TEXT_FILTER", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TlkTextFilterNoWildcard()
		{
			// This differs from the previous key only by its suffix. The two filters must stay
			// separate entries because callers choose between them by method.
			return ᐁ().GetString("TLK_TEXT_FILTER_NO_WILDCARD", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string TextFilesWildcard()
		{
			// The key is looked up exactly as written here, including its spelling, so renaming it
			// on either side alone makes the lookup miss.
			return ᐁ().GetString("TEXT_FILES_WIDLCARD", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ShowCutsceneNodeFailureText()
		{
			return ᐁ().GetString("ShowCutsceneNodeFailureText", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfEditor()
		{
			return ᐁ().GetString("ErfEditor", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfFilter()
		{
			return ᐁ().GetString("ErfFilter", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfTooltip()
		{
			return ᐁ().GetString("ERF_TOOLTIP", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfCaptionSingleExt()
		{
			return ᐁ().GetString("ERF_CAPTION_SINGLE_EXT", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ErfManager()
		{
			return ᐁ().GetString("ErfManager", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string LocStringStrRefInvalid()
		{
			return ᐁ().GetString("LOCSTRING_STRREF_INVALID", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileNotFound()
		{
			return ᐁ().GetString("FILE_NOT_FOUND", cng);
		}

		/// <summary>
		/// The write-failure accessors come in Title and Description pairs per failure kind. When a
		/// kind is added, both keys are needed so the dialog has a caption and a body.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureSharingTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_SHARING_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureSharingDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_SHARING_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureLackPrivilegesTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_LACK_PRIVILEGES_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureLackPrivilegesDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_LACK_PRIVILEGES_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteBadReadOnlyFlagTitle()
		{
			return ᐁ().GetString("FILE_WRITE_BAD_READ_ONLY_FLAG_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteBadReadOnlyFlagDescription()
		{
			return ᐁ().GetString("FILE_WRITE_BAD_READ_ONLY_FLAG_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDirectoryNotFoundTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_DIRECTORY_NOT_FOUND_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureDirectoryNotFoundDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_DIRECTORY_NOT_FOUND_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureVolumeNotFoundTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_VOLUME_NOT_FOUND_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureVolumeNotFoundDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_VOLUME_NOT_FOUND_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureInUseTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_IN_USE_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureInUseDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_IN_USE_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailurePathTooLongTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_PATH_TOO_LONG_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailurePathTooLongDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_PATH_TOO_LONG_DESCRIPTION", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureFileExistsTitle()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_FILE_EXISTS_TITLE", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureFileExistsDescription()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_FILE_EXISTS_DESCRIPTION", cng);
		}

		/// <summary>
		/// This is the only write-failure entry without a Title and Description pair. It has a
		/// single key.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string FileWriteFailureOther()
		{
			return ᐁ().GetString("FILE_WRITE_FAILURE_OTHER", cng);
		}

		/// <summary>
		/// The key matches the method name exactly, as do the other mixed-case keys in this file.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string JuvenileReferenceOwnerWarning()
		{
			return ᐁ().GetString("JuvenileReferenceOwnerWarning", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string CommentTableDownloadNewTlk()
		{
			return ᐁ().GetString("CommentTableDownloadNewTlk", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string CommentTableOverridingLatestExpansion()
		{
			return ᐁ().GetString("CommentTableOverridingLatestExpansion", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DemeanorButNoFile()
		{
			return ᐁ().GetString("DemeanorButNoFile", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgFileName()
		{
			// This key is lower case, unlike the keys around it. Lookups compare the key as given,
			// so keep the case unchanged when editing the resource table.
			return ᐁ().GetString("dlg_fname", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgErrorWasFileInUse()
		{
			return ᐁ().GetString("DlgErrorWasFileInUse", cng);
		}

		/// <summary>
		/// This is a second, separate key next to DlgErrorWasFileInUse. Each has its own entry in
		/// the table, so both must be present.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgErrorWasFileInUse2()
		{
			return ᐁ().GetString("DlgErrorWasFileInUse2", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringGlobal()
		{
			return ᐁ().GetString("DlgDeleteStringGlobal", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringLocal()
		{
			return ᐁ().GetString("DlgDeleteStringLocal", cng);
		}

		/// <summary>
		/// This is a distinct key from DlgDeleteStringLocal. The two are not interchangeable
		/// lookups.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgDeleteStringLocalUsedByNlist()
		{
			return ᐁ().GetString("DlgDeleteStringLocalUsedByNlist", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgWarnThemeIsStillNav()
		{
			return ᐁ().GetString("DlgWarnThemeIsStillNav", cng);
		}

		/// <summary>
		/// The remap confirmations cover each source and target pairing by its own key.
		/// LocalToInvalid exists only for a local source, and there is no GlobalToInvalid key here.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringGlobalToGlobal()
		{
			return ᐁ().GetString("DlgConfirmRemapStringGlobalToGlobal", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringGlobalToLocal()
		{
			return ᐁ().GetString("DlgConfirmRemapStringGlobalToLocal", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToGlobal()
		{
			return ᐁ().GetString("DlgConfirmRemapStringLocalToGlobal", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToLocal()
		{
			return ᐁ().GetString("DlgConfirmRemapStringLocalToLocal", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapStringLocalToInvalid()
		{
			return ᐁ().GetString("DlgConfirmRemapStringLocalToInvalid", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DlgConfirmRemapCreates()
		{
			return ᐁ().GetString("DlgConfirmRemapCreates", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string DemeanorEnterTypeDescription()
		{
			return ᐁ().GetString("DemeanorEnterTypeDescription", cng);
		}

		/// <summary>
		/// The single-entry and multiple-entry warnings are separate keys. The multiple-entry text
		/// is the generic variant.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ReferenceArrayWarningSingleEntry()
		{
			return ᐁ().GetString("REFERENCE_ARRAY_WARNING_SINGLE_ENTRY", cng);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		internal static string ReferenceArrayWarningMultipleEntriesGeneric()
		{
			return ᐁ().GetString("REFERENCE_ARRAY_WARNING_MULTIPLE_ENTRIES_GENERIC", cng);
		}
	}
}
